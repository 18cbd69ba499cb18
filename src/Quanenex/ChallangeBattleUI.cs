/*
 * Runs the challenge battle's UI. StartBattle copies the chosen deck into Battle, picks a random
 * environment, initializes the battle and starts the enemy spawn timers. BattleEnded stops
 * spawning, kills the losing side and plays the camera cinematic. OnBattleCinematicEnds shows the
 * win or lose animation and stores the result in youWin. OnBattleWinLosePopEnded reads that flag
 * to open the matching WinUI screen.
 */
using UnityEngine;

namespace Quanenex
{
    public class ChallangeBattleUI : BattleUI
    {
        public ChallangeBattleWinUI WinUI;
        public GameObject FightUI;
        public bool youWin;


        public override void StartBattle()
        {
            Anim.SetBool("Battle On", true);
            StartBattleButton.gameObject.SetActive(false);

            // This is where the logic begins

            Battle.CurrentStageData = Battle.TestingStageResourceData;
            // The int overload of Range excludes the maximum, so any valid index can be chosen; an
            // empty environment list makes the later lookup throw.
            int randomBG = UnityEngine.Random.Range(0, Battle.TestingBattleEnvirontment.Count);

            CardContainer cc = FindObjectOfType<CardContainer>();
            // Runs before InitializeBattle so that TestingPlayerCardData holds the deck built in
            // the slots.
            cc.CopyCardData();
            FightUI.SetActive(false);


            Battle.InitializeBattle(Battle.TestingPlayerCardData, 1000F, Battle.TestingEnemyCardData, 1000F, Battle.TestingBattleEnvirontment[randomBG], false);
            // Enemy spawn timers start only after the battle has been initialized.
            FindObjectOfType<ChallangeBattleLogic>().StartSpawn();
        }

        public override void InitializeBattleEnvirontment(BattleEnvirontment _environtment)
        {
            Camera.main.orthographicSize = _environtment.CameraOrthoSize;
            for (int i = 0; i < Backgrounds.Length; i++)
            {
                Backgrounds[i].sprite = _environtment.Background;
            }
            PlayerSide.position = _environtment.PlayerSide;
            EnemySide.position = _environtment.EnemySide;
            // Called after both side anchors have moved to the new environment's positions.
            Battle.SetSpawnPosition();
            CameraPan.AllowPan = _environtment.AllowPan;
            // Every environment resets the camera to the origin at z -10.
            Camera.main.transform.position = new Vector3(0, 0, -10);
            CameraBundary.LeftBoundary = _environtment.LeftBoundaryPosition;
            CameraBundary.RightBoundary = _environtment.RightBoundaryPosition;
        }

        public override void BattleEnded()
        {
            // END GAME ADJUSTMENT

            if (Battle.PlayerWin)
            {
                // The first cinematic target follows the side that lost; with no targets, nothing
                // is retargeted.
                if (CameraCinematics.CinematicTargets.Count > 0)
                {
                    CameraCinematics.CinematicTargets[0].TargetTransform = Battle.EnemySides;
                }
            }
            else
            {
                if (CameraCinematics.CinematicTargets.Count > 0)
                {
                    CameraCinematics.CinematicTargets[0].TargetTransform = Battle.HeroSides;
                }
            }

            // Spawning stops before BattleOn is cleared and the losing side is killed.
            FindObjectOfType<ChallangeBattleLogic>().CancelAllInvokeBro();
            Battle.BattleOn = false;
            if (Battle.PlayerWin)
            {
                Battle.SetAllCharacterDie("Enemy");
            }
            else
            {
                Battle.SetAllCharacterDie("Hero");
            }
            Anim.SetBool("Battle On", false);
            CameraCinematics.Play();
        }

        public override void OnBattleCinematicEnds()
        {
            // START ANIMATION UI WIN LOSE
            if (Battle.PlayerWin)
            {
                Anim.SetTrigger("Battle Win");
                // The result is kept for OnBattleWinLosePopEnded, which runs after the pop-up.
                youWin = true;
                Sound.PlayVictorySound();
            }
            else
            {
                Anim.SetTrigger("Battle Lose");
                youWin = false;
                Sound.PlayLoseSound();
            }
        }


        public override void OnBattleWinLosePopEnded()
        {
            // Opens the WinUI screen that matches the stored result.
            if (youWin)
            {
                WinUI.selamatKamuMenang();
            }
            else
            {
                WinUI.maafKamuKurangBeruntung();
            }
        }
    }
}
