namespace Yatzy.Models
{
    public class Constants
    {
        public Constants()
        {
            
        }

        /// <summary>
        /// Both keys are static and settable, so they can be replaced at startup before they are
        /// used.
        /// </summary>
        public static string AndroidAppcenterKey { get; set; } = "android=<android-app-secret>;";
        public static string iOSAppcenterKey { get; set; } = "ios=<ios-app-secret>;";

        public static string RootFolder { get; set; } = "FishingFanatic";

        /// <summary>
        /// Kept as a static string so it is available before any instance is created.
        /// </summary>
        public static string SyncfusionLicense { get; set; } = "<syncfusion-license-key>";

        /// <summary>
        /// The game's website, where RestService fetches the global high scores. Settable so a
        /// start can point it elsewhere before the lists are loaded.
        /// </summary>
        public static string WebsiteUrl { get; set; } = "http://game-site.example";
    }
}
