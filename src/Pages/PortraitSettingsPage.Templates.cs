/*
 * Builds the row of the dice colour list, which DiceColorTemplateLoader loads: a horizontal row
 * with the die image bound to DiceImage and a label bound to DisplayName and TextOpacity.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
 
namespace Yatzy.Pages
{
	public partial class PortraitSettingsPage : ContentPage
	{
		internal static DataTemplate CreateDiceColorItemTemplate()
		{
			// CreateContent runs this factory on each call, so every row gets its own controls.
			return new DataTemplate(() =>
			{
				StackLayout MyStackLayOut = new StackLayout()
				{
					Padding = new Thickness(0),
					HorizontalOptions = LayoutOptions.Start,
					Orientation = StackOrientation.Horizontal
				};

				Image img = new Image();
				img.Margin = new Thickness(0, 0, 5, 0);
				img.HeightRequest = 40;
				img.SetBinding(Image.SourceProperty, new Binding("DiceImage"));
				MyStackLayOut.Children.Add(img);

				Label lbl = new Label();
				lbl.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                lbl.SetBinding(Label.OpacityProperty, new Binding("TextOpacity"));
                // The style follows the resource by key, so replacing the resource restyles rows
                // already shown.
                lbl.SetDynamicResource(VisualElement.StyleProperty, "DiceColorListViewLabelStyle");
				lbl.SetBinding(Label.TextProperty, new Binding("DisplayName"));
				lbl.VerticalTextAlignment = TextAlignment.Center;



				MyStackLayOut.Children.Add(lbl);

				
				return new ViewCell { View = MyStackLayOut };
			});
		}
	}
}
