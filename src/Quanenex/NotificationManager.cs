/*
 * Queues in-game notification messages and shows them one at a time on a pool of UI slots. Each
 * slot fades in, slides from a hidden to a visible position, then fades out. DoAwake must run
 * before ShowNotification or DoUpdate because it creates the queue and records the spacing delay.
 * While messages wait, DoUpdate counts the delay down each frame; at zero it shows the oldest
 * message and restarts the countdown. The class also starts OneSignal push and sets chapter and
 * user-tier tags, reading existing tags first so a lower tier does not replace a higher one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace Quanenex
{
    /// <summary>
    /// A queued message, plus the seconds it stays visible before fading out.
    /// </summary>
    [Serializable]
    public class NotificationItem
    {
        public string Notifikasi;
        public float Delay;

        public NotificationItem(string _notifikasi, float _delay)
        {
            Notifikasi = _notifikasi;
            Delay = _delay;
        }
    }

    public class NotificationManager : BaseClass
    {
        private const string ONE_SIGNAL_APP_ID = "YOUR_ONESIGNAL_APP_ID";
        private const string NOTIF_TAGS_CHAPTER = "Chapter";
        private const string NOTIF_TAGS_KASTA = "Kasta User";
        private const string NOTIF_TAGS_KASTA_FREE = "Free";
        private const string NOTIF_TAGS_KASTA_PREMIUM = "Premium";
        private const string NOTIF_TAGS_KASTA_EXECUTIVE = "Executive";

        [Header("UI")]
        public List<CanvasGroup> NotificationItems;
        /// <summary>
        /// Indexed in parallel with NotificationItems, so it needs at least as many entries.
        /// </summary>
        public List<Text> NotificationItemsText;

        [Header("Position")]
        public Transform VisiblePosition;
        public Transform HiddenPosition;
        /// <summary>
        /// Countdown in seconds between shown messages; it changes at runtime, while
        /// OriginalNotificationShowDelay keeps the starting value it is reset to.
        /// </summary>
        public float NotificationShowDelay;
        private float OriginalNotificationShowDelay;

        private List<NotificationItem> Notifications;

        public void DoAwake()
        {
            Notifications = new List<NotificationItem>();
            OriginalNotificationShowDelay = NotificationShowDelay;
        }

        public void DoStart()
        {
            // Starts OneSignal with the app id and registers the handler for opened notifications.
            OneSignal.StartInit(ONE_SIGNAL_APP_ID).HandleNotificationOpened(HandleNotificationOpened).EndInit();
        }

        // Called when a notification is opened.
        private static void HandleNotificationOpened(OSNotificationOpenedResult result)
        {
        }

        public void DoUpdate()
        {
            // The countdown runs only while messages wait; with a delay of 0.5 and messages A and
            // B queued, A shows after 0.5 s and B after 1.0 s.
            if (Notifications.Count != 0)
            {
                NotificationShowDelay -= Time.deltaTime;
                if (NotificationShowDelay <= 0)
                {
                    NotificationShowDelay = 1000;
                    showNotification(Notifications[0].Notifikasi, Notifications[0].Delay);
                    // Removing index 0 after showing keeps the queue first in, first out.
                    Notifications.RemoveAt(0);
                    NotificationShowDelay = OriginalNotificationShowDelay;
                }
            }
        }

        /// <summary>
        /// Only enqueues; display happens later in DoUpdate.
        /// </summary>
        public void ShowNotification(string _text, float _delay = 1f)
        {
            Notifications.Add(new NotificationItem(_text, _delay));
        }

        /// <summary>
        /// Uses the first inactive slot.
        /// </summary>
        private void showNotification(string _text, float _delay = 1f)
        {
            // If every slot is active, the loop finds none and the already dequeued message is not
            // shown.
            for (int i = 0; i < NotificationItems.Count; i++)
            {
                if (!NotificationItems[i].gameObject.activeInHierarchy)
                {
                    NotificationItems[i].transform.position = HiddenPosition.position;
                    NotificationItems[i].alpha = 0;
                    NotificationItemsText[i].text = _text;
                    NotificationItems[i].gameObject.SetActive(true);

                    // With _delay 1, the slot is fully visible at 0.15 s and fades out from 1.0 s
                    // to 1.15 s. The slide ends at 1.3 s, when the slot is hidden and freed for
                    // reuse.
                    NotificationItems[i].DOFade(1, 0.15f);
                    NotificationItems[i].DOFade(0, 0.15f).SetDelay(_delay);
                    NotificationItems[i].transform.DOMove(VisiblePosition.position, 0.3f + _delay).OnComplete(() =>
                    {
                        NotificationItems[i].alpha = 0;
                        NotificationItems[i].gameObject.SetActive(false);
                    });

                    break;
                }
            }
        }

        /// <summary>
        /// Sends the given chapter string as the chapter tag.
        /// </summary>
        public void SetChapterTags(string _chapter)
        {
            OneSignal.SendTag(NOTIF_TAGS_CHAPTER, _chapter);
        }

        /// <summary>
        /// Never downgrades: an Executive tag is left in place.
        /// </summary>
        public void SetPremiumUserTags()
        {
            // GetTags answers through a callback, so the tag is updated later; a write happens
            // only when a tier tag already exists and is not Executive.
            OneSignal.GetTags((Dictionary<string, object> tags) =>
            {
                foreach (KeyValuePair<string, object> tag in tags)
                {
                    if (tag.Key == NOTIF_TAGS_KASTA)
                    {
                        if ((string)tag.Value != NOTIF_TAGS_KASTA_EXECUTIVE)
                        {
                            OneSignal.SendTag(NOTIF_TAGS_KASTA, NOTIF_TAGS_KASTA_PREMIUM);
                        }
                    }
                }
            });
        }

        public void SetFreeUserTags()
        {
            OneSignal.GetTags((Dictionary<string, object> tags) =>
            {
                foreach (KeyValuePair<string, object> tag in tags)
                {
                    if (tag.Key == NOTIF_TAGS_KASTA)
                    {
                        // Free overwrites only when the current tier is neither Executive nor
                        // Premium; for example, a Premium tag is kept.
                        if ((string)tag.Value != NOTIF_TAGS_KASTA_EXECUTIVE && (string)tag.Value != NOTIF_TAGS_KASTA_PREMIUM)
                        {
                            OneSignal.SendTag(NOTIF_TAGS_KASTA, NOTIF_TAGS_KASTA_FREE);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Sent unconditionally, since Executive is the tier the other setters never overwrite.
        /// </summary>
        public void SetExecutiveUserTags()
        {
            OneSignal.SendTag(NOTIF_TAGS_KASTA, NOTIF_TAGS_KASTA_EXECUTIVE);
        }
    }
}
