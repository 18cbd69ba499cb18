using Quanenex;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The first-run Tutorial scene.</summary>
        private static void Tutorial()
        {
            s_Made.Clear();
            Camera();
        }
    }
}
