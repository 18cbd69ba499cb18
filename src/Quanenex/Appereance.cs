/*
 * Serializable records that pair a name and level with sprite renderers, and an id with a clip.
 */
using UnityEngine;

namespace Quanenex
{
	[System.Serializable]
	public class Appereance
	{
		public string name;
		public SpriteRenderer[] theObject;
		public int level;
	}

	[System.Serializable]
	public class PlayerSound
	{
		public string id;
		public AudioClip sound;
	}
}
