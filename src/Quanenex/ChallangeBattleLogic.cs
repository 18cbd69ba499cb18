/*
 * Drives enemy spawning in a challenge battle. StartSpawn copies the enemy cards' IDs and starts
 * three staggered repeating timers, each spawning one fixed ID through the enemy spawner.
 * CancelAllInvokeBro stops the repeating calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    public class ChallangeBattleLogic : BaseClass
    {
        /// <summary>
        /// spawn1 to spawn3 read indexes 0, 1 and 2, so at least three enemy cards are needed.
        /// </summary>
        public string[] theID;
        private ChallangeEnemyAvatar _cea;

        /// <summary>
        /// Caches the enemy card IDs and starts the timed spawns.
        /// </summary>
        public void StartSpawn()
        {
            theID = new string[Battle.TestingEnemyCardData.Count];

            for (int i = 0; i < theID.Length; i++)
            {
                theID[i] = Battle.TestingEnemyCardData[i].CardID;
            }

            // This cast throws InvalidCastException if EnemySpawner is not a ChallangeEnemyAvatar.
            _cea = (ChallangeEnemyAvatar)Battle.EnemySpawner;

            StartCoroutine(firstSpawnLogic());
        }

        IEnumerator firstSpawnLogic()
        {
            // spawn1 starts at once and repeats every 45 s, spawn2 starts 2 s later and repeats
            // every 40 s, and spawn3 starts 5 s in and repeats every 15 s.
            InvokeRepeating("spawn1", 0, 45);
            yield return new WaitForSeconds(2);
            InvokeRepeating("spawn2", 0, 40);
            yield return new WaitForSeconds(3);
            InvokeRepeating("spawn3", 0, 15);
        }




        public void spawn1()
        {
            _cea.SpawnCharacter(theID[0]);
        }

        public void spawn2()
        {
            _cea.SpawnCharacter(theID[1]);
        }

        public void spawn3()
        {
            _cea.SpawnCharacter(theID[2]);
        }

        public void CancelAllInvokeBro()
        {
            // Cancels every pending Invoke call on this behaviour.
            CancelInvoke();
        }
    }
}
