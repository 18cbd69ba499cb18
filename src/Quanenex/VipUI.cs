/*
 * Drives the VIP screen: setStart fills the progress display and wires five tab buttons to
 * openPage1 through openPage5, each of which hides all pages, shows its own, refreshes progress
 * and marks its button with the active sprite. refreshProgress reads the VIP level and saved gem
 * history to fill the progress text, slider and remaining-gems label, or at level 5 shows VIPDone
 * instead. goToShop hands off to the gem shop, and the amount setters fill the gem and coin
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
	public class VipUI : BaseClass
    {
		[Header("VIP Chest")]
		public Button vipChest2;
		public Button vipChest3;
		public Button vipChest4;
		public Button vipChest5;

        public Text VIPLabel;
        public Text GemsLabel;
        public Text CoinLabel;
        public Text GemsAmountLabel;
        public Text CoinsAmountLabel;

		[Header("VIP Item")]
		public GameObject[] VIPPanelPage;
		public Button[] VIPButton;

		public Text ProgressAmount;
		public Slider ProgressSlider;
		public Text GemLeftButton;

		public Button GemTopupButton;

	    public GameObject VIPDone;

		public Sprite activeButton;
		public Sprite inActiveButton;

		public GameObject VipPanel;

		void Start () {
		}

		/// <summary>
		/// Start is empty, so this must be called to set up the screen, and VIPButton needs at
		/// least five entries; each call adds another listener per button, so calling it twice
		/// makes every click run its page method twice.
		/// </summary>
		public void setStart(){
			refreshProgress ();
			VIPButton [0].onClick.AddListener (openPage1);
			VIPButton [1].onClick.AddListener (openPage2);
			VIPButton [2].onClick.AddListener (openPage3);
			VIPButton [3].onClick.AddListener (openPage4);
			VIPButton [4].onClick.AddListener (openPage5);
		}

		/// <summary>
		/// Opens the shop, switches it to the gem shop, then hides the VIP panel.
		/// </summary>
		public void goToShop(){
			UI.ShopUI.OpenPanel ();
			UI.ShopUI.OpenGemShopPanel ();
			VipPanel.SetActive (false);
		}

		/// <summary>
		/// For 50 this shows "50 Gems" on GemsLabel and "50" on GemsAmountLabel.
		/// </summary>
		public void setGemAmount(int value){
			GemsLabel.text = value + " Gems";
			GemsAmountLabel.text = "" + value;
		}

		public void setCoinsAmount(int value){
			CoinLabel.text = value + " Coins";
			CoinsAmountLabel.text = "" + value;
		}

		/// <summary>
		/// Resets all tabs: hides every page, gives every button the inactive sprite, and hides
		/// InventoryUI's CharSule if it is showing.
		/// </summary>
		public void CloseAllPage(){
			for (int i = 0; i < VIPPanelPage.Length; i++) {
				VIPPanelPage [i].SetActive (false);
			}
			for (int i = 0; i < VIPButton.Length; i++) {
				VIPButton [i].GetComponent<Image> ().sprite = inActiveButton;
			}
			if(UI.InventoryUI.CharSule.activeInHierarchy){
				UI.InventoryUI.CharSule.SetActive (false);
			}
		}

        /// <summary>
        /// The five openPage methods differ only in the index; VIPDone is hidden before
        /// refreshProgress, which shows it again at level 5.
        /// </summary>
        public void openPage1()
        {
            CloseAllPage();
            VIPPanelPage[0].SetActive(true);
            VIPDone.SetActive(false);
            refreshProgress();
            VIPButton[0].GetComponent<Image>().sprite = activeButton;
            if (UI.InventoryUI.CharSule.activeInHierarchy)
            {
                UI.InventoryUI.CharSule.SetActive(true);
            }
        }

        public void openPage2()
        {
            CloseAllPage();
            VIPPanelPage[1].SetActive(true);
            VIPDone.SetActive(false);
            refreshProgress();
            VIPButton[1].GetComponent<Image>().sprite = activeButton;
            if (UI.InventoryUI.CharSule.activeInHierarchy)
            {
                UI.InventoryUI.CharSule.SetActive(true);
            }
        }

        public void openPage3()
        {
            CloseAllPage();
            VIPPanelPage[2].SetActive(true);
            VIPDone.SetActive(false);
            refreshProgress();
            VIPButton[2].GetComponent<Image>().sprite = activeButton;
            if (UI.InventoryUI.CharSule.activeInHierarchy)
            {
                UI.InventoryUI.CharSule.SetActive(true);
            }
        }

        public void openPage4()
        {
            CloseAllPage();
            VIPPanelPage[3].SetActive(true);
            VIPDone.SetActive(false);
            refreshProgress();
            VIPButton[3].GetComponent<Image>().sprite = activeButton;
            if (UI.InventoryUI.CharSule.activeInHierarchy)
            {
                UI.InventoryUI.CharSule.SetActive(true);
            }
        }
			
		public void openPage5(){
			CloseAllPage ();
			 VIPPanelPage [4].SetActive (true);
			VIPDone.SetActive (false);
			 refreshProgress ();
			 VIPButton [4].GetComponent<Image> ().sprite = activeButton;
			if(UI.InventoryUI.CharSule.activeInHierarchy){
				UI.InventoryUI.CharSule.SetActive (true);
			}
		}
			
		/// <summary>
		/// For levels 1 to 4 the text and remaining count use a literal threshold, while the
		/// slider's maximum comes from VIPManager. At level 2 with 350 gems in history, the text
		/// reads "350/1000 … VIP 3", the slider sits at 350 of gemVIP3, and 650 goes to the
		/// VIP_TopupGem text.
		/// </summary>
		public void refreshProgress() {
			ProgressSlider.minValue = 0;
			ProgressSlider.minValue = 0;
			ProgressSlider.value = 0;
			if (VIP.VipLevel == 1) {
				ProgressAmount.text = Data.SaveData.GemsVIPHistory.DisplayLong + "/200 "+Language.GetLocalizedText("VIP_UntukMenjadi") +" VIP 2";
				ProgressSlider.minValue = 0;
				ProgressSlider.maxValue = VIPManager.gemVIP2;
				ProgressSlider.value = Data.SaveData.GemsVIPHistory.DisplayLong;
				int val = 200 - (int)Data.SaveData.GemsVIPHistory.DisplayLong;
				GemLeftButton.text = Language.GetLocalizedText("VIP_TopupGem",val.ToString());
			} else if (VIP.VipLevel == 2) {
				ProgressAmount.text = Data.SaveData.GemsVIPHistory.DisplayLong + "/1000 "+Language.GetLocalizedText("VIP_UntukMenjadi") +" VIP 3";
				ProgressSlider.minValue = 0;
				ProgressSlider.maxValue = VIPManager.gemVIP3;
				ProgressSlider.value = Data.SaveData.GemsVIPHistory.DisplayLong;
				int val = 1000 - (int)Data.SaveData.GemsVIPHistory.DisplayLong;
				GemLeftButton.text = Language.GetLocalizedText("VIP_TopupGem",val.ToString());
			} else if (VIP.VipLevel == 3) {
				ProgressAmount.text = Data.SaveData.GemsVIPHistory.DisplayLong + "/5000 "+Language.GetLocalizedText("VIP_UntukMenjadi") +" VIP 4";
				ProgressSlider.minValue = 0;
				ProgressSlider.maxValue = VIPManager.gemVIP4;
				ProgressSlider.value = Data.SaveData.GemsVIPHistory.DisplayLong;
				int val = 5000 - (int)Data.SaveData.GemsVIPHistory.DisplayLong;
				GemLeftButton.text = Language.GetLocalizedText("VIP_TopupGem",val.ToString());
			} else if (VIP.VipLevel == 4) {
				ProgressAmount.text = Data.SaveData.GemsVIPHistory.DisplayLong + "/25000 "+Language.GetLocalizedText("VIP_UntukMenjadi") +" VIP 5";
				ProgressSlider.minValue = 0;
				ProgressSlider.maxValue = VIPManager.gemVIP5;
				ProgressSlider.value = Data.SaveData.GemsVIPHistory.DisplayLong;
				int val = 25000 - (int)Data.SaveData.GemsVIPHistory.DisplayLong;
				GemLeftButton.text = Language.GetLocalizedText("VIP_TopupGem",val.ToString());
			} else if (VIP.VipLevel == 5) {
				// Level 5 hides the slider and the top-up button and shows VIPDone instead of a
				// target.
				ProgressSlider.gameObject.SetActive (false);
				GemTopupButton.gameObject.SetActive (false);
				VIPDone.SetActive (true);
			} else {
				// Any other level only logs; the text fields keep their earlier contents and the
				// slider stays at 0.
				Debug.Log ("hauwhauwa");
			}
			// Set for every level, producing for example "VIP3".
			VIPLabel.text = "VIP" + VIP.VipLevel;
			
		}

	}
}
