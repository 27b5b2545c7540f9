/*
 * Exposes a single shared object whose properties and parameterless methods form a debug and cheat
 * panel in the SRDebugger options style. Most properties only hold values typed into the panel. A
 * matching button method then reads those values and forwards them, usually to
 * SRDebuggerCheatMediator.Instance, sometimes to GameRule.Instance, GameController.Instance or
 * VOAudioEffectPlayer. So the expected order is to set the variables first and press the action
 * second. Category groups the entries. The nested Sort, DisplayName, NumberRange and Increment
 * attributes at the end of the class carry ordering, labels, ranges and steps as plain data.
 */
using SRDebugger;
using System;
using System.ComponentModel;
using System.Linq;
using Fentaza.Dreamscapes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public delegate void SROptionsPropertyChanged(SROptions sender, string propertyName);

public class SROptions
{
    #region Attributes
    /// <summary>
    /// Built once when the type is first used; Current hands back this same object every time, so
    /// every panel edit and every button press shares one set of values.
    /// </summary>
    private static readonly SROptions _current = new SROptions();

    public static SROptions Current
    {
        get { return _current; }
    }

    public event SROptionsPropertyChanged PropertyChanged;


    /// <summary>
    /// Raises PropertyChanged only when a handler is attached; none of the property setters in this
    /// class call it, so handlers fire only when some caller invokes this method explicitly.
    /// </summary>
    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, propertyName);
        }
    }

    #endregion

    #region Audio

    /// <summary>
    /// NumberRange here resolves to the nested SROptions.NumberRangeAttribute and stores Min 0 and
    /// Max 100 for this value; the property itself does not clamp what is assigned.
    /// </summary>
    [Category("Audio")]
    [DisplayName("VO Audio Variant")]
	[NumberRange(0, 100)]
    public int VOAudioVariant { get; set; } = 0;

	/// <summary>
	/// Reads the value stored in VOAudioVariant at the moment of the press, so the variant must be
	/// set before pressing this.
	/// </summary>
	[Category("Audio")]
    [DisplayName("Change VO Audio Variant")]
    public void ChangeAudioEffectVariant()
    {
		VOAudioEffectPlayer.ChangeVariant(VOAudioVariant);
    }

    #endregion

    #region Booster

    /// <summary>
    /// These public fields are the storage behind the booster properties below; the button methods
    /// read the fields directly, which gives the same value as reading the properties.
    /// </summary>
    public int _addShovel = 0;
    public int _addShovelStripe = 0;
    public int _addShovelArea = 0;
    public int _addBooster = 0;

    /// <summary>
    /// Inside this class, DisplayName binds to the nested SROptions.DisplayNameAttribute rather
    /// than the System.ComponentModel one, because C# looks up nested types before it looks at
    /// using directives; Category still comes from System.ComponentModel.
    /// </summary>
    [Category("Booster Variables")]
    [DisplayName("Magic Wand")]
    public int AddShovel
    {
        get { return _addShovel; }
        set { _addShovel = value; }
    }

    [Category("Booster Variables")]
    [DisplayName("Shovel Stripe")]
    public int AddShovelStripe
    {
        get { return _addShovelStripe; }
        set { _addShovelStripe = value; }
    }

    [Category("Booster Variables")]
    [DisplayName("Shovel Area")]
    public int AddShovelArea
    {
        get { return _addShovelArea; }
        set { _addShovelArea = value; }
    }

    [Category("Booster Variables")]
    [DisplayName("Booster Amount")]
    public int AddBooster
    {
        get { return _addBooster; }
        set { _addBooster = value; }
    }

    [Category("Booster")]
    [DisplayName("Unlock All Boosters")]
    public void UnlockAllBoosters()
    {
        // When the mediator instance is null the button does nothing, and the stored count stays
        // as it was.
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.UnlockAllBooster();
    }

    [Category("Booster")]
    [DisplayName("Add Magic Wand")]
    public void AddShovelMethod()
    {
        // The Magic Wand label maps to BoosterType.SHOVEL with its own count _addShovel; the
        // stripe and area shovels below each use their own separate count.
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddShovelMethod(BoosterType.SHOVEL, _addShovel);
    }

    [Category("Booster")]
    [DisplayName("Add Shovel Stripe")]
    public void AddShovelStripeMethod()
    {
        if (SRDebuggerCheatMediator.Instance == null)
            return;
        SRDebuggerCheatMediator.Instance.AddShovelMethod(BoosterType.SHOVEL_STRIPE, _addShovelStripe);
    }

    [Category("Booster")]
    [DisplayName("Add Shovel Area")]
    public void AddShovelAreaMethod()
    {
        if (SRDebuggerCheatMediator.Instance == null)
            return;
        SRDebuggerCheatMediator.Instance.AddShovelMethod(BoosterType.SHOVEL_AREA, _addShovelArea);
    }

    [Category("Booster")]
    [DisplayName("Add Rainbow")]
    public void AddRainbowMethod()
    {
        // Rainbow, Wizard Musician and Double Archer all go through AddBoosterMethod and share the
        // single _addBooster count. For example, with Booster Amount at 3, each of those three
        // buttons passes 3 for its own type.
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddBoosterMethod(BoosterType.RAINBOW, _addBooster);
    }

    [Category("Booster")]
    [DisplayName("Add Wizard Musician")]
    public void AddStripeAreaMethod()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddBoosterMethod(BoosterType.STRIPE_AREA, _addBooster);
    }

    [Category("Booster")]
    [DisplayName("Add Double Archer")]
    public void AddDoubleFlyingMethod()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddBoosterMethod(BoosterType.DOUBLE_FLYING, _addBooster);
    }

    #endregion

    #region Cheats

    /// <summary>
    /// Starting values shown in the panel before any edit: level 1, life 5, dust 1, area 1, and an
    /// unlimited-life span of 1 hour 0 minutes 0 seconds.
    /// </summary>
    public int _level = 1;
    public int _addCoin = 0;
    public int _addLife = 5;
    public int _addDust = 1;
    public int _area = 1;
    public int _unlimitedLifeHour = 1;
    public int _unlimitedLifeMinute = 0;
    public int _unlimitedLifeSecond = 0;

    [Category("Cheat Variables")]
    [DisplayName("Level")]
    public int Level
    {
        // Level is read both by SetLevel and by SetPeriodicChallengeLevel, so changing it affects
        // both actions.
        get { return _level; }
        set { _level = value; }
    }

    private const string testQuestID = "A01-D01-06";

    public string _pcID;

    [Category("Cheat Variables")]
    [DisplayName("Periodic Challenge ID")]
    public string PCID
    {
        get { return _pcID; }
        set { _pcID = value; }
    }

    /// <summary>
    /// Increment resolves to the nested IncrementAttribute and records a step of 100000 for the
    /// coin amount. The value itself can still be set to any int.
    /// </summary>
    [Category("Cheat Variables")]
    [DisplayName("Coin")]
    [SROptions.Increment(100000)]
    public int AddCoin
    {
        get { return _addCoin; }
        set { _addCoin = value; }
    }

    [Category("Cheat Variables")]
    [DisplayName("Life")]
    public int AddLife
    {
        get { return _addLife; }
        set { _addLife = value; }
    }

    [Category("Cheat Variables")]
    [DisplayName("Dust")]
    public int AddDust
    {
        get { return _addDust; }
        set { _addDust = value; }
    }

    [Category("Cheat Variables")]
    [DisplayName("Area")]
    public int Area
    {
        get { return _area; }
        set { _area = value; }
    }

    [Category("Unlimited Life (UL)")]
    [DisplayName("Hour")]
    [Sort(1)]
    public int UnlimitedLifeHour
    {
        get { return _unlimitedLifeHour; }
        set { _unlimitedLifeHour = value; }
    }

    [Category("Unlimited Life (UL)")]
    [DisplayName("Minute")]
    [Sort(2)]
    public int UnlimitedLifeMinute
    {
        get { return _unlimitedLifeMinute; }
        set { _unlimitedLifeMinute = value; }
    }

    [Category("Unlimited Life (UL)")]
    [DisplayName("Second")]
    [Sort(3)]
    public int UnlimitedLifeSecond
    {
        get { return _unlimitedLifeSecond; }
        set { _unlimitedLifeSecond = value; }
    }

    [Category("Cheat")]
    [DisplayName("Set Level")]
    public void SetLevel()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.SetLevel(_level);
    }

    [Category("Cheat")]
    [DisplayName("Add Coin")]
    public void AddCoinMethod()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddCoinMethod(_addCoin);
    }

    [Category("Cheat")]
    [DisplayName("Add Life")]
    public void AddLifeMethod()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddLifeMethod(_addLife);
    }

    [Category("Cheat")]
    [DisplayName("Add Dust")]
    public void AddDustMethod()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddDustMethod(AddDust);
    }

    [Category("Cheat")]
    [DisplayName("Set Area")]
    public void SetAreaMethod()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.SetArea(Area);
    }

    [Category("Cheat")]
    [DisplayName("Add Unlimited Life")]
    public void AddUnlimitedLife()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddUnlimitedLifeTime(UnlimitedLifeHour, UnlimitedLifeMinute, UnlimitedLifeSecond);
    }

    [Category("Cheat")]
    [DisplayName("Set Periodic Challenge Level")]
    public void SetPeriodicChallengeLevel()
    {
        // Pairs the PCID text with the shared Level value; PCID starts as null until something is
        // typed into it.
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.SetPCLevel(PCID, Level);
    }

    #endregion

    #region Daily Deal

    [Category("Daily Deal")]
    [DisplayName("Custom Get Daily Deal")]
    [Sort(4)]
    public void CustomGetDailyDeal()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.GetCustomDailyDeal();
    }

    [Category("Daily Deal")]
    [DisplayName("Normal Get Daily Deal")]
    public void GetDailyDeal()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.GetDailyDeal();
    }

    #endregion

    #region Daily Reward

    [Category("Daily Reward")]
    [DisplayName("Date")]
    [Sort(1)]
    public int DailyRewardClaimDate { get; set; }

    [Category("Daily Reward")]
    [DisplayName("Month")]
    [Sort(2)]
    public int DailyRewardClaimMonth { get; set; }

    [Category("Daily Reward")]
    [DisplayName("Year")]
    [Sort(3)]
    public int DailyRewardClaimYear { get; set; }

    [Category("Daily Reward")]
    [DisplayName("Custom Claim Daily Reward")]
    [Sort(4)]
    public void CustomClaimReward()
    {
        if (SRDebuggerCheatMediator.Instance != null)
        {
            // Builds a year-month-day string with zero padding to four, two and two digits. With
            // all three properties still at their default 0, the string is "0000-00-00". A
            // five-digit year is not truncated.
            var dateClaim = string.Format("{0:0000}-{1:00}-{2:00}", DailyRewardClaimYear, DailyRewardClaimMonth, DailyRewardClaimDate);
            SRDebuggerCheatMediator.Instance.CustomClaimDailyReward(dateClaim);
        }
    }

    [Category("Daily Reward")]
    [DisplayName("Normal Claim Daily Reward")]
    public void NormalClaimReward()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ClaimDailyReward();
    }

    #endregion

    #region Debug

    [Category("Debug Variables")]
    [DisplayName("UI State")]
    public Fentaza.Dreamscapes.UI.EnumState UIName { get; set; }

    [Category("Debug")]
    [DisplayName("Toggle FPS Counter")]
    public void ToggleFPSCounter()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ToggleFPSCounter();
    }

    [Category("Debug")]
    [DisplayName("Print Game State")]
    public void PrintGameState()
    {
        if (GameController.Instance != null)
        {
            // Writes the current game state to the Unity console with a fixed prefix. Nothing is
            // logged when the controller instance is null.
            Debug.Log("GAMESTATE PRINT : " + GameController.Instance.currentGameState);
        }
    }

    [Category("Debug")]
    [DisplayName("Toggle Canvas Analytics")]
    public void ToggleCanvasAnalytics()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ToggleCanvasAnalytics();
    }

    [Category("Debug")]
    [DisplayName("Show UI")]
    public void ShowUI()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ShowUI(UIName);
    }

    [Category("Debug")]
    [DisplayName("Hide UI")]
    public void HideUI()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.HideUI(UIName);
    }

    [Category("Debug")]
    [DisplayName("DEBUG REWARD ADS")]
    public void DebugRewardAds()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.DebugRewardAds();
    }

    [Category("Debug")]
    [DisplayName("Reset Last Loadout Ads Time")]
    public void ResetLastLoadoutAds()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ResetLastLoadoutAds();
    }

    #endregion

    #region Environment

    public int _generatorLimit = 3;

    [Category("Environment")]
    [DisplayName("Generator Limit")]
    public int GeneratorLimit
    {
        get { return _generatorLimit; }
        set { _generatorLimit = value; }
    }

    [Category("Environment")]
    [DisplayName("Play Env Cinematic")]
    public void PlayCinematic()
    {
        
    }

    #endregion

    #region Match 3

    /// <summary>
    /// Starting values of 1 for the match variables below; each is passed unchanged to its Set or
    /// Add button.
    /// </summary>
    public int _addMove = 1;
    public int _addGoal = 1;

    public int _winStreakCount = 1;
    public int _loseStreakCount = 1;
    public int _winLevelCount = 1;


    [Category("Match 3 Variables")]
    [DisplayName("Move Limit")]
    public int AddMove
    {
        get { return _addMove; }
        set { _addMove = value; }
    }

    [Category("Match 3 Variables")]
    [DisplayName("Goal Amount")]
    public int AddGoal
    {
        get { return _addGoal; }
        set { _addGoal = value; }
    }

    [Category("Match 3 Variables")]
    [DisplayName("Win Streak")]
    public int WinStreakCount
    {
        get { return _winStreakCount; }
        set { _winStreakCount = value; }
    }

    [Category("Match 3 Variables")]
    [DisplayName("Lose Streak")]
    public int LoseStreakCount
    {
        get { return _loseStreakCount; }
        set { _loseStreakCount = value; }
    }

    [Category("Match 3 Variables")]
    [DisplayName("Win Level")]
    public int WinLevelCount
    {
        get { return _winLevelCount; }
        set { _winLevelCount = value; }
    }

    [Category("Match 3")]
    [DisplayName("Add Move")]
    [Sort(4)]
    public void AddMoveMethod()
    {
        if (GameRule.Instance != null)
        {
            // Adds Move Limit on top of the current progress. For example, progress 10 with
            // AddMove 1 becomes 11; a negative AddMove lowers it.
            GameRule.Instance.currentProgress = GameRule.Instance.currentProgress + AddMove;
        }
    }

    [Category("Match 3")]
    [DisplayName("Set Move")]
    [Sort(5)]
    public void SetMoveMethod()
    {
        if (GameRule.Instance != null)
        {
            // Overwrites the progress with Move Limit instead of adding to it. Pressing Add and
            // then Set leaves only the Set value in place.
            GameRule.Instance.currentProgress = AddMove;
        }
    }

    [Category("Match 3")]
    [DisplayName("Add Goal")]
    [Sort(3)]
    public void AddGoalMethod()
    {
        SRDebuggerCheatMediator.Instance.AddGoalMethod(AddGoal);
    }

    [Category("Match 3")]
    [DisplayName("Set Goal")]
    [Sort(3)]
    public void SetGoalMethod()
    {
        SRDebuggerCheatMediator.Instance.SetGoalMethod(AddGoal);
    }


    [Category("Match 3")]
    [DisplayName("Win Match")]
    [Sort(1)]
    public void WinMatch()
    {
        if (GameController.Instance != null)
        {
            // Goes through the controller's state change with ON_WIN, so the win flow runs as it
            // would for a normal win.
            GameController.Instance.ChangeGameState(GameState.ON_WIN);
        }
    }

    [Category("Match 3")]
    [DisplayName("Reshuffle")]
    [Sort(6)]
    public void Reshuffle()
    {
        SRDebuggerCheatMediator.Instance.ReshuffleMatchThree();
    }

 
	/// <summary>
	/// The Match 3 buttons run in this Sort order: Win Match 1, Set Win Streak 2, Add and Set Goal
	/// both 3, Add Move 4, Set Move 5, Reshuffle 6, Set Win Level Count 7, Set Lose Streak 8.
	/// </summary>
	[Category("Match 3")]
    [DisplayName("Set Win Streak")]
	[Sort(2)]
    public void SetWinStreak()
    {
        SRDebuggerCheatMediator.Instance.SetWinStreak(WinStreakCount);
    }

    [Category("Match 3")]
    [DisplayName("Set Lose Streak")]
	[Sort(8)]
    public void SetLoseStreak()
    {
        SRDebuggerCheatMediator.Instance.SetLoseStreakCount(LoseStreakCount);
    }
    
    [Category("Match 3")]
    [DisplayName("Set Win Level Count (Gown)")]
	[Sort(7)]
    public void SetWinLevelCount()
    {
        SRDebuggerCheatMediator.Instance.SetWinLevelCount(WinLevelCount);
    }

    #endregion

    #region Quest  

    [Category("Quest")]
    [DisplayName("Quest ID")]
    public string QuestId { get; set; } 

    [Category("Quest")]
    [DisplayName("Add Quest")]
    public void AddQuest()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.AddQuest(QuestId);
    }

    #endregion

    #region Segmented Offer

    /// <summary>
    /// This category has no DisplayName entries. Sort runs from 0 to 11, placing each editable
    /// value directly before its Set button: SumIapTransaction 3 before SetSumIapTransaction 4, and
    /// IapBuyCount 5 before SetIapBuyCount 6.
    /// </summary>
    [Category("Segmented Offer")]
    [Sort(0)]
    public void ResetLastShownOfferTimer()
    {
        SRDebuggerCheatMediator.Instance.ResetLastShownOfferTimer();
    }

    [Category("Segmented Offer")]
    [Sort(1)]
    public void RemoveCurrentActiveOffer()
    {
        SRDebuggerCheatMediator.Instance.RemoveCurrentActiveOffer();
    }

    [Category("Segmented Offer")]
    [Sort(2)]
    public void RemoveOnlineOffer()
    {
        SRDebuggerCheatMediator.Instance.RemoveOnlineOffer();
    }

    public int _sumIapTransaction = 0;
    public int _iapBuyCount = 0;

    [Category("Segmented Offer")]
    [Sort(3)]
    public int SumIapTransaction
    {
        get { return _sumIapTransaction; }
        set { _sumIapTransaction = value; }
    }

    [Category("Segmented Offer")]
    [Sort(4)]
    public void SetSumIapTransaction()
    {
        // Forwards the value typed into SumIapTransaction; set the value first, because the button
        // only reads it.
        SRDebuggerCheatMediator.Instance.SetSumIapTransaction(SumIapTransaction);
    }

    [Category("Segmented Offer")]
    [Sort(5)]
    public int IapBuyCount
    {
        get { return _iapBuyCount; }
        set { _iapBuyCount = value; }
    }

    [Category("Segmented Offer")]
    [Sort(6)]
    public void SetIapBuyCount()
    {
        SRDebuggerCheatMediator.Instance.SetIapBuyCount(IapBuyCount);
    }

    [Category("Segmented Offer")]
    [Sort(7)]
    public void ResetShowedOfferHistory()
    {
        SRDebuggerCheatMediator.Instance.ResetShowedOfferHistory();
    }

    [Category("Segmented Offer")]
    [Sort(8)]
    public void ResetRejectedOfferHistory()
    {
        SRDebuggerCheatMediator.Instance.ResetRejectedOfferHistory();
    }

    [Category("Segmented Offer")]
    [Sort(9)]
    public void ResetBoughtOfferHistory()
    {
        SRDebuggerCheatMediator.Instance.ResetBoughtOfferHistory();
    }

    [Category("Segmented Offer")]
    [Sort(10)]
    public void CreateDummyOnlineOfferBundle()
    {
        SRDebuggerCheatMediator.Instance.CreateDummyOnlineOfferBundle();
    }

    [Category("Segmented Offer")]
    [Sort(11)]
    public void RejectCurrentOffer()
    {
        SRDebuggerCheatMediator.Instance.RejectCurrentOffer();
    }
  
    #endregion

    #region Service

    /// <summary>
    /// Backing field for the language picker. ChangeLanguage reads it when pressed, and until it is
    /// edited it holds the enum's default value.
    /// </summary>
    private LocalizationLang _languageTarget;
    [Category("Service Variables")]
    [DisplayName("Language Target")]
    public LocalizationLang LanguageTarget
    {
        get { return _languageTarget; }
        set { _languageTarget = value; }
    }

    [Category("Service")] 
    [DisplayName("Save To Cloud")]
    public void SaveToCloud()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.SaveToCloud();
    }
    

    [Category("Service")] 
    [DisplayName("Test Push All Notifications")]
    public void TestPushAllNotifications()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.PushAllNotifications();
    }

    [Category("Service")] 
    [DisplayName("Test Clear All Notifications")]
    public void TestClearAllNotifications()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ClearNotifications();
    }

    [Category("Service")] 
    [DisplayName("Revive Reward Ads Widget")]
    public void ReviveRewardAdsWidget()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ReviveRewardAdsWidget();
    }

    [Category("Service")] 
    [DisplayName("Show Forced Ads")]
    public void ShowForcedAds()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ShowForcedAds();
    }

    [Category("Service")] 
    [DisplayName("Set Periodic Challenge Expired")]
    public void SetPeriodicChallengeExpired()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.SetPeriodicChallengeExpired();
    }

    [Category("Service")] 
    [DisplayName("Change Language")]
    public void ChangeLanguage()
    {
        if (SRDebuggerCheatMediator.Instance != null)
            SRDebuggerCheatMediator.Instance.ChangeLanguage(LanguageTarget);
    }

    /// <summary>
    /// These entries are kept under the Service region but grouped under a separate Social
    /// category, ordered 0 to 3 by Sort.
    /// </summary>
    [Category("Social")] 
    [Sort(0)]
    public void ResetAskLifeFriendList()
    {
        SRDebuggerCheatMediator.Instance.ResetAskLifeFriendList();
    }

    [Category("Social")] 
    [Sort(1)]
    public void ResetSendLifeFriendList()
    {
        SRDebuggerCheatMediator.Instance.ResetSendLifeFriendList();
    }

    [Category("Social")] 
    [Sort(2)]
    public void ResetLastAskLifeTime()
    {
        SRDebuggerCheatMediator.Instance.ResetLastAskLifeTime();
    }

    [Category("Social")] 
    [Sort(3)]
    public void ResetLastSendLifeTime()
    {
        SRDebuggerCheatMediator.Instance.ResetLastSendLifeTime();
    }

    #endregion

    #region Mapdata

    /// <summary>
    /// Looks up decoration objects in a supplied environment map by their ID. The map is captured
    /// in the constructor and read on each lookup.
    /// </summary>
    internal class DebuggerDecorationObjectFinder : IDecorationObjectFinder
    {
        private Fentaza.Dreamscapes.Environment.EnvironmentMap mapdata;
        
        public DebuggerDecorationObjectFinder(Fentaza.Dreamscapes.Environment.EnvironmentMap mapdata)
        {
            this.mapdata = mapdata;
        }
        
        public GameObject GetGameObjectByGUID(string guid)
        {
            // Scans DecorationObjects in order and returns the GameObject of the first entry whose
            // ID equals the given string. If IDs repeat, the earliest one wins.
            return mapdata.DecorationObjects.FirstOrDefault(x => x.ID == guid).gameObject;
        }
    }

    #endregion

    #region IncrementAttribute
    /// <summary>
    /// Holds an inclusive-looking Min and Max pair given as (min, max); it can only be placed on
    /// properties, and the readonly fields are fixed once the attribute is constructed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        /// <summary>
        /// Step size for a numeric property, stored as a double so the same attribute can describe
        /// int or fractional steps.
        /// </summary>
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    /// <summary>
    /// Ordering priority usable on both methods and properties, so buttons and editable values in
    /// one category can be interleaved, as in the Segmented Offer group.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Method |
        AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    /// <summary>
    /// Label text for a method or property. Because this type is nested, it is the one that every
    /// [DisplayName] inside this class refers to.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Method |
        AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }
    #endregion
}
