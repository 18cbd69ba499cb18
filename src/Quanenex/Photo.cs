/*
 * Shows the local player's or the opponent's profile sprite, chosen by myType and read from the
 * scene's ProfilePhoto. It refreshes on start, on each enable, and whenever ProfilePhoto calls
 * RefreshPhoto after a sprite changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace Quanenex
{
    public class Photo : BaseClass
    {
        public Image Photos;

        public fotoType myType;

        void Start()
        {
            RefreshPhoto();
        }

        private void OnEnable()
        {
            RefreshPhoto();
        }

        public void RefreshPhoto()
        {
            if (myType == fotoType.Hero)
            {
                Photos.sprite = FindObjectOfType<ProfilePhoto>().MyFacebookPhoto;
            }
            else
            {
                Photos.sprite = FindObjectOfType<ProfilePhoto>().EnemyFacebookPhoto;
            }
        }
    }
}
