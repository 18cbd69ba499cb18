using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Quanenex;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // How far a unit's detector reaches in front of it, by kind.
        private const float MeleeReach = 1.5f;
        private const float RangedReach = 5f;

        /// <summary>
        /// The card prefabs of data/Cards.json (units and spells, each registered in Inspector.Assets
        /// by its id) handed to ResourceManager's lists. Prefabs are made once and kept.
        /// </summary>
        static partial void Cards(ResourceManager resources)
        {
            JsonElement cards = Inspector.File("Cards");
            List<BasicBehaviour> units = Build.Field<List<BasicBehaviour>>(resources, "CharacterPrefab");
            foreach (JsonElement json in cards.GetProperty("Characters").EnumerateArray())
            {
                string id = json.GetProperty("ID").GetString();
                if (!Inspector.Assets.ContainsKey(id))
                {
                    Inspector.Assets[id] = Unit(json);
                }
                units.Add((BasicBehaviour)Inspector.Assets[id]);
            }
            List<SpellBehavior> spells = Build.Field<List<SpellBehavior>>(resources, "SpellPrefab");
            foreach (JsonElement json in cards.GetProperty("Spells").EnumerateArray())
            {
                string id = json.GetProperty("ID").GetString();
                if (!Inspector.Assets.ContainsKey(id))
                {
                    Inspector.Assets[id] = Spell(json);
                }
                spells.Add((SpellBehavior)Inspector.Assets[id]);
            }
        }

        private static Type ProjectType(JsonElement json)
        {
            string name = json.GetProperty("$type").GetString();
            return typeof(BaseClass).Assembly.GetTypes().First(t => t.Name == name);
        }

        /// <summary>
        /// A unit: body collider on the root; Detector (a trigger reaching forward, TriggerReceiver);
        /// Anim (Animator and AnimationListener: the attack clip hits or shoots, the dead clip removes
        /// the unit); Body; UI (CharacterUI, facing the camera); CharacterSkill on the root.
        /// </summary>
        private static BasicBehaviour Unit(JsonElement json)
        {
            Type type = ProjectType(json);
            GameObject root = Build.Object(json.GetProperty("ID").GetString());
            BasicBehaviour unit = (BasicBehaviour)root.AddComponent(type);
            root.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);

            float reach = type == typeof(RangedCharacter) ? RangedReach : MeleeReach;
            GameObject detector = Build.Object("Detector", root.transform);
            BoxCollider2D sight = detector.AddComponent<BoxCollider2D>();
            sight.isTrigger = true;
            sight.size = new Vector2(reach, 2f);
            sight.offset = new Vector2(reach / 2f, 0f);
            detector.AddComponent<TriggerReceiver>().Behaviour = unit;

            Animator anim = Build.Add<Animator>(root.transform, "Anim");
            AnimationListener listener = anim.gameObject.AddComponent<AnimationListener>();
            listener.AnimListener = new List<AnimationEventReceiver>
            {
                new AnimationEventReceiver { Receiver = root, MethodName = type == typeof(RangedCharacter) ? "SpawnBullet" : "GiveDamage" },
                new AnimationEventReceiver { Receiver = root, MethodName = "destroyMe" },
            };
            anim.AddEvent("attack", 0.3f, "SendEvent", 0);
            anim.AddEvent("dead", 0.5f, "SendEvent", 1);

            unit.Anim = anim;
            unit.Body = Build.Object("Body", root.transform).transform;
            unit.Detector = detector.transform;
            unit.Skill = root.AddComponent<CharacterSkill>();
            unit.CharUI = Build.Add<CharacterUI>(root.transform, "UI");
            unit.CharUI.gameObject.AddComponent<BillBoard>();
            Inspector.Apply(unit, json);
            Engine.MakePrefab(root);
            // Effect slots start empty (the placeholders would read as an effect already shown).
            unit.TempEffectAssigned = null;
            Build.Set(unit, "SpellEffect", null);
            return unit;
        }

        /// <summary>A spell: trigger box and Animator on the root; its attack clip deals the damage, then hides it.</summary>
        private static SpellBehavior Spell(JsonElement json)
        {
            GameObject root = Build.Object(json.GetProperty("ID").GetString());
            SpellBehavior spell = (SpellBehavior)root.AddComponent(ProjectType(json));
            root.AddComponent<BoxCollider2D>().isTrigger = true;
            spell.Anim = root.AddComponent<Animator>();
            spell.Anim.AddEvent("attack", 0f, "playStartSound");
            spell.Anim.AddEvent("attack", 0.3f, "giveSpellDamage");
            spell.Anim.AddEvent("attack", 0.3f, "playExecuteSound");
            spell.Anim.AddEvent("attack", 0.6f, "DestroySpell");
            Inspector.Apply(spell, json);
            Engine.MakePrefab(root);
            return spell;
        }
    }
}
