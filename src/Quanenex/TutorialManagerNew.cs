/*
 * Runs a step-by-step tutorial over the tutorialItem list of the registered TutorialItemMenu.
 * getLastestTutorial picks the step whose ID matches the saved ID and opens it. IEOpenTutorial
 * waits, shows the highlight and info and hides objectToHide, and tutorialClicked ends the step,
 * may move on through nextTutorialID and saves progress as saveState says. A step can also end by
 * timer or by a screen tap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex {

    public class TutorialManagerNew : BaseClass {

        public tutorialItem currentTutorial;
        public TutorialItemMenu TutorialItemCountainer;

        void Start() {
            // Returns early if no menu has registered yet; TutorialItemMenu.Start calls this again
            // once it has registered.
            getLastestTutorial();

            if (currentTutorial.Highlight != null)
                currentTutorial.Highlight.gameObject.SetActive(false);
        }

        public void OpenTutorial() {
            StartCoroutine(IEOpenTutorial());
        }

        public void tutorialClicked(string id) {
            // A click with any other ID is ignored, so an auto-close or tap for a step that is no
            // longer current does nothing.
            if (id == currentTutorial.tutorialID) {
                if (currentTutorial.Highlight != null)
                    currentTutorial.Highlight.gameObject.SetActive(false);

                if (currentTutorial.Info != null)
                    currentTutorial.Info.SetActive(false);

                if (currentTutorial.objectToHide.Length > 0) {
                    for (int i = 0; i < currentTutorial.objectToHide.Length; i++) {
                        // Objects hidden while the step was shown are made active again.
                        currentTutorial.objectToHide[i].SetActive(true);
                    }
                }

                // After MoveNextTutorialID, currentTutorial is already the next step, so the save
                // check below reads that step's saveState and IDs.
                if (currentTutorial.LoadNext) {
                    MoveNextTutorialID();
                }

                if (currentTutorial.saveState != saveType.ignore) {
                    if (currentTutorial.saveState == saveType.saveThisState) {
                        Data.SaveData.SavedTutorial = currentTutorial.tutorialID;
                    }

                    if (currentTutorial.saveState == saveType.saveNextState) {
                        Data.SaveData.SavedTutorial = currentTutorial.nextTutorialID;
                    }
                }
            }
        }

        public void getLastestTutorial() {
            if (TutorialItemCountainer == null)
                return;
           
            for (int i = 0; i < TutorialItemCountainer.TutorialItem.Count; i++) {
                // If no step matches the saved ID, currentTutorial keeps its previous value, and
                // that step is opened again.
                if (TutorialItemCountainer.TutorialItem[i].tutorialID == Data.SaveData.SavedTutorial) {
                    currentTutorial = TutorialItemCountainer.TutorialItem[i];
                    break;
                }
            }

            OpenTutorial();
        }

        public void MoveNextTutorialID() {
            for (int i = 0; i < TutorialItemCountainer.TutorialItem.Count; i++) {
                // If nextTutorialID matches no step, the current step stays selected and is
                // reopened.
                if (TutorialItemCountainer.TutorialItem[i].tutorialID == currentTutorial.nextTutorialID) {
                    currentTutorial = TutorialItemCountainer.TutorialItem[i];
                    break;
                }
            }

            OpenTutorial();
        }

        IEnumerator IEOpenTutorial() {
            yield return new WaitForSeconds(currentTutorial.delayToOpen);

            // The highlight is moved only when both the target position and the highlight are set.
            if (currentTutorial.itemPosition != null && currentTutorial.Highlight != null)
                currentTutorial.Highlight.rectTransform.position = currentTutorial.itemPosition.position;

            if (currentTutorial.Highlight != null)
                currentTutorial.Highlight.gameObject.SetActive(true);

            if (currentTutorial.Info != null)
                currentTutorial.Info.SetActive(true);

            if (currentTutorial.objectToHide.Length > 0) {
                for (int i = 0; i < currentTutorial.objectToHide.Length; i++) {
                    currentTutorial.objectToHide[i].SetActive(false);
                }
            }

            // Example: with delayToOpen 1 and timer 3, the step completes itself about 4 seconds
            // after OpenTutorial.
            if (currentTutorial.autoClose) {
                yield return new WaitForSeconds(currentTutorial.timer);
                tutorialClicked(currentTutorial.tutorialID);
            }
        }

        void Update() {
            // Any left press anywhere completes a tapToNext step, not just one on the highlighted
            // item.
            if (Input.GetMouseButtonDown(0) && currentTutorial.tapToNext) {
                tutorialClicked(currentTutorial.tutorialID);
            }
        }
    }
}
