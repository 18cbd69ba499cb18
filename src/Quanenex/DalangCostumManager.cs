/*
 * Holds the four equipped DalangCostum pieces, copies each piece's namaCostum into the save record
 * when it is equipped, and scales damage and health by the effects of the equipped pieces. The
 * save record is reached through SavedCostums, which creates an empty DalangSavedCostums the first
 * time it is read, so the setters always have a record to write into. getDamageEffect and
 * getHeroHealthEffect check the slots in the order Kepala, Badan, Tangan, Kaki and compound every
 * matching effect. A class is matched by looking for its localized class text inside the class
 * string that is passed in.
 */
namespace Quanenex
{
    using UnityEngine;
    using DG.Tweening;

    /// <summary>
    /// Serializable save record: it keeps only each slot's namaCostum string, not the DalangCostum
    /// objects.
    /// </summary>
    [System.Serializable]
    public class DalangSavedCostums
    {
        public string Kepala;
        public string Badan;
        public string Tangan;
        public string Kaki;
    }

    public class DalangCostumManager : BaseClass
    {
        public DalangCostum Kepala;
        public DalangCostum Badan;
        public DalangCostum Tangan;
        public DalangCostum Kaki;

        public DalangSavedCostums SavedCostums
        {
            get
            {
                // A missing record is replaced by an empty one, so callers never receive null from
                // this getter.
                if (Data.SaveData.UsedCostums == null)
                    Data.SaveData.UsedCostums = new DalangSavedCostums();
                return Data.SaveData.UsedCostums;
            }
            set
            {
                Data.SaveData.UsedCostums = value;
            }
        }

        /// <summary>
        /// Each setter updates the live slot and its saved name together, so the two stay in step.
        /// </summary>
        public void setKepala(DalangCostum acceccory)
        {
            this.Kepala = acceccory;

            this.SavedCostums.Kepala = this.Kepala.namaCostum;
        }
        public void setBadan(DalangCostum acceccory)
        {
            this.Badan = acceccory;

            this.SavedCostums.Badan = this.Badan.namaCostum;
        }

        public void setTangan(DalangCostum acceccory)
        {
            this.Tangan = acceccory;

            this.SavedCostums.Tangan = this.Tangan.namaCostum;
        }

        public void setKaki(DalangCostum acceccory)
        {
            this.Kaki = acceccory;

            this.SavedCostums.Kaki = this.Kaki.namaCostum;
        }

        /// <summary>
        /// Each Damage effect whose class matches multiplies the running value by (1 + jumlah), so
        /// effects compound. Example: 100 damage with a Fighter effect of 0.1 on Kepala and 0.2 on
        /// Badan, and a class string containing the Fighter text, gives 100 → 110 → 132. Empty
        /// slots add nothing, and with no match the input comes back unchanged.
        /// </summary>
        public float getDamageEffect(float _dmg, string _class)
        {
            // A null slot is skipped, so an unequipped piece adds no bonus.
            if (this.Kepala != null)
                for (int i = 0; i < this.Kepala.effects.Length; i++)
                {
                    if (Kepala.effects[i].effect == EffectType.Damage)
                    {

                        // The match is a substring test against the text for the current language,
                        // so _class must be in that same language; Sihir is checked against a
                        // faction key instead of a class key.
                        if (Kepala.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _dmg += _dmg * Kepala.effects[i].jumlah;

                        if (Kepala.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _dmg += _dmg * Kepala.effects[i].jumlah;

                        if (Kepala.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _dmg += _dmg * Kepala.effects[i].jumlah;

                        if (Kepala.effects[i].classEffect == ClassEffectType.Sihir && _class.Contains(Language.GetLocalizedText("di_faction_Sihir")))
                            _dmg += _dmg * Kepala.effects[i].jumlah;

                    }
                }

            if (this.Badan != null)
                for (int i = 0; i < this.Badan.effects.Length; i++)
                {
                    if (Badan.effects[i].effect == EffectType.Damage)
                    {
                        if (Badan.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _dmg += _dmg * Badan.effects[i].jumlah;

                        if (Badan.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _dmg += _dmg * Badan.effects[i].jumlah;

                        if (Badan.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _dmg += _dmg * Badan.effects[i].jumlah;

                        if (Badan.effects[i].classEffect == ClassEffectType.Sihir && _class.Contains(Language.GetLocalizedText("di_faction_Sihir")))
                            _dmg += _dmg * Badan.effects[i].jumlah;
                    }
                }

            if (this.Tangan != null)
                for (int i = 0; i < Tangan.effects.Length; i++)
                {
                    if (Tangan.effects[i].effect == EffectType.Damage)
                    {
                        if (Tangan.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _dmg += _dmg * Tangan.effects[i].jumlah;

                        if (Tangan.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _dmg += _dmg * Tangan.effects[i].jumlah;

                        if (Tangan.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _dmg += _dmg * Tangan.effects[i].jumlah;

                        if (Tangan.effects[i].classEffect == ClassEffectType.Sihir && _class.Contains(Language.GetLocalizedText("di_faction_Sihir")))
                            _dmg += _dmg * Tangan.effects[i].jumlah;
                    }
                }

            if (this.Kaki != null)
                for (int i = 0; i < Kaki.effects.Length; i++)
                {
                    if (Kaki.effects[i].effect == EffectType.Damage)
                    {
                        if (Kaki.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _dmg += _dmg * Kaki.effects[i].jumlah;

                        if (Kaki.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _dmg += _dmg * Kaki.effects[i].jumlah;

                        if (Kaki.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _dmg += _dmg * Kaki.effects[i].jumlah;

                        if (Kaki.effects[i].classEffect == ClassEffectType.Sihir && _class.Contains(Language.GetLocalizedText("di_faction_Sihir")))
                            _dmg += _dmg * Kaki.effects[i].jumlah;
                    }
                }

            // A negative jumlah lowers the value in the same compounding way, for example 100 with
            // -0.2 gives 80.
            return _dmg;

        }

        /// <summary>
        /// Works like getDamageEffect but for Health effects.
        /// </summary>
        public float getHeroHealthEffect(float _health, string _class)
        {

            if (this.Kepala != null)
                for (int i = 0; i < this.Kepala.effects.Length; i++)
                {
                    if (Kepala.effects[i].effect == EffectType.Health)
                    {

                        if (Kepala.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _health += _health * Kepala.effects[i].jumlah;

                        if (Kepala.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _health += _health * Kepala.effects[i].jumlah;

                        if (Kepala.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _health += _health * Kepala.effects[i].jumlah;
                    }
                }

            if (this.Badan != null)
                for (int i = 0; i < Badan.effects.Length; i++)
                {
                    if (Badan.effects[i].effect == EffectType.Health)
                    {
                        if (Badan.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _health += _health * Badan.effects[i].jumlah;

                        if (Badan.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _health += _health * Badan.effects[i].jumlah;

                        if (Badan.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _health += _health * Badan.effects[i].jumlah;
                    }
                }

            if (this.Tangan != null)
                for (int i = 0; i < Tangan.effects.Length; i++)
                {
                    if (Tangan.effects[i].effect == EffectType.Health)
                    {
                        if (Tangan.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _health += _health * Tangan.effects[i].jumlah;

                        if (Tangan.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _health += _health * Tangan.effects[i].jumlah;

                        if (Tangan.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _health += _health * Tangan.effects[i].jumlah;
                    }
                }

            if (this.Kaki != null)
                for (int i = 0; i < Kaki.effects.Length; i++)
                {
                    if (Kaki.effects[i].effect == EffectType.Health)
                    {
                        if (Kaki.effects[i].classEffect == ClassEffectType.Fighter && _class.Contains(Language.GetLocalizedText("di_class_Fighter")))
                            _health += _health * Kaki.effects[i].jumlah;

                        if (Kaki.effects[i].classEffect == ClassEffectType.Ranger && _class.Contains(Language.GetLocalizedText("di_class_Range")))
                            _health += _health * Kaki.effects[i].jumlah;

                        if (Kaki.effects[i].classEffect == ClassEffectType.Tanker && _class.Contains(Language.GetLocalizedText("di_class_Tank")))
                            _health += _health * Kaki.effects[i].jumlah;
                    }
                }

            // Returns the input unchanged when no slot is equipped or nothing matches.
            return _health;

        }
    }
}
