/*
 * Puts the string for the active language into the Text on the same object, using ENG for any
 * language not listed. It runs on every enable and again at Start, and ChangeLang lets other code
 * refresh it after the language changes. If there is no Text component, nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex 
{
    public class ChangeLanguage : BaseClass
    {
        Text m_TheText;
        /// <summary>
        /// Multi-line strings edited in the inspector, one for each language.
        /// </summary>
        [TextArea(1, 10)]  public string IND;
        [TextArea(1, 10)]  public string ENG;
        [TextArea(1, 10)]  public string THAI;
        [TextArea(1, 10)]  public string CHINA;
        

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
            m_TheText = this.GetComponent<Text>();
            if (m_TheText != null)
            {
                if(Language.ActiveLanguage == Languages.English)
                    m_TheText.text = ENG;
                else if (Language.ActiveLanguage == Languages.Indonesian)
                    m_TheText.text = IND;
                else if (Language.ActiveLanguage == Languages.Thailand)
                    m_TheText.text = THAI;
                else if (Language.ActiveLanguage == Languages.China)
                    m_TheText.text = CHINA;
                else
                    m_TheText.text = ENG;
            }
        }
 
        public void ChangeLang()
        {
            setLang();
        }
    }
}
