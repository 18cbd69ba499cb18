/*
 * Loads the scene whose name is passed, using SceneManager's default single mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void loadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
