/*
 * Drives one character spawn button in battle. Initialize binds the button to an Avatar spawner
 * and a character, sets the icon, level and mana text, and resets the cooldown. A click spawns
 * through the spawner when the battle is not paused and the cooldown is over. A successful spawn
 * starts the cooldown. Each frame, Update greys the button while mana is short or the cooldown
 * runs, drains the cooldown bar, and plays a ready sound with a bounce when the button becomes
 * usable. RefreshBeforeSpell and RefreshAfterSpell lock and unlock the button.
 */
namespace Quanenex
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class CharacterSpawnerUIItem : BaseClass
    {
        private Avatar Spawner;
        private BasicBehaviour Char;

        [Header("UI")]
        public Image CharacterSpawnBG;
        public Text CharacterLevel;
        public Text CharacterManaUsage;
        public Image CharacterCooldownBar;
        public Button SpawnButton;

		/// <summary>
		/// Passed unchanged to every mana and cooldown lookup, so the cost shown, the cost checked
		/// each frame and the cooldown all use one setting.
		/// </summary>
		public bool ignoreCustoms;

		/// <summary>
		/// Full cooldown length. It restarts Cooldown after a spawn and serves as the denominator
		/// of the bar fill.
		/// </summary>
		[SerializeField] private float InitialCooldown;
        /// <summary>
        /// Seconds left before the next spawn; zero means ready.
        /// </summary>
        [SerializeField] private float Cooldown = 0f;
        
		
		public void Initialize(Avatar _spawner, BasicBehaviour _char, int _level)
		{
			CharacterSpawnBG.material = Resources.MaterialNormalUI;
			// Clearing first means reinitializing a reused item does not stack handlers and spawn
			// more than once per click.
			SpawnButton.onClick.RemoveAllListeners();
			SpawnButton.onClick.AddListener(SpawnCharacter);
            Spawner 			= _spawner;
            Char 				= _char;
			// The current sprite is kept when no icon exists for this level.
			if (_char.GetStats().GetIcon(_level) != null)
            {
				CharacterSpawnBG.sprite = _char.GetStats().GetIcon(_level);
			}
			CharacterLevel.text 	= "LVL " + _level.ToString();
            CharacterManaUsage.text = Char.GetStats().getManaUsage(ignoreCustoms).ToString();
            InitialCooldown 		= Char.GetStats().GetCooldown(_level, ignoreCustoms);
            Cooldown 				= 0f;
            CharacterCooldownBar.fillAmount = 0f;

        }

		private void SpawnCharacter()
		{
			if (Battle.isPause) { return; }
			if (Cooldown > 0) { return; }
			// The cooldown, grey look and click sound happen only on success. A failed spawn
			// leaves the button ready and silent.
			bool _success = Spawner.SpawnCharacter(Char.ID);
			if (_success)
			{
                Cooldown = InitialCooldown;
                CharacterSpawnBG.material = Resources.MaterialGreyscaleUI;
				Sound.m_SFX.PlayOneShot(Sound.m_SFXCardClickSound);
			}
		}

		public void RefreshBeforeSpell()
		{
			SpawnButton.interactable = false;
			CharacterSpawnBG.material = Resources.MaterialGreyscaleUI;
		}

		public void RefreshAfterSpell()
		{
			// Restores the normal look only when off cooldown. On the next frame Update greys the
			// button again if mana is short.
			SpawnButton.interactable = true;
			if (Cooldown <= 0)
			{
				CharacterSpawnBG.material = Resources.MaterialNormalUI;
			}
		}

		private void Update()
		{
			if (Battle.isPause) { return; }


			// Greyscale wins while mana is short or the cooldown runs. The material is compared
			// before assignment, so it is set only when it actually changes.
			if(Battle.PlayerSpawner.Mana< Char.GetStats().getManaUsage(ignoreCustoms))
            {
				if(CharacterSpawnBG.material!=Resources.MaterialGreyscaleUI)
                {
					CharacterSpawnBG.material = Resources.MaterialGreyscaleUI;
				}
              
            }
            else
            {
                if(Cooldown>0)
                {
					if(CharacterSpawnBG.material!=Resources.MaterialGreyscaleUI)
                    {
						CharacterSpawnBG.material = Resources.MaterialGreyscaleUI;
					}
                   
                }
                else
                {
					// Turning back to normal here means the button just became usable, for example
					// once mana refills. That triggers the ready sound and the bounce. While a spell
					// is aimed the button is not interactable and stays greyed.
					if(CharacterSpawnBG.material!=Resources.MaterialNormalUI && SpawnButton.interactable)
					{
						CharacterSpawnBG.material = Resources.MaterialNormalUI;

						if (Cooldown <= 0)
						{
							Sound.m_SFX.PlayOneShot(Sound.m_SFXCardCooldownSound);
							transform.DOScale(1.15f, .25f).SetEase(Ease.OutBack).OnComplete(()=>transform.DOScale(1f, .25f).SetEase(Ease.InBack));
						}
					}
                }
            }

			if (Cooldown > 0)
			{
				Cooldown -= Time.deltaTime;
				// Clamped to zero so the fill never goes negative. The ready sound and bounce play
				// once, on the frame the cooldown runs out if the button can be used then, else
				// once it can.
				if (Cooldown <= 0)
				{
					Cooldown = 0;
					if (SpawnButton.interactable && Battle.PlayerSpawner.Mana >= Char.GetStats().getManaUsage(ignoreCustoms))
					{
						CharacterSpawnBG.material = Resources.MaterialNormalUI;
						Sound.m_SFX.PlayOneShot(Sound.m_SFXCardCooldownSound);
						transform.DOScale(1.15f, .25f).SetEase(Ease.OutBack).OnComplete(()=>transform.DOScale(1f, .25f).SetEase(Ease.InBack));
					}
				}
				// For example, InitialCooldown 4 with 1 s left gives a fill of 0.25. An
				// InitialCooldown of 0 keeps Cooldown at zero, so this division is never reached.
				float _percentage = (Cooldown / InitialCooldown);
				CharacterCooldownBar.fillAmount = _percentage;
			}
		}
    }
}
