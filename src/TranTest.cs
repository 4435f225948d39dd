using UnityEngine;
using UnityEngine.SceneManagement;


public class TranTest : MonoBehaviour
{
    // Start is called before the first frame update

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            // Needs an object named exactly LevelLoader. GameObject.Find returns null otherwise,
            // and the call throws.
            GameObject.Find("LevelLoader").GetComponent<LevelLoaderScript>().LoadSceneLevel("TransitionTesting2", SceneTransitions.circlewipe, -1f);
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            GameObject.Find("LevelLoader").GetComponent<LevelLoaderScript>().LoadSceneLevel("TransitionTesting1", SceneTransitions.crossfade, -1f);
        }
    }
}
