/*
 * Maps one row of the SQLite-net table "GameState" that holds a game in progress: whose turn it
 * is, the roll number, six numbered bonus columns, the turn count, and each player's three game
 * sheets as JSON strings. A table row holds only scalar columns, so the sheets are kept as text
 * and the bonus values are spread over separate columns.
 */
using SQLite;

namespace Yatzy.Models
{
    [Table("GameState")]
    class GameState
    {
        #region Properities
        /// <summary>
        /// The key has no [AutoIncrement], so SQLite-net will not generate it; inserting a second
        /// row with an _id already in the table fails on the primary key.
        /// </summary>
        [NotNull]
        [PrimaryKey]
        [Unique]
        [Column("_id")]                //note:  You have to manually increment AUTOINCREMENT
        public int _id { get; set; }   //note:  There can be only one primary key (PRIMARY KEY)

        public int PlayerTurn { get; set; }

        public int RollNumber { get; set; }

        public int YatzyBonusArray0 { get; set; }

        public int YatzyBonusArray1 { get; set; }

        public int YatzyBonusArray2 { get; set; }

        public int YatzyBonusArray3 { get; set; }

        public int YatzyBonusArray4 { get; set; }

        public int YatzyBonusArray5 { get; set; }

        public int TotalTurns { get; set; }

        public string Player1Game1Json { get; set; }

        public string Player1Game2Json { get; set; }

        public string Player1Game3Json { get; set; }

        public string Player2Game1Json { get; set; }

        public string Player2Game2Json { get; set; }

        public string Player2Game3Json { get; set; }




        #endregion


        #region constructor

        public GameState()
        {
        }


        #endregion
    }
}
