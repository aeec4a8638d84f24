using System.Collections.ObjectModel;
using Yatzy.Models;

namespace Yatzy.ViewModels
{
	// SKELETON: the settings lists (issue 4) are filled in here.
	public partial class GamePlayViewModel
	{
		public ObservableCollection<NumberOfPlayers> NumberOfPlayersList { get; } = new ObservableCollection<NumberOfPlayers>();
		public ObservableCollection<NumberOfGames> NumberOfGamesList { get; } = new ObservableCollection<NumberOfGames>();
		public ObservableCollection<Board> BoardList { get; } = new ObservableCollection<Board>();
		public ObservableCollection<Dice> DiceColorList { get; } = new ObservableCollection<Dice>();

		void InitializeSettingsLists()
		{
		}

		void RefreshPremiumRows()
		{
		}
	}
}
