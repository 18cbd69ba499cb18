/*
 * Small serializable data types for the inspector: a level paired with a value, a level paired
 * with an icon sprite, and a race type exposed as a number.
 */
using System;
using UnityEngine;

namespace Quanenex
{
    /// <summary>
    /// A level paired with the value that applies at that level.
    /// </summary>
    [Serializable]
    public class ValueUpgrade
    {
        public int Level;
        public float Value;
    }

    [Serializable]
    public class Ras
    {
        public RasType Type;

        /// <summary>
        /// Maps the enum to a number starting at 1; the first RasType member (0) gives 1.
        /// BasicBehaviour.RasID reads this value.
        /// </summary>
        public int Value
        {
            get
            {
                return (int)Type + 1;
            }
        }
    }

    /// <summary>
    /// A level paired with the frame sprite for that level.
    /// </summary>
    [Serializable]
    public class FrameIcon
    {
        public int Level;
        public Sprite Icon;
    }
}
