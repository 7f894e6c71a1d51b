/*
 * Loads the next scene in build order and wraps to scene 0 after the last one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneSwaper : MonoBehaviour {
    private int curScene;
    private void Awake()
    {
        curScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void NextScene() {
        // With 3 scenes and index 2 active, 3 <= 2 fails, so scene 0 loads.
        if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(curScene + 1);
        }
        else
            SceneManager.LoadScene(0);
    }
 }
