/*
 * Lets players change game settings in a landscape layout: language, number of players and games,
 * player names and avatars. It also shows the current dice and score sheet colours. Each choice is
 * written straight into static App fields. PageSetup loads those fields into the controls when the
 * page is built and again on every appearance, and OnDisappearing saves them through
 * AppSettings.SaveSettings. The count handlers ask for confirmation while a game or roll is in
 * progress and then have the view model restart the game. Choosing an avatar swaps the main grid
 * for a picker and back, with PlayerAvatarNumber recording which player was tapped in between.
 */
namespace Yatzy.Pages
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Resources;
	using Microsoft.AppCenter.Analytics;
	using Plugin.InAppBilling;
	using Plugin.Multilingual;
	using Syncfusion.XForms.ComboBox;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Yatzy.Helpers;
	using Yatzy.Models;
	using Yatzy.Services;
	using Yatzy.ViewModels;
	using YatzyResource = Yatzy.Resources;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LandscapeSettingsPage : ContentPage
	{
		/// <summary>
		/// Base name of the string resources that resmgr reads, looked up in the assembly that
		/// holds TranslateExtension.
		/// </summary>
		private const string ResourceId = "Yatzy.Resources.AppResources";
		private GamePlayViewModel Gvm;
		/// <summary>
		/// ClassId of the avatar image last tapped; SelectAvatar uses it to decide which player
		/// gets the picked image.
		/// </summary>
		private string PlayerAvatarNumber;
		private bool windowed = true;
		private string TypeOfColor;
		private YatzyIAP IAP = new YatzyIAP();
		/// <summary>
		/// Rebuilt by PageSetup on each appearance; ci is also replaced when the language changes,
		/// so labels use the active culture.
		/// </summary>
		private ResourceManager resmgr;
		private CultureInfo ci;

		public LandscapeSettingsPage()
		{
			this.InitializeComponent();
			App.AdPage = "LandscapeSettingsPage";
			// The rows of the four lists come from the builders in LandscapeSettingsPage.Templates.cs.
			this.NumPlayersListView.ItemTemplate = CreateNumberOfPlayersItemTemplate();
			this.NumGamesListView.ItemTemplate = CreateNumberOfGamesItemTemplate();
			this.BoardListView.ItemTemplate = CreateBoardItemTemplate();
			this.DiceColorListView.ItemTemplate = CreateDiceColorItemTemplate();

			// Gvm is whatever the XAML set as BindingContext; PageSetup skips the view model call
			// when it is null.
			this.Gvm = this.BindingContext as GamePlayViewModel;
			this.PageSetup();
		}

		private async void OnUpdateLanguageClicked(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
		{
			// Kept so the culture can be put back if the user cancels the confirmation popup.
			var currentLanguage = YatzyResource.AppResources.Culture;
			var englishName = string.Empty;

			// Combo box positions 0 to 11 map to the languages in alphabetical order; any other
			// index leaves the culture unchanged.
			switch (this.comboBox.SelectedIndex)
			{
				case 0:
					englishName = "Dutch";
					break;
				case 1:
					englishName = "English";
					break;
				case 2:
					englishName = "French";
					break;
				case 3:
					englishName = "German";
					break;
				case 4:
					englishName = "Italian";
					break;
				case 5:
					englishName = "Japanese";
					break;
				case 6:
					englishName = "Korean";
					break;
				case 7:
					englishName = "Portuguese";
					break;
				case 8:
					englishName = "Romanian";
					break;
				case 9:
					englishName = "Russian";
					break;
				case 10:
					englishName = "Spanish";
					break;
				case 11:
					englishName = "Swedish";
					break;
				default:
					return;
			}

			// Takes the first neutral culture whose English name contains the chosen name, so the
			// list must hold such a culture. The culture is switched before the popup so the popup
			// is already shown in the new language.
			CrossMultilingual.Current.CurrentCultureInfo = CrossMultilingual.Current.NeutralCultureInfoList.ToList().First(element => element.EnglishName.Contains(englishName));
			YatzyResource.AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;
			this.ci = CrossMultilingual.Current.CurrentCultureInfo;

			var title = this.resmgr.GetString("PopupTitle", this.ci);
			// The language name itself is a resource key, so "German" is looked up and shown in
			// the newly chosen culture.
			var message = this.resmgr.GetString("PopupMessage", this.ci) + " " + this.resmgr.GetString("Game", this.ci) + " " + this.resmgr.GetString("to", this.ci) + " " + this.resmgr.GetString(englishName, this.ci);
			var accept = this.resmgr.GetString("Okay", this.ci);
			var cancel = this.resmgr.GetString("Cancel", this.ci);
			var answer = await this.DisplayAlert(title, message, accept, cancel);

			if (answer)
			{
				// UWP shows this page modally, so it is closed with PopModalAsync there; other
				// platforms pop it from the navigation stack.
				if (Device.RuntimePlatform == "UWP")
				{
					Analytics.TrackEvent("Landscape Changed Language to " + englishName + " (UWP)", null);
					await this.Navigation.PopModalAsync();
				}
				else
				{
					Analytics.TrackEvent("Landscape Changed Language to " + englishName + " (Non UWP)", null);
					await this.Navigation.PopAsync();
				}
			}
			else
			{
				// Declining restores the culture saved at the start, so the app text is unchanged.
				CrossMultilingual.Current.CurrentCultureInfo = currentLanguage;
				YatzyResource.AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;
				this.ci = CrossMultilingual.Current.CurrentCultureInfo;
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			this.PageSetup();
		}

		private void PageSetup()
		{
			// A new ResourceManager is created each time, and ci is reread so labels follow any
			// culture set since the last appearance.
			this.resmgr = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
			this.ci = CrossMultilingual.Current.CurrentCultureInfo;
			this.BackgroundImageSource = App.BoardImageLandscape;

			this.NumberOfPlayersLabel.Text = this.resmgr.GetString("NumberOfPlayers", this.ci) + App.NumberOfPlayers;
			this.NumberOfGamesLabel.Text = this.resmgr.GetString("NumberOfGames", this.ci) + App.NumberOfGames;
			// The dice preview is the colour name plus "6.png", lowercased, so a colour of "Red"
			// gives "red6.png".
			this.SelectedImageDie.Source = (App.DiceColor + "6.png").ToLower();

			if (Device.RuntimePlatform == "UWP")
			{
				this.SettingsBackButton.IsVisible = true;
			}
			else
			{
				this.SettingsBackButton.IsVisible = false;

				// The ad tap handler is only attached for free users off UWP; UWP neither shows
				// the back button as hidden nor wires the ad link. PageSetup runs on every
				// appearance, so a handler already attached is not added again.
				if (!App.Premium && !this.HTAd.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
				{
					var tapGestureRecognizer = new TapGestureRecognizer();
					tapGestureRecognizer.Tapped += (s, e) =>
					{
						if (Device.RuntimePlatform == "iOS")
						{
							Device.OpenUri(new System.Uri("itms-apps://itunes.apple.com/us/app/huntertracker/id1313925891?ls=1&mt=8"));
						}
						else if (Device.RuntimePlatform == "Android")
						{
							Device.OpenUri(new System.Uri("market://details?id=com.ixnevik.HunterTracker"));
						}
					};

					this.HTAd.GestureRecognizers.Add(tapGestureRecognizer);
				}
			}

			if (App.Premium)
			{
				this.AdStackLayout.IsVisible = false;
				// Free users see both colour captions at 0.6 opacity; premium users see them at
				// full opacity and with no ad panel.
				this.BackgroundColorText.Opacity = 1;
				this.GridColorText.Opacity = 1;
			}
			else
			{
				this.AdStackLayout.IsVisible = true;
				this.BackgroundColorText.Opacity = .6;
				this.GridColorText.Opacity = .6;
			}

			// Blank names fall back to fixed defaults, so the placeholders and labels never show
			// empty text.
			if (string.IsNullOrWhiteSpace(App.Player1Name))
			{
				App.Player1Name = "Player One";
			}

			if (string.IsNullOrWhiteSpace(App.Player2Name))
			{
				App.Player2Name = "Player Two";
			}

			this.PlayerOneName.Placeholder = App.Player1Name;
			this.PlayerOneNameLabel.Text = App.Player1Name;
			this.PlayerTwoName.Placeholder = App.Player2Name;
			this.PlayerTwoNameLabel.Text = App.Player2Name;

			if (App.NumberOfPlayers == 1)
			{
				this.PlayerOneName.IsVisible = true;
				this.PlayerOneNameLabel.IsVisible = true;
				this.Player2Avatar.IsVisible = false;
				this.PlayerTwoName.IsVisible = false;
				this.PlayerTwoNameLabel.IsVisible = false;
			}
			else
			{
				this.PlayerOneName.IsVisible = true;
				this.PlayerOneNameLabel.IsVisible = true;
				this.Player2Avatar.IsVisible = true;
				this.PlayerTwoName.IsVisible = true;
				this.PlayerTwoNameLabel.IsVisible = true;
			}

			// Removing the handler before adding it keeps one subscription, because PageSetup runs
			// on every appearance.
			this.SizeChanged -= this.LandscapeSettingsPage_SizeChanged;
			this.SizeChanged += this.LandscapeSettingsPage_SizeChanged;

			if (this.Gvm != null)
			{
				if (this.Gvm.UpdateSettingsCommand.CanExecute(null))
				{
					this.Gvm.UpdateSettingsCommand.Execute(null);
				}
			}

			// If either avatar is blank, both are reset to the default pair, not only the blank
			// one.
			if (string.IsNullOrWhiteSpace(App.Player1Avatar) || string.IsNullOrWhiteSpace(App.Player2Avatar))
			{
				App.Player1Avatar = "Tiger.png";
				App.Player2Avatar = "Orangatang.png";
			}

			this.Player1Avatar.Source = App.Player1Avatar;
			this.Player2Avatar.Source = App.Player2Avatar;

			this.BackgroundColorButton.BackgroundColor = App.ScoreSheetColor;
			this.GridColorButton.BackgroundColor = App.ScoreSheetGridColor;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Detaches the size handler that PageSetup attaches, then saves every App setting
			// changed on this page.
			this.SizeChanged -= this.LandscapeSettingsPage_SizeChanged;
			AppSettings.SaveSettings();
		}

		public async void BackButtonClicked(object sender, EventArgs e)
		{
			await this.Navigation.PopModalAsync();
		}

		private void OnAvatarTapGestureRecognizerTapped(object sender, EventArgs args)
		{
			// The tapped image's ClassId names the player slot, and the main grid is hidden while
			// the picker is open.
			this.PlayerAvatarNumber = ((Image)sender).ClassId;

			this.MainSettingsGrid.IsVisible = false;
			this.AvatarPicker.IsVisible = true;
		}

		private void SelectAvatar(object sender, EventArgs args)
		{
			// Only "Player1Avatar" selects player one; any other slot value updates player two.
			// The picked image's ClassId plus ".png" is the file name.
			if (this.PlayerAvatarNumber == "Player1Avatar")
			{
				App.Player1Avatar = ((Image)sender).ClassId + ".png";
				this.Player1Avatar.Source = App.Player1Avatar;
			}
			else
			{
				App.Player2Avatar = ((Image)sender).ClassId + ".png";
				this.Player2Avatar.Source = App.Player2Avatar;
			}

			this.AvatarPicker.IsVisible = false;
			this.MainSettingsGrid.IsVisible = true;
		}

		public void OnPlayerOneNameChange(object sender, EventArgs e)
		{
			// Runs on each edit; clearing the entry puts back the default name, not an empty one.
			App.Player1Name = this.PlayerOneName.Text;

			if (string.IsNullOrWhiteSpace(App.Player1Name))
			{
				App.Player1Name = "Player One";
			}

			this.PlayerOneNameLabel.Text = App.Player1Name;
		}

		public void OnPlayerTwoNameChange(object sender, EventArgs e)
		{
			App.Player2Name = this.PlayerTwoName.Text;

			if (string.IsNullOrWhiteSpace(App.Player2Name))
			{
				App.Player2Name = "Player Two";
			}

			this.PlayerTwoNameLabel.Text = App.Player2Name;
		}

		public async void OnNumPlayersItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
		{
			var players = 0;
			var answer = false;

			var item = e.SelectedItem as NumberOfPlayers;
			// Clearing SelectedItem later in this handler raises the event again with a null item,
			// and this return ignores it.
			if (e.SelectedItem == null)
			{
				return;
			}

			// Ids 0, 1 and 2 become 1, 2 and 3 players; any other id leaves players at 0, which
			// never equals App.NumberOfPlayers and so falls through to set zero players.
			switch (item?._id)
			{
				case 0:
					players = 1;
					break;
				case 1:
					players = 2;
					break;
				case 2:
					players = 3;
					break;
			}

			// Picking the current count only shows a notice; the game and its turn total stay as
			// they are.
			if (players == App.NumberOfPlayers)
			{
				var title = YatzyResource.AppResources.GameSet + item?.NumberPlayersString;
				var accept = YatzyResource.AppResources.Okay;
				await this.DisplayAlert(title, null, accept);
				return;
			}

			if (App.GameInProgress || App.RollInProgress)
			{
				var title = YatzyResource.AppResources.Progress;
				var message = YatzyResource.AppResources.NumPlayers1 + " " + item?.NumberPlayersString + ", " + YatzyResource.AppResources.NumPlayers2;
				var accept = YatzyResource.AppResources.Yes;
				var cancel = YatzyResource.AppResources.No;
				// answer stays false unless a game or roll was in progress and the user agreed.
				// Only then is the game restarted at the end.
				answer = await this.DisplayAlert(title, message, accept, cancel);

				if (!answer)
				{
					((ListView)sender).SelectedItem = null;
					return;
				}
			}

			App.NumberOfPlayers = players;

			this.NumberOfPlayersLabel.Text = this.resmgr.GetString("NumberOfPlayers", this.ci) + App.NumberOfPlayers;

			if (App.NumberOfPlayers == 1)
			{
				this.PlayerOneName.IsVisible = true;
				this.PlayerOneNameLabel.IsVisible = true;
				this.Player2Avatar.IsVisible = false;
				this.PlayerTwoName.IsVisible = false;
				this.PlayerTwoNameLabel.IsVisible = false;
				App.New2PGame = false;
			}
			else
			{
				this.PlayerOneName.IsVisible = true;
				this.PlayerOneNameLabel.IsVisible = true;
				this.Player2Avatar.IsVisible = true;
				this.PlayerTwoName.IsVisible = true;
				this.PlayerTwoNameLabel.IsVisible = true;
				App.New2PGame = true;
			}

			// Example: 2 games and 3 players give 6 times NUMBEROFTURNS total turns.
			App.TotalTurns = App.NumberOfGames * App.NumberOfPlayers * App.NUMBEROFTURNS;

			((ListView)sender).SelectedItem = null;

			if (answer)
			{
				await this.Gvm.RestartGame();
			}
		}

		public async void OnNumGamesItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
		{
			var answer = false;

			if (e.SelectedItem == null)
			{
				return;
			}

			var item = e.SelectedItem as NumberOfGames;

			var games = 1;
			// Free users may only choose id 0, which is one game; any other pick is cleared and
			// the premium message is shown instead.
			if (!App.Premium)
			{
				if (item?._id != 0)
				{
					((ListView)sender).SelectedItem = null;
					this.DisplayPremiumMessage();

					return;
				}
			}
			else
			{
				// Premium ids 0 to 2 map to 1 to 3 games; any other id keeps the default of 1.
				switch (item?._id)
				{
					case 0:
						games = 1;
						break;
					case 1:
						games = 2;
						break;
					case 2:
						games = 3;
						break;
				}
			}

			// Confirmation is asked only when the count actually changes during a game or roll;
			// choosing the same count goes straight to the notice.
			if (games != App.NumberOfGames)
			{
				if (App.GameInProgress || App.RollInProgress)
				{
					answer = await this.DisplayAlert(
						"Game In Progress",
						"To change the number of games, you must start a new game. Do you wish to start a new game?",
						"Yes",
						"No");

					if (!answer)
					{
						((ListView)sender).SelectedItem = null;
						return;
					}
				}
			}

			App.NumberOfGames = games;

			// After a confirmed restart the notice is skipped; otherwise the user is told the new
			// game count.
			if (answer)
			{
				await this.Gvm.RestartGame();
			}
			else
			{
				await this.DisplayAlert("Game is now set for " + App.NumberOfGames+ " game(s)", null, "Okay");
			}

			this.NumberOfGamesLabel.Text = this.resmgr.GetString("NumberOfGames", this.ci) + App.NumberOfGames;
			// The turn total is recomputed from the new game count and the current player count.
			App.TotalTurns = App.NumberOfGames * App.NumberOfPlayers * App.NUMBEROFTURNS;

			((ListView)sender).SelectedItem = null;
		}
	}
}
