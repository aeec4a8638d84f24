/*
 * Runs a landscape page that sells the premium upgrade. It shows the ad only when App.Premium is
 * false and pushes settings to the view model on each appearance and size change. Buying and
 * restoring both set App.Premium from the store result, then ask the view model to refresh its
 * premium settings. UWP shows the page modally and hides the navigation bar, so leaving it pops a
 * modal there and pops the navigation stack elsewhere.
 */
using System;
using System.Threading.Tasks;
using Yatzy.Interfaces;
using Yatzy.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.ViewModels;
using Yatzy.Services;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandscapePremiumPage : ContentPage
    {
        GamePlayViewModel Gvm;
        YatzyIAP IAP = new YatzyIAP();

        bool windowed = true;

        public LandscapePremiumPage()
        {
            InitializeComponent();

            App.AdPage = "LandscapePremiumPage";

            // Gvm comes from the BindingContext set by the XAML, so it must be read after
            // InitializeComponent; if it isn't a GamePlayViewModel it stays null, which every
            // command call below checks.
            Gvm = BindingContext as GamePlayViewModel;

            PageSetup();
        }

        private void PageSetup()
        {
            BackgroundImageSource = App.BoardImageLandscape;

            if (App.Premium)
                AdmobAd.IsVisible = false;
            else
                AdmobAd.IsVisible = true;

            // Removing before adding keeps one handler attached, because PageSetup runs from both
            // the constructor and each OnAppearing.
            SizeChanged -= LandscapePremiumPage_SizeChanged;
            SizeChanged += LandscapePremiumPage_SizeChanged;

            if (Device.RuntimePlatform == Device.UWP)
            {
                BackToGameButton.IsVisible = true;
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                BackToGameButton.IsVisible = false;
            }

            if (Gvm != null  &&  Gvm.UpdateSettingsCommand.CanExecute(null))
                Gvm.UpdateSettingsCommand.Execute(null);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            PageSetup();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Detaching stops size changes from running commands or updating App.PageWidth and
            // PageHeight while the page is hidden; OnAppearing attaches it again.
            SizeChanged -= LandscapePremiumPage_SizeChanged;
        }

        private void LandscapePremiumPage_SizeChanged(object sender, EventArgs e)
        {
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
                Gvm.UpdateSettingsCommand.Execute(null);

            App.PageWidth = Width;
            App.PageHeight = Height;
        }

        async void UpgradeClicked(object sender, EventArgs e)
        {
            if (!App.Premium)
            {
                await PremiumBuyAsync();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(AppResources.PremiumPackage, AppResources.PremiumPopupMessage, AppResources.Okay);
            }
        }

        async void RestoreClicked(object sender, EventArgs e)
        {
            // Any false result sets App.Premium to false, so a restore can also take premium away.
            if (await IAP.WasItemPurchased("premium_upgrade"))
            {
                App.Premium = true;
            }
            else
            {
                App.Premium = false;
            }

            if (Gvm != null && Gvm.UpdatePremiumSettingsCommand.CanExecute(null))
                Gvm.UpdatePremiumSettingsCommand.Execute(null);
        }

        async Task PremiumBuyAsync()
        {
            // A cancelled or failed purchase leaves App.Premium false, and the page still closes
            // below.
            if (await IAP.PurchaseItem("premium_upgrade", "YatzyVerified"))
            {
                App.Premium = true;
            }
            else
            {
                App.Premium = false;
            }

            if (Gvm != null && Gvm.UpdatePremiumSettingsCommand.CanExecute(null))
                Gvm.UpdatePremiumSettingsCommand.Execute(null);

            if (Device.RuntimePlatform == Device.UWP)
                await Navigation.PopModalAsync();
            else
                await Navigation.PopAsync();
        }

        public async void BackButtonClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
                await Navigation.PopModalAsync();
            else
                await Navigation.PopToRootAsync();
        }

        public void FullScreenIconClicked(object sender, EventArgs e)
        {
            windowed = !windowed;

            // Only UWP has a full-screen service; on other platforms the tap just flips windowed.
            if (Device.RuntimePlatform == Device.UWP)
            {
                // The bar is hidden on every tap, including the tap that leaves full screen.
                NavigationPage.SetHasNavigationBar(this, false);
                DependencyService.Get<IToggleFullScreenService>().ToggleFullScreen();
            }
        }
    }
}
