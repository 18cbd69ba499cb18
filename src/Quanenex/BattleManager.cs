/*
 * Runs one battle scene through a single shared instance. It splits each side's card list into
 * character and spell entries and passes them to the two Avatar spawners. It then places, tags,
 * flips and starts each character that Resources delivers for a spawn request. Battle-wide actions
 * such as pause, end, kill a side and clear all find every BasicBehaviour in the scene with
 * FindObjectsOfType instead of walking the two instantiated lists, which RemoveCharacter and
 * RemoveAllCharacter keep in step. SetSpawnPosition must run before ranged or other non-melee
 * characters spawn, because they read the offset positions it caches. Spells are pooled in
 * InstantiatedSpell and reused by GetSpell once inactive.
 */
namespace Quanenex
{
    using UnityEngine;
    using DG.Tweening;
    using System.Collections.Generic;
    using Com.LuisPedroFonseca.ProCamera2D;
    using System.Collections;

	public class BattleManager : BaseClass
    {
		/// <summary>
		/// Set by the first Awake; any later BattleManager destroys its own GameObject, so this
		/// keeps pointing at the first one.
		/// </summary>
		public static BattleManager Instance;

        [Header("Test Variable")]
        public List<BattleEnvirontment> TestingBattleEnvirontment;
        public List<CardData> TestingPlayerCardData;
        public List<CardData> TestingEnemyCardData;
		public StageResourceData TestingStageResourceData;

        public SkillVisualizationManager SkillVisual;

        [Header("Value")]

        public bool BattleOn;

        public string PlayerTag;
        public string EnemyTag;

		[HideInInspector]
		public int CurrentWave;

		[HideInInspector]
		public int UnlimitedCoinsReward;

		[HideInInspector]
		public BattleEnvirontment BattleEnvirontmentValue;

		[HideInInspector]
		public SpellBehavior CurrentSpell;
		/// <summary>
		/// Pool of spawn-effect animators; ShowSpawnSpell picks the first one resting in its
		/// "Default" state.
		/// </summary>
		public List<Animator> SpawnSpells = new List<Animator> ();

		/// <summary>
		/// Spell pool: entries stay in the list after use and are handed out again by GetSpell
		/// while inactive; RemoveAllSpell destroys and empties them.
		/// </summary>
		public List<SpellBehavior> InstantiatedSpell = new List<SpellBehavior> ();

        [HideInInspector]
        public List<BasicBehaviour> InstantiatedPlayerCharacter = new List<BasicBehaviour>();

        [HideInInspector]
		public List<BasicBehaviour> InstantiatedEnemyCharacter = new List<BasicBehaviour>();

		/// <summary>
		/// These four caches are cleared and rebuilt on every initializeBattle, then passed to
		/// PlayerSpawner and EnemySpawner.
		/// </summary>
		private List<BattleReadyCharacterData> CachedPlayerCharacterData = new List<BattleReadyCharacterData> ();

		private List<BattleReadySpellData> CachedPlayerSpellData = new List<BattleReadySpellData> ();

		private List<BattleReadyCharacterData> CachedEnemyCharacterData = new List<BattleReadyCharacterData> ();

		private List<BattleReadySpellData> CachedEnemySpellData = new List<BattleReadySpellData> ();

		[Header("Referenced Object")]
		[HideInInspector]
		public StageResourceData CurrentStageData;

		public BattleUI BattleUI;

		public Avatar PlayerSpawner;

		public Avatar EnemySpawner;

		public Transform PlayerInstantiatePosition;
		public Transform PlayerSpawnSpellPosition;

		public Transform EnemyInstantiatePosition;
		public Transform EnemySpawnSpellPosition;

		/// <summary>
		/// Filled by SetSpawnPosition and zero vectors until then; tanker slots sit 0.2 above their
		/// anchor and range slots sit 0.5 below it.
		/// </summary>
		private Vector3 PlayerTankerInstantietePosition;
		private Vector3 PlayerRangeInstantiatePosition;

		private Vector3 EnemyTankerInstantiatePosition;
		private Vector3 EnemyRangeInstantiatePosition;

		private Vector3 PlayerTankerSpawnSpellPosition;
		private Vector3 PlayerRangeSpawnSpellPosition;

		private Vector3 EnemyTankerSpawnSpellPosition;
		private Vector3 EnemyRangeSpawnSpellPosition;

        /// <summary>
        /// Each field holds the most recently started coroutine of its kind; a new spawn overwrites
        /// the previous handle.
        /// </summary>
        public IEnumerator InitializeBattleFunction;
        public IEnumerator OnPlayerCharacterSpawned;
        public IEnumerator OnEnemyCharacterSpawned;

        /// <summary>
        /// Shared by every spawn coroutine: a 0.3 s pause between showing the spawn effect and
        /// initializing the character.
        /// </summary>
        private WaitForSeconds SpawnWait = new WaitForSeconds(0.3f);

        [HideInInspector]
        public bool isPause;

        public Transform InstantietedSpellParent;

        [Header("Cinematic Requerement")]
        public Transform HeroSides;
        public Transform EnemySides;

        [Header("Camera")]
        public ProCamera2DShake m_CameraShake;
        public ProCamera2DCinematics m_CameraCinematics;
        public ProCamera2DPanAndZoom m_CameraPan;
        public ProCamera2DNumericBoundaries m_CameraBoundary;

        [Header("Tutorial")]
        public List<Canvas> TutorialCanvas;

        [HideInInspector]
        public bool PlayerWin;

		private void Awake()
		{
			// A second manager removes itself at once and leaves Instance unchanged.
			if (Instance != null)
            {
				DestroyImmediate(this.gameObject);
				return;
			}

			Instance = this;
		}

        /// <summary>
        /// Set the spawn prosition value
        /// </summary>
		public void SetSpawnPosition()
		{
			// Example: an anchor at (2, 1, 0) gives a tanker slot at (2, 1.2, 0) and a range slot
			// at (2, 0.5, 0); the same offsets are used for the spell-effect anchors below.
			this.PlayerTankerInstantietePosition = new Vector3 (this.PlayerInstantiatePosition.position.x, this.PlayerInstantiatePosition.position.y + 0.2f, this.PlayerInstantiatePosition.position.z);
			this.PlayerRangeInstantiatePosition = new Vector3 (this.PlayerInstantiatePosition.position.x, this.PlayerInstantiatePosition.position.y - 0.5f, this.PlayerInstantiatePosition.position.z);

			this.EnemyTankerInstantiatePosition = new Vector3 (this.EnemyInstantiatePosition.position.x, this.EnemyInstantiatePosition.position.y + 0.2f, this.EnemyInstantiatePosition.position.z);
			this.EnemyRangeInstantiatePosition = new Vector3 (this.EnemyInstantiatePosition.position.x, this.EnemyInstantiatePosition.position.y - 0.5f, this.EnemyInstantiatePosition.position.z);

			this.PlayerTankerSpawnSpellPosition = new Vector3 (this.PlayerSpawnSpellPosition.position.x, this.PlayerSpawnSpellPosition.position.y + 0.2f, this.PlayerSpawnSpellPosition.position.z);
			this.PlayerRangeSpawnSpellPosition = new Vector3 (this.PlayerSpawnSpellPosition.position.x, this.PlayerSpawnSpellPosition.position.y - 0.5f, this.PlayerSpawnSpellPosition.position.z);

			this.EnemyTankerSpawnSpellPosition = new Vector3 (this.EnemySpawnSpellPosition.position.x, this.EnemySpawnSpellPosition.position.y + 0.2f, this.EnemySpawnSpellPosition.position.z);
			this.EnemyRangeSpawnSpellPosition = new Vector3 (this.EnemySpawnSpellPosition.position.x, this.EnemySpawnSpellPosition.position.y - 0.5f, this.EnemySpawnSpellPosition.position.z);
		}

		public void InitializeBattle(List<CardData> _playerData, float _playerHealth, List<CardData> _enemyData, float _enemyHealth, BattleEnvirontment _battleEnvirontment, bool _unlimited = false)
		{
			// The handle is kept in InitializeBattleFunction before the coroutine starts.
			this.InitializeBattleFunction = this.initializeBattle(_playerData, _playerHealth, _enemyData, _enemyHealth, _battleEnvirontment, _unlimited);
			StartCoroutine (this.InitializeBattleFunction);
		}



		IEnumerator initializeBattle(List<CardData> _playerData, float _playerHealth, List<CardData> _enemyData, float _enemyHealth, BattleEnvirontment _battleEnvirontment, bool _unlimited)
		{
            Sound.playBGM(Sound.m_BGMBattle, true);

			this.BattleUI.gameObject.SetActive (true);

			// An unlimited battle starts at wave 1; its HUD shows the wave and the coins it is worth.
			this.BattleUI.UnlimitedRewardHudParent.alpha = _unlimited ? 1 : 0;
			if (_unlimited)
			{
				this.CurrentWave = 1;
				this.UnlimitedCoinsReward = this.CurrentWave * this.CurrentStageData.FirstTimeCoins;
				this.BattleUI.UnlimitedWavesText.text = this.CurrentWave.ToString();
				this.BattleUI.UnlimitedCoinsReward.text = this.UnlimitedCoinsReward.ToString();
			}

			// BattleUI switches to the battle view before the card lists are converted.
			this.BattleUI.StartRealBattle();

			// Clearing first keeps entries from an earlier battle out of the new rosters.
			this.CachedPlayerCharacterData.Clear ();
			this.CachedPlayerSpellData.Clear ();
			this.CachedEnemyCharacterData.Clear ();
			this.CachedEnemySpellData.Clear ();

			if (_playerData.Count != 0)
            {
				for (int i = 0; i < _playerData.Count; i++)
                {
					// Any card that is not a Character is treated as a spell.
					if (_playerData[i].CardType == CardType.Character)
                    {
						BattleReadyCharacterData _currentCharacter = new BattleReadyCharacterData();
						_currentCharacter.CharacterData = Resources.GetCharacterResource(_playerData[i].CardID);
						// The level comes from CardLevel.DisplayLong cast to int, so any
						// fractional part is dropped.
						_currentCharacter.Level = (int)_playerData[i].CardLevel.DisplayLong;

						this.CachedPlayerCharacterData.Add(_currentCharacter);
						
					}
					else
					{
						BattleReadySpellData _currentSpell = new BattleReadySpellData ();
						_currentSpell.SpellData = Resources.GetSpellResource (_playerData[i].CardID);
						_currentSpell.Level = (int)_playerData[i].CardLevel.DisplayLong;

						this.CachedPlayerSpellData.Add (_currentSpell);
					}


				}
			}

			if (_enemyData.Count != 0)
            {
				for (int i = 0; i < _enemyData.Count; i++)
                {
					if (_enemyData[i].CardType == CardType.Character)
                    {
						BattleReadyCharacterData _currentCharacter = new BattleReadyCharacterData();
						_currentCharacter.CharacterData = Resources.GetCharacterResource(_enemyData[i].CardID);
						_currentCharacter.Level = (int)_enemyData[i].CardLevel.DisplayLong;

						this.CachedEnemyCharacterData.Add(_currentCharacter);
						
					}
					else
                    {
						BattleReadySpellData _currentSpell = new BattleReadySpellData ();
						_currentSpell.SpellData = Resources.GetSpellResource(_enemyData[i].CardID);
						_currentSpell.Level = (int)_enemyData[i].CardLevel.DisplayLong;

						this.CachedEnemySpellData.Add (_currentSpell);
					}




				}
			}

			this.BattleEnvirontmentValue = _battleEnvirontment;
            this.BattleUI.InitializeBattleEnvirontment(_battleEnvirontment);

            // Starting unpaused means the first setPause call always pauses.
            this.isPause = false;
            this.BattleOn = true;


			// The spawners start only after BattleOn is true and the rosters are filled.
			this.PlayerSpawner.Initialize (CachedPlayerCharacterData, CachedPlayerSpellData, _playerHealth);
			this.EnemySpawner.Initialize (CachedEnemyCharacterData, CachedEnemySpellData, _enemyHealth);

			// All setup runs before this single yield, so the coroutine ends one frame after it
			// starts.
			yield return null;
        }

		public void SpawnPlayerCharacter(string id, int level = 1)
		{
			// The list entry, tag and placement coroutine are all set up inside the callback, once
			// Resources supplies the character.
			Resources.GetCharacter (id, (BasicBehaviour _character) =>
				{
					this.InstantiatedPlayerCharacter.Add(_character);

					_character.gameObject.tag = this.PlayerTag;

                    this.OnPlayerCharacterSpawned = onPlayerCharacterSpawned(_character, level);
                    StartCoroutine(this.OnPlayerCharacterSpawned);
					
				});
		}

        IEnumerator onPlayerCharacterSpawned(BasicBehaviour _character, int level)
        {
 			// The exact type is compared, so a subclass of MeleeCharacter or RangedCharacter is
 			// not matched here and gets the tanker slot in the else branch.
 			if (_character.GetType() == typeof(MeleeCharacter))
			{
				// Melee characters use the anchor itself with no offset.
				_character.transform.position = this.PlayerInstantiatePosition.position;
				this.ShowSpawnSpell(this.PlayerSpawnSpellPosition.position);
			}
			else if (_character.GetType() == typeof(RangedCharacter))
			{
				_character.transform.position = this.PlayerRangeInstantiatePosition;

				this.ShowSpawnSpell(this.PlayerRangeSpawnSpellPosition);
			}
			else
			{
				_character.transform.position = this.PlayerTankerInstantietePosition;

				this.ShowSpawnSpell(this.PlayerTankerSpawnSpellPosition);
			}

			this.BattleUI.ShowRandomTextSpawn (this.BattleUI.PlayerTextSpawnPosition);

			yield return this.SpawnWait;

			// The Anim object is switched on only after the wait and Initialize have run.
			_character.Initialize(level, true);

			_character.Anim.gameObject.SetActive(true);
		}

		public void SpawnEnemyCharacter(string id, int level = 1)
		{
			Resources.GetCharacter (id, (BasicBehaviour _character) =>
				{
					
					this.InstantiatedEnemyCharacter.Add(_character);

					_character.gameObject.tag = this.EnemyTag;

                    this.OnEnemyCharacterSpawned = onEnemyCharacterSpawned(_character, level);
                    StartCoroutine(this.OnEnemyCharacterSpawned);
				});

		}

        IEnumerator onEnemyCharacterSpawned(BasicBehaviour _character, int level)
        {
            if (_character.GetType() == typeof(MeleeCharacter))
			{
				// Enemy melee characters get a random upward offset between 0 and 0.5 so that they
				// do not stack exactly.
				_character.transform.position = new Vector3(this.EnemyInstantiatePosition.position.x,this.EnemyInstantiatePosition.position.y + (Random.value * 0.5f),this.EnemyInstantiatePosition.position.z);
				this.ShowSpawnSpell(this.EnemySpawnSpellPosition.position);
			}

			else if (_character.GetType() == typeof(RangedCharacter))
			{
				_character.transform.position = this.EnemyRangeInstantiatePosition;

				this.ShowSpawnSpell(this.EnemyRangeSpawnSpellPosition);
			}
			else
			{
				_character.transform.position = this.EnemyTankerInstantiatePosition;

				this.ShowSpawnSpell(this.EnemyTankerSpawnSpellPosition);
			}

			this.BattleUI.ShowRandomTextSpawn (this.BattleUI.EnemyTextSpawnPosition);

            // Enemies face the other way: the x scale of Body is negated, or of Anim when there is
            // no Body; for example, 1 becomes -1.
            Vector3 _characterFlippedVector;
            if (_character.Body != null)
            {
    			_characterFlippedVector = new Vector3(_character.Body.transform.localScale.x * -1f, _character.Body.transform.localScale.y, _character.Body.transform.localScale.z);
                _character.Body.transform.localScale = _characterFlippedVector;

            }
            else
            {
    			_characterFlippedVector = new Vector3(_character.Anim.transform.localScale.x * -1f, _character.Anim.transform.localScale.y, _character.Anim.transform.localScale.z);
                _character.Anim.transform.localScale = _characterFlippedVector;

            }
            if (_character.SpringPhysics != null)
            {
                // stiffnessForce receives the flipped x scale itself, for example -1 when the
                // original scale was 1.
                _character.SpringPhysics.stiffnessForce = _characterFlippedVector.x;
            }

			// The Detector is mirrored too, so that it points the same way as the flipped body.
			Vector3 _detectorFlippedVector = new Vector3(_character.Detector.localScale.x * -1f, _character.Detector.localScale.y, _character.Detector.localScale.z);
            _character.Detector.localScale = _detectorFlippedVector;

			yield return this.SpawnWait;

			_character.Initialize(level, false);

			_character.Anim.gameObject.SetActive(true);
        }

		public void RemoveCharacter(BasicBehaviour _character)
		{
			// IsHero decides which tracking list the character is removed from before it is
			// destroyed.
			if (_character.IsHero)
            {
                this.InstantiatedPlayerCharacter.Remove (_character);

				Destroy (_character.gameObject);
			}
			else
            {
                this.InstantiatedEnemyCharacter.Remove (_character);

				Destroy (_character.gameObject);

			}
		}

		public void idleAllCharacter ()
		{
			// Covers every BasicBehaviour in the scene, including ones not in either tracking
			// list.
			BasicBehaviour[] _allCharacter = FindObjectsOfType<BasicBehaviour> ();

			for (int i = 0; i < _allCharacter.Length; i++)
            {
				_allCharacter [i].endBattle ();
			}


		}

        void Update()
        {
            // Pressing K toggles pause through the same path as the pause button.
            if (UnityEngine.Input.GetKeyDown(KeyCode.K))
            {
                this.setPause();
            }
        }

        public void setPause()
        {
            // Does nothing when no battle is on, so isPause stays unchanged.
            if (this.BattleOn)
            {
                this.isPause = !this.isPause;

                if (this.isPause)
                {
                    // Pausing starts the container at alpha 0 and fades it in over 0.4 s; resuming
                    // fades it out and hides the background only when the tween completes.
                    BattleUI.PauseContainer.alpha = 0;
                    BattleUI.PauseBAckground.gameObject.SetActive(true);

                    BattleUI.PauseContainer.DOFade(1f, 0.4f);
                }
                else
                {
                    BattleUI.PauseContainer.DOFade(0f, 0.4f).OnComplete(delegate {

                        BattleUI.PauseContainer.alpha = 0;
                        BattleUI.PauseBAckground.gameObject.SetActive(false);

                    });
                }

                // Paused is called on every character for both pausing and resuming, with no
                // argument.
                BasicBehaviour[] _characters = FindObjectsOfType<BasicBehaviour>();
                for (int i = 0; i < _characters.Length; i++)
                {
                    _characters[i].Paused();
                }   
            }
        }

		public void RemoveAllCharacter()
		{
			// Scene-wide destroy; Unity destroys the objects at the end of the frame, and both
			// tracking lists are emptied right away.
			BasicBehaviour[] _allCharacter = FindObjectsOfType<BasicBehaviour> ();

			for (int i = 0; i < _allCharacter.Length; i++)
            {
				Destroy (_allCharacter [i].gameObject);
			}

			this.InstantiatedPlayerCharacter.Clear();
			this.InstantiatedEnemyCharacter.Clear();
		}

		public void RemoveAllSpell()
		{
			for (int i = 0; i < this.InstantiatedSpell.Count; i++)
            {
				Destroy (this.InstantiatedSpell[i].gameObject);
			}
			this.InstantiatedSpell.Clear ();
		}

		public void SetAllCharacterDie(string tag)
		{
			BasicBehaviour[] _allCharacter = FindObjectsOfType<BasicBehaviour> ();

			for (int i = 0; i < _allCharacter.Length; i++)
            {
				// Every character is stunned whatever its tag; only those whose tag matches
				// exactly are set dead.
				_allCharacter [i].IsStun = true;

				if (_allCharacter [i].gameObject.tag.Equals(tag))
				{
					_allCharacter [i].setDead ();
				}
			}

		}

		void ShowSpawnSpell (Vector3 _position)
		{
			// If no animator is in "Default", no effect is shown and no sound plays.
			for (int i = 0; i < this.SpawnSpells.Count; i++)
            {
				if (this.SpawnSpells [i].GetCurrentAnimatorStateInfo (0).IsName ("Default"))
                {
					this.SpawnSpells [i].transform.position = _position;
					this.SpawnSpells [i].gameObject.SetActive (true);
					this.SpawnSpells [i].SetTrigger ("Spawn");

                    Sound.PlaySpawnSound();
                    break;
				}
			}
		}

        public void QuitBattle()
        {
            // Sets the quit flag before loading, so the load sees it.
            Loading.PlayerQuit = true;
            Loading.LoadUI();
        }

        public void QuitBattleObsolete()
        {
			
            // Winds the battle down step by step: clears BattleOn, resets both spawners' alive
            // flags, swaps the cameras, restores orthographic size 5, switches to the menu music
            // and destroys all characters.
            this.BattleUI.Anim.SetBool("Battle On", false);
            this.BattleOn = false;
            Battle.PlayerSpawner.Anim.SetBool("alive", true);
            Battle.EnemySpawner.Anim.SetBool("alive", true);

            BattleUI.PauseBAckground.gameObject.SetActive(false);
            CameraPan.gameObject.SetActive(false);
            UICamera.gameObject.SetActive(true);

            CameraPan.AllowPan = true;
            UI.ChapterCanvas.SetActive(true);
            Camera.main.orthographicSize = 5f;

            UICamera.ProCamera2D.AddCameraTarget(UI.CameraPanTarget);

            UI.TopPanel.SetActive(true);
            UI.BottonPanel.SetActive(true);

            UI.CloseAllTab();
            UI.Chapter.OpenPanel();

            Sound.playBGM(Sound.m_BGMMenu, true);

            Battle.RemoveAllCharacter();
        }

		public SpellBehavior GetSpell (string id)
		{
			// Reuses a pooled spell with the same ID only if it is inactive in the hierarchy;
			// otherwise a new one is instantiated under InstantietedSpellParent and added to the
			// pool.
			SpellBehavior _referencedSpell = this.InstantiatedSpell.Find (delegate (SpellBehavior s) {
				return (s.ID == id) && (s.gameObject.activeInHierarchy == false);
			});

			if (_referencedSpell == null)
            {
				SpellBehavior _spellResource = Resources.GetSpellResource(id);

				_referencedSpell = Instantiate (_spellResource, InstantietedSpellParent);

				this.InstantiatedSpell.Add (_referencedSpell);
			}
			return _referencedSpell;
		}
    }
}
