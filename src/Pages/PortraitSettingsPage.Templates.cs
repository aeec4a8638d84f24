using Xamarin.Forms;

namespace Yatzy.Pages
{
	/// <summary>
	/// Row loaders of the portrait settings lists: each builds one row with the same builder the
	/// landscape settings page uses for that list.
	/// </summary>
	internal class NumPlayersTemplateLoader
	{
		public PortraitSettingsPage root;

		public object LoadDataTemplate()
		{
			return LandscapeSettingsPage.CreateNumberOfPlayersItemTemplate().CreateContent();
		}
	}

	internal class NumGamesTemplateLoader
	{
		public PortraitSettingsPage root;

		public object LoadDataTemplate()
		{
			return LandscapeSettingsPage.CreateNumberOfGamesItemTemplate().CreateContent();
		}
	}

	internal class BoardTemplateLoader
	{
		public PortraitSettingsPage root;

		public object LoadDataTemplate()
		{
			return LandscapeSettingsPage.CreateBoardItemTemplate().CreateContent();
		}
	}

	internal class DiceColorTemplateLoader
	{
		public PortraitSettingsPage root;

		/// <summary>
		/// The portrait dice row is smaller than the landscape one: a 40 high image and small
		/// text, centred vertically, with the row kept to the start.
		/// </summary>
		public object LoadDataTemplate()
		{
			var cell = (ViewCell)LandscapeSettingsPage.CreateDiceColorItemTemplate().CreateContent();
			var row = (StackLayout)cell.View;
			row.HorizontalOptions = LayoutOptions.Start;
			((Image)row.Children[0]).HeightRequest = 40;
			var label = (Label)row.Children[1];
			label.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			label.VerticalTextAlignment = TextAlignment.Center;
			return cell;
		}
	}
}
