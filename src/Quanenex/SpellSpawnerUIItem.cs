namespace Quanenex
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Battle button that readies a spell, the twin of CharacterSpawnerUIItem. The spell waits for
    /// a tap on the field; its mana is paid and its cooldown started only when it is launched.
    /// </summary>
    public class SpellSpawnerUIItem : BaseClass
    {
        private Avatar Spawner;
        private SpellBehavior Spell;

        [Header("UI")]
        public Image SpellSpawnBG;
        public Text SpellLevel;
        public Text SpellManaUsage;
        public Image SpellCooldownBar;
        public Button SpawnButton;

        public bool ignoreCustoms;

        [SerializeField] private float InitialCooldown;
        [SerializeField] private float Cooldown = 0f;

        public void Initialize(Avatar _spawner, SpellBehavior _spell, int _level)
        {
            SpellSpawnBG.material = Resources.MaterialNormalUI;
            // Listeners are cleared first, so reinitialising the button doesn't ready the spell
            // more than once per click.
            SpawnButton.onClick.RemoveAllListeners();
            SpawnButton.onClick.AddListener(ActivateSpell);
            Spawner = _spawner;
            Spell = _spell;
            if (_spell.GetStats().Icon != null)
            {
                SpellSpawnBG.sprite = _spell.GetStats().Icon;
            }
            SpellLevel.text = "LVL " + _level.ToString();
            SpellManaUsage.text = Spell.GetStats().getManaUsage(ignoreCustoms).ToString();
            InitialCooldown = Spell.GetStats().GetCooldown(_level, ignoreCustoms);
            // A fresh button starts ready, with no cooldown.
            Cooldown = 0f;
            SpellCooldownBar.fillAmount = 0f;
        }

        /// <summary>
        /// The avatar places the spell and hands it to Battle.CurrentSpell; this button is then the
        /// one BattleUI launches or cancels, and every spawner is greyed while the spell is aimed.
        /// </summary>
        private void ActivateSpell()
        {
            if (Battle.isPause) { return; }
            if (Cooldown > 0) { return; }
            bool _success = Spawner.ActivateSpell(Spell.ID);
            if (_success)
            {
                Battle.BattleUI.ReadyToLaunchSpellSpawner = this;
                Battle.BattleUI.RefreshSpawnUIBeforeSpell();
                Sound.m_SFX.PlayOneShot(Sound.m_SFXCardClickSound);
            }
        }

        /// <summary>
        /// The spell landed: its mana is paid here, as the enemy avatar pays on activation, and the
        /// cooldown starts.
        /// </summary>
        public void LaunchSpell()
        {
            Spawner.Mana -= Spell.GetStats().getManaUsage(ignoreCustoms);
            Cooldown = InitialCooldown;
            SpellSpawnBG.material = Resources.MaterialGreyscaleUI;
            Battle.BattleUI.ReadyToLaunchSpellSpawner = null;
        }

        /// <summary>
        /// The spell was withdrawn before landing, so nothing is paid and no cooldown starts.
        /// </summary>
        public void CancelSpell()
        {
            Battle.BattleUI.ReadyToLaunchSpellSpawner = null;
        }

        public void RefreshBeforeSpell()
        {
            SpawnButton.interactable = false;
            SpellSpawnBG.material = Resources.MaterialGreyscaleUI;
        }

        public void RefreshAfterSpell()
        {
            SpawnButton.interactable = true;
            if (Cooldown <= 0)
            {
                SpellSpawnBG.material = Resources.MaterialNormalUI;
            }
        }

        private void Update()
        {
            if (Battle.isPause) { return; }

            // Not enough mana takes priority over cooldown and keeps the button greyed.
            if (Battle.PlayerSpawner.Mana < Spell.GetStats().getManaUsage(ignoreCustoms))
            {
                if (SpellSpawnBG.material != Resources.MaterialGreyscaleUI)
                {
                    SpellSpawnBG.material = Resources.MaterialGreyscaleUI;
                }
            }
            else
            {
                if (Cooldown > 0)
                {
                    if (SpellSpawnBG.material != Resources.MaterialGreyscaleUI)
                    {
                        SpellSpawnBG.material = Resources.MaterialGreyscaleUI;
                    }
                }
                else
                {
                    // Turning back to normal here means the button just became usable, for example
                    // once mana refills. That triggers the ready sound and the bounce. While a spell
                    // is aimed the button is not interactable and stays greyed.
                    if (SpellSpawnBG.material != Resources.MaterialNormalUI && SpawnButton.interactable)
                    {
                        SpellSpawnBG.material = Resources.MaterialNormalUI;

                        if (Cooldown <= 0)
                        {
                            Sound.m_SFX.PlayOneShot(Sound.m_SFXCardCooldownSound);
                            transform.DOScale(1.15f, .25f).SetEase(Ease.OutBack).OnComplete(() => transform.DOScale(1f, .25f).SetEase(Ease.InBack));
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
                    if (SpawnButton.interactable && Battle.PlayerSpawner.Mana >= Spell.GetStats().getManaUsage(ignoreCustoms))
                    {
                        SpellSpawnBG.material = Resources.MaterialNormalUI;
                        Sound.m_SFX.PlayOneShot(Sound.m_SFXCardCooldownSound);
                        transform.DOScale(1.15f, .25f).SetEase(Ease.OutBack).OnComplete(() => transform.DOScale(1f, .25f).SetEase(Ease.InBack));
                    }
                }
                // Example: 1.5s left of a 3s cooldown gives a fill of 0.5.
                float _percentage = (Cooldown / InitialCooldown);
                SpellCooldownBar.fillAmount = _percentage;
            }
        }
    }
}
