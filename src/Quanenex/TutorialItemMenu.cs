/*
 * Holds the scene's tutorial steps. On Start it finds the TutorialManagerNew, registers itself as
 * its step list and asks it to load the saved step; clicks are forwarded to it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex {
    public class TutorialItemMenu : BaseClass {
        [Header("Reference Manager")]
        public TutorialManagerNew TM;

        [Header("Tutorial Item")]
        public List<tutorialItem> TutorialItem = new List<tutorialItem>();

        void Start() {
            TM = FindObjectOfType<TutorialManagerNew>();
            TM.TutorialItemCountainer = this;
            TM.getLastestTutorial();
        }

        public void tutorialClicked(string id) {
            TM.tutorialClicked(id);
        }
    }
}
