/*
 * Tests the high score pages against the local database and against a stub website. The stub runs
 * as a child dotnet process on a free loopback port. WebsiteProcess is an xUnit class fixture:
 * xUnit builds it before the first test of HighScoreTests, passes the same instance to each test's
 * constructor, and disposes it after the last test. Local tests save scores through
 * HighScore.SaveHighScores, then open the page and read each list view's items. Website tests pass
 * the fixture's Url to Start, or an unused port or a missing path when a failure is wanted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xamarin.Forms;
using Xunit;
using Yatzy.Device;
using Yatzy.Models;
using Yatzy.ViewModels;

namespace Yatzy.Tests
{
	/// <summary>
	/// The stand-in website (stubs/Website) run as a process on a free localhost port for the class's tests.
	/// </summary>
	public sealed class WebsiteProcess : IDisposable
	{
		readonly Process process;
		/// <summary>
		/// Set by the output handler when the child prints its listening line; the constructor
		/// blocks on it.
		/// </summary>
		readonly ManualResetEventSlim ready = new ManualResetEventSlim();

		public string Url { get; }

		public WebsiteProcess()
		{
			// The chosen port is passed to the child with --port, so Url and the server agree on
			// it.
			var port = FreePort();
			Url = "http://127.0.0.1:" + port;
			var root = AppContext.BaseDirectory;
			// Climbs from the test output folder, one parent per pass, until a folder holding
			// stubs/Website is found, so build output depth doesn't matter.
			while (!Directory.Exists(Path.Combine(root, "stubs", "Website")))
			{
				// BaseDirectory ends with a separator, and GetDirectoryName of a path ending in a
				// separator returns that same folder, so without TrimEnd the loop would never
				// climb.
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			}
			// Standard output is redirected so the readiness line can be read, and UseShellExecute
			// must be false for that.
			var start = new ProcessStartInfo("dotnet", "run --project \"" + Path.Combine(root, "stubs", "Website") + "\" -- --port " + port)
			{
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			process = Process.Start(start);
			// The handler is attached before BeginOutputReadLine, and lines written earlier wait
			// in the pipe, so the readiness line cannot be missed.
			process.OutputDataReceived += (s, e) =>
			{
				// Data is null when the stream closes.
				if (e.Data != null && e.Data.StartsWith("Website stand-in listening"))
				{
					ready.Set();
				}
			};
			process.BeginOutputReadLine();
			// The long wait leaves time for dotnet run to build the project first. On timeout the
			// child is killed before the throw, so no server is left running.
			if (!ready.Wait(TimeSpan.FromMinutes(3)))
			{
				Dispose();
				throw new InvalidOperationException("the website stand-in did not start");
			}
		}

		/// <summary>
		/// A localhost port nothing listens on.
		/// </summary>
		public static int FreePort()
		{
			// Port 0 makes the OS pick an unused port. The listener is stopped at once so the
			// number is free for the child, or stays unanswered in the "stopped" case.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			if (!process.HasExited)
			{
				// Kill(true) ends the whole process tree, so the server that dotnet run launched
				// goes too, not only the launcher.
				process.Kill(true);
				process.WaitForExit();
			}
			process.Dispose();
		}
	}

	/// <summary>
	/// High scores (issue 5): the local lists by number of games, and the global lists from the website.
	/// </summary>
	public class HighScoreTests : DeviceTest, IClassFixture<WebsiteProcess>
	{
		readonly WebsiteProcess website;

		public HighScoreTests(WebsiteProcess website)
		{
			this.website = website;
		}

		/// <summary>
		/// Flattens each row to name, space, score, so a score of 250 for player X reads "X 250"
		/// and whole lists compare as arrays.
		/// </summary>
		static string[] Local(StandInDevice d, string list) =>
			d.Find<ListView>(list).ItemsSource.Cast<HighScore>().Select(h => h.PlayerName + " " + h.Score).ToArray();

		/// <summary>
		/// The same flattening as Local, for the website rows.
		/// </summary>
		static string[] Global(StandInDevice d, string list) =>
			d.Find<ListView>(list).ItemsSource.Cast<WebsiteHighScore>().Select(w => w.Name + " " + w.Score).ToArray();

		[Theory]
		[InlineData("phone")]
		[InlineData("tablet")]
		public void HighScoresListEachSavedGameUnderItsNumberOfGamesHighestFirstAndOnlyOnce(string idiom)
		{
			using var d = Start(idiom);
			// What game over saves: one game, then two games, then a better one game.
			HighScore.SaveHighScores("Ann", 180, 1);
			// The third save beats the first for one game, so the one-game list must read 250 then
			// 180, and 420 sits alone in the two-game list.
			HighScore.SaveHighScores("Bob", 420, 2);
			HighScore.SaveHighScores("Cy", 250, 1);

			// The page loads on construction and on appearing; opening it again loads once more.
			d.Run("tap High Scores", "back", "tap High Scores");

			// Exact arrays check order and count alike: if the second opening appended instead of
			// replacing, every score would show twice.
			Assert.Equal(new[] { "Cy 250", "Ann 180" }, Local(d, "OneGameHighScoresListView"));
			Assert.Equal(new[] { "Bob 420" }, Local(d, "TwoGameHighScoresListView"));
			Assert.Empty(Local(d, "ThreeGameHighScoresListView"));
			// At least one rendered row begins with today's date as MM/dd/yy followed by two
			// spaces.
			Assert.Contains(DateTime.Now.ToString("MM/dd/yy") + "  ", d.Screen);
			// IsBusy back to false shows the load finished and released the busy state.
			Assert.False(((GamePlayViewModel)d.Top.BindingContext).IsBusy);
		}

		[Fact]
		public void SavingAFiftyFirstScoreDropsTheLowestOfThatNumberOfGamesOnly()
		{
			using var d = Start("phone");
			HighScore.SaveHighScores("Two", 5, 2);
			// Scores 1 to 51 for one game go after a single two-game score of 5. The one-game list
			// keeps 50, so score 1 drops, leaving 51 down to 2, and the two-game list is
			// untouched.
			for (var score = 1; score <= 51; score++)
			{
				HighScore.SaveHighScores("P" + score, score, 1);
			}

			d.Run("tap High Scores");

			var one = Local(d, "OneGameHighScoresListView");
			Assert.Equal(50, one.Length);
			Assert.Equal("P51 51", one.First());
			Assert.Equal("P2 2", one.Last());
			Assert.Equal(new[] { "Two 5" }, Local(d, "TwoGameHighScoresListView"));
			// Saving and listing leave no connection to the database open.
			Assert.DoesNotContain(new DirectoryInfo("/proc/self/fd").GetFiles(), fd => fd.LinkTarget == DbFile);
		}

		[Theory]
		[InlineData("phone", "Android")]
		[InlineData("tablet", "UWP")]
		public void WebsiteHighScoresShowTheSitesThreeListsHighestFirst(string idiom, string platform)
		{
			using var d = Start(idiom, platform, website.Url);
			// The device is online whatever this machine's interfaces say.
			App.NoNetwork = false;
			if (platform == "UWP")
			{
				// On UWP the game page opens both lists as the two tabs of one page.
				d.Run("tap Play Game", "tap HighScoresButton");
				// The tabbed page is the last modal pushed. Selecting its second child brings up
				// the other list before the asserts read it.
				var tabs = (TabbedPage)d.App.MainPage.Navigation.ModalStack.Last();
				tabs.CurrentPage = tabs.Children[1];
			}
			else
			{
				d.Run("tap Website High Scores");
			}

			// No alert means the fetch raised no error dialog.
			Assert.Null(d.Alert);
			Assert.Equal(new[] { "Cleo 322", "Ann 301", "Eve 276", "Bob 254", "Dev 198" }, Global(d, "OneGameWebsiteHighScoresListView"));
			Assert.Equal(new[] { "Gus 641", "Ivo 603", "Finn 588", "Hana 512" }, Global(d, "TwoGameWebsiteHighScoresListView"));
			Assert.Equal(new[] { "Lea 968", "Jade 912", "Kai 847" }, Global(d, "ThreeGameWebsiteHighScoresListView"));
			// Website rows render as date, name and score separated by " | ".
			Assert.Contains("05/20/24 | Cleo | 322", d.Screen);
			Assert.False(((GamePlayViewModel)d.Top.BindingContext).IsBusy);
		}

		[Theory]
		[InlineData("stopped")]
		[InlineData("error")]
		[InlineData("offline")]
		public void WebsiteHighScoresOpenEmptyWithoutErrorWhenTheSiteFailsOrThereIsNoNetwork(string failure)
		{
			// Three failures: an unused port refuses the connection, a path the site lacks answers
			// with an error, and the working URL with App.NoNetwork set checks the offline flag
			// alone.
			var url = failure == "stopped" ? "http://127.0.0.1:" + WebsiteProcess.FreePort()
				: failure == "error" ? website.Url + "/missing"
				: website.Url;
			using var d = Start("phone", "Android", url);
			App.NoNetwork = failure == "offline";

			d.Run("tap Website High Scores");

			Assert.Null(d.Alert);
			// Each time, the page still opens on top with three empty lists and IsBusy reset.
			Assert.IsType<Pages.PortraitWebsiteHighScorePage>(d.Top);
			Assert.Empty(Global(d, "OneGameWebsiteHighScoresListView"));
			Assert.Empty(Global(d, "TwoGameWebsiteHighScoresListView"));
			Assert.Empty(Global(d, "ThreeGameWebsiteHighScoresListView"));
			Assert.False(((GamePlayViewModel)d.Top.BindingContext).IsBusy);
		}
	}
}
