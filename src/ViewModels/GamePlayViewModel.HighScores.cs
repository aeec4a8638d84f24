using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmHelpers;
using SQLite;
using Xamarin.Forms;
using Yatzy.Models;
using Yatzy.Services;

namespace Yatzy.ViewModels
{
	// The local high score lists (from the HighScores table) and the global ones (from the game's website).
	public partial class GamePlayViewModel
	{
		/// <summary>
		/// Holds the app's one HttpClient, shared by every page's view model.
		/// </summary>
		static readonly RestService restService = new RestService();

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
			LoadHighScoresCommand = new Command(LoadHighScores);
			LoadWebsiteHighScoresCommand = new Command(async () => await LoadWebsiteHighScores());
		}

		/// <summary>
		/// Fills the three local lists from the HighScores table, highest score first. The rows
		/// are replaced, so the pages can run it again on every appearing.
		/// </summary>
		void LoadHighScores()
		{
			IsBusy = true;
			try
			{
				using (SQLiteConnection conn = new SQLiteConnection(App.DbPath))
				{
					// A fresh database has no HighScores table until the first game is saved.
					conn.CreateTable<HighScore>();

					OneGameHighScoresList.ReplaceRange(conn.Table<HighScore>().Where(w => w.NumberOfGames == 1).OrderByDescending(o => o.Score).ToList());
					TwoGameHighScoresList.ReplaceRange(conn.Table<HighScore>().Where(w => w.NumberOfGames == 2).OrderByDescending(o => o.Score).ToList());
					ThreeGameHighScoresList.ReplaceRange(conn.Table<HighScore>().Where(w => w.NumberOfGames == 3).OrderByDescending(o => o.Score).ToList());
				}
			}
			finally
			{
				IsBusy = false;
			}
		}

		/// <summary>
		/// Fills the three global lists (one, two and three games) from the game's website. With
		/// no network nothing is fetched; a site that fails gives empty lists.
		/// </summary>
		async Task LoadWebsiteHighScores()
		{
			// The pages run this from the constructor and again on appearing: one fetch at a time.
			if (IsBusy || App.NoNetwork)
			{
				return;
			}

			IsBusy = true;
			try
			{
				WebsiteHighScoreList1.ReplaceRange(await restService.GetWebsiteHighScoresAsync(1));
				WebsiteHighScoreList2.ReplaceRange(await restService.GetWebsiteHighScoresAsync(2));
				WebsiteHighScoreList3.ReplaceRange(await restService.GetWebsiteHighScoresAsync(3));
			}
			finally
			{
				IsBusy = false;
			}
		}
	}
}
