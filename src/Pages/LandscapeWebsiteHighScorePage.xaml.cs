/*
 * Shows website high scores in landscape, bound to the GamePlayViewModel from the XAML binding
 * context. Setup runs in the constructor and again each time the page appears: it sets the
 * landscape board background, shows the ad area unless the app is premium, shows the back button
 * only on UWP and asks the view model to load the scores. A SizeChanged handler, attached in setup
 * and detached on disappearing, refreshes settings and stores the page size in App. Back and
 * full-screen handlers choose their behaviour by platform.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.ViewModels;
using Yatzy.Helpers;
using Yatzy.Interfaces;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandscapeWebsiteHighScorePage : ContentPage
    {
        private GamePlayViewModel Gvm;

        public LandscapeWebsiteHighScorePage()
        {
            this.InitializeComponent();

            App.AdPage = "LandscapeWebScoresPage";

            // Gvm is null when the binding context is not a GamePlayViewModel, so every command
            // call below checks it first.
            Gvm = this.BindingContext as GamePlayViewModel;

            PageSetup();

        }

        private void PageSetup()
        {
            this.BackgroundImageSource = App.BoardImageLandscape;


            if (App.Premium)
            {
                AdStack.IsVisible = false;
            }
            else
            {
                AdStack.IsVisible = true;
            }

            SizeChanged -= LandscapeWebsiteHighScorePage_SizeChanged;//Removing just in case, so it doesn't get duplicated
            SizeChanged += LandscapeWebsiteHighScorePage_SizeChanged;


            if (Device.RuntimePlatform == "UWP")
            {
                WebscoresBackButton.IsVisible = true;
            }
            else
            {
                WebscoresBackButton.IsVisible = false;
            }

            // Because setup runs in both the constructor and OnAppearing, a load may be requested
            // twice on first display unless CanExecute refuses the second.
            if (Gvm != null && Gvm.LoadWebsiteHighScoresCommand.CanExecute(null))
            {
                Gvm.LoadWebsiteHighScoresCommand.Execute(null);
            }

        }

        /// <summary>
        /// Reload Settings
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            PageSetup();
        }

        /// <summary>
        /// Remove Settings Change
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            SizeChanged -= LandscapeWebsiteHighScorePage_SizeChanged;
        }




        public async void BackButtonClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PopModalAsync();
            }
            else
            {
                await Navigation.PopAsync();
            }
        }


        
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var list = (ListView)sender;
            // Clearing the selection through the main-thread queue keeps a tapped row from staying
            // highlighted, so the list acts as display only.
            Device.BeginInvokeOnMainThread(() =>
            {
                list.SelectedItem = null;
            });
        }

        private void LandscapeWebsiteHighScorePage_SizeChanged(object sender, EventArgs e)
        {
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }

            App.PageWidth = Width;
            App.PageHeight = Height;
        }


        bool windowed = true;
        public void FullScreenIconClicked(object sender, EventArgs e)
        {
            windowed = !windowed;

            if (Device.RuntimePlatform == "UWP")
            {
                NavigationPage.SetHasNavigationBar(this, false);
                DependencyService.Get<IToggleFullScreenService>().ToggleFullScreen();
            }
        }


    }
}
