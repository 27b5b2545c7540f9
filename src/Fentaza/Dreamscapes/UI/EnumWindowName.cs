/*
 * Every member other than None also names a state of EnumState, but in a different order, so the
 * two enums share names and not numbers: EnumWindowName.Modal is 9, EnumState.Modal is 3.
 */
namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Id of each window: the key of UIModel's window dictionary and of UIState.Windows, and the value
    /// of UIWindowBehaviour.name.
    /// </summary>
    public enum EnumWindowName
    {
        /// <summary>
        /// None is 0, the value of a field of this type that was never set, and it names no window.
        /// </summary>
        None,
        Splash_MainMenu,
        Splash_Quit,
        Splash_IntroCutscene,
        Splash_Update_Required,
        MainMenu,
        MainMenu_DayComplete,
        MainMenu_NewDay,
        MainMenu_Dialog,
        Modal,
        Generic_Loadout,
        MoreHammer,
        MatchThree_InGame,
        MatchThree_Quit,
        MatchThree_OutOfMoves,
        MatchThree_Result,
        MatchThree_Lose,
        Lives,
        IAP_Shop,
        LevelDownloading,
        LevelDownloading_Failed,
        MatchThree_Advice,
        MainMenu_Reward,
        MainMenu_Announcement,
        MainMenu_ChangeLanguage,
        MainMenu_Credits,
        MainMenu_ComingSoon,
        DailyReward,
        DailyDeal,
        WinStreak_Info,
        WinLevel_Info,
        MainMenu_RateUs,
        IAP_SpecialOffer,
        PeriodicChallengeMenu,
        Encyclopedia_Quest,
        Decorate,
        DecorateEdit,
        MainMenu_AreaRestored
    }
}
