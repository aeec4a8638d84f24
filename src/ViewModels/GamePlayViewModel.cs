using System.Windows.Input;
using MvvmHelpers;
using Xamarin.Forms;
using Yatzy.Resources;

namespace Yatzy.ViewModels
{
	/// <summary>
	/// The view model every page creates from its XAML. App-wide state stays in App's static
	/// fields and in the database; what a game must keep between pages is static here.
	/// </summary>
	public partial class GamePlayViewModel : BaseViewModel
	{
		Color titleTextColor;
		Color headerTextColor;
		Color buttonColor;
		Color buttonTextColor;
		Color highScoresTint;
		double titleFontSize;
		double headerFontSize;
		double buttonFontSize;
		double settingsFontSize;
		double rollsLeftFontSize;
		double highScoreFontSize;
		double whosTurnFontSize;
		double premiumTitleFontSize;
		double premiumImagesHeight;
		double userGuideImagesWidth;

		public GamePlayViewModel()
		{
			UpdateSettingsCommand = new Command(UpdateSettings);
			UpdatePremiumSettingsCommand = new Command(UpdatePremiumSettings);
			InitializeGame();
			InitializeSettingsLists();
			InitializeHighScores();
			UpdateSettings();
		}

		public ICommand UpdateSettingsCommand { get; }

		public ICommand UpdatePremiumSettingsCommand { get; }

		public Color TitleTextColor
		{
			get { return titleTextColor; }
			set { SetProperty(ref titleTextColor, value); }
		}

		public Color HeaderTextColor
		{
			get { return headerTextColor; }
			set { SetProperty(ref headerTextColor, value); }
		}

		public Color ButtonColor
		{
			get { return buttonColor; }
			set { SetProperty(ref buttonColor, value); }
		}

		public Color ButtonTextColor
		{
			get { return buttonTextColor; }
			set { SetProperty(ref buttonTextColor, value); }
		}

		/// <summary>
		/// The shade behind high score, guide and combo box panels: dark while
		/// App.HighScoresDarkTint is set, light otherwise.
		/// </summary>
		public Color HighScoresTint
		{
			get { return highScoresTint; }
			set { SetProperty(ref highScoresTint, value); }
		}

		public double TitleFontSize
		{
			get { return titleFontSize; }
			set { SetProperty(ref titleFontSize, value); }
		}

		public double HeaderFontSize
		{
			get { return headerFontSize; }
			set { SetProperty(ref headerFontSize, value); }
		}

		public double ButtonFontSize
		{
			get { return buttonFontSize; }
			set { SetProperty(ref buttonFontSize, value); }
		}

		public double SettingsFontSize
		{
			get { return settingsFontSize; }
			set { SetProperty(ref settingsFontSize, value); }
		}

		public double RollsLeftFontSize
		{
			get { return rollsLeftFontSize; }
			set { SetProperty(ref rollsLeftFontSize, value); }
		}

		public double HighScoreFontSize
		{
			get { return highScoreFontSize; }
			set { SetProperty(ref highScoreFontSize, value); }
		}

		public double WhosTurnFontSize
		{
			get { return whosTurnFontSize; }
			set { SetProperty(ref whosTurnFontSize, value); }
		}

		public double PremiumTitleFontSize
		{
			get { return premiumTitleFontSize; }
			set { SetProperty(ref premiumTitleFontSize, value); }
		}

		public double PremiumImagesHeight
		{
			get { return premiumImagesHeight; }
			set { SetProperty(ref premiumImagesHeight, value); }
		}

		public double UserGuideImagesWidth
		{
			get { return userGuideImagesWidth; }
			set { SetProperty(ref userGuideImagesWidth, value); }
		}

		// The start pages' menu, in the order they wire it, read in the current culture.
		public string MenuButton1 => AppResources.PlayGame;
		public string MenuButton2 => AppResources.Settings;
		public string MenuButton3 => AppResources.RateUs;
		public string MenuButton4 => AppResources.UserGuide;
		public string MenuButton5 => AppResources.HighScores;
		public string MenuButton6 => AppResources.WebsiteHighScores;
		public string MenuButton7 => AppResources.VisitWebsite;
		public string MenuButton8 => AppResources.PremiumUpgrade;
		public string MenuButton9 => AppResources.XboxSignIn;

		// The rate-us popup: title, rate button, two lines and contact button.
		public string RateUs1 => AppResources.RateUsTitle;
		public string RateUs2 => AppResources.RateUsButton;
		public string RateUs3 => AppResources.RateUsLine1;
		public string RateUs4 => AppResources.RateUsLine2;
		public string RateUs5 => AppResources.ContactUs;

		/// <summary>
		/// Colours follow App's settings; font sizes follow the idiom and the page size, which
		/// the pages store in App.PageWidth and App.PageHeight once laid out.
		/// </summary>
		void UpdateSettings()
		{
			TitleTextColor = App.TitleColor;
			HeaderTextColor = App.MessageColor;
			ButtonColor = App.ButtonColor;
			ButtonTextColor = App.ButtonTextColor;
			HighScoresTint = App.HighScoresDarkTint ? Color.FromRgba(0, 0, 0, 0.6) : Color.FromRgba(255, 255, 255, 0.6);

			// The shorter side of the page sets the scale; before layout the page size is unknown
			// and the idiom's usual size is taken.
			var side = System.Math.Min(App.PageWidth, App.PageHeight);
			if (side <= 0)
			{
				side = Device.Idiom == TargetIdiom.Phone ? 360 : 768;
			}
			var scale = side / 360.0;

			TitleFontSize = 24 * scale;
			HeaderFontSize = 18 * scale;
			ButtonFontSize = 16 * scale;
			SettingsFontSize = 16 * scale;
			RollsLeftFontSize = 14 * scale;
			HighScoreFontSize = 14 * scale;
			WhosTurnFontSize = 16 * scale;
			PremiumTitleFontSize = 20 * scale;
			PremiumImagesHeight = 60 * scale;
			UserGuideImagesWidth = 150 * scale;
			foreach (var name in new[] { nameof(MenuButton1), nameof(MenuButton2), nameof(MenuButton3), nameof(MenuButton4), nameof(MenuButton5), nameof(MenuButton6), nameof(MenuButton7), nameof(MenuButton8), nameof(MenuButton9), nameof(RateUs1), nameof(RateUs2), nameof(RateUs3), nameof(RateUs4), nameof(RateUs5) })
			{
				OnPropertyChanged(name);
			}
		}

		/// <summary>
		/// Saves App.Premium and refreshes what depends on it.
		/// </summary>
		void UpdatePremiumSettings()
		{
			Models.AppSettings.SaveSettings();
			RefreshPremiumRows();
			UpdateSettings();
		}
	}
}
