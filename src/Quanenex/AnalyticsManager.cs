/*
 * Sends Unity Analytics custom events, each built from a fresh one-entry parameter dictionary
 * passed to Analytics.CustomEvent. Several methods use the caller's group or type string as the
 * parameter key and the name as its value, so each distinct group becomes its own parameter.
 * Level-ups go out under one event name with three bucketed keys. Queued events are flushed when
 * the component is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace Quanenex
{
    public class AnalyticsManager : BaseClass
    {
        public void LogCompleteStage(string _chapterName, string _stageName)
        {
            string _Event = "completeStage";
            Dictionary<string, object> eventParams = new Dictionary<string, object>();
            eventParams.Add("chapterID", _chapterName);
            eventParams.Add("stageID", _stageName);
            Analytics.CustomEvent(_Event, eventParams);
        }

        public void LogCompleteStageNew(string _chapterName, string _stageNumber)
        {
            string _Event = "completeChapter";
            Dictionary<string, object> eventParams = new Dictionary<string, object>();
            // The chapter name itself is the key, so ("Chapter1", "5") sends completeChapter with
            // {"Chapter1": "5"}.
            eventParams.Add(_chapterName, _stageNumber);
            Analytics.CustomEvent(_Event, eventParams);
        }

        public void LogPlayerLevelUp(int _level)
        {
            string _Event;
            Dictionary<string, object> eventParams;

            // The conditions cover every int, so exactly one event is sent: any value up to 10
            // (including zero or negatives) uses levelMax10, 11 to 20 uses levelMax20, and 21 and
            // up uses levelMax30; level 15 sends {"levelMax20": 15}.
            if(_level < 11)
            {
                _Event = "playerLevelUpNew";
                eventParams = new Dictionary<string, object>();
                eventParams.Add("levelMax10", _level);
                Analytics.CustomEvent(_Event, eventParams);
            }
            else if(_level > 10 && _level < 21)
            {
                _Event = "playerLevelUpNew";
                eventParams = new Dictionary<string, object>();
                eventParams.Add("levelMax20", _level);
                Analytics.CustomEvent(_Event, eventParams);

            }
            else if(_level > 20)
            {
                _Event = "playerLevelUpNew";
                eventParams = new Dictionary<string, object>();
                eventParams.Add("levelMax30", _level);
                Analytics.CustomEvent(_Event, eventParams);
            }
        }

        public void LogUpgradeCharacter(string _charID, int _level)
        {
        }

        public void LogButtonHit(string _buttonType, string _buttonName)
        {
            string _Event = "buttonHit";
            Dictionary<string, object> eventParams = new Dictionary<string, object>();
            // Each dictionary holds a single entry, so a duplicate key cannot arise here even when
            // type and name match.
            eventParams.Add(_buttonType, _buttonName);
            Analytics.CustomEvent(_Event, eventParams);
        }
        
        public void LogCustomDalang(string _itemGrup,string _itemName)
        {
            string _Event = "customDalang";
            Dictionary<string, object> eventParams = new Dictionary<string, object>();
            eventParams.Add(_itemGrup, _itemName);
            Analytics.CustomEvent(_Event, eventParams);
        }

        public void LogShop(string _shopItemGrup, string _shopItemName)
        {
            string _Event = "Shop";
            Dictionary<string, object> eventParams = new Dictionary<string, object>();
            eventParams.Add(_shopItemGrup, _shopItemName);
            Analytics.CustomEvent(_Event, eventParams);
        }

        void OnDestroy()
        {
            // Asks Unity Analytics to send queued events when this component is destroyed.
            Analytics.FlushEvents();
        }

    }
}
