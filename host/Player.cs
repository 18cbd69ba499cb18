using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Typed commands that play the player's part: each one gives the input to the engine stand-in,
    /// then lets the game run for a moment so that what it started (fades, loads) can finish.
    /// </summary>
    public class Player
    {
        public const float CommandTime = 1f;
        private readonly TextWriter m_Out;

        public Player(TextWriter output)
        {
            m_Out = output;
        }

        /// <summary>Runs one command line; returns false on quit.</summary>
        public bool Do(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            switch (words[0])
            {
                case "click":
                    Report(EventSystem.Click(Find(words[1])), words[1]);
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    break;
                case "tap":
                    Input.Tap(new Vector3(Number(words[1]), Number(words[2]), 0));
                    break;
                case "drag":
                    // The drop target may be one that the drag itself shows (a drop receiver): a hidden
                    // one is named too, and takes the drop only if it is active by then.
                    EventSystem.Drag(Find(words[1]), Find(words[2]) ?? Hidden(words[2]));
                    break;
                case "type":
                    InputField field = Find(words[1]) != null ? Find(words[1]).GetComponent<InputField>() : null;
                    Report(field != null, words[1]);
                    if (field != null)
                    {
                        field.text = words.Length > 2 ? words[2] : string.Empty;
                    }
                    break;
                case "wait":
                    Engine.Run(Number(words[1]));
                    return !Application.QuitRequested;
                case "show":
                    Show();
                    return true;
                case "quit":
                    return false;
                default:
                    m_Out.WriteLine("commands: click NAME | key KEY | tap X Y | drag FROM TO | type FIELD TEXT | wait SECONDS | show | quit");
                    return true;
            }
            Engine.Run(CommandTime);
            return !Application.QuitRequested;
        }

        private void Report(bool done, string name)
        {
            if (!done)
            {
                m_Out.WriteLine("(nothing active named " + name + ")");
            }
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>The active object of that name, or at that path; the last one made wins.</summary>
        public static GameObject Find(string name)
        {
            GameObject found = GameObject.Find(name);
            if (found != null)
            {
                return found;
            }
            return UnityEngine.Object.FindObjectsOfType<Transform>()
                .Where(t => t.gameObject.activeInHierarchy && t.name == name)
                .Select(t => t.gameObject).LastOrDefault();
        }

        /// <summary>A hidden object of that name under an active one; the last one made wins.</summary>
        private static GameObject Hidden(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>()
                .SelectMany(t => t.GetComponentsInChildren<Transform>(true))
                .Where(t => t.name == name).Select(t => t.gameObject).LastOrDefault();
        }

        // A button's name, and its icon when its own Image shows a sprite (e.g. a sound toggle's on/off).
        private static string Label(Button button)
        {
            Image icon = button.GetComponent<Image>();
            return icon != null && icon.sprite != null ? button.name + " (" + icon.sprite.name + ")" : button.name;
        }

        /// <summary>
        /// Prints the screen: the scene, the texts that show, the buttons that can be clicked, the open
        /// panels (scripts whose Background shows) and the pictures (Images showing a sprite).
        /// </summary>
        public void Show()
        {
            m_Out.WriteLine("== scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                {
                    m_Out.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
                }
            }
            string[] buttons = UnityEngine.Object.FindObjectsOfType<Button>()
                .Where(b => b.interactable).Select(Label).Distinct().ToArray();
            m_Out.WriteLine("  buttons: " + string.Join(", ", buttons));
            string[] panels = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
                .Where(p => Build.Field<Image>(p, "Background") != null && Build.Field<Image>(p, "Background").gameObject.activeInHierarchy)
                .Select(p => p.name).Distinct().ToArray();
            m_Out.WriteLine("  panels: " + string.Join(", ", panels));
            string[] pictures = UnityEngine.Object.FindObjectsOfType<Image>()
                .Where(i => i.enabled && i.sprite != null && i.GetComponent<Button>() == null)
                .Select(i => i.name + " (" + i.sprite.name + ")").Distinct().ToArray();
            m_Out.WriteLine("  pictures: " + string.Join(", ", pictures));
        }
    }
}
