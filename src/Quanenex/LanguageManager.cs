/*
 * Turns a saved numeric language id into the active language and returns localized strings by id
 * from a list of entries that each hold one text column per language. DoStart applies the saved id
 * quietly, without refreshing components or saving. It opens the language pop-up while the saved
 * id is 0. A change made from the options also tells the active ChangeLanguage,
 * ChangeLanguageImage and ChangeLanguageObject components to refresh, and it stores the new id.
 * Every GetLocalizedText overload reads ActiveLanguage at call time, so text fetched before a
 * change keeps the old language until it is fetched again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Quanenex
{
    public class LanguageManager : BaseClass
    {
        /// <summary>
        /// Selects which column every GetLocalizedText overload reads; within this class it is set
        /// only by ChangeLanguage.
        /// </summary>
        public Languages ActiveLanguage;
        /// <summary>
        /// Searched by id on every lookup; with duplicate ids the first three overloads use the
        /// first match, and the four-argument overload uses the last.
        /// </summary>
        public List<LanguageItem> LanguageItems;

        public void DoStart()
        {
            // Passing false sets the language without touching scene components or rewriting the
            // save on every start.
            ChangeLanguage(Data.SaveData.languageId, false);

            // Id 0 means no language has been chosen yet: English is active through the fallback
            // branch, and the pop-up lets the player pick.
            if (Data.SaveData.languageId == 0)
            {
                UI.LanguagePopUp.SetActive(true);
            }
        }

        /// <summary>
        /// Ids 1 to 4 map to English, Indonesian, Thailand and China; any other id, including 0 or
        /// 7, falls back to English.
        /// </summary>
        public void ChangeLanguage(int langID, bool fromOption = true)
        {
            if (langID == 1)
            {
                ActiveLanguage = Languages.English;
            }
            else if (langID == 2)
            {
                ActiveLanguage = Languages.Indonesian;
            }
            else if (langID == 3)
            {
                ActiveLanguage = Languages.Thailand;
            }
            else if (langID == 4)
            {
                ActiveLanguage = Languages.China;
            }
            else
            {
                ActiveLanguage = Languages.English;
            }

            // Only option-driven changes refresh visible components and persist the id.
            if (fromOption == true)
            {
                // FindObjectsOfType returns only active objects, so components on inactive objects
                // are not refreshed by this pass.
                var l_change_language = FindObjectsOfType<ChangeLanguage>();
                var l_change_language_image = FindObjectsOfType<ChangeLanguageImage>();
                var l_change_language_object = FindObjectsOfType<ChangeLanguageObject>();

                for (int i = 0; i < l_change_language.Length; i++)
                {
                    l_change_language[i].ChangeLang();
                }

                for (int i = 0; i < l_change_language_image.Length; i++)
                {
                    l_change_language_image[i].ChangeLang();
                }

                for (int i = 0; i < l_change_language_object.Length; i++)
                {
                    l_change_language_object[i].ChangeLang();
                }

                // An id of 0 is never written, so a call with 0 switches to English for this
                // session but leaves the stored id unchanged.
                if (langID != 0)
                {
                    Data.SaveData.languageId = langID;
                    Data.SaveGameData(true);
                }
            }
        }

        /// <summary>
        /// Returns the active language's column for the id, or an empty string when no entry
        /// matches; an unrecognized ActiveLanguage reads the English column.
        /// </summary>
        public string GetLocalizedText(string _id)
        {
            string l_result = string.Empty;
            LanguageItem l_item = LanguageItems.Find(l => l.id == _id);
            if (l_item == null)
            {
                return l_result;
            }

            if (ActiveLanguage == Languages.English)
            {
                l_result = l_item.ENG;
            }
            else if (ActiveLanguage == Languages.Indonesian)
            {
                l_result = l_item.IND;
            }
            else if (ActiveLanguage == Languages.Thailand)
            {
                l_result = l_item.THAI;
            }
            else if (ActiveLanguage == Languages.China)
            {
                l_result = l_item.CHINA;
            }
            else
            {
                l_result = l_item.ENG;
            }

            return l_result;
        }

        /// <summary>
        /// The active column is a format string with {0}.
        /// </summary>
        public string GetLocalizedText(string _id, string _param)
        {
            // A missing id returns an empty string without formatting; otherwise, for example,
            // "Wave {0}" with "3" yields "Wave 3", and a column containing {1} makes String.Format
            // throw FormatException.
            string l_result = string.Empty;
            LanguageItem l_item = LanguageItems.Find(l => l.id == _id);
            if (l_item == null)
            {
                return l_result;
            }

            if (ActiveLanguage == Languages.English)
            {
                l_result = string.Format(l_item.ENG, _param);
            }
            else if (ActiveLanguage == Languages.Indonesian)
            {
                l_result = string.Format(l_item.IND, _param);
            }
            else if (ActiveLanguage == Languages.Thailand)
            {
                l_result = string.Format(l_item.THAI, _param);
            }
            else if (ActiveLanguage == Languages.China)
            {
                l_result = string.Format(l_item.CHINA, _param);
            }
            else
            {
                l_result = string.Format(l_item.ENG, _param);
            }

            return l_result;
        }

        /// <summary>
        /// Same lookup with two arguments: for example "{0}/{1}" with "2" and "5" gives "2/5"; an
        /// index of {2} or higher in the column throws FormatException.
        /// </summary>
        public string GetLocalizedText(string _id, string _param1, string _param2)
        {
            string l_result = string.Empty;
            LanguageItem l_item = LanguageItems.Find(l => l.id == _id);
            if (l_item == null)
            {
                return l_result;
            }

            if (ActiveLanguage == Languages.English)
            {
                l_result = String.Format(l_item.ENG, _param1, _param2);
            }
            else if (ActiveLanguage == Languages.Indonesian)
            {
                l_result = String.Format(l_item.IND, _param1, _param2);
            }
            else if (ActiveLanguage == Languages.Thailand)
            {
                l_result = String.Format(l_item.THAI, _param1, _param2);
            }
            else if (ActiveLanguage == Languages.China)
            {
                l_result = String.Format(l_item.CHINA, _param1, _param2);
            }
            else
            {
                l_result = String.Format(l_item.ENG, _param1, _param2);
            }

            return l_result;
        }

        /// <summary>
        /// Unlike the other overloads, this scans the whole list without stopping, so with repeated
        /// ids the last match wins, and every matching entry is formatted along the way; no match
        /// returns an empty string.
        /// </summary>
        public string GetLocalizedText(string _id, string _param1, string _param2, string _param3)
        {
            string l_result = string.Empty;
            for (int i = 0; i < LanguageItems.Count; i++)
            {
                if (LanguageItems[i].id == _id)
                {
                    if (ActiveLanguage == Languages.English)
                    {
                        l_result = String.Format(LanguageItems[i].ENG, _param1, _param2, _param3);
                    }
                    else if (ActiveLanguage == Languages.Indonesian)
                    {
                        l_result = String.Format(LanguageItems[i].IND, _param1, _param2, _param3);
                    }
                    else if (ActiveLanguage == Languages.Thailand)
                    {
                        l_result = String.Format(LanguageItems[i].THAI, _param1, _param2, _param3);
                    }
                    else if (ActiveLanguage == Languages.China)
                    {
                        l_result = String.Format(LanguageItems[i].CHINA, _param1, _param2, _param3);
                    }
                    else
                    {
                        l_result = String.Format(LanguageItems[i].ENG, _param1, _param2, _param3);
                    }
                }
            }
            return l_result;
        }
    }
}
