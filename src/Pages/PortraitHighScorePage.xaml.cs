/*
 * Shows the high-score list in portrait layout and keeps app-wide state in step with it. The
 * constructor and every OnAppearing run PageSetup, which sets the background, shows the ad strip
 * only for non-premium users, hooks the resize handler, sets App.Gameover and loads high scores
 * through the view model. OnDisappearing clears App.Gameover and unhooks the handler. Each resize
 * runs the settings command and records the page size in App.
 */
namespace Yatzy.Pages {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class PortraitHighScorePage : ContentPage {
        
        /// <summary>
        /// Set from the BindingContext after InitializeComponent; null if that context is not a
        /// GamePlayViewModel, and then all command calls are skipped.
        /// </summary>
        private global::Yatzy.ViewModels.GamePlayViewModel Gvm;

        public PortraitHighScorePage() {
            this.InitializeComponent();
            App.AdPage = "PortraitHighScoresPage";
            this.Gvm = this.BindingContext as Yatzy.ViewModels.GamePlayViewModel;
            this.PageSetup();
        }
        
        private void PageSetup() {


            this.BackgroundImageSource = App.BoardImagePortrait;

            if (App.Premium)
            {
                this.AdStackLayout.IsVisible = false;
            }
            else
            {
                this.AdStackLayout.IsVisible = true;
            }

            // Subscribe to the SizeChanged event of the MainPage for device rotation purposes
            this.SizeChanged -= (this.PortraitHighScorePage_SizeChanged);
            // Removing first keeps a single subscription, because PageSetup runs from both the
            // constructor and OnAppearing.
            this.SizeChanged += (this.PortraitHighScorePage_SizeChanged);
            App.Gameover = true;

            if ((this.Gvm != null) && (this.Gvm.LoadHighScoresCommand.CanExecute(null))) {
                this.Gvm.LoadHighScoresCommand.Execute(null);
            }
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            this.PageSetup();
        }
        
        protected override void OnDisappearing() {
            base.OnDisappearing();
            App.Gameover = false;
            this.SizeChanged -= (this.PortraitHighScorePage_SizeChanged);
        }
        
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var list = (ListView)sender;
            // Queued on the main thread so the selection is cleared after the tap finishes, which
            // removes the row highlight.
            Device.BeginInvokeOnMainThread(() =>
            {
                list.SelectedItem = null;
            });
        }
        
        private void PortraitHighScorePage_SizeChanged(object sender, System.EventArgs e) {

            if ((this.Gvm != null) && (this.Gvm.UpdateSettingsCommand.CanExecute(null))) {
                this.Gvm.UpdateSettingsCommand.Execute(null);

            }

            // Recorded after the settings command runs, so App always holds the latest page size.
            App.PageWidth = this.Width;
            App.PageHeight = this.Height;
        }
    }
}
