/*
 * Sets up one stage button on a chapter map from its stage data and the save progress, and moves
 * the shared player-location marker to it when the stage is current or chosen. Initialize picks
 * the icon material and click handler. A finishing-chapter item is shown only when its previous
 * stage is saved and its own stage is not, and then opens the chapter reward. Any other stage
 * opens the fight if it has no previous stage or that stage is saved, and is greyed and
 * unclickable if not. OpenFight records the stage as current, animates the marker, then opens the
 * fight panel and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


using DG.Tweening;

namespace Quanenex
{
    public class StageUIItem : BaseClass
    {
        #region Field
        public bool FinishingChapter;
        public bool UnlimitedStage;
        public Image StageIcon;
        public RectTransform StageRect;
        public Button StageButton;
        public StageResourceData StageResource;
        Vector3 _PlayerPopLocation;
        #endregion
        #region Function
        public void Initialize(StageResourceData _data)
        {
            // The marker's target sits one world unit above this item, and ShowPlayerLocation and
            // OpenFight tween the marker up to it from the item's own position.
            _PlayerPopLocation = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            StageResource = _data;
            if(_data != null)
            {
                if (Data.SaveData.CurrentStage == _data.ID)
                {
                    UI.Chapter.PlayerCurrentLocation.alpha = 0;
                    UI.Chapter.PlayerCurrentLocation.transform.position = transform.position;
                    // Hides the marker and parks it here now, so it fades and slides in 0.2 s
                    // later. Invoke finds the method by its name string, so renaming
                    // ShowPlayerLocation breaks this call.
                    Invoke("ShowPlayerLocation", 0.2f);
                }
                
                if (FinishingChapter)
                {
                    if (Data.SaveData.HasStage(_data.ID))
                    {
                        gameObject.SetActive(false);
                    }
                    else if (Data.SaveData.HasStage(_data.PreviousStageID))
                    {
                        gameObject.SetActive(true);
                        StageIcon.material = Resources.MaterialNormalUI;
                        // Clearing listeners first keeps repeated Initialize calls from stacking
                        // handlers on the same button.
                        StageButton.onClick.RemoveAllListeners();
                        StageButton.onClick.AddListener(OpenChapterReward);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }
                else if(_data.PreviousStageID == string.Empty)
                {
                    StageIcon.material = Resources.MaterialNormalUI;
                    StageButton.onClick.RemoveAllListeners();
                    StageButton.onClick.AddListener(OpenFight);
                }
                else if (Data.SaveData.HasStage(_data.PreviousStageID))
                {
                    StageIcon.material = Resources.MaterialNormalUI;
                    StageButton.onClick.RemoveAllListeners();
                    StageButton.onClick.AddListener(OpenFight);
                }
                else
                {
                    // A locked stage gets a greyscale icon and no listeners, so clicking it does
                    // nothing.
                    StageIcon.material = Resources.MaterialGreyscaleUI;
                    StageButton.onClick.RemoveAllListeners();
                }
            }
        }
        void ShowPlayerLocation()
        {
            // The current stage is checked again because it may have changed during the 0.2 s
            // delay.
            if (Data.SaveData.CurrentStage == StageResource.ID)
            {
                UI.Chapter.PlayerCurrentLocation.alpha = 0;
                UI.Chapter.PlayerCurrentLocation.transform.position = transform.position;
                UI.Chapter.PlayerCurrentLocation.DOFade(1, 0.5f);
				UI.Chapter.PlayerCurrentLocation.transform.DOMove(_PlayerPopLocation, 0.5f).SetEase(Ease.OutBack);
            }
        }
        void OpenChapterReward()
        {
            UI.ChapterReward.UnlockLastStage(StageResource);
        }

        /// <summary>
        /// this function is called when player press the select stage in UI.Chapter panel
        /// </summary>
        public void OpenFight()
        {
            // Only a newly chosen stage animates the marker and saves. Choosing the current stage
            // again opens the fight panel at once without saving.
            if(Data.SaveData.CurrentStage != StageResource.ID)
            {
                Data.SaveData.CurrentStage = StageResource.ID;
                UI.Chapter.PlayerCurrentLocation.DOFade(0, 0.5f).OnComplete(() => {
                    UI.Chapter.PlayerCurrentLocation.alpha = 0;
                    UI.Chapter.PlayerCurrentLocation.transform.position = transform.position;
                    UI.Chapter.PlayerCurrentLocation.DOFade(1, 0.5f);
					UI.Chapter.PlayerCurrentLocation.transform.DOMove(_PlayerPopLocation, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
                        // This runs after the 0.5 s fade-out and then the 0.5 s slide, about one
                        // second after the click.
                        UI.FightUI.UnlimitedStage = UnlimitedStage;
                        UI.FightUI.OpenPanel(StageResource);
                        Data.SaveGameData();
                    }); //Execute when the chapter mark slide has ended.
                }); //Execute when we doing the panel fade out.
            }
            else
            {
                UI.FightUI.UnlimitedStage = UnlimitedStage;
                UI.FightUI.OpenPanel(StageResource);
            }
            // Set immediately in both branches, so in the animated branch it is assigned before
            // the fight panel opens.
            Resources.currentStageData = StageResource;
        }
        #endregion
    }
}
