/*
 * Builds the battle scene's objects in code. The generic Battle creates the manager and its UI,
 * the spawn buttons, the hit texts and sparks, the two avatars with their sides and spawn points,
 * the camera cinematics, the skill effects, the drop slots and the map backgrounds. Avatar,
 * ClipThatHides, Effect and Effects make the repeated pieces. Timed clip events on the UI and on
 * the avatars call BattleUI methods by name, which links those pieces at run time. s_Made is
 * emptied before anything is built, and Build.Wire runs only after every object exists.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// SpawnTexts sets how many spawn-text animators are pooled. PooledEffects sets the copies
        /// of each hit spark and each skill effect. DropSlots gives Drop1 to Drop3.
        /// </summary>
        private const int SpawnTexts = 3;
        private const int PooledEffects = 2;
        private const int DropSlots = 3;

        /// <summary>
        /// The Battle scene: BattleManager, BattleUI with its spawn buttons (Character1..6, Spell1..6),
        /// the two avatars on their sides, drops (Drop1..3) and the pooled effects. The avatar's death
        /// clip calls BattleUI.BattleEnded, the cinematic ends in OnBattleCinematicEnds, and the
        /// win/lose pop clip ends in OnBattleWinLosePopEnded.
        /// </summary>
        private static void Battle()
        {
            Battle<BattleManager, BattleUI, EnemyAvatar>();
        }

        /// <summary>The same battle with the scene's own manager, UI and enemy (the tutorial's, the challenge's).</summary>
        private static TManager Battle<TManager, TUI, TEnemy>() where TManager : BattleManager where TUI : BattleUI where TEnemy : EnemyAvatar
        {
            s_Made.Clear();
            Camera();
            TManager battle = Build.Data(Build.Add<TManager>());
            TUI ui = Build.Add<TUI>(null, "BattleUI");
            battle.BattleUI = ui;

            ui.Anim = ui.gameObject.AddComponent<Animator>();
            // The win clip and the lose clip share one handler, called 2 seconds into either clip.
            ui.Anim.AddEvent("Battle Win", 2f, "OnBattleWinLosePopEnded");
            ui.Anim.AddEvent("Battle Lose", 2f, "OnBattleWinLosePopEnded");
            ui.CharacterSpawner = new List<CharacterSpawnerUIItem>();
            ui.SpellSpawner = new List<SpellSpawnerUIItem>();
            // PartySlots is declared in the UI.Chapter part of this partial class, so there are
            // six character buttons and six spell buttons, matching the party's six slots.
            for (int i = 0; i < PartySlots; i++)
            {
                CharacterSpawnerUIItem character = Build.Add<CharacterSpawnerUIItem>(ui.transform, "Character" + (i + 1));
                character.SpawnButton = character.gameObject.AddComponent<Button>();
                // Each slot starts inactive.
                character.gameObject.SetActive(false);
                ui.CharacterSpawner.Add(character);
                SpellSpawnerUIItem spell = Build.Add<SpellSpawnerUIItem>(ui.transform, "Spell" + (i + 1));
                spell.SpawnButton = spell.gameObject.AddComponent<Button>();
                spell.gameObject.SetActive(false);
                ui.SpellSpawner.Add(spell);
            }
            ui.SpawnTextAnim = new List<Animator>();
            for (int i = 0; i < SpawnTexts; i++)
            {
                // Each of the three texts switches itself off 1.5 seconds after its Show clip
                // starts.
                ui.SpawnTextAnim.Add(ClipThatHides(ui.transform, "SpawnText", "Show", 1.5f));
            }
            ui.DamageHitHUD = Build.Add<BattleDamageHitUI>(ui.transform, "DamageHitHUD");
            GameObject hitText = Build.Object("HitText");
            hitText.AddComponent<CanvasGroup>();
            ui.DamageHitHUD.HitTextPrefab = hitText.AddComponent<Text>();
            // HitText has no parent. Its CanvasGroup and Text are added before Engine.MakePrefab,
            // so both are already on the object that becomes the HUD's HitTextPrefab.
            Engine.MakePrefab(hitText);
            ui.HitSpark = Build.Add<HitSparkManager>(ui.transform, "HitSpark");
            ui.HitSpark.HitSpark = new Animator[PooledEffects];
            for (int i = 0; i < PooledEffects; i++)
            {
                ui.HitSpark.HitSpark[i] = Effect(ui.HitSpark.transform, "Spark").AddComponent<Animator>();
                // Each spark is an inactive particle object from Effect, plus an Animator.
                // OnlyDeactivate is set because the two sparks form a fixed pool.
                ui.HitSpark.HitSpark[i].gameObject.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
            }
            ui.BackgroundOverlay = Build.Add<SpriteRenderer>(ui.transform, "BackgroundOverlay");
            // The overlay scrolls at speed 0.1 and starts hidden.
            ui.BackgroundOverlay.gameObject.AddComponent<BackgroundOverlayOffset>().Speed = 0.1f;
            ui.BackgroundOverlay.gameObject.SetActive(false);
            ui.Backgrounds = new[] { Build.Add<SpriteRenderer>(ui.transform, "Background") };

            // Each side holds its avatar, where its units appear, and where its spawn effect shows.
            ui.PlayerSide = Build.Object("PlayerSide").transform;
            ui.EnemySide = Build.Object("EnemySide").transform;
            // The same two side transforms serve both the UI and the manager.
            battle.HeroSides = ui.PlayerSide;
            battle.EnemySides = ui.EnemySide;
            battle.PlayerSpawner = Avatar<PlayerAvatar>(ui, ui.PlayerSide, "PlayerHero");
            // The enemy avatar uses TEnemy, so a tutorial or challenge enemy gets the same body,
            // tag and death link as the standard one. Each avatar is also its side's spawner.
            battle.EnemySpawner = Avatar<TEnemy>(ui, ui.EnemySide, "PlayerEnemy");
            battle.PlayerInstantiatePosition = Build.Object("PlayerInstantiatePosition", ui.PlayerSide).transform;
            // Spawn points are local to their side: +2 on x for the player and -2 for the enemy.
            // Spells appear at the same points, and so do the floating texts below.
            battle.PlayerInstantiatePosition.localPosition = new Vector3(2f, 0f, 0f);
            battle.PlayerSpawnSpellPosition = battle.PlayerInstantiatePosition;
            battle.EnemyInstantiatePosition = Build.Object("EnemyInstantiatePosition", ui.EnemySide).transform;
            battle.EnemyInstantiatePosition.localPosition = new Vector3(-2f, 0f, 0f);
            battle.EnemySpawnSpellPosition = battle.EnemyInstantiatePosition;
            ui.PlayerTextSpawnPosition = battle.PlayerInstantiatePosition;
            ui.EnemyTextSpawnPosition = battle.EnemyInstantiatePosition;
            battle.InstantietedSpellParent = Build.Object("Spells").transform;

            battle.m_CameraCinematics = Build.Add<ProCamera2DCinematics>(null, "Cinematics");
            // A single default CinematicTarget is added to the list.
            battle.m_CameraCinematics.CinematicTargets.Add(new CinematicTarget());
            // When the cinematic finishes, the UI's OnBattleCinematicEnds runs.
            battle.m_CameraCinematics.OnCinematicFinished.AddListener(ui.OnBattleCinematicEnds);

            battle.SkillVisual = Build.Add<SkillVisualizationManager>(null, "SkillVisual");
            // Each skill gets PooledEffects (two) inactive particle objects, each carrying
            // AutoDestory.
            battle.SkillVisual.EffectGuardianAngel = Effects(battle.SkillVisual.transform, "GuardianAngel");
            battle.SkillVisual.EffectVenomencer = Effects(battle.SkillVisual.transform, "Venomencer");
            battle.SkillVisual.EffectReflecter = Effects(battle.SkillVisual.transform, "Reflecter");
            battle.SkillVisual.EffectRage = Effects(battle.SkillVisual.transform, "Rage");
            battle.SkillVisual.EffectStun = Effects(battle.SkillVisual.transform, "Stun");

            DropItem drops = Build.Add<DropItem>(null, "DropItem");
            for (int i = 0; i < DropSlots; i++)
            {
                // Each slot's parent is created with the same false argument that keeps Effect
                // objects off. Its Animator and Image sit on that parent, while the Drop button
                // and its DropText are children of it.
                dropItemObject drop = new dropItemObject { parent = Build.Object("DropSlot" + (i + 1), drops.transform, false) };
                drop.theButton = Build.Add<Button>(drop.parent.transform, "Drop" + (i + 1));
                Build.Add<Text>(drop.theButton.transform, "DropText");
                drop.anim = drop.parent.AddComponent<Animator>();
                drop.icon = drop.parent.AddComponent<Image>();
                drops.DropItems.Add(drop);
            }

            MapEffectIdentity maps = Build.Add<MapEffectIdentity>(null, "MapEffect");
            // Two backgrounds, BG1 and BG2, each paired with its MapIdentity value.
            maps.TheMap.Add(new MapEffect { Map = Build.Object("BG1", maps.transform), MapID = MapIdentity.BG1 });
            maps.TheMap.Add(new MapEffect { Map = Build.Object("BG2", maps.transform), MapID = MapIdentity.BG2 });
            // Called last, once every component above exists.
            Build.Wire(battle.gameObject, ui.gameObject);
            return battle;
        }

        /// <summary>
        /// An avatar with its body (tagged for the units' detectors) and its Anim: the death clip
        /// (alive turned off) calls BattleUI.BattleEnded through its AnimationListener.
        /// </summary>
        private static T Avatar<T>(BattleUI ui, Transform side, string tag) where T : Quanenex.Avatar
        {
            // The object is named after the avatar's type, for example PlayerAvatar.
            T avatar = Build.Data(Build.Add<T>(side, typeof(T).Name));
            avatar.gameObject.tag = tag;
            // The body's collider is 1 wide and 3 tall.
            avatar.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 3f);
            avatar.Anim = Build.Add<Animator>(avatar.transform, "Anim");
            AnimationListener listener = avatar.Anim.gameObject.AddComponent<AnimationListener>();
            // A new list replaces any existing receivers, so the UI object's BattleEnded is the
            // only receiver.
            listener.AnimListener = new List<AnimationEventReceiver> { new AnimationEventReceiver { Receiver = ui.gameObject, MethodName = "BattleEnded" } };
            // One second into the "!alive" clip, SendEvent is called with 0 on the listener just
            // set up.
            avatar.Anim.AddEvent("!alive", 1f, "SendEvent", 0);
            return avatar;
        }

        /// <summary>An object whose clip (started by the trigger) switches it off after the time.</summary>
        private static Animator ClipThatHides(Transform parent, string name, string trigger, float time)
        {
            Animator anim = Build.Add<Animator>(parent, name);
            // The listener's list holds only this object, so DeactiveObject switches off the
            // object itself.
            anim.gameObject.AddComponent<AnimationListener>().ObjectToDeactivate = new List<GameObject> { anim.gameObject };
            anim.AddEvent(trigger, time, "DeactiveObject");
            // Starts off. The Show trigger plays the clip, and the event hides the object again.
            anim.gameObject.SetActive(false);
            return anim;
        }

        /// <summary>A pooled particle effect, off until used; AutoDestory switches it off when its particles are done.</summary>
        private static GameObject Effect(Transform parent, string name)
        {
            GameObject effect = Build.Object(name, parent, false);
            // The ParticleSystem is added with its default settings; nothing is configured here.
            effect.AddComponent<ParticleSystem>();
            return effect;
        }

        private static GameObject[] Effects(Transform parent, string name)
        {
            GameObject[] effects = new GameObject[PooledEffects];
            for (int i = 0; i < PooledEffects; i++)
            {
                effects[i] = Effect(parent, name);
                // AutoDestory is used only on skill effects. The hit sparks use
                // CFX_AutoDestructShuriken instead.
                effects[i].AddComponent<AutoDestory>();
            }
            return effects;
        }
    }
}
