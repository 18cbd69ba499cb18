/*
 * Runs the splash screen. Any existing GlobalManager is torn down first. After timer seconds the
 * coroutine loads "UI" if a save file exists under the persistent data path, and "Tutorial"
 * otherwise. The splash object survives the load and fades its canvas out over 4 seconds before it
 * destroys itself.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Quanenex
{
    #region Enum
    public enum SplashBuildType
    {
        Hard,
        Soft,
    }
    #endregion

    public class SplashManager : MonoBehaviour
    {
        // Value Section
        public SplashBuildType Build;

        public CanvasGroup TheCanvas;
        public Text TipsText;
        public float timer;

        // Members Section
        public int CurrentTipsIndex = -1;

        [TextArea(0, 160)]
        public string[] TipsList;

        private string SceneName;

        // Accessors Section
        private string SaveDataPath
        {
            // Only the save file's presence picks the first scene; its contents are not read here.
            get { return Application.persistentDataPath + "/SaveData.dat"; }
        }

        public bool SaveDataCreated
        {
            get { return File.Exists(SaveDataPath); }
        }

        // Void Section
        void Start()
        {
            if (GlobalManager.Instance != null) GlobalManager.Instance.DestroyGameobject();

            if (SaveDataCreated)
            {
                SceneName = "UI";
            }
            else
            {
                SceneName = "Tutorial";
            }

            StartCoroutine(StartLoadingGameplay());
        }

        private void SetRandomTips()
        {
        }

        /// <summary>
        /// Picks a tip different from the current one.
        /// </summary>
        private int GenerateRandomTipsIndex()
        {
            // The integer Random.Range excludes the upper bound, so draws run from 0 to
            // TipsList.Length - 1. A draw equal to CurrentTipsIndex is thrown away and drawn
            // again.
            int random = UnityEngine.Random.Range(0, TipsList.Length);
            if (CurrentTipsIndex == random)
            {
                return GenerateRandomTipsIndex();
            }
            else
            {
                return random;
            }
        }

        private IEnumerator StartLoadingGameplay()
        {
            yield return new WaitForSeconds(timer);
            DontDestroyOnLoad(gameObject);
            AsyncOperation _async = SceneManager.LoadSceneAsync(SceneName);
            yield return _async;
            // The splash object is kept through the scene load so this fade runs. It destroys
            // itself only once the fade is done.
            TheCanvas.DOFade(0, 4).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }
    }
}
