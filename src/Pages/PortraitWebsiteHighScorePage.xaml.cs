using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.ViewModels;

namespace Yatzy.Pages
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class PortraitWebsiteHighScorePage : ContentPage
  {
    private GamePlayViewModel Gvm;

    public PortraitWebsiteHighScorePage()
    {
      InitializeComponent();
      App.AdPage = "PortraitWebScoresPage";

      // Initialize View Model
      this.Gvm = BindingContext as GamePlayViewModel;
      PageSetup();
    }

    void PageSetup()
    {
      BackgroundImageSource = App.BoardImagePortrait;

      if (App.Premium)
      {
        // hide the add
        AdStackLayout.IsVisible = false;
      }
      else
      {
        // show the add
        AdStackLayout.IsVisible = true;
      }

      // Remove any previous SizeChanged events before adding another one
      SizeChanged -= PortraitWebsiteHighScorePage_SizeChanged;
      // This event will be called if the Orientation changes.
      SizeChanged += PortraitWebsiteHighScorePage_SizeChanged;

      // Load High Scores
      if (Gvm != null)
      {
        if (Gvm.LoadWebsiteHighScoresCommand.CanExecute(null))
        {
          Gvm.LoadWebsiteHighScoresCommand.Execute(null);
        }
      }
    }


    protected override void OnAppearing()
    {
      base.OnAppearing();
      // PageSetup also runs from the constructor, so the first appearance loads the scores twice;
      // the handler is removed before it is re-added, so only one stays attached.
      PageSetup();
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();
      // PageSetup re-attaches this when the page appears again.
      SizeChanged -= PortraitWebsiteHighScorePage_SizeChanged;
    }


    // Stop the ListView entries from appearing highlighted when tapped.
    void OnItemTapped(object sender, ItemTappedEventArgs e)
    {
      var list = (ListView)sender;
      // Clearing is posted to the main thread so it runs after the tap's own selection has been
      // applied.
      Device.BeginInvokeOnMainThread(() => list.SelectedItem = null);
    }


    void PortraitWebsiteHighScorePage_SizeChanged(object sender, System.EventArgs e)
    {
      if (Gvm != null)
      {
        if (Gvm.UpdateSettingsCommand.CanExecute(null))
        {
          Gvm.UpdateSettingsCommand.Execute(null);
        }
      }
      App.PageWidth = this.Width;
      App.PageHeight = this.Height;
    }
  }
}
