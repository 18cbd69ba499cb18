using Quanenex;
using UnityEngine;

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
            Build.Wire(global.gameObject, loading.gameObject, ui.gameObject);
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
