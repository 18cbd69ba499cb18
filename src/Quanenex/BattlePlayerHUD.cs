/*
 * Serializable set of HUD references for one battle side: parent object, photo, health bar and
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex {
    [System.Serializable]
    public class BattlePlayerHUD {
        public GameObject HUDParent;
        public Image CharacterPhoto;
        public Image CharacterHealthBar;
        public Text CharacterName;
    }
}
