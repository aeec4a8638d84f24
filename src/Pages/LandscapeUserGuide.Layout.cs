/*
 * Builds the landscape user guide page in code: a root stack holding a back arrow, a full-screen
 * icon and a two-column grid. The left column scrolls the dice and score-sheet images above a
 * 60-unit ad row, while the right column scrolls localized guide text across both rows and ends
 * with two website buttons. Labels get their styles from the page's resource dictionary, and those
 * styles bind colour and title size to the GamePlayViewModel set as binding context. VersionText
 * is created with no text.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.Controls;
using Yatzy.Helpers;
using Yatzy.ViewModels;

namespace Yatzy.Pages
{
    public partial class LandscapeUserGuide : ContentPage
    {
        private Image UserGuideBackButton;
        private RowDefinition AdRow;
        private Label VersionText;
        private Button SupportButton;
        private Button FAQButton;
        private AdControlView AdStack;
        private Image FullScreenButton;

        #region Layout
        // Builds the page: styles, back button, full-screen icon, illustrations, guide text,
        // website buttons and the ad row
        //
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                {
                    "UserGuideTitlesStyle", new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.TextColorProperty, Value = new Binding("TitleTextColor") },
                            new Setter { Property = Label.FontSizeProperty, Value = new Binding("WhosTurnFontSize") },
                            new Setter { Property = View.MarginProperty, Value = new Thickness(0) },
                            new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold }
                        }
                    }
                },
                {
                    "UserGuideStyle", new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.TextColorProperty, Value = new Binding("TitleTextColor") },
                            new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) },
                            new Setter { Property = View.MarginProperty, Value = new Thickness(0) }
                        }
                    }
                }
            };

            Title = "User Guide";
            BindingContext = new GamePlayViewModel();

            var root = new StackLayout { Margin = new Thickness(0) };
            root.SetBinding(VisualElement.BackgroundColorProperty, "HighScoresTint");

            // Back arrow
            UserGuideBackButton = new Image
            {
                Margin = new Thickness(0, 0, 10, 0),
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Start,
                Source = "backarrow.png",
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 110
            };
            var backTap = new TapGestureRecognizer();
            backTap.Tapped += BackButtonClicked;
            UserGuideBackButton.GestureRecognizers.Add(backTap);
            root.Children.Add(UserGuideBackButton);

            // Full-screen icon, as on the other landscape pages
            FullScreenButton = new Image
            {
                Margin = new Thickness(5),
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.End,
                Source = "fullscreenicon.png",
                VerticalOptions = LayoutOptions.Start
            };
            var fullScreenTap = new TapGestureRecognizer();
            fullScreenTap.Tapped += FullScreenIconClicked;
            FullScreenButton.GestureRecognizers.Add(fullScreenTap);
            root.Children.Add(FullScreenButton);

            // Main grid: content row and ad row, image column and text column
            AdRow = new RowDefinition { Height = new GridLength(60) };
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    AdRow
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(320) },
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) }
                }
            };

            // Illustrations
            var diceImage = new Image { Source = "dice.png" };
            diceImage.SetBinding(VisualElement.WidthRequestProperty, "UserGuideImagesWidth");

            var scoreSheetImage = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                Source = "scoresheet.png",
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            scoreSheetImage.SetBinding(VisualElement.WidthRequestProperty, "UserGuideImagesWidth");

            var imagesStack = new StackLayout
            {
                Padding = new Thickness(20),
                Children = { diceImage, scoreSheetImage }
            };
            var imagesScroll = new ScrollView { Margin = new Thickness(10), Content = imagesStack };
            Grid.SetRow(imagesScroll, 0);
            Grid.SetColumn(imagesScroll, 0);
            grid.Children.Add(imagesScroll);

            // Guide text
            var textStack = new StackLayout { Padding = new Thickness(30) };
            textStack.Children.Add(CreateTitleLabel("UserGuide22"));

            VersionText = CreateGuideLabel(null);
            textStack.Children.Add(VersionText);

            var introLabel = CreateGuideLabel("UserGuide23");
            introLabel.Margin = new Thickness(0, 0, 0, 10);
            textStack.Children.Add(introLabel);

            for (int i = 1; i <= 4; i++)
            {
                textStack.Children.Add(CreateGuideLabel("UserGuide" + i.ToString("00")));
            }

            textStack.Children.Add(CreateTitleLabel("UserGuide24"));

            for (int i = 5; i <= 19; i++)
            {
                textStack.Children.Add(CreateGuideLabel("UserGuide" + i.ToString("00")));
            }

            // Website buttons
            SupportButton = CreateWebsiteButton("UserGuide20");
            FAQButton = CreateWebsiteButton("UserGuide21");

            var buttonsRow = new StackLayout
            {
                Margin = new Thickness(0, 5),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Children = { SupportButton } },
                    new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, Children = { FAQButton } }
                }
            };
            textStack.Children.Add(buttonsRow);

            var textScroll = new ScrollView { Content = textStack };
            Grid.SetRow(textScroll, 0);
            Grid.SetRowSpan(textScroll, 2);
            Grid.SetColumn(textScroll, 1);
            grid.Children.Add(textScroll);

            // Ad
            AdStack = new AdControlView
            {
                Margin = new Thickness(0),
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 320
            };
            Grid.SetRow(AdStack, 1);
            Grid.SetColumn(AdStack, 0);
            grid.Children.Add(AdStack);

            root.Children.Add(grid);
            Content = root;
        }

        // Creates a section title label
        //
        private static Label CreateTitleLabel(string textKey)
        {
            var label = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // The FontSize set above is a local value, so it outranks the style's bound
            // WhosTurnFontSize setter; the style still supplies colour, margin and bold.
            label.SetDynamicResource(VisualElement.StyleProperty, "UserGuideTitlesStyle");
            label.Text = Translate(textKey);
            return label;
        }

        // Creates a guide text label; no key leaves the text empty
        //
        private static Label CreateGuideLabel(string textKey)
        {
            var label = new Label();
            label.SetDynamicResource(VisualElement.StyleProperty, "UserGuideStyle");
            // A null key, as passed for VersionText, skips translation and leaves Text unset.
            if (textKey != null)
            {
                label.Text = Translate(textKey);
            }
            return label;
        }

        // Creates a button that opens the website
        //
        private Button CreateWebsiteButton(string textKey)
        {
            var button = new Button
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                HorizontalOptions = LayoutOptions.Fill,
                Text = Translate(textKey)
            };
            // Both bindings resolve against the page's GamePlayViewModel, which the button
            // inherits as binding context once added to the tree.
            button.SetBinding(VisualElement.BackgroundColorProperty, "ButtonColor");
            button.SetBinding(Button.TextColorProperty, "ButtonTextColor");
            // Both website buttons share this handler, which tells them apart by sender.
            button.Clicked += WebsiteButtonClicked;
            return button;
        }

        // Looks up the localized text for a key
        //
        private static string Translate(string key)
        {
            // The markup extension is used directly outside XAML, with a null service provider.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
        #endregion
    }
}
