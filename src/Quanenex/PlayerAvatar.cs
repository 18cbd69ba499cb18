/*
 * Runs the human player's avatar. Initialize raises starting health by costume health effects,
 * hands the result to the base, fills the mana bar, and shows one spawner button per owned
 * character and per owned spell. Each unpaused frame the mana bar and text are redrawn. Spawning a
 * character checks and pays its mana, places the unit at once, and 1.5 seconds later may open the
 * spell tutorial. Activating a spell checks mana and hands the spell to Battle.CurrentSpell.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Quanenex
{
    public class PlayerAvatar : Avatar
    {
        /// <summary>
        /// Health after costume bonuses, as passed to the base.
        /// </summary>
        float finalHealth;
        public override void Initialize(List<BattleReadyCharacterData> _playerCharacterData = null, List<BattleReadySpellData> _playerSpelldata = null, float _health = 100)
        {
            finalHealth = assignCostumDalangEffect(_health);
            base.Initialize(_playerCharacterData, _playerSpelldata, finalHealth);

            Battle.BattleUI.ManaBar.fillAmount = 1f;

            // All spawner buttons are hidden first, then button i is shown for owned character i.
            // The button list must therefore hold at least as many entries as owned characters.
            for (int i = 0; i < Battle.BattleUI.CharacterSpawner.Count; i++)
                Battle.BattleUI.CharacterSpawner[i].gameObject.SetActive(false);

            for (int i = 0; i < PlayerCharacterData.Count; i++)
            {
                Battle.BattleUI.CharacterSpawner[i].gameObject.SetActive(true);
                Battle.BattleUI.CharacterSpawner[i].Initialize(this, PlayerCharacterData[i].CharacterData, PlayerCharacterData[i].Level);
            }

            for (int i = 0; i < Battle.BattleUI.SpellSpawner.Count; i++)
                Battle.BattleUI.SpellSpawner[i].gameObject.SetActive(false);

            // Spell buttons use the same index pairing with owned spells.
            for (int i = 0; i < PlayerSpellData.Count; i++)
            {
                Battle.BattleUI.SpellSpawner[i].gameObject.SetActive(true);
                Battle.BattleUI.SpellSpawner[i].Initialize(this, PlayerSpellData[i].SpellData, PlayerSpellData[i].Level);
            }
        }

        /// <summary>
        /// Each matching effect compounds, raising health by its jumlah fraction of the current
        /// value. For example, 100 with 0.1 on Kepala and 0.2 on Badan becomes 110, then 132. Slots
        /// apply in the order Kepala, Badan, Tangan, Kaki. Only effects whose classEffect is Dalang
        /// and whose effect is Health count, and a null costume set or slot leaves health
        /// unchanged.
        /// </summary>
        public float assignCostumDalangEffect(float healthVal)
        {
            Debug.Log("Previous Health : " + healthVal);

            if (DalangCostums == null)
            {
                return healthVal;
            }

            if (DalangCostums.Kepala != null)
            {
                for (int i = 0; i < DalangCostums.Kepala.effects.Length; i++)
                {
                    if (DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Dalang)
                    {
                        if (DalangCostums.Kepala.effects[i].effect == EffectType.Health)
                        {
                            healthVal += healthVal * DalangCostums.Kepala.effects[i].jumlah;
                        }
                    }
                }
            }

            if (DalangCostums.Badan != null)
            {
                for (int i = 0; i < DalangCostums.Badan.effects.Length; i++)
                {
                    if (DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Dalang)
                    {
                        if (DalangCostums.Badan.effects[i].effect == EffectType.Health)
                        {
                            healthVal += healthVal * DalangCostums.Badan.effects[i].jumlah;
                        }
                    }
                }
            }

            if (DalangCostums.Tangan != null)
            {
                for (int i = 0; i < DalangCostums.Tangan.effects.Length; i++)
                {
                    if (DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Dalang)
                    {
                        if (DalangCostums.Tangan.effects[i].effect == EffectType.Health)
                        {
                            healthVal += healthVal * DalangCostums.Tangan.effects[i].jumlah;
                        }
                    }
                }
            }

            if (DalangCostums.Kaki != null)
            {
                for (int i = 0; i < DalangCostums.Kaki.effects.Length; i++)
                {
                    if (DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Dalang)
                    {
                        if (DalangCostums.Kaki.effects[i].effect == EffectType.Health)
                        {
                            healthVal += healthVal * DalangCostums.Kaki.effects[i].jumlah;
                        }
                    }
                }
            }

            Debug.Log("Final Health : " + healthVal);
            return healthVal;
        }

        public override void Update()
        {
            // Nothing is redrawn while the battle is off or paused.
            if (!Battle.BattleOn)
                return;

            if (Battle.isPause)
                return;

            base.Update();
            RefreshManaBar();
        }

        /// <summary>
        /// Refreshes the Mana Bar and the Mana Text.
        /// </summary>
        void RefreshManaBar()
        {
            // MaxMana is full mana: 7.5 mana fills the bar to 0.75 and shows "7".
            var percentage = Mana / MaxMana;
            Battle.BattleUI.ManaText.text = Mathf.FloorToInt(Mana).ToString();
            Battle.BattleUI.ManaBar.fillAmount = percentage;
        }

        /// <summary>
        /// Spawns the character.
        /// </summary>
        /// <param name="_index">Index.</param>
        public override bool SpawnCharacter(int _index)
        {
            if (_index >= PlayerCharacterData.Count)
                return false;

            if (Mana < PlayerCharacterData[_index].CharacterData.GetStats().getManaUsage(false))
                return false;

            // Mana is checked and paid first, then the character is placed immediately with no
            // delay.
            Mana -= PlayerCharacterData[_index].CharacterData.GetStats().getManaUsage(false);
            Anim.SetTrigger("summon");
            Battle.SpawnPlayerCharacter(PlayerCharacterData[_index].CharacterData.ID, PlayerCharacterData[_index].Level);

            // Invoke finds the method by its name string, so renaming CekTutorialSpawnSpell stops
            // this call from reaching it.
            Invoke("CekTutorialSpawnSpell", 1.5f);
            return true;
        }

        /// <summary>
        /// Shows the "Launch Spell" tutorial only in the scene named "Battle" and only if that
        /// tutorial is not completed. It also requires enemies on the field and at least one owned
        /// spell.
        /// </summary>
        void CekTutorialSpawnSpell()
        {
            if (SceneManager.GetActiveScene().name != "Battle")
            {
                return;
            }

            if (!Data.SaveData.Tutorial.CompletedTutorial.Exists(s => s == "Launch Spell"))
            {
                if (Battle.InstantiatedEnemyCharacter.Count > 0 &&
                    PlayerSpellData.Count > 0)
                {
                    Tutorial.ShowTutorial("Launch Spell", 0);
                }
            }
        }

        /// <summary>
        /// Activates the spell.
        /// </summary>
        /// <param name="_index">Index.</param>
        public override bool ActivateSpell(int _index)
        {
            // Mana is checked but not taken here. The spell goes to Battle.CurrentSpell, placed at
            // x 999, tagged "Hero", and started at the card's level.
            if (_index >= PlayerSpellData.Count)
                return false;

            if (Mana < PlayerSpellData[_index].SpellData.GetStats().getManaUsage(false))
                return false;

            var spell = Battle.GetSpell(PlayerSpellData[_index].SpellData.ID);

            Battle.CurrentSpell = spell;
            spell.transform.position = new Vector3(999, -2, 0);
            spell.Tag = "Hero";
            spell.transform.gameObject.SetActive(true);
            spell.Initialize(PlayerSpellData[_index].Level);
            return true;
        }

        /// <summary>
        /// Refreshs the Player Health Bar.
        /// </summary>
        public override void RefreshHealthBar()
        {
            // Same fraction as the enemy bar, written to the player HUD instead.
            var percentage = Health / StartingHealth;
            Battle.BattleUI.PlayerHUD.CharacterHealthBar.fillAmount = percentage;
        }

        public override void SetDead()
        {
            // The player avatar dying means the player has lost.
            Battle.PlayerWin = false;
        }
    }
}
