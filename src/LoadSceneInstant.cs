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
    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the scene never loads.
    /// </summary>
    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(delayTime);
        SceneManager.LoadScene(sceneName);

    }

}
