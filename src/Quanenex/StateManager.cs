/*
 * Holds inspector-assigned colors and sprites for other components to read: window state, tints
 * for hit, half-shown and stunned sprites, PVP league icons and row colors, and team and enemy
 * health bar colors; it has no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex
{
    public class StateManager: BaseClass
    {   
        /// <summary>
        /// HideInInspector keeps UIWindowState serialized but out of the inspector.
        /// </summary>
        [HideInInspector]
        public UIWindowState UIWindowState;
        public UIWindowPosition UIWindowPosition;
        public Color HalfShownColor;
        public Color HiddenImageColor;
        public Color SpriteHitColor;
        public Color SpriteNormalColor;
        public Color SpriteHalfColor;
        public Color SpriteBackgroundShowColor;
        public Color SpriteStunColor;
        public Color BlackColor;
        public Sprite EmptyCardBase;
        public Sprite EmptyPVPReward;

        public Sprite PVPLeagueFirstPositionIcon;
        public Sprite PVPLeagueSecondPositionIcon;
        public Sprite PVPLeagueThirdPositionIcon;
        public Sprite PVPLeagueFourthPositionIcon;

        public Color PVPEvenNumberColor;
        public Color PVPOddNumberColor;

        #region Wayang Health Bars
        [Header("WayangHealthBar")]
        public Color WayangTeam;
        public Color WayangEnemy;
        #endregion
    }
}
