/*
 * Runs the landscape start menu: it sets the background and platform-specific controls, keeps
 * App.PageWidth and App.PageHeight in step with the page size, and sends each menu tap to another
 * page or link. On UWP, pages open modally and links open through Device.OpenUri; on other
 * platforms, pages are pushed onto the navigation stack and links open in an in-app browser page.
 * PageSetup runs from the constructor and again on every appearance. It reads the view model,
 * refreshes settings, reattaches the size handler, and can jump straight into a game when
 * App.NewGameClicked is set. OnDisappearing detaches the size handler.
 */
using Microsoft.AppCenter.Analytics;
using Plugin.InAppBilling;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.Services;
using Yatzy.Interfaces;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandscapeStartPage : ContentPage
    {
        /// <summary>
        /// Filled from BindingContext in PageSetup; when the binding context is not a
        /// GamePlayViewModel it stays null and both settings refreshes are skipped.
        /// </summary>
        ViewModels.GamePlayViewModel Gvm;

        private YatzyIAP IAP = new YatzyIAP();

        public LandscapeStartPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Before the first layout these read -1, so the stored size is provisional until
            // LandscapeStartPage_SizeChanged overwrites it.
            App.PageWidth = this.Width;
            App.PageHeight = this.Height;

            if (App.FirstTime)
            {
                // The alert is queued on the main thread rather than shown inside the constructor,
                // and App.FirstTime is cleared only after the user dismisses it.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Shown on the application's main page, not on this page instance.
                    await Application.Current.MainPage.DisplayAlert("Welcome To Yatzy!", "Please take a moment to customize your settings. Choose the Number of Players, the Number of Games, the Game Background, and you can even enter your name!", "Okay");

                    App.FirstTime = false;


                });
            }

            // The first display runs PageSetup twice, here and then in OnAppearing, so every step
            // in it must tolerate repeating.
            PageSetup();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            PageSetup();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Keeps a hidden page from rewriting the shared App.PageWidth and App.PageHeight;
            // PageSetup subscribes again on the next appearance.
            this.SizeChanged -= LandscapeStartPage_SizeChanged;
        }

        private void PageSetup()
        {
            // The as-cast gives null instead of throwing when the binding context has another
            // type.
            Gvm = BindingContext as ViewModels.GamePlayViewModel;

            App.PageWidth = this.Width;

            // Removing before adding leaves exactly one subscription, however many times PageSetup
            // runs.
            this.SizeChanged -= LandscapeStartPage_SizeChanged;
            this.SizeChanged += LandscapeStartPage_SizeChanged;

            // The command runs only when it reports it can, so a disabled command is skipped
            // silently.
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }

            // The background choice uses the width known at setup time. A width of -1 before
            // layout picks the smaller image; the size handler chooses again once the width is known.
            if (App.PageWidth > 900)
            {
            this.BackgroundImageSource = "landscapestartbackground2.jpg";
            }
            else
            {
                this.BackgroundImageSource = "landscapestartbackground.png";
            }

            // The Xbox login control is visible only on UWP and hidden on every other platform.
            if (Device.RuntimePlatform == "UWP")
            {
                XBoxLiveLogin.IsVisible = true;
            }
            else
            {
                XBoxLiveLogin.IsVisible = false;
            }

            if (App.NewGameClicked)
            {
                // The flag is cleared before navigating, so coming back to this page through
                // OnAppearing does not start a second game.
                App.NewGameClicked = false;

                // Called directly with null event args, which the handler never reads.
                PlayGameItemClicked(this, null);
            }

            PlayGameButton.Focus();

            // Hidden on every setup, so a popup left open is closed when the user returns to this
            // page.
            RateUsPopup.IsVisible = false;
        }

        /// <summary>
        /// Refreshes settings, stores the real size, and reselects the background with the same 900
        /// threshold PageSetup uses: a width of 1024 picks the jpg and 800 picks the png.
        /// </summary>
        private void LandscapeStartPage_SizeChanged(object sender, EventArgs e)
        {
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }
            App.PageWidth = this.Width;
            App.PageHeight = this.Height;
            this.BackgroundImageSource = App.PageWidth > 900 ? "landscapestartbackground2.jpg" : "landscapestartbackground.png";
        }

        /// <summary>
        /// Like the other menu handlers below, it opens the page modally on UWP and pushes it on
        /// other platforms, logging an analytics event named for the branch taken.
        /// </summary>
        async void PlayGameItemClicked(object sender, EventArgs e) 
        {
            if (Device.RuntimePlatform == "UWP")
            {
                Analytics.TrackEvent("Landscape Play Game Button Clicked (UWP)");
                await Navigation.PushModalAsync(new LandscapeGamePage());
            }
            else
            {
                Analytics.TrackEvent("Landscape Play Game Button Clicked (NON UWP)");
                await Navigation.PushAsync(new LandscapeGamePage());
            }
        }

        async void HighScoresItemClicked(object sender, EventArgs e) 
        {
            if (Device.RuntimePlatform == "UWP")
            {
                Analytics.TrackEvent("Landscape High Scores Button Clicked (UWP)");
                await Navigation.PushModalAsync(new LandscapeHighScorePage());
            }
            else
            {
                Analytics.TrackEvent("Landscape High Scores Button Clicked (NON UWP)");
                await Navigation.PushAsync(new LandscapeHighScorePage());
            }
        }

        async void WebsiteHighScoresItemClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                Analytics.TrackEvent("Landscape Website High Scores Button Clicked (UWP)");
                await Navigation.PushModalAsync(new LandscapeWebsiteHighScorePage());                
            }
            else
            {
                Analytics.TrackEvent("Landscape Website High Scores Button Clicked (NON UWP)");
                await Navigation.PushAsync(new LandscapeWebsiteHighScorePage());                
            }
        }
        

        async void UserGuideItemClicked(object sender, EventArgs e)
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

        void RateUsPopupClicked(object sender, EventArgs e)
        {
            RateUsPopup.IsVisible = true;
        }

        void RateUsPopupClosed(object sender, EventArgs e)
        {
            RateUsPopup.IsVisible = false;
        }

        /// <summary>
        /// The popup is closed first. The URL starts as the site default, and each later if
        /// replaces it for UWP, Android or iOS, so any other platform opens the default in the
        /// in-app browser.
        /// </summary>
        async void RateThisGameClicked(object sender, EventArgs e)
        {
            RateUsPopup.IsVisible = false;

            var URL = "http://game-site.example";

            if (Device.RuntimePlatform == "UWP")
            {
                URL = "https://www.microsoft.com/en-us/p/yatzy-multi-game-edition/<STORE_PRODUCT_ID>?rtc=1&activetab=pivot:reviewstab";
            }
            if (Device.RuntimePlatform == "Android")
            {
                URL = "https://play.google.com/store/apps/details?id=<ANDROID_PACKAGE_ID>";
            }
            if (Device.RuntimePlatform == "iOS")
            {
                URL = "https://apps.apple.com/us/app/yatzy-multi-game-edition/<APPLE_APP_ID>?ls=1";
            }

            // Only UWP hands the link to the system; Android and iOS open their store link inside
            // LandscapeWebBrowser.
            if (Device.RuntimePlatform == "UWP")
            {
                Device.OpenUri(new Uri(URL));
            }
            else
            {
                await Navigation.PushAsync(new LandscapeWebBrowser(URL));
            }
        }

        async void ContactFormClicked(object sender, EventArgs e)
        {
            // Goes through the same UWP-versus-in-app-browser split as the other link handlers.
            var URL = "HTTPS://game-site.example/contact-us";

            if (Device.RuntimePlatform == "UWP")
            {
                Device.OpenUri(new Uri(URL));
            }
            else
            {
                await Navigation.PushAsync(new LandscapeWebBrowser(URL));
            }
        }

        async void SettingsItemClicked(object sender, EventArgs e) 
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
        async void VisitWebsiteItemClicked(object sender, EventArgs e)
        {
            var URL = "http://game-site.example";

            if (Device.RuntimePlatform == "UWP")
            {
                Device.OpenUri(new Uri(URL));
            }
            else
            {
                await Navigation.PushAsync(new LandscapeWebBrowser(URL));
            }
        }

        async void UpgradeClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                Analytics.TrackEvent("Landscape Premium Features Button Clicked (UWP)");
                await Navigation.PushModalAsync(new LandscapePremiumPage());
            }
            else
            {
                Analytics.TrackEvent("Landscape Premium Features Button Clicked (NON UWP)");
                await Navigation.PushAsync(new LandscapePremiumPage());
            }
        }

        /// <summary>
        /// Resolves the IXBoxSignIn implementation registered for the running platform and asks it
        /// to sign in.
        /// </summary>
        void XboxSignInClicked(object sender, EventArgs e)
        {
            DependencyService.Get<IXBoxSignIn>().SignInToXBox();
        }

        void XboxSignInButtonClicked(object sender, EventArgs e)
        {
        }

        async void SocialClick(object sender, EventArgs e)
        {
            // The direct cast means this handler must be attached to an Image; any other sender
            // throws.
            var image = (Xamarin.Forms.Image)sender;

            var URL = "";

            // The ClassId "Facebook" selects the first link, and every other ClassId falls through
            // to the second.
            if (image.ClassId == "Facebook")
            {
                URL = "https://www.facebook.com/ExampleGamePage/";
            }
            else
            {
                URL = "https://twitter.com/ExampleGameApp";
            }

            if (Device.RuntimePlatform == "UWP")
            {
                Device.OpenUri(new Uri(URL));
            }
            else
            {
                await Navigation.PushAsync(new LandscapeWebBrowser(URL));
            }
        }
    }
}
