/*
 * Moves a 2D player that runs sideways on its own, at playerSpeed.x times orietation, every
 * physics step. Input axis names end in the player number, so each instance reads its own
 * controls. FixedUpdate handles jumping, the freeze state, stun expiry and trotando. Trigger and
 * collision callbacks change direction, show or hide escada and faixabalao, and start a 4.5-second
 * slowdown. Touching "Faixa" while not trotando starts it, and so does leaving "LadderAhead"
 * without escadaSaved.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    public int player = 1;
    public bool jumping;
    /// <summary>
    /// x is the horizontal run speed: 25 normally and 5 while stunned. y is the upward velocity
    /// given at the start of a jump.
    /// </summary>
    public Vector2 playerSpeed = new Vector2(25f, 40f);
    public Transform grounded;
    public LayerMask layerGround;
    public GameObject escada;
    public GameObject faixabalao;

    private Rigidbody2D rb;
    private BoxCollider2D collider;
    private SpriteRenderer sprite;
    private Animator anim;
    /// <summary>
    /// Alternates between 1 and -1, and its sign decides which trot axis counts next, so the two
    /// trot buttons must be pressed in turn.
    /// </summary>
    private float trotProgress = 1.0f;

    public bool isFreeze = false;
    /// <summary>
    /// The sign of the last horizontal input seen while frozen, and the number of direction
    /// reversals since.
    /// </summary>
    public float lastFreezeMove = 0;
    public float freezeMoveCount = 0;
    public Transform freezeAction;

    /// <summary>
    /// Run speed multiplier: 1 is right, -1 is left and 0 is frozen.
    /// </summary>
    public float orietation;
    private float lastOrientation;
    /// <summary>
    /// Earliest time another direction trigger may act, so touching triggers that overlap does not
    /// flip the player twice at once.
    /// </summary>
    private float time;
    private bool escadaSaved;
    /// <summary>
    /// Time the stun ends. It starts at 0, so the speed reset in FixedUpdate applies from the first
    /// step.
    /// </summary>
    private float timeStun;

    private bool trotando;
    /// <summary>
    /// Trotando stays true until this time, 0.2 s after the last valid alternating press.
    /// </summary>
    private float timePressed;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        collider = GetComponent<BoxCollider2D>();
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();

        orietation = 1;
    }

    void Update()
    {
        
    } 

    void FixedUpdate()
    {
        //Regra do pulo        
        bool isGrounded = Physics2D.OverlapCircle(grounded.position, 0.2f, layerGround);

        // Grounded means the 0.2-radius circle at the grounded transform touches layerGround. For
        // player 1 the axis read here is "Jump1".
        if (Input.GetAxis("Jump" + player) > 0.1f)
        {
            if (isGrounded && !jumping)
            {
                rb.velocity = Vector2.up * playerSpeed.y;
                jumping = true;
                anim.SetBool("jumping", true);
            }
        }

        // The jump ends on landing: grounded and no longer rising, so not in the step that starts it.
        if (isGrounded && rb.velocity.y <= 0)
        {
            Debug.Log("vezes aqui");
            jumping = false;
            anim.SetBool("jumping", false);
        }

        //Regra do congelado 
        if (isFreeze) {

            // Keeps the heading before zeroing it, so ending the freeze can restore it.
            if (orietation != 0) {
                lastOrientation = orietation;
            }

            orietation = 0;
            

            if (Input.GetAxis("Horizontal" + player) != 0) {
                // The first input while frozen only records a direction and is not counted.
                if (lastFreezeMove == 0) {

                    lastFreezeMove = Input.GetAxis("Horizontal" + player);
                } else if(lastFreezeMove > 0 && Input.GetAxis("Horizontal" + player) < 0 ||
                    lastFreezeMove < 0 && Input.GetAxis("Horizontal" + player) > 0) {
                        
                    lastFreezeMove = Input.GetAxis("Horizontal" + player);
                    // Example: inputs +1, -1, +1 and so on, with each sign change adding one. The
                    // 16th reversal makes the count greater than 15 and ends the freeze.
                    freezeMoveCount++;
                    
                }

                if (freezeMoveCount > 15) {
                    anim.SetBool("isFreeze", false);
                    freezeMoveCount = 0;
                    orietation = lastOrientation;
                    isFreeze = false;
                    freezeAction.gameObject.SetActive(false);
                }

            } 
        }

        // True on every step after the stun ends, so speed is reset and the audio stopped each
        // step, not only once.
        if(timeStun <= Time.fixedTime) {
            playerSpeed = new Vector2(25.0f, playerSpeed.y);
            gameObject.GetComponent<AudioSource>().Stop();
            setAnimatorFalse("Stuned");
        }

        if (!isFreeze) {

            // Keeps y so that gravity and jumps still work.
            rb.velocity = new Vector2(playerSpeed.x * orietation, rb.velocity.y);
        } else {

            // Zeroing y as well holds a frozen player still in the air.
            rb.velocity = new Vector2(0,0);
        }

        // Escada is active between entering and leaving "LadderAhead". Pressing LadderAction or
        // Jump during that time sets escadaSaved, which avoids the stun on exit.
        if(escada.activeSelf) {
            if(Input.GetAxis("LadderAction" + player) > 0 || Input.GetAxis("Jump" + player) > 0) {
                escadaSaved = true;
            }
        }

        // Example: trotProgress starts at 1, so TrotAction2 must come first, then TrotAction1, and
        // so on. Pressing the same button twice in a row does nothing.
        if (Input.GetAxis("TrotAction1-" + player) > 0  && trotProgress == -1 ||
            Input.GetAxis("TrotAction2-" + player) > 0 && trotProgress == 1 ) {
            trotProgress *= -1;
            trotando = true;
            timePressed = Time.fixedTime + .2f;
        } else if(timePressed <= Time.fixedTime) {
            // Trotando ends 0.2 s after the last alternating press.
            trotando = false;
        }
        
        anim.SetBool("Trotando", trotando);
        
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if(coll.gameObject.tag == "Enemy") {
            Freeze(0.8f);
        }
    }

    //Função para congelar o gato
    public void Freeze(float freezeTime) {
        // Only starts the freeze. FixedUpdate ends it after enough direction reversals.
        anim.SetBool("isFreeze", true);
        isFreeze = true;
        freezeAction.gameObject.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // "End" reverses the direction, while "Positive" and "Negative" set it outright. flipX
        // mirrors the sprite to match.
        if (other.tag == "End" && time <= Time.fixedTime) {

            orietation *= -1;
            sprite.flipX = !sprite.flipX;
            //Regra para o buffer "infinito"
            time = Time.time + 0.01f;
        }

        if (other.tag == "Positive" && time <= Time.fixedTime) {
            orietation = 1;
            sprite.flipX = false;
            //Regra para o buffer "infinito"
            time = Time.time + 0.01f;
        }

        if (other.tag == "Negative" && time <= Time.fixedTime) {
            
            orietation = -1;
            sprite.flipX = true;
            //Regra para o buffer "infinito"
            time = Time.time + 0.01f;
        }

        if(other.tag == "LadderAhead") {
            escada.SetActive(true);
            escadaSaved = false;
        }

        if(other.tag == "FaixaAviso") {
            faixabalao.SetActive(true);
        }
    }

    public void OnTriggerStay2D(Collider2D other) {
        // Stay fires on every step inside the trigger, so the stun end keeps moving to 4.5 s after
        // the last contact. Being trotando lets the player pass unharmed.
        if(other.tag == "Faixa" && !trotando) {
            
            anim.SetBool("Stuned", true);
            gameObject.GetComponent<AudioSource>().Play();
            timeStun = Time.fixedTime + 4.5f;
            playerSpeed = new Vector2(5.0f, playerSpeed.y);
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if(other.tag == "FaixaAviso") {
            faixabalao.SetActive(false);
        }

        if(other.tag == "LadderAhead") {
            escada.SetActive(false);
            // Leaving the ladder zone without pressing its action gives the same stun as "Faixa".
            if(!escadaSaved) {
                anim.SetBool("Stuned", true);
                gameObject.GetComponent<AudioSource>().Play();
                timeStun = Time.fixedTime + 4.5f;
                playerSpeed = new Vector2(5.0f, playerSpeed.y);

            }
        }
    }

    /// <summary>
    /// Sets an animator bool by name. FixedUpdate uses it to clear "Stuned".
    /// </summary>
    public void setAnimatorFalse(string name) {
        anim.SetBool(name, false);
    }

    public void setAnimatorTrue(string name) {
        anim.SetBool(name, true);
    }


}
