using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ButtonScript : MonoBehaviour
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
    /// Empty handler with no effect when called.
    /// </summary>
    public void RunForrest()
    {
        
    }
}
