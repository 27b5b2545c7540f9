/*
 * Zenject injects the economy and analytics config singletons into private fields, and Initialize
 * runs once as an IInitializable.
 */
using Fentaza.Dreamscapes;
using Zenject;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    public class GameSettingManager : IInitializable
    {
        [Inject] private GameEconomyConfig gameEconomyConfig;

        [Inject] private GameAnalyticsConfig gameAnalyticsConfig;

        public void Initialize()
        {
        }
    }
}
