/*
 * Checks that strings follow the culture set through the Multilingual plug-in and AppResources,
 * both directly and through TranslateExtension. It also checks that choosing a language in
 * settings asks first, in that language, and relabels the start page only on confirm. Both tests
 * restore the device culture in finally, because these settings are static and would leak into
 * later tests.
 */
using System.Globalization;
using Plugin.Multilingual;
using Xunit;
using Yatzy.Helpers;
using Yatzy.Pages;
using Yatzy.Resources;

namespace Yatzy.Tests
{
	public class LanguageTests : DeviceTest
	{
		/// <summary>
		/// Sets the culture where the settings pages set it: the plug-in's current culture and AppResources.Culture.
		/// </summary>
		static void SetCulture(CultureInfo culture)
		{
			// Both values are static and shared by every test in the run.
			CrossMultilingual.Current.CurrentCultureInfo = culture;
			AppResources.Culture = culture;
		}

		[Fact]
		public void AKeyReadsInTheCultureChosen()
		{
			var okay = new TranslateExtension { Text = "Okay" };
			try
			{
				SetCulture(new CultureInfo("en"));
				// ProvideValue gets a null service provider, so the result depends only on Text
				// and the culture set.
				Assert.Equal("Okay", okay.ProvideValue(null));
				Assert.Equal("Okay", AppResources.Okay);

				SetCulture(new CultureInfo("fr"));
				// French gives a different value for the same key, showing that the lookup is
				// translated and not the key echoed.
				Assert.Equal("OK", okay.ProvideValue(null));
				Assert.Equal("Annuler", AppResources.Cancel);

				SetCulture(new CultureInfo("ru"));
				Assert.Equal("Отмена", new TranslateExtension { Text = "Cancel" }.ProvideValue(null));
			}
			finally
			{
				SetCulture(CrossMultilingual.Current.DeviceCultureInfo);
			}
		}

		[Theory]
		[InlineData("phone", typeof(PortraitStartPage))]
		[InlineData("tablet", typeof(LandscapeStartPage))]
		public void ChoosingALanguageAsksInItAndOkaySwitchesTheMenuCancelKeepsIt(string idiom, System.Type startPage)
		{
			try
			{
				SetCulture(new CultureInfo("en"));
				using var device = Start(idiom);
				device.Run("tap Settings", "pick comboBox French");

				// The question comes in the chosen language, French here, before anything
				// switches.
				Assert.Equal("Changer de langue", device.Alert?.Title);
				Assert.Equal("Changer la langue du jeu en Français", device.Alert.Message);
				// Cancel is answered with its French button text; afterwards the English strings
				// still hold.
				device.Run("Annuler");
				Assert.Null(device.Alert);
				Assert.Equal("Okay", AppResources.Okay);

				device.Run("pick comboBox Japanese");
				Assert.Equal("言語を変更しますか？ ゲームの言語 → 日本語", device.Alert?.Message);
				// Confirming rebuilds the idiom's start page with Japanese labels and no English
				// ones.
				device.Run("OK");

				Assert.IsType(startPage, device.Top);
				Assert.Contains("ゲームを始める", device.Screen);
				Assert.Contains("ハイスコア", device.Screen);
				Assert.DoesNotContain("Play Game", device.Screen);
			}
			finally
			{
				SetCulture(CrossMultilingual.Current.DeviceCultureInfo);
			}
		}
	}
}
