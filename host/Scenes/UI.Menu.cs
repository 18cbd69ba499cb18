/*
 * Builds the main menu's own controls on the UserInterface the scene already made. The bottom
 * bar's five tabs come from Tab, and each one both opens its screen and highlights itself. The
 * Options panel gets its close and language buttons, its translated title, logo and banner, its
 * credits nested under a hidden background, and sound toggle icons drawn from the SoundManager
 * built earlier in s_Made. The language popup starts hidden, opens from Options and closes on any
 * pick.
 */
using Quanenex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The main menu's own buttons as the Inspector wired them: the bottom bar's tabs, the
        /// language picker (opened from Options, closed by a pick), Options' close and language
        /// buttons, its sound toggles' icons (on at start), its credits (hidden until opened) and its
        /// translated title, and the Quit and name panels' buttons, named so a player can click them.
        /// </summary>
        static partial void Menu(UserInterface ui)
        {
            Transform bar = ui.BottonPanel.transform;
            // The array keeps the bar's order, from Chapter to Options, and each entry is the
            // tab's RectTransform rather than its Button.
            ui.mainButton = new[]
            {
                Tab(ui, bar, "ChapterTab", ui.Chapter.OpenPanel),
                Tab(ui, bar, "InventoryTab", ui.InventoryUI.OpenPanel),
                Tab(ui, bar, "ShopTab", ui.ShopUI.OpenPanel),
                Tab(ui, bar, "PVPTab", ui.PVPUI.OpenPanel),
                Tab(ui, bar, "OptionsTab", ui.Options.OpenPanel),
            };

            ui.LanguagePopUp.SetActive(false);
            foreach (Button language in new[] { ui.EnglishButton, ui.IndonesiaButton, ui.ThaiButton, ui.ChinaButton })
            {
                language.transform.SetParent(ui.LanguagePopUp.transform, false);
                // Any language choice closes the popup; only the Options LanguageButton opens it
                // again.
                language.onClick.AddListener(() => ui.LanguagePopUp.SetActive(false));
            }

            Transform options = ui.Options.Container.transform;
            ui.Options.BackgroundCredit.gameObject.SetActive(false);
            // The credit container and its close button sit under the hidden background, so they
            // show and hide together with it.
            ui.Options.ContainerCredit.transform.SetParent(ui.Options.BackgroundCredit.transform, false);
            ui.Options.CloseCreditButton.transform.SetParent(ui.Options.ContainerCredit.transform, false);
            SoundManager sound = (SoundManager)s_Made[typeof(SoundManager)];
            // The sound manager's fields are filled before its BGMon and SFXon sprites are read
            // below.
            Engine.FillPlaceholders(sound);
            // Both toggle icons start on the "on" sprites and are added to the lists Options
            // keeps.
            Image bgm = ui.Options.BGMToggleButton.gameObject.AddComponent<Image>();
            bgm.sprite = sound.BGMon;
            ui.Options.BGMImages.Add(bgm);
            Image sfx = ui.Options.SFXToggleButton.gameObject.AddComponent<Image>();
            sfx.sprite = sound.SFXon;
            ui.Options.SFXImages.Add(sfx);
            Build.Button(options, "OptionsCloseButton", ui.Options.ClosePanel);
            Build.Button(options, "LanguageButton", () => ui.LanguagePopUp.SetActive(true));
            ChangeLanguage title = Build.Add<Text>(options, "OptionsTitle").gameObject.AddComponent<ChangeLanguage>();
            title.ENG = "Options";
            title.IND = "Pengaturan";
            title.THAI = "ตั้งค่า";
            title.CHINA = "设置";
            Build.Add<Image>(options, "OptionsLogo").gameObject.AddComponent<ChangeLanguageImage>();
            Build.Add<ChangeLanguageObject>(options, "OptionsBanner");

            // These names are distinct, so a player can tell these buttons apart from like-named
            // ones on other panels.
            ui.Quit.QuitButton.name = "QuitYesButton";
            ui.Quit.CancelButton.name = "QuitNoButton";
            ui.NameInputUI.OKButton.name = "NameOKButton";
        }

        private static RectTransform Tab(UserInterface ui, Transform bar, string name, UnityAction open)
        {
            Button button = Build.Button(bar, name, open);
            RectTransform tab = (RectTransform)button.transform;
            // The closure captures this tab, so a click highlights the tab that was pressed.
            button.onClick.AddListener(() => ui.highlightButton(tab));
            return tab;
        }
    }
}
