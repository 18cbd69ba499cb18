/*
 * Serializable pairing of an ID string with an array of GameObjects.
 */
using UnityEngine;

namespace Quanenex
{
    [System.Serializable]
    public class CharacterIdleClass{
        public string ID; 
        public GameObject[] Object;
    }
}
