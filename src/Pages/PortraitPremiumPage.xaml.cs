/*
 * Portrait page for buying or restoring the premium upgrade, which hides the ad strip once
 * App.Premium is set. On setup, on appearing and on each resize it runs the view model's settings
 * command, and on resize it also records the page size in App. Purchase and restore write the
 * store result into App.Premium, then run the premium-settings command so the view model picks up
 * the change.
 */
using System;
using System.Threading.Tasks;
using Yatzy.Services;
using Yatzy.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortraitPremiumPage : ContentPage
    {
        YatzyIAP IAP = new YatzyIAP();
        /// <summary>
        /// Read once from BindingContext in the constructor; it stays null if the context is not a
        /// GamePlayViewModel, so every use checks for null.
        /// </summary>
        GamePlayViewModel Gvm;
        public PortraitPremiumPage()
        {
            InitializeComponent();
            App.AdPage = "PortraitPremiumPage";
            Gvm = BindingContext as GamePlayViewModel;
            PageSetup();
        }
        void PageSetup()
        {
            BackgroundImageSource = App.BoardImagePortrait;
            if (App.Premium == true)
            {
                AdStackLayout.IsVisible = false;
            }
            else
            {
                AdStackLayout.IsVisible = true;
            }
            // Removing before adding keeps exactly one handler, since PageSetup runs from both the
            // constructor and OnAppearing.
            SizeChanged -= PortraitPremiumPage_SizeChanged;
            SizeChanged += PortraitPremiumPage_SizeChanged;
            if (Gvm != null)
            {
                if (Gvm.UpdateSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdateSettingsCommand.Execute(null);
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
            // Detached while hidden so resizes stop updating App.PageWidth and App.PageHeight;
            // OnAppearing reattaches it through PageSetup.
            SizeChanged -= PortraitPremiumPage_SizeChanged;
        }
        private void PortraitPremiumPage_SizeChanged(object sender, EventArgs e)
        {
            if (Gvm != null)
            {
                if (Gvm.UpdateSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdateSettingsCommand.Execute(null);
                }
            }
            // Stored after the settings command runs, so the command still sees the previous size.
            App.PageWidth = Width;
            App.PageHeight = Height;
        }
        async void UpgradeClicked(object sender, EventArgs e)
        {
            // Only a non-premium user reaches the store; an owner just gets an alert.
            if (App.Premium == false)
            {
                await PremiumBuyAsync();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Premium Package", "Our records show that you already own the Premium Package. If you are still seeing ads, some of the features are disabled, or you haven't upgraded and the app won't let you, please contact us at support@dicegame.example", "Okay");
            }
        }
        async void RestoreClicked(object sender, EventArgs e)
        {
            // A false result also clears App.Premium, so a failed restore removes premium status
            // rather than leaving it unchanged.
            bool restored = await IAP.WasItemPurchased("premium_upgrade");
            if (restored == true)
            {
                App.Premium = true;

            }
            else
            {
                App.Premium = false;
            }
            if (Gvm != null)
            {
                if (Gvm.UpdatePremiumSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdatePremiumSettingsCommand.Execute(null);
                }
            }
        }
        async Task PremiumBuyAsync()
        {
            // As with restore, a failed purchase sets App.Premium to false.
            bool purchased = await IAP.PurchaseItem("premium_upgrade", "YatzyVerified");
            if (purchased == true)
            {
                App.Premium = true;
            }
            else
            {
                App.Premium = false;
            }
            if (Gvm != null)
            {
                if (Gvm.UpdatePremiumSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdatePremiumSettingsCommand.Execute(null);
                }
            }
            // The page closes whether or not the purchase succeeded; UWP pops the modal stack,
            // other platforms the navigation stack.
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
}
