/*
 * Persists the bound player data objects to one JSON file by reflection, keeping an in-memory
 * JObject as the copy of what was written. Initialize parses the file, then for each data object
 * finds the section named after its class and pushes each stored value into the field of the same
 * name, so it must run before that data is read. Each Save method copies one field, or every
 * public field, into the JObject and then rewrites the whole file. Announcement flags live only in
 * the JObject, under their own section. Keys that match no field are kept and written back.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Keeps the player's data in one JSON file in the persistent data folder: a section per data
    /// class, a value per field. Each Save method writes the fields it names, so one change
    /// rewrites one value; Initialize reads the file back into the bound data objects.
    /// </summary>
    public class PlayerDataManager : IInitializable
    {
        public const string FileName = "PlayerData.json";

        [Inject] private PlayerStateData playerStateData;
        [Inject] private PlayerBoosterData playerBoosterData;
        [Inject] private PlayerQuestData playerQuestData;
        [Inject] private PlayerDecorationData playerDecorationData;
        [Inject] private PlayerTutorialData playerTutorialData;
        [Inject] private PlayerAudioSettingData playerAudioSettingData;
        [Inject] private PlayerAnalyticsData playerAnalyticsData;
        [Inject] private PlayerIAPData playerIAPData;
        [Inject] private PlayerSaveMetaData playerSaveMetaData;
        [Inject] private PlayerPeriodicChallengeDataContainer playerPeriodicChallengeData;

        /// <summary>
        /// Starts empty, so saves made before any file exists build their sections from scratch.
        /// Values reach it only through the Save methods; nothing here watches the data objects.
        /// </summary>
        private JObject save = new JObject();

        private string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        /// <summary>
        /// Builds a new array on each read. Its order is the order in which Initialize restores
        /// sections and SavePlayerData writes them. A class left out is neither loaded nor saved in
        /// full.
        /// </summary>
        private object[] AllData
        {
            get
            {
                return new object[] { playerStateData, playerBoosterData, playerQuestData, playerDecorationData, playerTutorialData,
                    playerAudioSettingData, playerAnalyticsData, playerIAPData, playerSaveMetaData, playerPeriodicChallengeData };
            }
        }

        public void Initialize()
        {
            // With no file yet, every data object keeps its field initializers.
            if (!File.Exists(FilePath))
            {
                return;
            }
            try
            {
                save = JObject.Parse(File.ReadAllText(FilePath));
            }
            catch (JsonException e)
            {
                Debug.LogError("[PlayerData] Unreadable save, starting anew: " + e.Message);
                // Resets to empty, so nothing from the unreadable file is applied and the next
                // Write replaces it.
                save = new JObject();
                return;
            }
            foreach (object data in AllData)
            {
                // Sections are keyed by the bare class name, for example PlayerBoosterData. A
                // missing section, or one that is not an object, leaves that data at its defaults.
                if (save[data.GetType().Name] is JObject section)
                {
                    foreach (JProperty value in section.Properties())
                    {
                        Apply(data, value.Name, value.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The whole save as written, for the cloud copy.
        /// </summary>
        public string LoadLocalPlayerDataJSON()
        {
            // Returns what has been saved so far, not the live field values: a change that no Save
            // method wrote is absent.
            return save.ToString(Formatting.None);
        }

        #region Save
        public void SavePlayerData() { SaveAll(AllData); }
        public void SavePlayerStateData() { SaveAll(playerStateData); }
        /// <summary>
        /// Each single-field save names its field as a string. Renaming a field in the data class
        /// means changing the string here too, or GetField finds nothing.
        /// </summary>
        public void SaveCurrentLanguage() { Save(playerStateData, "currentLanguage"); }
        public void SavePlayerLevelData() { Save(playerStateData, "level"); }
        public void SavePlayerLifeData() { Save(playerStateData, "life"); }
        public void SavePlayerLastLifeAddedData() { Save(playerStateData, "lifeLastChanged"); }
        public void SavePlayerCoinData() { Save(playerStateData, "coin"); }
        public void SavePlayerStarData() { Save(playerStateData, "star"); }
        public void SavePlayerAreaProgressData() { Save(playerStateData, "currentAreaProgress"); }
        public void SaveEverPlayOnData() { Save(playerStateData, "playerEverPlayOn"); }
        public void SaveIsFirstTime() { Save(playerStateData, "isFirstTime"); }
        public void SaveSignOutGoogleServiceValue() { Save(playerStateData, "isEverSignOutGoogleServices"); }
        public void SaveLastPlayOnAds() { Save(playerStateData, "lastPlayOnAds"); }
        public void SaveLastLoadoutAds() { Save(playerStateData, "lastLoadoutAds"); }
        public void SavePlayerUnlimitedLifeRemainingTime() { Save(playerStateData, "unlimitedLifeRemainingTime"); }
        public void SavePlayerUnlimitedLifeLastUpdate() { Save(playerStateData, "unlimitedLifeLastUpdate"); }
        public void SavePlayerWinStreakCount() { Save(playerStateData, "playerWinStreakCount"); }
        public void SavePlayerWinStreakResetableCount() { Save(playerStateData, "playerWinStreakResetableCount"); }
        public void SavePlayerWinStreakLastEventId() { Save(playerStateData, "playerWinStreakLastEventId"); }
        public void SavePlayerLoseStreakCount() { Save(playerStateData, "playerLoseStreakCount"); }
        public void SavePlayerGownWinLevelCount() { Save(playerStateData, "playerGownWinLevelCount"); }
        public void SavePlayerGownWinLevelLastEventId() { Save(playerStateData, "playerGownWinLevelLastEventId"); }
        public void SavePlayerGownWinLevelLastClearedEventId() { Save(playerStateData, "playerGownWinLevelLastClearedEventId"); }
        public void SaveWatchRewardAdsTryCount() { Save(playerStateData, "watchRewardAdsTryCount"); }
        public void SaveWatchRewardAdsLastChanged() { Save(playerStateData, "watchRewardAdsLastChanged"); }
        /// <summary>
        /// Whether an ad may be watched follows from the last-changed times, so those are written.
        /// </summary>
        public void SaveValidWatchAdsTime() { Save(playerStateData, "watchRewardAdsLastChanged"); }
        /// <summary>
        /// A claimed reward changes the state (coins, lives) and the boosters.
        /// </summary>
        public void SavePlayerClaimReward() { SaveAll(playerStateData, playerBoosterData); }

        public void SavePlayerBoosterData() { SaveAll(playerBoosterData); }

        public void SavePlayerBoosterData(BoosterType boosterType, PlayerBoosterSource source)
        {
            string field = BoosterField(boosterType);
            // Booster types with no stored field write nothing.
            if (field == null)
            {
                return;
            }
            // Example: SHOVEL_AREA with SYSTEM takes shovelArea, upper-cases its first letter and
            // gives systemShovelArea; with PLAYER the name stays shovelArea.
            Save(playerBoosterData, source == PlayerBoosterSource.SYSTEM ? "system" + char.ToUpper(field[0]) + field.Substring(1) : field);
        }

        public void SavePlayerQuestData() { SaveAll(playerQuestData); }
        public void SaveActiveQuestData() { Save(playerQuestData, "activeQuest"); }
        public void SaveUnseenNewQuestData() { Save(playerQuestData, "unseenNewQuest"); }
        public void SaveUnseenFinishQuest() { Save(playerQuestData, "unseenFinishQuest"); }
        public void SavePlayerDecorationData() { SaveAll(playerDecorationData); }
        public void SavePlayerTutorialData() { Save(playerTutorialData, "tutorialDoneKeys"); }
        public void SaveMatchThreeTutorialData() { Save(playerTutorialData, "tutorialMatchThreeDoneKeys"); }
        public void SavePlayerBGMData() { Save(playerAudioSettingData, "isMusicOn"); }
        public void SavePlayerSFXData() { Save(playerAudioSettingData, "isSfxOn"); }
        public void SavePlayerAnalyticsData() { SaveAll(playerAnalyticsData); }
        public void SaveSessionCountData() { Save(playerAnalyticsData, "sessionCount"); }
        public void SaveLastWinStreakId() { Save(playerAnalyticsData, "lastWinStreakId"); }
        public void SavePlayerIAPData() { SaveAll(playerIAPData); }
        public void SavePlayerIAPType() { Save(playerIAPData, "playerIAPType"); }
        public void SaveEverRateUsData() { Save(playerSaveMetaData, "everRateus"); }
        public void SavePlayerPeriodicChallengeData() { SaveAll(playerPeriodicChallengeData); }

        /// <summary>
        /// The announcement with this id is not shown again on this day.
        /// </summary>
        public void Announcement_SaveDontShowDay(string announcementId, int day)
        {
            // Keys are built as dontShowDay_ followed by the id, in a section created on first
            // use. Saving again for the same id overwrites the day.
            Section("Announcement")["dontShowDay_" + announcementId] = day;
            Write();
        }

        public void SaveLocalAnnouncementEncountered(string announcementId)
        {
            // Only the presence of this key matters to IsLocalAnnouncementEncountered; its true
            // value is never read.
            Section("Announcement")["encountered_" + announcementId] = true;
            Write();
        }

        /// <summary>
        /// The day on which the announcement was last chosen not to be shown, -1 if never.
        /// </summary>
        public int Announcement_GetDontShowDay(string announcementId)
        {
            // The null-conditional steps yield -1 when the section or the key is missing.
            return save["Announcement"]?["dontShowDay_" + announcementId]?.Value<int>() ?? -1;
        }

        public bool IsLocalAnnouncementEncountered(string announcementId)
        {
            // Returns true once the key exists, whatever it holds; nothing in this class removes
            // it.
            return save["Announcement"]?["encountered_" + announcementId] != null;
        }
        #endregion Save

        /// <summary>
        /// A match-three tutorial is clear when the save marks its key done.
        /// </summary>
        public bool IsTutorialClear(string key)
        {
            // Reads the saved JSON rather than the live data object, so a key marked in memory but
            // not yet saved reads as not clear.
            JToken done = save.SelectToken(typeof(PlayerTutorialData).Name + ".tutorialMatchThreeDoneKeys")?[key];
            // A missing key reads false; a present key counts only if its value converts to true.
            return done != null && done.Value<bool>();
        }

        private static string BoosterField(BoosterType boosterType)
        {
            // Each name must equal a bought-count field of PlayerBoosterData. A type not listed
            // falls through to null.
            switch (boosterType)
            {
                case BoosterType.SHOVEL: return "shovel";
                case BoosterType.SHOVEL_STRIPE: return "shovelStripe";
                case BoosterType.SHOVEL_AREA: return "shovelArea";
                case BoosterType.STRIPE_AREA: return "boosterStripeArea";
                case BoosterType.RAINBOW: return "boosterRainbow";
                case BoosterType.DOUBLE_FLYING: return "boosterDoubleFlying";
            }
            return null;
        }

        private JObject Section(string name)
        {
            // A missing entry, or one that is not an object, is replaced by an empty object.
            if (!(save[name] is JObject section))
            {
                save[name] = section = new JObject();
            }
            return section;
        }

        /// <summary>
        /// Writes every field of the given data objects, in one write of the file.
        /// </summary>
        private void SaveAll(params object[] dataObjects)
        {
            foreach (object data in dataObjects)
            {
                // Only public instance fields are taken, and their names become the JSON keys.
                foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // A null field is stored as an empty string, so the key still exists.
                    Section(data.GetType().Name)[field.Name] = JToken.FromObject(field.GetValue(data) ?? "");
                }
            }
            // The file is written once, after all objects are copied.
            Write();
        }

        private void Save(object data, string fieldName)
        {
            // The name must match a public field exactly, since GetField is case-sensitive.
            Section(data.GetType().Name)[fieldName] = JToken.FromObject(data.GetType().GetField(fieldName).GetValue(data));
            Write();
        }

        private void Write()
        {
            // Every Save method ends here, so each call rewrites the whole file.
            File.WriteAllText(FilePath, save.ToString(Formatting.Indented));
        }

        /// <summary>
        /// Puts a saved value back into its field: a reactive property gets a new Value and a
        /// reactive collection new items, so their subscribers stay; other fields are replaced.
        /// </summary>
        private static void Apply(object data, string fieldName, JToken value)
        {
            // Keys with no matching field are skipped, while their JSON stays in the save.
            FieldInfo field = data.GetType().GetField(fieldName);
            if (field == null)
            {
                return;
            }
            object current = field.GetValue(data);
            // Reactive wrappers are recognised by a writable Value property, not by type. The
            // saved token is converted to that property's type.
            PropertyInfo reactiveValue = field.FieldType.GetProperty("Value");
            if (current != null && reactiveValue != null && reactiveValue.CanWrite)
            {
                // Setting Value on the existing object keeps subscriptions made before Initialize.
                reactiveValue.SetValue(current, value.ToObject(reactiveValue.PropertyType));
            }
            else if (current is ObscuredStringReactiveCollection collection)
            {
                // Clearing first makes the loaded items replace the defaults instead of adding to
                // them.
                collection.Clear();
                foreach (JToken item in value)
                {
                    collection.Add((string)item);
                }
            }
            else
            {
                // Plain fields such as dictionaries and lists get a new deserialized instance.
                // References held elsewhere to the old instance no longer see the data.
                field.SetValue(data, value.ToObject(field.FieldType));
            }
        }
    }
}
