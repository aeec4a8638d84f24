/*
 * Builds the portrait settings page in code, with a scrolling column of player-name entries, list
 * pickers bound to a new GamePlayViewModel, a language combo box and a dice preview, above an ad
 * strip. Selection and text-change events go to handlers defined elsewhere in the partial class.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Yatzy.ViewModels;

namespace Yatzy.Pages
{
    public partial class PortraitSettingsPage : ContentPage
    {
        private StackLayout SettingsStackLayout;
        private Yatzy.Interfaces.CustomEntry PlayerOneName;
        private Label PlayerOneNameLabel;
        private Yatzy.Interfaces.CustomEntry PlayerTwoName;
        private Label PlayerTwoNameLabel;
        private Label NumberOfPlayersLabel;
        private ListView NumPlayersListView;
        private Label NumberOfGamesLabel;
        private ListView NumGamesListView;
        private Syncfusion.XForms.ComboBox.SfComboBox comboBox;
        private List<string> Combo;
        private Label BoardDesignLabel;
        private ListView BoardListView;
        private Label DiceColorLabel;
        private Image SelectedImageDie;
        private ListView DiceColorListView;
        private StackLayout AdStackLayout;
        private Image HTAd;
        private Yatzy.Controls.AdControlView MicrosoftAd;

        /// <summary>
        /// Controls are created before the styles because the list-view label styles capture each
        /// list view as their binding Source when the style is built.
        /// </summary>
        private void InitializeComponent()
        {
            this.SettingsStackLayout = new StackLayout();
            this.PlayerOneName = new Yatzy.Interfaces.CustomEntry();
            this.PlayerOneNameLabel = new Label();
            this.PlayerTwoName = new Yatzy.Interfaces.CustomEntry();
            this.PlayerTwoNameLabel = new Label();
            this.NumberOfPlayersLabel = new Label();
            this.NumPlayersListView = new ListView(ListViewCachingStrategy.RecycleElement);
            this.NumberOfGamesLabel = new Label();
            this.NumGamesListView = new ListView(ListViewCachingStrategy.RecycleElement);
            this.comboBox = new Syncfusion.XForms.ComboBox.SfComboBox();
            this.Combo = new List<string>();
            this.BoardDesignLabel = new Label();
            this.BoardListView = new ListView(ListViewCachingStrategy.RecycleElement);
            this.DiceColorLabel = new Label();
            this.SelectedImageDie = new Image();
            this.DiceColorListView = new ListView(ListViewCachingStrategy.RecycleElement);
            this.AdStackLayout = new StackLayout();
            this.HTAd = new Image();
            this.MicrosoftAd = new Yatzy.Controls.AdControlView();

            this.Resources = new ResourceDictionary();
            var resources = this.Resources;
            resources.Add("settingsLabelStyle", new Style(typeof(Label)) {
                Setters = {
                    new Setter {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.CenterAndExpand
                    },
                    new Setter {
                        Property = View.MarginProperty,
                        Value = new Thickness(0)
                    },
                    new Setter {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center
                    }
                }
            });
            resources.Add("NumberOfPlayersListviewLabelStyle", new Style(typeof(Label)) {
                BasedOn = (Style)resources["settingsLabelStyle"],
                Setters = {
                    new Setter {
                        Property = Label.TextColorProperty,
                        Value = new Binding {
                            Source = NumPlayersListView,
                            Path = "BindingContext.TitleTextColor"
                        }
                    },
                    new Setter {
                        Property = Label.FontSizeProperty,
                        Value = new Binding {
                            Source = NumPlayersListView,
                            Path = "BindingContext.HighScoreFontSize"
                        }
                    }
                }
            });
            resources.Add("NumberOfGamesListviewLabelStyle", new Style(typeof(Label)) {
                BasedOn = (Style)resources["settingsLabelStyle"],
                Setters = {
                    new Setter {
                        Property = Label.TextColorProperty,
                        Value = new Binding {
                            Source = NumGamesListView,
                            Path = "BindingContext.TitleTextColor"
                        }
                    },
                    new Setter {
                        Property = Label.FontSizeProperty,
                        Value = new Binding {
                            Source = NumGamesListView,
                            Path = "BindingContext.HighScoreFontSize"
                        }
                    }
                }
            });
            resources.Add("BoardListViewLabelStyle", new Style(typeof(Label)) {
                BasedOn = (Style)resources["settingsLabelStyle"],
                Setters = {
                    new Setter {
                        Property = Label.TextColorProperty,
                        Value = new Binding {
                            Source = BoardListView,
                            Path = "BindingContext.TitleTextColor"
                        }
                    },
                    new Setter {
                        Property = Label.FontSizeProperty,
                        Value = new Binding {
                            Source = BoardListView,
                            Path = "BindingContext.HighScoreFontSize"
                        }
                    }
                }
            });
            resources.Add("DiceColorListViewLabelStyle", new Style(typeof(Label)) {
                BasedOn = (Style)resources["settingsLabelStyle"],
                Setters = {
                    new Setter {
                        Property = Label.TextColorProperty,
                        Value = new Binding {
                            Source = DiceColorListView,
                            Path = "BindingContext.TitleTextColor"
                        }
                    },
                    new Setter {
                        Property = Label.FontSizeProperty,
                        Value = new Binding {
                            Source = DiceColorListView,
                            Path = "BindingContext.HighScoreFontSize"
                        }
                    }
                }
            });
            resources.Add("settingsLabelStyle1", new Style(typeof(Label)) {
                BasedOn = (Style)resources["settingsLabelStyle"],
                Setters = {
                    new Setter {
                        Property = Label.TextColorProperty,
                        Value = new Binding("TitleTextColor")
                    },
                    new Setter {
                        Property = Label.FontSizeProperty,
                        Value = new FontSizeConverter().ConvertFromInvariantString("Large")
                    },
                    new Setter {
                        Property = View.MarginProperty,
                        Value = new Thickness(0.0)
                    },
                    new Setter {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Start
                    }
                }
            });
            resources.Add("settingsLabelStyle2", new Style(typeof(Label)) {
                BasedOn = (Style)resources["settingsLabelStyle"],
                Setters = {
                    new Setter {
                        Property = Label.TextColorProperty,
                        Value = new Binding("TitleTextColor")
                    },
                    new Setter {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Start
                    },
                    new Setter {
                        Property = Label.FontSizeProperty,
                        Value = new FontSizeConverter().ConvertFromInvariantString("Medium")
                    },
                    new Setter {
                        Property = View.MarginProperty,
                        Value = new Thickness(10, 0, 0, 0)
                    },
                    new Setter {
                        Property = Label.VerticalTextAlignmentProperty,
                        Value = new TextAlignmentConverter().ConvertFromInvariantString("Center")
                    }
                }
            });
            this.SetValue(Page.TitleProperty, "Settings");
            this.SetValue(BindableObject.BindingContextProperty, new GamePlayViewModel());
            this.Resources = resources;
            this.SettingsStackLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            var scrollView = new ScrollView();
            var scrollStackLayout = new StackLayout();
            scrollStackLayout.SetValue(View.MarginProperty, new Thickness(10, 0));
            var label = new Label();
            label.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 0));
            label.SetDynamicResource(VisualElement.StyleProperty, "settingsLabelStyle1");
            label.Text = (string)new Yatzy.Helpers.TranslateExtension { Text = "PlayerNames" }.ProvideValue(null);
            scrollStackLayout.Children.Add(label);
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Star
            });
            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Star
            });
            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Star
            });
            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Star
            });
            this.PlayerOneName.SetValue(Grid.RowProperty, 0);
            this.PlayerOneName.SetValue(Grid.ColumnProperty, 0);
            this.PlayerOneName.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            this.PlayerOneName.Placeholder = (string)new Yatzy.Helpers.TranslateExtension { Text = "EnterPlayer1Name" }.ProvideValue(null);
            this.PlayerOneName.TextChanged += this.OnPlayerOneNameChange;
            this.PlayerOneName.SetValue(Entry.TextColorProperty, Color.Black);
            grid.Children.Add(this.PlayerOneName);
            this.PlayerOneNameLabel.SetValue(Grid.RowProperty, 0);
            this.PlayerOneNameLabel.SetValue(Grid.ColumnProperty, 1);
            this.PlayerOneNameLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            this.PlayerOneNameLabel.SetDynamicResource(VisualElement.StyleProperty, "settingsLabelStyle2");
            grid.Children.Add(this.PlayerOneNameLabel);
            this.PlayerTwoName.SetValue(Grid.RowProperty, 1);
            this.PlayerTwoName.SetValue(Grid.ColumnProperty, 0);
            this.PlayerTwoName.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            this.PlayerTwoName.Placeholder = (string)new Yatzy.Helpers.TranslateExtension { Text = "EnterPlayer2Name" }.ProvideValue(null);
            this.PlayerTwoName.TextChanged += this.OnPlayerTwoNameChange;
            this.PlayerTwoName.SetValue(Entry.TextColorProperty, Color.Black);
            grid.Children.Add(this.PlayerTwoName);
            this.PlayerTwoNameLabel.SetValue(Grid.RowProperty, 1);
            this.PlayerTwoNameLabel.SetValue(Grid.ColumnProperty, 1);
            this.PlayerTwoNameLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            this.PlayerTwoNameLabel.SetDynamicResource(VisualElement.StyleProperty, "settingsLabelStyle2");
            grid.Children.Add(this.PlayerTwoNameLabel);
            scrollStackLayout.Children.Add(grid);
            this.NumberOfPlayersLabel.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 0));
            this.NumberOfPlayersLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            this.NumberOfPlayersLabel.SetDynamicResource(VisualElement.StyleProperty, "settingsLabelStyle1");
            this.NumberOfPlayersLabel.Text = (string)new Yatzy.Helpers.TranslateExtension { Text = "NumberOfPlayers" }.ProvideValue(null);
            scrollStackLayout.Children.Add(this.NumberOfPlayersLabel);
            this.NumPlayersListView.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            this.NumPlayersListView.ItemSelected += this.OnNumPlayersItemSelectedAsync;
            this.NumPlayersListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding {
                Path = "NumberOfPlayersList"
            });
            this.NumPlayersListView.SetValue(ListView.RowHeightProperty, 40);
            this.NumPlayersListView.SetValue(ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);
            var numPlayersTemplate = new DataTemplate(new NumPlayersTemplateLoader { root = this }.LoadDataTemplate);
            this.NumPlayersListView.SetValue(ItemsView<Cell>.ItemTemplateProperty, numPlayersTemplate);
            scrollStackLayout.Children.Add(this.NumPlayersListView);
            this.NumberOfGamesLabel.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 0));
            this.NumberOfGamesLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            this.NumberOfGamesLabel.SetDynamicResource(VisualElement.StyleProperty, "settingsLabelStyle1");
            this.NumberOfGamesLabel.Text = (string)new Yatzy.Helpers.TranslateExtension { Text = "NumberOfGames" }.ProvideValue(null);
            scrollStackLayout.Children.Add(this.NumberOfGamesLabel);
            this.NumGamesListView.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            this.NumGamesListView.ItemSelected += this.OnNumGamesItemSelectedAsync;
            this.NumGamesListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding {
                Path = "NumberOfGamesList"
            });
            this.NumGamesListView.SetValue(ListView.RowHeightProperty, 40);
            this.NumGamesListView.SetValue(ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);
            var numGamesTemplate = new DataTemplate(new NumGamesTemplateLoader { root = this }.LoadDataTemplate);
            this.NumGamesListView.SetValue(ItemsView<Cell>.ItemTemplateProperty, numGamesTemplate);
            scrollStackLayout.Children.Add(this.NumGamesListView);
            this.comboBox.SetValue(VisualElement.WidthRequestProperty, 300.0);
            this.comboBox.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            this.comboBox.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            this.comboBox.Text = (string)new Yatzy.Helpers.TranslateExtension { Text = "Languages" }.ProvideValue(null);
            this.comboBox.SetBinding(Syncfusion.XForms.ComboBox.SfComboBox.BorderColorProperty, new Binding {
                Path = "TitleTextColor"
            });
            this.comboBox.SetValue(Syncfusion.XForms.ComboBox.SfComboBox.IsEditableModeProperty, false);
            this.comboBox.SetBinding(Syncfusion.XForms.ComboBox.SfComboBox.DropDownBackgroundColorProperty, new Binding {
                Path = "HighScoresTint"
            });
            this.comboBox.SetValue(Syncfusion.XForms.ComboBox.SfComboBox.TextSizeProperty, new FontSizeConverter().ConvertFromInvariantString("Large"));
            this.comboBox.SetValue(VisualElement.HeightRequestProperty, 60.0);
            this.comboBox.SetValue(View.MarginProperty, new Thickness(5, 20));
            this.comboBox.SetBinding(Syncfusion.XForms.ComboBox.SfComboBox.TextColorProperty, new Binding {
                Path = "TitleTextColor"
            });
            this.comboBox.SelectionChanged += this.OnUpdateLanguageClicked;
            this.comboBox.SetBinding(Syncfusion.XForms.ComboBox.SfComboBox.DropDownTextColorProperty, new Binding {
                Path = "TitleTextColor"
            });
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Dutch" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "English" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "French" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "German" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Italian" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Japanese" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Korean" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Portuguese" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Romanian" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Russian" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Spanish" }.ProvideValue(null));
            Combo.Add((string)new Yatzy.Helpers.TranslateExtension { Text = "Swedish" }.ProvideValue(null));
            this.comboBox.SetValue(Syncfusion.XForms.ComboBox.SfComboBox.ComboBoxSourceProperty, this.Combo);
            scrollStackLayout.Children.Add(this.comboBox);
            this.BoardDesignLabel.SetValue(View.MarginProperty, new Thickness(0, 10, 0, 0));
            this.BoardDesignLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            this.BoardDesignLabel.SetDynamicResource(VisualElement.StyleProperty, "settingsLabelStyle1");
            this.BoardDesignLabel.Text = (string)new Yatzy.Helpers.TranslateExtension { Text = "BoardDesignColor" }.ProvideValue(null);
            scrollStackLayout.Children.Add(this.BoardDesignLabel);
            this.BoardListView.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            this.BoardListView.ItemSelected += this.OnBoardItemSelectedAsync;
            this.BoardListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding {
                Path = "BoardList"
            });
            this.BoardListView.SetValue(ListView.RowHeightProperty, 40);
            this.BoardListView.SetValue(ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);
            var boardPickerTemplate = new DataTemplate(new BoardTemplateLoader { root = this }.LoadDataTemplate);
            this.BoardListView.SetValue(ItemsView<Cell>.ItemTemplateProperty, boardPickerTemplate);
            scrollStackLayout.Children.Add(this.BoardListView);
            var stackLayout = new StackLayout();
            stackLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
            this.DiceColorLabel.SetValue(View.MarginProperty, new Thickness(0, 5));
            this.DiceColorLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            this.DiceColorLabel.SetDynamicResource(VisualElement.StyleProperty, "settingsLabelStyle1");
            this.DiceColorLabel.Text = (string)new Yatzy.Helpers.TranslateExtension { Text = "SelectedDie" }.ProvideValue(null);
            this.DiceColorLabel.SetBinding(Label.TextColorProperty, new Binding {
                Path = "TitleTextColor"
            });
            stackLayout.Children.Add(this.DiceColorLabel);
            this.SelectedImageDie.SetValue(VisualElement.WidthRequestProperty, 50.00);
            this.SelectedImageDie.SetValue(VisualElement.HeightRequestProperty, 50.00);
            stackLayout.Children.Add(this.SelectedImageDie);
            scrollStackLayout.Children.Add(stackLayout);
            this.DiceColorListView.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            this.DiceColorListView.ItemSelected += this.OnDicecolorItemSelectedAsync;
            this.DiceColorListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding {
                Path = "DiceColorList"
            });
            this.DiceColorListView.SetValue(ListView.RowHeightProperty, 50);
            this.DiceColorListView.SetValue(ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);
            var diceColorTemplate = new DataTemplate(new DiceColorTemplateLoader { root = this }.LoadDataTemplate);
            this.DiceColorListView.SetValue(ItemsView<Cell>.ItemTemplateProperty, diceColorTemplate);
            scrollStackLayout.Children.Add(this.DiceColorListView);
            scrollView.Content = scrollStackLayout;
            this.SettingsStackLayout.Children.Add(scrollView);
            this.HTAd.SetValue(View.MarginProperty, new Thickness(0));
            this.HTAd.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            this.HTAd.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("HT320Ad.png"));
            this.AdStackLayout.Children.Add(this.HTAd);
            this.MicrosoftAd.SetValue(View.MarginProperty, new Thickness(0));
            this.MicrosoftAd.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            this.AdStackLayout.Children.Add(this.MicrosoftAd);
            this.SettingsStackLayout.Children.Add(this.AdStackLayout);
            this.Content = this.SettingsStackLayout;
        }
    }
}
