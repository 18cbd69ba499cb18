using System.Collections.Generic;
using Quanenex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The main menu: GlobalManager with its managers (kept across scenes), the loading screen and every screen of UserInterface.</summary>
        private static void UI()
        {
            s_Made.Clear();
            Camera();
            GlobalManager global = Build.Data(Build.Add<GlobalManager>());
            Members(global, false);
            Cards(global.m_Resource);
            LoadingManager loading = Build.Data(Build.Add<LoadingManager>());
            Engine.FillPlaceholders(loading);
            loading.LoadingCanvas.gameObject.SetActive(false);
            loading.loadingText.transform.SetParent(loading.LoadingCanvas.transform, false);
            Persistent(global, loading);
            UserInterface ui = Build.Data(Build.Add<UserInterface>());
            Members(ui, true);
            Engine.FillPlaceholders(ui);
            ui.LoadingBackground.gameObject.SetActive(false);
            Chapter(ui);
            Inventory(ui);
            Shop(ui);
            Costume(ui);
            Pvp(ui);
            Social(ui);
            Menu(ui);
            Tutorial(ui);
            ChallengeButton(ui);
            Build.Wire(global.gameObject, loading.gameObject, ui.gameObject);
        }

        /// <summary>
        /// What the kept managers show: three notice slots (hidden until a notice takes one) and
        /// three loading pictures on the loading canvas, one of which LoadingRandomImage shows.
        /// </summary>
        private static void Persistent(GlobalManager global, LoadingManager loading)
        {
            NotificationManager notices = global.m_Notif;
            notices.NotificationItems = new List<CanvasGroup>();
            notices.NotificationItemsText = new List<Text>();
            for (int i = 1; i <= 3; i++)
            {
                CanvasGroup item = Build.Add<CanvasGroup>(notices.transform, "Notice" + i);
                item.gameObject.SetActive(false);
                notices.NotificationItems.Add(item);
                notices.NotificationItemsText.Add(Build.Add<Text>(item.transform, "NoticeText"));
            }
            global.m_LoadingRandom.LoadingObject = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                Image picture = Build.Add<Image>(loading.LoadingCanvas.transform, "LoadingPicture" + (i + 1));
                picture.sprite = new Sprite { name = "Loading" + (i + 1) };
                global.m_LoadingRandom.LoadingObject[i] = picture.gameObject;
            }
        }

        // The cards, spells and their prefabs that ResourceManager hands out (Cards.cs).
        static partial void Cards(ResourceManager resources);

        // Each screen's own objects, Inspector values and wired buttons, one file a part (UI.*.cs).
        static partial void Chapter(UserInterface ui);
        static partial void Inventory(UserInterface ui);
        static partial void Shop(UserInterface ui);
        static partial void Costume(UserInterface ui);
        static partial void Pvp(UserInterface ui);
        static partial void Social(UserInterface ui);
        static partial void Menu(UserInterface ui);
    }
}
