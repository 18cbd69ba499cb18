using Quanenex;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The challenge battle's scene.</summary>
        private static void ChallengeBattle()
        {
            s_Made.Clear();
            Camera();
        }
    }
}
