/*
 * One card that can be picked for the deck. Start connects its button to assignThis, caches its
 * image, copies theLevel into the card data and shows the level and mana cost. setInfo works out
 * the card's class and level-scaled stats from its character or spell resource and passes them, as
 * text, to the scene's CardInfoData. assignThis reads the slot number CardContainer stored in
 * currentID and writes this card into that position of myCard and into that slot's UI.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class CardIdentity : BaseClass
    {
        public CardData thisData;
        /// <summary>
        /// Taken from this object's Image in Start and copied onto the deck slot button when the
        /// card is assigned.
        /// </summary>
        private Sprite thisCardImage;
        public long theLevel;
        /// <summary>
        /// Start overwrites this only for Character cards; other card types keep the value set in
        /// the inspector.
        /// </summary>
        public int manaUsage;
        public Text levelText, manaText;
        /// <summary>
        /// setInfo moves the shared info panel to this transform's position.
        /// </summary>
        public Transform infoPos;



        public void Start()
        {
            // This object needs both a Button and an Image component.
            GetComponent<Button>().onClick.AddListener(assignThis);
            thisCardImage = GetComponent<Image>().sprite;
            // The level is copied into a new Currency at this point, so later changes to theLevel
            // do not reach thisData.
            thisData.CardLevel = new Currency(theLevel);

            // The card type is matched by the text of its name.
            if (thisData.CardType.ToString().Equals("Character"))
            {
                manaUsage = Resources.GetCharacterResource(thisData.CardID).GetStats().getManaUsage(false);
            }


            levelText.text = theLevel.ToString();
            manaText.text = manaUsage.ToString();

        }

        /// <summary>
        /// Recomputes the values on every call, reading the resource again for each stat and each
        /// loop step. The first CardInfoData found in the scene receives the values and also has
        /// its panel moved.
        /// </summary>
        public void setInfo()
        {
            string Name = thisData.CardID;
            string Class = string.Empty;
            if (thisData.CardType.ToString().Equals("Character"))
            {

                // Compares exact runtime types, so a subclass of MeleeCharacter or RangedCharacter
                // does not match either check and is labelled Tank.
                if (Resources.GetCharacterResource(thisData.CardID).GetType() == typeof(MeleeCharacter))
                {
                    Class = "Fighter";
                }
                else if (Resources.GetCharacterResource(thisData.CardID).GetType() == typeof(RangedCharacter))
                {
                    Class = "Range";
                }
                else {
                    Class = "Tank";
                }

            }
            else
            {
                Class = "Spell";
            }

            // Health stays 0 for spell cards, so the panel shows 0 for them.
            float Health = 0;

            if (thisData.CardType.ToString().Equals("Character"))
            {
                Health += Resources.GetCharacterResource(thisData.CardID).GetStats().Health;

                // Each level above 1 adds HealthMultiplier times the current value and then
                // rounds, so growth compounds. Example: base 100, multiplier 0.15, level 3 gives
                // 100, then 115, then 132.25 rounded to 132. A level of 1 or lower shows the base
                // value.
                if (theLevel > 1)
                {
                    for (int i = 1; i < theLevel; i++)
                    {
                        float inc = Health * Resources.GetCharacterResource(thisData.CardID).GetStats().HealthMultiplier;
                        Health += inc;
                        Health = Mathf.RoundToInt(Health);
                    }
                }

            }
            // Damage compounds the same way for both card types; spell cards use the spell
            // resource's Attack and AttackMultiplier.
            float Damage = 0;
            if (thisData.CardType.ToString().Equals("Character"))
            {
                Damage += Resources.GetCharacterResource(thisData.CardID).GetStats().Attack;

                if (theLevel > 1)
                {
                    for (int i = 1; i < theLevel; i++)
                    {
                        float inc = Damage * Resources.GetCharacterResource(thisData.CardID).GetStats().AttackMultiplier;
                        Damage += inc;
                        Damage = Mathf.RoundToInt(Damage);
                    }
                }

            }
            else
            {
                Damage += Resources.GetSpellResource(thisData.CardID).GetStats().Attack;
                if (theLevel > 1)
                {
                    for (int i = 1; i < theLevel; i++)
                    {
                        float inc = Damage * Resources.GetSpellResource(thisData.CardID).GetStats().AttackMultiplier;
                        Damage += inc;
                        Damage = Mathf.RoundToInt(Damage);
                    }
                }
            }
            string AttackSpeed = string.Empty, MovementSpeed = string.Empty, Cooldown = string.Empty;

            if (thisData.CardType.ToString().Equals("Character"))
            {
                // The speed labels are the names of the speed Type values with underscores turned
                // into spaces, so a name A_B shows as A B.
                AttackSpeed = Resources.GetCharacterResource(thisData.CardID).GetStats().AttackSpeed.Type.ToString().Replace('_', ' ');
                MovementSpeed = Resources.GetCharacterResource(thisData.CardID).GetStats().MovementSpeed.Type.ToString().Replace('_', ' ');
                // theLevel is cast to int for GetCooldown, and the result is rounded to a whole
                // number before display.
                Cooldown = Mathf.RoundToInt(Resources.GetCharacterResource(thisData.CardID).GetStats().GetCooldown((int)theLevel, false)).ToString();

            }
            else
            {
                AttackSpeed = "-";
                MovementSpeed = "-";
                Cooldown = Mathf.RoundToInt(Resources.GetSpellResource(thisData.CardID).GetStats().GetCooldown((int)theLevel, false)).ToString();

            }


            // Health and Damage are floats that hold whole numbers after rounding, so ToString
            // prints them without decimals.
            FindObjectOfType<CardInfoData>().refreshInfo(Name, Class, Health.ToString(), Damage.ToString(), AttackSpeed, MovementSpeed, Cooldown);

            FindObjectOfType<CardInfoData>().infoPanel.transform.position = infoPos.position;

        }

        /// <summary>
        /// The selection panel closes first, even when the card turns out to be in the deck
        /// already.
        /// </summary>
        public void assignThis()
        {
            CardContainer temp = FindObjectOfType<CardContainer>();
            temp.PanelCharacter.SetActive(false);

            // A card already present in any slot is not added a second time.
            if (temp.myCard.Contains(thisData)) { return; }

            // Lower slots still empty hold null, so each card keeps its slot's index.
            while (temp.myCard.Count < temp.currentID - 1) { temp.myCard.Add(null); }

            // Each branch replaces index currentID - 1, and after padding that index exists only
            // if the list was already long enough, so RemoveAt runs only then. Example: with
            // myCard [A] and currentID 3, padding gives [A, null], nothing is removed, and the
            // insert gives [A, null, C]. With [A, B, C] and currentID 2, B is removed and X
            // inserted, giving [A, X, C]. A currentID outside 1 to 6 matches no branch, so nothing
            // is placed.
            if (temp.currentID == 1)
            {

                // An existing entry at the slot's index, card or empty, is replaced.
                if (temp.myCard.Count > 0)
                {
                    temp.myCard.RemoveAt(0);
                }
                temp.myCard.Insert(0, thisData);
                temp.cards[0].Slot.GetComponent<Image>().sprite = thisCardImage;
                temp.cards[0].level.text = theLevel.ToString();
                temp.cards[0].ManaUsage.text = manaUsage.ToString();
            }
            else if (temp.currentID == 2)
            {
                if (temp.myCard.Count > 1)
                {
                    temp.myCard.RemoveAt(1);
                }
                temp.myCard.Insert(1, thisData);
                temp.cards[1].Slot.GetComponent<Image>().sprite = thisCardImage;
                temp.cards[1].level.text = theLevel.ToString();
                temp.cards[1].ManaUsage.text = manaUsage.ToString();
            }
            else if (temp.currentID == 3)
            {
                if (temp.myCard.Count > 2)
                {
                    temp.myCard.RemoveAt(2);
                }
                temp.myCard.Insert(2, thisData);
                temp.cards[2].Slot.GetComponent<Image>().sprite = thisCardImage;
                temp.cards[2].level.text = theLevel.ToString();
                temp.cards[2].ManaUsage.text = manaUsage.ToString();
            }

            else if (temp.currentID == 4)
            {
                if (temp.myCard.Count > 3)
                {
                    temp.myCard.RemoveAt(3);
                }
                temp.myCard.Insert(3, thisData);
                temp.cards[3].Slot.GetComponent<Image>().sprite = thisCardImage;
                temp.cards[3].level.text = theLevel.ToString();
                temp.cards[3].ManaUsage.text = manaUsage.ToString();
            }

            else if (temp.currentID == 5)
            {
                if (temp.myCard.Count > 4)
                {
                    temp.myCard.RemoveAt(4);
                }
                temp.myCard.Insert(4, thisData);
                temp.cards[4].Slot.GetComponent<Image>().sprite = thisCardImage;
                temp.cards[4].level.text = theLevel.ToString();
                temp.cards[4].ManaUsage.text = manaUsage.ToString();
            }

            else if (temp.currentID == 6)
            {
                if (temp.myCard.Count > 5)
                {
                    temp.myCard.RemoveAt(5);
                }
                temp.myCard.Insert(5, thisData);
                temp.cards[5].Slot.GetComponent<Image>().sprite = thisCardImage;
                temp.cards[5].level.text = theLevel.ToString();
                temp.cards[5].ManaUsage.text = manaUsage.ToString();
            }
        }
    }
}
