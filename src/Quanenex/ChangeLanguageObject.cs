/*
 * Shows the child object for the active language and hides the others; languages not listed show
 * ENG. It runs on enable and at Start, and ChangeLang refreshes it on demand.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex 
{
    public class ChangeLanguageObject : BaseClass
    {
        public GameObject ENG;
        public GameObject IND;
        public GameObject THAI;
        public GameObject CHINA;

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
            ENG.SetActive(false);
            IND.SetActive(false);
            
            // THAI and CHINA may be left unassigned and are skipped when hiding. ENG and IND are
            // always used, so they must be set.
            if(THAI != null)
                THAI.SetActive(false);

            if(CHINA != null)
                CHINA.SetActive(false);
            
            if(Language.ActiveLanguage == Languages.English)
                ENG.SetActive(true);
            else if(Language.ActiveLanguage == Languages.Indonesian)
                IND.SetActive(true);
            else if(Language.ActiveLanguage == Languages.Thailand)
                THAI.SetActive(true);
            else if(Language.ActiveLanguage == Languages.China)
                CHINA.SetActive(true);
            else
                ENG.SetActive(true);
        }
        
        public void ChangeLang()
        {
            setLang();
        }
    }
}
