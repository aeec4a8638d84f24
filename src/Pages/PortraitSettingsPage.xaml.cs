/*
 * Settings screen for the portrait layout, backed by the `GamePlayViewModel` taken from the page's
 * `BindingContext`. Selections in the player-count, game-count, board and dice lists, the name
 * entries and the language combo box write straight into static `App` settings. The view model is
 * then told to refresh through its update commands, or to restart the game. `PageSetup` runs from
 * both the constructor and `OnAppearing`, so every step in it is written to be safe to repeat.
 * Non-premium users get a premium prompt for locked options, and settings are saved when the page
 * disappears.
 */
using Microsoft.AppCenter.Analytics;
using Plugin.InAppBilling.Abstractions;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.Helpers;
using Yatzy.Models;
using Yatzy.Services;
using Yatzy.ViewModels;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortraitSettingsPage : ContentPage
    {
        /// <summary>
        /// Purchase helper used only by `PremiumBuyAsync` to buy the premium upgrade.
        /// </summary>
        private YatzyIAP AIP = new YatzyIAP();

        /// <summary>
        /// View model read from the XAML-set `BindingContext` in the constructor; it can be null,
        /// which is why most uses are guarded.
        /// </summary>
        GamePlayViewModel Gvm;

        /// <summary>
        /// Resource manager for the localized strings, rebuilt on each `PageSetup`; the language
        /// handler relies on it having been created before any selection is made.
        /// </summary>
        private ResourceManager resmgr;

        /// <summary>
        /// Base name of the resource set that `resmgr` loads.
        /// </summary>
        private const string ResourceId = "Yatzy.Resources.AppResources";

        /// <summary>
        /// Culture used to look up strings from `resmgr`; it follows the multilingual plugin's
        /// current culture.
        /// </summary>
        private CultureInfo ci;

        /// <summary>
        /// Builds the page, records it in `App.AdPage`, picks up the view model and runs the first
        /// setup pass.
        /// </summary>
        public PortraitSettingsPage()
		{
			InitializeComponent();

            App.AdPage = "PortraitSettingsPage";

            // Done after `InitializeComponent`, because any `BindingContext` declared in XAML only
            // exists after that call.
            Gvm = BindingContext as GamePlayViewModel;

            PageSetup();
        }

        /// <summary>
        /// Setup runs again on every appearance, so labels, ads and name fields reflect `App`
        /// values changed elsewhere since the page was built.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            PageSetup();
        }

        /// <summary>
        /// Syncs every control on the page with the current `App` settings and asks the view model
        /// to refresh. This runs more than once per page, so event and gesture hookups are guarded
        /// against being added twice.
        /// </summary>
        private void PageSetup()
        {
            BackgroundImageSource = App.BoardImagePortrait;

            NumberOfPlayersLabel.Text = string.Format("Number Of Players: {0}", App.NumberOfPlayers);
            NumberOfGamesLabel.Text = string.Format("Number Of Games: {0}", App.NumberOfGames);

            // The resource manager is built from the assembly that holds `TranslateExtension`,
            // which is where the resource set named by `ResourceId` is looked up.
            resmgr = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);

            ci = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;

            PlayerOneName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            PlayerTwoName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);

            // The preview shows face six of the current dice set; for example, `DiceColor`
            // "RedWhite" becomes "redwhite6.png".
            SelectedImageDie.Source = (App.DiceColor + "6.png").ToLower();

            // Premium hides the whole ad area; otherwise the platform decides which ad view is
            // shown.
            if (App.Premium)
            {
                AdStackLayout.IsVisible = false;
            }
            else
            {
                AdStackLayout.IsVisible = true;

                if (Device.RuntimePlatform == "UWP")
                {
                    HTAd.IsVisible = false;
                    MicrosoftAd.IsVisible = true;
                }
                else
                {
                    MicrosoftAd.IsVisible = false;
                    HTAd.IsVisible = true;

                    // `PageSetup` repeats on each appearance, so the tap handler is only attached
                    // when no `TapGestureRecognizer` is present yet; otherwise one tap would fire
                    // several handlers.
                    if (!HTAd.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                    {
                        var gesture = new TapGestureRecognizer();
                        // The tap logs an analytics event and opens the matching app-store page
                        // for iOS or Android; on other platforms the tap does nothing.
                        gesture.Tapped += (s, e) => {
                            if (Device.RuntimePlatform == Device.iOS)
                            {
                                Analytics.TrackEvent("Portrait iOS HunterTracker Ad Clicked");
                                Device.OpenUri(new Uri("itms-apps://itunes.apple.com/us/app/huntertracker/id1313925891?ls=1&mt=8"));
                            }
                            else if (Device.RuntimePlatform == Device.Android)
                            {
                                Analytics.TrackEvent("Portrait Android HunterTracker Ad Clicked");
                                Device.OpenUri(new Uri("market://details?id=com.ixnevik.HunterTracker"));
                            }
                        };

                        HTAd.GestureRecognizers.Add(gesture);
                    }
                }
            }

            // Blank or whitespace names are replaced with defaults so the placeholders and labels
            // never show empty text.
            if (string.IsNullOrWhiteSpace(App.Player1Name))
            {
                App.Player1Name = "Player One";
            }

            if (string.IsNullOrWhiteSpace(App.Player2Name))
            {
                App.Player2Name = "Player Two";
            }

            PlayerOneName.Placeholder = App.Player1Name;
            PlayerOneNameLabel.Text = App.Player1Name;

            PlayerTwoName.Placeholder = App.Player2Name;
            PlayerTwoNameLabel.Text = App.Player2Name;

            // Only one player... disable player two name
            if (App.NumberOfPlayers == 1)
            {
                PlayerOneName.IsVisible = true;
                PlayerOneNameLabel.IsVisible = true;
                PlayerTwoName.IsVisible = false;
                PlayerTwoNameLabel.IsVisible = false;
            }
            else // Two players or one player against the computer
            {
                PlayerOneName.IsVisible = true;
                PlayerOneNameLabel.IsVisible = true;
                PlayerTwoName.IsVisible = true;
                PlayerTwoNameLabel.IsVisible = true;
            }

            // Removing before adding keeps exactly one subscription, no matter how many times
            // `PageSetup` has run.
            SizeChanged -= PortraitSettingsPage_SizeChanged;
            SizeChanged += PortraitSettingsPage_SizeChanged;

            // Both the guard and `CanExecute` are checked, so the refresh is skipped when there is
            // no view model or the command refuses.
            if (Gvm != null)
            {
                if (Gvm.UpdateSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdateSettingsCommand.Execute(null);
                }
            }
        }
       
        /// <summary>
        /// Unhooks the size handler, so a hidden page stops pushing its size into `App`, and
        /// persists all settings changed on this page.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            SizeChanged -= PortraitSettingsPage_SizeChanged;

            AppSettings.SaveSettings();
        }
        
        /// <summary>
        /// Switches the app language from the combo box index, asks the user to confirm in the
        /// newly chosen language, and on confirmation leaves the page. On cancel it restores the
        /// culture that was active before.
        /// </summary>
        private async void OnUpdateLanguageClicked(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // Saved first so the cancel branch can put the previous culture back.
            var currentLanguage = Yatzy.Resources.AppResources.Culture;
            string englishName = string.Empty;

            // Index order must match the order of items in the combo box; any index outside 0 to
            // 11 exits before the culture is touched.
            switch (comboBox.SelectedIndex)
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

            // Picks the first neutral culture whose English name contains the chosen name; `First`
            // throws if no culture in the plugin's list matches.
            Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo =
                Plugin.Multilingual.CrossMultilingual.Current.NeutralCultureInfoList.ToList().First(element => element.EnglishName.Contains(englishName));

            // The generated resources and the plugin are kept on the same culture, so both string
            // lookups agree.
            Yatzy.Resources.AppResources.Culture = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;

            ci = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;

            // The strings are looked up in the new culture, so the confirmation already appears in
            // the language being chosen. The language name itself is used as a resource key.
            var PopupTitle = resmgr.GetString("PopupTitle", ci);
            var PopupMessage = resmgr.GetString("PopupMessage", ci) + " " + resmgr.GetString("Game", ci) +
                " " + resmgr.GetString("to", ci) + " " + resmgr.GetString(englishName, ci);
            var PopupOkay = resmgr.GetString("Okay", ci);
            var PopupCancel = resmgr.GetString("Cancel", ci);

            var answer = await DisplayAlert(PopupTitle, PopupMessage, PopupOkay, PopupCancel);

            // UWP shows this page modally, so it has to be popped as a modal; other platforms pop
            // it from the navigation stack.
            if (answer == true)
            {
                if (Device.RuntimePlatform == "UWP")
                {
                    Analytics.TrackEvent("Portrait Changed Language to " + englishName + " (UWP)");
                    await Navigation.PopModalAsync();
                }
                else
                {
                    Analytics.TrackEvent("Portrait Changed Language to " + englishName + " (Non UWP)");
                    await Navigation.PopAsync();
                }
            }
            else
            {
                // Reverts the plugin, the resources and `ci` to the culture saved at the start,
                // undoing the temporary switch made for the prompt.
                Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo = currentLanguage;
                Yatzy.Resources.AppResources.Culture = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;
                ci = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;
            }
        }

        /// <summary>
        /// Copies the entry text into `App.Player1Name`, falling back to the default when it is
        /// blank, and mirrors the result in the label.
        /// </summary>
        public void OnPlayerOneNameChange(Object sender, EventArgs e)
        {
            App.Player1Name = PlayerOneName.Text;

            if (string.IsNullOrWhiteSpace(App.Player1Name))
            {
                App.Player1Name = "Player One";
            }

            PlayerOneNameLabel.Text = App.Player1Name;
        }

        /// <summary>
        /// Same as the player-one handler, for the second name.
        /// </summary>
        public void OnPlayerTwoNameChange(Object sender, EventArgs e)
        {
            App.Player2Name = PlayerTwoName.Text;

            if (string.IsNullOrWhiteSpace(App.Player2Name))
            {
                App.Player2Name = "Player Two";
            }

            PlayerTwoNameLabel.Text = App.Player2Name;
        }

        /// <summary>
        /// Applies a new player count from the list. It confirms first when a game or roll is
        /// underway, updates the name fields and the total turn count, and restarts the game only
        /// when the user agreed to that.
        /// </summary>
        public async void OnNumPlayersItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
        {
            int players = 0;
            bool change = false;

            // Clearing `SelectedItem` below raises this event again with null; returning here
            // stops that second call.
            if (e.SelectedItem == null)
            {
                return;
            }

            var NumPlayersListViewSelectedItem = e.SelectedItem as NumberOfPlayers;

            // These strings must match NumberPlayersString exactly; any other text leaves players
            // at 0.
            switch (NumPlayersListViewSelectedItem.NumberPlayersString)
            {
                case "One Player":
                    players = 1;
                    break;
                case "Two Players":
                    players = 2;
                    break;
                case "Play Against The Computer":
                    players = 3;
                    break;
            }

            // Choosing the count already in use only shows a notice; nothing changes.
            if (players == App.NumberOfPlayers)
            {
                var gameIsSet = Yatzy.Resources.AppResources.GameSet + NumPlayersListViewSelectedItem?.NumberPlayersString;
                var okay = Yatzy.Resources.AppResources.Okay;

                await DisplayAlert(gameIsSet, null, okay);

                return;
            }

            // Outside a game or roll the change is applied without asking, and `change` stays
            // false, so no restart follows.
            if (App.GameInProgress || App.RollInProgress)
            {
                var progress = Yatzy.Resources.AppResources.Progress;
                var twoPlayerMessage = Yatzy.Resources.AppResources.NumPlayers1 + " " +
                    NumPlayersListViewSelectedItem?.NumberPlayersString + ", " + Yatzy.Resources.AppResources.NumPlayers2;
                var yes = Yatzy.Resources.AppResources.Yes;
                var no = Yatzy.Resources.AppResources.No;

                change = await DisplayAlert(progress, twoPlayerMessage, yes, no);

                // Declining clears the selection and leaves every setting as it was.
                if (!change)
                {
                    ((ListView)sender).SelectedItem = null;
                    return;
                }
            }

            App.NumberOfPlayers = players;
            NumberOfPlayersLabel.Text = string.Format("Number Of Players: {0}", App.NumberOfPlayers);

            // Only one player... disable player two name
            if (App.NumberOfPlayers == 1)
            {
                PlayerOneName.IsVisible = true;
                PlayerOneNameLabel.IsVisible = true;
                PlayerTwoName.IsVisible = false;
                PlayerTwoNameLabel.IsVisible = false;

                // Shows whether the new setup is a two-sided game; it is true for both two players
                // and play against the computer.
                App.New2PGame = false;
            }
            else // Two players or one player against the computer
            {
                PlayerOneName.IsVisible = true;
                PlayerOneNameLabel.IsVisible = true;
                PlayerTwoName.IsVisible = true;
                PlayerTwoNameLabel.IsVisible = true;

                App.New2PGame = true;
            }

            // For example, 2 games with 2 players gives 4 × `App.NUMBEROFTURNS`; play against the
            // computer stores 3 players, so it multiplies by 3.
            App.TotalTurns = App.NumberOfGames * App.NumberOfPlayers * App.NUMBEROFTURNS;

            ((ListView)sender).SelectedItem = null;

            // The restart happens last, after the new player count and turn total are in place. It
            // uses `Gvm` without a null check.
            if (change)
            {
                await Gvm.RestartGame();
            }
        }

        /// <summary>
        /// Applies a new game count from the list. Non-premium users may only pick "One"; others
        /// get the premium prompt instead.
        /// </summary>
        public async void OnNumGamesItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
        {
            bool change = false;

            if (e.SelectedItem == null)
            {
                return;
            }

            var NumGamesListViewSelectedItem = e.SelectedItem as NumberOfGames;

            // Starts at 1, so a premium user whose item text matches no case, or a non-premium
            // "One", ends up with one game.
            int games = 1;

            if (App.Premium)
            {
                switch (NumGamesListViewSelectedItem?.NumberGamesString)
                {
                    case "One":
                        games = 1;
                        break;
                    case "Two":
                        games = 2;
                        break;
                    case "Three":
                        games = 3;
                        break;
                }
            }
            else
            {
                // Any non-"One" choice is refused for non-premium users; the selection is cleared
                // before the prompt so the item does not stay highlighted.
                if (NumGamesListViewSelectedItem?.NumberGamesString != "One")
                {
                    ((ListView)sender).SelectedItem = null;
                    DisplayPremiumMessage();
                    return;
                }
            }

            // Confirmation is only needed when the count actually changes while a game or roll is
            // underway.
            if (games != App.NumberOfGames)
            {
                if (App.GameInProgress || App.RollInProgress)
                {
                    change = await DisplayAlert("Game In Progress", "To change the number of games, you must start a new game. Do you wish to start a new game?", "Yes", "No");

                    if (!change)
                    {
                        ((ListView)sender).SelectedItem = null;
                        return;
                    }
                }
            }            

            // Stored before the restart, so the restarted game uses the new count.
            App.NumberOfGames = games;

            // After a confirmed restart no notice is shown; in every other case the user sees the
            // new count, even when it did not change.
            if (change)
            {
                await Gvm.RestartGame();
            }
            else
            {
                await DisplayAlert("Game is now set for " + App.NumberOfGames.ToString() + " game(s)", null, "Okay");
            }

            NumberOfGamesLabel.Text = string.Format("Number Of Games: {0}", App.NumberOfGames);

            // Recomputed after the restart has been awaited, using the new game count and the
            // current player count.
            App.TotalTurns = App.NumberOfGames * App.NumberOfPlayers * App.NUMBEROFTURNS;

            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Applies a board theme. It is open to premium users and to four free boards; otherwise
        /// the premium prompt is shown. Applying a board sets the board images, dice set, colours
        /// and banner images in `App`, then refreshes the view model.
        /// </summary>
        public void OnBoardItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            var boardListViewSelectedItem = e.SelectedItem as Board;

            if (App.Premium ||
                (boardListViewSelectedItem?.BoardName == "Blue Felt") ||
                (boardListViewSelectedItem?.BoardName == "Green Felt") ||
                (boardListViewSelectedItem?.BoardName == "Red Felt") ||
                (boardListViewSelectedItem?.BoardName == "Thanksgiving"))
            {
                // Image names come from the board name with spaces removed, in lower case; for
                // example, "Blue Felt" becomes "bluefeltportrait.png" and "bluefeltlandscape.png".
                App.BoardImageLandscape = (boardListViewSelectedItem?.BoardName.Replace(" ", string.Empty) + "landscape.png").ToLower();
                App.BoardImagePortrait = (boardListViewSelectedItem?.BoardName.Replace(" ", string.Empty) + "portrait.png").ToLower();

                BackgroundImageSource = App.BoardImagePortrait;

                BoardDesignLabel.Text = boardListViewSelectedItem?.BoardName;

                // Default button text color
                App.TempButtonTextColor = "White";

                // Tint high scores
                App.HighScoresDarkTint = true;
                
                // Each case sets the same group of theme values. Boards not listed fall to the
                // default red theme. Only some boards turn off the dark tint set just above.
                switch (boardListViewSelectedItem?.BoardName)
                {
                    case "Black Metal":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "LawnGreen";
                        App.TempMessageColor = "Blue";
                        App.TempButtonColor = "Magenta";
                        App.TempButtonTextColor = "Black";
                        App.TempTopScoresColor = "Gold";
                        break;
                    case "Blue Felt":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "Red";
                        App.TempMessageColor = "Red";
                        App.TempButtonColor = "Red";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        break;
                    case "Green Felt":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteRed";
                        App.TempTitleColor = "Red";
                        App.TempMessageColor = "Red";
                        App.TempButtonColor = "Red";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        break;
                    case "Red Felt":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "Blue";
                        App.TempButtonColor = "Blue";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "White";
                        break;
                    case "Blue Marble":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "WhiteBlue";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "Navy";
                        App.TempButtonColor = "Navy";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Navy";
                        break;
                    case "Green Marble":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "Black";
                        App.TempMessageColor = "OrangeRed";
                        App.TempButtonColor = "OrangeRed";
                        App.TempButtonTextColor = "Black";
                        App.TempTopScoresColor = "OrangeRed";
                        App.HighScoresDarkTint = false;
                        break;
                    case "White Marble":
                        App.YatzyMessageImage = "YatzyMessageGray.png";
                        App.YatzyTitleImage = "YatzyTitleGray.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "Black";
                        App.TempMessageColor = "Black";
                        App.TempButtonColor = "Black";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Black";
                        App.HighScoresDarkTint = false;
                        break;
                    case "American Flag":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "Navy";
                        App.TempMessageColor = "Navy";
                        App.TempButtonColor = "Navy";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        App.HighScoresDarkTint = false;
                        break;
                    case "Wood Deck":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "OrangeRed";
                        App.TempMessageColor = "OrangeRed";
                        App.TempButtonColor = "OrangeRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "OrangeRed";
                        break;
                    case "Stained Glass":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "Yellow";
                        App.TempMessageColor = "DarkGreen";
                        App.TempButtonColor = "Blue";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Yellow";
                        break;
                    case "Sunset Forrest":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "BlueRed";
                        App.TempTitleColor = "OrangeRed";
                        App.TempMessageColor = "OrangeRed";
                        App.TempButtonColor = "OrangeRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "OrangeRed";
                        break;
                    case "Thanksgiving":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "DarkGreen";
                        App.TempButtonColor = "Maroon";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "White";
                        break;
                    case "Holidays One":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "DarkGreen";
                        App.TempButtonColor = "DarkRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "White";
                        break;
                    case "Holidays Two":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "DarkBlue";
                        App.TempMessageColor = "DarkBlue";
                        App.TempButtonColor = "DarkBlue";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "DarkBlue";
                        break;
                    case "Fireworks":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueRed";
                        App.TempTitleColor = "Red";
                        App.TempMessageColor = "Red";
                        App.TempButtonColor = "Blue";
                        App.TempButtonTextColor = "Red";
                        App.TempTopScoresColor = "Red";
                        break;
                    default:
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "Red";
                        App.TempMessageColor = "Red";
                        App.TempButtonColor = "Red";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        break;
                }

                // The colour names set above are turned into `Color` values here, so every name in
                // the switch must be one the converter can parse.
                var converter = new ColorTypeConverter();

                App.TitleColor = (Color)converter.ConvertFromInvariantString(App.TempTitleColor);
                App.ButtonColor = (Color)converter.ConvertFromInvariantString(App.TempButtonColor);
                App.TopScoresColor = (Color)converter.ConvertFromInvariantString(App.TempTopScoresColor);
                App.MessageColor = (Color)converter.ConvertFromInvariantString(App.TempMessageColor);
                App.ButtonTextColor = (Color)converter.ConvertFromInvariantString(App.TempButtonTextColor);

                // The die preview is refreshed because the board choice has just replaced
                // `App.DiceColor`.
                SelectedImageDie.Source = (App.DiceColor + "6.png").ToLower();

                // Lets the view model pick up the new colours and images.
                if (Gvm != null)
                {
                    if (Gvm.UpdateSettingsCommand.CanExecute(null))
                    {
                        Gvm.UpdateSettingsCommand.Execute(null);
                    }
                }
            }
            else
            {
                DisplayPremiumMessage();
            }
         
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Sets the dice colour. It is open to premium users and to three free sets; otherwise the
        /// premium prompt is shown.
        /// </summary>
        public void OnDicecolorItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            var DiceListViewSelectedItem = e.SelectedItem as Dice;

            if (App.Premium ||
                (DiceListViewSelectedItem?.DiceColor == "Blue / White") ||
                (DiceListViewSelectedItem?.DiceColor == "Green / Red") ||
                (DiceListViewSelectedItem?.DiceColor == "Red / White"))
            {
                // Removes the separator to form the image prefix; for example, "Blue / White"
                // becomes "BlueWhite" and the preview "bluewhite6.png".
                App.DiceColor = DiceListViewSelectedItem?.DiceColor.Replace(" / ", string.Empty);
                SelectedImageDie.Source = (App.DiceColor + "6.png").ToLower();
            }
            else
            {
                DisplayPremiumMessage();
            }
            
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Shows the upgrade offer and starts a purchase if the user accepts. It is async void, so
        /// callers carry on and clear their list selection without waiting for the answer.
        /// </summary>
        private async void DisplayPremiumMessage()
        {
            // Settings stay disabled while the prompt and any purchase run, so no other option can
            // be chosen at the same time.
            SettingsStackLayout.IsEnabled = false;

            var prem = Yatzy.Resources.AppResources.PremiumFeature;
            var pop = Yatzy.Resources.AppResources.UpgradePopupMessage;
            var get = Yatzy.Resources.AppResources.GetPremium;
            var set = Yatzy.Resources.AppResources.Settle;

            var getPrem = await DisplayAlert(prem, pop, get, set);

            if (getPrem)
            {
                await PremiumBuyAsync();
            }

            SettingsStackLayout.IsEnabled = true;
        }
        /// <summary>
        /// Buys the premium upgrade, sets `App.Premium` and the ad area from the result, informs
        /// the view model, then returns to the root page whether or not the purchase succeeded.
        /// </summary>
        private async Task PremiumBuyAsync()
        {
            bool purchased = await AIP.PurchaseItem("premium_upgrade", "YatzyVerified");

            if (purchased)
            {
                App.Premium = true;
                AdStackLayout.IsVisible = false;
            }
            else
            {
                // A failed or cancelled purchase sets premium to false, even if it was true before
                // this call.
                App.Premium = false;
                AdStackLayout.IsVisible = true;
            }

            if (Gvm != null)
            {
                if (Gvm.UpdatePremiumSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdatePremiumSettingsCommand.Execute(null);
                }
            }

            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Refreshes the view model and then records the page's new size in `App`; the command runs
        /// before `PageWidth` and `PageHeight` are updated.
        /// </summary>
        private void PortraitSettingsPage_SizeChanged(object sender, EventArgs e)
        {
            if (Gvm != null)
            {
                if (Gvm.UpdateSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdateSettingsCommand.Execute(null);
                }
            }

            App.PageWidth = Width;
            App.PageHeight = Height;
        }
    }
}
