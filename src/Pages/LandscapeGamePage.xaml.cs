/*
 * Runs the landscape Yatzy board page, sets up its layout and player panels, and routes its
 * toolbar taps to a GamePlayViewModel's commands or to page navigation. Most game state is kept in
 * static App fields that the view model also reads, such as player count, turn, New2PGame and
 * GameInProgress. The view model is taken from BindingContext in BoardSetup, which runs at
 * construction and on each appearance, so every command call first checks that it is present and
 * can execute. When two players start a new game, DecideFirstPlayer and the two
 * WhosFirstPlayerClicked handlers settle who plays first.
 */
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using System;
using Yatzy.Interfaces;
using Yatzy.ViewModels;
using Yatzy.Models;

namespace Yatzy.Pages
{
    public partial class LandscapeGamePage : ContentPage
    {
        private string[] PlayerName;

        /// <summary>
        /// Set only in BoardSetup, so it stays null until BoardSetup has run at least once.
        /// </summary>
        private GamePlayViewModel Gvm;

        /// <summary>
        /// Flipped on each press of the full screen icon; nothing else in this file reads it.
        /// </summary>
        bool windowed = true;

        public LandscapeGamePage()
        {
            InitializeComponent();
            
            App.AdPage = "LandscapeGamePage";
            PlayerName = new string[2];

            // A saved game is offered for resume before anything else. The alert is queued to the
            // main thread, so its answer is handled after this constructor may already have run
            // BoardSetup and set Gvm.
            if (App.GameInProgress)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (await Application.Current.MainPage.DisplayAlert("Game In Progress!", "A game was in progress. Would you like to resume it?", "Resume The Game", "Start A New Game") == true)
                    {
                        // Clearing New2PGame before loading keeps OnAppearing from calling
                        // DecideFirstPlayer for a resumed two-player game.
                        App.New2PGame = false;

                        if (Gvm != null && Gvm.LoadGameCommand.CanExecute(null))
                        {
                            Gvm.LoadGameCommand.Execute(null);
                        }

                    }
                    else
                    {
                        // Declining the resume starts fresh: two or more players go through the
                        // first-player choice, while one player always starts as player 1.
                        if (App.NumberOfPlayers > 1)
                        {
                            DecideFirstPlayer();
                        }
                        else if (App.NumberOfPlayers == 1)
                        {
                            App.New2PGame = false;
                            App.GameInProgress = false;

                            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
                            {
                                Gvm.PlayerFirstCommand.Execute(null);
                            }

                            App.PlayerTurn = 1;
                        }
                    }
                });
            }
            else
            {
                // Same fresh-start path as declining the resume, except GameInProgress is left as
                // it is.
                if (App.NumberOfPlayers > 1)
                {
                    DecideFirstPlayer();
                }
                else if (App.NumberOfPlayers == 1)
                {
                    App.New2PGame = false;

                    if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
                    {
                        Gvm.PlayerFirstCommand.Execute(null);
                    }

                    App.PlayerTurn = 1;
                }

            }


            // Gvm is assigned only by BoardSetup at the end of this constructor, so here this
            // guarded call runs only if Gvm is already set.
            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }

            // The turn budget scales with games and players; for example 2 players over 3 games
            // gives NUMBEROFTURNS times 6.
            App.TotalTurns = App.NUMBEROFTURNS * App.NumberOfGames * App.NumberOfPlayers;

            BoardSetup();

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            App.AdPage = "LandscapeGamePage";

            // On each return to the page, a two-player game still waiting on its first-player
            // choice reopens that choice. Otherwise, including two-player games already under way,
            // PlayerFirstCommand is run directly.
            if (App.NumberOfPlayers > 1 && App.New2PGame == true)
            {
                DecideFirstPlayer();
            } 

            else if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
            {
                Gvm.PlayerFirstCommand.Execute(null);
            }

            
            BoardSetup();

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            SizeChanged -= LandscapeGamePage_SizeChanged;
        }

        /// <summary>
        /// Applies layout, ads, player panels and the enabled game columns from the current App
        /// settings, then has the view model refresh settings, dice colour and turn display. It
        /// runs from both the constructor and OnAppearing, so every step must be safe to repeat.
        /// </summary>
        private void BoardSetup()
        {
            
            Gvm = BindingContext as GamePlayViewModel;

            BackgroundImageSource = App.BoardImageLandscape;

            // Before the first layout pass Width and Height may still be -1, so the SizeChanged
            // handler stores them again once the real size is known.
            App.PageWidth = Width;
            App.PageHeight = Height;

            App.AdPage = "LandscapeGamePage";

            // UWP gets a star-sized title row and centre column with no navigation bar. Other
            // platforms hide the title row, fix the centre column at 320 and show the navigation
            // bar.
            if (Device.RuntimePlatform == "UWP")
            {
                TitleRow.Height = new GridLength(1.5, GridUnitType.Star);
                CenterColumn.Width = new GridLength(1.0, GridUnitType.Star);
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                TitleRow.Height = 0;
                CenterColumn.Width = 320;
                NavigationPage.SetHasNavigationBar(this, true);
            }

            // Premium users have no ad, so the dice grid spans the ad's row as well.
            if (App.Premium)
            {
                AdView.IsVisible = false;

                Grid.SetRowSpan(DiceGrid, 2);
            }
            else
            {
                AdView.IsVisible = true;

                Grid.SetRowSpan(DiceGrid, 1);
            }

            YatzyMessageImage.Source = App.YatzyMessageImage;

            YatzyTitleImage.Source = App.YatzyTitleImage;

            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }

            // Removing the handler before adding it keeps it attached once when BoardSetup runs
            // again. OnDisappearing removes it when the page leaves.
            SizeChanged -= LandscapeGamePage_SizeChanged;
            SizeChanged += LandscapeGamePage_SizeChanged;

            // One player: the second score sheet, save button and total are hidden, and the turn
            // is pinned to player 1.
            if (App.NumberOfPlayers < 2)
            {
                Player2ScoreSheet.IsVisible = false;
                buttonSaveScore2.IsVisible = false;
                Player2GrandTotalLabel.IsVisible = false;

                Player1Name.Text = App.Player1Name;

                if (App.Player1Avatar == null)
                {
                    App.Player1Avatar = "Tiger.png";
                }

                Player1Avatar.Source = App.Player1Avatar;

                App.PlayerTurn = 1;
            }
            else

            {
                Player2ScoreSheet.IsVisible = true;
                buttonSaveScore2.IsVisible = true;
                Player2GrandTotalLabel.IsVisible = true;

                Player1Name.Text = App.Player1Name;
                Player2Name.Text = App.Player2Name;

                // If either avatar is null, both are reset to their defaults, so an avatar already
                // set for the other player is replaced too.
                if (App.Player1Avatar == null || App.Player2Avatar == null)
                {
                    App.Player1Avatar = "Tiger.png";
                    App.Player2Avatar = "Orangatang.png";
                }

                Player1Avatar.Source = App.Player1Avatar;
                Player2Avatar.Source = App.Player2Avatar;

            }

            if (Gvm != null && Gvm.DiceColorSwitchCommand.CanExecute(null))
            {
                Gvm.DiceColorSwitchCommand.Execute(null);
            }

            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }

            // Enables score columns for games 2 and 3 to match the number of games. Any value
            // outside 1 to 3 takes the default branch and enables all of them, the same as 3.
            switch (App.NumberOfGames)
            {
                case 1:
                    Player1Game2.IsEnabled = false;
                    Player2Game2.IsEnabled = false;
                    Player1Game3.IsEnabled = false;
                    Player2Game3.IsEnabled = false;
                    break;
                case 2:
                    Player1Game2.IsEnabled = true;
                    Player2Game2.IsEnabled = true;
                    Player1Game3.IsEnabled = false;
                    Player2Game3.IsEnabled = false;
                    break;
                case 3:
                    Player1Game2.IsEnabled = true;
                    Player2Game2.IsEnabled = true;
                    Player1Game3.IsEnabled = true;
                    Player2Game3.IsEnabled = true;
                    break;
                default:
                    Player1Game2.IsEnabled = true;
                    Player2Game2.IsEnabled = true;
                    Player1Game3.IsEnabled = true;
                    Player2Game3.IsEnabled = true;
                    break;
            }

        }

        /// <summary>
        /// Fills the names and the two first-player buttons, then runs PlayerFirstCommand with
        /// New2PGame set. The choice is finished in WhosFirstPlayerClicked1 or
        /// WhosFirstPlayerClicked2.
        /// </summary>
        private void DecideFirstPlayer()
        {
            Player1Name.Text = App.Player1Name;
            Player1Button.Text = App.Player1Name;

            Player2Name.Text = App.Player2Name;
            Player2Button.Text = App.Player2Name;

            App.New2PGame = true;
            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
            {
                Gvm.PlayerFirstCommand.Execute(null);
            }
        }

        /// <summary>
        /// Player 1 chosen to start. Clearing New2PGame and GameInProgress before
        /// PlayerFirstCommand runs lets the command act on a settled, fresh game. WhosTurnCommand
        /// then shows the new turn.
        /// </summary>
        public void WhosFirstPlayerClicked1(object sender, EventArgs e)
        {
            App.PlayerTurn = 1;
            App.New2PGame = false;
            App.GameInProgress = false;

            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
            {
                Gvm.PlayerFirstCommand.Execute(null);
            }

            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }

        }

        /// <summary>
        /// Same as WhosFirstPlayerClicked1, but player 2 starts.
        /// </summary>
        public void WhosFirstPlayerClicked2(object sender, EventArgs e)
        {
            App.PlayerTurn = 2;
            App.New2PGame = false;
            App.GameInProgress = false;

            if (Gvm != null && Gvm.PlayerFirstCommand.CanExecute(null))
            {
                Gvm.PlayerFirstCommand.Execute(null);
            }

            if (Gvm != null && Gvm.WhosTurnCommand.CanExecute(null))
            {
                Gvm.WhosTurnCommand.Execute(null);
            }

        }

        /// <summary>
        /// Refreshes view model settings and stores the page's new width and height in App on each
        /// resize.
        /// </summary>
        private void LandscapeGamePage_SizeChanged(object sender, EventArgs e)
        {

            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }

            App.PageWidth = Width;
            App.PageHeight = Height;
        }

        public void FullScreenIconClicked(object sender, EventArgs e)
        {
            // windowed is flipped on every press, even on platforms where no full screen toggle
            // follows.
            windowed = !windowed;

            // Only UWP hides the navigation bar and calls the platform full screen service.
            if (Device.RuntimePlatform == "UWP")
            {
                NavigationPage.SetHasNavigationBar(this, false);
                DependencyService.Get<IToggleFullScreenService>().ToggleFullScreen();
            }

        }

        public async void NewGameIconClicked(object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Landscape New Game Icon Clicked");

            // Scores are wiped only if the user confirms. NewGameClicked is set before
            // NewGameCommand runs and before the page is popped.
            if(await DisplayAlert("Game In Progress!", "All scores will be deleted if you start a new game. Would you like to start a new game?", "Yes" , "No"))
            {
                App.NewGameClicked = true;

                if (Gvm != null && Gvm.NewGameCommand.CanExecute(null))
                {
                    Gvm.NewGameCommand.Execute(null);
                }

                // Leaves by the stack in use: the modal stack on UWP, the navigation stack on
                // other platforms.
                if (Device.RuntimePlatform == "UWP")
                {
                    await Navigation.PopModalAsync();
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
        }

        public async void HighScoresIconClicked(object sender, System.EventArgs e)
        {

            // UWP pushes a tabbed high score page modally, while other platforms push a separate
            // landscape page.
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PushModalAsync(new HighScoresTabbedLandscapePage());
            }
            else
            {
                await Navigation.PushAsync(new LandscapeHighScorePage());
            }

        }

        public async void UserGuideIconClicked(object sender, System.EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PushModalAsync(new LandscapeUserGuide());
            }
            else
            {
                await Navigation.PushAsync(new LandscapeUserGuide());
            }
        }

        public async void SettingsIconClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PushModalAsync(new LandscapeSettingsPage());
            }
            else
            {
                await Navigation.PushAsync(new LandscapeSettingsPage());
            }
        }

        public async void BackButtonClicked(object sender, EventArgs e)
        {
            // Outside UWP the back button returns to the root page, not just to the previous page.
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PopModalAsync();
            }
            else
            {
                await Navigation.PopToRootAsync();
            }
        }

    }
}
