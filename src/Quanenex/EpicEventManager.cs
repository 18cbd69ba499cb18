/*
 * DoStart has an empty body, so calling it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
	public class EpicEventManager : BaseClass
	{
		public void DoStart ()
		{

        }
    }
}
