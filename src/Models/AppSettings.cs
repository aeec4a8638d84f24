/*
 * Stores the app's player, board, color, game and purchase settings as one SQLite row.
 * SaveSettings copies the current static values from App into a new AppSettings with key 0,
 * creates the table if it is absent, and writes the row with InsertOrReplace, so each save
 * overwrites the one before it. The color columns take their values from App's Temp-prefixed
 * members, not from members with matching names.
 */
using SQLite;

namespace Yatzy.Models
{
    /// <summary>
    /// The sqlite-net attributes map this class to the AppSettings table, and each public property
    /// becomes a column; with no access modifier the class is internal to its assembly.
    /// </summary>
    [Table("AppSettings")]
    class AppSettings
    {
        /// <summary>
        /// Opened only on first use, not every time an AppSettings is built, such as the instance
        /// SaveSettings creates.
        /// </summary>
        System.Lazy<SQLiteConnection> conn = new System.Lazy<SQLiteConnection>(() => new SQLiteConnection(App.DbPath, true));

        /// <summary>
        /// Stored in column _id; SaveSettings always writes 0, so every save from it targets the
        /// same row.
        /// </summary>
        [PrimaryKey, Column("_id"), NotNull, Unique]
        public int _id { get; set; }

        public string Player1Name { get; set; }
        public string Player1Avatar { get; set; }
        public string Player2Name { get; set; }
        public string Player2Avatar { get; set; }
        public string BoardImageLandscape { get; set; }
        public string BoardImagePortrait { get; set; }
        public string DiceColor { get; set; }

        public string ButtonColor { get; set; }
        public string ButtonTextColor { get; set; }

        public string TitleTextColor { get; set; }
        public string MessageTextColor { get; set; }
        public string ScoreSheetColor { get; set; }
        public string ScoreSheetGridColor { get; set; }
        public string TopScoresColor { get; set; }
        public bool HighScoresDarkTint { get; set; }

        public string YatzyTitleImage { get; set; }
        public string YatzyMessageImage { get; set; }

        public int NumberOfGames { get; set; }
        public int NumberOfPlayers { get; set; }
        public bool GameInProgress { get; set; }

        public bool BoughtPremium { get; set; }

        /// <summary>
        /// Opens its own connection for the write and disposes it when the using block ends,
        /// without touching the lazy conn field; the second constructor argument is sqlite-net's
        /// storeDateTimeAsTicks flag.
        /// </summary>
        public static void SaveSettings()
        {
            using (SQLiteConnection db = new SQLiteConnection(App.DbPath, true))
            {
                // Create Table
                db.CreateTable<AppSettings>();

                // The table is created just before this, so a first save also works on a fresh
                // database; the fixed key 0 makes InsertOrReplace overwrite the earlier save
                // instead of adding another row.
                AppSettings settings = new AppSettings { _id = 0, 
					Player1Name = App.Player1Name, 
					Player1Avatar = App.Player1Avatar, 
					Player2Name = App.Player2Name, 
					Player2Avatar = App.Player2Avatar, 
					BoardImageLandscape = App.BoardImageLandscape,
					BoardImagePortrait = App.BoardImagePortrait,
					DiceColor = App.DiceColor,
                    YatzyTitleImage = App.YatzyTitleImage,
                    YatzyMessageImage = App.YatzyMessageImage,
                    NumberOfGames = App.NumberOfGames,
                    NumberOfPlayers = App.NumberOfPlayers,
                    GameInProgress = App.GameInProgress,
					TitleTextColor = App.TempTitleColor,
					MessageTextColor = App.TempMessageColor,
					TopScoresColor = App.TempTopScoresColor,
					ScoreSheetColor = App.TempScoreSheetColor,
					ScoreSheetGridColor = App.TempScoreSheetGridColor,
					ButtonColor = App.TempButtonColor,
					ButtonTextColor = App.TempButtonTextColor,
					HighScoresDarkTint = App.HighScoresDarkTint,
                    BoughtPremium = App.Premium
				};
                // Save Data
                db.InsertOrReplace(settings);
            }
        }
    }
}
