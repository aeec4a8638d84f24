using System.Windows.Input;
using MvvmHelpers;
using Xamarin.Forms;
using Yatzy.Models;

namespace Yatzy.ViewModels
{
	// SKELETON: the high score lists (issue 5) are filled in here.
	public partial class GamePlayViewModel
	{
		public ObservableRangeCollection<HighScore> OneGameHighScoresList { get; } = new ObservableRangeCollection<HighScore>();
		public ObservableRangeCollection<HighScore> TwoGameHighScoresList { get; } = new ObservableRangeCollection<HighScore>();
		public ObservableRangeCollection<HighScore> ThreeGameHighScoresList { get; } = new ObservableRangeCollection<HighScore>();
		public ObservableRangeCollection<WebsiteHighScore> WebsiteHighScoreList1 { get; } = new ObservableRangeCollection<WebsiteHighScore>();
		public ObservableRangeCollection<WebsiteHighScore> WebsiteHighScoreList2 { get; } = new ObservableRangeCollection<WebsiteHighScore>();
		public ObservableRangeCollection<WebsiteHighScore> WebsiteHighScoreList3 { get; } = new ObservableRangeCollection<WebsiteHighScore>();

		public ICommand LoadHighScoresCommand { get; private set; }
		public ICommand LoadWebsiteHighScoresCommand { get; private set; }

		void InitializeHighScores()
		{
			LoadHighScoresCommand = new Command(() => { });
			LoadWebsiteHighScoresCommand = new Command(() => { });
		}
	}
}
