/*
 * Drives the settings page through named controls and checks App's static settings. The settings
 * persist across a quit and a fresh Start, and premium-only rows are dimmed and answer with an
 * offer. A recorded purchase unlocks those rows, and changing the player count mid-game asks
 * before restarting. State is read both from App properties and from what the page renders.
 */
using System.Linq;
using Plugin.InAppBilling;
using Xamarin.Forms;
using Xunit;
using Yatzy.Device;
using Yatzy.Models;

namespace Yatzy.Tests
{
	/// <summary>
	/// The settings (issue 4) used on the stand-in device: chosen, saved, read back at the next
	/// start; premium choices gated; a running game restarted when the players change.
	/// </summary>
	public class SettingsTests : DeviceTest
	{
		static string Text(StandInDevice d, string name) => d.Find<Label>(name).Text;

		/// <summary>
		/// Records a paid purchase for the test and takes it back afterwards: the store stand-in is
		/// one for the whole test run.
		/// </summary>
		void AsPremium(System.Action test)
		{
			// The purchase is recorded before the body runs, so Start already sees a premium user.
			CrossInAppBilling.Current.RecordPurchase(App.Product);
			try
			{
				test();
			}
			finally
			{
				// Cleared in finally so a failed assertion doesn't leave later tests premium.
				CrossInAppBilling.Current.ClearPurchases();
			}
		}

		[Theory]
		[InlineData("tablet")]
		[InlineData("phone")]
		public void ChoicesMadeInSettingsAreBackAfterTheAppIsQuitAndStartedAgain(string idiom)
		{
			using (var d = Start(idiom))
			{
				// Picking index 0 then 1 ends on two players, as the label asserts below.
				d.Run("tap Settings", "pick NumPlayersListView 0", "pick NumPlayersListView 1");
				d.Run("type PlayerOneName Alice", "type PlayerTwoName Bob");
				if (idiom == "tablet")
				{
					d.Run("tap Player2Avatar", "tap Orangatang");
					Assert.Equal("Orangatang.png", App.Player2Avatar);
				}
				// Red Felt brings its own dice; the dice colour picked afterwards wins.
				d.Run("pick BoardListView 2", "pick DiceColorListView 1");
				Assert.Equal("Number Of Players: 2", Text(d, "NumberOfPlayersLabel"));
				// The die image comes from the later dice pick, not from the dice Red Felt set.
				Assert.Equal("greenred6.png", ((FileImageSource)d.Find<Image>("SelectedImageDie").Source).File);
				d.Run("quit");
			}

			// Clearing the in-memory values means the asserts after the restart pass only if Start
			// reads them back from storage.
			App.Player1Name = App.Player2Name = App.DiceColor = App.BoardImageLandscape = null;
			using (var d = Start(idiom))
			{
				Assert.Equal(2, App.NumberOfPlayers);
				Assert.Equal("redfeltlandscape.png", App.BoardImageLandscape);
				Assert.Equal("redfeltportrait.png", App.BoardImagePortrait);
				Assert.Equal("YatzyTitleBlue.png", App.YatzyTitleImage);
				Assert.Equal(Color.Blue, App.ButtonColor);
				d.Run("tap Play Game");
				var screen = d.Screen;
				Assert.Contains("Player1Button (Button): Alice", screen);
				Assert.Contains("Player2Button (Button): Bob", screen);
				// Only the start of the image name is checked, so whichever face is shown passes.
				Assert.Contains("Die1 (Image): greenred", screen);
				if (idiom == "tablet")
				{
					Assert.Contains("Player2Avatar (Image): Orangatang.png", screen);
				}
			}
		}

		[Fact]
		public void ABlankNameFallsBackToTheDefaultName()
		{
			using var d = Start("phone");
			// Typing spaces after a name gives a blank name, which reverts to the default and does
			// not keep the earlier name.
			d.Run("tap Settings", "type PlayerTwoName Bob", "type PlayerTwoName   ");

			Assert.Equal("Player Two", App.Player2Name);
			Assert.Equal("Player Two", Text(d, "PlayerTwoNameLabel"));
		}

		[Theory]
		[InlineData("tablet")]
		[InlineData("phone")]
		public void AFreePlayerIsOfferedPremiumForPremiumChoicesAndKeepsTheSettings(string idiom)
		{
			using var d = Start(idiom);
			d.Run("tap Settings");
			var boards = d.Find<ListView>("BoardListView").ItemsSource.Cast<Board>().ToList();
			// Premium rows show at half opacity, free rows at full.
			Assert.All(boards, b => Assert.Equal(b.PremiumFeature ? 0.5 : 1, b.TextOpacity));
			Assert.Equal(new[] { "Blue Felt", "Green Felt", "Red Felt", "Thanksgiving" }, boards.Where(b => !b.PremiumFeature).Select(b => b.BoardName));
			// The last row, three games, is a premium choice.
			Assert.Equal(0.5, d.Find<ListView>("NumGamesListView").ItemsSource.Cast<NumberOfGames>().Last().TextOpacity);

			// Each premium pick raises the offer; declining must leave the setting as it was,
			// checked after the loop.
			foreach (var pick in new[] { "pick NumGamesListView Three", "pick BoardListView Metal", "pick DiceColorListView 3" })
			{
				d.Run(pick);
				Assert.Equal("Premium Feature", d.Alert?.Title);
				d.Run("No Thanks");
			}
			if (idiom == "tablet")
			{
				d.Run("tap BackgroundColorButton");
				Assert.Equal("Premium Feature", d.Alert?.Title);
				d.Run("No Thanks");
				// Declined, so the colour picker stays hidden.
				Assert.False(d.Find<Grid>("ColorPicker").IsVisible);
				// The page has appeared twice (built, then shown); the ad still opens the store once.
				Assert.Single(d.Find<Image>("HTAd").GestureRecognizers);
			}
			// After every refusal the defaults hold: one game, the green felt board, RedWhite dice
			// and a white sheet.
			Assert.Equal(1, App.NumberOfGames);
			Assert.Equal("greenfeltlandscape.png", App.BoardImageLandscape);
			Assert.Equal("RedWhite", App.DiceColor);
			Assert.Equal("White", App.TempScoreSheetColor);

			// Taking the offer goes to the store, which answers unpaid: nothing changes.
			d.Run("pick NumGamesListView Two", "Get Premium");
			// The store reports no purchase, so Premium stays false, the game count stays 1, and a
			// start page of either idiom is on top.
			Assert.Equal("No Purchase Made", d.Alert?.Title);
			d.Run("Okay");
			Assert.False(App.Premium);
			Assert.Equal(1, App.NumberOfGames);
			Assert.EndsWith("StartPage", d.Top.GetType().Name);
		}

		[Fact]
		public void APremiumPlayerGetsPremiumChoicesAndADarkSheetColourIsRefused()
		{
			AsPremium(() =>
			{
				using var d = Start("tablet");
				Assert.True(App.Premium);
				d.Run("tap Settings");
				// As premium, every dice row is fully opaque.
				Assert.All(d.Find<ListView>("DiceColorListView").ItemsSource.Cast<Dice>(), r => Assert.Equal(1, r.TextOpacity));

				d.Run("pick NumGamesListView Three");
				Assert.Equal("Game is now set for 3 game(s)", d.Alert?.Title);
				d.Run("Okay", "pick BoardListView Metal");
				// Picking Metal also sets the dice colour and the button colour.
				Assert.Equal("WhiteBlack", App.DiceColor);
				Assert.Equal(Color.Magenta, App.ButtonColor);
				d.Run("pick BoardListView Fireworks");
				// With Fireworks, the button text colour differs from the button colour.
				Assert.NotEqual(App.ButtonColor, App.ButtonTextColor);

				d.Run("tap BackgroundColorButton", "tap Navy");
				// Navy is refused as the sheet background and the picker stays open; the same
				// colour is accepted as the grid colour next.
				Assert.Equal("Please choose another colour", d.Alert?.Title);
				d.Run("Okay");
				Assert.True(d.Find<Grid>("ColorPicker").IsVisible);
				d.Run("tap LightPink", "tap GridColorButton", "tap Navy");
				Assert.Equal(("LightPink", "Navy"), (App.TempScoreSheetColor, App.TempScoreSheetGridColor));
				Assert.Equal(Color.LightPink, d.Find<Button>("BackgroundColorButton").BackgroundColor);
				d.Run("back");
				// The three games set earlier are still in effect after leaving the page.
				Assert.Equal(3, App.NumberOfGames);
				Assert.Equal(78, App.TotalTurns);
			});
		}

		[Theory]
		[InlineData("tablet", "SettingsButton")]
		[InlineData("phone", "back")]
		public void ChangingThePlayersDuringAGameAsksAndYesStartsAFreshGame(string idiom, string toSettings)
		{
			using var d = Start(idiom);
			d.Run("tap Play Game", "tap Player1Button", "tap RollButton");
			// A roll has started, so at least one of the two flags is set.
			Assert.True(App.GameInProgress || App.RollInProgress);
			// The tablet reaches settings from a button on the game page; the phone goes back to
			// the start page first.
			d.Run(toSettings == "back" ? "back" : "tap " + toSettings);
			if (toSettings == "back")
			{
				d.Run("tap Settings");
			}

			// The number already set is only confirmed.
			d.Run("pick NumPlayersListView 1");
			Assert.Equal("The game is now set for Two Players", d.Alert?.Title);
			d.Run("Okay");
			Assert.True(App.GameInProgress || App.RollInProgress);

			d.Run("pick NumPlayersListView 0");
			Assert.Equal("Game In Progress", d.Alert?.Title);
			// No keeps two players and the running game.
			d.Run("No");
			Assert.Equal(2, App.NumberOfPlayers);
			Assert.True(App.GameInProgress || App.RollInProgress);

			// Yes switches to one player and resets: 13 turns, with no game or roll in progress.
			d.Run("pick NumPlayersListView 0", "Yes");
			Assert.Null(d.Alert);
			Assert.Equal(1, App.NumberOfPlayers);
			Assert.Equal(13, App.TotalTurns);
			Assert.False(App.GameInProgress || App.RollInProgress);
		}
	}
}
