/*
 * Singleton that holds the shared managers assigned on this component and drives their lifecycle.
 * Awake keeps only the first instance and calls DoAwake on the data, sound, notification and
 * game-service managers in that order. Start then applies screen settings and calls DoStart on the
 * other managers. This way every awake step runs before any start step. Update forwards a
 * per-frame tick only to the notification manager, and any manager left unassigned is skipped.
 */
using UnityEngine;
using Quanenex;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.SceneManagement;


namespace Quanenex
{
    /// <summary>
    /// With order 1, this component's Unity messages run after those of components at the default
    /// order 0.
    /// </summary>
    [DefaultExecutionOrder(1)]
    /// <summary>
    /// Game manager script. All the manager scripts that should persist between levels are controlled by this script.
    /// </summary>
    public class GlobalManager : MonoBehaviour
    {
        //Singleton instance
        public static GlobalManager Instance;

        public BuildType Build;
        public DataManager m_Data;
        public InAppManager m_InApp;
        public InventoryManager m_Inventory;
        public AnalyticsManager m_Analytics;
        public PVPManager m_PVP;
        public ResourceManager m_Resource;
        public ShopManager m_Shop;
        public StateManager m_State;
        public SoundManager m_SoundManager;
        public GameServiceManager m_GameService;
        public NotificationManager m_Notif;
        public FacebookManager m_FacebookManager;
        public AdsManager m_AdsManager;
        public TutorialManager m_Tutorial;
        public LanguageManager m_LanguageManager;
        public VIPManager m_VIPManager;
        public LoadingRandomImage m_LoadingRandom;
        public StarterpackManager m_starterPack;
        public DalangCostumManager m_DalangCostum;

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        public virtual void Awake()
        {
            // if the singleton has already been initialized
            if (Instance != null)
            {
                // A later copy is destroyed at once and skips all initialisation, so the surviving
                // instance's managers are not awakened twice.
                DestroyImmediate(this.gameObject);
                return;
            }

            Instance = this;

            // The object persists across scene loads only when it is created in the scene named
            // "UI"; otherwise it is unloaded with its scene.
            if (SceneManager.GetActiveScene().name == "UI")
            {
                DontDestroyOnLoad(this.gameObject);
            }

            if(m_Data != null)
            {
                m_Data.DoAwake();
            }
            if (m_SoundManager != null)
            {
                m_SoundManager.DoAwake();
            }
            if(m_Notif != null)
            {
                m_Notif.DoAwake();
            }
            if(m_GameService != null)
            {
                m_GameService.DoAwake();
            }

        }

        public void Start()
        {
            // Keeps the screen from dimming and caps the frame rate at 30.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            Application.targetFrameRate = 30;

            if (m_SoundManager != null)
            {
                m_SoundManager.DoStart();
            }
            if(m_GameService != null)
            {
                m_GameService.DoStart();
            }
            if(m_FacebookManager != null)
            {
                m_FacebookManager.DoStart();
            }
            if(m_PVP != null)
            {
                m_PVP.DoStart();
            }
            if(m_AdsManager != null)
            {
                // Any exception inside AdsManager.DoStart is caught there, so the tutorial and
                // later managers still start.
                m_AdsManager.DoStart();
            }
            if(m_Tutorial != null)
            {
                m_Tutorial.DoStart();
            }
            if(m_Notif != null)
            {
                m_Notif.DoStart();
            }
            if(m_LanguageManager != null)
            {
                m_LanguageManager.DoStart();
            }
            if(m_starterPack != null)
            {
                m_starterPack.DoStart();
            }
        }

        public void DestroyGameobject()
        {
            // Clearing Instance first lets the next GlobalManager's Awake take over instead of
            // destroying itself.
            Instance = null;
            DestroyImmediate(this.gameObject);
        }

        public void Update()
        {
            if(m_Notif != null)
            {
                m_Notif.DoUpdate();
            }
        }

    }
}
