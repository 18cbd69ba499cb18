/*
 * Swaps in the sprite for the active language on this object's Image and SpriteRenderer, whichever
 * are present, so the same script works for UI images and scene sprites. Both components are
 * looked up again on every call, and a missing one is skipped. Languages not listed fall back to
 * ENG. It runs on enable and at Start, and ChangeLang refreshes it on demand.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex 
{
    public class ChangeLanguageImage : BaseClass
    {
        Image m_TheImage;
        SpriteRenderer m_SpriteRenderer;

        public Sprite ENG;
        public Sprite IND;
        public Sprite THAI;
        public Sprite CHINA;

        void OnEnable()
        {
            setLang();
        }
 
        void Start()
        {
            setLang();
        }
        
        public void setLang()
        {
            m_TheImage = this.GetComponent<Image>();
            if (m_TheImage != null)
            {
                if(Language.ActiveLanguage == Languages.English)
                    m_TheImage.sprite = ENG;
                else if (Language.ActiveLanguage == Languages.Indonesian)
                    m_TheImage.sprite = IND;
                else if (Language.ActiveLanguage == Languages.Thailand)
                    m_TheImage.sprite = THAI;
                else if (Language.ActiveLanguage == Languages.China)
                    m_TheImage.sprite = CHINA;
                else
                    m_TheImage.sprite = ENG;
            }

            m_SpriteRenderer = this.GetComponent<SpriteRenderer>();
            // Handled separately from the Image, so an object that carries both components gets
            // the same sprite on each.
            if (m_SpriteRenderer != null)
            {
                if(Language.ActiveLanguage == Languages.English)
                    m_SpriteRenderer.sprite = ENG;
                else if (Language.ActiveLanguage == Languages.Indonesian)
                    m_SpriteRenderer.sprite = IND;
                else if (Language.ActiveLanguage == Languages.Thailand)
                    m_SpriteRenderer.sprite = THAI;
                else if (Language.ActiveLanguage == Languages.China)
                    m_SpriteRenderer.sprite = CHINA;
                else
                    m_SpriteRenderer.sprite = ENG;
            }
        }
 
        public void ChangeLang()
        {
            setLang();
        }
    }
}
