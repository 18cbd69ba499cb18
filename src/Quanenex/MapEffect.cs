/*
 * Turns every map effect object off, then turns on those whose MapID equals the current stage's
 * Environtment.MapEffectID; several entries with the same ID all show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;
namespace Quanenex
{
	[System.Serializable]
    public class MapEffect
    {
        public GameObject Map;

        public MapIdentity MapID;
    }
    public class MapEffectIdentity : BaseClass
    {
        public List<MapEffect> TheMap = new List<MapEffect>();

        public void Start(){
            for (int i = 0; i < TheMap.Count; i++)
            {
                TheMap[i].Map.SetActive(false);
            }
            for (int i = 0; i < TheMap.Count; i++)
            {
                if (Loading.BattleBridgeData.BattleStageData.Environtment.MapEffectID == TheMap[i].MapID)
                {
                    TheMap[i].Map.SetActive(true);
                }
            }
        }
    }
}
