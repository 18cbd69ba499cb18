/*
 * Runs the costume shop panel. It restores each costume tile's owned and worn state from the save
 * data, lets the player pick a tile, buy it with gems or wear it, and shows the summed bonuses of
 * the four worn pieces. Start wires the category and buy buttons, then restores the tiles, loads
 * the preview and fills the bonus table, in that order, because the restore step fills the static
 * DalangCostums head, body, hand and foot slots that the table reads. A tile reports a tap by
 * setting selectedItems. The buy button then routes to purchaseItem or useItem, which write both
 * the tile flags and the matching CostumeSaveData entry before saving.
 */
using Quanenex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex
{
    /// <summary>
    /// One saved costume entry. On load, name is matched against the container name; on buy and
    /// use, it is matched against DalangCostum.namaCostum.
    /// </summary>
    [System.Serializable]
    public class CostumeSaveData
    {
        public string name;
        public bool unlocked;
        public bool used;
    }
    /// <summary>
    /// Root of the costume save, kept in Data.SaveData.ItemDalangData and reached through
    /// costumeSave.
    /// </summary>
    [System.Serializable]
    public class CostumeListData
    {
        public List<CostumeSaveData> costume;
    }
    

    /// <summary>
    /// Links a save entry name to the tile in the scene that shows that costume.
    /// </summary>
    [System.Serializable]
    public class CostumeDataCountainer {
        public string name;
        public DalangCostumUIItem costumeItemUi;
    }

    public class DalangCostumUI : BaseClass
    {


        /// <summary>
        /// The first read with no stored costume list puts initialData into the save data and
        /// returns it, so a new player starts from the inspector-set defaults. It only returns null
        /// when initialData is also null. Setting writes straight into the save data and does not
        /// save to disk.
        /// </summary>
        [SerializeField] public CostumeListData costumeSave
        {
            get
            {
                if (Data.SaveData.ItemDalangData==null)
                {
                    Data.SaveData.ItemDalangData = initialData;
                }
                return Data.SaveData.ItemDalangData;
            }
            set
            {
                Data.SaveData.ItemDalangData = value;
            }
        }

        /// <summary>
        /// Background and Container are passed to UI.OpenPanel and UI.ClosePanel for the show and
        /// hide animation.
        /// </summary>
        [Header("Panels")]
        public Image Background;
        public CanvasGroup Container;
        /// <summary>
        /// The sixteen Text fields below form the bonus table filled by setUsedCostumsEffectInfo.
        /// Each header is one stat and each field one class, with Spell, or Dalang for health, as
        /// the fourth.
        /// </summary>
        [Header("Health")]
        public Text tankerHealth;
        public Text rangerHealth;
        public Text fighterHealth;
        public Text DalangHealth;
        [Header("Damage")]
        public Text tankerDamage;
        public Text rangerDamage;
        public Text fighterDamage;
        public Text SpellDamage;
        [Header("ManaCost")]
        public Text tankerManaCost;
        public Text rangerManaCost;
        public Text fighterManaCost;
        public Text SpellManaCost;
        [Header("Cooldown")]
        public Text tankerCooldown;
        public Text rangerCooldown;
        public Text fighterCooldown;
        public Text SpellCooldown;
        /// <summary>
        /// buyButton serves for both buying and wearing; priceLabel shows the gem price, Use or
        /// Used depending on the selected tile.
        /// </summary>
        [Header("UI Component")]
        public Text nameLabel;
        public Text gemLabel;
        public Text priceLabel;
        public Button buyButton;
        public Text costumTitle;
        public Text costumDetail;
        public GameObject gemsIcon;


        /// <summary>
        /// Each category button opens its page in panelPage by index: head 0, body 1, hand 2, foot
        /// 3.
        /// </summary>
        public Button headCategory;
        public Button bodyCategory;
        public Button handCategory;
        public Button footCategory;


        /// <summary>
        /// Pages of tiles, one per category; OpenPage shows one and hides the rest, so the category
        /// buttons need at least four entries here.
        /// </summary>
        public GameObject[] panelPage;

        /// <summary>
        /// Preview of costume pieces; OpenTatakan shows a piece by its type and name.
        /// </summary>
        [Header("Tatakan Item")]
        public CustomDalangTatakan tatakan;

        /// <summary>
        /// Set by a tile when tapped and read by the buy button; it stays unset until a tile is
        /// tapped.
        /// </summary>
        [Header("Selected item")]
        public DalangCostumUIItem selectedItems;

        /// <summary>
        /// Default costume list that costumeSave falls back to when the save has none.
        /// </summary>
        public CostumeListData initialData;

        // Start is called before the first frame update
        void Start()
        {
            // Each lambda passes a fixed page index for its category.
            headCategory.onClick.AddListener(() => {
                OpenPage(0);
            });
            bodyCategory.onClick.AddListener(() => {
                OpenPage(1);
            });
            handCategory.onClick.AddListener(() => {
                OpenPage(2);
            });
            footCategory.onClick.AddListener(() => {
                OpenPage(3);
            });
            // The header shows the gem balance and the player's PVP user name.
            gemLabel.text = Inventory.GemsDisplay;
            nameLabel.text = Data.SaveData.PVPData.UserName;
            // Every click on the buy button is routed through BuyUseButonListener; the button
            // stays hidden until a tile is tapped.
            buyButton.onClick.AddListener(BuyUseButonListener);
            costumTitle.text = string.Empty;
            costumDetail.text = string.Empty;
            priceLabel.text = string.Empty;
            gemsIcon.SetActive(true);

            buyButton.gameObject.SetActive(false);
            // Restore runs before the preview and the bonus table so that saved worn pieces are
            // already in the DalangCostums slots when those read them.
            InitializeCostumsUIContainerData();
            tatakan.loadCostums();
            setUsedCostumsEffectInfo();
            
        }
        /// <summary>
        /// Scene tiles with their names; every name in the save must appear here for the restore
        /// loop to find its tile.
        /// </summary>
        public List<CostumeDataCountainer> CostumeUIContainer;
        /// <summary>
        /// For each save entry, copies its unlocked and used flags onto the tile with the same
        /// name, then calls Initialize, which depends on those flags. Tiles whose names are not in
        /// the save are not initialized here, so they get no click listener from this path.
        /// </summary>
        public void InitializeCostumsUIContainerData(){
            if(costumeSave!=null){
                for(int i = 0;i<costumeSave.costume.Count;i++){
                   // List.Find returns the first container whose name matches the entry name.
                   CostumeDataCountainer containerData = CostumeUIContainer.Find(c=>c.name == costumeSave.costume[i].name);
                   
                   containerData.costumeItemUi.unlocked = costumeSave.costume[i].unlocked;
                   containerData.costumeItemUi.used = costumeSave.costume[i].used;
                   // A saved worn costume goes back into its slot, so its bonus holds after a restart.
                   if(containerData.costumeItemUi.used){
                       // Each worn piece goes to the slot of its TipeAtribut; a type outside the
                       // four listed fills no slot.
                       DalangCostum worn = containerData.costumeItemUi.stats;
                       if(worn.TipeAtribut == AtributType.Kepala) DalangCostums.setKepala(worn);
                       if(worn.TipeAtribut == AtributType.Badan) DalangCostums.setBadan(worn);
                       if(worn.TipeAtribut == AtributType.Tangan) DalangCostums.setTangan(worn);
                       if(worn.TipeAtribut == AtributType.Kaki) DalangCostums.setKaki(worn);
                   }

                   containerData.costumeItemUi.Initialize();

                   
                }
            }
        }
        /// <summary>
        /// Recomputes the bonus table from the four DalangCostums slots. All texts are cleared,
        /// each worn piece's effects are summed per stat and class, and the totals are written
        /// back. Damage, health and cooldown amounts are multiplied by 100 and shown with a percent
        /// sign, so jumlah 0.1 shows as 10%. Mana cost amounts are summed unscaled and shown with a
        /// leading minus, so jumlah 2 shows as -2.
        /// </summary>
        public void setUsedCostumsEffectInfo(){
            fighterDamage.text = string.Empty;
            rangerDamage.text = string.Empty;
            tankerDamage.text = string.Empty;
            SpellDamage.text = string.Empty;
            fighterHealth.text = string.Empty;
            rangerHealth.text = string.Empty;
            tankerHealth.text = string.Empty;
            DalangHealth.text = string.Empty;
            fighterCooldown.text = string.Empty;
            rangerCooldown.text = string.Empty;
            tankerCooldown.text = string.Empty;
            SpellCooldown.text = string.Empty;
            fighterManaCost.text = string.Empty;
            rangerManaCost.text = string.Empty;
            tankerManaCost.text = string.Empty;
            SpellManaCost.text = string.Empty;

            //kepala
            float fighterDamageBonus = 0f;
            float rangerDamageBonus = 0f;
            float tankerDamageBonus = 0f;
            float sihirDamageBonus = 0f;

            float fighterManaBonus = 0f;
            float rangerManaBonus = 0f;
            float tankerManaBonus = 0f;
            float sihirManaBonus = 0f;

            float fighterHealthBonus = 0f;
            float rangerHealthBonus = 0f;
            float tankerHealthBonus = 0f;
            float dalangHealthBonus = 0f;

            float fighterCooldownBonus = 0f;
            float rangerCooldownBonus = 0f;
            float tankerCooldownBonus = 0f;
            float sihirCooldownBonus = 0f;

            // Head slot. Each effect adds to at most one total, chosen by its effect type and
            // class. Combinations with no matching total, such as Health for Sihir or Damage for
            // Dalang, are dropped.
            if(DalangCostums.Kepala!=null){
                for(int i =0;i<DalangCostums.Kepala.effects.Length;i++){
                if(DalangCostums.Kepala.effects[i].effect == EffectType.Damage){
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Fighter){
                            // Example: a head Damage Fighter effect of 0.1 and a body Damage
                            // Fighter effect of 0.05 give 10 + 5 = 15, shown as 15%.
                            fighterDamageBonus += DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerDamageBonus +=  DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerDamageBonus += DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirDamageBonus +=  DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                }

                // Health is the one stat whose fourth total uses the Dalang class rather than
                // Sihir.
                if(DalangCostums.Kepala.effects[i].effect == EffectType.Health){
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterHealthBonus +=DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerHealthBonus +=  DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerHealthBonus += DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Dalang){
                            dalangHealthBonus +=  DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Kepala.effects[i].effect == EffectType.Cooldown){
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterCooldownBonus +=DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerCooldownBonus +=  DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerCooldownBonus += DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirCooldownBonus +=  DalangCostums.Kepala.effects[i].jumlah*100;
                        }
                }

                // Unlike the three blocks above, mana cost is added without the factor of 100.
                if(DalangCostums.Kepala.effects[i].effect == EffectType.ManaCost){
                        
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterManaBonus +=DalangCostums.Kepala.effects[i].jumlah;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerManaBonus +=  DalangCostums.Kepala.effects[i].jumlah;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerManaBonus += DalangCostums.Kepala.effects[i].jumlah;
                        }
                        if(DalangCostums.Kepala.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirManaBonus +=  DalangCostums.Kepala.effects[i].jumlah;
                        }
                }

            }
            }
            
            //badan
            if(DalangCostums.Badan!=null){
            // Body slot, summed by the same rules as the head slot into the same totals.
            for(int i =0;i<DalangCostums.Badan.effects.Length;i++){
                if(DalangCostums.Badan.effects[i].effect == EffectType.Damage){
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterDamageBonus +=DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerDamageBonus +=  DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerDamageBonus += DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirDamageBonus +=  DalangCostums.Badan.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Badan.effects[i].effect == EffectType.Health){
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterHealthBonus +=DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerHealthBonus +=  DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerHealthBonus += DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Dalang){
                            dalangHealthBonus +=  DalangCostums.Badan.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Badan.effects[i].effect == EffectType.Cooldown){
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterCooldownBonus +=DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerCooldownBonus +=  DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerCooldownBonus += DalangCostums.Badan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirCooldownBonus +=  DalangCostums.Badan.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Badan.effects[i].effect == EffectType.ManaCost){
                        
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterManaBonus +=DalangCostums.Badan.effects[i].jumlah;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerManaBonus +=  DalangCostums.Badan.effects[i].jumlah;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerManaBonus += DalangCostums.Badan.effects[i].jumlah;
                        }
                        if(DalangCostums.Badan.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirManaBonus +=  DalangCostums.Badan.effects[i].jumlah;
                        }
                }

            }
            }
            //tangan
            if(DalangCostums.Tangan!=null){
            // Hand slot, same rules and totals.
            for(int i =0;i<DalangCostums.Tangan.effects.Length;i++){
                if(DalangCostums.Tangan.effects[i].effect == EffectType.Damage){
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterDamageBonus +=DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerDamageBonus +=  DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerDamageBonus += DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirDamageBonus +=  DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Tangan.effects[i].effect == EffectType.Health){
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterHealthBonus +=DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerHealthBonus +=  DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerHealthBonus += DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Dalang){
                            dalangHealthBonus +=  DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Tangan.effects[i].effect == EffectType.Cooldown){
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterCooldownBonus +=DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerCooldownBonus +=  DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerCooldownBonus += DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirCooldownBonus +=  DalangCostums.Tangan.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Tangan.effects[i].effect == EffectType.ManaCost){
                        
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterManaBonus +=DalangCostums.Tangan.effects[i].jumlah;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerManaBonus +=  DalangCostums.Tangan.effects[i].jumlah;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerManaBonus += DalangCostums.Tangan.effects[i].jumlah;
                        }
                        if(DalangCostums.Tangan.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirManaBonus +=  DalangCostums.Tangan.effects[i].jumlah;
                        }
                }

            }
            }
            //kaki
            if(DalangCostums.Kaki!=null){
            // Foot slot, same rules and totals.
            for(int i =0;i<DalangCostums.Kaki.effects.Length;i++){
                if(DalangCostums.Kaki.effects[i].effect == EffectType.Damage){
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterDamageBonus +=DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerDamageBonus +=  DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerDamageBonus += DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirDamageBonus +=  DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Kaki.effects[i].effect == EffectType.Health){
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterHealthBonus +=DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerHealthBonus +=  DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerHealthBonus += DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Dalang){
                            dalangHealthBonus +=  DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Kaki.effects[i].effect == EffectType.Cooldown){
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterCooldownBonus +=DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerCooldownBonus +=  DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerCooldownBonus += DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirCooldownBonus +=  DalangCostums.Kaki.effects[i].jumlah*100;
                        }
                }

                if(DalangCostums.Kaki.effects[i].effect == EffectType.ManaCost){
                        
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Fighter){
                            fighterManaBonus +=DalangCostums.Kaki.effects[i].jumlah;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Ranger){
                            rangerManaBonus +=  DalangCostums.Kaki.effects[i].jumlah;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Tanker){
                            tankerManaBonus += DalangCostums.Kaki.effects[i].jumlah;
                        }
                        if(DalangCostums.Kaki.effects[i].classEffect == ClassEffectType.Sihir){
                            sihirManaBonus +=  DalangCostums.Kaki.effects[i].jumlah;
                        }
                }

            }
            }
            // Float totals are concatenated straight into the text, with no rounding or number
            // format.
            fighterDamage.text = fighterDamageBonus+"%";
            rangerDamage.text = rangerDamageBonus+"%";
            tankerDamage.text = tankerDamageBonus+"%";
            SpellDamage.text = sihirDamageBonus+"%";

            fighterHealth.text = fighterHealthBonus+"%";
            rangerHealth.text = rangerHealthBonus+"%";
            tankerHealth.text = tankerHealthBonus+"%";
            DalangHealth.text = dalangHealthBonus+"%";

            fighterCooldown.text = fighterCooldownBonus+"%";
            rangerCooldown.text = rangerCooldownBonus+"%";
            tankerCooldown.text = tankerCooldownBonus+"%";
            SpellCooldown.text = sihirCooldownBonus+"%";

            // The minus sign is written before the unscaled mana total, so a total of 3 shows as
            // -3.
            fighterManaCost.text = "-"+fighterManaBonus;
            rangerManaCost.text ="-"+rangerManaBonus;
            tankerManaCost.text ="-"+tankerManaBonus;
            SpellManaCost.text ="-"+sihirManaBonus;
            

            Debug.Log("It's Called Broh");
        }

        /// <summary>
        /// A locked tile is bought and an owned one is worn. Buying does not also wear the costume;
        /// since the tile is then unlocked, a second press routes to useItem. Every tile is
        /// refreshed afterwards because wearing can take the worn state off another tile of the
        /// same type.
        /// </summary>
        public void BuyUseButonListener(){
            if(selectedItems.unlocked==true){
                useItem();
            }
            else{
                purchaseItem();
            }
            for(int i = 0;i<CostumeUIContainer.Count;i++){
                CostumeUIContainer[i].costumeItemUi.refreshInfo();
            }
        }

        /// <summary>
        /// Acts only when the gem check passes and the tile is still locked, so pressing on an
        /// owned tile here changes nothing. The save entry found by costume name is flipped first,
        /// and the tile then copies it, so the two agree.
        /// </summary>
        public void purchaseItem(){
            //cek duid cukup gak
            if(Inventory.HaveEnoughGems(selectedItems.stats.harga)){
                if(selectedItems.unlocked == false){
                    CostumeSaveData itemSave = costumeSave.costume.Find(c=>c.name == selectedItems.stats.namaCostum);
                    itemSave.unlocked = true;
                    selectedItems.unlocked = itemSave.unlocked;

                    priceLabel.text = "Use";
                Debug.Log("udah kebeli harusny button jadi use");

                    // Gems are reduced only after the unlock is recorded, then the shown balance
                    // is reread and the game data saved.
                    Inventory.ReduceGems(selectedItems.stats.harga);
                    gemLabel.text = Inventory.GemsDisplay;

                    // Logs the piece type and costume name to analytics.
                    Analytic.LogCustomDalang(selectedItems.stats.TipeAtribut.ToString(),selectedItems.stats.namaCostum);

                    Data.SaveGameData();
                }
            }
            else{
                 // Shown when the gem balance is below the price; no flags, gems or labels change.
                 Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"), 1);
            }
            
        }

        /// <summary>
        /// Wears the selected owned tile if it is not already worn; pressing Used on a worn tile
        /// does nothing.
        /// </summary>
        public void useItem(){
            if(selectedItems!=null){
                Debug.Log("Selected Item not Null");
                CostumeSaveData itemSave = costumeSave.costume.Find(c=>c.name == selectedItems.stats.namaCostum);
                if(selectedItems.unlocked == true){
                    if(selectedItems.used == false){
                        // Takes the worn flag off every tile of the same type, in both the tile
                        // and its save entry, so afterwards the selected tile is the only worn one
                        // of its type. Example: with head A worn and head B selected, A ends
                        // unworn and B worn.
                        for(int i =0;i<CostumeUIContainer.Count;i++){
                            if(CostumeUIContainer[i].costumeItemUi.stats.TipeAtribut == selectedItems.stats.TipeAtribut){
                                if(CostumeUIContainer[i].costumeItemUi.used == true){
                                    CostumeUIContainer[i].costumeItemUi.used = false;
                                    CostumeSaveData itemSave2= costumeSave.costume.Find(c=>c.name == CostumeUIContainer[i].costumeItemUi.stats.namaCostum);
                                    itemSave2.used = CostumeUIContainer[i].costumeItemUi.used;
                                }
                                
                            }
                        }
                        itemSave.used = true;
                        selectedItems.used = itemSave.used;

                        priceLabel.text = "Used";
                        tatakan.OpenTatakan(selectedItems.stats.TipeAtribut,selectedItems.stats.namaCostum);

                            // Puts the piece into its DalangCostums slot, replacing the previous
                            // piece, before the bonus table is recomputed from those slots.
                            if(selectedItems.stats.TipeAtribut == AtributType.Kepala){
                                DalangCostums.setKepala(selectedItems.stats);
                            }
                            if(selectedItems.stats.TipeAtribut == AtributType.Badan){
                                DalangCostums.setBadan(selectedItems.stats);
                            }
                            if(selectedItems.stats.TipeAtribut == AtributType.Tangan){
                                DalangCostums.setTangan(selectedItems.stats);
                            }
                            if(selectedItems.stats.TipeAtribut == AtributType.Kaki){
                                DalangCostums.setKaki(selectedItems.stats);
                            }

                            setUsedCostumsEffectInfo();

                            // Saves once, after both the old and the new worn flags have been
                            // written.
                            Data.SaveGameData();
                    }   
                }
            }
        }

        /// <summary>
        /// Hides every page in panelPage.
        /// </summary>
        public void closeAllPage()
        {
            for (int i = 0; i < panelPage.Length; i++)
            {
                panelPage[i].SetActive(false);
            }
        }

        /// <summary>
        /// id indexes panelPage. Besides switching pages, it hides the buy button and clears the
        /// title and detail text, then unloads and reloads the preview.
        /// </summary>
        public void OpenPage(int id)
        {
            closeAllPage();
            buyButton.gameObject.SetActive(false);
            costumTitle.text = string.Empty;
            costumDetail.text = string.Empty;
            panelPage[id].SetActive(true);
            tatakan.unloadAllTatakan();
            tatakan.loadCostums();
        }

        public void OpenPanel()
        {
            // OnStart closes the other tabs, plays the click sound and rereads the gem balance. It
            // also hides the inventory's CharSule object when the inventory background is active.
            UI.OpenPanel(Background, Container).OnStart(() => {
                UI.CloseAllTab();
                Sound.PlayClickSound();
                gemLabel.text = Inventory.GemsDisplay;
                if(UI.InventoryUI.Background.gameObject.activeInHierarchy){
                    UI.InventoryUI.CharSule.SetActive(false);
                
                }
            }).OnMiddle(()=> {}).OnComplete(()=> {}).Start();
        }

        public void ClosePanel()
        {
            // Reloads costumes on the inventory's CharSule preview so it reflects pieces worn
            // here, and shows it again only if the inventory background is active.
            UI.ClosePanel(Background, Container).OnStart(()=>{
                UI.InventoryUI.CharSule.GetComponent<CustomDalangTatakan>().loadCostums();
                if(UI.InventoryUI.Background.gameObject.activeInHierarchy){
                    UI.InventoryUI.CharSule.SetActive(true);
                }
            }).OnMiddle(() => { }).OnComplete(() => {}).Start();
        }
    }
}
