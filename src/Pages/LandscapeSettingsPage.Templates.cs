/*
 * Builds four list-row templates for the landscape settings page: boards, number of players,
 * number of games and dice colours. Each is a static factory that returns a DataTemplate, so
 * callers need no page instance. The template's lambda runs once per row, building a ViewCell
 * around a horizontal StackLayout whose views bind by property name to that row's item. Label
 * styles are attached by resource key rather than set directly.
 */
using System.ComponentModel;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.Helpers;
using Yatzy.Interfaces;

namespace Yatzy.Pages
{
    public partial class LandscapeSettingsPage : ContentPage
    {
        /// <summary>
        /// Board rows place a 40-unit-high image before the board name, and the pair is centred in
        /// the row.
        /// </summary>
        internal static DataTemplate CreateBoardItemTemplate()
        {
            // The lambda is a factory, so each row gets its own Image and Label instead of sharing
            // one view tree.
            return new DataTemplate(() =>
            {
                var boardImage = new Image
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 0, 5, 0),
                    HeightRequest = 40
                };
                // Binding paths are plain strings resolved against the row item when the template
                // is used, so a misspelled or absent property only leaves the view empty.
                boardImage.SetBinding(Image.SourceProperty, "BoardImage");

                var nameLabel = new Label();
                // The opacity comes from the item, so an item can dim its own name.
                nameLabel.SetBinding(VisualElement.OpacityProperty, "TextOpacity");
                // A dynamic resource is looked up by key and applied again if the resource
                // dictionary entry changes; with no matching key the label keeps its default
                // style.
                nameLabel.SetDynamicResource(VisualElement.StyleProperty, "BoardListViewLabelStyle");
                nameLabel.SetBinding(Label.TextProperty, "DisplayName");

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Padding = new Thickness(0),
                        HorizontalOptions = LayoutOptions.Center,
                        Orientation = StackOrientation.Horizontal,
                        Children = { boardImage, nameLabel }
                    }
                };
            });
        }

        /// <summary>
        /// Player-count rows hold a single label and are aligned to the start of the row, not
        /// centred.
        /// </summary>
        internal static DataTemplate CreateNumberOfPlayersItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var playersLabel = new Label();
                playersLabel.SetDynamicResource(VisualElement.StyleProperty, "NumberOfPlayersListviewLabelStyle");
                playersLabel.SetBinding(Label.TextProperty, "NumberPlayersString");
                playersLabel.VerticalTextAlignment = TextAlignment.Center;

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Padding = new Thickness(0),
                        HorizontalOptions = LayoutOptions.Start,
                        Orientation = StackOrientation.Horizontal,
                        Children = { playersLabel }
                    }
                };
            });
        }

        /// <summary>
        /// Game-count rows match the player rows but also bind opacity to the item's TextOpacity.
        /// </summary>
        internal static DataTemplate CreateNumberOfGamesItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var gamesLabel = new Label();
                gamesLabel.SetBinding(VisualElement.OpacityProperty, "TextOpacity");
                gamesLabel.SetDynamicResource(VisualElement.StyleProperty, "NumberOfGamesListviewLabelStyle");
                gamesLabel.SetBinding(Label.TextProperty, "NumberGamesString");
                gamesLabel.VerticalTextAlignment = TextAlignment.Center;

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Padding = new Thickness(0),
                        HorizontalOptions = LayoutOptions.Start,
                        Orientation = StackOrientation.Horizontal,
                        Children = { gamesLabel }
                    }
                };
            });
        }

        /// <summary>
        /// Dice-colour rows mirror the board rows with a 50-unit image, but set no horizontal
        /// options on the image.
        /// </summary>
        internal static DataTemplate CreateDiceColorItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var diceImage = new Image
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    HeightRequest = 50
                };
                diceImage.SetBinding(Image.SourceProperty, "DiceImage");

                var nameLabel = new Label();
                nameLabel.SetBinding(VisualElement.OpacityProperty, "TextOpacity");
                nameLabel.SetDynamicResource(VisualElement.StyleProperty, "DiceColorListViewLabelStyle");
                nameLabel.SetBinding(Label.TextProperty, "DisplayName");

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Padding = new Thickness(0),
                        HorizontalOptions = LayoutOptions.Center,
                        Orientation = StackOrientation.Horizontal,
                        Children = { diceImage, nameLabel }
                    }
                };
            });
        }
    }
}
