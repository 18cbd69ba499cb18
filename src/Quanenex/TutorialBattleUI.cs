/*
 * Tutorial variant of BattleUI that overrides its battle hooks. It applies a battle environment to
 * the camera size, backgrounds, side positions and camera pan limits. When the battle ends it aims
 * the first cinematic target at the losing side, stops the battle, kills that side's characters
 * and plays the cinematic. After the cinematic it triggers the win or lose animation and sound,
 * and when that pop ends it hands off to WinUI.
 */
using UnityEngine;

using DG.Tweening;

namespace Quanenex
{
    public class TutorialBattleUI : BattleUI
    {
        #region Field
        public TutorialBattleWinUI WinUI;
        #endregion
        #region Function
		public override void InitializeBattleEnvirontment(BattleEnvirontment _environtment)
        {
			Camera.main.orthographicSize = _environtment.CameraOrthoSize;
			for (int i = 0; i < Backgrounds.Length; i++)
            {
                Backgrounds[i].sprite = _environtment.Background;
            }
			PlayerSide.position = _environtment.PlayerSide;
			EnemySide.position = _environtment.EnemySide;
            Battle.SetSpawnPosition();

			CameraPan.AllowPan = _environtment.AllowPan;
            // Each environment resets the camera to x 0, y 0 at z -10, whatever pan position it
            // had before.
            Camera.main.transform.position = new Vector3(0, 0, -10);
            CameraBundary.LeftBoundary = _environtment.LeftBoundaryPosition;
			CameraBundary.RightBoundary = _environtment.RightBoundaryPosition;
        }
        public override void BattleEnded()
        {
            if (Battle.PlayerWin)//Player Win
            {
                // The count check guards the [0] index when no cinematic targets are configured.
                if (CameraCinematics.CinematicTargets.Count > 0)
                    CameraCinematics.CinematicTargets[0].TargetTransform = Battle.EnemySides;
            }
            else//Player Lose
            {
                if (CameraCinematics.CinematicTargets.Count > 0)
                    CameraCinematics.CinematicTargets[0].TargetTransform = Battle.HeroSides;
            }

            // The battle is switched off before the losing side's characters are killed.
            Battle.BattleOn = false;

            if (Battle.PlayerWin == true)//Player Win
                Battle.SetAllCharacterDie("Enemy");
            else//Player Lose
                Battle.SetAllCharacterDie("Hero");

            Anim.SetBool("Battle On", false);
            CameraCinematics.Play();
        }
        public override void OnBattleCinematicEnds()
        {
            if (Battle.PlayerWin == true)
            {
                Anim.SetTrigger("Battle Win");
                Sound.PlayVictorySound();
            }
            else
            {
                Anim.SetTrigger("Battle Lose");
                Sound.PlayLoseSound();
            }
        }
        public override void OnBattleWinLosePopEnded()
        {
            // Called on a loss as well as a win, so WinUI.PlayerWin runs after every tutorial
            // battle.
            WinUI.PlayerWin();
        }
        #endregion
    }
}
