/*
 * Fills a window from a NotificationData record and hides it when it is closed, when a button is
 * clicked or when its lifetime runs out. SetupData passes the record's parts to the title label
 * and to the Labels, Images and Buttons dictionaries, which are matched by string key. It also
 * stores a lifetime that OnEnable reads, so the data must be set before the window is enabled for
 * the timer to start. Every hide goes through UIWindowGroup.HideWindow, which plays the exit
 * animation before it turns the canvas off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AdvancedInspector;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.UI
{
    public class NotificationWindow : UIWindowBehaviour, INotificationWindow
    {
        [Group("Notification")]
        [SerializeField] private Text labelTitle = null;
        [Group("Notification")]
        [SerializeField] private Button closeButton = null;
        [Group("Notification"), SerializeField] private string id;
        
        public StringTextDictionary      Labels  = new StringTextDictionary();
        public StringImagesDictionary    Images  = new StringImagesDictionary();
        public StringButtonDictionary    Buttons = new StringButtonDictionary();

        /// <summary>
        /// The default of -1 means the window does not hide itself; only a value above zero starts
        /// the timer in OnEnable.
        /// </summary>
        [ReadOnly, Inspect, Group("Notification")]
        private float lifeTime = -1f;

        private Dictionary<NotificationButton, Button> buttonsDict = new Dictionary<NotificationButton, Button>();
        
        public string Id
        {
            get
            {
                // When no id was set in the inspector, the object name and instance ID are joined,
                // e.g. "Popup" and 1234 give "Popup1234". The result is stored in id, so later
                // reads return the same value.
                if (string.IsNullOrEmpty(this.id))
                {
                    this.id = this.gameObject.name + this.gameObject.GetInstanceID();
                }

                return this.id;
            }
        }
        
        public void SetupData(NotificationData nData)
        {
            this.SetupLifetime(nData.LifeTime);
            this.SetupTitle(nData.Title);
            this.SetupMessages(nData.Messages);
            this.SetupSprites(nData.NotificationSprites);
            this.SetupButtons(nData.NotificationButtons);
        }
        
        public void SetupLifetime(float time)
        {
            this.lifeTime = time;
        }

        public void SetupTitle(string titleText)
        {
            if (this.labelTitle != null)
            {
                this.labelTitle.text = titleText;
            }
        }

        public void SetupMessages(StringStringDictionary messages)
        {
            if(messages == null || messages.Values.Count < 1) return;
            
            // Each message key is looked up in Labels, so the Labels entries set in the inspector
            // must cover every key the data uses.
            foreach (var key in messages.Keys)
            {
                this.Labels[key].text = messages[key];
            }
        }

        public void SetupSprites(StringNotificationSpriteDictionary notificationSprites)
        {
            if(notificationSprites == null || notificationSprites.Values.Count < 1) return;
            
            foreach (var key in notificationSprites.Keys)
            {
                var sprite = notificationSprites[key];
                var image = this.Images[key];
                
                // A null entry leaves that image's sprite and colour as they were.
                if (sprite != null)
                {
                    image.sprite = sprite.Sprite;
                    image.color = sprite.Color;
                }
            }
        }

        public void SetupButtons(List<NotificationButton> notificationButtons)
        {
            if(notificationButtons == null || notificationButtons.Count < 1) return;
            
            for (int i = 0; i < notificationButtons.Count; i++)
            {
                var nButton = notificationButtons[i];
                
                var button = Buttons[nButton.Id];

                // Without OverrideButtonActions the new listeners are added to the existing ones,
                // so calling SetupButtons twice runs the same action twice per click.
                if (nButton.OverrideButtonActions && button != null)
                {
                    button.onClick.RemoveAllListeners();
                }
                
                Text textButton = null;
                if (button != null)
                {
                    textButton = button.GetComponentInChildren<Text>();
                }
                
                // A null Text in the data keeps the button's current caption.
                if (textButton != null && nButton.Text != null)
                {
                    textButton.text = nButton.Text;
                }

                if (button != null)
                {
                    // nButton is declared inside the loop, so each lambda captures its own button
                    // data rather than the last one.
                    button.onClick.AddListener(() => { nButton.OnClick.Invoke(); });

                    // This listener is added after the action's listener, so the data's action
                    // runs before the window starts hiding.
                    if (nButton.HideOnClick)
                    {
                        button.onClick.AddListener(() => { UIWindowGroup.HideWindow(this, null); });
                    }
                }
            }
        }

        protected virtual void OnEnable()
        {
            // Clears any lifetime timer left from an earlier enable, so a reopened window counts
            // its lifetime from zero.
            this.StopAllCoroutines();
            
            if (this.closeButton != null)
            {
                // The listener is added here and removed in OnDisable, so repeated show and hide
                // cycles do not stack close handlers.
                this.closeButton.onClick.AddListener(HideWindow);
            }

            if (this.lifeTime > 0f)
            {
                this.StartCoroutine(LifetimeHide(lifeTime));
            }
        }

        protected virtual void OnDisable()
        {
            if (this.closeButton != null)
            {
                this.closeButton.onClick.RemoveListener(HideWindow);
            }
            
            this.StopAllCoroutines();
        }

        private void HideWindow()
        {
            UIWindowGroup.HideWindow(this, null);
        }

        /// <summary>
        /// Only started with a positive time; after waiting, it hides through the same path as the
        /// close button.
        /// </summary>
        private IEnumerator LifetimeHide(float waitTime = -1f)
        {
            yield return new WaitForSeconds(waitTime);
            
            UIWindowGroup.HideWindow(this, null);
        }
    }
}
