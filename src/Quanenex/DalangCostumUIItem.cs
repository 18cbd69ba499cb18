/*
 * Drives one costume tile in the costume shop grid. It shows the tile's owned, price, locked and
 * worn state and, when tapped, fills the shared detail area of UI.DalangCostumUI and makes itself
 * the selected item. The unlocked and used flags are set from outside before Initialize runs. The
 * buy and use actions that change those flags live in DalangCostumUI, which then calls refreshInfo
 * on every tile.
 */
using Quanenex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
public class DalangCostumUIItem : BaseClass { 
        public bool unlocked;
        public bool used;

       public DalangCostum stats;
    public Image icon;
    public GameObject lockedLabel;
    public GameObject usedLabel;

    public Text labelHarga;
    public GameObject iconGem;
    
    /// <summary>
    /// Reads unlocked and used through refreshInfo, so those flags must already be set; each call
    /// adds one more click listener to the Button.
    /// </summary>
    public void Initialize(){
        refreshInfo();
        icon.sprite = stats.icon;
        //sets click callback
        this.GetComponent<Button>().onClick.AddListener(clickMe);
    }

    /// <summary>
    /// When the tile is locked, usedLabel is left as it was; only the unlocked branch shows or
    /// hides it.
    /// </summary>
    public void refreshInfo(){
        if(unlocked){
            labelHarga.text = "Owned";
            //optional tweak
            if(iconGem!=null){
                iconGem.SetActive(false);
            }
            if(used){
            usedLabel.SetActive(true);
            }
            else{
            usedLabel.SetActive(false);
            }
            lockedLabel.SetActive(false);
        }
        else{
            labelHarga.text = ""+stats.harga;
            if(iconGem!=null){
                iconGem.SetActive(true);
            }
            lockedLabel.SetActive(true);
        }
    }
    
    private void clickMe(){
        //initialize values to buyButton
        UI.DalangCostumUI.costumTitle.text = "" + stats.namaCostum;
        // Any language other than English or Indonesian falls back to the Thai description.
        if(Language.ActiveLanguage == Languages.English){
            UI.DalangCostumUI.costumDetail.text = "" + stats.deskripsiENG;
        }
        else if(Language.ActiveLanguage == Languages.Indonesian){
            UI.DalangCostumUI.costumDetail.text = "" + stats.deskripsi;

        }
        else{
            UI.DalangCostumUI.costumDetail.text = "" + stats.deskripsiTHAI;
        }
        UI.DalangCostumUI.buyButton.gameObject.SetActive(true);
        // All three branches open the same preview and select this tile; only the price label
        // differs: Use, Used, or the gem price.
        if(unlocked){
            if(used==false){
                UI.DalangCostumUI.tatakan.OpenTatakan(stats.TipeAtribut,stats.namaCostum);
                UI.DalangCostumUI.priceLabel.text = "Use";

                UI.DalangCostumUI.selectedItems = this;
            }
            else{
                UI.DalangCostumUI.tatakan.OpenTatakan(stats.TipeAtribut,stats.namaCostum);
                UI.DalangCostumUI.priceLabel.text = "Used";

                UI.DalangCostumUI.selectedItems = this;
            }
        }
        else{
            UI.DalangCostumUI.tatakan.OpenTatakan(stats.TipeAtribut,stats.namaCostum);
            UI.DalangCostumUI.priceLabel.text = ""+stats.harga;

            UI.DalangCostumUI.selectedItems = this;
        }
        refreshInfo();
    }
}
}
