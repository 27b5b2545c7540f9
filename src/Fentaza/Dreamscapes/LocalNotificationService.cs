/*
 * Works out when the player's lives will be full again, using LifeSystem and the economy config,
 * then records that time in scheduledNotifications and logs it; cancelling clears the list.
 * Reading the current life first also brings the counter up to date, so the last-changed time read
 * next already counts the cooldown time that has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The device notifications the game leaves when it closes: "lives are full" at the time the lives refill.
    /// </summary>
    public class LocalNotificationService
    {
        [Inject] private LifeSystem lifeSystem;
        [Inject] private GameEconomyConfig gameEconomyConfig;

        public readonly List<DateTime> scheduledNotifications = new List<DateTime>();

        public void LocalNotification_PushOnDisposeNotifications()
        {
            int missing = gameEconomyConfig.miscRow.lifeMaximum - lifeSystem.CurrentLife(LifeSystem.PlayerLifeId);
            if (missing <= 0)
            {
                return;
            }
            // Example: lifeMaximum 5, current 3, last changed at 1000, refresh 1800 seconds: the
            // lives are full at 1000 + 2 * 1800 = 4600 unix seconds.
            double fullAt = lifeSystem.LifeLastChanged(LifeSystem.PlayerLifeId) + missing * (double)gameEconomyConfig.miscRow.lifeRefreshSeconds;
            DateTime time = DateTimeOffset.FromUnixTimeSeconds((long)fullAt).UtcDateTime;
            scheduledNotifications.Add(time);
            Debug.Log("Local notification at " + time.ToString("u") + ": lives are full");
        }

        public void LocalNotification_CancelAllNotifications()
        {
            scheduledNotifications.Clear();
            Debug.Log("Local notifications cancelled");
        }
    }
}
