using Xamarin.Forms;
using Yatzy.Resources;

namespace Yatzy.Pages
{
	/// <summary>
	/// The UWP high score page: the local and the website high scores as two tabs.
	/// </summary>
	public class HighScoresTabbedLandscapePage : TabbedPage
	{
		public HighScoresTabbedLandscapePage()
		{
			Children.Add(new LandscapeHighScorePage { Title = AppResources.YourTopFifty });
			Children.Add(new LandscapeWebsiteHighScorePage { Title = AppResources.GlobalTopFifty });
		}
	}
}
