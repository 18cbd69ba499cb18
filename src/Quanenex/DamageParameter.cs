/*
 * Serializable pairing of a damage amount with the object that sent it.
 */
using UnityEngine;

namespace Quanenex
{
    [System.Serializable]
    public class DamageParameter
    {
        public float Damage;
        public object Sender;
    }
}
