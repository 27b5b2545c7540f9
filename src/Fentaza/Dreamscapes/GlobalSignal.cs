/*
 * Declares the game's global events as nested Zenject signal classes with no logic of their own.
 * Each class passes itself as the first generic argument and lists after it the values that Fire
 * hands to every subscriber, so publishers and listeners agree on a payload only through these
 * declarations. Code obtains a signal instance by injection, as PlayerBoosterDataMutator does with
 * BoosterGetSignal, and calls Fire with arguments in the declared order.
 */
using UnityEngine;
using Zenject;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Fentaza.Dreamscapes
{
	/// <summary>
	/// There is not limitation to add any kind of Signal.
	/// Please add your own signal here.
	/// </summary>
	public class GlobalSignal
	{
		// ============================= game play ==============================

		public class PlayerPlayMatchThreeSignal : Signal<PlayerPlayMatchThreeSignal, LevelContentData, List<BoosterData>, string /*entry point*/>
		{
		}

		/// <summary>
		/// Carries the DailyDealData of the deal being bought as its only payload.
		/// </summary>
		public class PurchaseDailyDealSignal : Signal<PurchaseDailyDealSignal, DailyDealData>
		{
		}

		/// <summary>
		/// A signal with only the self type argument carries no data; Fire takes no arguments and
		/// listeners learn only that the event happened.
		/// </summary>
		public class ClaimDailyRewardSignal : Signal<ClaimDailyRewardSignal>
		{
		}

		public class QuestFinishedSignal : Signal<QuestFinishedSignal>
		{
		}


		// ============================= Analytics ==============================

		/// <summary>
		/// Tutorial finish result.
		/// string is the name of tutorial.
		/// </summary>
		public class TutorialFinishedSignal : Signal<TutorialFinishedSignal, string, AnalyticsConst.TutorialResult>
		{
		}

		/// <summary>
		/// Carries an int and the CoinSource it came from; CoinUseSignal below has the same shape
		/// with a CoinUsageGoal in place of the source.
		/// </summary>
		public class CoinGetSignal : Signal<CoinGetSignal, int, AnalyticsConst.CoinSource>
		{
		}

		public class CoinUseSignal : Signal<CoinUseSignal, int, AnalyticsConst.CoinUsageGoal>
		{
		}

		/// <summary>
		/// PlayerBoosterDataMutator fires this with the booster type and an int whose meaning
		/// depends on the caller: SetBoosterAmount passes the new absolute count, AddBoosterAmount
		/// passes only the amount added. Setting a count to 5 sends 5, while adding 2 to a count of
		/// 3 sends 2.
		/// </summary>
		public class BoosterGetSignal : Signal<BoosterGetSignal, BoosterType, int>
		{
		}
		public class BoosterBoughtSignal : Signal<BoosterBoughtSignal>
		{
		}
		/// <summary>
		/// The in-game booster signals all take a BoosterType; the bought variant adds an int,
		/// while the used and activated variants carry the type alone.
		/// </summary>
		public class InGameBoosterBoughtSignal : Signal<InGameBoosterBoughtSignal, BoosterType, int>
		{
		}
		public class InGameBoosterUsedSignal : Signal<InGameBoosterUsedSignal, BoosterType>
		{
		}
		public class InGameBoosterActivatedSignal : Signal<InGameBoosterActivatedSignal, BoosterType>
		{
		}
		public class TutorialStartSignal : Signal<TutorialStartSignal, string/*tutorial name*/>
		{
		}

		public class IncentAdsShowSignal : Signal<IncentAdsShowSignal, int>
		{
		}

		public class ForceAdsShowSignal : Signal<ForceAdsShowSignal>
		{
		}

		public class QuestFinishedPendingSignal : Signal<QuestFinishedPendingSignal>
		{
			
		}

		public class IntroCutsceneBeginSignal : Signal<IntroCutsceneBeginSignal>
		{
		}

		public class IntroCutsceneFinishedSignal : Signal<IntroCutsceneFinishedSignal, bool>
		{
		}
		public class RefillLiveSignal : Signal<RefillLiveSignal>
		{
		}

		public class IAPWindowOpenedSignal : Signal<IAPWindowOpenedSignal, AnalyticsConst.IAPSource>
		{
		}

		public class IAPOfferSignal : Signal<IAPOfferSignal, IAPOfferData>
		{
		}
		public class EncounterIAPSignal : Signal<EncounterIAPSignal>
		{
		}

		public class ClickLogSignal : Signal<ClickLogSignal, ClickLogData>
		{
		}

		/// <summary>
		/// Focus and pause each report both gaining and losing the state through one signal type
		/// via the annotated bool; quit has no payload.
		/// </summary>
		public class OnApplicationFocusSignal : Signal<OnApplicationFocusSignal, bool/*focus on/off*/>
		{
		}

		public class OnApplicationPauseSignal : Signal<OnApplicationPauseSignal, bool/*pause on/off*/>
		{
		}

		public class OnApplicationQuitSignal : Signal<OnApplicationQuitSignal>
		{
		}

		public class GetRewardSignal : Signal<GetRewardSignal>
		{
		}
		public class ClaimAnnouncementRewardSignal : Signal<ClaimAnnouncementRewardSignal>
		{
		}
		public class AnnouncementStartSignal : Signal<AnnouncementStartSignal>
		{
		}
		public class AnnouncementClickedSignal : Signal<AnnouncementClickedSignal>
		{
		}

		public class InitialLoadingStartSignal : Signal<InitialLoadingStartSignal>
		{
		}
		public class InitialLoadingFinishSignal : Signal<InitialLoadingFinishSignal>
		{
		}
		public class SplashPlayButtonClickedSignal : Signal<SplashPlayButtonClickedSignal>
		{
		}
		public class FirstDialogueStartSignal : Signal<FirstDialogueStartSignal>
		{
		}
		public class LevelCheckStartSignal : Signal<LevelCheckStartSignal>
		{
		}
		public class LevelCheckResultSignal : Signal<LevelCheckResultSignal>
		{
		}
		public class LevelUpdateResultSignal : Signal<LevelUpdateResultSignal>
		{
		}
		public class LevelUpdateRetrySignal : Signal<LevelUpdateRetrySignal>
		{
		}
		public class LevelUpdateConditionSignal : Signal<LevelUpdateConditionSignal>
		{
		}
		public class ConfigCheckResultSignal : Signal<ConfigCheckResultSignal>
		{
		}
		public class MaxLevelReachedSignal : Signal<MaxLevelReachedSignal>
		{
		}
		public class PlayOnRewardedAdsOfferedSignal : Signal<PlayOnRewardedAdsOfferedSignal>
		{
		}
		/// <summary>
		/// The three save/load signals share one payload shape, a string and a SaveLoadType, so one
		/// handler signature can serve progress, failure and completion.
		/// </summary>
		public class SaveLoadFailSignal : Signal<SaveLoadFailSignal, string, AnalyticsConst.SaveLoadType>
		{
		}
		public class SaveLoadProgressSignal : Signal<SaveLoadProgressSignal, string, AnalyticsConst.SaveLoadType>
		{
		}
		public class SaveLoadFinishSignal : Signal<SaveLoadFinishSignal, string, AnalyticsConst.SaveLoadType>
		{
		}
		/// <summary>
		/// Same payload shape as the save/load signals above, with the string annotated as a date.
		/// </summary>
		public class SaveDataCorruptSignal : Signal<SaveDataCorruptSignal, string/*date*/, AnalyticsConst.SaveLoadType>
		{
		}
		public class LoginFacebookSignal : Signal<LoginFacebookSignal>
		{
		}
		public class BoosterRewardedAdsSelectedSignal : Signal<BoosterRewardedAdsSelectedSignal>
		{
		}
		public class BoosterRewardedAdsWatchSuccessfulSignal : Signal<BoosterRewardedAdsWatchSuccessfulSignal, AnalyticsConst.BoosterRvRewardType>
		{
		}
		/// <summary>
		/// Sending and receiving social events share the payload shape of a SocialEventType and an
		/// int annotated as an amount.
		/// </summary>
		public class SendSocialEventSignal : Signal<SendSocialEventSignal, AnalyticsConst.SocialEventType, int/*amount*/>
		{
		}
		public class ReceiveSocialEventSignal : Signal<ReceiveSocialEventSignal, AnalyticsConst.SocialEventType, int/*amount*/>
		{
		}
		/// <summary>
		/// The int is annotated as a friend code, not a count of lives.
		/// </summary>
		public class ClaimLifeSignal : Signal<ClaimLifeSignal, int/*FriendCode*/>
		{
		}
		/// <summary>
		/// Carries the event name as a string, so one subscription can react to any analytics
		/// event.
		/// </summary>
		public class AnalyticsEventFireSignal : Signal<AnalyticsEventFireSignal, string/*EventName*/>
		{
		}
	}
}
