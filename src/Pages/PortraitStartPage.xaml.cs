/*
 * Portrait start page that turns menu taps into page navigation, records App Center analytics
 * events and shows or hides a rate-us popup. The constructor queues a one-time welcome alert, then
 * runs PageSetup, which also runs on every OnAppearing. PageSetup consumes a pending new-game
 * request, hides the popup and refreshes the bound view model's settings. Static App flags
 * (FirstTime, NewGameClicked, NoNetwork) carry state between this page and the rest of the app.
 */
using System;
using Xamarin.Forms;
using Yatzy.ViewModels;
using Xamarin.Forms.Xaml;
using System.Timers;
using Microsoft.AppCenter.Analytics;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortraitStartPage : ContentPage
    {
        /// <summary>
        /// Assigned in PageSetup from BindingContext; stays null when the context is unset or of
        /// another type.
        /// </summary>
        GamePlayViewModel Gvm;

        public PortraitStartPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            if (App.FirstTime == true)
            {
                // Queued on the main thread, so the alert appears after the constructor returns.
                // ButtonStack stays disabled until it is dismissed, and FirstTime is cleared only
                // then.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ButtonStack.IsEnabled = false;
                    await Application.Current.MainPage.DisplayAlert("Welcome To Yatzy!", "Please take a moment to customize your settings. Choose the Number of Players, the Number of Games, the Game Background, and you can even enter your name!", "Okay");
                    App.FirstTime = false;
                    ButtonStack.IsEnabled = true;
                });
            }
            // Runs here and again in OnAppearing, so on first display the setup steps run twice.
            PageSetup();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            PageSetup();
        }

        void PageSetup()
        {

            // The as cast gives null rather than throwing, and the null check below skips the
            // settings update in that case.
            Gvm = BindingContext as GamePlayViewModel;

            if (App.NewGameClicked == true)
            {
                // Cleared before navigating, so coming back to this page does not push another
                // game page.
                App.NewGameClicked = false;
                PlayGameItemClicked(this, null);
            }

            // Reset on every appearance, so the popup is never already open when the user returns
            // from another page.
            RateUsPopup.IsVisible = false;

            // Runs the command only when its CanExecute allows it, with no parameter.
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }
        }

        async void PlayGameItemClicked(System.Object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Portrait Play Game Clicked");
            await Navigation.PushAsync(new PortraitGamePage());
        }
        async void HighScoresItemClicked(System.Object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Portrait High Scores Clicked");
            await Navigation.PushAsync(new PortraitHighScorePage());
        }

        async void WebsiteHighScoresItemClicked(System.Object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Portrait Website High Scores Clicked");
            await Navigation.PushAsync(new PortraitWebsiteHighScorePage());
        }
        async void UserGuideItemClicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new PortraitUserGuide());
        }
        async void SettingsItemClicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new PortraitSettingsPage());
        }

        async void VisitWebsiteItemClicked(System.Object sender, System.EventArgs e)
        {
            string url = "http://game-site.example";

            // On UWP the browser page is shown modally; other platforms push it onto the
            // navigation stack.
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PushModalAsync(new PortraitWebBrowser(url));
            }
            else
            {
                await Navigation.PushAsync(new PortraitWebBrowser(url));
            }
        }

        async void UpgradeClicked(System.Object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Portrait Premium Features Button Clicked");
            await Navigation.PushAsync(new PortraitPremiumPage());
        }

        void RateUsPopupClicked(System.Object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Portrait Rate Us Popup Clicked");
            RateUsPopup.IsVisible = true;
        }

        void RateUsPopupClosed(System.Object sender, System.EventArgs e)
        {
            RateUsPopup.IsVisible = false;
        }

        void RateThisGameClicked(System.Object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Portrait Rate Us Store Review Link Clicked");
            RateUsPopup.IsVisible = false;
            RateUs();
        }

        public void RateUs()
        {
            // When NoNetwork is true, no store link opens and only an analytics event is recorded.
            if (App.NoNetwork == false)
            {
                if (Device.RuntimePlatform == "UWP")
                {
                    // Launch the Windows Store app for the current device.
                    Device.OpenUri(new Uri("https://www.microsoft.com/en-us/p/yatzy-multi-game-edition/YOUR_STORE_PRODUCT_ID?rtc=1&activetab=pivot:reviewstab"));
                }

                // The three platform checks are independent; on any other platform nothing opens.
                if (Device.RuntimePlatform == "iOS")
                {
                    Device.OpenUri(new Uri("itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID?action=write-review"));
                }

                if (Device.RuntimePlatform == "Android")
                {
                    Device.OpenUri(new Uri("market://details?id=YOUR_PACKAGE_NAME"));
                }
            }
            else
            {
                Analytics.TrackEvent("Portrait Rate Us Link - No Connection");
            }
        }

        async void ContactFormClicked(System.Object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Portrait Rate Us Store Contact Form Link Clicked");

            // The popup closes before the network check, so offline it just closes and nothing
            // else happens.
            RateUsPopup.IsVisible = false;

            if (App.NoNetwork == false)
            {

                string url = "HTTPS://game-site.example/contact-us";

                // On UWP the link is handed to the system through OpenUri; elsewhere it opens in
                // the in-app browser page.
                if (Device.RuntimePlatform == "UWP")
                {
                    Device.OpenUri(new Uri(url));
                }
                else
                {
                    await Navigation.PushAsync(new PortraitWebBrowser(url));
                }
            }
        }

    }
}
