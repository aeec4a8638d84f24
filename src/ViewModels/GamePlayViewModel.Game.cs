using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Yatzy.ViewModels
{
	// SKELETON: the game (issue 3) is filled in here.
	public partial class GamePlayViewModel
	{
		public ICommand DiceColorSwitchCommand { get; private set; }
		public ICommand WhosTurnCommand { get; private set; }
		public ICommand PlayerFirstCommand { get; private set; }
		public ICommand NewGameCommand { get; private set; }
		public ICommand LoadGameCommand { get; private set; }

		void InitializeGame()
		{
			DiceColorSwitchCommand = new Command(() => { });
			WhosTurnCommand = new Command(() => { });
			PlayerFirstCommand = new Command(() => { });
			NewGameCommand = new Command(() => { });
			LoadGameCommand = new Command(() => { });
		}

		public Task RestartGame()
		{
			return Task.CompletedTask;
		}
	}
}
