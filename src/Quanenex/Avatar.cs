/*
 * Base battle avatar that holds health, mana and the cards and spells a side can use. Initialize
 * sets these values, and Update refills mana on each frame that is not paused. TakeDamage lowers
 * health, shows a rounded hit number above the avatar and, at zero or below, calls SetDead and
 * clears the animator's alive flag. The lookups by string ID turn an ID into a list index and pass
 * it to the index overloads, which subclasses override; in this base they return false. The file
 * also declares the serializable character, spell and enemy cooldown records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    [System.Serializable]
    public class BattleReadyCharacterData 
    {
        public BasicBehaviour CharacterData;
        public int Level = 1;
    }

    [System.Serializable]
    public class BattleReadySpellData 
    {
        public SpellBehavior SpellData;
        public int Level = 1;
    }

    public class Avatar : BaseClass 
	{
        #region Variables in Inspector

        [Header ("Test")]
		public int TestingCharacterIndex;

        [Header ("Values")]
        public const int MaxMana = 10;
		public float Mana;
		public float ManaFillSpeed;
		public float Health;
		[HideInInspector]
		public float StartingHealth;
		public bool Initialized;

		[Header ("Objects")]
		public Animator Anim;

        public List<BattleReadyCharacterData> PlayerCharacterData;
        public List<BattleReadySpellData> PlayerSpellData;

		public float HitTextHeigh = 2f;
		#endregion

		#region Public API
		/// <summary>
		/// A null list keeps whatever the inspector assigned. Health restarts from _health, which
		/// defaults to 100, and mana starts full at MaxMana (10) before the health bar is redrawn.
		/// </summary>
		public virtual void Initialize (List<BattleReadyCharacterData > _playerCharacterData = null, List<BattleReadySpellData > _playerSpellData = null, float _health = 100f)
		{
			if (_playerCharacterData != null)
				PlayerCharacterData = _playerCharacterData;

			if (_playerSpellData != null)
				PlayerSpellData = _playerSpellData;

            StartingHealth = _health;
			Health = StartingHealth;
			Mana = MaxMana;

			RefreshHealthBar ();
		}

		public virtual void OnInitialized ()
		{

		}

		public bool SpawnCharacter (string _id)
		{
			bool result = false;
            // Exists and FindIndex both match the first entry with that ID. An unknown ID returns
            // false without calling the index overload.
            if (PlayerCharacterData.Exists(p => p.CharacterData.ID == _id))
            {
                int index = PlayerCharacterData.FindIndex(p => p.CharacterData.ID == _id);
                result = SpawnCharacter(index);
            }
            return result;
		}

		public virtual bool SpawnCharacter (int _index)
		{
			return false;
		}

		public bool ActivateSpell (string _id)
		{
			bool result = false;
            if (PlayerSpellData.Exists(p => p.SpellData.ID == _id))
            {
                int index = PlayerSpellData.FindIndex(p => p.SpellData.ID == _id);
                result = ActivateSpell(index);
            }

			return result;
		}

		public virtual bool ActivateSpell (int _index)
		{
            return false;
		}

		public void TakeDamage (DamageParameter _param)
		{
            // This compares exact runtime types, so only a sender whose type is exactly
            // SpellBehavior deals no damage; subclasses of it are not filtered.
            if(_param.Sender.GetType () == typeof(SpellBehavior))
                return;

            Health -= _param.Damage;

			// The Vector2 converts to a Vector3 with z set to 0.
			Vector3 hitTextPos =  new Vector2 (transform.position.x, transform.position.y + HitTextHeigh);
			Battle.BattleUI.DamageHitHUD.ShowHit 
				(
					Mathf.RoundToInt (_param.Damage).ToString (), 
					hitTextPos
				);

			if (Health <= 0)
			{
				SetDead ();
				Anim.SetBool ("alive", false);
			}

			RefreshHealthBar ();
		}

		public virtual void SetDead ()
		{

		}

		public virtual void Update ()
		{
			// Pausing stops the refill entirely. Worked case: Mana 9.9, ManaFillSpeed 10 and a
			// 0.02 s frame give 10.1, and the next unpaused frame sets it back to exactly 10.
			if (Battle.isPause)
				return;

			// Refills at ManaFillSpeed per second and clamps to exactly MaxMana once it passes the cap.
			if (Mana < MaxMana)
				Mana += Time.deltaTime * ManaFillSpeed;
			else
				if (Mana != MaxMana)
					Mana = MaxMana;
		}

		public virtual void RefreshHealthBar ()
		{

		}
		#endregion
	}

    [System.Serializable]
    public class EnemyCooldown
    {
        public string ID;
         public float Cooldown;
         public float StartingCooldown;
         public CardType CardType;
         public float ManaUsage;
    }
}
