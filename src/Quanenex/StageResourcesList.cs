/*
 * Chapter and stage lookup. StageResourceList holds chapters in order, each with its stages. The
 * chapter properties all start from CurrentChapterIndex, which finds the chapter ID saved in
 * Data.SaveData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
	[Serializable]
	public class ChapterStageData
	{
		public string ChapterID;
		public List<StageResourceData> Stages=new List<StageResourceData> ();
		public ChapterStageBackgroundInformation ChapterEnvirontment;

	}

	public class StageResourceList:BaseClass
	{
		public List<ChapterStageData> Chapters=new List<ChapterStageData>();

		public List<StageResourceData> GetStagesData (string _chapterID)
		{
			var chapterData=Chapters.Find (c => c.ChapterID == _chapterID);
			if (chapterData != null) {
				// Returns the list the chapter holds, not a copy, so changes by the caller alter
				// it; returns null when no chapter has the ID.
				return chapterData.Stages;
			}
			return null;
		}

		public StageResourceData GetStageData (string _stageID)
		{
			StageResourceData result = null;
			// Chapters are scanned in order and the first stage with the ID wins; returns null
			// when none matches.
			for (int chapterIndex = 0; chapterIndex < Chapters.Count; chapterIndex++) {
				if (Chapters [chapterIndex].Stages.Exists (s => s.ID == _stageID)) {
					result = Chapters [chapterIndex].Stages.Find (s => s.ID == _stageID);
					break;
				}
			}
			return result;
		}

		public int CurrentChapterIndex {
			get {
				int idx = Chapters.FindIndex (c => c.ChapterID == Data.SaveData.CurrentChapter);
				// A saved chapter ID that is not in the list falls back to index 0.
				if (idx < 0) {
					idx = 0;
				}
				return idx;
			}
		}

		public string NextChapter {
			get {
				string returnString = string.Empty;
				int currentChapter = CurrentChapterIndex;
				// Gives an empty string when the current chapter is the last one.
				if (Chapters.Count > 1 && currentChapter<Chapters.Count-1) {
					returnString = Chapters [currentChapter+1].ChapterID;
				}
				return returnString;
			}
		}

		public string PreviousChapter {
			get {
				string returnString = string.Empty;
				int currentChapter = CurrentChapterIndex;
				// Gives an empty string for the first chapter, including the index-0 fallback.
				if (currentChapter != 0) {
					Debug.Log ("_currentChapter = " + currentChapter);
					Debug.Log ("must be loaded = " + (currentChapter - 1));
					Debug.Log ("Chaptes Length = " + (Chapters.Count));
					returnString = Chapters [currentChapter - 1].ChapterID;
				}
				return returnString;
			}
		}

		/// <summary>
		/// A last stage whose ID contains "Unlimited" is skipped, so the one before it is returned.
		/// </summary>
		public string CurrentChapterLastStage {
			get {
				int chapterIdx = CurrentChapterIndex;
				// Needs at least two stages when the last one is an Unlimited stage.
				if (Chapters [chapterIdx].Stages [Chapters [chapterIdx].Stages.Count - 1].ID.Contains ("Unlimited")) {
					return Chapters [chapterIdx].Stages [Chapters [chapterIdx].Stages.Count - 2].ID;
				}
				return Chapters [chapterIdx].Stages [Chapters [chapterIdx].Stages.Count - 1].ID;
			}
		}
	}
}
