/*
 * Handles the theme choices on the landscape settings page: board background, dice color, and
 * score sheet background and grid colors, along with the premium upgrade prompt these choices can
 * trigger. A board or dice pick writes image names and color names into static App properties.
 * Only after the switch are the color names turned into Color values, the preview die refreshed,
 * and the view model's UpdateSettingsCommand run if a view model exists. The color picker is a
 * panel that is shown and hidden, and TypeOfColor carries the color being edited from
 * GetColorPickerClick to SelectColor. When a non-premium user picks a locked item, a purchase
 * dialog opens; if the user accepts, a purchase is attempted and the page is then popped.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using Yatzy.Models;
using Yatzy.Interfaces;
using Yatzy.ViewModels;
using Yatzy.Services;
using Xamarin.Forms.Xaml;
using Yatzy.Resources;

namespace Yatzy.Pages
{
    public partial class LandscapeSettingsPage : ContentPage
    {
        /// <summary>
        /// Applies a whole theme from the tapped board: image file names, dice color, title,
        /// message, button and top-score colors, and the high-score tint. Unless App.Premium is
        /// set, it only does this for the four free boards and shows the upgrade prompt otherwise.
        /// In every case it clears the list selection at the end so the same board can be tapped
        /// again.
        /// </summary>
        public void OnBoardItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
        {
            
            // Setting SelectedItem to null at the end raises this event again with a null item;
            // this return stops that second pass from doing anything.
            if (e.SelectedItem == null)
                return;

            // If the item is not a Board, localBoard is null, so every name comparison below is
            // false and only a premium user gets past the check.
            Board localBoard = e.SelectedItem as Board;

            // The free boards are matched by their exact display names, so renaming one of these
            // boards locks it behind premium.
            if (App.Premium || localBoard?.BoardName == "Blue Felt" || localBoard?.BoardName == "Green Felt" || localBoard?.BoardName == "Red Felt" || localBoard?.BoardName == "Thanksgiving")
            {
                // Image names come from the display name with spaces removed, then lowercased, for
                // example "Blue Felt" becomes "BlueFelt" + "landscape.png" and then
                // "bluefeltlandscape.png". If localBoard is null, the null name joins as empty and
                // the result is just "landscape.png".
                App.BoardImageLandscape = (localBoard?.BoardName.Replace(" ", string.Empty) + "landscape.png").ToLower();
                App.BoardImagePortrait = (localBoard?.BoardName.Replace(" ", string.Empty) + "portrait.png").ToLower();
                // Only the landscape image is shown here; the portrait name is just stored in App.
                BackgroundImageSource = App.BoardImageLandscape;
                // These two values are defaults set before the switch. Every case sets the button
                // text color again, but only some light boards set HighScoresDarkTint to false, so
                // all the others keep the dark tint.
                App.TempButtonTextColor = "White";
                App.HighScoresDarkTint = true;
                var ConvertFromString = new ColorTypeConverter();
                // Each case stores color names as strings, not Color values, so the Temp
                // properties keep names that can be read back later. Any name without a case falls
                // to default, which uses the same values as Blue Felt.
                switch (localBoard?.BoardName)
                {
                    case "Black Metal":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "LawnGreen";
                        App.TempMessageColor = "Blue";
                        App.TempButtonColor = "Magenta";
                        App.TempButtonTextColor = "Black";
                        App.TempTopScoresColor = "Gold";
                        break;
                    case "Blue Felt":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "Red";
                        App.TempMessageColor = "Red";
                        App.TempButtonColor = "Red";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        break;
                    case "Green Felt":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteRed";
                        App.TempTitleColor = "Red";
                        App.TempMessageColor = "Red";
                        App.TempButtonColor = "Red";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        break;
                    case "Red Felt":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "Blue";
                        App.TempButtonColor = "Blue";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "White";
                        break;
                    case "Blue Marble":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "WhiteBlue";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "Navy";
                        App.TempButtonColor = "Navy";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Navy";
                        break;
                    case "Green Marble":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "Black";
                        App.TempMessageColor = "OrangeRed";
                        App.TempButtonColor = "OrangeRed";
                        App.TempButtonTextColor = "Black";
                        App.TempTopScoresColor = "OrangeRed";
                        // Light backgrounds turn off the dark tint on high scores; this case and
                        // the White Marble, American Flag, Holidays Two and Pastel Paradise cases
                        // are the only ones that do.
                        App.HighScoresDarkTint = false;
                        break;
                    case "White Marble":
                        App.YatzyMessageImage = "YatzyMessageGray.png";
                        App.YatzyTitleImage = "YatzyTitleGray.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "Black";
                        App.TempMessageColor = "Black";
                        App.TempButtonColor = "Black";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Black";
                        App.HighScoresDarkTint = false;
                        break;
                    case "American Flag":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "Navy";
                        App.TempMessageColor = "Navy";
                        App.TempButtonColor = "Navy";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        App.HighScoresDarkTint = false;
                        break;
                    case "Wood Deck":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "OrangeRed";
                        App.TempMessageColor = "OrangeRed";
                        App.TempButtonColor = "OrangeRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "OrangeRed";
                        break;
                    case "Stained Glass":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "Yellow";
                        App.TempMessageColor = "DarkGreen";
                        App.TempButtonColor = "Blue";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Yellow";
                        break;
                    case "Sunset Forrest":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "BlueRed";
                        App.TempTitleColor = "OrangeRed";
                        App.TempMessageColor = "OrangeRed";
                        App.TempButtonColor = "OrangeRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "OrangeRed";
                        break;
                    case "Thanksgiving":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "DarkGreen";
                        App.TempButtonColor = "DarkRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "DarkRed";
                        break;
                    case "Holidays One":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "DarkGreen";
                        App.TempButtonColor = "DarkRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "White";
                        break;
                    case "Holidays Two":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "DarkBlue";
                        App.TempMessageColor = "DarkBlue";
                        App.TempButtonColor = "DarkBlue";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "DarkBlue";
                        App.HighScoresDarkTint = false;
                        break;
                    case "Fireworks":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "Blue";
                        App.TempMessageColor = "Blue";
                        App.TempButtonColor = "Blue";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Blue";
                        break;
                    case "Sunrise":
                        App.YatzyMessageImage = "YatzyMessageBlue.png";
                        App.YatzyTitleImage = "YatzyTitleBlue.png";
                        App.DiceColor = "BlueWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "Navy";
                        App.TempButtonColor = "Navy";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "White";
                        break;
                    case "Money":
                        App.YatzyMessageImage = "YatzyMessageGreen.png";
                        App.YatzyTitleImage = "YatzyTitleGreen.png";
                        App.DiceColor = "GreenWhite";
                        App.TempTitleColor = "White";
                        App.TempMessageColor = "DarkGreen";
                        App.TempButtonColor = "DarkGreen";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "White";
                        break;
                    case "Jelly Beans":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "Gold";
                        App.TempMessageColor = "DarkRed";
                        App.TempButtonColor = "DarkRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Gold";
                        break;
                    case "Strawberries":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "Gold";
                        App.TempMessageColor = "Gold";
                        App.TempButtonColor = "DarkRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Gold";
                        break;
                    case "Rocks":
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "DarkRed";
                        App.TempMessageColor = "DarkRed";
                        App.TempButtonColor = "DarkRed";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "DarkRed";
                        break;
                    case "Pastel Paradise":
                        App.YatzyMessageImage = "YatzyMessageGray.png";
                        App.YatzyTitleImage = "YatzyTitleGray.png";
                        App.DiceColor = "WhiteBlack";
                        App.TempTitleColor = "Teal";
                        App.TempMessageColor = "Teal";
                        App.TempButtonColor = "Teal";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Teal";
                        App.HighScoresDarkTint = false;
                        break;
                    // Covers any board name not listed above, including a null name.
                    default:
                        App.YatzyMessageImage = "YatzyMessageRedOrange.png";
                        App.YatzyTitleImage = "YatzyTitleRedOrange.png";
                        App.DiceColor = "RedWhite";
                        App.TempTitleColor = "Red";
                        App.TempMessageColor = "Red";
                        App.TempButtonColor = "Red";
                        App.TempButtonTextColor = "White";
                        App.TempTopScoresColor = "Red";
                        break;
                }
                // Turns the names chosen above into Color values, for example "OrangeRed" becomes
                // Color.OrangeRed. Any new name added to a case must be one that
                // ColorTypeConverter recognizes.
                App.TitleColor = (Color)ConvertFromString.ConvertFromInvariantString(App.TempTitleColor);
                App.ButtonColor = (Color)ConvertFromString.ConvertFromInvariantString(App.TempButtonColor);
                App.TopScoresColor = (Color)ConvertFromString.ConvertFromInvariantString(App.TempTopScoresColor);
                App.MessageColor = (Color)ConvertFromString.ConvertFromInvariantString(App.TempMessageColor);
                App.ButtonTextColor = (Color)ConvertFromString.ConvertFromInvariantString(App.TempButtonTextColor);
                // The preview shows the six face of the chosen dice set, for example "RedWhite" +
                // "6.png" gives "redwhite6.png".
                SelectedImageDie.Source = (App.DiceColor + "6.png").ToLower();
                // Gvm may not be set, so the command runs only when a view model exists and the
                // command allows it. This lets the view model pick up the new App values.
                if (Gvm != null)
                {
                    if (Gvm.UpdateSettingsCommand.CanExecute(null))
                    {
                        Gvm.UpdateSettingsCommand.Execute(null);
                    }
                }
            }
            else
            {
                // This is a locked board for a non-premium user. No App value has changed at this
                // point.
                DisplayPremiumMessage();
            }

            ((ListView)sender).SelectedItem = null;
        }
        /// <summary>
        /// Sets only the dice color, with the same premium rule and selection reset as the board
        /// handler. Unlike the board handler, it does not run UpdateSettingsCommand.
        /// </summary>
        public void OnDicecolorItemSelectedAsync(object sender, SelectedItemChangedEventArgs e)
        {
            // Returns early on the null selection raised when the selection is cleared below.
            if (e.SelectedItem == null)
                return;

            Dice dice = e.SelectedItem as Dice;

            // The free dice sets are matched by their display text in "A / B" form.
            if (App.Premium || dice?.DiceColor == "Blue / White" || dice?.DiceColor == "Green / Red" || dice?.DiceColor == "Red / White")
            {
                // Removing " / " gives the same form used by the board switch, for example "Blue /
                // White" becomes "BlueWhite", and the preview then loads "bluewhite6.png".
                App.DiceColor = dice?.DiceColor.Replace(" / ",string.Empty);
                SelectedImageDie.Source = (App.DiceColor + "6.png").ToLower();
            }
            else
            {
                DisplayPremiumMessage();
            }

            ((ListView)sender).SelectedItem = null;
        }
        /// <summary>
        /// Opens the color picker for premium users. For everyone else it puts the score sheet back
        /// to a white background with a black grid and shows the upgrade prompt.
        /// </summary>
        private void GetColorPickerClick(object sender, EventArgs e)
        {
            if (!App.Premium)
            {
                // Each color is stored twice, once as a Color and once as its name in a Temp
                // property, and both are reset together so they stay the same.
                App.ScoreSheetColor = Color.White;
                App.TempScoreSheetColor = "White";
                App.ScoreSheetGridColor = Color.Black;
                App.TempScoreSheetGridColor = "Black";
                DisplayPremiumMessage();
            }
            else
            {
                // The pressed button's ClassId records which color is being edited. SelectColor
                // treats "BackgroundColor" as the background and any other value as the grid.
                TypeOfColor = ((Button)sender).ClassId;
                // The two buttons stay hidden while the picker is open, and both SelectColor and
                // CancelColorPicker show them again.
                BackgroundButton.IsVisible = false;
                GridButton.IsVisible = false;
                ColorPicker.IsVisible = true;
                NumGamesListView.Focus();
            }
        }
        /// <summary>
        /// Runs when a color swatch (a BoxView) is tapped and applies its color to whichever target
        /// TypeOfColor names.
        /// </summary>
        private void SelectColor(object sender, EventArgs args)
        {
            if (TypeOfColor == "BackgroundColor")
            {
                Color background = ((BoxView)sender).Color;
                // Dark swatches are refused for the score sheet background. The method returns
                // before closing the picker, so the user stays in the picker and can choose again
                // after the alert.
                if (background == Color.Black || background == Color.Red || background == Color.Maroon || background == Color.OrangeRed || background == Color.SaddleBrown || background == Color.Navy || background == Color.ForestGreen || background == Color.DarkGreen)
                {
                    // DisplayAlert is not awaited; the return below happens right away, while the
                    // alert is still showing.
                    DisplayAlert(AppResources.AnotherColor, AppResources.TooSimilar1 + "\n\n" + AppResources.TooSimilar2, AppResources.Okay);
                    return;
                }
                else
                {
                    App.ScoreSheetColor = background;
                    // The swatch's ClassId is used as the stored color name, so each swatch's
                    // ClassId must match its Color for the two stored values to agree.
                    App.TempScoreSheetColor = ((BoxView)sender).ClassId;
                    BackgroundColorButton.BackgroundColor = App.ScoreSheetColor;
                }                
            }
            else
            {
                // The grid color has no restriction, so any swatch is accepted, including the dark
                // ones refused for the background.
                App.ScoreSheetGridColor = ((BoxView)sender).Color;
                App.TempScoreSheetGridColor = ((BoxView)sender).ClassId;
                GridColorButton.BackgroundColor = App.ScoreSheetGridColor;
            }           
            // These steps close the picker and show the two buttons again; they only run after a
            // color has been accepted.
            NumPlayersListView.Focus();
            ColorPicker.IsVisible = false;
            BackgroundButton.IsVisible = true;
            GridButton.IsVisible = true;
        }
        /// <summary>
        /// Closes the picker without touching either stored color, so the previous choice stays.
        /// </summary>
        private void CancelColorPicker(object Sender, System.EventArgs e)
        {
            ColorPicker.IsVisible = false;
            BackgroundButton.IsVisible = true;
            GridButton.IsVisible = true;
            NumGamesListView.Focus();
        }      
        /// <summary>
        /// Declared async void, so callers do not wait for it. The board and dice handlers clear
        /// their selection while this dialog is still open. The purchase runs only if the user
        /// picks the GetPremium button.
        /// </summary>
        async void DisplayPremiumMessage()
        {
            if (await DisplayAlert(AppResources.PremiumFeature, AppResources.UpgradePopupMessage, AppResources.GetPremium, AppResources.Settle))            {
                await PremiumBuyAsync();
            }
        }
        /// <summary>
        /// Attempts the purchase, sets App.Premium and the ad banner to match the result, tells the
        /// view model, and then leaves the page whether or not the purchase succeeded.
        /// </summary>
        async Task PremiumBuyAsync()        {

            // The result is a single bool, and any outcome other than true counts as not premium
            // below.
            bool PurchaseSucceded = await IAP.PurchaseItem("premium_upgrade", "YatzyVerified");
            if (PurchaseSucceded)
            {
                App.Premium = true;
                AdStackLayout.IsVisible = false;
            }
            else
            {
                // A failed or cancelled purchase sets Premium to false and shows the ads again;
                // this path is only reached from prompts that appear when Premium is already
                // false.
                App.Premium = false;
                AdStackLayout.IsVisible = true;
            }

            // Same null and CanExecute guard as for UpdateSettingsCommand, here passing the new
            // premium state to the view model.
            if (Gvm != null)
            {
                if (Gvm.UpdatePremiumSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdatePremiumSettingsCommand.Execute(null);
                }
            }           
            // On UWP the page is removed from the modal stack and on other platforms from the
            // navigation stack, so the pop call must match how the page was opened on each
            // platform.
            if (Device.RuntimePlatform == "UWP")
            {
                await Navigation.PopModalAsync();
            }
            else
            {
                await Navigation.PopAsync();
            }

        }

        // ORIENTATION CHANGE...
        void LandscapeSettingsPage_SizeChanged(object sender, EventArgs e)
        {
            // A size change also happens on rotation. The handler runs the settings update again
            // and then stores the page's current size in App.
            if (Gvm != null)
            {
                if (Gvm.UpdateSettingsCommand.CanExecute(null))
                {
                    Gvm.UpdateSettingsCommand.Execute(null);
                }
            }
            // this.Width and Height both refer to this page, so App gets the size of this page.
            App.PageWidth = this.Width;
            App.PageHeight = Height;
        }
        /// <summary>
        /// Flips windowed on every platform, but the navigation bar is hidden and the full-screen
        /// service called only on UWP. On UWP the bar is hidden whether the toggle enters or leaves
        /// full screen.
        /// </summary>
        public void FullScreenIconClicked(object sender, EventArgs e)
        {
            windowed = !windowed;
            if (Device.RuntimePlatform == "UWP")
            {
                NavigationPage.SetHasNavigationBar(this, false);
                DependencyService.Get<IToggleFullScreenService>().ToggleFullScreen();

            } 
        }

    }
}
