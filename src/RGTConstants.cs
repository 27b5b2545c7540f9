/// <summary>
/// Groups string constants for titles, config paths, resource folders and scene names into nested
/// classes. RuntimeRes paths repeat the parts that follow the Resources folder in DevelopmentRes,
/// e.g. AppConfig, "Global Settings/appConfig", lies under DefaultAppConfigFolder. DevelopmentRes
/// paths begin with a slash, while Scenes paths begin with "Assets/".
/// </summary>
public class RGTConstants
{
    public class RewardTitle
    {
        /// <summary>
        /// Each title below writes this prefix out in full, so changing the prefix does not change
        /// them.
        /// </summary>
        private const string RewardTitlePrefix = "UI-new/";
        public const string ThankYouForYourPurchase = "UI-new/modal/notif-IAP-success";
        public const string ConnectionSuccessful = "UI-new/window/title/connect";
        public const string Reward = "UI-new/reward/window/title";
        public const string ThanksForWatching = "UI-new/window/title/watch";
        public const string DailyReward = "UI-new/window/title/daily";
    }

    public class RemoteAssetsConfigsPath
    {
        /// <summary>
        /// Like RewardTitlePrefix, the three paths below write this root out in full instead of
        /// building on it.
        /// </summary>
        private const string ROOT = "Global Settings/Remote-Assets-Configs/";
        /// <summary>
        /// Config paths are written without file extensions.
        /// </summary>
        public const string PRODUCTION = "Global Settings/Remote-Assets-Configs/production-config";
        public const string STAGING = "Global Settings/Remote-Assets-Configs/staging-config";
        public const string SANDBOX = "Global Settings/Remote-Assets-Configs/sandbox-config";
    }

    public class DevelopmentRes
    {
        // ROOT
        public const string DistributionRoot = "/@@-RGT/00-Distribution/";
        public const string DevelopmentRoot  = "/@@-RGT/01-Dev/";
        
        // RESOURCES FOLDERS ROOT
        public const string ResRoot                             = "/@@-RGT/00-Distribution/Resources/";
        /// <summary>
        /// Equals ResRoot plus RuntimeRes.AppConfigFolder; the two must change together.
        /// </summary>
        public const string DefaultAppConfigFolder              = "/@@-RGT/00-Distribution/Resources/Global Settings/";
        /// <summary>
        /// Equals ResRoot plus RuntimeRes.HashedDefaultLevelFolder, so it must match that runtime
        /// path.
        /// </summary>
        public const string HashedDefaultMatchThreeLevelsFolder = "/@@-RGT/00-Distribution/Resources/Data/Hashed-Levels/";
        public const string DataFolder                          = "/@@-RGT/00-Distribution/Resources/Data/";
        /// <summary>
        /// The two LevelBank folders sit beside Resources, not inside it, so RuntimeRes has no
        /// paths for them.
        /// </summary>
        public const string SortedLevelsFolder                  = "/@@-RGT/00-Distribution/LevelBank/SortedLevels/";
        public const string OriginalLevelsFolder                = "/@@-RGT/00-Distribution/LevelBank/OriginalLevels/";
    }

    public class RuntimeRes
    {
        // RESOURCES FOLDERS
        public const string AppConfigFolder                = "Global Settings/";
        /// <summary>
        /// Built from AppConfigFolder, giving "Global Settings/appConfig".
        /// </summary>
        public const string AppConfig                      = AppConfigFolder + "appConfig";
        public const string HashedDefaultLevelFolder       = "Data/Hashed-Levels/";
    }

    public class Scenes
    {
        public class Productions
        {
            /// <summary>
            /// A scene path is PATH plus a name, e.g. PATH + GAMEPLAY gives
            /// "Assets/@@-RGT/00-Distribution/00-Scenes/05-Match-Three", with no file extension.
            /// </summary>
            public const string PATH = "Assets/@@-RGT/00-Distribution/00-Scenes/";

            //SCENES
            public const string DISCLAIMER            = "01-Disclaimer"; 
            public const string SPLASH                = "02-Splash"; 
            public const string LOADING               = "03-Loading"; 
            public const string ENVIRONMENT           = "04-Environment"; 
            public const string GAMEPLAY              = "05-Match-Three"; 
            public const string MAIN_MENU_EVENT       = "06-Periodic-Challenge-Menu"; 
            public const string GAMEPLAY_EVENT        = "07-Match-Three-Event"; 
            
        }

        public class Developments
        {
            public const string PATH            = "Assets/@@-RGT/01-Dev/00-Dev-Scenes/";
            /// <summary>
            /// A subfolder of PATH, written out in full like the other paths.
            /// </summary>
            public const string PATH_APP_SETUPS = "Assets/@@-RGT/01-Dev/00-Dev-Scenes/App-Setups/";
            public const string APP_SETUP            = "App-Dev-Setup";
            public const string ANNOUNCEMENT_DATE_SETTER            = "Announcement Date Setter";
            public const string CHOOSE_LEVEL         = "Choose Level";
        }
    }
}
