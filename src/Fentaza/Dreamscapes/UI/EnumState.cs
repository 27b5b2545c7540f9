namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Id of every UI screen state: the key of UIModelSettings.states. None (the default) means no
    /// state, so a lookup that finds nothing reads as None.
    /// </summary>
    public enum EnumState
    {
        None,
        Empty,
        Default,
        Modal,
        Transition_BlockerModal,
        Decorate,
        DecorateEdit,
        Lives,
        MoreHammer,
        Generic_Loadout,
        MainMenu,
        MainMenu_Announcement,
        MainMenu_AreaRestored,
        MainMenu_ComingSoon,
        MainMenu_DayComplete,
        MainMenu_Dialog,
        MainMenu_NewDay,
        MainMenu_RateUs,
        MainMenu_Reward,
        Splash_MainMenu,
        Splash_Quit,
        Splash_IntroCutscene,
        Splash_Update_Required,
        MatchThree_InGame,
        MatchThree_Quit,
        MatchThree_OutOfMoves,
        MatchThree_Result,
        MatchThree_Lose,
        MatchThree_Advice,
        MatchThree_Confirm_PlayOn,
        DailyReward,
        DailyDeal,
        Encyclopedia_Quest,
        IAP_Shop,
        IAP_SpecialOffer,
        PeriodicChallengeMenu,
        WinLevel_Info,
        WinStreak_Info,
        Cloud_Save_Synchronization,
        LevelDownloading,
        LevelDownloading_Failed,
        MainMenu_ChangeLanguage,
        MainMenu_Credits
    }
}
