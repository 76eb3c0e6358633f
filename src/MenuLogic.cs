/*
 * Scene navigation handlers for the menu, each loading a scene by name, plus an audio toggle
 * stored in PlayerPrefs under "audio" as 1 or 0. Update applies the stored value to
 * AudioListener.volume each frame and syncs the button's "playing" bool. ChangeMusicSetup flips
 * the stored value based on that bool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class MenuLogic : MonoBehaviour
{
    public Animator button;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // GetInt returns 0 for a missing key, so audio stays muted until the toggle is used.
        AudioListener.volume = PlayerPrefs.GetInt("audio");
        if (button != null)
        {
            Debug.Log(PlayerPrefs.GetInt("audio"));

            Animator buttonAnimator = button.GetComponent<Animator>();
            if (PlayerPrefs.GetInt("audio") > 0)
            {
                buttonAnimator.SetBool("playing", true);
            }
            else
            {
                buttonAnimator.SetBool("playing", false);
            }

        }
    }

    public void StartGame()
    {
        Debug.Log("Start Game");
        SceneManager.LoadScene("levelSelect");        
    }

    public void GoToCredits()
    {
        Debug.Log("Credits");
        SceneManager.LoadScene("credits");
    }

    public void GoToOptions()
    {
        Debug.Log("Options");
        SceneManager.LoadScene("options");
    }

    public void Exit()
    {
        // Application.Quit has no effect inside the Unity Editor.
        Application.Quit();
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene("mainMenu");
    }

    public void GoToHowTo()
    {
        SceneManager.LoadScene("howToPlay");
    }

    public void ChangeMusicSetup()
    {
        Debug.Log("teste áudio click");
        Animator buttonAnimator = button.GetComponent<Animator>();
        // Decides by the animator's current state rather than the stored value; the next Update
        // syncs the two again.
        if (!buttonAnimator.GetBool("playing"))
        {
            PlayerPrefs.SetInt("audio", 1);
        }
        else
        {
            PlayerPrefs.SetInt("audio", 0);
        }
        buttonAnimator.SetBool("playing", !buttonAnimator.GetBool("playing"));
    }
}
