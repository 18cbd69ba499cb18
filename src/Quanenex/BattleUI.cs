/*
 * Drives the battle screen. Start wires the start and quit buttons, and
 * InitializeBattleEnvirontment applies an environment's camera size, backgrounds, side positions
 * and camera limits and fills in both HUD names. While a spell is being aimed,
 * RefreshSpawnUIBeforeSpell updates the active spawners and shows a dark overlay; SpellLaunched or
 * SpellCanceled undo this, using ReadyToLaunchSpellSpawner as shared state. The end of a battle
 * runs in stages: BattleEnded aims the cinematic at the losing side and plays it,
 * OnBattleCinematicEnds plays the win or lose animation and sound, and OnBattleWinLosePopEnded
 * clears the field and hands the result to Loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Moments;

namespace Quanenex {
    public class BattleUI : BaseClass {
        public Animator Anim;

        [Header("UI")]
        public Button StartBattleButton;
        public Button QuitBattleButton;
        public Image ManaBar;
        public Text ManaText;
        public Text UnlimitedWavesText;
        public List<CharacterSpawnerUIItem> CharacterSpawner;
        public List<SpellSpawnerUIItem> SpellSpawner;
        public List<Animator> SpawnTextAnim;

        /// <summary>
        /// Non-null while a spell is being aimed. SpellCanceled and SpellLaunched do nothing when
        /// it is null, and HideBackgroundOverlay keeps the overlay active if it is non-null when
        /// the fade ends.
        /// </summary>
        [HideInInspector] public SpellSpawnerUIItem ReadyToLaunchSpellSpawner;

        public List<Image> BGMImages;
        public List<Image> SFXImages;

        [Header("Pause UI")]
        public Image PauseBAckground;
        public CanvasGroup PauseContainer;

        /// <summary>
        /// One cached WaitForSeconds, reused by battleEnd so that each wait does not allocate a new
        /// object.
        /// </summary>
        WaitForSeconds TwoSecondsWait = new WaitForSeconds(2);

        [Header("HUD")]
        public BattlePlayerHUD PlayerHUD;
        public BattlePlayerHUD EnemyHUD;
        public BattleDamageHitUI DamageHitHUD;
        public HitSparkManager HitSpark;

        public CanvasGroup UnlimitedRewardHudParent;
        public Text UnlimitedCoinsReward;

        [Header("Environtment")]
        public SpriteRenderer[] Backgrounds;
        public SpriteRenderer BackgroundOverlay;
        public Transform PlayerSide;
        public Transform EnemySide;
        public Transform PlayerTextSpawnPosition;
        public Transform EnemyTextSpawnPosition;
        public Transform BenderaObject;

        [Header("Recording")]
        public Recorder mRecorder;
        public Button RecordButton;

        public void Start() {

            StartBattleButton.onClick.AddListener(StartBattle);

            QuitBattleButton.onClick.AddListener(Battle.QuitBattle);
        }

        public virtual void InitializeBattleEnvirontment(BattleEnvirontment _environtment) {
            EnemyHUD.HUDParent.SetActive(true);
            // The camera size comes from the environment, and the camera is later reset to x=0,
            // y=0 with z=-10, which keeps it in front of sprites at z=0.
            Camera.main.orthographicSize = _environtment.CameraOrthoSize;

            for (int i = 0; i < Backgrounds.Length; i++) {
                Backgrounds[i].sprite = _environtment.Background;
            }
            
            PlayerSide.position = _environtment.PlayerSide;
            EnemySide.position = _environtment.EnemySide;
            // BenderaObject is optional; when it is not assigned, the environment's EventPos is
            // ignored.
            if (BenderaObject != null) {
                BenderaObject.position = _environtment.EventPos;
            }

            // Called after PlayerSide and EnemySide have been moved to this environment's
            // positions.
            Battle.SetSpawnPosition();

            CameraPan.AllowPan = _environtment.AllowPan;
            Camera.main.transform.position = new Vector3(0, 0, -10);

            CameraBundary.LeftBoundary = _environtment.LeftBoundaryPosition;
            CameraBundary.RightBoundary = _environtment.RightBoundaryPosition;

            // The player's name comes from saved PVP data and the enemy's from the current stage,
            // so CurrentStageData must already be set before this runs.
            PlayerHUD.CharacterName.text = Data.SaveData.PVPData.UserName;
            EnemyHUD.CharacterName.text = Battle.CurrentStageData.EnemyName;
        }

        public void SpellCanceled() {
            if (ReadyToLaunchSpellSpawner == null)
                return;

            // Unlike SpellLaunched, the spawners are refreshed before the spell is cancelled,
            // while ReadyToLaunchSpellSpawner is still set.
            RefreshSpawnUIAfterSpell();
            ReadyToLaunchSpellSpawner.CancelSpell();
        }

        public void SpellLaunched() {
            if (ReadyToLaunchSpellSpawner == null)
                return;

            ReadyToLaunchSpellSpawner.LaunchSpell();
            RefreshSpawnUIAfterSpell();
        }

        public void RefreshSpawnUIBeforeSpell() {
            // Only spawners whose objects are active in the hierarchy are refreshed; hidden slots
            // are skipped. The same rule applies in RefreshSpawnUIAfterSpell.
            for (int i = 0; i < CharacterSpawner.Count; i++) {
                if (CharacterSpawner[i].gameObject.activeInHierarchy) {
                    CharacterSpawner[i].RefreshBeforeSpell();
                }
            }

            for (int i = 0; i < SpellSpawner.Count; i++) {
                if (SpellSpawner[i].gameObject.activeInHierarchy) {
                    SpellSpawner[i].RefreshBeforeSpell();
                }
            }

            ShowBackgroundOverlay();
        }

        public void RefreshSpawnUIAfterSpell() {
            for (int i = 0; i < CharacterSpawner.Count; i++) {
                if (CharacterSpawner[i].gameObject.activeInHierarchy) {
                    CharacterSpawner[i].RefreshAfterSpell();
                }
            }

            for (int i = 0; i < SpellSpawner.Count; i++) {
                if (SpellSpawner[i].gameObject.activeInHierarchy) {
                    SpellSpawner[i].RefreshAfterSpell();
                }
            }

            HideBackgroundOverlay();
        }

        public virtual void StartBattle() {
            Anim.SetBool("Battle On", true);
            StartBattleButton.gameObject.SetActive(false);

            // Test path: the testing stage is used as the current stage, and both sides start with
            // the value 500.
            Battle.CurrentStageData = Battle.TestingStageResourceData;

            // Random.Range with int arguments excludes the upper bound, so with 3 environments the
            // index is 0, 1 or 2.
            int _environtmentRandom = Random.Range(0, Battle.TestingBattleEnvirontment.Count);
            Battle.InitializeBattle(Battle.TestingPlayerCardData, 500, Battle.TestingEnemyCardData, 500, Battle.TestingBattleEnvirontment[_environtmentRandom]);
        }

        /// <summary>
        /// Only switches the animator and hides the start button; unlike StartBattle, it does not
        /// call Battle.InitializeBattle.
        /// </summary>
        public void StartRealBattle() {
            Anim.SetBool("Battle On", true);
            StartBattleButton.gameObject.SetActive(false);
        }

        public virtual void BattleEnded() {
            if (Battle.PlayerWin) {
                // The cinematic looks at the losing side: the enemy side after a win, the hero
                // side after a loss.
                CameraCinematics.CinematicTargets[0].TargetTransform = Battle.EnemySides;
            } else {
                CameraCinematics.CinematicTargets[0].TargetTransform = Battle.HeroSides;
            }

            // BattleOn is cleared before the losing side's characters are set to die.
            Battle.BattleOn = false;

            if (Battle.PlayerWin) {
                Battle.SetAllCharacterDie("Enemy");
            } else {
                Battle.SetAllCharacterDie("Hero");
            }

            if (Battle.CurrentSpell != null) {
                Battle.CurrentSpell.gameObject.SetActive(false);
            }

            // Ends any spell aiming, which also restores the spawner UI and fades out the overlay.
            SpellCanceled();
            Anim.SetBool("Battle On", false);

            CameraCinematics.Play();
        }

        /// <summary>
        /// Returns at once when there is no current stage; otherwise it waits two seconds using the
        /// cached wait.
        /// </summary>
        IEnumerator battleEnd() {
            if (Battle.CurrentStageData == null)
                yield break;

            yield return TwoSecondsWait;
        }

        public virtual void OnBattleCinematicEnds() {
            if (Battle.PlayerWin) {
                Anim.SetTrigger("Battle Win");
                Sound.PlayVictorySound();
            } else {
                Anim.SetTrigger("Battle Lose");
                Sound.PlayLoseSound();
            }
        }

        public virtual void OnBattleWinLosePopEnded() {
            // Both spawners' animators are set back to alive before all characters and spells are
            // removed.
            Battle.PlayerSpawner.Anim.SetBool("alive", true);
            Battle.EnemySpawner.Anim.SetBool("alive", true);
            Battle.RemoveAllCharacter();
            Battle.RemoveAllSpell();

            // With no current stage, the start button comes back. Otherwise the wave and the
            // result are copied to Loading, with PlayerQuit set to false because the battle ended
            // normally, and then the UI is loaded.
            if (Battle.CurrentStageData == null) {
                StartBattleButton.gameObject.SetActive(true);
            } else {
                StartBattleButton.gameObject.SetActive(false);

                Loading.PlayerQuit = false;
                Loading.CurrentWave = Battle.CurrentWave;
                Loading.PlayerWin = Battle.PlayerWin;

                Loading.LoadUI();
            }

        }

        /// <summary>
        /// Older end-of-battle path. It switches from the battle camera back to the UI camera and
        /// menu panels, opens a win or lose screen chosen by stage ID and result, and plays the
        /// menu music. Characters are removed in every case.
        /// </summary>
        public virtual void OnBattleWinLosePopEndedObsolete() {
            Battle.PlayerSpawner.Anim.SetBool("alive", true);
            Battle.EnemySpawner.Anim.SetBool("alive", true);

            if (Battle.CurrentStageData == null) {
                StartBattleButton.gameObject.SetActive(true);
            } else {
                CameraPan.gameObject.SetActive(false);
                UICamera.gameObject.SetActive(true);
                CameraPan.AllowPan = true;

                UI.ChapterCanvas.SetActive(true);
                Camera.main.orthographicSize = 5;
                UICamera.ProCamera2D.AddCameraTarget(UI.CameraPanTarget, 1, 1, 0);
                UI.TopPanel.SetActive(true);
                UI.BottonPanel.SetActive(true);

                // The stage ID "PVP" sends the result to the PVP end screen; any other ID uses the
                // chapter win or lose panels.
                if ((Battle.CurrentStageData.ID != "PVP")) {
                    if (Battle.PlayerWin) {
                        StartBattleButton.gameObject.SetActive(false);
                        UI.FightWinUI.PlayerWin();
                    } else {
                        StartBattleButton.gameObject.SetActive(false);
                        UI.FightLoseUI.OpenPanel();
                    }
                } else {
                    if (Battle.PlayerWin) {
                        StartBattleButton.gameObject.SetActive(false);
                        UI.PVPUI.PVPBattleEnd.PVPWin();
                    } else {
                        StartBattleButton.gameObject.SetActive(false);
                        UI.PVPUI.PVPBattleEnd.PVPLose();
                    }
                }

                Sound.playBGM(Sound.m_BGMMenu, true);
            }

            Battle.RemoveAllCharacter();
        }

        public void ShowBackgroundOverlay() {
            // The color is reset to hidden before the tween, so every show fades in from the same
            // starting color.
            BackgroundOverlay.color = State.HiddenImageColor;
            BackgroundOverlay.gameObject.SetActive(true);
            BackgroundOverlay.DOColor(State.SpriteBackgroundShowColor, 0.3f);
        }

        public void HideBackgroundOverlay() {
            // Deactivated only after the fade finishes, so the overlay does not vanish abruptly,
            // and not when another spell is being aimed by then.
            BackgroundOverlay.DOColor(State.HiddenImageColor, 0.2f).OnComplete(() => {
                if (ReadyToLaunchSpellSpawner == null) {
                    BackgroundOverlay.gameObject.SetActive(false);
                }
            });
        }

        public void ShowRandomTextSpawn(Transform _position) {
            int _index = GetSpawnTextRandomIndex();

            // Moves the chosen text to the given transform's position and replays its "Show"
            // trigger.
            SpawnTextAnim[_index].transform.position = _position.position;
            SpawnTextAnim[_index].gameObject.SetActive(true);
            SpawnTextAnim[_index].SetTrigger("Show");
        }
        /// <summary>
        /// Retries until an inactive entry is found; when every entry is active the drawn one is
        /// reused.
        /// </summary>
        private int GetSpawnTextRandomIndex() {
            // Example: with 4 entries where 0, 1 and 3 are active and 2 is inactive, drawing 0, 1
            // or 3 draws again until 2 comes up; if all 4 are active, the first draw is returned.
            int _random = Random.Range(0, SpawnTextAnim.Count);

            if (SpawnTextAnim[_random].gameObject.activeInHierarchy && SpawnTextAnim.Exists(a => !a.gameObject.activeInHierarchy)) {
                return GetSpawnTextRandomIndex();
            }
            return _random;
        }

        public void ToggleSFX() {
            // The click sound is played before the setting is toggled.
            Sound.PlayClickSound();
            Sound.ToggleSFX();
        }

        public void ToggleBGM() {
            Sound.PlayClickSound();
            Sound.ToggleBGM();
        }
    }
}
