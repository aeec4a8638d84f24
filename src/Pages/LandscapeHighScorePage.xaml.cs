/*
 * Code-behind for a landscape high-score page. Each time the page is built or appears, it sets the
 * background and ad bar from App settings and shows the back button only on UWP. It also
 * subscribes to SizeChanged and runs the view model's high-score load command. On each resize it
 * runs the settings update command and stores the page size on App. Leaving the page clears
 * App.Gameover and unsubscribes from SizeChanged.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.Controls;
using Yatzy.Interfaces;
using Yatzy.Models;
using Yatzy.ViewModels;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandscapeHighScorePage : ContentPage
    {
        private bool windowed = true;
        GamePlayViewModel Gvm;

        public LandscapeHighScorePage()
        {
            InitializeComponent();

            App.AdPage = "LandscapeHighScoresPage";

            // Gvm is null unless the XAML set a GamePlayViewModel as BindingContext, so every
            // command call below checks it first.
            Gvm = BindingContext as GamePlayViewModel;

            PageSetup();
        }

        private void PageSetup()
        {
            BackgroundImageSource = App.BoardImageLandscape;

            // hide ad bars if premium version purchased
            if (App.Premium)
            {
                AdStack.IsVisible = false;
            }
            else
            {
                AdStack.IsVisible = true;
            }

            // Removing before adding keeps a single subscription, because PageSetup runs from both
            // the constructor and OnAppearing.
            SizeChanged -= LandscapeHighScorePage_SizeChanged;
            SizeChanged += LandscapeHighScorePage_SizeChanged;

            // set hide back button if Android or iOS
            if (Device.RuntimePlatform == "UWP")
            {
                HighScoresBackButton.IsVisible = true;
            }
            else
            {
                HighScoresBackButton.IsVisible = false;
            }

            if(Gvm != null)
            { 
                if (Gvm.LoadHighScoresCommand.CanExecute(null))
                {
                    Gvm.LoadHighScoresCommand.Execute(null);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            PageSetup();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.Gameover = false;
            SizeChanged -= LandscapeHighScorePage_SizeChanged;            
        }

        public async void BackButtonClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                // On UWP the page is removed from the modal stack; on other platforms it is
                // removed from the navigation stack.
                await Navigation.PopModalAsync();
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var list = (ListView)sender;

            // Clearing the selection on the main thread stops the tapped row from staying
            // highlighted.
            Device.BeginInvokeOnMainThread(() =>
            {
                list.SelectedItem = null; // de-select the row
            });
        }

        void LandscapeHighScorePage_SizeChanged(object sender, System.EventArgs e)
        {
            if(Gvm != null)
            { 
                if (Gvm.UpdateSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdateSettingsCommand.Execute(null);
                }
            }

            // After each resize, App holds this page's current width and height.
            App.PageWidth = Width;
            App.PageHeight = Height;
        }

        public void FullScreenIconClicked(object sender, System.EventArgs e)
        {
            // The flag flips on every platform, but only UWP hides the navigation bar and calls
            // the full-screen service.
            windowed = !windowed;

            if (Device.RuntimePlatform == "UWP")
            {
                NavigationPage.SetHasNavigationBar(this, false);
                DependencyService.Get<IToggleFullScreenService>().ToggleFullScreen();
            }
        }
    }
}
