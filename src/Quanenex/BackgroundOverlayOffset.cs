/*
 * Scrolls a material's main texture diagonally. On enable the offset resets to StartingOffset,
 * then each frame x falls and y rises by Speed times deltaTime.
 */
using UnityEngine;

namespace Quanenex
{
	public class BackgroundOverlayOffset : BaseClass
	{
		public Material OverlayMaterial;
		public Vector2 StartingOffset = new Vector2();

		public float Speed;

		void OnEnable()
		{
			OverlayMaterial.mainTextureOffset = StartingOffset;
		}

		void Update()
		{
			OverlayMaterial.mainTextureOffset = new Vector2(OverlayMaterial.mainTextureOffset.x - Time.deltaTime * Speed, OverlayMaterial.mainTextureOffset.y + Time.deltaTime * Speed);
		}
	}
}
