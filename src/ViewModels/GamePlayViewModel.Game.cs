using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using SQLite;
using Xamarin.Forms;
using Yatzy.Models;

namespace Yatzy.ViewModels
{
	/// <summary>
	/// The game: dice, rolls, score boxes, turns, totals, game over, and the saved game. Every page
	/// creates its own view model, so the game itself is static here and each instance only shows it.
	/// </summary>
	public partial class GamePlayViewModel
	{
		/// <summary>
		/// The scoring categories, in sheet order; each names a block of ScoreSheetColumn
		/// properties (OnesTotalValue, OnesTotalString, OnesAvailable ...).
		/// </summary>
		static readonly string[] Categories = { "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeKind", "FourKind", "FullHouse", "SmallStraight", "LargeStraight", "Yatzy", "Chance" };

		/// <summary>
		/// The view model properties a game step can change, raised after every step.
		/// </summary>
		static readonly string[] GameProperties = { nameof(G1), nameof(G2), nameof(G3), nameof(Die1Image), nameof(Die2Image), nameof(Die3Image), nameof(Die4Image), nameof(Die5Image), nameof(Die1Held), nameof(Die2Held), nameof(Die3Held), nameof(Die4Held), nameof(Die5Held), nameof(RollsLeftText), nameof(WhosTurnText), nameof(ChooserVisible), nameof(YatzyMessageVisible), nameof(Player1GrandTotal), nameof(Player2GrandTotal), nameof(GrandTotalText), nameof(OtherPlayerName), nameof(OtherPlayerScore), nameof(Player1SaveEnabled), nameof(Player2SaveEnabled), nameof(Game2Visible), nameof(Game3Visible), nameof(ScoreSheetColor), nameof(ScoreSheetGridColor), nameof(TopScoresColor) };

		// Sheet[player - 1, game - 1]: each player's column for each game.
		static readonly ScoreSheetColumn[,] Sheet = new ScoreSheetColumn[2, 3];
		static readonly int[] DiceFaces = { 1, 2, 3, 4, 5 };
		static readonly bool[] DiceHeld = new bool[5];
		// Yatzy bonuses counted per player and game, index (player - 1) * 3 + game - 1.
		static readonly int[] YatzyBonusArray = new int[6];
		static readonly Random random = new Random();
		static int RollNumber;
		static int SelectedGame;
		static string SelectedCategory;
		static bool ChoosingFirstPlayer;
		static bool GameIsOver;
		/// <summary>
		/// The app the static game belongs to; a new App (the app started again) starts from a
		/// fresh board, as a new process would.
		/// </summary>
		static Application GameApp;

		public ICommand DiceColorSwitchCommand { get; private set; }
		public ICommand WhosTurnCommand { get; private set; }
		public ICommand PlayerFirstCommand { get; private set; }
		public ICommand NewGameCommand { get; private set; }
		public ICommand LoadGameCommand { get; private set; }
		public ICommand RollDiceCommand { get; private set; }
		public ICommand HoldDieCommand { get; private set; }
		/// <summary>
		/// Takes a score box's name: "P1G2Ones" (player 1, game 2) or "G2Ones" (the player whose turn it is).
		/// </summary>
		public ICommand SelectScoreCommand { get; private set; }
		/// <summary>
		/// Takes the player whose button it is: "1", "2", or "0" for the player whose turn it is.
		/// </summary>
		public ICommand SaveScoreCommand { get; private set; }

		void InitializeGame()
		{
			if (GameApp != Application.Current)
			{
				GameApp = Application.Current;
				ResetBoard();
			}

			DiceColorSwitchCommand = new Command(RefreshGame);
			WhosTurnCommand = new Command(() => { UpdateBoxes(); RefreshGame(); });
			PlayerFirstCommand = new Command(PlayerFirst);
			NewGameCommand = new Command(ClearGame);
			LoadGameCommand = new Command(LoadGame);
			RollDiceCommand = new Command(RollDice);
			HoldDieCommand = new Command<string>(HoldDie);
			SelectScoreCommand = new Command<string>(SelectScore);
			SaveScoreCommand = new Command<string>(SaveScore);
		}

		/// <summary>
		/// Called by the settings pages when the number of players or games changes during a game.
		/// </summary>
		public Task RestartGame()
		{
			ClearGame();
			return Task.CompletedTask;
		}

		public ScoreSheetColumn P1G1 => Sheet[0, 0];
		public ScoreSheetColumn P1G2 => Sheet[0, 1];
		public ScoreSheetColumn P1G3 => Sheet[0, 2];
		public ScoreSheetColumn P2G1 => Sheet[1, 0];
		public ScoreSheetColumn P2G2 => Sheet[1, 1];
		public ScoreSheetColumn P2G3 => Sheet[1, 2];

		// The columns of the player whose turn it is (the portrait sheet).
		public ScoreSheetColumn G1 => Sheet[Turn - 1, 0];
		public ScoreSheetColumn G2 => Sheet[Turn - 1, 1];
		public ScoreSheetColumn G3 => Sheet[Turn - 1, 2];

		public string Die1Image => DieImage(0);
		public string Die2Image => DieImage(1);
		public string Die3Image => DieImage(2);
		public string Die4Image => DieImage(3);
		public string Die5Image => DieImage(4);

		public bool Die1Held => DiceHeld[0];
		public bool Die2Held => DiceHeld[1];
		public bool Die3Held => DiceHeld[2];
		public bool Die4Held => DiceHeld[3];
		public bool Die5Held => DiceHeld[4];

		public string RollsLeftText => "Rolls Left: " + (3 - RollNumber);
		public string WhosTurnText => PlayerName(Turn) + "'s Turn";
		public bool ChooserVisible => ChoosingFirstPlayer;
		public bool YatzyMessageVisible => RollNumber > 0 && IsYatzy();
		public string Player1GrandTotal => "Grand Total: " + GrandTotal(1);
		public string Player2GrandTotal => "Grand Total: " + GrandTotal(2);
		public string GrandTotalText => "Grand Total: " + GrandTotal(Turn);
		public string OtherPlayerName => PlayerName(3 - Turn);
		public string OtherPlayerScore => "Grand Total: " + GrandTotal(3 - Turn);
		public bool Player1SaveEnabled => Turn == 1;
		public bool Player2SaveEnabled => Turn == 2;
		public bool Game2Visible => App.NumberOfGames >= 2;
		public bool Game3Visible => App.NumberOfGames >= 3;
		public Color ScoreSheetColor => App.ScoreSheetColor;
		public Color ScoreSheetGridColor => App.ScoreSheetGridColor;
		public Color TopScoresColor => App.TopScoresColor;

		/// <summary>
		/// The player whose turn it is: 2 only when two play and App.PlayerTurn says 2.
		/// </summary>
		static int Turn => App.NumberOfPlayers > 1 && App.PlayerTurn == 2 ? 2 : 1;

		static string PlayerName(int player) => player == 1 ? App.Player1Name : App.Player2Name;

		static string DieImage(int die) => (App.DiceColor + DiceFaces[die] + ".png").ToLower();

		static int GrandTotal(int player) => Enumerable.Range(0, 3).Sum(g => Sheet[player - 1, g].GameTotalInt);

		static T Get<T>(ScoreSheetColumn column, string property) => (T)typeof(ScoreSheetColumn).GetProperty(property).GetValue(column);

		static void Set(ScoreSheetColumn column, string property, object value) => typeof(ScoreSheetColumn).GetProperty(property).SetValue(column, value);

		void RefreshGame()
		{
			foreach (var name in GameProperties)
			{
				OnPropertyChanged(name);
			}
		}

		/// <summary>
		/// With two players and App.New2PGame set, a new game waits for the first player to be
		/// chosen; otherwise the turn of App.PlayerTurn is readied. A finished or abandoned game
		/// (scores but no game in progress) is cleared first.
		/// </summary>
		void PlayerFirst()
		{
			ChoosingFirstPlayer = App.NumberOfPlayers > 1 && App.New2PGame;
			if (ChoosingFirstPlayer || (!App.GameInProgress && SavedBoxes() > 0))
			{
				ResetBoard();
			}
			// Settings may have changed the games or players since the page was made.
			if (!App.GameInProgress)
			{
				App.TotalTurns = App.NUMBEROFTURNS * App.NumberOfGames * App.NumberOfPlayers;
			}
			UpdateBoxes();
			RefreshGame();
		}

		void RollDice()
		{
			if (ChoosingFirstPlayer || GameIsOver)
			{
				return;
			}
			if (RollNumber >= 3)
			{
				Application.Current.MainPage.DisplayAlert("No Rolls Left", "You have rolled three times. Choose a box and save your score.", "OK");
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				if (!DiceHeld[i])
				{
					DiceFaces[i] = random.Next(1, 7);
				}
			}
			RollNumber++;
			App.RollInProgress = true;
			SelectedCategory = null;
			UpdateBoxes();
			RefreshGame();
		}

		void HoldDie(string die)
		{
			// Holding is possible only after the first roll.
			if (RollNumber == 0 || !int.TryParse(die, out int number) || number < 1 || number > 5)
			{
				return;
			}
			DiceHeld[number - 1] = !DiceHeld[number - 1];
			RefreshGame();
		}

		void SelectScore(string box)
		{
			if (string.IsNullOrEmpty(box) || RollNumber == 0)
			{
				return;
			}
			int player = Turn;
			if (box.StartsWith("P") && box.Length > 2)
			{
				player = box[1] - '0';
				box = box.Substring(2);
			}
			if (box.Length < 3 || box[0] != 'G')
			{
				return;
			}
			int game = box[1] - '0';
			string category = box.Substring(2);
			if (player != Turn || game < 1 || game > Math.Min(App.NumberOfGames, 3) || !Categories.Contains(category) || !Get<bool>(Sheet[player - 1, game - 1], category + "Available"))
			{
				return;
			}
			SelectedGame = game;
			SelectedCategory = category;
			UpdateBoxes();
		}

		void SaveScore(string button)
		{
			int.TryParse(button, out int player);
			if (ChoosingFirstPlayer || GameIsOver || (player != 0 && player != Turn))
			{
				return;
			}
			if (SelectedCategory == null)
			{
				Application.Current.MainPage.DisplayAlert("No Score Selected", "Please choose a box to score first.", "OK");
				return;
			}

			var column = Sheet[Turn - 1, SelectedGame - 1];
			// A further yatzy saved in a column whose Yatzy box already holds 50 earns 100.
			if (IsYatzy() && !column.YatzyAvailable && column.YatzyTotalValue == 50)
			{
				YatzyBonusArray[(Turn - 1) * 3 + SelectedGame - 1]++;
				column.YatzyBonusTotalValue += 100;
			}
			int value = ScoreFor(SelectedCategory);
			Set(column, SelectedCategory + "TotalValue", value);
			Set(column, SelectedCategory + "Available", false);
			UpdateTotals(column);

			// The next turn: the other player (two players) with fresh dice.
			SelectedCategory = null;
			RollNumber = 0;
			Array.Clear(DiceHeld, 0, 5);
			App.RollInProgress = false;
			App.PlayerTurn = App.NumberOfPlayers > 1 ? 3 - Turn : 1;

			if (SavedBoxes() >= App.TotalTurns)
			{
				GameOver();
			}
			else
			{
				App.GameInProgress = true;
				SaveGame();
				AppSettings.SaveSettings();
			}
			UpdateBoxes();
			RefreshGame();
		}

		/// <summary>
		/// Saves each player's grand total as a high score, names the winner, and removes the saved
		/// game. The final sheet stays shown until the next game starts.
		/// </summary>
		void GameOver()
		{
			GameIsOver = true;
			int total1 = GrandTotal(1);
			int total2 = GrandTotal(2);
			HighScore.SaveHighScores(App.Player1Name, total1, App.NumberOfGames);
			string message = App.Player1Name + ": " + total1;
			if (App.NumberOfPlayers > 1)
			{
				HighScore.SaveHighScores(App.Player2Name, total2, App.NumberOfGames);
				string result = total1 == total2 ? "It's a tie!" : (total1 > total2 ? App.Player1Name : App.Player2Name) + " wins!";
				message = result + "\n" + message + "\n" + App.Player2Name + ": " + total2;
				// The next game on this page starts with the choice of first player.
				App.New2PGame = true;
			}
			App.Gameover = true;
			DeleteSavedGame();
			App.GameInProgress = false;
			AppSettings.SaveSettings();
			Application.Current.MainPage.DisplayAlert("Game Over", message, "OK");
		}

		/// <summary>
		/// Clears the game: scores, dice, turns, the saved game and GameInProgress.
		/// </summary>
		void ClearGame()
		{
			ResetBoard();
			DeleteSavedGame();
			App.GameInProgress = false;
			App.RollInProgress = false;
			App.New2PGame = App.NumberOfPlayers > 1;
			App.TotalTurns = App.NUMBEROFTURNS * App.NumberOfGames * App.NumberOfPlayers;
			AppSettings.SaveSettings();
			UpdateBoxes();
			RefreshGame();
		}

		static void ResetBoard()
		{
			for (int p = 0; p < 2; p++)
			{
				for (int g = 0; g < 3; g++)
				{
					if (Sheet[p, g] == null)
					{
						Sheet[p, g] = new ScoreSheetColumn { ColumnName = "Player" + (p + 1) + "Game" + (g + 1) };
					}
					var column = Sheet[p, g];
					foreach (var category in Categories)
					{
						Set(column, category + "TotalValue", 0);
						Set(column, category + "Available", true);
					}
					column.YatzyBonusTotalValue = 0;
					column.YatzyBonusString = column.SubTotal = column.Bonus = column.UpperTotal = column.UpperScore = column.LowerScore = column.GameTotal = "";
					column.GameTotalInt = 0;
				}
			}
			Array.Clear(YatzyBonusArray, 0, 6);
			Array.Clear(DiceHeld, 0, 5);
			for (int i = 0; i < 5; i++)
			{
				DiceFaces[i] = i + 1;
			}
			RollNumber = 0;
			SelectedCategory = null;
			GameIsOver = false;
			UpdateBoxes();
		}

		/// <summary>
		/// Sets every box from its state: saved boxes show their value in black; in the enabled
		/// columns of the player whose turn it is, after a roll, the open boxes show in red what the
		/// dice would score and can be chosen; other open boxes are blank.
		/// </summary>
		static void UpdateBoxes()
		{
			for (int p = 1; p <= 2; p++)
			{
				for (int g = 1; g <= 3; g++)
				{
					var column = Sheet[p - 1, g - 1];
					column.ColumnEnabled = p == Turn && g <= App.NumberOfGames && !GameIsOver && !ChoosingFirstPlayer;
					bool open = column.ColumnEnabled && RollNumber > 0;
					foreach (var category in Categories)
					{
						bool available = Get<bool>(column, category + "Available");
						bool selected = available && open && SelectedGame == g && SelectedCategory == category;
						Set(column, category + "Enabled", available && open);
						Set(column, category + "Selected", selected);
						Set(column, category + "Color", available ? Color.Red : Color.Black);
						Set(column, category + "BackColor", selected ? Color.Yellow : Color.Transparent);
						Set(column, category + "TotalString", !available ? Get<int>(column, category + "TotalValue").ToString() : open ? ScoreFor(category).ToString() : "");
					}
				}
			}
		}

		static void UpdateTotals(ScoreSheetColumn column)
		{
			int subTotal = Categories.Take(6).Sum(c => Get<int>(column, c + "TotalValue"));
			int bonus = subTotal >= 63 ? 35 : 0;
			int lower = Categories.Skip(6).Sum(c => Get<int>(column, c + "TotalValue")) + column.YatzyBonusTotalValue;
			column.SubTotal = subTotal.ToString();
			column.Bonus = bonus.ToString();
			column.UpperTotal = column.UpperScore = (subTotal + bonus).ToString();
			column.YatzyBonusString = column.YatzyBonusTotalValue.ToString();
			column.LowerScore = lower.ToString();
			column.GameTotalInt = subTotal + bonus + lower;
			column.GameTotal = column.GameTotalInt.ToString();
		}

		static bool IsYatzy() => DiceFaces.All(f => f == DiceFaces[0]);

		/// <summary>
		/// What the dice score in a category (no joker rule).
		/// </summary>
		static int ScoreFor(string category)
		{
			var counts = new int[7];
			foreach (var face in DiceFaces)
			{
				counts[face]++;
			}
			int sum = DiceFaces.Sum();
			bool Run(int from, int length) => Enumerable.Range(from, length).All(f => counts[f] > 0);
			int upper = Array.IndexOf(Categories, category) + 1;
			if (upper >= 1 && upper <= 6)
			{
				return upper * counts[upper];
			}
			switch (category)
			{
				case "ThreeKind":
					return counts.Max() >= 3 ? sum : 0;
				case "FourKind":
					return counts.Max() >= 4 ? sum : 0;
				case "FullHouse":
					return counts.Contains(3) && counts.Contains(2) ? 25 : 0;
				case "SmallStraight":
					return Run(1, 4) || Run(2, 4) || Run(3, 4) ? 30 : 0;
				case "LargeStraight":
					return Run(1, 5) || Run(2, 5) ? 40 : 0;
				case "Yatzy":
					return IsYatzy() ? 50 : 0;
				default:
					return sum;
			}
		}

		/// <summary>
		/// Boxes saved so far in the columns being played; the game is over when they reach App.TotalTurns.
		/// </summary>
		static int SavedBoxes()
		{
			int saved = 0;
			for (int p = 0; p < Math.Min(App.NumberOfPlayers, 2); p++)
			{
				for (int g = 0; g < Math.Min(App.NumberOfGames, 3); g++)
				{
					saved += Categories.Count(c => !Get<bool>(Sheet[p, g], c + "Available"));
				}
			}
			return saved;
		}

		static void SaveGame()
		{
			using (SQLiteConnection conn = new SQLiteConnection(App.DbPath))
			{
				conn.CreateTable<GameState>();
				conn.InsertOrReplace(new GameState
				{
					_id = 0,
					PlayerTurn = App.PlayerTurn,
					RollNumber = RollNumber,
					YatzyBonusArray0 = YatzyBonusArray[0],
					YatzyBonusArray1 = YatzyBonusArray[1],
					YatzyBonusArray2 = YatzyBonusArray[2],
					YatzyBonusArray3 = YatzyBonusArray[3],
					YatzyBonusArray4 = YatzyBonusArray[4],
					YatzyBonusArray5 = YatzyBonusArray[5],
					TotalTurns = App.TotalTurns,
					Player1Game1Json = JsonConvert.SerializeObject(Sheet[0, 0]),
					Player1Game2Json = JsonConvert.SerializeObject(Sheet[0, 1]),
					Player1Game3Json = JsonConvert.SerializeObject(Sheet[0, 2]),
					Player2Game1Json = JsonConvert.SerializeObject(Sheet[1, 0]),
					Player2Game2Json = JsonConvert.SerializeObject(Sheet[1, 1]),
					Player2Game3Json = JsonConvert.SerializeObject(Sheet[1, 2])
				});
			}
		}

		static void DeleteSavedGame()
		{
			using (SQLiteConnection conn = new SQLiteConnection(App.DbPath))
			{
				conn.CreateTable<GameState>();
				conn.DeleteAll<GameState>();
			}
		}

		/// <summary>
		/// Restores the saved game, so play continues with the turn it was saved at.
		/// </summary>
		void LoadGame()
		{
			GameState state;
			using (SQLiteConnection conn = new SQLiteConnection(App.DbPath))
			{
				conn.CreateTable<GameState>();
				state = conn.Table<GameState>().FirstOrDefault();
			}
			ResetBoard();
			ChoosingFirstPlayer = false;
			if (state != null)
			{
				App.PlayerTurn = state.PlayerTurn;
				RollNumber = state.RollNumber;
				App.TotalTurns = state.TotalTurns;
				var counts = new[] { state.YatzyBonusArray0, state.YatzyBonusArray1, state.YatzyBonusArray2, state.YatzyBonusArray3, state.YatzyBonusArray4, state.YatzyBonusArray5 };
				Array.Copy(counts, YatzyBonusArray, 6);
				var json = new[] { state.Player1Game1Json, state.Player1Game2Json, state.Player1Game3Json, state.Player2Game1Json, state.Player2Game2Json, state.Player2Game3Json };
				for (int i = 0; i < 6; i++)
				{
					if (!string.IsNullOrEmpty(json[i]))
					{
						JsonConvert.PopulateObject(json[i], Sheet[i / 3, i % 3]);
					}
				}
			}
			UpdateBoxes();
			RefreshGame();
		}
	}
}
