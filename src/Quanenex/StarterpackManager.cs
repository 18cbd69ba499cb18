using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    public class StarterpackManager: BaseClass
    {
        /// <summary>
        /// Shows the starter pack popup after a two-second delay.
        /// </summary>
        public void DoStart()
        {
            StartCoroutine(delayCall());
        }

        IEnumerator delayCall()
        {
            yield return new WaitForSeconds(2);
            UI.StarterpackUI.CallMe();
        }
    }
}
