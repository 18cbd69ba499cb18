/*
 * Drives a step-by-step battle tutorial in which each TutorialUIItem is a named tutorial with
 * numbered TutorialUISubItem steps. ShowTutorial applies a step's changes to objects, buttons,
 * sprite layers, images, raycasters and canvases and sends its messages. HideActiveTutorial undoes
 * those changes and may move on to the next step. The other methods pause and unpause Battle and
 * schedule spawns and later steps with Invoke by method name, so renaming those methods breaks the
 * schedule without a compile error.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Quanenex
{

	/// <summary>
	/// One step of a tutorial; arrays left empty are skipped.
	/// </summary>
	[Serializable]
	public class TutorialUISubItem
	{
		public int ID;
		/// <summary>
		/// A value of -1 marks the last step of its tutorial.
		/// </summary>
		public int NextID;
		/// <summary>
		/// When set, hiding this step at once shows the next one; otherwise nothing follows until
		/// ShowTutorial is called again.
		/// </summary>
		public bool ImmediateStart;
		public GameObject[] TutorialGameobject;
		public GameObject[] ObjectToShow;
		public MethodInGroup[] MethodToCall;
		public MethodInGroup[] MethodToCallAtHide;
		public UnityEngine.UI.Button[] ButtonToDisable;
		public TutorialImageItem[] ImageToOverdrive;
		public TutorialSpriteItem[] SpriteToOverdrive;
		public TutorialbuildingItem[] BuildingToOverride;
		public TutorialCanvasItem[] CanvasToOverride;
		public TutorialRaycasterItem[] RaycasterToEnable;

	}

	[Serializable]
	public class TutorialUIItem
	{
		public string TutorialID;
		/// <summary>
		/// Started at step 0 after a last step whose ImmediateStart is set.
		/// </summary>
		public string NextTutorialID;
		public System.Collections.Generic.List<TutorialUISubItem> TutorialSubItem;
	}

	public class TutorialBattle : BaseClass {

		public string TutorialSortingLayer;
		public TutorialUIItem[] TutorialItem;

		private WaitForSeconds shortWait = new WaitForSeconds(0.5f);
		public UnityEngine.UI.GraphicRaycaster[] RaycasterToEnable;

		//passed value to secondary script
		public bool TutorialActive;
		/// <summary>
		/// Set only when ShowTutorial finds a matching step; HideActiveTutorial reads them.
		/// </summary>
		private string ActiveTutorialID;
		private int ActiveSubTutorialID;
		public string LastTutorialID;
		public int LastSubTutorialID;


		void Start ()
		{
			// Unity calls Start once, so step 0 of "Tutorial Battle" shows as soon as the
			// component starts.
			ShowTutorial ("Tutorial Battle", 0);
		}

		public void ShowTutorial (string TutorialID, int TutorialSubID)
		{
			// Set before the search, so it stays true even if no item or step matches.
			TutorialActive = true;
			for (int i = 0; i < TutorialItem.Length; i++) {
				// There is no break, so every item and step with a matching ID is applied.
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
								// The current layer is saved before it is overwritten so
								// HideActiveTutorial can restore it.
								TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].originalLayer = TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].theSprite.sortingLayerName;
								TutorialItem [i].TutorialSubItem [j].SpriteToOverdrive [k].theSprite.sortingLayerName = TutorialSortingLayer;
							}

							//Image
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].ImageToOverdrive.Length; k++) {

								// The added Canvas with override sorting lets the image draw on
								// the tutorial layer above its own canvas. The added
								// GraphicRaycaster lets it still take clicks.
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas = TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theImage.gameObject.AddComponent<Canvas> ();
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedRaycaster = TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theImage.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster> ();
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas.overrideSorting = true;
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas.sortingLayerName = TutorialSortingLayer;
								// Order counts up from 5 by position, so later images draw above
								// earlier ones.
								TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas.sortingOrder = 5 + k;
							}

							//Raycaster
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].RaycasterToEnable.Length; k++) {
								TutorialItem[i].TutorialSubItem[j].RaycasterToEnable [k].theRaycaster.enabled = true;
							}

							//Canvas
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].CanvasToOverride.Length; k++) {
								// Canvases get override sorting only after the half-second wait in
								// SetCanvasToOverride.
								StartCoroutine (SetCanvasToOverride (TutorialItem[i].TutorialSubItem[j].CanvasToOverride[k].theCanvas));
							}

							//Method
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].MethodToCall.Length; k++) {
								// With DontRequireReceiver, a target lacking the method is skipped
								// without an error.
								TutorialItem[i].TutorialSubItem[j].MethodToCall [k].TargetObject.SendMessage (TutorialItem[i].TutorialSubItem[j].MethodToCall [k].MethodToCall, SendMessageOptions.DontRequireReceiver);
							}

						}
					}
				}
			}
		}

		IEnumerator SetCanvasToOverride (Canvas _canvas)
		{
			// Waits 0.5 seconds, then turns on override sorting if it is still off.
			yield return shortWait;
			while (_canvas.overrideSorting == false) {
				_canvas.overrideSorting = true;
			}
		}

		//Method Button, manual call
		public void HideActiveTutorial ()
		{
			//Check tutorial status
			if (!TutorialActive) {
				return;
			}
			// Copied before the loop because ShowTutorial, called further down, overwrites the
			// fields. The loop keeps matching the step being hidden and does not hide the newly
			// shown one.
			string LActiveTutorialID = ActiveTutorialID;
			int LActiveSubTutorialID = ActiveSubTutorialID;
			for (int i = 0; i < TutorialItem.Length; i++) {
				if (TutorialItem [i].TutorialID == LActiveTutorialID) {
					for (int j = 0; j < TutorialItem[i].TutorialSubItem.Count; j++) {
						if (TutorialItem [i].TutorialSubItem [j].ID == LActiveSubTutorialID) {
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

								// Removes the components ShowTutorial added; the raycaster goes
								// first because GraphicRaycaster requires a Canvas on its object.
								Destroy (TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedRaycaster);
								Destroy (TutorialItem [i].TutorialSubItem [j].ImageToOverdrive [k].theAddedCanvas);
							}

							//Raycaster
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].RaycasterToEnable.Length; k++) {
								TutorialItem[i].TutorialSubItem[j].RaycasterToEnable [k].theRaycaster.enabled = false;
							}

							//Canvas
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].CanvasToOverride.Length; k++) {
								TutorialItem [i].TutorialSubItem [j].CanvasToOverride [k].theCanvas.overrideSorting = false;
							}

							//Method
							for (int k = 0; k < TutorialItem[i].TutorialSubItem[j].MethodToCallAtHide.Length; k++) {
								TutorialItem[i].TutorialSubItem[j].MethodToCallAtHide [k].TargetObject.SendMessage (TutorialItem[i].TutorialSubItem[j].MethodToCallAtHide [k].MethodToCall, SendMessageOptions.DontRequireReceiver);
							}

							//Check if next tutorial is -1, if yes, save the tutorial as last tutorial
							if (TutorialItem [i].TutorialSubItem [j].NextID == -1) {
								LastTutorialID = LActiveTutorialID;
							}

							//Do next stuff
							if (TutorialItem [i].TutorialSubItem [j].ImmediateStart) {
								if (TutorialItem [i].TutorialSubItem [j].NextID != -1) {
									ShowTutorial (TutorialItem [i].TutorialID, TutorialItem [i].TutorialSubItem [j].NextID);
								} else {
									ShowTutorial (TutorialItem [i].NextTutorialID, 0);
								}
							} else {
								// Without chaining, the tutorial ends only when the hidden step
								// sits last in the list by position, not by ID; with four steps,
								// that is the one at index 3.
								if (j >= TutorialItem [i].TutorialSubItem.Count - 1) {
									TutorialActive = false;
								}
							}
						}
					}
				}
			}
		}

		public void StartBattle ()
		{
			//Start to Start Gameplay
			Battle.BattleUI.StartBattle ();
			// Hides the current step 1.5 seconds after the battle starts.
			Invoke ("HideActiveTutorial", 1.5f);
		}

		/// <summary>
		/// Schedules spawns at 1.5 and 7.3 seconds, then pauses and shows step 2 at 8 seconds, just
		/// after the second spawn.
		/// </summary>
		public void StartSpawnPetruk ()
		{
			//Spawning Petruk
			Invoke ("EnemySpawnPetruk", 1.5f);
			Invoke ("EnemySpawnPetruk", 7.3f);
			Invoke("StartTutorialSpawnGareng", 8f);
		}

		public void StartTutorialSpawnGareng ()
		{
			// Sets Battle.isPause while step 2 shows; OnGarengSpawned clears it.
			Battle.isPause = true;
			ShowTutorial ("Tutorial Battle", 2);
		}

		public void StartTutorialSpawnPetruk ()
		{
			Battle.isPause = true;
			ShowTutorial ("Tutorial Battle", 3);
		}

		public void OnGarengSpawned ()
		{
			// Unpauses and spawns at once, then by delay spawns again at 1.5 s, spawns a third
			// kind at 4 s, and shows step 3 with a pause at 4.3 s.
			Battle.isPause = false;
			EnemySpawnGareng ();
			Invoke ("StartTutorialSpawnPetruk", 4.3f);

			Invoke ("EnemySpawnEmakEmak", 4f);
			Invoke ("EnemySpawnPetruk", 1.5f);

		}

		public void OnPetrukSpawned ()
		{
			// Clears the pause set by StartTutorialSpawnPetruk and turns on the class-level
			// raycasters, which are separate from the per-step ones.
			Battle.isPause = false;
			for (int i = 0; i < RaycasterToEnable.Length; i++) {
				RaycasterToEnable [i].enabled = true;
			}
		}

		public void EnemySpawnPetruk()
		{
			// The cast needs Battle.EnemySpawner to be a TutorialEnemyAvatar; any other spawner
			// type throws InvalidCastException. The three spawn methods differ only in the name
			// they pass.
			TutorialEnemyAvatar tutEnemyAvatar = (TutorialEnemyAvatar)Battle.EnemySpawner;
			tutEnemyAvatar.SpawnCharacter ("Orange Magma");
		}

		public void EnemySpawnGareng()
		{
			TutorialEnemyAvatar tutEnemyAvatar = (TutorialEnemyAvatar)Battle.EnemySpawner;
			tutEnemyAvatar.SpawnCharacter ("Red Bucket");
		}

		public void EnemySpawnEmakEmak()
		{
			TutorialEnemyAvatar tutEnemyAvatar = (TutorialEnemyAvatar)Battle.EnemySpawner;
			tutEnemyAvatar.SpawnCharacter ("Yellow Crusher");
		}
	}
}
