/*
 * Maps rows of the SQLite-net table "HighScores" and provides the static helpers that change that
 * table. SaveHighScores opens a fresh connection, creates the table if it is missing, and inserts
 * the new score. It then reads the scores for one, two and three games, each sorted highest first.
 * If any of these groups has more than 50 rows, it cuts those groups to their top 50, deletes
 * every row and writes the three lists back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SQLite;

namespace Yatzy.Models
{
    [Table("HighScores")]
    public class HighScore
    {
        /// <summary>
        /// Opened only on first use, not for every row that SQLite-net materialises from queries.
        /// </summary>
        readonly Lazy<SQLiteConnection> conn = new Lazy<SQLiteConnection>(() => new SQLiteConnection(App.DbPath));

        [AutoIncrement]
        [PrimaryKey]
        public int _id { get; set; }   //note:  There can be only one primary key (PRIMARY KEY)


        public string GameDate { get; set; }

        public string PlayerName { get; set; }

        public int Score { get; set; }

        public int NumberOfGames { get; set; }


        #region constructor

        public HighScore()
        {
        }

        /// <summary>
        /// Creating the table first means the call also works on a database where the table has
        /// never existed; the table is absent afterwards either way.
        /// </summary>
        public static void DropTable()
        {
            using (SQLiteConnection conn = new SQLiteConnection(App.DbPath))
            {
                conn.CreateTable<HighScore>();


                conn.DropTable<HighScore>();
            }
        }

        public static void SaveHighScores(string name, int score,int numberofgames)
        {

            using (SQLiteConnection conn = new SQLiteConnection(App.DbPath))
            {
                conn.CreateTable<HighScore>();

                // GameDate is stored as text with a two-digit year and a 12-hour clock, so sorting
                // on this column does not give time order.
                HighScore hs = new HighScore()
                {
                    GameDate = DateTime.Now.ToString("MM/dd/yy  hh:mm tt"),
                    PlayerName = name,
                    Score = score,
                    NumberOfGames = numberofgames
                };
                conn.Insert(hs);



                //grab the high score list and check for over 50 entries
                ObservableCollection<HighScore> oneGameScores = new ObservableCollection<HighScore>(conn.Table<HighScore>().Where(w => w.NumberOfGames.Equals(1)).OrderByDescending(o => o.Score));

                ObservableCollection<HighScore> twoGameScores = new ObservableCollection<HighScore>(conn.Table<HighScore>().Where(w => w.NumberOfGames.Equals(2)).OrderByDescending(o => o.Score));

                ObservableCollection<HighScore> threeGameScores = new ObservableCollection<HighScore>(conn.Table<HighScore>().Where(w => w.NumberOfGames.Equals(3)).OrderByDescending(o => o.Score));

                // The table is rebuilt only when a group has more than 50 rows; otherwise the
                // single insert above is the only change.
                if (oneGameScores.Count > 50 || twoGameScores.Count > 50 || threeGameScores.Count > 50)
                {
                    if (oneGameScores.Count > 50)
                        oneGameScores = AdjustList(oneGameScores);

                    if (twoGameScores.Count > 50)
                        twoGameScores = AdjustList(twoGameScores);

                    if (threeGameScores.Count > 50)
                        threeGameScores = AdjustList(threeGameScores);

                    //delete the existing high scores
                    conn.DeleteAll<HighScore>();

                    // insert all newly saved high scores
                    if (oneGameScores.Count > 0)
                        conn.InsertAll(oneGameScores);

                    // The rebuild writes back only the three lists, so after it no row is kept
                    // whose NumberOfGames is other than 1, 2 or 3.
                    if (twoGameScores.Count > 0)
                        conn.InsertAll(twoGameScores);

                    if (threeGameScores.Count > 0)
                        conn.InsertAll(threeGameScores);
                }
            }
        }

        private static ObservableCollection<HighScore> AdjustList(ObservableCollection<HighScore> list)
        {
            // The list is sorted highest first, so removing from the end keeps the top 50: with 53
            // entries, indices 52, 51 and 50 are removed, leaving 0 to 49. The same collection is
            // changed in place and returned.
            for (int i = list.Count - 1; i > 49; i--)
            {
                list.RemoveAt(i);
            }

            return list;
        }

        #endregion
    }
}
