using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void Tutorial(UserInterface ui);

        /// <summary>
        /// The menu tutorials. TutorialManager (kept with GlobalManager) gets its TutorialCanvas and
        /// an object on it for each step of data/TutorialManager.json (see Steps). TutorialManagerNew
        /// and its TutorialItemMenu (data/TutorialManagerNew.json, data/TutorialItemMenu.json) get the
        /// highlight and the info panels their steps name; a panel's button (named after its step)
        /// clicks that step, as the scene wired it to TutorialItemMenu.tutorialClicked.
        /// </summary>
        static partial void Tutorial(UserInterface ui)
        {
            TutorialManager tutorial = (TutorialManager)s_Made[typeof(TutorialManager)];
            tutorial.TutorialCanvas = Build.Add<Canvas>(tutorial.transform, "TutorialCanvas");
            Steps(tutorial.TutorialItem, tutorial.TutorialCanvas.transform, tutorial.HideActiveTutorial);

            TutorialManagerNew manager = Build.Add<TutorialManagerNew>();
            TutorialItemMenu menu = Build.Add<TutorialItemMenu>(manager.transform);
            Image highlight = Build.Add<Image>(manager.transform, "TutorialHighlight");
            highlight.gameObject.SetActive(false);
            Inspector.Assets["TutorialHighlight"] = highlight;
            foreach (string step in new[] { "Menu1", "Menu2" })
            {
                GameObject info = Build.Object(step + "Info", manager.transform, false);
                Build.Button(info.transform, step, () => menu.tutorialClicked(step));
                Inspector.Assets[step + "Info"] = info;
            }
            Build.Data(manager);
            Build.Data(menu);
        }
    }
}
