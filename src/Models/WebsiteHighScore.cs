/*
 * A plain high-score record holding a date as text, a name and an integer score, plus a nested
 * WebsiteHighScoreRoot that wraps a list of them under Items.
 */
using System.Collections.Generic;

namespace Yatzy.Models
{
    public class WebsiteHighScore
    {
        public string Date { get; set; }
        public string Name { get; set; }
        public int Score { get; set; }

        public WebsiteHighScore()
        {
        }

        public WebsiteHighScore(string date, string name, int score)
        {
            Date = date;
            Name = name;
            Score = score;
        }

        public class WebsiteHighScoreRoot
        {
            /// <summary>
            /// Starts null; nothing here allocates the list.
            /// </summary>
            public List<WebsiteHighScore> Items { get; set; }
        }
    }
}
