/*
 * Forwards animation events to other objects. SendEvent uses an index to pick a receiver and
 * method name from AnimListener and calls it through SendMessage, and PlaySoundByName passes a
 * sound name to the first receiver's playSound. The other methods shake the camera or deactivate
 * the listed objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    [System.Serializable]
	public class AnimationEventReceiver
	{
		public GameObject Receiver;
		public string MethodName;
	}

	public class AnimationListener : BaseClass
	{
		/// <summary>
		/// Animation events send SendEvent with an index into this list.
		/// </summary>
		public List<AnimationEventReceiver> AnimListener;
        public List<GameObject> ObjectToDeactivate;
        #region Custom Methods
        public void SendEvent (int _index)
		{
			AnimListener [_index].Receiver.SendMessage (AnimListener [_index].MethodName, SendMessageOptions.DontRequireReceiver);
		}

		public void PlaySoundByName (string _name)
		{
			// This always uses entry 0, so AnimListener needs at least one receiver.
			AnimListener [0].Receiver.SendMessage ("playSound", _name, SendMessageOptions.DontRequireReceiver);
		}

		public void ShakeCamera ()
		{
			CameraShake.Shake ();
		}

        public void DeactiveObject ()
        {
            for (int i = 0; i < ObjectToDeactivate.Count; i++)
            {
                ObjectToDeactivate [i].SetActive (false);
            }
        }
        #endregion
    }
}
