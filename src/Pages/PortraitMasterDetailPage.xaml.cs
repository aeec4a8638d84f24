/*
 * Hosts a master-detail shell whose menu handlers each replace the detail area with a new
 * navigation page wrapping one screen, then close the menu; construction opens on the game screen
 * with the menu shown.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Yatzy.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PortraitMasterDetailPage : MasterDetailPage
	{
		public PortraitMasterDetailPage()
		{
			InitializeComponent();
            // Showing the menu on start lets the user pick a screen right away.
            IsPresented = true;
            this.Detail = new NavigationPage(new PortraitGamePage());
        }

        /// <summary>
        /// Each handler builds a new page, so the previous detail screen and its navigation stack
        /// are discarded.
        /// </summary>
        async void PlayGameItemClicked(object sender, EventArgs e)
        {
            this.Detail = new NavigationPage(new PortraitGamePage());
            // Hiding the menu after the swap reveals the newly chosen screen.
            this.IsPresented = false;
        }
        async void HighScoresItemClicked(object sender, EventArgs e)
        {
            this.Detail = new NavigationPage(new PortraitHighScorePage());
            this.IsPresented = false;
        }
        async void WebsiteHighScoresItemClicked(object sender, EventArgs e)
        {
            this.Detail = new NavigationPage(new PortraitWebsiteHighScorePage());
            this.IsPresented = false;
        }
        async void UserGuideItemClicked(object sender, EventArgs e)
        {
            this.Detail = new NavigationPage(new PortraitUserGuide());
            this.IsPresented = false;
        }
        async void SettingsItemClicked(object sender, EventArgs e)
        {
            this.Detail = new NavigationPage(new PortraitSettingsPage());
            this.IsPresented = false;
        }
    }
}
