/*
 * Shows the current player's Yatzy score sheet as a grid of buttons and records a category when
 * its button is clicked. Both the display and the click handler map a button to a score slot
 * through its TabIndex, so button n stands for slot n-1, and a slot value of -1 means it is empty.
 * A click stores the score, moves to the next player, redraws the sheet for that player and resets
 * the dice. After players × 15 placements the standings are shown.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Yatzy.Properties;

namespace Yatzy
{
    public partial class ScoreboardForm : Form
    {
        /// <summary>
        /// Player and score state is read from HolderForm.yp when this class is first used.
        /// </summary>
        private static YatzyPlayers yp = HolderForm.yp;
        /// <summary>
        /// Counts scores placed by all players in this game, at 15 per player.
        /// </summary>
        private int turns = 0;

        public ScoreboardForm()
        {
            InitializeComponent();
            getScore();
        }

        private void button_Enter(object sender, EventArgs e)
        {
            labelPlayer.Focus();
        }

        private void getScore()
        {
            int counter = 0;

            labelPlayer.Text = yp.PlayerNames(yp.CurrentPlayer);
            // Sorting by TabIndex makes counter the slot index: Aces to Sixes are 0-5, Bonus is 6
            // and Pair to Yahtzee are 7-15. The two total buttons reach 16 and 17 and are skipped
            // by the counter < 16 test.
            foreach (Control c in this.Controls.Cast<Control>().OrderBy(c => c.TabIndex))
            {
                if (c is Button)
                {
                    Button b = (Button)c as Button;

                    if (counter < 16 && yp.Score(yp.CurrentPlayer, counter) != -1)
                    {
                        b.Text = yp.Score(yp.CurrentPlayer, counter).ToString();
                        // A filled slot gets a ForestGreen hover colour, which buttonClick reads
                        // as taken.
                        b.FlatAppearance.MouseOverBackColor = Color.ForestGreen;
                        b.ForeColor = SystemColors.ControlText;
                        b.FlatAppearance.MouseDownBackColor = Color.ForestGreen;
                    }
                    else
                    {
                        b.FlatAppearance.MouseOverBackColor = Color.LimeGreen;
                        b.ForeColor = SystemColors.HighlightText;
                        b.FlatAppearance.MouseDownBackColor = Color.FromArgb(100, 205, 100);
                    }

                    counter++;
                }
            }

            if (yp.Score(yp.CurrentPlayer, 6) != -1)
                buttonBonus.Text = yp.Score(yp.CurrentPlayer, 6).ToString();

            buttonUpperTotal.Text = yp.UpperTotal(yp.CurrentPlayer).ToString();
            buttonLowerTotal.Text = yp.LowerTotal(yp.CurrentPlayer).ToString();
            labelGrandTotal.Text = yp.Score(yp.CurrentPlayer).ToString();

        }

        public void buttonClick(object sender, MouseEventArgs e)
        {
            Button b = sender as Button;

            // Ignores taken slots and buttons with no text.
            if (b.FlatAppearance.MouseOverBackColor == Color.ForestGreen || b.Text == "")
                return;

            // The score must be stored, and the scorer's bonus checked, before Next(), which
            // switches to the player the rest of this method shows.
            yp.Score(yp.CurrentPlayer, b.TabIndex - 1, Int32.Parse(b.Text));
            yp.CheckBonus(yp.CurrentPlayer);
            yp.Next();
            foreach (Control c in this.Controls.Cast<Control>().OrderBy(c => c.TabIndex))
            {
                if (c is Button)
                    c.Text = null;
            }
            getScore();
            turns++;
            yp.Rolls = 3;
            HolderForm.f1.resetDices();
            HolderForm.f1.DrawDices();
            // For example, with two players the game ends after 30 clicks.
            if (turns == yp.NumberofPlayers * 15)
                checkWinner();
        }

        private void hideThis(object sender, EventArgs e)
        {
            // Turns any change of Enabled back to true, so the label stays enabled.
            labelGrandTotal.Enabled = true;
        }

        private void checkWinner()
        {
            int[] tempScore = yp.Score();
            string[] tempPlayers = yp.PlayerNames();
            string winner = null;

            // Sorts the scores ascending and moves the names with them, so the loop from the end
            // lists the highest first. Scores {120, 200} with names {X, Y} print Y: 200, then X:
            // 120.
            Array.Sort(tempScore, tempPlayers);

            for (int i = tempScore.Length - 1; i >= 0; i--)
                winner += tempPlayers[i] + ": " + tempScore[i].ToString() + Environment.NewLine;
            
            winner += "Play a new game?";

            if (MessageBox.Show(winner,"Score", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                Application.Restart();
            else
                Application.Exit();
        }
    }
}
