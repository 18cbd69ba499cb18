/*
 * Drives the chapter map screen. Start wires the next and previous buttons. Each button plays the
 * transition, changes Data.SaveData.CurrentChapter and rebuilds the stage slots through
 * InitializeStageButton. OpenPanel switches the window to the chapter view and fills the slots
 * through InitializeStages. Every rebuild reads the chapter's stage list and background from
 * Resources.StageResource, shows one slot per stage entry and styles both arrows under the same
 * availability test. ChangeChapter is a separate path: it pans the UI camera sideways in a
 * coroutine, waits a second, sets the chapter and then calls back.
 */
namespace Quanenex
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class ChapterUI : BaseClass
	{
		[Header("Ui")]
		public List<StageUIItem> Stages;
		public CanvasGroup WhiteOverlay;
		public SpriteRenderer ChapterBackground;
		public CanvasGroup PlayerCurrentLocation;
		public Button NextButton;
		public Button PrevButton;
		public Image NextButtonImage;
		public Image PrevButtonImage;
		public SpriteRenderer TransitionImage;

		public Vector2 StagePositionOffset = Vector2.zero;

		/// <summary>
		/// Set to true when ChangeChapter starts its coroutine.
		/// </summary>
		public bool ChangingChapter;

		/// <summary>
		/// Holds the changeChapter coroutine that ChangeChapter started most recently.
		/// </summary>
		private IEnumerator ChangeChapterFunction;

		/// <summary>
		/// Cached so every chapter pan reuses one wait object instead of allocating a new one.
		/// </summary>
		private WaitForSeconds ASecondWait = new WaitForSeconds(1f);

		/// <summary>
		/// The handlers check availability themselves, so a click on a greyed or hidden-image arrow
		/// still reaches them and simply does nothing.
		/// </summary>
		private void Start()
		{
			NextButton.onClick.AddListener(LoadNextChapter);
			PrevButton.onClick.AddListener(LoadPrevChapter);
		}

		/// <summary>
		/// Snaps the transition image to black in 0.01 s, then fades it back to the hidden colour
		/// over 1.5 s. Both arrow buttons stay inactive for that time, so no second chapter change
		/// can start during the fade. They come back when the image is switched off at the end.
		/// </summary>
		private void EfekTransisi()
		{
			TransitionImage.color = State.HiddenImageColor;
			TransitionImage.gameObject.SetActive(true);
			NextButton.gameObject.SetActive(false);
			PrevButton.gameObject.SetActive(false);
			TransitionImage
				.DOColor(State.BlackColor, .01f)
				.OnComplete(() => TransitionImage
					.DOColor(State.HiddenImageColor, 1.5f)
					.OnComplete(() =>
					{
						NextButton.gameObject.SetActive(true);
						PrevButton.gameObject.SetActive(true);
						TransitionImage.gameObject.SetActive(false);
					}));
		}

		public void LoadNextChapter()
		{
			bool _hasNext = Resources.StageResource.NextChapter != string.Empty;

			// The next chapter opens only if its name is non-empty and some saved stage ID
			// contains the current chapter's last stage ID. This is a substring test, not an
			// equality test. Otherwise the click does nothing.
			if ((_hasNext && Data.SaveData.Stages.Exists(s => s.StageID.Contains(Resources.StageResource.CurrentChapterLastStage))))
			{
				EfekTransisi();
				// The save's chapter is changed before the rebuild, because InitializeStageButton
				// looks up stages and the name by that value.
				Data.SaveData.CurrentChapter = Resources.StageResource.NextChapter;
				InitializeStageButton();
			}
		}

		public void LoadPrevChapter()
		{
			bool _hasPrev = Resources.StageResource.PreviousChapter != string.Empty;
			// Unlike the next arrow, going back checks no saved progress; a non-empty previous
			// chapter name is enough.
			if (_hasPrev)
			{
				EfekTransisi();
				Data.SaveData.CurrentChapter = Resources.StageResource.PreviousChapter;
				InitializeStageButton();
			}
		}

		public void OpenPanel()
		{
			// The name and arrows are refreshed even when the chapter window is already open; the
			// early return below only skips the rest.
			UI.ChapterName.text = Data.SaveData.CurrentChapter;
			UI.ChapterNameParent.SetActive(true);

			bool _hasPrev = Resources.StageResource.PreviousChapter != string.Empty;
			bool _hasNext = Resources.StageResource.NextChapter != string.Empty;

			// Same gate as LoadNextChapter, so the arrow's look matches whether a click would
			// work.
			if ((_hasNext && !Data.SaveData.Stages.Exists(s => s.StageID.Contains(Resources.StageResource.CurrentChapterLastStage))))
			{
				_hasNext = false;
			}

			// An unavailable arrow gets the greyscale material and has its Image disabled, while
			// its Button stays active. A null image reference is skipped.
			if (_hasPrev)
			{
				if (PrevButtonImage != null)
				{
					PrevButtonImage.material = Resources.MaterialNormalUI;
					PrevButtonImage.enabled = true;
				}
			}
			else
			{
				if (PrevButtonImage != null)
				{
					PrevButtonImage.material = Resources.MaterialGreyscaleUI;
					PrevButtonImage.enabled = false;
				}
			}
			if (_hasNext)
			{
				if (NextButtonImage != null)
				{
					NextButtonImage.material = Resources.MaterialNormalUI;
					NextButtonImage.enabled = true;
				}
			}
			else
			{
				if (NextButtonImage != null)
				{
					NextButtonImage.material = Resources.MaterialGreyscaleUI;
					NextButtonImage.enabled = false;
				}
			}
			// Returning here keeps the click sound, the tab closing and the slot rebuild from
			// repeating while the chapter window is already showing.
			if (State.UIWindowPosition == UIWindowPosition.Chapter) { return; }
			Sound.PlayClickSound();
			UI.CloseAllTab();
			UI.RefreshResourceText();
			State.UIWindowPosition = UIWindowPosition.Chapter;
			// All slots are hidden first because InitializeStages only switches on as many slots
			// as the chapter has and never hides the rest.
			for (int i = 0; i < Stages.Count; i++)
			{
				Stages[i].gameObject.SetActive(false);
			}
			UI.DisableCanvasSorting();
			InitializeStages();
		}

		public void ClosePanel()
		{
		}

		public void QuickClosePanel()
		{
		}

		/// <summary>
		/// Rebuilds the slots, background, name and arrows for the chapter now in
		/// Data.SaveData.CurrentChapter. It is called right after either arrow changes that value.
		/// </summary>
		public void InitializeStageButton()
		{
			var item = Resources.StageResource.GetStagesData(Data.SaveData.CurrentChapter);

			UI.ChapterName.text = Data.SaveData.CurrentChapter;
			UI.ChapterNameParent.SetActive(true);

			int _index = Resources.StageResource.CurrentChapterIndex;
			// Only the upper end is clamped. For example, index 5 with 5 chapters becomes 4, so
			// the background lookup stays in range.
			if (_index >= Resources.StageResource.Chapters.Count)
			{
				_index = Resources.StageResource.Chapters.Count - 1;
			}

			ChapterBackground.sprite = Resources.StageResource.Chapters[_index].ChapterEnvirontment.ChapterBackground;
			// The location marker is made fully transparent on every rebuild.
			PlayerCurrentLocation.alpha = 0f;

			// The slots of the chapter shown before are hidden, as OpenPanel does.
			for (int i = 0; i < Stages.Count; i++)
			{
				Stages[i].gameObject.SetActive(false);
			}
			// A null stage list leaves every slot hidden. Otherwise slot i shows stage entry i, so
			// Stages must hold at least as many slots as the chapter has entries.
			if (item != null)
			{
				for (int i = 0; i < item.Count; i++)
				{
					Stages[i].gameObject.SetActive(true);
					Stages[i].Initialize(item[i]);
				}
			}

			bool _hasPrev = Resources.StageResource.PreviousChapter != string.Empty;
			bool _hasNext = Resources.StageResource.NextChapter != string.Empty;
			if ((_hasNext && !Data.SaveData.Stages.Exists(s => s.StageID.Contains(Resources.StageResource.CurrentChapterLastStage))))
			{
				_hasNext = false;
			}
			if (_hasPrev)
			{
				if (PrevButtonImage != null)
				{
					PrevButtonImage.material = Resources.MaterialNormalUI;
					PrevButtonImage.enabled = true;
				}
			}
			else
			{
				if (PrevButtonImage != null)
				{
					PrevButtonImage.material = Resources.MaterialGreyscaleUI;
					PrevButtonImage.enabled = false;
				}
			}
			if (_hasNext)
			{
				if (NextButtonImage != null)
				{
					NextButtonImage.material = Resources.MaterialNormalUI;
					NextButtonImage.enabled = true;
				}
			}
			else
			{
				if (NextButtonImage != null)
				{
					NextButtonImage.material = Resources.MaterialGreyscaleUI;
					NextButtonImage.enabled = false;
				}
			}
		}

		/// <summary>
		/// Same as InitializeStageButton, except no slot is hidden first and the arrows are only
		/// recoloured, never enabled or disabled. The optional callback runs last.
		/// </summary>
		public void InitializeStages(Action OnComplete = null)
		{
			var item = Resources.StageResource.GetStagesData(Data.SaveData.CurrentChapter);

			UI.ChapterName.text = Data.SaveData.CurrentChapter;
			UI.ChapterNameParent.SetActive(true);

			int _index = Resources.StageResource.CurrentChapterIndex;
			if (_index >= Resources.StageResource.Chapters.Count)
			{
				_index = Resources.StageResource.Chapters.Count - 1;
			}

			ChapterBackground.sprite = Resources.StageResource.Chapters[_index].ChapterEnvirontment.ChapterBackground;
			PlayerCurrentLocation.alpha = 0f;

			// Slots past item.Count keep whatever state they had, which is why OpenPanel hides all
			// slots before calling this.
			if (item != null)
			{
				for (int i = 0; i < item.Count; i++)
				{
					Stages[i].gameObject.SetActive(true);
					Stages[i].Initialize(item[i]);
				}
			}

			bool _hasPrev = Resources.StageResource.PreviousChapter != string.Empty;
			bool _hasNext = Resources.StageResource.NextChapter != string.Empty;
			if ((_hasNext && !Data.SaveData.Stages.Exists(s => s.StageID.Contains(Resources.StageResource.CurrentChapterLastStage))))
			{

				_hasNext = false;
			}

			// Only the material changes here, so each arrow image keeps the enabled state set by
			// whatever ran before.
			if (_hasPrev)
			{
				if (PrevButtonImage != null)
				{
					PrevButtonImage.material = Resources.MaterialNormalUI;
				}
			}
			else
			{
				if (PrevButtonImage != null)
				{
					PrevButtonImage.material = Resources.MaterialGreyscaleUI;
				}
			}
			if (_hasNext)
			{
				if (NextButtonImage != null)
				{
					NextButtonImage.material = Resources.MaterialNormalUI;
				}
			}
			else
			{
				if (NextButtonImage != null)
				{
					NextButtonImage.material = Resources.MaterialGreyscaleUI;
				}
			}

			// Runs after the slots and arrows are set, so the callback sees the finished screen.
			if (OnComplete != null) { OnComplete(); }
		}

		/// <summary>
		/// Keeps the started coroutine in ChangeChapterFunction. OnScreenWhite runs about a second
		/// later, after the save's chapter has changed.
		/// </summary>
		public void ChangeChapter(bool _next, Action OnScreenWhite)
		{
			ChangingChapter = true;
			ChangeChapterFunction = changeChapter(_next, OnScreenWhite);
			StartCoroutine(ChangeChapterFunction);
		}

		private IEnumerator changeChapter(bool _next, Action OnScreenWhite)
		{
			if (_next)
			{
				// Going forward widens the right camera boundary to 50 and puts the first camera
				// target 35 units right of the initial camera X position. Going back mirrors this
				// on the left, with -50 and -35.
				ChapterBoundary.m_Boundary.RightBoundary = 50f;
				UICamera.ProCamera2D.CameraTargets[0].TargetTransform.transform.position = new Vector3(ChapterBoundary.InitialCameraXPosition.position.x + 35f, ChapterBoundary.InitialCameraXPosition.position.y, ChapterBoundary.InitialCameraXPosition.position.z);
			}
			else
			{
				ChapterBoundary.m_Boundary.LeftBoundary = -50f;
				UICamera.ProCamera2D.CameraTargets[0].TargetTransform.transform.position = new Vector3(ChapterBoundary.InitialCameraXPosition.position.x - 35f, ChapterBoundary.InitialCameraXPosition.position.y, ChapterBoundary.InitialCameraXPosition.position.z);
			}
			// The chapter changes only after the one-second pan. This coroutine does not rebuild
			// the slots itself.
			yield return ASecondWait;
			if (_next)
			{
				Data.SaveData.CurrentChapter = Resources.StageResource.NextChapter;
			}
			else
			{
				Data.SaveData.CurrentChapter = Resources.StageResource.PreviousChapter;
			}
			if (OnScreenWhite != null) { OnScreenWhite(); }
		}
	}
}
