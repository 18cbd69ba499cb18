/*
 * Shows a skill's detail while the skill icon is held down and closes it on release. The
 * description is picked for the active language, with Thai used for any language not listed. The
 * level text is passed only when the skill is not yet Available; an available skill sends an empty
 * string instead. SkillData must be set before the first press.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Quanenex 
{
    public class CardSkillUIItem : BaseClass, IPointerDownHandler, IPointerUpHandler
    {
        public Boolean Available;
        public string AvailableLevel;

        [HideInInspector] public CharacterSkillResource SkillData;
        
        public void OnPointerDown(PointerEventData eventData)
        {
            string _description = string.Empty;
            
            if(Language.ActiveLanguage == Languages.English)
                _description = SkillData.DescriptionENG;
            else if (Language.ActiveLanguage == Languages.Indonesian)
                _description = SkillData.Description;
            else if (Language.ActiveLanguage == Languages.Thailand)
                _description = SkillData.DescriptionTHAI;
            else if (Language.ActiveLanguage == Languages.China)
                _description = SkillData.DescriptionCHINA;
            else
                _description = SkillData.DescriptionTHAI;

            UI.CharacterDetailUI.ShowSkillDetail(
                SkillData.ID, 
                _description, 
                (Available ? string.Empty : AvailableLevel));
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            UI.CharacterDetailUI.CloseSkillDetail();
        }
    }
}
