/*
 * Serializable records for saved stage progress, one stage's enemy roster and tutorial progress;
 * they only hold data and run no logic beyond their constructors.
 */
namespace Quanenex
{
    using UnityEngine;
    using System.Collections.Generic;

    [System.Serializable]
    public class StageSaveData
    {
        public string StageID;

        public StageSaveData(string _id)
        {
            this.StageID = _id;
        }
    }

	[System.Serializable]
	public class StageEnemyData
	{
        /// <summary>
        /// Serialized private field behind a read-only property, so code can set it only through
        /// the constructor.
        /// </summary>
        [SerializeField]
        private string m_StageID;

        public string StageID
        {
            get
            {
                return this.m_StageID;
            }
        }

		public string EnemyName;

		public List<CardData> StageEnemy = new List<CardData>();

		public StageEnemyData(string _id)
		{
			this.m_StageID = _id;
			// Every constructed roster starts empty.
			this.StageEnemy = new List<CardData>();
		}
	}

    [System.Serializable]
    public class TutorialData
    {
        public bool TutorialActive;
        public string LastTutorialID;
        public int LastSubTutorialID;

        /// <summary>
        /// Starts empty, so a new record lists no completed tutorials.
        /// </summary>
        public List<string> CompletedTutorial = new List<string>();

    }
}
