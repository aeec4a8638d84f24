using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Yatzy.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortraitWebBrowser : ContentPage
    {
        public PortraitWebBrowser(string url)
        {
            // InitializeComponent must run first: it creates the Browser field from the XAML,
            // which is still null before this call.
            InitializeComponent();

            // Assign the URL for the web page to view
            Browser.Source = url;
        }


        /// <summary>
        /// async void is required to match the EventHandler signature, so any exception thrown by
        /// PopAsync is raised on the UI thread rather than returned.
        /// </summary>
        public async void BackButtonClicked(object sender, EventArgs e)
        {
            // Pop back to the prior page
            await Navigation.PopAsync();
        }
    }
}
