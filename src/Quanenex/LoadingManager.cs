/*
 * Runs a loading screen that survives scene loads. It fades a canvas in, loads the Battle or UI
 * scene asynchronously, waits two more seconds, then waits for a click before handing off. For
 * Battle, the click passes BattleBridgeData to Battle.InitializeBattle. For UI, it picks the
 * result panel from PlayerQuit, UnlimitedStage, the stage ID and PlayerWin. Because this object
 * persists, those fields must be set before the click that finishes the UI load. canClick ensures
 * a click counts only once loading has finished, and only once per load.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

namespace Quanenex
{
    public class LoadingManager : BaseClass
    {
        /// <summary>
        /// Set by the first instance to wake; any later instance destroys itself before it can
        /// overwrite this.
        /// </summary>
        public static LoadingManager Instance;
        public CanvasGroup LoadingCanvas;

        private string SceneName;
        public Text loadingText;
        public bool isLoadBattle;

        /// <summary>
        /// Starts false and becomes true only at the end of a loading coroutine, so clicks during
        /// the fade or the load are ignored.
        /// </summary>
        private bool canClick;
        public bool PlayerWin;
        public bool PlayerQuit;
        public int CurrentWave;

        /// <summary>
        /// One cached two-second wait shared by both loading coroutines, so no new wait object is
        /// allocated per load.
        /// </summary>
        private WaitForSeconds LoadingWait = new WaitForSeconds(2f);

        /// <summary>
        /// Carries the battle setup across the scene change; Start replaces it with an empty
        /// instance, so data written before this object's Start is discarded.
        /// </summary>
        [HideInInspector]
        public BattleRequiredData BattleBridgeData = new BattleRequiredData();

        public void Awake()
        {
            // A second manager removes itself at once, leaving Instance and the persistent object
            // unique; the return stops it from reaching the assignments below.
            if (Instance != null)
            {
                DestroyImmediate(gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {

            BattleBridgeData = new BattleRequiredData();
            PlayerWin = false;
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                touchToContinueListener();
            }
        }

        public void touchToContinueListener()
        {
            // A click does anything only while the loading canvas is shown and the load has
            // finished.
            if (LoadingCanvas.gameObject.activeInHierarchy && canClick)
            {
                if (isLoadBattle)
                {
                    touchToLoadBattle();
                    // Cleared right after the handoff, so further clicks during the fade-out do
                    // not initialize the battle again.
                    canClick = false;
                }
                else
                {
                    touchToLoadUI();
                    canClick = false;
                }

            }
        }

        #region battle

        public void LoadBattle()
        {
            SceneName = "Battle";
            loadingText.text = Language.GetLocalizedText("loading");
            // Alpha is zeroed before activation so the fade starts fully transparent; the scene
            // load begins only when the 0.5 s fade completes, behind an opaque canvas.
            LoadingCanvas.alpha = 0;
            LoadingCanvas.gameObject.SetActive(true);
            LoadingRandom.SetLoadingImage();
            isLoadBattle = true;

            LoadingCanvas.DOFade(1, 0.5f).OnComplete(() => { StartCoroutine(startLoadingBattle()); });
        }

        private IEnumerator startLoadingBattle()
        {
            var async = SceneManager.LoadSceneAsync(SceneName, LoadSceneMode.Single);
            // Yielding the AsyncOperation resumes the coroutine after the new scene has finished
            // loading.
            yield return async;

            yield return LoadingWait;

            // The touch prompt and click handling are enabled only after the load plus the
            // two-second wait.
            loadingText.text = Language.GetLocalizedText("loadingTouch");
            canClick = true;
        }

        public void touchToLoadBattle()
        {
            // Runs after the load, so Camera.main refers to the Battle scene's camera.
            Tutorial.TutorialCanvas.worldCamera = Camera.main;

            Battle.CurrentStageData = BattleBridgeData.BattleStageData;
            // The battle is initialized on the click, not when loading ends, and the canvas fades
            // out afterwards.
            Battle.InitializeBattle(BattleBridgeData.PlayerCards, BattleBridgeData.PlayerHealth, BattleBridgeData.EnemyCards, BattleBridgeData.EnemyHealth, BattleBridgeData.BattleEnvirontment, BattleBridgeData.UnlimitedStage);
            LoadingCanvas.DOFade(0, 0.5f).OnComplete(() => { LoadingCanvas.gameObject.SetActive(false); });
        }

        #endregion

        #region to UI

        public void LoadUI()
        {
            SceneName = "UI";
            loadingText.text = Language.GetLocalizedText("loading");
            LoadingCanvas.alpha = 0;
            LoadingCanvas.gameObject.SetActive(true);
            LoadingRandom.SetLoadingImage();
            isLoadBattle = false;
            LoadingCanvas.DOFade(1, 0.5f).OnComplete(() => { StartCoroutine(startLoadingUI()); });
        }

        private IEnumerator startLoadingUI()
        {
            var async = SceneManager.LoadSceneAsync(SceneName, LoadSceneMode.Single);
            yield return async;

            yield return LoadingWait;

            loadingText.text = Language.GetLocalizedText("loadingTouch");
            canClick = true;
        }

        public void touchToLoadUI()
        {
            // All result handling waits until the 0.5 s fade-out completes and the canvas is
            // hidden.
            LoadingCanvas.DOFade(0, 0.5f).OnComplete(() =>
            {
                LoadingCanvas.gameObject.SetActive(false);
                UI.panelPenghalangTouch.SetActive(false);
                Tutorial.TutorialCanvas.worldCamera = Camera.main;
                // Checks run in order: quit first, then unlimited, then a stage ID other than
                // "PVP", then PVP; for example, UnlimitedStage true with PlayerWin false opens
                // UnlimitedUncomplete whatever the stage ID is.
                if (PlayerQuit)
                {
                    UI.Chapter.OpenPanel();
                }
                else if (BattleBridgeData.UnlimitedStage)
                {
                    if (PlayerWin)
                    {
                        UI.UnlimitedFighEndtUI.UnlimitedComplete();
                    }
                    else
                    {
                        UI.UnlimitedFighEndtUI.UnlimitedUncomplete();
                    }
                }
                else if (BattleBridgeData.BattleStageData.ID != "PVP")
                {
                    if (PlayerWin)
                    {
                        UI.FightWinUI.PlayerWin();
                    }
                    else
                    {
                        UI.FightLoseUI.OpenPanel();
                    }
                }
                else
                {
                    if (PlayerWin)
                    {
                        UI.PVPUI.PVPBattleEnd.PVPWin();
                    }
                    else
                    {
                        UI.PVPUI.PVPBattleEnd.PVPLose();
                    }
                }

                // Menu music starts in every branch, after the chosen panel is opened.
                Sound.playBGM(Sound.m_BGMMenu, true);
            });
        }

        #endregion

    }
}
