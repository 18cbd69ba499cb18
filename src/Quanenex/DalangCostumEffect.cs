/*
 * ScriptableObject for one costume effect: class, effect type, rank and amount.
 */
using UnityEngine;

namespace Quanenex
{
	public class DalangCostumEffect:ScriptableObject
	{
		public ClassEffectType classEffect;
		public EffectType effect;
		public char rank;
		public float jumlah;
	}
}
