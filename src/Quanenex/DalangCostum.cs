/*
 * ScriptableObject describing a costume: name, three description texts, icon, char rank, attribute
 * type, effects and price.
 */
using System;
using UnityEngine;

namespace Quanenex
{
	[Serializable]
	public class DalangCostum:ScriptableObject
	{
		public string namaCostum;
		[TextArea(0, 160)]
		public string deskripsi;
		[TextArea(0, 160)]
		public string deskripsiENG;
		[TextArea(0, 160)]
		public string deskripsiTHAI;
		public Sprite icon;
		public char rank;
		public AtributType TipeAtribut;
		public DalangCostumEffect[] effects;
		public int harga;
	}
}
