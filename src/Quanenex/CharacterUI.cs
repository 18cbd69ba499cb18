/*
 * Shows a unit's health bar and hit feedback. TakeHit and TakeSetHealth fade the bar in if it is
 * inactive and pop the rounded value through the battle damage HUD. TakeHit also flashes every
 * sprite and arms a three-second timer; Update counts it down and then fades the bar out.
 * RefreshHealthBar sets the fill the caller computed, and Initialize resets it to full.
 */
namespace Quanenex
{
	using Anima2D;
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class CharacterUI : BaseClass
	{
		/// <summary>
		/// Seconds left before the bar hides; each TakeHit restarts it at 3.
		/// </summary>
		private float UIHitCounter;
		/// <summary>
		/// True while a hide is pending. The fade-out completion reads it to choose between showing
		/// the bar again and deactivating it.
		/// </summary>
		private bool UIHitExecuted;

		[Header("UI Player")]
		public CanvasGroup HealthbarContainer;
		public Image HealthBar;

		[Header("Objects")]
		public Transform PopupPosition;
		public SpriteMeshInstance[] Sprites;

		public void Initialize()
		{
			UIHitCounter = 0;
			UIHitExecuted = false;
			HealthBar.fillAmount = 1f;
		}

		private void Update()
		{
			if (UIHitCounter > 0)
			{
				UIHitCounter -= Time.deltaTime;
				if (UIHitCounter <= 0 && UIHitExecuted)
				{
					UIHitExecuted = false;
					UIHitCounter = 0f;
					HideHealthBar();
				}
			}
		}

		public void TakeHit(float _value = 10)
		{
			if (!HealthbarContainer.gameObject.activeInHierarchy)
			{
				ShowHealthBar();
			}
			// Every hit restarts the three seconds, so a steady stream of hits keeps the bar
			// visible.
			UIHitCounter = 3f;
			UIHitExecuted = true;
			// Mathf.RoundToInt rounds halves to even, so 2.5 shows as 2 and 3.5 shows as 4.
			Battle.BattleUI.DamageHitHUD.ShowHit(Mathf.RoundToInt(_value).ToString(), PopupPosition.position);
			for (int i = 0; i < Sprites.Length; i++)
			{
				Sprites[i].DoColorHit();
			}
		}

		public void TakeSetHealth(float _value)
		{
			if (!HealthbarContainer.gameObject.activeInHierarchy)
			{
				ShowHealthBar();
			}
			// Unlike TakeHit, this starts no hide timer and no flash. A bar shown only this way
			// stays up until a later hit's timer runs out.
			Battle.BattleUI.DamageHitHUD.ShowHit(Mathf.RoundToInt(_value).ToString(), PopupPosition.position);
		}

		public void TakeStun(float duration)
		{
			for (int i = 0; i < Sprites.Length; i++)
				{
					Sprites[i].DoColorStun(duration);
				}
		}

		private void ShowHealthBar()
		{
			HealthbarContainer.gameObject.SetActive(true);
			HealthbarContainer.DOFade(1f, .4f);
		}

		private void HideHealthBar()
		{
			// Deactivates only after the fade; a hit during the fade, which TakeHit's
			// activeInHierarchy check lets through, fades it back in instead.
			HealthbarContainer.DOFade(0f, .4f).OnComplete(() =>
			{
				if (UIHitExecuted) { ShowHealthBar(); } else { HealthbarContainer.gameObject.SetActive(false); }
			});
		}

		public void RefreshHealthBar(float _fillAmount)
		{
			HealthBar.fillAmount = _fillAmount;
		}
	}
}
