using System.Collections.ObjectModel;
using Yatzy.Models;

namespace Yatzy.ViewModels
{
	/// <summary>
	/// The rows of the settings pages' four lists. The pages' handlers read the players' id or
	/// text, the games' id or text, the board's BoardName and the dice's DiceColor, so those
	/// values must stay exactly as written here.
	/// </summary>
	public partial class GamePlayViewModel
	{
		public ObservableCollection<NumberOfPlayers> NumberOfPlayersList { get; } = new ObservableCollection<NumberOfPlayers>();
		public ObservableCollection<NumberOfGames> NumberOfGamesList { get; } = new ObservableCollection<NumberOfGames>();
		public ObservableCollection<Board> BoardList { get; } = new ObservableCollection<Board>();
		public ObservableCollection<Dice> DiceColorList { get; } = new ObservableCollection<Dice>();

		void InitializeSettingsLists()
		{
			NumberOfPlayersList.Add(new NumberOfPlayers(0, "One Player"));
			NumberOfPlayersList.Add(new NumberOfPlayers(1, "Two Players"));

			NumberOfGamesList.Add(new NumberOfGames(0, "One", 1, false));
			NumberOfGamesList.Add(new NumberOfGames(1, "Two", 1, true));
			NumberOfGamesList.Add(new NumberOfGames(2, "Three", 1, true));

			// The four free boards are the ones the board handlers let through without premium.
			var boards = new[] { "Blue Felt", "Green Felt", "Red Felt", "Thanksgiving", "Black Metal", "Blue Marble", "Green Marble", "White Marble", "American Flag", "Wood Deck", "Stained Glass", "Sunset Forrest", "Holidays One", "Holidays Two", "Fireworks", "Sunrise", "Money", "Jelly Beans", "Strawberries", "Rocks", "Pastel Paradise" };
			for (var i = 0; i < boards.Length; i++)
			{
				// The row shows the board's image as the handlers name it, e.g. "bluefeltlandscape.png".
				var image = (boards[i].Replace(" ", string.Empty) + (App.Landscape ? "landscape.png" : "portrait.png")).ToLower();
				BoardList.Add(new Board(i, boards[i], boards[i], image, 1, i > 3));
			}

			// The first three sets are free; the others are the sets the boards use.
			var dice = new[] { "Blue / White", "Green / Red", "Red / White", "White / Black", "White / Red", "White / Blue", "Blue / Red", "Green / White" };
			for (var i = 0; i < dice.Length; i++)
			{
				DiceColorList.Add(new Dice
				{
					DiceColor = dice[i],
					DiceImage = (dice[i].Replace(" / ", string.Empty) + "6.png").ToLower(),
					DisplayName = dice[i],
					TextOpacity = 1,
					PremiumFeature = i > 2
				});
			}

			RefreshPremiumRows();
		}

		/// <summary>
		/// Dims the premium rows while App.Premium is false and shows them fully once it is true.
		/// </summary>
		void RefreshPremiumRows()
		{
			var opacity = App.Premium ? 1 : .5;

			foreach (var games in NumberOfGamesList)
			{
				games.TextOpacity = games.PremiumFeature ? opacity : 1;
			}

			foreach (var board in BoardList)
			{
				board.TextOpacity = board.PremiumFeature ? opacity : 1;
			}

			foreach (var dice in DiceColorList)
			{
				dice.TextOpacity = dice.PremiumFeature ? opacity : 1;
			}
		}
	}
}
