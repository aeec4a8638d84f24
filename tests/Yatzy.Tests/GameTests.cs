using System.Linq;
using System.Reflection;
using SQLite;
using Xamarin.Forms;
using Xunit;
using Yatzy.Device;
using Yatzy.ViewModels;

namespace Yatzy.Tests
{
	/// <summary>
	/// The game (issue 3) played on the stand-in device: dice, boxes, totals, turns, game over, resume.
	/// </summary>
	public class GameTests : DeviceTest
	{
		/// <summary>
		/// The thirteen scoring boxes in sheet order; index k / 2 % 13 walks them two turns at a
		/// time in the alternating tests.
		/// </summary>
		static readonly string[] Boxes = { "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeKind", "FourKind", "FullHouse", "SmallStraight", "LargeStraight", "Yatzy", "Chance" };

		/// <summary>
		/// Makes the dice show these faces, as a roll that came out so would (rolls are random).
		/// </summary>
		static void Dice(params int[] faces)
		{
			// Reads the private static face array of GamePlayViewModel and overwrites it from
			// index 0 in place. It must run after a roll, which would otherwise replace the faces.
			var shown = (int[])typeof(GamePlayViewModel).GetField("DiceFaces", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			faces.CopyTo(shown, 0);
		}

		static string Text(StandInDevice d, string name) => d.Find<Label>(name).Text;

		/// <summary>
		/// Takes the last space-separated word as a number; for example, "Grand Total: 290" gives
		/// 290.
		/// </summary>
		static int Number(StandInDevice d, string name) => int.Parse(Text(d, name).Split(' ').Last());

		/// <summary>
		/// One turn: roll (then the given faces, if any), choose the box, save.
		/// </summary>
		static void Turn(StandInDevice d, string box, string save, params int[] dice)
		{
			d.Run("tap RollButton");
			if (dice.Length > 0)
			{
				// Without faces the random roll is kept, which suits the tests that check only
				// totals read back from the sheet.
				Dice(dice);
			}
			d.Run("tap " + box, "tap " + save);
		}

		StandInDevice Play(string idiom, int players = 2, int games = 1, string first = "Player1Button")
		{
			var d = Start(idiom);
			App.NumberOfPlayers = players;
			// More than one game is a premium choice in settings; the game only reads the number.
			App.NumberOfGames = games;
			d.Run("tap Play Game");
			// With one player there is no "Who Goes First?" choice to answer.
			if (players > 1)
			{
				d.Run("tap " + first);
			}
			return d;
		}

		[Fact]
		public void OnePlayerPlaysAWholeGameAndTheAlertAndHighScoresShowTheSheetTotal()
		{
			using var d = Start("phone");
			// Picking row 0 of the player list in settings gives the single-player sheet, which
			// has one save button and a "Player One" alert.
			d.Run("tap Settings", "pick NumPlayersListView 0", "back", "tap Play Game");
			foreach (var box in Boxes)
			{
				Turn(d, "G1" + box, "buttonSaveScore");
			}

			// The sheet's own total is the expected value, because the dice here are random.
			var total = Text(d, "G1GameTotal");
			Assert.Equal("Game Over", d.Alert?.Title);
			Assert.Equal("Player One: " + total, d.Alert.Message);
			Assert.Equal("Grand Total: " + total, Text(d, "GrandTotalLabel"));
			d.Run("OK", "back", "tap High Scores");
			Assert.Contains("| Player One | " + total, d.Screen);
			Assert.False(App.GameInProgress);
		}

		[Fact]
		public void TwoPlayersWithTwoGamesChooseWhoStartsAlternateAndEachFinishTheirColumns()
		{
			using var d = Start("tablet");
			App.NumberOfGames = 2;
			d.Run("tap Play Game");
			Assert.Contains("Who Goes First?", d.Screen);
			d.Run("tap Player2Button");
			Assert.DoesNotContain("Who Goes First?", d.Screen);

			// There are 52 turns: two players × two games × thirteen boxes. Player Two starts, so
			// even turns are Player Two's. The first 26 turns fill game 1. Each pair of turns uses
			// the same box; for example, k = 27 gives Player One, game 2, Boxes[13 % 13] = "Ones".
			for (var k = 0; k < 52; k++)
			{
				var player = k % 2 == 0 ? 2 : 1;
				Assert.Equal(player == 1 ? "Player One's Turn" : "Player Two's Turn", Text(d, "WhosTurnLabel"));
				Turn(d, "P" + player + "G" + (k / 26 + 1) + Boxes[k / 2 % 13], "buttonSaveScore" + player);
			}

			// Each player's expected grand total is the sum of their two game totals.
			var totals = new[] { 1, 2 }.Select(p => Number(d, "P" + p + "G1GameTotal") + Number(d, "P" + p + "G2GameTotal")).ToArray();
			Assert.Equal(totals[0], Number(d, "Player1GrandTotalLabel"));
			Assert.Equal(totals[1], Number(d, "Player2GrandTotalLabel"));
			Assert.Equal("Game Over", d.Alert?.Title);
			// The winner line comes first, then one "Player: total" line per player.
			var winner = totals[0] == totals[1] ? "It's a tie!" : (totals[0] > totals[1] ? "Player One" : "Player Two") + " wins!";
			Assert.Equal(winner + "\nPlayer One: " + totals[0] + "\nPlayer Two: " + totals[1], d.Alert.Message);
			d.Run("OK", "tap High Scores");
			Assert.Contains("| Player Two | " + totals[1], d.Screen);
		}

		[Fact]
		public void QuittingMidGameOffersResumeWhichRestoresTheSheetAndANewGameInstead()
		{
			using (var d = Play("tablet"))
			{
				// Chance scores the sum, 6+6+6+5+5 = 28. Player Two's Ones below score 1+1 = 2.
				Turn(d, "P1G1Chance", "buttonSaveScore1", 6, 6, 6, 5, 5);
				Turn(d, "P2G1Ones", "buttonSaveScore2", 1, 1, 2, 3, 4);
				// The quit comes after a roll but before a save. Start resets RollInProgress, so
				// the resumed turn shows three rolls again.
				d.Run("tap RollButton", "quit");
			}
			using (var d = Start("tablet"))
			{
				d.Run("tap Play Game");
				Assert.Equal("Game In Progress!", d.Alert?.Title);
				d.Run("Resume The Game");
				Assert.Equal("28", Text(d, "P1G1Chance"));
				Assert.Equal("2", Text(d, "P2G1Ones"));
				Assert.Equal("28", Text(d, "P1G1GameTotal"));
				Assert.Equal("Player One's Turn", Text(d, "WhosTurnLabel"));
				Assert.Equal("Rolls Left: 3", Text(d, "RollsLeftLabel"));
				d.Run("quit");
			}
			using (var d = Start("tablet"))
			{
				// Choosing a new game instead of resuming must bring back the first-player choice
				// and an empty sheet.
				d.Run("tap Play Game", "Start A New Game");
				Assert.Contains("Who Goes First?", d.Screen);
				Assert.Equal("", Text(d, "P1G1Chance"));
				Assert.Equal("Grand Total: 0", Text(d, "Player1GrandTotalLabel"));
			}
		}

		[Fact]
		public void NewGameFromTheGamePageClearsTheGameAndTheSavedGame()
		{
			using (var d = Play("phone"))
			{
				Turn(d, "G1Chance", "buttonSaveScore", 6, 6, 6, 5, 5);
				// "Yes" confirms the new game from the game page itself, which also drops the
				// saved game, so the next Play Game shows no resume alert.
				d.Run("tap NewGameButton", "Yes");
				Assert.IsType<Pages.PortraitGamePage>(d.Top);
				Assert.Contains("Who Goes First?", d.Screen);
				d.Run("tap Player1Button");
				Assert.Equal("", Text(d, "G1Chance"));
				Assert.False(App.GameInProgress);
				d.Run("quit");
			}
			using (var d = Start("phone"))
			{
				d.Run("tap Play Game");
				Assert.Null(d.Alert);
			}
		}

		/// <summary>
		/// Each row gives the five faces, then the thirteen shown values in Boxes order. For
		/// example, 1 1 1 2 2 gives Ones 3, Twos 4, Three of a Kind 7, Full House 25 and Chance 7.
		/// The row 1 2 3 5 6 has no run of four, so both straights show 0.
		/// </summary>
		[Theory]
		[InlineData("1 1 1 2 2", "3 4 0 0 0 0 7 0 25 0 0 0 7")]
		[InlineData("3 4 1 2 6", "1 2 3 4 0 6 0 0 0 30 0 0 16")]
		[InlineData("1 3 4 5 6", "1 0 3 4 5 6 0 0 0 30 0 0 19")]
		[InlineData("2 3 4 5 6", "0 2 3 4 5 6 0 0 0 30 40 0 20")]
		[InlineData("1 2 3 5 6", "1 2 3 0 5 6 0 0 0 0 0 0 17")]
		[InlineData("5 5 2 5 5", "0 2 0 0 20 0 22 22 0 0 0 0 22")]
		[InlineData("4 4 4 4 4", "0 0 0 20 0 0 20 20 0 0 0 50 20")]
		public void AfterARollTheOpenBoxesShowInRedWhatTheDiceWouldScore(string dice, string scores)
		{
			using var d = Play("phone", players: 1);
			d.Run("tap RollButton");
			Dice(dice.Split(' ').Select(int.Parse).ToArray());
			d.Run("tap G1Ones");

			// Every open box shows what these dice would score, not only the tapped one.
			Assert.Equal(scores, string.Join(" ", Boxes.Select(b => Text(d, "G1" + b))));
			// Red marks a value that is shown but not yet saved.
			Assert.Equal(Color.Red, d.Find<Label>("G1Chance").TextColor);
		}

		[Fact]
		public void TheUpperBonusOf35ComesWhenTheUpperBoxesReach63()
		{
			using var d = Play("phone", players: 1);
			for (var face = 1; face <= 5; face++)
			{
				// Three of each face from 1 to 5 gives 3+6+9+12+15 = 45 in the upper boxes, short
				// of 63.
				Turn(d, "G1" + Boxes[face - 1], "buttonSaveScore", face, face, face, 6, 6);
			}
			Assert.Equal("45", Text(d, "G1SubTotal"));
			Assert.Equal("0", Text(d, "G1Bonus"));
			// A saved box is drawn in black, unlike the red of unsaved values.
			Assert.Equal(Color.Black, d.Find<Label>("G1Fives").TextColor);

			Turn(d, "G1Sixes", "buttonSaveScore", 6, 6, 6, 1, 2);
			Assert.Equal("63", Text(d, "G1SubTotal"));
			// The sixes add 18, reaching 45 + 18 = 63, which earns the 35 bonus: 63 + 35 = 98. The
			// lower section is empty, so 98 is also the game total.
			Assert.Equal("35", Text(d, "G1Bonus"));
			Assert.Equal("98", Text(d, "G1UpperTotal"));
			Assert.Equal("98", Text(d, "G1UpperScore"));
			Assert.Equal("98", Text(d, "G1GameTotal"));
		}

		[Fact]
		public void AFurtherYatzyInAColumnWhoseYatzyHolds50Adds100()
		{
			using var d = Play("tablet", players: 1, games: 2);
			Turn(d, "P1G1Yatzy", "buttonSaveScore1", 5, 5, 5, 5, 5);
			Assert.Equal("0", Text(d, "P1G1YatzyBonus"));
			// Fives takes 25, and the yatzy of fives adds 100 to the bonus because the yatzy box
			// holds 50.
			Turn(d, "P1G1Fives", "buttonSaveScore1", 5, 5, 5, 5, 5);
			Turn(d, "P1G1Chance", "buttonSaveScore1", 2, 2, 2, 2, 2);
			// The yatzy of twos scored in Chance makes two extra yatzys, 200 in all. The lower
			// score is 50 + 10 + 200 = 260, and the game total is 260 + 25 = 285.
			Assert.Equal("200", Text(d, "P1G1YatzyBonus"));
			Assert.Equal("260", Text(d, "P1G1LowerScore"));
			Assert.Equal("285", Text(d, "P1G1GameTotal"));

			// A yatzy box scratched with 0 earns no bonus for later yatzys in its column.
			Turn(d, "P1G2Yatzy", "buttonSaveScore1", 1, 2, 3, 4, 6);
			// All ones scores Ones 5. No bonus follows because this column's yatzy box holds 0.
			// The grand total is therefore 285 + 5 = 290.
			Turn(d, "P1G2Ones", "buttonSaveScore1", 1, 1, 1, 1, 1);
			Assert.Equal("0", Text(d, "P1G2YatzyBonus"));
			Assert.Equal("Grand Total: 290", Text(d, "Player1GrandTotalLabel"));
			using var db = new SQLiteConnection(DbFile);
			// The two columns' bonus counts are packed as count0 + count1 × 10, so 2 means two
			// bonuses in game 1 and none in game 2.
			Assert.Equal(2, db.ExecuteScalar<int>("SELECT YatzyBonusArray0 + YatzyBonusArray1 * 10 FROM GameState"));
		}

		[Fact]
		public void HoldingWaitsForARollAFourthRollAndASaveWithNoBoxAreRefused()
		{
			using var d = Play("phone");
			// Before any roll, a tap on a die holds nothing, and a save with no box chosen is
			// refused with an alert.
			d.Run("tap Die1", "tap buttonSaveScore");
			Assert.False(d.Find<Label>("Die1Held").IsVisible);
			Assert.Equal("No Score Selected", d.Alert?.Title);
			d.Run("OK", "tap RollButton", "tap Die1");
			// The held die's image is remembered, so the next two rolls can be shown not to change
			// it.
			var held = d.Find<Image>("Die1").Source.ToString();
			d.Run("tap RollButton", "tap RollButton");
			Assert.True(d.Find<Label>("Die1Held").IsVisible);
			Assert.Equal(held, d.Find<Image>("Die1").Source.ToString());

			var sheet = d.Screen;
			// The three rolls are used up, so a fourth is refused.
			d.Run("tap RollButton");
			Assert.Equal("No Rolls Left", d.Alert?.Title);
			d.Run("OK", "tap buttonSaveScore");
			Assert.Equal("No Score Selected", d.Alert?.Title);
			d.Run("OK");
			// The refused roll and save left the whole screen unchanged.
			Assert.Equal(sheet, d.Screen);
		}

		[Fact]
		public void OnlyThePlayerWhoseTurnItIsChoosesAndSavesAndTheTurnThenPasses()
		{
			using var d = Play("tablet");
			d.Run("tap RollButton");
			Dice(3, 3, 3, 2, 2);
			// It is Player One's turn, so Player Two's save button is disabled; the device logs
			// the tap instead of running it.
			d.Run("tap P2G1Threes", "tap buttonSaveScore2");
			Assert.Contains("(buttonSaveScore2 is disabled)", d.Log);
			Assert.Equal("", Text(d, "P2G1Threes"));

			// A second box tap moves the selection: the first box's highlight clears and the new
			// box is highlighted.
			d.Run("tap P1G1Threes", "tap P1G1FullHouse");
			Assert.Equal(Color.Transparent, d.Find<Label>("P1G1Threes").BackgroundColor);
			Assert.NotEqual(Color.Transparent, d.Find<Label>("P1G1FullHouse").BackgroundColor);
			d.Run("tap buttonSaveScore1");
			Assert.Equal("25", Text(d, "P1G1FullHouse"));
			Assert.Equal("", Text(d, "P1G1Threes"));
			// After a save the turn passes and the roll count resets to three. The game stays in
			// progress.
			Assert.Equal("Player Two's Turn", Text(d, "WhosTurnLabel"));
			Assert.Equal("Rolls Left: 3", Text(d, "RollsLeftLabel"));
			Assert.True(App.GameInProgress);
		}

		[Fact]
		public void EqualTotalsEndInATie()
		{
			using var d = Play("phone", first: "Player2Button");
			for (var k = 0; k < 26; k++)
			{
				// Both players put 2 2 2 3 3 into each box in turn. That gives Twos 6, Threes 6,
				// Three of a Kind 12, Full House 25 and Chance 12, so 61 each.
				Turn(d, "G1" + Boxes[k / 2], "buttonSaveScore", 2, 2, 2, 3, 3);
			}
			Assert.StartsWith("It's a tie!\nPlayer One: 61\nPlayer Two: 61", d.Alert?.Message);
		}

		[Fact]
		public void ChangingThePlayersDuringAGameRestartsIt()
		{
			using var d = Play("phone");
			Turn(d, "G1Chance", "buttonSaveScore", 6, 6, 6, 5, 5);
			d.Run("back", "tap Settings", "pick NumPlayersListView 0");
			// Accepting the settings alert restarts the game, so Play Game shows no resume alert
			// and opens an empty one-player sheet.
			d.Run(d.Alert.Accept, "back", "tap Play Game");
			Assert.Null(d.Alert);
			Assert.Equal("", Text(d, "G1Chance"));
			Assert.Equal("Player One's Turn", Text(d, "WhosTurnLabel"));
			Assert.DoesNotContain("OtherPlayerNameLabel", d.Screen);
		}
	}
}
