/*
 * Redeems a code typed by the player against a web service. The button handler reads the field,
 * disables the button and starts requestRedeem, which posts the code and reads a plain-text reply.
 * A reply carrying coins and gems credits the inventory, shows a bonus message and starts
 * ChangeStatus, a second post with command redeemStatusBinary that closes the panel once answered.
 * Other replies show a localized notice. Both coroutines share the code field, and the button is
 * re-enabled as soon as the first reply is handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class RedeemManager : BaseClass
    {
        /// <summary>
        /// Read by both coroutines and cleared only by ChangeStatus after its reply.
        /// </summary>
        private string code;

        public GameObject RedeemPanel;
        public Button executeRedeem;
        public InputField redeemInput;
        public string URL = "http://game1.example/robotevolvetab/services.php";

        private WWW request;
        private WWWForm form;
        // Start is called before the first frame update
        void Start()
        {
            RedeemPanel.SetActive(false);
            executeRedeem.onClick.AddListener(RedeemExecute);
        }

        public void RedeemExecute()
        {
            this.code = redeemInput.text;

            // Empty input does nothing, so no request is sent and the button stays enabled.
            if (!string.IsNullOrEmpty(this.code))
            {
                // One request at a time: a second press would overwrite the request the first waits on.
                executeRedeem.interactable = false;
                StartCoroutine(requestRedeem());
            }
        }

        private IEnumerator requestRedeem()
        {
            form = new WWWForm();
            form.AddField("command", "redeemBinary");
            form.AddField("code", code);

            request = new WWW(URL, form);
            yield return request;

            Debug.Log("log : " + request.text);
            string result = request.text.Trim();

            // Order matters: "noavail" also contains "avail", so it must be matched exactly before
            // the Contains test.
            if (result.Equals("empty"))
            {
                Notif.ShowNotification(Language.GetLocalizedText("emptyRedeem"), 3f);
            }
            else if (result.Equals("noavail"))
            {
                Notif.ShowNotification(Language.GetLocalizedText("noavailRedeem"), 3f);
            }
            else if (result.Contains("avail"))
            {
                // The reply is split on '|' with coins at index 1 and gems at index 2, so
                // "avail|100|5" gives 100 coins and 5 gems.
                var splitted = result.Split(new string[] { "|" }, StringSplitOptions.None);
                int coins = int.Parse(splitted[1]);
                int gems = int.Parse(splitted[2]);
                Inventory.AddCoins(coins, false);
                Inventory.AddGems(gems, false);
                StartCoroutine(ChangeStatus());

                // Zero amounts are left out; 100 coins and 0 gems gives "Bonus 100 Coins ", while
                // 100 and 5 gives "Bonus 100 Coins  & 5 Gems ".
                string msg = "Bonus ";
                if (coins != 0)
                {
                    msg += coins + " Coins ";
                }
                if (coins != 0 && gems != 0)
                {
                    msg += " & ";
                }
                if (gems != 0)
                {
                    msg += gems + " Gems ";
                }

                Notif.ShowNotification(msg, 3f);
            }
            else
            {
                Notif.ShowNotification(Language.GetLocalizedText("error"), 3f);
            }
            // Runs for every reply kind, even while ChangeStatus may still be waiting.
            redeemInput.text = string.Empty;
            executeRedeem.interactable = true;
        }

        private IEnumerator ChangeStatus()
        {
            WWWForm form = new WWWForm();
            form.AddField("command", "redeemStatusBinary");
            form.AddField("code", code);

            // A local form and request, so the shared fields used by requestRedeem are left
            // untouched.
            WWW request = new WWW(URL, form);
            yield return request;

            Debug.Log("log : " + request.text);


            code = string.Empty;
            // Only the successful redeem path reaches here, so only it hides the panel.
            RedeemPanel.SetActive(false);
        }


    }
}
