using System;
using Xamarin.Forms;
using Yatzy.ViewModels;
using Microsoft.AppCenter.Analytics;

namespace Yatzy.Pages
{
    public partial class PortraitGamePage : ContentPage
    {
        private string[] PlayerName;
        private GamePlayViewModel Gvm;

        public PortraitGamePage()
        {
            InitializeComponent();

            App.AdPage = "PortraitGamePage";
            Gvm = BindingContext as GamePlayViewModel;

            // Track Player Names For Games
            PlayerName = new string[2];

            if (App.GameInProgress)
            {
                // The alert runs after the constructor has returned, so the turn lookup,
                // TotalTurns and BoardSetup below run before the player answers. The answer only
                // changes state afterwards.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // DisplayAlert returns true for the accept button, so true means "Resume The
                    // Game" and false means "Start A New Game".
                    if (await Application.Current.MainPage.DisplayAlert("Game In Progress!",
                                "A game was in progress. Would you like to resume it?",
                                "Resume The Game", "Start A New Game"))
                    {
                        //Load up the game in progress by resuming
                        App.New2PGame = false;

                        // Call view model resume command
                        if (Gvm != null && Gvm.LoadGameCommand.CanExecute(null))
                        {
                            // Resuming clears New2PGame first, so OnAppearing will not ask for a
                            // first player.
                            Gvm.LoadGameCommand.Execute(null);
                        }
                    }
                    else
                    {
                        // Load up a new game
                        // Look to see if two players playing
                        if (App.NumberOfPlayers > 1)
                        {   // Call Function To Choose First Player
                            DecideFirstPlayer();
                        }
                        else if (App.NumberOfPlayers == 1)
                        {
                            App.New2PGame = false;
                            // A new game was chosen over resuming, so the saved game no longer
                            // counts as in progress.
                            App.GameInProgress = false;

                            // Call view model to set first player
                            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
                            {
                                Gvm.PlayerFirstCommand.Execute(null);
                            }

                            // A single player needs no first-player choice, so the turn is fixed
                            // at 1.
                            App.PlayerTurn = 1;   // Set To Player 1 For One Player
                        }
                    }
                });
            }
            else
            {
                // Look to see if two players playing
                if (App.NumberOfPlayers > 1)
                {   // Call Function To Choose First Player
                    DecideFirstPlayer();
                }
                else if (App.NumberOfPlayers == 1)
                {
                    App.New2PGame = false;

                    // Call view model to set first player
                    if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
                    {
                        Gvm.PlayerFirstCommand.Execute(null);
                    }

                    App.PlayerTurn = 1;   // Set To Player 1 For One Player
                }
            }

            // Get player name turn information
            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }

            // One row per scoring category per game per player. For example, 13 rows * 2 games * 2
            // players gives 52 turns. This is computed from the settings at construction time
            // only.
            App.TotalTurns = App.NUMBEROFTURNS * App.NumberOfGames * App.NumberOfPlayers;   // number of rows * number of games * number of players

            BoardSetup();   // set screen (size) displays
        }

        /// <summary>
        /// Runs on every return to this page. A two-player game still waiting for a first-player
        /// choice is asked again. Any other case just refreshes the first-player state.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Coming back from another page check to see if two players playing
            if (App.NumberOfPlayers > 1 && App.New2PGame)
            {
                // Need to decide who is first player
                DecideFirstPlayer();
            }
            else
            {
                // Call view model to set first player
                if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
                {
                    Gvm.PlayerFirstCommand.Execute(null);
                }
            }

            BoardSetup();   // set screen (size) displays
        }

        /// <summary>
        /// BoardSetup re-subscribes on the next OnAppearing.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Remove screen size change handler to avoid resource leak from holding reference to this page
            this.SizeChanged -= PortraitGamePage_SizeChanged;
        }

        private void BoardSetup()
        {
            // BindingContext is read again here because the page may be shown again after
            // construction.
            Gvm = BindingContext as GamePlayViewModel;

            MyBackgroundImage.Source = App.BoardImagePortrait;
            MyBackgroundImage.Aspect = Aspect.Fill;

            PlayerFirstImage.Source = App.BoardImageLandscape;

            // Set Screen Size
            App.PageWidth = this.Width;
            // Before the first layout pass these sizes are not yet real.
            // PortraitGamePage_SizeChanged stores the real values once layout happens.
            App.PageHeight = this.Height;

            // Set message images
            YatzyMessageImage.Source = App.YatzyMessageImage;

            // Check to see if one player
            if (App.NumberOfPlayers < 2)
            {   // Adjust rows to hide other player
                // An absolute height of 0 collapses the row while keeping the grid's row indexes
                // intact.
                OtherNameGrid.Height = 0;
            }
            else
            {
                // The star value sizes this row relative to the other star rows.
                OtherNameGrid.Height = new GridLength(1.20, GridUnitType.Star);
            }

            if (App.NumberOfPlayers < 2)
            {   // Adjust rows to hide other player
                OtherScoreGrid.Height = 0;
            }
            else
            {
                OtherScoreGrid.Height = new GridLength(1, GridUnitType.Star);
            }

            // Check to see if the ad needs to be displayed
            if (App.Premium)
            {   // Remove Ad Grid for premium users
                // Premium users get a zero-height ad row, so the ad takes no space.
                AdGridRow.Height = 0;
            }
            else
            {
                // The ad row gets a fixed height of 50 units, independent of the star rows.
                AdGridRow.Height = new GridLength(50);
            }

            // Call Settings View Model
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }

            // Set up screen size change event
            this.SizeChanged -= PortraitGamePage_SizeChanged;  // Avoid double event firing
            // BoardSetup runs from both the constructor and every OnAppearing. Removing the
            // handler before adding it keeps exactly one subscription, so each resize runs
            // PortraitGamePage_SizeChanged once.
            this.SizeChanged += PortraitGamePage_SizeChanged;

            // Set number of players to track
            if (App.NumberOfPlayers < 2)
            {
                OtherPlayerNameLabel.IsVisible = false;
                OtherPlayerScoreLabel.IsVisible = false;
                Player1Name.Text = App.Player1Name;
                // A one-player board always plays as player 1.
                App.PlayerTurn = 1;
            }
            else
            {
                OtherPlayerNameLabel.IsVisible = true;
                OtherPlayerScoreLabel.IsVisible = true;
                Player1Name.Text = App.Player1Name;
                Player2Name.Text = App.Player2Name;
            }

            // Call theme view model
            if (Gvm != null && Gvm.DiceColorSwitchCommand.CanExecute(null))
            {
                Gvm.DiceColorSwitchCommand.Execute(null);
            }

            // Get player name turn information
            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }
        }

        private void DecideFirstPlayer()
        {
            Player1Name.Text = App.Player1Name; Player1Button.Text = App.Player1Name;
            Player2Name.Text = App.Player2Name; Player2Button.Text = App.Player2Name;

            // This flag stays set until a first-player button clears it, so OnAppearing keeps
            // asking for a first player when the page is shown again.
            App.New2PGame = true;

            // Call view model to set first player
            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
            {
                Gvm.PlayerFirstCommand.Execute(null);
            }
        }

        public void WhosFirstPlayerClicked1(object sender, EventArgs e)
        {
            // Choosing the first player ends setup. Clearing both flags stops OnAppearing and the
            // resume prompt from asking again.
            App.PlayerTurn = 1;
            App.New2PGame = false;
            App.GameInProgress = false;

            // Call view model to set first player
            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
            {
                Gvm.PlayerFirstCommand.Execute(null);
            }

            // Update view model data
            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }
        }

        public void WhosFirstPlayerClicked2(object sender, EventArgs e)
        {
            // This matches WhosFirstPlayerClicked1, but player 2 starts.
            App.PlayerTurn = 2;
            App.New2PGame = false;
            App.GameInProgress = false;

            // Call view model to set first player
            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
            {
                Gvm.PlayerFirstCommand.Execute(null);
            }

            // Update view model data
            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }
        }

        /// <summary>
        /// The settings are refreshed before the new size is stored, on every size change while
        /// subscribed.
        /// </summary>
        private void PortraitGamePage_SizeChanged(object sender, EventArgs e)
        {
            // Call Settings View Model
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }

            App.PageWidth = this.Width;
            App.PageHeight = this.Height;
        }

        async public void NewGameIconClicked(object sender, EventArgs e)
        {
            // Track icon click
            Analytics.TrackEvent("Portrait New Game Icon Clicked");

            var result = await DisplayAlert("Game In Progress!",
               "All scores will be deleted if you start a new game. Would you like to start a new game?",
               "Yes", "No");

            // "No" returns without touching any scores or flags.
            if (!result) { return; };

            // Clear game scores
            App.NewGameClicked = true;

            // NewGameClicked is set before the command runs.
            if (Gvm != null && Gvm.NewGameCommand.CanExecute(null))
            {
                Gvm.NewGameCommand.Execute(null);
            }

            // After the scores are cleared, the player goes back to the previous page.
            await Navigation.PopAsync();
        }
    }
}
