using Xamarin.Forms; using Xamarin.Forms.Xaml;

using System;
using System.Linq;
using Microsoft.AppCenter.Analytics;
using Yatzy.ViewModels;
using Device = Xamarin.Forms.Device;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)] public partial class PortraitUserGuide : ContentPage
    {
        GamePlayViewModel Gvm;
        /// <summary>
        /// Constructor is called when the page is created
        /// Initiliaze InitializeComponent handles lading the page xaml components
        /// Then we call the PageSetup to custumize the page some more based on a 
        /// few parameters
        /// OnAppearing is called every time the page is navigated to
        /// </summary>
        public PortraitUserGuide()
        {
            InitializeComponent();//XamlPage Inilialized
            // Recorded on App so the ad code can tell which page it is showing on.
            App.AdPage = "PortraitUserGuidePage";

            PageSetup();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing(); PageSetup();
        }

        /// <summary>
        /// Pagesetup is used to customize thepage to the user preferences
        /// for the slected game player
        /// </summary>
        private void PageSetup()
        {
            // The view model comes from the XAML BindingContext, so it is null only if that is
            // replaced with a non GamePlayViewModel; every later use checks for null.
            Gvm = this.BindingContext as GamePlayViewModel;
            this.BackgroundImageSource = App.BoardImagePortrait;
            VersionText.Text = "Version " + App.VersionNumber;

            if (App.Premium == true)
            {
                AdStackLayout.IsVisible = false;
            }
            else
            {
                AdStackLayout.IsVisible = true;

                // Windows shows the banner control; every other platform shows the promo image
                // instead.
                if (Device.RuntimePlatform == "UWP")
                {
                    FFAd.IsVisible = false; MicrosoftAd.IsVisible = true;
                }
                else
                {
                    MicrosoftAd.IsVisible = false; FFAd.IsVisible = true;

                    //Event Click
                    var TapFF = new TapGestureRecognizer();
                    TapFF.Tapped += (s, e) =>
                    {
                        // Platforms other than iOS and Android get the image but its tap does
                        // nothing.
                        if (Device.RuntimePlatform == "iOS")
                        {
                            Analytics.TrackEvent("Portrait iOS FishingFanatic Ad Clicked");
                            Device.OpenUri(new Uri("itms-apps://itunes.apple.com/us/app/fishingfanatic/id1313925891?mt=8"));
                        }
                        else if (Device.RuntimePlatform == "Android")
                        {
                            Analytics.TrackEvent("Portrait Android FishingFanatic Ad Clicked");
                            Device.OpenUri(new Uri("market://details?id=com.ixnevik.FishingFanatic"));
                        }
                    };
                    // Clear before adding because PageSetup runs again on every appearance;
                    // without it each visit would stack another tap handler and one tap would
                    // track and open the store several times.
                    FFAd.GestureRecognizers.Clear();
                    FFAd.GestureRecognizers.Add(TapFF);
                }
            }

            //This fires when the Orientation changes not just to Portrait
            this.SizeChanged -= PortraitUserGuidePage_SizeChanged;
            this.SizeChanged += PortraitUserGuidePage_SizeChanged;
            
            //adjust screen
            if (Gvm != null

                && Gvm.UpdateSettingsCommand.CanExecute(null))
            { Gvm.UpdateSettingsCommand.Execute(null); }
        }

        /// <summary>
        /// Called when the page size changes, e.g. when we change the phone orientation
        /// We resize our fonts and layout when the size changes from Landcape to Portrait
        /// </summary>
        private void PortraitUserGuidePage_SizeChanged(object sender, EventArgs e)
        {
            if (Gvm != null

                  && Gvm.UpdateSettingsCommand.CanExecute(null))
            { Gvm.UpdateSettingsCommand.Execute(null); }

            // Kept on App so other pages can read the latest size after an orientation change.
            App.PageWidth = this.Width;
            App.PageHeight = this.Height;
        }



        //Web Buttons
        async void WebsiteButtonClicked(object sender, EventArgs e)
        {
            if (sender == SupportButton)
            {
                Analytics.TrackEvent("Portrait Website User Guide Clicked");
            }
            else { Analytics.TrackEvent("Portrait Website FAQ Clicked"); }
            // The same handler serves both buttons: SupportButton opens the user guide and any
            // other sender opens the FAQ.
            await Navigation.PushAsync(new PortraitWebBrowser((sender == SupportButton)
                ? "http://guide.example/user-guide"
                : "http://guide.example/frequently-asked-questions"));
        }

    }
}
