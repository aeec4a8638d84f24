using System;
using System.Linq;
using Plugin.InAppBilling;
using Xamarin.Forms;
using Xunit;
using Yatzy.Device;
using Yatzy.Pages;
using Yatzy.Resources;

namespace Yatzy.Tests
{
	/// <summary>
	/// Start menus, premium, user guides, browser pages, app life and UWP, through the stand-in device.
	/// </summary>
	public class AppTests : DeviceTest, IDisposable
	{
		/// <summary>
		/// Only the welcome test needs this title, because it builds devices directly instead of
		/// through Start, which answers this alert.
		/// </summary>
		const string Welcome = "Welcome To Yatzy!";

		/// <summary>
		/// The store keeps recorded purchases for the whole process: no test leaves one behind.
		/// </summary>
		public new void Dispose()
		{
			// AppTests lists IDisposable again, so xUnit's Dispose call reaches this method and
			// not only the base one. Purchases are cleared first, and then the base deletes the
			// database file.
			CrossInAppBilling.Current.ClearPurchases();
			base.Dispose();
		}

		static string Address(StandInDevice d)
		{
			// Gives null when no WebView named Browser is shown or its source is not a URL source,
			// so an Assert.Equal against an address fails rather than throws.
			return (d.Find<WebView>("Browser")?.Source as UrlWebViewSource)?.Url;
		}

		[Theory]
		[InlineData("phone", "Android", typeof(PortraitStartPage))]
		[InlineData("tablet", "Android", typeof(LandscapeStartPage))]
		[InlineData("tablet", "UWP", typeof(LandscapeStartPage))]
		public void EveryMenuButtonOpensItsPageAndBackReturns(string idiom, string platform, Type start)
		{
			using var d = Start(idiom, platform);
			var menu = new[] { AppResources.PlayGame, AppResources.Settings, AppResources.UserGuide, AppResources.HighScores, AppResources.WebsiteHighScores, AppResources.PremiumUpgrade };
			// UWP has no Visit Website button on the start page, so that entry is added only for
			// the other platforms.
			foreach (var button in platform == "UWP" ? menu : menu.Append(AppResources.VisitWebsite))
			{
				d.Run("tap " + button);
				// The button text is the failure message, so a button that opened nothing is named
				// in the test output.
				Assert.False(start.IsInstanceOfType(d.Top), button);
				d.Run("back");
				// Going back must not leave an alert open over the start page.
				Assert.Null(d.Alert);
				Assert.IsType(start, d.Top);
			}
		}

		[Fact]
		public void RateUsPopupOpensAndClosesAndPortraitLinksOpenTheirPages()
		{
			using var d = Start("phone");
			// NoNetwork is static and another test sets it to true, so it is reset here before any
			// link is tapped.
			App.NoNetwork = false;
			var popup = d.Find<StackLayout>("RateUsPopup");
			d.Run("tap " + AppResources.RateUs);
			Assert.True(popup.IsVisible);
			d.Run("tap xout1.png");
			Assert.False(popup.IsVisible);

			d.Run("tap " + AppResources.RateUs, "tap " + AppResources.RateUsButton);
			// The log keeps every line of the device's life, so only the latest "OPEN:" entry
			// belongs to this tap.
			Assert.Equal("OPEN: market://details?id=YOUR_PACKAGE_NAME", d.Log.Last(l => l.StartsWith("OPEN:")));
			Assert.False(popup.IsVisible);

			d.Run("tap " + AppResources.RateUs, "tap " + AppResources.ContactUs);
			Assert.IsType<PortraitWebBrowser>(d.Top);
			Assert.Equal("HTTPS://game-site.example/contact-us", Address(d));
			d.Run("back", "tap " + AppResources.VisitWebsite);
			Assert.IsType<PortraitWebBrowser>(d.Top);
			Assert.Equal("http://game-site.example", Address(d));
			d.Run("back");
			Assert.IsType<PortraitStartPage>(d.Top);
		}

		[Fact]
		public void PortraitLinksDoNothingWithoutNetwork()
		{
			using var d = Start("phone");
			App.NoNetwork = true;
			// The five-star image and Contact Us are both tapped while offline; neither may open
			// an address or a browser page, and the popup must end closed.
			d.Run("tap " + AppResources.RateUs, "tap fivestarrating.png", "tap " + AppResources.RateUs, "tap " + AppResources.ContactUs);
			Assert.DoesNotContain(d.Log, l => l.StartsWith("OPEN:"));
			Assert.IsType<PortraitStartPage>(d.Top);
			Assert.False(d.Find<StackLayout>("RateUsPopup").IsVisible);
		}

		[Theory]
		[InlineData(null, "https://play.google.com/store/apps/details?id=<ANDROID_PACKAGE_ID>")]
		[InlineData("Facebook", "https://www.facebook.com/ExampleGamePage/")]
		[InlineData("Twitter", "https://twitter.com/ExampleGameApp")]
		public void LandscapeLinksOpenTheInAppBrowser(string image, string address)
		{
			using var d = Start("tablet");
			// A null image stands for the Rate Us route, which needs two taps; the social images
			// open their page with one tap.
			d.Run(image == null ? new[] { "tap " + AppResources.RateUs, "tap " + AppResources.RateUsButton } : new[] { "tap " + image });
			Assert.IsType<LandscapeWebBrowser>(d.Top);
			Assert.Equal(address, Address(d));
			// On the Android tablet the in-app browser hides its own back button, and the device's
			// "back" command returns instead.
			Assert.False(d.Find<Image>("WebBrowserBackButton").IsVisible);
			d.Run("back");
			Assert.IsType<LandscapeStartPage>(d.Top);
		}

		[Fact]
		public void WelcomeShowsUntilSleepSavesTheSettingsWhichTheNextStartReads()
		{
			using (var first = new StandInDevice("phone", "Android", DbFile))
			{
				// Answering the welcome without a sleep saves nothing, so the second start shows
				// the welcome again.
				first.Run("Okay");
			}
			using (var again = new StandInDevice("phone", "Android", DbFile))
			{
				Assert.Equal(Welcome, again.Alert?.Title);
				again.Run("Okay");
				// The name is set on the static App and saved only by the "sleep" that follows.
				App.Player1Name = "Ann";
				again.Run("sleep");
			}
			// Clearing the static name proves that the next start reads "Ann" back from the
			// database, not from memory.
			App.Player1Name = null;
			using var next = new StandInDevice("phone", "Android", DbFile);
			Assert.Null(next.Alert);
			Assert.Equal("Ann", App.Player1Name);
		}

		[Fact]
		public void PushNotificationShowsItsTitleMessageAndData()
		{
			using var d = Start("tablet");
			// The command text is title|message followed by key=value pairs. Here it becomes title
			// "Hello", and the message "Game night" plus a line listing the pairs in braces.
			d.Run("push Hello|Game night a=1 b=2");
			Assert.Equal("Hello", d.Alert?.Title);
			Assert.Equal("Game night\nCustom data = {a=1,b=2}", d.Alert.Message);
			d.Run("OK");
			Assert.Null(d.Alert);
		}

		[Theory]
		[InlineData("phone", typeof(PortraitUserGuide), "http://guide.example/user-guide", "http://guide.example/frequently-asked-questions")]
		[InlineData("tablet", typeof(LandscapeUserGuide), "http://support.example/user-guide", "http://support.example/frequently-asked-questions")]
		public void UserGuideShowsItsTextVersionAndWebsiteButtons(string idiom, Type guide, string support, string faq)
		{
			using var d = Start(idiom);
			d.Run("tap " + AppResources.UserGuide);
			Assert.IsType(guide, d.Top);
			// The guide's paragraphs are resource strings UserGuide01 to UserGuide24; for example,
			// i = 3 gives "UserGuide03" through the "00" format. Each must appear on screen in the
			// current culture.
			for (var i = 1; i <= 24; i++)
			{
				Assert.Contains(AppResources.ResourceManager.GetString("UserGuide" + i.ToString("00"), AppResources.Culture), d.Screen);
			}
			Assert.Equal("Version " + App.VersionNumber, d.Find<Label>("VersionText").Text);
			d.Run("tap SupportButton");
			Assert.Equal(support, Address(d));
			d.Run("back", "tap FAQButton");
			Assert.Equal(faq, Address(d));
			d.Run("back");
			Assert.IsType(guide, d.Top);
		}

		[Fact]
		public void UwpOpensPagesModallyWithBackButtonsFullScreenAndXbox()
		{
			using var d = Start("tablet", "UWP");
			// On UWP the start page is MainPage itself, and further pages are pushed modally on
			// its navigation.
			Assert.IsType<LandscapeStartPage>(d.App.MainPage);
			d.Run("tap " + AppResources.RateUs, "tap " + AppResources.RateUsButton);
			// Rate Us on UWP opens a store address rather than the market link checked on Android.
			Assert.StartsWith("OPEN: https://www.microsoft.com/", d.Log.Last(l => l.StartsWith("OPEN:")));
			d.Run("tap XBoxLiveLogin");
			Assert.Contains(d.Log, l => l.StartsWith("XBOX:"));

			d.Run("tap " + AppResources.UserGuide, "tap FullScreenButton");
			Assert.Contains(d.Log, l => l.StartsWith("FULL SCREEN:"));
			d.Run("tap SupportButton");
			// Two modal pages are open at this point: the user guide and the browser opened from
			// it.
			Assert.Equal(2, d.App.MainPage.Navigation.ModalStack.Count);
			// The on-page back buttons pop the browser, then the guide, then the upgrade page,
			// leaving no modal page.
			d.Run("tap WebBrowserBackButton", "tap UserGuideBackButton", "tap " + AppResources.PremiumUpgrade, "tap BackToGameButton");
			Assert.Empty(d.App.MainPage.Navigation.ModalStack);
			Assert.IsType<LandscapeStartPage>(d.Top);
		}

		[Theory]
		[InlineData("phone")]
		[InlineData("tablet")]
		public void UpgradeUnpaidShowsNoPurchaseAndStaysFree(string idiom)
		{
			using var d = Start(idiom);
			d.Run("tap " + AppResources.PremiumUpgrade, "tap " + AppResources.UpgradeNow);
			// No purchase is recorded in the store, so Upgrade Now must report that nothing was
			// bought.
			Assert.Equal(AppResources.NoPurchaseMade, d.Alert?.Title);
			d.Run(AppResources.Okay);
			Assert.False(App.Premium);
			Assert.IsAssignableFrom(idiom == "phone" ? typeof(PortraitStartPage) : typeof(LandscapeStartPage), d.Top);
		}

		[Fact]
		public void UpgradePaidMakesThePremiumThatSurvivesARestart()
		{
			using (var d = Start("phone"))
			{
				CrossInAppBilling.Current.RecordPurchase(App.Product);
				d.Run("tap " + AppResources.PremiumUpgrade, "tap " + AppResources.UpgradeNow);
				Assert.Equal(AppResources.ThankYou, d.Alert?.Title);
				d.Run(AppResources.Okay);
				Assert.True(App.Premium);
				d.Run("tap " + AppResources.PremiumUpgrade);
				// Once premium is active, the upgrade page hides its ad area, and a second Upgrade
				// Now reports the package as already owned.
				Assert.False(d.Find<StackLayout>("AdStackLayout").IsVisible);
				d.Run("tap " + AppResources.UpgradeNow);
				Assert.Equal(AppResources.PremiumPackage, d.Alert?.Title);
				d.Run(AppResources.Okay);
			}
			// With the store emptied and the static flag cleared, only the premium saved in the
			// database can make the next start premium again.
			CrossInAppBilling.Current.ClearPurchases();
			App.Premium = false;
			using var next = Start("phone");
			Assert.True(App.Premium);
		}

		[Fact]
		public void RestoreKeepsWhatTheStoreAnswers()
		{
			using var d = Start("tablet");
			// Restore copies the store's answer both ways: a recorded purchase sets premium, and
			// an empty store clears it.
			CrossInAppBilling.Current.RecordPurchase(App.Product);
			d.Run("tap " + AppResources.PremiumUpgrade, "tap " + AppResources.RestoreUpgrade);
			Assert.True(App.Premium);
			CrossInAppBilling.Current.ClearPurchases();
			d.Run("tap " + AppResources.RestoreUpgrade);
			Assert.False(App.Premium);
		}

		[Fact]
		public void StartAsksTheStoreWhenNoPurchaseIsStored()
		{
			// The purchase is recorded before the app starts. The fresh database has no stored
			// premium, so the start must ask the store, and the upgrade page then hides the ad.
			CrossInAppBilling.Current.RecordPurchase(App.Product);
			using var d = Start("tablet");
			Assert.True(App.Premium);
			d.Run("tap " + AppResources.PremiumUpgrade);
			Assert.False(d.Find<View>("AdmobAd").IsVisible);
		}

		[Fact]
		public void UnreadableStoredColourFallsBackToButtonAndButtonTextColours()
		{
			using (var d = Start("phone"))
			{
				// The title colour is an unreadable name and the button colours are valid. After
				// "quit" they are stored, and the next start must apply the button colours despite
				// the bad title colour.
				App.TempTitleColor = "NoSuchColour";
				App.TempButtonColor = "Navy";
				App.TempButtonTextColor = "Yellow";
				d.Run("quit");
			}
			using var next = Start("phone");
			next.Run("tap " + AppResources.PremiumUpgrade);
			var upgrade = next.Find<Button>(AppResources.UpgradeNow);
			Assert.Equal(Color.Navy, upgrade.BackgroundColor);
			Assert.Equal(Color.Yellow, upgrade.TextColor);
		}
	}
}
