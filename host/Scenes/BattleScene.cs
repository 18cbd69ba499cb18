using Quanenex;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The Battle scene.</summary>
        private static void Battle()
        {
            s_Made.Clear();
            Camera();
        }
    }
}
