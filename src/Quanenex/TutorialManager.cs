/*
 * Runs tutorials with the same step engine as TutorialBattle, except that TutorialActive,
 * LastTutorialID and LastSubTutorialID live in Data.SaveData.Tutorial. Unity does not call DoStart
 * by itself; when called, it can begin "Activate Spell". Finishing a tutorial records it in
 * CompletedTutorial and calls Data.SaveGameData. StartActivateSpellTutorial gives the
 * Battle.TutorialCanvas canvases delayed override sorting.
 */
using UnityEngine;
using System.Collections;

namespace Quanenex
{
	public class TutorialManager : BaseClass
	{
		//information
		public string TutorialSortingLayer;
		public TutorialUIItem[] TutorialItem;
		public Canvas TutorialCanvas;

		//passed value to secondary script
		public bool TutorialActive {
			get {
				// Reading has a side effect: once "Perpisahan" is the last tutorial, the saved
				// flag is forced off. Even right after ShowTutorial sets it, HideActiveTutorial
				// then returns early.
				if (Data.SaveData.Tutorial.TutorialActive && Data.SaveData.Tutorial.LastTutorialID == "Perpisahan")  {
					Data.SaveData.Tutorial.TutorialActive = false;
				}
				return Data.SaveData.Tutorial.TutorialActive;
			} set { Data.SaveData.Tutorial.TutorialActive = value; }
		}
		/// <summary>
		/// Held only in memory, unlike the properties around them, so after a reload they stay
		/// unset until ShowTutorial runs.
		/// </summary>
		string ActiveTutorialID;
		int ActiveSubTutorialID;
		public string LastTutorialID
		{
			get{ return Data.SaveData.Tutorial.LastTutorialID; }
			set{ Data.SaveData.Tutorial.LastTutorialID = value;}
		}
		public int LastSubTutorialID
		{
			get{ return Data.SaveData.Tutorial.LastSubTutorialID; }
			set{ Data.SaveData.Tutorial.LastSubTutorialID = value;}
		}


		WaitForSeconds shortWait = new WaitForSeconds(0.5f);

		public void DoStart ()
		{
			//check needed tutorial
			if (LastTutorialID == string.Empty && Data.SaveData.PVPData.UserName != string.Empty) {
				ShowTutorial ("Activate Spell", 0);
			}
		}

		public void ShowTutorial (string TutorialID, int TutorialSubID)
		{
			// Writes true into the save data before the search, even if nothing matches.
			TutorialActive = true;
			for (int i = 0; i < TutorialItem.Length; i++) {
				if (TutorialItem [i].TutorialID == TutorialID) {
					ActiveTutorialID = TutorialID;
					for (int j = 0; j < TutorialItem[i].TutorialSubItem.Count; j++) {
						if (TutorialItem [i].TutorialSubItem [j].ID == TutorialSubID) {
							ActiveSubTutorialID = TutorialSubID;

							//Show Tutorial
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].TutorialGameobject.Length; k++) {
								TutorialItem [i].TutorialSubItem [j].TutorialGameobject [k].SetActive (true);
							}

							//Button
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].ButtonToDisable.Length; k++) {
								TutorialItem [i].TutorialSubItem [j].ButtonToDisable [k].interactable = false;
							}

							//Sprite
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].SpriteToOverdrive.Length; k++) {
								// Saved before the overwrite so HideActiveTutorial can restore the
								// layer.
								TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].originalLayer = TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].theSprite.sortingLayerName;
								TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].theSprite.sortingLayerName = TutorialSortingLayer;
							}

							//Image
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].ImageToOverdrive.Length; k++) {

								// The added Canvas draws the image on the tutorial layer with
								// order 5 plus its index, and the added GraphicRaycaster keeps it
								// clickable.
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas = TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theImage.gameObject.AddComponent<Canvas> ();
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedRaycaster = TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theImage.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster> ();
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas.overrideSorting = true;
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas.sortingLayerName = TutorialSortingLayer;
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas.sortingOrder = 5 + k;
							}

							//Raycaster
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].RaycasterToEnable.Length; k++) {
								TutorialItem[i].TutorialSubItem[j].RaycasterToEnable [k].theRaycaster.enabled = true;
							}

							//Canvas
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].CanvasToOverride.Length; k++) {
								// Override sorting is applied only after the 0.5 second wait.
								StartCoroutine (SetCanvasToOverride (TutorialItem[i].TutorialSubItem[j].CanvasToOverride[k].theCanvas));
							}

							//Method
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].MethodToCall.Length; k++) {
								// SendMessage with DontRequireReceiver ignores targets that lack
								// the method.
								TutorialItem[i].TutorialSubItem[j].MethodToCall [k].TargetObject.SendMessage (TutorialItem[i].TutorialSubItem[j].MethodToCall [k].MethodToCall, SendMessageOptions.DontRequireReceiver);
							}


						}
					}
				}
			}
		}

		IEnumerator SetCanvasToOverride (Canvas _canvas)
		{
			// After the shared 0.5 second wait, turns override sorting on if it is off.
			yield return shortWait;
			while (_canvas.overrideSorting == false) {
				_canvas.overrideSorting = true;
			}
		}

		public void StartActivateSpellTutorial ()
		{
			// Starts one delayed override coroutine per canvas in Battle.TutorialCanvas, logging a
			// debug line for each.
			for (int i = 0; i < Battle.TutorialCanvas.Count; i++) {
				Debug.Log ("Masuk Sini");
				StartCoroutine (SetCanvasToOverride (Battle.TutorialCanvas [i]));
			}
		}

		public void HideActiveTutorial ()
		{
			//Check tutorial status
			if (!TutorialActive) {
				return;
			}
			// The locals keep matching the hidden step after ShowTutorial below overwrites the
			// active fields.
			string LActiveTutorialID = ActiveTutorialID;
			int LActiveSubTutorialID = ActiveSubTutorialID;
			for (int i = 0; i < TutorialItem.Length; i++) {
				if (TutorialItem [i].TutorialID == LActiveTutorialID) {
					for (int j = 0; j < TutorialItem[i].TutorialSubItem.Count; j++) {
						if (TutorialItem [i].TutorialSubItem [j].ID == LActiveSubTutorialID) {
							// Stored in save data at once; only the end-of-tutorial branch below
							// calls Data.SaveGameData.
							LastSubTutorialID = LActiveSubTutorialID;

							//Hide Tutorial
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].TutorialGameobject.Length; k++) {
								TutorialItem [i].TutorialSubItem [j].TutorialGameobject [k].SetActive (false);
							}

							//Button
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].ButtonToDisable.Length; k++) {
								TutorialItem [i].TutorialSubItem [j].ButtonToDisable [k].interactable = true;
							}

							//Sprite
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].SpriteToOverdrive.Length; k++) {
								TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].theSprite.sortingLayerName = TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].originalLayer;
							}

							//Image
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].ImageToOverdrive.Length; k++) {

								// Removes what ShowTutorial added, the raycaster before the Canvas
								// it requires.
								Destroy (TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedRaycaster);
								Destroy (TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas);
							}

							//Raycaster
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].RaycasterToEnable.Length; k++) {
								TutorialItem[i].TutorialSubItem[j].RaycasterToEnable [k].theRaycaster.enabled = false;
							}

							//Canvas
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].CanvasToOverride.Length; k++) {
								// Turns off the override sorting set by the show coroutine.
								TutorialItem [i].TutorialSubItem [j].CanvasToOverride [k].theCanvas.overrideSorting = false;
							}

							//Method
							for (int l = 0; l < TutorialItem[i].TutorialSubItem[j].MethodToCallAtHide.Length; l++) {
								TutorialItem[i].TutorialSubItem[j].MethodToCallAtHide [l].TargetObject.SendMessage (TutorialItem[i].TutorialSubItem[j].MethodToCallAtHide [l].MethodToCall, SendMessageOptions.DontRequireReceiver);
							}

							//Check if next tutorial is -1, if yes, save the tutorial as last tutorial
							if (TutorialItem [i].TutorialSubItem [j].NextID == -1) {
								LastTutorialID = LActiveTutorialID;
								// The Exists check keeps CompletedTutorial free of duplicates when
								// a tutorial is finished again.
								if (!Data.SaveData.Tutorial.CompletedTutorial.Exists (l => l == LActiveTutorialID)) {
									Data.SaveData.Tutorial.CompletedTutorial.Add (LActiveTutorialID);
								}
								Data.SaveGameData ();
							}

							//Do next stuff
							if (TutorialItem [i].TutorialSubItem [j].ImmediateStart) {
								if (TutorialItem [i].TutorialSubItem [j].NextID != -1) {
									ShowTutorial (TutorialItem [i].TutorialID, TutorialItem [i].TutorialSubItem [j].NextID);
								} else {
									ShowTutorial (TutorialItem [i].NextTutorialID, 0);
								}
							} else {
								// Otherwise the saved flag clears only when the hidden step is
								// last by list position.
								if (j >= TutorialItem [i].TutorialSubItem.Count - 1) {
									TutorialActive = false;
								}
							}
						}
					}
				}
			}
		}
	}
}
