/*
 * Acts as the main-menu controller: it holds inspector links to the menu panels, fills the top bar
 * from Inventory, wires the language buttons, and turns Escape into closing whichever overlay is
 * showing, or else a fallback chosen by State.UIWindowPosition. OpenPanel and ClosePanel build
 * fade animations for a background Image and a CanvasGroup and return them inside a UICallback,
 * which runs them when started. DisableCanvasSorting starts one coroutine per listed canvas that
 * waits briefly, then toggles the canvas and resets its sorting. Other scripts reach it through
 * the static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;

namespace Quanenex
{
	public class UserInterface : BaseClass
    {
        /// <summary>
        /// Set by the first instance to wake; later copies destroy themselves in Awake, so this
        /// keeps pointing at the first one.
        /// </summary>
        public static UserInterface Instance;

        #region EXPOSED UI

        [Header("Top UI")]
		public Text Level;
		public Text Coins;
		public Text Gems;
		public Image levelBar;
        public Image HeroIcon;
        public GameObject ChapterNameParent;
        public Text ChapterName;

        [Header("Panel")]
        public GameObject TopPanel;
        public GameObject BottonPanel;

        [Header("Random Item")]
		public GameObject panelPenghalangTouch;
        public GameObject LanguagePopUp;

        /// <summary>
        /// Each is wired in Start to Language.ChangeLanguage with its own code (English 1,
        /// Indonesia 2, Thai 3, China 4); setGameLanguageButton decides which are visible.
        /// </summary>
        public Button EnglishButton,IndonesiaButton, ThaiButton,ChinaButton;
		[Header("UI's")]
        public ShopUI                   ShopUI;
        public InventoryUI              InventoryUI;
		public DetailCharacterUI		CharacterDetailUI;
        public ChapterUI                Chapter;
        public ChapterRewardUI			ChapterReward;
        public GameObject               ChapterCanvas;
		public FightUI					FightUI;
		public BattleWinUI				FightWinUI;
		public BattleLoseUI				FightLoseUI;
		public UnlimitedBattleEnd		UnlimitedFighEndtUI;
		public LevelUpUI				LevelUpUI;
        public OptionsUI                Options;
        public PVPUI                    PVPUI;
        public GameServiceUI            GameServiceUI;
        public FacebookUI               FacebookUI;
        public QuitUI                   Quit;
        public InputNameUI              NameInputUI;
        public RateReviewPopup          RateReviewUI;
		public TopupBonusUI				TopupBonusUI;
        public ChestRewardUI            ChestReward;
        public ShopDynamicUI			ShopDynamic;
        public VipUI					VipUI;
        public StarterpackUI StarterpackUI;
        public DalangCostumUI DalangCostumUI;
        public ShopDynamicUI DynShop;

        /// <summary>
        /// Resized by reScaleButton and highlightButton; after highlightButton exactly one button
        /// sits at highlightScale.
        /// </summary>
        public RectTransform[]           mainButton;
        readonly Vector2                 normalScale = new Vector2(1f, 1f);
        readonly Vector2                 highlightScale = new Vector2(1.3f, 1.3f);
        /// <summary>
        /// One cached WaitForSeconds reused by every SetCanvasToOverride coroutine, so the 0.2
        /// second delay allocates nothing new per call.
        /// </summary>
        readonly WaitForSeconds          shortWait = new WaitForSeconds(0.2f);

        [Header("Loading UI")]
        public Image LoadingBackground;
        public CanvasGroup LoadingContainer;

        [Header("Camera")]
        public ProCamera2DPanAndZoom m_UICamera;
        public CameraChapterBoundary m_UIChapterCameraBoundary;
        [HideInInspector] public Transform CameraPanTarget;

        /// <summary>
        /// Each entry pairs a canvas with the sorting order that SetCanvasToOverride applies to it.
        /// </summary>
        public List<CanvasSortingOrder> CanvasToDisableOverrideSorting;

        #endregion

        void Awake()
        {
            // A second UserInterface destroys its whole GameObject at once and returns before
            // touching Instance, so the first one stays in charge.
            if (Instance != null)
            {
                DestroyImmediate(gameObject);
                return;
            }
            Instance = this;
        }

		// Use this for initialization
		void Start ( )
        {
			// Fills the top bar, opens the Chapter panel as the starting view, then refreshes shop
			// prices.
			RefreshResourceText ();
            Chapter.OpenPanel();
            InApp.RefreshProductPrice ();

            setGameLanguageButton();

            // Listeners are attached only here, so once per UserInterface; the number passed is
            // each button's language code.
            EnglishButton.onClick.AddListener(() => {
                Language.ChangeLanguage (1);
            });
            IndonesiaButton.onClick.AddListener(() => {
                Language.ChangeLanguage (2);
            });
            ThaiButton.onClick.AddListener(() => {
				Language.ChangeLanguage(3);
            });
            ChinaButton.onClick.AddListener(() => { 
                Language.ChangeLanguage (4);
            });
        
            reScaleButton();

            // panelPenghalangTouch mirrors whether Loading.LoadingCanvas is active at startup;
            // nothing in this class updates it again.
            if (Loading.LoadingCanvas.gameObject.activeInHierarchy)
            {
                panelPenghalangTouch.SetActive(true);
            }
            else
            {
                panelPenghalangTouch.SetActive(false);
            }
		}

        /// <summary>
        /// Puts every main button back to normalScale, clearing any highlight.
        /// </summary>
        public void reScaleButton()
        {
            foreach (var button in mainButton)
            {
                button.localScale = normalScale;
            }
        }

        /// <summary>
        /// International and any unlisted build show all four languages. A regional build shows
        /// English plus its own language only.
        /// </summary>
        public void setGameLanguageButton()
        {
            GlobalManager gm = GlobalManager.Instance;
            if(gm.Build == BuildType.International)
            {
                EnglishButton.gameObject.SetActive(true);
                IndonesiaButton.gameObject.SetActive(true);
                ThaiButton.gameObject.SetActive(true);
                ChinaButton.gameObject.SetActive(true);
            }
            else if (gm.Build == BuildType.Thailand)
            {
                EnglishButton.gameObject.SetActive(true);
                IndonesiaButton.gameObject.SetActive(false);
                ThaiButton.gameObject.SetActive(true);
                ChinaButton.gameObject.SetActive(false);
            }
            else if(gm.Build == BuildType.China)
            {
                EnglishButton.gameObject.SetActive(true);
                IndonesiaButton.gameObject.SetActive(false);
                ThaiButton.gameObject.SetActive(false);
                ChinaButton.gameObject.SetActive(true);
            }
            else if (gm.Build == BuildType.Indonesia)
            {
                EnglishButton.gameObject.SetActive(true);
                IndonesiaButton.gameObject.SetActive(true);
                ThaiButton.gameObject.SetActive(false);
                ChinaButton.gameObject.SetActive(false);
            }
            else
            {
                EnglishButton.gameObject.SetActive(true);
                IndonesiaButton.gameObject.SetActive(true);
                ThaiButton.gameObject.SetActive(true);
                ChinaButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Copies Inventory's display strings into the top bar; a level display of 12 shows "Lvl
        /// 12", and ExperienceFill goes straight to fillAmount, which Image clamps to 0..1.
        /// </summary>
        public void RefreshResourceText ( ) {
            Coins.text = Inventory.CoinsDisplay;
            Gems.text = Inventory.GemsDisplay;
			UI.Level.text = "Lvl " + Inventory.PlayerLevelDisplay;
			UI.levelBar.fillAmount = Inventory.ExperienceFill;
		}

		/// <summary>
		/// Hides the chapter name and instantly closes the five main tabs; overlays such as FightUI
		/// or VipUI are left as they are.
		/// </summary>
		public void CloseAllTab() {
            ChapterNameParent.SetActive(false);
			Chapter.QuickClosePanel();
			ShopUI.QuickClosePanel();
			InventoryUI.QuickClosePanel();
			Options.QuickClosePanel();
            PVPUI.QuickClosePanel();
		}

		/// <summary>
		/// Resets all main buttons first so the previous highlight shrinks back; btn is enlarged
		/// even if it is not in mainButton.
		/// </summary>
		public void highlightButton(RectTransform btn) {
			
			foreach(var button in mainButton) {
				button.localScale = normalScale;
			}
			
			btn.localScale = highlightScale;
		}

		void Update ( ) {
			// Unity reports the Android back key as Escape too, so both run ButtonClosed once per
			// press.
			if ( Input.GetKeyDown(KeyCode.Escape) ) {
				ButtonClosed ( );
			}
		}

		public void ShowLoading ( ) {
			// The loading background fades only to 0.8 alpha, and Start() on the returned callback
			// launches the fade at once.
			OpenPanel ( LoadingBackground, LoadingContainer, 0.8f ).Start();
		}

		public void HideLoading ( ) {
			// The background is deactivated once its fade ends, about 0.3 seconds after this call.
			ClosePanel ( LoadingBackground, LoadingContainer ).Start();
		}
        public void DisableCanvasSorting()
        {
            for(int i=0; i<CanvasToDisableOverrideSorting.Count; i++)
            {
                if (CanvasToDisableOverrideSorting[i].canvas.gameObject.activeInHierarchy)
                    StartCoroutine(SetCanvasToOverride(CanvasToDisableOverrideSorting[i].canvas, CanvasToDisableOverrideSorting[i].SortingOrder));
            }
            
        }
        /// <summary>
        /// Exits early during a tutorial or when the canvas or its root is inactive; otherwise
        /// waits 0.2 seconds, disables the canvas and enables it again with overrideSorting off and
        /// the given sortingOrder.
        /// </summary>
        IEnumerator SetCanvasToOverride(Canvas _canvas, int SortingOrder)
        {
            if (Tutorial.TutorialActive)
            {
                yield break;
            }

            if (!_canvas.gameObject.transform.root.gameObject.activeInHierarchy || !_canvas.gameObject.activeInHierarchy)
            {
                yield break;
            }

            yield return shortWait;

            // Runs at most once, because disabling the canvas makes isActiveAndEnabled false; it
            // is skipped if the canvas went inactive during the wait.
            while (_canvas.isActiveAndEnabled)
            {
                _canvas.enabled = false;
            }

            // Also runs at most once, and the sorting values are applied only when enabled is
            // false here; a canvas whose GameObject was deactivated during the wait keeps enabled
            // true and is left unchanged.
            while (!_canvas.enabled)
            {
                _canvas.enabled = true;
                _canvas.overrideSorting = false;
                _canvas.sortingOrder = SortingOrder;
            }
        }

        /// <summary>
        /// Closes one layer per call in fixed priority: the load-start panel first, even during a
        /// tutorial; then nothing while a tutorial or the loading screen is up; then the first
        /// visible overlay in the order below; and only when none is visible, a fallback picked
        /// from State.UIWindowPosition.
        /// </summary>
        public void ButtonClosed ( ) {

            if (GameServiceUI.LoadStartBackground.gameObject.activeInHierarchy)
            {
                GameServiceUI.CloseLoadStartPanel();
                return;
            }

            if(Tutorial.TutorialActive)
            {
                return;
            }

            if (LoadingBackground.gameObject.activeInHierarchy)
            {
                return;
            }
            else if ( FacebookUI.Background.gameObject.activeInHierarchy ) {
				FacebookUI.ClosePanel ( );
			}

            else if (ShopUI.GemShopBackground.gameObject.activeInHierarchy)
            {
                ShopUI.CloseGemShopPanel();
            }
			else if(TopupBonusUI.Background.gameObject.activeInHierarchy){
				TopupBonusUI.ClosePanel ( );
			}
            else if (RateReviewUI.Background.gameObject.activeInHierarchy)
            {
                RateReviewUI.ClosePanel();
            }
            else if (GameServiceUI.Background.gameObject.activeInHierarchy)
            {
                GameServiceUI.ClosePanel();
            }

            else if (CharacterDetailUI.Background.gameObject.activeInHierarchy)
            {
                // Over PVP, the window position is set back to PVP before closing, so a later
                // Escape with no overlay open reaches the PVP case and closes PVPUI.
                if (PVPUI.Background.gameObject.activeInHierarchy)
                {
                    State.UIWindowPosition = UIWindowPosition.PVP;
                    CharacterDetailUI.ClosePanel();
                }
                else
                {
                    CharacterDetailUI.ClosePanel();
                }
            }
            else if(StarterpackUI.Background.gameObject.activeInHierarchy)
            {
                StarterpackUI.ClosePanel();
            }
            else if (VipUI.VipPanel.activeInHierarchy)
            {
                // The VIP panel is switched off directly, with no fade.
                VipUI.VipPanel.SetActive(false);
            }
            else if (FightUI.Background.gameObject.activeInHierarchy)
            {
                // During a PVP fight Escape calls FightUI.PVPCancelPanel rather than quick-closing
                // the fight screen.
                if(State.UIWindowPosition == UIWindowPosition.FightPVP)
                {
                    FightUI.PVPCancelPanel();
                }
                else
                {
                    FightUI.QuickClosePanel();
                }
            }
            else if (PVPUI.PlayerDetail.Background.gameObject.activeInHierarchy)
            {
                PVPUI.PlayerDetail.ClosePanel();
            }
            else if (DalangCostumUI.Background.gameObject.activeInHierarchy)
            {
                DalangCostumUI.ClosePanel();
            }
            else if (Options.BackgroundCredit.gameObject.activeInHierarchy)
            {
                Options.CloseCredit();
            }
			else {
                // Check posisi UI
                switch (State.UIWindowPosition)
                {
                    // Five main screens open the Quit panel, PVP closes PVPUI, and any other
                    // position does nothing.
                    case UIWindowPosition.Chapter:
                        Quit.OpenPanel();
                        break;
                    case UIWindowPosition.Shop:
                        Quit.OpenPanel();
                        break;
                    case UIWindowPosition.Inventory:
                        Quit.OpenPanel();
                        break;
                    case UIWindowPosition.Setting:
                        Quit.OpenPanel();
                        break;
                    case UIWindowPosition.GamePlay:
                        Quit.OpenPanel();
                        break;
                    case UIWindowPosition.PVP:
                        PVPUI.ClosePanel();
                        break;
                }
            }
		}

        #region Overlay Panel Fade In Out

        /// <summary>
        /// Open the specific panel.
        /// </summary>
        /// <param name="_background">Background (Image)</param>
        /// <param name="_container">Container / Panel (CanvasGroup)</param>
        public Quanenex.UICallback OpenPanel
        (
            Image _background = null,
            CanvasGroup _container = null,
            float _backgroundFill = 1f
        )
        {
            // The fade is wrapped in an action and handed to the callback, which runs it when
            // Start() is called on the result, as ShowLoading does.
            UICallback _callback = new UICallback();
            // Both arguments must be supplied despite the null defaults, since the fade
            // dereferences them when it runs.
            System.Action _fade = () =>
            {
                _callback.InvokeMethode("onStart");

                // Zeroed before the background shows, so the panel starts transparent even if it
                // was left visible.
                _container.alpha = 0f;

                _callback.InvokeMethode("onMiddle");

                _background.gameObject.SetActive(true);
                // The background fades to _backgroundFill over 0.5 s while the container waits
                // 0.25 s and then fades in over 0.5 s, so onComplete fires about 0.75 s after the
                // start.
                _background.DOFade(_backgroundFill, .5f);
                _container.DOFade(1f, .5f).SetDelay(.25f).OnComplete(() =>
                {
                    _callback.InvokeMethode("onComplete");
                });
            };
            _callback.InvokeMethode("DeclareFunction", _fade);
            return _callback;
        }

        /// <summary>
        /// Close the specific panel.
        /// </summary>
        /// <param name="_background">Background (Image)</param>
        /// <param name="_container">Container / Panel (CanvasGroup)</param>
        public Quanenex.UICallback ClosePanel
        (
            Image _background = null,
            CanvasGroup _container = null
        )
        {
            UICallback _callback = new UICallback();
            System.Action _fade = () =>
            {
                _callback.InvokeMethode("onStart");
                _callback.InvokeMethode("onMiddle");

                _container.DOFade(0, 0.2f);
                // The container fades out over 0.2 s; the background starts 0.1 s later and ends
                // at 0.3 s, and only then is it deactivated and onComplete signalled.
                _background.DOFade(0, 0.2f).SetDelay(0.1f).OnComplete(() =>
                {
                    _background.gameObject.SetActive(false);
                    _callback.InvokeMethode("onComplete");
                });
            };
            _callback.InvokeMethode("DeclareFunction", _fade);
            return _callback;
        }

        #endregion
	}
}
