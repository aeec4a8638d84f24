/*
 * Configures a landscape user guide page each time it is built or appears: it sets the background,
 * sizes the ad row by premium status, shows the version and shows the back button only on UWP. It
 * also runs the bound view model's settings-update command, when there is one. Size changes rerun
 * that command and copy the page size into shared App fields. The size handler is attached during
 * setup and detached when the page disappears. Navigation is modal on UWP and stack-based on other
 * platforms, so pushes and pops must match.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.Interfaces;
using Yatzy.ViewModels;
using Yatzy.Controls;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandscapeUserGuide : ContentPage
    {
        bool windowed = true;
        private GamePlayViewModel Gvm;
	    public LandscapeUserGuide ()
		{
			InitializeComponent ();
            App.AdPage = "LandscapeUserGuidePage";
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
            this.SizeChanged -= LandscapeUserGuide_SizeChanged;
        }

        void PageSetup()
        {
            // The 'as' cast yields null for any other binding context, which is why every command
            // call below is guarded.
            Gvm = this.BindingContext as GamePlayViewModel;
            this.BackgroundImageSource = App.BoardImageLandscape;
            // Removing before adding keeps a single subscription, although setup runs in both the
            // constructor and OnAppearing; removing an unattached handler does nothing.
            this.SizeChanged -= LandscapeUserGuide_SizeChanged;
            this.SizeChanged += LandscapeUserGuide_SizeChanged;
            if (App.Premium == true)
            {
                // A height of zero collapses the ad row for premium users.
                AdRow.Height = 0;
            }
            else
            {
                AdRow.Height = 50;
            }
            VersionText.Text = "Version " + App.VersionNumber;
            if (Device.RuntimePlatform == "UWP")
            {
                UserGuideBackButton.IsVisible = true;
            }
            else
            {
                UserGuideBackButton.IsVisible = false;
            }
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }
        }

        void LandscapeUserGuide_SizeChanged(object sender, EventArgs e)
        {
            if (Gvm != null && Gvm.UpdateSettingsCommand.CanExecute(null))
            {
                Gvm.UpdateSettingsCommand.Execute(null);
            }
            // The current width and height are stored in shared App fields.
            App.PageWidth = this.Width;
            App.PageHeight = this.Height;
        }

        public async void BackButtonClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                // On UWP this page is reached by a modal push, so it is popped modally; elsewhere
                // the code returns to the root page, not just the previous one.
                await Navigation.PopModalAsync();
            }
            else
            {
                await Navigation.PopToRootAsync();
            }
        }

        async void WebsiteButtonClicked(object sender, EventArgs e)
        {
            string site;
            // Any sender other than SupportButton opens the second page.
            if (sender == SupportButton)
            {
                site = "http://support.example/user-guide";
            }
            else
            {
                site = "http://support.example/frequently-asked-questions";
            }
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PushModalAsync(new LandscapeWebBrowser(site));
            }
            else
            {
                await Navigation.PushAsync(new LandscapeWebBrowser(site));
            }
        }

        public void FullScreenIconClicked(object sender, EventArgs e)
        {
            windowed = !windowed;
            // Only UWP hides the navigation bar and toggles full screen; on other platforms a
            // click only flips the flag.
            if (Device.RuntimePlatform == "UWP")
            {
                NavigationPage.SetHasNavigationBar(this, false);
                DependencyService.Get<IToggleFullScreenService>().ToggleFullScreen();
            }
        }
    }
}
