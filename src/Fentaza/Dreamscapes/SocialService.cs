using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The player's social presence on the game server. SaveScore posts the player's level to the
    /// level leaderboard; the observable completes once the server took it, or fails with the
    /// server's error.
    /// </summary>
    public class SocialService
    {
        public const string LEVEL_LEADERBOARD = "Level";

        public IObservable<Unit> SaveScore(int level)
        {
            return Observable.Create<Unit>(observer =>
            {
                var request = new UpdatePlayerStatisticsRequest
                {
                    Statistics = new List<StatisticUpdate>
                    {
                        new StatisticUpdate { StatisticName = LEVEL_LEADERBOARD, Value = level }
                    }
                };

                PlayFabClientAPI.UpdatePlayerStatistics(request,
                    result =>
                    {
                        observer.OnNext(Unit.Default);
                        observer.OnCompleted();
                    },
                    error => observer.OnError(new Exception(error.ErrorMessage)));

                return Disposable.Empty;
            });
        }
    }
}
