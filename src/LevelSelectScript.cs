using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelSelectScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each loader needs the named scene in the build settings, or the load fails at runtime.
    /// </summary>
    public void GoToTutorial()
    {
        SceneManager.LoadScene("tutorial");
    }

    public void GoToFase1()
    {
        SceneManager.LoadScene("fase1");
    }

    public void GoToFase2()
    {
        SceneManager.LoadScene("fase2");
    }

    public void GoToFase3()
    {
        SceneManager.LoadScene("fase3");
    }
}
