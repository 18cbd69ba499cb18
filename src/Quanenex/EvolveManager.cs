/*
 * Fuses two ingredient character cards into a target card, using a table of Fusion rows held by an
 * EvolveValue component. getRobotData finds the row for a target ID and shows icons for both
 * ingredients and the result. It also writes the ingredient IDs into the character detail UI,
 * shows owned against required counts and greys out ingredients that fall short. The coin and gem
 * evolve buttons are enabled only when both requirements are met, and with no row everything is
 * hidden. EvolveMe checks both ingredients again and performs the fusion, by chance when gems are
 * not used and always when they are, then saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    /// <summary>
    /// One fusion rule: RobotID is the card that is added on success, and each ingredient pair
    /// names a card ID and how many of that card it costs.
    /// </summary>
    [System.Serializable]
    public class Fusion 
    {
        public string RobotID;
        public CharacterRank Rank;

        public string RobotCombine1ID;
        public int Robot1RequireCard;

        public string RobotCombine2ID;
        public int Robot2RequireCard;
    }

    public class EvolveValue : MonoBehaviour
    {
        public List<Fusion> Evolved = new List<Fusion>();
    }

    public class EvolveManager : BaseClass 
    {
        public EvolveValue EvolutionFormula;
        private Fusion CurrentOpenedEvolve;

        /// <summary>
        /// EvolvedCardAmount is the number of result cards a success adds. chance is the success
        /// threshold for evolves without gems, compared against Random.value.
        /// </summary>
        public int EvolvedCardAmount = 100;
        public float chance = 0.8f;

        /// <summary>
        /// The robot1 and robot2 arguments are overwritten with the row's ingredient IDs before
        /// use, so the values passed in have no effect.
        /// </summary>
        public void getRobotData(string robotID, string robot1, string robot2, Image robot1Icon, Image robot2Icon, Image robot3Icon, Text rb1, Text rb2, Text rb3, Text crd1, Text crd2, Text crd3)
        {
            //mengeluarkan table robot evolve
            Fusion _fusion = EvolutionFormula.Evolved.Find(obj => obj.RobotID == robotID);

            if (_fusion != null)
            {
                robot1 = _fusion.RobotCombine1ID;
                robot2 = _fusion.RobotCombine2ID;

                BasicBehaviour _b1 = Resources.GetCharacterResource(robot1);
                robot1Icon.sprite = _b1.GetStats().GetIcon(1);
                robot1Icon.gameObject.SetActive(true);

                BasicBehaviour _b2 = Resources.GetCharacterResource(robot2);
                robot2Icon.sprite = _b2.GetStats().GetIcon(1);
                robot2Icon.gameObject.SetActive(true);

                BasicBehaviour _b3 = Resources.GetCharacterResource(robotID);
                robot3Icon.sprite = _b3.GetStats().GetIcon(1);
                robot3Icon.gameObject.SetActive(true);


                UI.CharacterDetailUI.buttonEvolve.SetActive(true);

                UI.CharacterDetailUI.robot1ID = robot1;
                UI.CharacterDetailUI.robot2ID = robot2;

                //Mencari Table Robot EvolveValue -> Mencocokan Kartu Player yg ingin di evolve -> Asign variable value agar tidak terjadi not assign object reference
                rb1.text = robot1;
                rb2.text = robot2;           
                rb3.text = robotID;
                // Both ingredients must be found in CardInventory for real counts to be shown. If
                // either one is missing, both show 0 and both icons stay grey.
                CardData card_on_evole_robot1 = Data.SaveData.CardInventory.Find(obj => obj.CardID == robot1);
                CardData card_on_evole_robot2 = Data.SaveData.CardInventory.Find(obj => obj.CardID == robot2);

                if(card_on_evole_robot1 != null && card_on_evole_robot2 != null)
                {
                    int jumlahKartu1 = (int)card_on_evole_robot1.CardStock.DisplayLong;
                    int jumlahKartu2 = (int)card_on_evole_robot2.CardStock.DisplayLong;

                    // Shows owned over required. For example, 30 held of 50 needed reads 30/50 and
                    // greys that icon, while 50 or more keeps the icon in normal colour.
                    crd1.text = jumlahKartu1 + "/" + _fusion.Robot1RequireCard;
                    crd2.text = jumlahKartu2 + "/" + _fusion.Robot2RequireCard;
                    crd3.text = string.Empty + EvolvedCardAmount;

                    if (jumlahKartu1 < _fusion.Robot1RequireCard)
                    {
                        robot1Icon.material = Resources.MaterialGreyscaleUI;
                    }
                    else
                    {
                        robot1Icon.material = Resources.MaterialNormalUI;
                    }
                    if (jumlahKartu2 < _fusion.Robot2RequireCard)
                    {
                        robot2Icon.material = Resources.MaterialGreyscaleUI;
                    }
                    else
                    {
                        robot2Icon.material = Resources.MaterialNormalUI;
                    }


                    // Both buttons are disabled first and re-enabled only when each ingredient
                    // meets its requirement, so the state from a previously shown card never
                    // carries over.
                    UI.CharacterDetailUI.evolveCoin.interactable = false;
                    UI.CharacterDetailUI.evolveGem.interactable = false;
                    if (jumlahKartu1 >= _fusion.Robot1RequireCard && jumlahKartu2 >= _fusion.Robot2RequireCard)
                    {
                        UI.CharacterDetailUI.evolveCoin.interactable = true;
                        UI.CharacterDetailUI.evolveGem.interactable = true;
                    }
                }
                else
                {
                    robot1Icon.material = Resources.MaterialGreyscaleUI;
                    robot2Icon.material = Resources.MaterialGreyscaleUI;

                    crd1.text = "0" +"/"+ _fusion.Robot1RequireCard;
                    crd2.text = "0" + "/" + _fusion.Robot2RequireCard;
                    crd3.text = string.Empty + EvolvedCardAmount;

                    UI.CharacterDetailUI.evolveCoin.interactable = false;
                    UI.CharacterDetailUI.evolveGem.interactable = false;
                }
            }
            else
            {
                // With no fusion row for this target, every icon and the evolve entry button are
                // hidden.
                robot1Icon.gameObject.SetActive(false);
                robot2Icon.gameObject.SetActive(false);
                robot3Icon.gameObject.SetActive(false);

                UI.CharacterDetailUI.buttonEvolve.SetActive(false);
            }
        }

        /// <summary>
        /// Unlike getRobotData, this method uses robot1 and robot2 as passed, and checks their
        /// stocks against the row's Robot1RequireCard and Robot2RequireCard.
        /// </summary>
        public void EvolveMe(string robotID, string robot1, string robot2, bool withGems = false)
        {
            //mengeluarkan table robot evolve
            Fusion _fusion = EvolutionFormula.Evolved.Find(obj => obj.RobotID == robotID);

            //Mencari Table Robot EvolveValue -> Mencocokan Kartu Player yg ingin di evolve -> Changing Inventory value
            CardData card_on_evole_robot1 = Data.SaveData.CardInventory.Find(obj => obj.CardID == robot1);
            CardData card_on_evole_robot2 = Data.SaveData.CardInventory.Find(obj => obj.CardID == robot2);

            // The else branch shows its level message only when an ingredient card is missing from
            // the inventory. Failing the level or stock checks below returns silently without
            // saving.
            if (card_on_evole_robot1 != null && card_on_evole_robot2 != null)
            {
                // The level check asks CanBeDecreasedBy(40), while a successful fusion later calls
                // DecreaseBy(39) on each ingredient's level.
                if (card_on_evole_robot1.CardLevel.CanBeDecreasedBy(40) && card_on_evole_robot2.CardLevel.CanBeDecreasedBy(40))
                {
                    if (card_on_evole_robot1.CardStock.CanBeDecreasedBy(_fusion.Robot1RequireCard) && card_on_evole_robot2.CardStock.CanBeDecreasedBy(_fusion.Robot2RequireCard))
                    {
                        if (!withGems)
                        {
                            // Random.value lies between 0 and 1 inclusive, so with chance at 0.8
                            // about four attempts in five succeed.
                            float value = Random.value;
                            if (value <= chance)
                            {
                                // On success the result cards are added first, and then each
                                // ingredient is looked up again by ID to lower its stock and
                                // level.
                                Data.SaveData.AddCard(robotID, CardType.Character, EvolvedCardAmount);
                                Data.SaveData.CardInventory.Find(obj => obj.CardID == robot1).CardStock.DecreaseBy(_fusion.Robot1RequireCard);
                                Data.SaveData.CardInventory.Find(obj => obj.CardID == robot2).CardStock.DecreaseBy(_fusion.Robot2RequireCard);

                                Data.SaveData.CardInventory.Find(obj => obj.CardID == robot1).CardLevel.DecreaseBy(39);
                                Data.SaveData.CardInventory.Find(obj => obj.CardID == robot2).CardLevel.DecreaseBy(39);
                                Notif.ShowNotification("Evolved !!!", 1);
                            }
                            else
                            {
                                // A failed roll costs half of each requirement by integer
                                // division, so 50 needed costs 25 and 5 needed costs 2. Levels are
                                // kept and nothing is granted.
                                int _robot1 = _fusion.Robot1RequireCard / 2;
                                int _robot2 = _fusion.Robot2RequireCard / 2;

                                Data.SaveData.CardInventory.Find(obj => obj.CardID == robot1).CardStock.DecreaseBy(_robot1);
                                Data.SaveData.CardInventory.Find(obj => obj.CardID == robot2).CardStock.DecreaseBy(_robot2);
                                Notif.ShowNotification("Fail !!!", 1);
                            }
                        }
                        else
                        {
                            // The gem path skips the roll and always applies the full success
                            // outcome.
                            Data.SaveData.AddCard(robotID, CardType.Character, EvolvedCardAmount);
                            Data.SaveData.CardInventory.Find(obj => obj.CardID == robot1).CardStock.DecreaseBy(_fusion.Robot1RequireCard);
                            Data.SaveData.CardInventory.Find(obj => obj.CardID == robot2).CardStock.DecreaseBy(_fusion.Robot2RequireCard);

                            Data.SaveData.CardInventory.Find(obj => obj.CardID == robot1).CardLevel.DecreaseBy(39);
                            Data.SaveData.CardInventory.Find(obj => obj.CardID == robot2).CardLevel.DecreaseBy(39);
                            Notif.ShowNotification("Evolved !!!", 1);
                        }
                        // Saves once for success and failure alike, but only after the stock check
                        // has passed.
                        Data.SaveGameData();
                    }
                }
            }
            else
            {
                Notif.ShowNotification("Both Card must be Level 40 to Evolve !!!", 1);
            }
        }
    }
}
