using Xamarin.Forms;

namespace Yatzy.Pages
{
	/// <summary>
	/// Row loaders of the portrait settings lists: the dice row comes from PortraitSettingsPage's own
	/// builder, the others from the builder the landscape settings page uses for that list.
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

		public object LoadDataTemplate()
		{
			return PortraitSettingsPage.CreateDiceColorItemTemplate().CreateContent();
		}
	}
}
