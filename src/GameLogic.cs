/*
 * Runs a race toward this object's x position. Each frame it handles every player in Players. The
 * first to reach the finish x becomes the winner, gets a full-screen camera, and makes the overlay
 * fade in. Once the overlay is nearly opaque it shows a win text and loads "levelSelect" 3 seconds
 * later. Every other player updates a progress slider and the two face images, and once a winner
 * exists the other players are deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Classe que controla a parte geral do jogo
public class GameLogic : MonoBehaviour
{
    public Transform StartPositionObject;
    //Pega o X da posição inicial
    [HideInInspector]public float startPosX;

    //Variaveis para identificar os jogadores
    public GameObject[] Players;

    //Variaveis para atualizar o Slider
    public Slider slider1;
    public Slider slider2;

    public SpriteRenderer fadeout;
    public GameObject text;
    private float time;
    private bool end;

    public Image slide1image;
    public Image slide2image;

    public Sprite happy;
    public Sprite Angry;

    private string victoryousPlayer = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        // Start of the progress range used by the sliders.
        startPosX = StartPositionObject.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if(end && time <= Time.fixedTime) {
            SceneManager.LoadScene("levelSelect");
        }

        foreach (GameObject pla in Players) {

            if (pla.transform.position.x >= this.transform.position.x)
            {
                // The first player to arrive claims the win, and after that only a player with
                // that tag takes this branch.
                if(pla.tag == victoryousPlayer || victoryousPlayer == string.Empty) {
                    Debug.Log(pla.tag + " VENCEU");

                    pla.GetComponentInChildren<Camera>().rect = new Rect(0, 0, 1, 1);
                    // Alpha rises by 0.03 each frame, so it takes about 30 frames to reach 0.9
                    // from 0.
                    fadeout.color = new Color(0, 0, 0, fadeout.color.a + 0.03f);

                    if (fadeout.color.a >= 0.9f) {
                        text.GetComponent<Text>().text = pla.tag + " Wins";
                        text.SetActive(true);
                        if (!end) {
                            time = Time.fixedTime + 3;
                        }
                        end = true;
                    }

                    victoryousPlayer = pla.tag;
                    // Goes on to the next player, skipping only the winner's own slider and face
                    // updates.
                    continue;
                }

            }

            // Non-winners are hidden but still go on to the slider update below.
            if (victoryousPlayer != string.Empty && victoryousPlayer != pla.tag) {
                pla.SetActive(false);
            }

            if(pla.tag == "Player1") {
                // Share of the course done. Example: start 0, finish 100 and player at 25 gives
                // 0.25. Any tag other than "Player1" drives slider2.
                slider1.value = (pla.transform.position.x - startPosX)
                    / (this.transform.position.x - startPosX);
            } else {
                slider2.value = (pla.transform.position.x - startPosX)
                    / (this.transform.position.x - startPosX);
            }

            // The leader gets the happy face and the other player the angry one; on a tie both are
            // happy.
            if(slider1.value < slider2.value) {
                slide1image.sprite = Angry;
                slide2image.sprite = happy;
            }else if(slider1.value > slider2.value) {
                slide1image.sprite = happy;
                slide2image.sprite = Angry;
            }else {
                slide1image.sprite = happy;
                slide2image.sprite = happy;
            }
        }
    }
}
