using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using I2.Loc;
using RedBlueGames.Tools.TextTyper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GamePlayer
{
    /// <summary>
    /// The home's popups and settings windows: the announcement (MainMenu_Announcement: the banner with its picture, the
    /// loading images, Don't show, Close), the language picker (MainMenu_ChangeLanguage: a row per language, OK, Close),
    /// the credits (MainMenu_Credits: a row per credit, two closes) and coming soon (MainMenu_ComingSoon: the level or
    /// quest notice and banner, Follow, Close); the home menu's Language and Credits buttons open the two settings windows.
    /// Day complete (MainMenu_DayComplete) lists the day's rewards; the dialogue window (MainMenu_Dialog) types the lines
    /// of a conversation. The other popups the home queue and the services open
    /// (daily reward and deal, reward, win streak, win level, rate us, special offer, periodic challenge) show a title and
    /// Close; the blocker state has no window.
    /// Fixed texts show localization terms in the current language (I2's Localize).
    /// </summary>
    public static class HomeWindows
    {
        /// <summary>Builds the windows under parent and the menu's buttons (call inside Engine.Prefabs()); returns their states.</summary>
        public static UIState[] Build(Transform parent, Transform menu)
        {
            Localized(menu.Find("Play/Text"), "UI-new/home/play");
            Localized(menu.Find("Quests/Text"), "UI-new/home/quests");
            Localized(menu.Find("Edit/Text"), "UI-new/home/edit");
            ServiceWindows.NavigationButton(menu, "Language", EnumButtonBehavior.GoToState, EnumState.MainMenu_ChangeLanguage);
            Localized(menu.Find("Language/Text"), "UI-new/home/language");
            ServiceWindows.NavigationButton(menu, "Credits", EnumButtonBehavior.GoToState, EnumState.MainMenu_Credits);
            Localized(menu.Find("Credits/Text"), "UI-new/home/credits");

            UIWindowBehaviour announcement = UiPrefab.Window(parent, "Announcement", EnumWindowName.MainMenu_Announcement);
            var view = announcement.gameObject.AddComponent<AnnouncementView>();
            view.imageAnnouncementLoadingDark = SceneKit.Image(announcement.transform, "LoadingDark");
            view.imageAnnouncementLoading = SceneKit.Image(announcement.transform, "Loading");
            view.buttonBanner = SceneKit.Button(announcement.transform, "Banner");
            view.imageAnnouncement = SceneKit.Child(view.buttonBanner.transform, "Picture").AddComponent<RawImage>();
            view.buttonDontShow = LocalizedButton(announcement.transform, "DontShow", "UI-new/announcement/dont-show");
            view.buttonClose = SceneKit.Button(announcement.transform, "Close", "X");
            announcement.gameObject.AddComponent<AnnouncementViewController>();

            UIWindowBehaviour language = UiPrefab.Window(parent, "ChangeLanguage", EnumWindowName.MainMenu_ChangeLanguage);
            Localized(SceneKit.Text(language.transform, "Title", "").transform, "UI-new/home/language");
            var picker = language.gameObject.AddComponent<ChangeLanguageView>();
            picker.layoutElementContainer = SceneKit.Child(language.transform, "Languages").transform;
            picker.toggleLanguageGroup = picker.layoutElementContainer.gameObject.AddComponent<ToggleGroup>();
            picker.changeLanguageLayoutElementPrefab = DisclaimerScene.LanguageRow<ChangeLanguageLayoutElementView>();
            picker.changeLanguageLayoutElementPrefab.AddComponent<ChangeLanguageLayoutElementViewController>();
            picker.buttonOK = LocalizedButton(language.transform, "OK", "UI-new/button/ok");
            picker.buttonClose = SceneKit.Button(language.transform, "Close", "X");
            language.gameObject.AddComponent<ChangeLanguageViewController>();

            UIWindowBehaviour credits = UiPrefab.Window(parent, "Credits", EnumWindowName.MainMenu_Credits);
            Localized(SceneKit.Text(credits.transform, "Title", "").transform, "UI-new/home/credits");
            var creditList = credits.gameObject.AddComponent<CreditWindowView>();
            creditList.creditLayoutElementContainer = SceneKit.Child(credits.transform, "Rows").transform;
            creditList.creditLayoutElementPrefab = CreditRow();
            creditList.buttonCloseTopRight = SceneKit.Button(credits.transform, "CloseTopRight", "X");
            creditList.buttonClose = LocalizedButton(credits.transform, "Close", "UI-new/button/ok");
            credits.gameObject.AddComponent<CreditWindowViewController>();

            UIWindowBehaviour soon = UiPrefab.Window(parent, "ComingSoon", EnumWindowName.MainMenu_ComingSoon);
            Localized(SceneKit.Text(soon.transform, "Title", "").transform, "UI-new/coming-soon/title");
            var notice = soon.gameObject.AddComponent<ComingSoonView>();
            notice.textInfoLevel = Localized(SceneKit.Text(soon.transform, "InfoLevel", "").transform, "UI-new/coming-soon/level");
            notice.textInfoQuest = Localized(SceneKit.Text(soon.transform, "InfoQuest", "").transform, "UI-new/coming-soon/quest");
            notice.bannerLevel = SceneKit.Image(soon.transform, "BannerLevel", "UI/ComingSoon/Level").gameObject;
            notice.bannerQuest = SceneKit.Image(soon.transform, "BannerQuest", "UI/ComingSoon/Quest").gameObject;
            notice.buttonCheckFacebook = LocalizedButton(soon.transform, "Follow", "UI-new/coming-soon/follow");
            notice.buttonClose = SceneKit.Button(soon.transform, "Close", "X");
            soon.gameObject.AddComponent<ComingSoonViewController>();

            return new[]
            {
                UiPrefab.State(EnumState.MainMenu_Announcement, EnumWindowBehavior.None, EnumWindowName.MainMenu_Announcement),
                UiPrefab.State(EnumState.MainMenu_ChangeLanguage, EnumWindowBehavior.None, EnumWindowName.MainMenu_ChangeLanguage),
                UiPrefab.State(EnumState.MainMenu_Credits, EnumWindowBehavior.None, EnumWindowName.MainMenu_Credits),
                UiPrefab.State(EnumState.MainMenu_ComingSoon, EnumWindowBehavior.None, EnumWindowName.MainMenu_ComingSoon),
                UiPrefab.State(EnumState.Transition_BlockerModal, EnumWindowBehavior.None),
                DayComplete(parent),
                Dialog(parent),
                Notice(parent, EnumState.DailyReward, EnumWindowName.DailyReward, "UI-new/daily-reward/title"),
                Notice(parent, EnumState.DailyDeal, EnumWindowName.DailyDeal, "UI-new/daily-deal/title"),
                Notice(parent, EnumState.MainMenu_Reward, EnumWindowName.MainMenu_Reward, "UI-new/reward/title"),
                Notice(parent, EnumState.WinStreak_Info, EnumWindowName.WinStreak_Info, "UI-new/win-streak/title"),
                Notice(parent, EnumState.WinLevel_Info, EnumWindowName.WinLevel_Info, "UI-new/win-level/title"),
                Notice(parent, EnumState.MainMenu_RateUs, EnumWindowName.MainMenu_RateUs, "UI-new/rate-us/title"),
                Notice(parent, EnumState.IAP_SpecialOffer, EnumWindowName.IAP_SpecialOffer, "UI-new/special-offer/title"),
                Notice(parent, EnumState.PeriodicChallengeMenu, EnumWindowName.PeriodicChallengeMenu, "UI-new/periodic-challenge/title"),
            };
        }

        /// <summary>
        /// The day complete window (MainMenu_DayComplete, over the home alone): its title, a cell per reward of the day
        /// (its picture and amount) and the tap to continue; returns its state.
        /// </summary>
        static UIState DayComplete(Transform parent)
        {
            UIWindowBehaviour window = UiPrefab.Window(parent, "DayComplete", EnumWindowName.MainMenu_DayComplete);
            Localized(SceneKit.Text(window.transform, "Title", "").transform, "UI-new/day-complete/title");
            var view = window.gameObject.AddComponent<DayCompleteView>();
            view.rewardViewContainer = SceneKit.Child(window.transform, "Rewards").transform;
            GameObject cell = SceneKit.Child(null, "Reward");
            var reward = cell.AddComponent<DayCompleteRewardView>();
            reward.imageReward = SceneKit.Image(cell.transform, "Icon");
            reward.textAmount = SceneKit.Text(cell.transform, "Amount", "");
            cell.AddComponent<DayCompleteRewardViewController>();
            view.prefabDayCompleteReward = cell;
            view.buttonTapToContinue = LocalizedButton(window.transform, "TapToContinue", "UI-new/day-complete/tap");
            window.gameObject.AddComponent<DayCompleteViewController>();
            return UiPrefab.State(EnumState.MainMenu_DayComplete, EnumWindowBehavior.Replace, EnumWindowName.MainMenu_DayComplete);
        }

        /// <summary>
        /// The dialogue window (MainMenu_Dialog, over the home alone): the Line that its TextDialogueAnimatorIntro types
        /// (with the TextTyper on the same object) and the TapArea that completes the line or goes on; returns its state.
        /// </summary>
        static UIState Dialog(Transform parent)
        {
            UIWindowBehaviour window = UiPrefab.Window(parent, "Dialog", EnumWindowName.MainMenu_Dialog);
            Text line = SceneKit.Text(window.transform, "Line", "");
            line.gameObject.AddComponent<TextTyper>();
            var view = line.gameObject.AddComponent<TextDialogueAnimatorIntro>();
            view.textDialogue = line;
            view.buttonHitArea = SceneKit.Button(window.transform, "TapArea");
            view.eventOnFinishedDialogue = new UnityEvent();
            return UiPrefab.State(EnumState.MainMenu_Dialog, EnumWindowBehavior.Replace, EnumWindowName.MainMenu_Dialog);
        }

        /// <summary>The not-enough-dust panel of a window: its message and Play.</summary>
        public static void NotEnoughDust(Transform window)
        {
            GameObject panel = SceneKit.Child(window, "NotEnoughDust");
            Localized(SceneKit.Text(panel.transform, "Message", "").transform, "UI-new/dust/not-enough");
            panel.AddComponent<NotEnoughDustViewController>().buttonPlay = LocalizedButton(panel.transform, "Play", "UI-new/home/play");
        }

        /// <summary>A popup whose view the game doesn't hold: its title and a Close that pops its state; returns the state.</summary>
        static UIState Notice(Transform parent, EnumState state, EnumWindowName name, string term)
        {
            Localized(ServiceWindows.Notice(parent, name.ToString(), name, "").transform, term);
            return UiPrefab.State(state, EnumWindowBehavior.None, name);
        }

        /// <summary>
        /// Two notifications over the home, outside the UI states. "Notification", filled by its SimpleNotificationModel
        /// at Awake: the title, the Message and Hint texts, the Icon picture (the Badge has no sprite in the data, so it
        /// keeps its own), OK hides it; it hides itself after 5 s. "LeaveNotification", filled by TestCreateNotificationData
        /// at Start: the title, the Message text, Yes (logs YES and hides it), Quit (ends the game), a Later button the data
        /// names but the window lacks; it stays until Close.
        /// </summary>
        public static void Notifications()
        {
            var model = new GameObject("NotificationModel").AddComponent<SimpleNotificationModel>();
            NotificationWindow welcome = Notification("Notification", "Message", "Hint");
            welcome.Images.Add("Icon", SceneKit.Image(welcome.transform, "Icon"));
            welcome.Images.Add("Badge", SceneKit.Image(welcome.transform, "Badge", "UI/Notification/Badge"));
            var data = new NotificationData { Title = LocalizationManager.GetTranslation("UI-new/notification/welcome/title"), LifeTime = 5f };
            data.Messages.Add("Message", LocalizationManager.GetTranslation("UI-new/notification/welcome/message"));
            data.Messages.Add("Hint", LocalizationManager.GetTranslation("UI-new/notification/welcome/hint"));
            data.NotificationSprites.Add("Icon", new StringNotificationSpriteDictionary.NotificationSprite { Sprite = Resources.Load<Sprite>("UI/Notification/Garden") });
            data.NotificationSprites.Add("Badge", null);
            data.NotificationButtons.Add(new NotificationButton { Id = "OK", HideOnClick = true });
            welcome.Buttons.Add("OK", SceneKit.Button(welcome.transform, "OK", "OK"));
            SceneKit.Set(model, "notificationData", data);
            SceneKit.Set(model, "notificationWindow", welcome);

            NotificationWindow leave = Notification("LeaveNotification", "Message");
            var test = leave.gameObject.AddComponent<TestCreateNotificationData>();
            var leaveData = new NotificationData { Title = LocalizationManager.GetTranslation("UI-new/notification/leave/title") };
            leaveData.Messages.Add("Message", LocalizationManager.GetTranslation("UI-new/notification/leave/message"));
            var yes = new NotificationButton { Id = "Yes", Text = LocalizationManager.GetTranslation("UI-new/modal/button/yes"), HideOnClick = true };
            yes.OnClick.AddPersistentListener(test.SayYes);
            var quit = new NotificationButton { Id = "Quit", Text = LocalizationManager.GetTranslation("UI-new/modal/title/quit") };
            quit.OnClick.AddPersistentListener(test.QuitGame);
            leaveData.NotificationButtons.AddRange(new[] { yes, quit, new NotificationButton { Id = "Later" } });
            leave.Buttons.Add("Yes", SceneKit.Button(leave.transform, "Yes", ""));
            leave.Buttons.Add("Quit", SceneKit.Button(leave.transform, "Quit", ""));
            leave.Buttons.Add("Later", null);
            SceneKit.Set(test, "window", leave);
            SceneKit.Set(test, "notificationData", leaveData);
        }

        /// <summary>A notification window on its own canvas: Title, Close and a text per label key.</summary>
        static NotificationWindow Notification(string name, params string[] labels)
        {
            Canvas canvas = SceneKit.Canvas(name, 50);
            var window = canvas.gameObject.AddComponent<NotificationWindow>();
            window.canvas = canvas;
            SceneKit.Set(window, "labelTitle", SceneKit.Text(canvas.transform, "Title", ""));
            SceneKit.Set(window, "closeButton", SceneKit.Button(canvas.transform, "Close", "X"));
            foreach (string label in labels) window.Labels.Add(label, SceneKit.Text(canvas.transform, label, ""));
            return window;
        }

        /// <summary>The prefab of one credits row: its title and content.</summary>
        static GameObject CreditRow()
        {
            GameObject go = SceneKit.Child(null, "CreditRow");
            var row = go.AddComponent<CreditLayoutElementView>();
            row.textTitle = SceneKit.Text(go.transform, "Title", "");
            row.textContent = SceneKit.Text(go.transform, "Content", "");
            go.AddComponent<CreditLayoutElementViewController>();
            return go;
        }

        static Button LocalizedButton(Transform parent, string name, string term)
        {
            Button button = SceneKit.Button(parent, name, "");
            Localized(button.transform.Find("Text"), term);
            return button;
        }

        static GameObject Localized(Transform text, string term)
        {
            text.gameObject.AddComponent<Localize>().Term = term;
            return text.gameObject;
        }
    }
}
