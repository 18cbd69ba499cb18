using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    public class StarterpackManager: BaseClass
    {
        /// <summary>
        /// Opens the top-up bonus popup, then shows the starter pack popup after a two-second delay;
        /// the starter pack waits while the top-up bonus shows.
        /// </summary>
        public void DoStart()
        {
            UI.TopupBonusUI.OpenPanel();
            StartCoroutine(delayCall());
        }

        IEnumerator delayCall()
        {
            yield return new WaitForSeconds(2);
            UI.StarterpackUI.CallMe();
        }
    }
}
