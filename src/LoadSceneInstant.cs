/*
 * Waits delayTime seconds after the object starts, then loads the scene named sceneName through
 * SceneManager, which replaces the current scene.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadSceneInstant : MonoBehaviour
{
    public string sceneName;
    public float delayTime;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(delayTime);
        SceneManager.LoadScene(sceneName);

    }

}
