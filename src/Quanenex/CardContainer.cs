/*
 * Manages six deck slots. Each slot button records its 1-based number in currentID and opens
 * PanelCharacter; CardIdentity.assignThis then reads currentID to put a card into myCard and
 * update that slot's UI. Start gives every card in a category that category's level and sets each
 * enemy card's level from levelSlot. CopyCardData hands myCard to Battle as the player's deck.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// One deck slot: its button, plus the texts showing the assigned card's level and mana cost.
    /// </summary>
    [System.Serializable]
    public class CardCont
    {
        public Button Slot;
        public Text level, ManaUsage;
    }

    public class CardContainer : BaseClass
    {
        public List<CardCont> cards;
        /// <summary>
        /// Slot number from 1 to 6, matching list index + 1 in myCard and cards; 0 until a slot is
        /// clicked.
        /// </summary>
        public int currentID;
        /// <summary>
        /// Chosen deck, indexed by slot number minus one; lower slots that are still empty hold
        /// null.
        /// </summary>
        public List<CardData> myCard;
        public GameObject PanelCharacter;

        [Header("Level Kita")]
        public long levelNormal;
        public long levelLangka;
        public long levelLegenda;

        [Header("Level Musuh")]
        public long[] levelSlot;

        [Header("Card Category")]
        public List<CardIdentity> NormalCard;
        public List<CardIdentity> LangkaCard;
        public List<CardIdentity> LegendaCard;

        void Start()
        {
            // cards needs at least six entries, or these lookups throw
            // ArgumentOutOfRangeException.
            cards[0].Slot.onClick.AddListener(addSlot1);
            cards[1].Slot.onClick.AddListener(addSlot2);
            cards[2].Slot.onClick.AddListener(addSlot3);
            cards[3].Slot.onClick.AddListener(addSlot4);
            cards[4].Slot.onClick.AddListener(addSlot5);
            cards[5].Slot.onClick.AddListener(addSlot6);


            // Every card of one category shares the single level held in the matching field.
            for (int i = 0; i < NormalCard.Count; i++)
            {
                NormalCard[i].theLevel = levelNormal;
            }


            for (int i = 0; i < LangkaCard.Count; i++)
            {
                LangkaCard[i].theLevel = levelLangka;
            }


            for (int i = 0; i < LegendaCard.Count; i++)
            {
                LegendaCard[i].theLevel = levelLegenda;
            }

            // Enemy card i takes levelSlot[i], so levelSlot needs at least as many entries as
            // TestingEnemyCardData.
            for (int i = 0; i < Battle.TestingEnemyCardData.Count; i++)
            {
                Battle.TestingEnemyCardData[i].CardLevel = new Currency(levelSlot[i]);
            }

        }

        /// <summary>
        /// Clear acts on the list held before the assignment, unless that is myCard already.
        /// Afterwards both names refer to one list, so later edits to myCard show up in
        /// TestingPlayerCardData. Slots left empty hold null, which is dropped here.
        /// </summary>
        public void CopyCardData()
        {
            if (Battle.TestingPlayerCardData != myCard)
            {
                Battle.TestingPlayerCardData.Clear();
            }
            myCard.RemoveAll(c => c == null);
            Battle.TestingPlayerCardData = myCard;
        }


        /// <summary>
        /// Each addSlotN handler only records slot N and opens the panel; the card is placed once
        /// one is clicked there.
        /// </summary>
        public void addSlot1()
        {
            currentID = 1;
            PanelCharacter.SetActive(true);
        }


        public void addSlot2()
        {
            currentID = 2;
            PanelCharacter.SetActive(true);
        }


        public void addSlot3()
        {
            currentID = 3;
            PanelCharacter.SetActive(true);
        }

        public void addSlot4()
        {
            currentID = 4;
            PanelCharacter.SetActive(true);
        }

        public void addSlot5()
        {
            currentID = 5;
            PanelCharacter.SetActive(true);
        }

        public void addSlot6()
        {
            currentID = 6;
            PanelCharacter.SetActive(true);
        }


    }
}
