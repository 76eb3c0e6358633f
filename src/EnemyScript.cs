/*
 * Drives an enemy's animator from physics contacts. Only objects whose tag equals the name of this
 * enemy's layer count. While such an object stays in the trigger, isEnemyView is true, and for Cat
 * enemies Update copies it to "EnemyView". A collision with one sets "Collided" and plays audio.
 * AnimEvent clears a named bool and selfDetroy destroys this object.
 */
using UnityEngine;

public enum EnemyType { Cat, Ladder, Floor }

public class EnemyScript : MonoBehaviour
{
    public EnemyType enemyType;
    public bool isEnemyView;
    public Animator anim;

    void Start()
    {
        // Only replaces anim when an Animator is present; otherwise the value set in the inspector
        // is kept.
        if (gameObject.GetComponent<Animator>() != null) {
            anim = gameObject.GetComponent<Animator>();
        }
    }

    void Update()
    {
        // Only Cat updates the animator each frame.
        switch(enemyType) {
            case EnemyType.Cat:
                anim.SetBool("EnemyView", isEnemyView);
                break;

            case EnemyType.Ladder:
                break;

            case EnemyType.Floor:
                break;

        }
    }

    //Acontece quando o gato bate na parede
    void OnCollisionEnter2D(Collision2D coll) {
        // Example: an enemy on the layer "Player1" reacts only to objects tagged "Player1".
        if(coll.gameObject.tag == LayerMask.LayerToName(gameObject.layer)) {
            anim.SetBool("Collided", true);
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void OnTriggerStay2D(Collider2D other) {
        if(other.tag == LayerMask.LayerToName(gameObject.layer)) {
            isEnemyView = true;
            anim.SetBool("Stopped", true);

            Debug.Log("enter" + isEnemyView);
        }
    }

    /// <summary>
    /// Clears the view flag but leaves "Stopped" set.
    /// </summary>
    public void OnTriggerExit2D(Collider2D other) {
        if(other.tag == LayerMask.LayerToName(gameObject.layer)) {
            isEnemyView = false;
            Debug.Log("exit" + isEnemyView);
        }
    }

    public void AnimEvent(string variable) {
        anim.SetBool(variable, false);
    }

    public void selfDetroy() {
        Destroy(gameObject); 
    }

}
