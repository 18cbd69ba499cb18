/*
 * Drives the computer opponent by turning each owned character and spell into a cooldown entry,
 * then spending mana on whichever cards are ready. Initialize builds the entries, opens with a
 * random tanker when one is owned, and queues a next card. After that, Update runs NewSpawnLogic
 * every unpaused frame, which fires each ready, affordable card. OldSpawnLogic is a queue-driven
 * alternative that waits for one chosen card, with OnCooldownCompleted and a 0.5-second spawn
 * timeout as fallbacks. Character spawns take mana at once but place the unit after a random delay
 * of up to two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    public class EnemyAvatar : Avatar
    {
        /// <summary>
        /// Queue state for OldSpawnLogic. CharacterSpawnQueued with SpawnQueueCharacterID names the
        /// next character to place. TankerSpawned marks that a tanker was just spawned or queued,
        /// so the following pick takes the after-tanker path.
        /// </summary>
        bool CharacterSpawnQueued;
        bool TankerSpawned;

        /// <summary>
        /// Armed when a delayed spawn lands or a spell is cast. OldSpawnLogic then counts
        /// CharacterSpawnTimeout down and, at zero, calls OnCharacterSpawnTimeout once and disarms.
        /// </summary>
        bool WaitForSpawnTimeout;
        float CharacterSpawnTimeout;

        /// <summary>
        /// Mana the queued card needs. The character queue and the spell queue share this field,
        /// since each queue pick overwrites it.
        /// </summary>
        public float SpawnQueueManaRequirement;
        public string SpawnQueueCharacterID;
        public string SPawnQueueSpellID;

        /// <summary>
        /// Set together with SPawnQueueSpellID when the queue holds a spell instead of a character;
        /// SpawnNextCharacterQueue clears it.
        /// </summary>
        public bool spawnSpell;
        /// <summary>
        /// Holds the most recent spawn coroutine; each SpawnCharacter call overwrites it.
        /// </summary>
        private IEnumerator SpawnCharacterFunction;

        /// <summary>
        /// One entry per owned character, then one per owned spell, rebuilt by Initialize. A
        /// Cooldown of 0 means the card is ready.
        /// </summary>
        public List<EnemyCooldown> Cooldowns = new List<EnemyCooldown>();

        public override void Update()
        {
            // These guards run before base.Update, so nothing advances while the battle is off,
            // setup is unfinished or the game is paused.
            if (!Battle.BattleOn)
                return;

            if (!Initialized)
                return;

            if (Battle.isPause)
                return;

            base.Update();
            NewSpawnLogic();
        }

        public void NewSpawnLogic()
        {
            if (!Initialized)
                return;

            for (int i = 0; i < Cooldowns.Count; i++)
            {
                // Only running cooldowns tick, and an overshoot is clamped. For example, 0.01 left
                // with deltaTime 0.016 gives -0.006, which is stored as 0.
                if (Cooldowns[i].Cooldown > 0)
                {
                    Cooldowns[i].Cooldown -= Time.deltaTime;

                    if (Cooldowns[i].Cooldown <= 0)
                    {
                        Cooldowns[i].Cooldown = 0;
                    }
                }
            }

            if (Cooldowns.Count > 0)
            {
                // Every ready card with mana strictly above its cost fires in the same frame, in
                // list order. Mana is read again for each card, so whatever an earlier spawn
                // spends limits the cards after it. The cooldown restarts before the spawn call.
                for (int i = 0; i < Cooldowns.Count; i++)
                {
                    if (Cooldowns[i].Cooldown <= 0 && Mana > Cooldowns[i].ManaUsage)
                    {
                        Cooldowns[i].Cooldown = Cooldowns[i].StartingCooldown;
                        if(Cooldowns[i].CardType == CardType.Character)
                        {
                            SpawnCharacter(Cooldowns[i].ID);
                        }
                        else
                        {
                            ActivateSpell(Cooldowns[i].ID);
                        }
                        
                    }
                }
            }
        }

        public void OldSpawnLogic()
        {
            // Cooldowns already at 0 are skipped here, so OnCooldownCompleted fires only on the
            // frame a running cooldown reaches zero.
            for (int i = 0; i < Cooldowns.Count; i++)
            {
                if (Cooldowns[i].Cooldown > 0)
                {
                    Cooldowns[i].Cooldown -= Time.deltaTime;

                    if (Cooldowns[i].Cooldown <= 0)
                    {
                        Cooldowns[i].Cooldown = 0;
                        OnCooldownCompleted(Cooldowns[i]);
                    }
                }
            }

            // The queued character waits until mana covers its cost and its own cooldown is over.
            // Once it is placed, the next pick depends on whether a tanker came first.
            if (CharacterSpawnQueued && Mana >= SpawnQueueManaRequirement)
            {
                EnemyCooldown cool = Cooldowns.Find(c => c.ID == SpawnQueueCharacterID);

                if (cool.Cooldown <= 0)
                {
                    cool.Cooldown = cool.StartingCooldown;
                    CharacterSpawnQueued = false;
                    SpawnCharacter(SpawnQueueCharacterID);
                    CharacterSpawnTimeout = 0.5f;

                    if (TankerSpawned)
                    {
                        TankerSpawned = false;
                        SpawnNextCharacterAfterTanker();
                    }
                    else
                    {
                        SpawnNextCharacterQueue();
                    }
                }
            }

            if (spawnSpell && Mana >= SpawnQueueManaRequirement)
            {
                EnemyCooldown cool = Cooldowns.Find(c => c.ID == SPawnQueueSpellID);
                if (cool.Cooldown <= 0)
                {
                    // The spell is held back while the player has no characters on the field. A
                    // character is queued instead, and the spell's cooldown is left untouched.
                    if(Battle.InstantiatedPlayerCharacter.Count == 0)
                    {
                        SpawnNextCharacterQueue();
                    }
                    else
                    {
                        cool.Cooldown = cool.StartingCooldown;
                        spawnSpell = false;
                        ActivateSpell(SPawnQueueSpellID);

                        SpawnNextCharacterQueue();

                        CharacterSpawnTimeout = 0.5f;
                    }
                }
            }

            // The countdown runs only while armed. For example, armed at 0.5 seconds, it expires
            // after about 30 frames at 60 fps.
            if (WaitForSpawnTimeout)
            {
                CharacterSpawnTimeout -= Time.deltaTime;

                if (CharacterSpawnTimeout <= 0f)
                {
                    CharacterSpawnTimeout = 0f;
                    WaitForSpawnTimeout = false;
                    OnCharacterSpawnTimeout();
                }
            }
        }

        void OnCharacterSpawnTimeout()
        {
            // Fallback pick: a random card among all ready ones that cost strictly less than
            // current mana. List.FindAll returns an empty list, not null, when nothing matches.
            List<EnemyCooldown> AvailableSpawn = Cooldowns.FindAll(c => c.Cooldown <= 0f && c.ManaUsage < Mana);
            if(AvailableSpawn != null && AvailableSpawn.Count > 0)
            {
                EnemyCooldown SelectedSpawn = AvailableSpawn[Random.Range(0, AvailableSpawn.Count)];
                if(SelectedSpawn.CardType == CardType.Character)
                {
                    SpawnCharacter(SelectedSpawn.ID);

                    if (TankerSpawned)
                    {
                        TankerSpawned = false;
                        SpawnNextCharacterAfterTanker();
                    }
                    else
                    {
                        SpawnNextCharacterQueue();
                    }

                    // The chosen card's cooldown restarts only after it has been spawned and the
                    // next queue pick made.
                    SelectedSpawn.Cooldown = SelectedSpawn.StartingCooldown;
                    CharacterSpawnQueued = false;
                    CharacterSpawnTimeout = 0.5f;
                }
                else
                {
                    // With no player characters on the field, the spell is skipped and a character
                    // is queued, leaving the spell ready.
                    if(Battle.InstantiatedPlayerCharacter.Count == 0)
                    {
                        SpawnNextCharacterQueue();
                        return;
                    }
                    SelectedSpawn.Cooldown = SelectedSpawn.StartingCooldown;
                    spawnSpell = false;
                    ActivateSpell(SelectedSpawn.ID);

                    SpawnNextCharacterQueue();

                    CharacterSpawnTimeout = 0.5f;
                }
            }
            else
            {
                // When nothing is ready or affordable, the timer value is reset but
                // WaitForSpawnTimeout stays false. The countdown therefore waits for the next
                // spawn or spell to rearm it.
                CharacterSpawnTimeout = 0.5f;
            }
        }

        /// <summary>
        /// Called once as a cooldown hits zero. If the card is unaffordable at that moment, nothing
        /// happens and its cooldown stays at 0. The tick loop then never revisits it, so only the
        /// queue or the timeout can use that card.
        /// </summary>
        void OnCooldownCompleted(EnemyCooldown _cooldown)
        {
            // Available Card check
            if (_cooldown.CardType == CardType.Character)
            {
                if (Mana >= _cooldown.ManaUsage)
                {
                    _cooldown.Cooldown = _cooldown.StartingCooldown;
                    CharacterSpawnQueued = false;
                    SpawnCharacter(_cooldown.ID);
                    CharacterSpawnTimeout = 0.5f; //reset Timeout

                    if (TankerSpawned)
                    {
                        TankerSpawned = false;
                        SpawnNextCharacterAfterTanker();
                    }
                    else
                    {
                        SpawnNextCharacterQueue();
                    }
                }
            }
            else
            {
                if(Mana >= _cooldown.ManaUsage)
                {
                    if (Battle.InstantiatedPlayerCharacter.Count == 0)
                    {
                        SpawnNextCharacterQueue();
                    }
                    else
                    {
                        _cooldown.Cooldown = _cooldown.StartingCooldown;
                        spawnSpell = false;
                        ActivateSpell(_cooldown.ID);

                        SpawnNextCharacterQueue();

                        CharacterSpawnTimeout = 0.5f;
                    }
                }
            }
        }

        public override void Initialize(List<BattleReadyCharacterData> _playerCharacterData = null, List<BattleReadySpellData> _playerCharacterSpell = null, float _health = 100)
        {

            // The base runs first because the character and spell lists read below come from it.
            base.Initialize(_playerCharacterData, _playerCharacterSpell, _health);

            WaitForSpawnTimeout = false;
            CharacterSpawnTimeout = 0.5f;
            Cooldowns = new List<EnemyCooldown>();
            for (int i = 0; i < PlayerCharacterData.Count; i++)
            {
                EnemyCooldown cooldown = new EnemyCooldown();
                cooldown.ID = PlayerCharacterData[i].CharacterData.ID;
                cooldown.StartingCooldown = PlayerCharacterData[i].CharacterData.GetStats().GetCooldown(PlayerCharacterData[i].Level, true);
                // Every entry starts at 0, so all cards are ready when the battle begins, apart
                // from a tanker that SpawnFirstTanker opens with.
                cooldown.Cooldown = 0f;
                cooldown.CardType = CardType.Character;
                cooldown.ManaUsage = PlayerCharacterData[i].CharacterData.GetStats().getManaUsage(true);

                Cooldowns.Add(cooldown);
            }

            for (int i = 0; i < PlayerSpellData.Count; i++)
            {
                EnemyCooldown cooldown = new EnemyCooldown();
                cooldown.ID = PlayerSpellData[i].SpellData.ID;
                cooldown.StartingCooldown = PlayerSpellData[i].SpellData.GetStats().GetCooldown(PlayerSpellData[i].Level, true);
                cooldown.Cooldown = 0f;
                cooldown.CardType = CardType.Spell;
                cooldown.ManaUsage = PlayerSpellData[i].SpellData.GetStats().getManaUsage(true);

                Cooldowns.Add(cooldown);
            }

            // A tanker opening queues a non-tanker to follow, or a spell 30% of the time. Without
            // a tanker, any character may be queued.
            bool spawnSuccess = SpawnFirstTanker();

            if (spawnSuccess)
            {
                SpawnNextCharacterAfterTanker();
            }
            else
            {
                SpawnNextCharacterQueue();
            }

            // Set last so Update ignores frames until the cooldown list and the first queue exist.
            Initialized = true;
        }

        /// <summary>
        /// Spawns a random owned character whose exact type is TankerCharacter and restarts that
        /// card's cooldown. Subclasses fail the GetType equality test. Returns false with no spawn
        /// when no such character is owned. It is virtual so a subclass can skip the opener.
        /// </summary>
        public virtual bool SpawnFirstTanker()
        {
            bool DoesUnitTanker = false;

            List<BattleReadyCharacterData> _tanker = PlayerCharacterData.FindAll(t => t.CharacterData.GetType() == typeof(TankerCharacter));

            if (_tanker.Count > 0)
            {
                int _randomIndex = Random.Range(0, _tanker.Count);
                SpawnCharacter(_tanker[_randomIndex].CharacterData.ID);
                EnemyCooldown cooldown = Cooldowns.Find(c => c.ID == _tanker[_randomIndex].CharacterData.ID);
                cooldown.Cooldown = cooldown.StartingCooldown;
                DoesUnitTanker = true;
                TankerSpawned = true;
            }

            return DoesUnitTanker;
        }

        void SpawnNextCharacterAfterTanker()
        {
            // Random.value lies in [0, 1], so about 30% of the time a spell is queued instead of a
            // non-tanker character.
            if (Random.value <= 0.3f)
            {
                SpawnNextSpellQueue();
                return;
            }

            List<BattleReadyCharacterData> nonTanker = PlayerCharacterData.FindAll(t => t.CharacterData.GetType() != typeof(TankerCharacter));

            if(nonTanker.Count > 0)
            {
                int _randomIndex = Random.Range(0, nonTanker.Count);
                SpawnQueueManaRequirement = nonTanker[_randomIndex].CharacterData.GetStats().getManaUsage(true);
                SpawnQueueCharacterID = nonTanker[_randomIndex].CharacterData.ID;
                CharacterSpawnQueued = true;
            }
            else
            {
                // When every owned character is a tanker, any character may be queued.
                SpawnNextCharacterQueue();
            }
        }

        void SpawnNextCharacterQueue()
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count -
            // 1.
            int _randomIndex = Random.Range(0, PlayerCharacterData.Count);
            SpawnQueueManaRequirement = PlayerCharacterData[_randomIndex].CharacterData.GetStats().getManaUsage(true);
            SpawnQueueCharacterID = PlayerCharacterData[_randomIndex].CharacterData.ID;

            // Picking a tanker sets TankerSpawned, so the spawn after it takes the after-tanker
            // path.
            if(PlayerCharacterData[_randomIndex].CharacterData.GetType() == typeof(TankerCharacter))
            {
                TankerSpawned = true;
            }

            CharacterSpawnQueued = true;
            // Clearing spawnSpell keeps only the character queue active.
            spawnSpell = false;
        }

        void SpawnNextSpellQueue()
        {
            // With no spells owned, a character is queued instead.
            if(PlayerSpellData.Count == 0 ||  PlayerSpellData == null)
            {
                SpawnNextCharacterQueue();
            }
            else
            {
                int _randomIndex = Random.Range(0, PlayerSpellData.Count);
                SpawnQueueManaRequirement = PlayerSpellData[_randomIndex].SpellData.GetStats().getManaUsage(true);
                SPawnQueueSpellID = PlayerSpellData[_randomIndex].SpellData.ID;

                // Switching to the spell queue clears the character queue.
                CharacterSpawnQueued = false;
                spawnSpell = true;
            }
        }

        /// <summary>
        /// Takes the card's mana at once, before the delayed placement, and starts the spawn
        /// coroutine. Returns false only when the battle is off or the index is past the end of the
        /// character list.
        /// </summary>
        public override bool SpawnCharacter(int _index)
        {
            if (!Battle.BattleOn)
                return false;

            if (_index >= PlayerCharacterData.Count)
                return false;

            Mana -= PlayerCharacterData[_index].CharacterData.GetStats().getManaUsage(true);
            SpawnCharacterFunction = spawnCharacter(_index);
            StartCoroutine(SpawnCharacterFunction);

            return true;
        }

        IEnumerator spawnCharacter(int _index)
        {
            // The random delay lasts 0 to 2 seconds. The battle can end during the wait, hence the
            // recheck before placing.
            yield return new WaitForSeconds(Random.value * 2);
            if (!Battle.BattleOn)
                yield break;
            // The spawn timeout is armed only once the unit actually appears.
            WaitForSpawnTimeout = true;
            Anim.SetTrigger("summon");
            Battle.SpawnEnemyCharacter(PlayerCharacterData[_index].CharacterData.ID, PlayerCharacterData[_index].Level);
        }

        /// <summary>
        /// Requires mana of at least the cost, arms the spawn timeout and pays. It then takes a
        /// spell from Battle, places it at (0, -2, 0) tagged "Enemy", and starts it at the card's
        /// level.
        /// </summary>
        public override bool ActivateSpell(int _index)
        {
            if (_index >= PlayerSpellData.Count)
                return false;

            if (Mana < PlayerSpellData[_index].SpellData.GetStats().getManaUsage(true))
                return false;

            WaitForSpawnTimeout = true;
            Mana -= PlayerSpellData[_index].SpellData.GetStats().getManaUsage(true);

            var spell = Battle.GetSpell(PlayerSpellData[_index].SpellData.ID);
            spell.transform.position = new Vector3(0, -2, 0);
            spell.Tag = "Enemy";
            spell.transform.gameObject.SetActive(true);
            spell.Initialize(PlayerSpellData[_index].Level);
            return true;
        }

        public override void RefreshHealthBar()
        {
            // Fraction of starting health; for example, 30 of 120 fills the bar to 0.25.
            var percentage = Health / StartingHealth;
            Battle.BattleUI.EnemyHUD.CharacterHealthBar.fillAmount = percentage;
        }

        public override void SetDead()
        {
            // The enemy avatar dying means the player has won.
            Battle.PlayerWin = true;
        }
    }
}
