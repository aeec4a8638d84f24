/*
 * Holds the game's app-wide state in static fields, loads it from a single SQLite settings row
 * when the app is built, and chooses the first page by device type. The static constructor
 * attaches App Center crash and push handlers once, before any instance exists. The DB_Path
 * constructor stores the database path, registers the UI licence, sets culture and version, then
 * runs GetSettings, CheckConnection and ChoosePage in that order, so pages built last see loaded
 * settings and network status. GetSettings turns stored colour names into Color values and asks
 * the store about the premium purchase. OnStart starts App Center and logs session details, and
 * OnSleep saves settings.
 */
using System;
using Xamarin.Forms;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Push;
using Syncfusion.Licensing;
using Yatzy.Models;
using Plugin.Multilingual;
using SQLite;
using Plugin.Connectivity;
using Yatzy.Services;
using System.Linq;
using Plugin.VersionTracking;
using Yatzy.Resources;

namespace Yatzy
{
	public partial class App : Xamarin.Forms.Application
	{
		//Constants
		public const string Payload = "YatzyVerified";
		/// <summary>
		/// Product identifier passed to IAP.WasItemPurchased at the end of GetSettings to detect
		/// the premium upgrade.
		/// </summary>
		public const string Product = "premium_upgrade";
		public const int NUMBEROFTURNS = 13;
		/// <summary>
		/// Tag used for every AppCenterLog.Info call in this class, so all of its log lines can be
		/// filtered together.
		/// </summary>
		const string LogTag = "Yatzy Multi-Game Edition";
		/// <summary>
		/// Store helper used only by GetSettings, and only when Premium is still false after the
		/// stored settings are read.
		/// </summary>
		YatzyIAP IAP = new YatzyIAP();

		//Static Variables
		public static double ScreenHeight;
		public static double ScreenWidth;
		public static double PageWidth;
		public static double PageHeight;
		/// <summary>
		/// Stays empty until the DB_Path constructor assigns it, and GetSettings opens its SQLite
		/// connection at whatever path this holds.
		/// </summary>
		public static string DbPath = string.Empty;
		/// <summary>
		/// The Temp*Color strings hold colour names as stored in settings, and GetSettings converts
		/// each one into the matching Color field declared below.
		/// </summary>
		public static string TempTitleColor;
		public static string TempMessageColor;
		public static string AdPage;
		/// <summary>
		/// ConnectionTextColor and NetworkStatus are written only by CheckConnection, as "Green" or
		/// "Red" and a readable status line.
		/// </summary>
		public static string ConnectionTextColor;
		public static string NetworkStatus;
		public static string TempTopScoresColor;
		public static string TempButtonColor;
		public static string TempButtonTextColor;
		public static string TempScoreSheetColor;
		public static string TempScoreSheetGridColor;
		public static string BoardImagePortrait;
		public static string BoardImageLandscape;
		public static string DiceColor;
		public static string YatzyMessageImage;
		public static string YatzyTitleImage;
		public static string Player1Name;
		/// <summary>
		/// These initial avatars match the fallbacks GetSettings uses when a stored avatar is
		/// blank.
		/// </summary>
		public static string Player1Avatar = "Tiger.png";
		public static string Player2Name;
		public static string Player2Avatar = "Dragon.png";
		public static string VersionNumber;
		public static bool GameInProgress;
		public static bool RollInProgress;
		public static bool New2PGame;
		/// <summary>
		/// Starts true, and GetSettings overwrites it with the stored flag whenever a settings row
		/// exists.
		/// </summary>
		public static bool HighScoresDarkTint = true;
		public static bool Gameover = false;
		public static bool Landscape = true;
		public static bool FirstTime;
		/// <summary>
		/// Set from the stored BoughtPremium flag or from the store check in GetSettings, and once
		/// true GetSettings skips the store query.
		/// </summary>
		public static bool Premium;
		public static bool NewGameClicked;
		public static bool Amazon = false;
		/// <summary>
		/// Boolean form of the CheckConnection result, true when no connection was reported.
		/// </summary>
		public static bool NoNetwork;

		/// <summary>
		/// Each Color here is derived in GetSettings from the Temp string of the same name, either
		/// by the type converter or by the fallback switches.
		/// </summary>
		public static Color TitleColor;
		public static Color TopScoresColor;
		public static Color ButtonColor;
		public static Color ButtonTextColor;
		public static Color MessageColor;
		public static Color ScoreSheetColor;
		public static Color ScoreSheetGridColor;

		/// <summary>
		/// GetSettings keeps NumberOfGames in 1 to 3 and NumberOfPlayers in 1 to 2, replacing
		/// out-of-range stored values.
		/// </summary>
		public static int NumberOfGames;
		public static int NumberOfPlayers;
		public static int TotalTurns;
		public static int PlayerTurn;
		
		//Android Only
		public static int ActionBarHeight;

		/// <summary>
		/// A static constructor runs once per process, before the first instance or static member
		/// is used, so these handlers are attached before OnStart calls AppCenter.Start and are not
		/// subscribed again if another App is created.
		/// </summary>
		static App()
		{
			Crashes.SendingErrorReport += SendingErrorReportHandler;
			Crashes.SentErrorReport += SentErrorReportHandler;
			Crashes.FailedToSendErrorReport += FailedToSendErrorReportHandler;
			Push.PushNotificationReceived += OnPushNotificationReceived;
		}

		/// <summary>
		/// Unlike the DB_Path overload, this constructor leaves DbPath as it is and skips licence
		/// registration, culture setup and the connection check.
		/// </summary>
		public App()
		{
			InitializeComponent();
			VersionNumber = CrossVersionTracking.Current.CurrentVersion;
			// GetSettings is async void, but everything before its first await runs right away, so
			// the settings are in place before ChoosePage builds a page.
			GetSettings();	//From App config file for Yatzy for settings such as game sheet color and IAP purchase info
			ChoosePage();	//Based on device, can be overridden by user

		}	//End of App

		/// <summary>
		/// Overload that receives the platform's database file path, which GetSettings needs before
		/// it can open the settings table.
		/// </summary>
		public App(string DB_Path)
		{
			InitializeComponent();
			// Has to be assigned before GetSettings runs, because GetSettings opens its connection
			// at DbPath.
			DbPath = DB_Path;
			
			// Registered before ChoosePage creates any page that may use the licensed controls.
			SyncfusionLicenseProvider.RegisterLicense(Constants.SyncfusionLicense);
			// Sets the culture used to look up localized AppResources strings from the device, and
			// OnStart sets it again.
			AppResources.Culture = Plugin.Multilingual.CrossMultilingual.Current.DeviceCultureInfo;
			VersionNumber = CrossVersionTracking.Current.CurrentVersion;
			GetSettings();  //From App config file for Yatzy for settings such as game sheet color and IAP purchase info
			// Runs before ChoosePage so NetworkStatus, ConnectionTextColor and NoNetwork are
			// filled in when the start page is constructed.
			CheckConnection();
			ChoosePage();   //Based on device, can be overridden by user


		} //End of App overload

		//*****************
		//Global Methods
		//*****************

		public void ChoosePage()
		{
			//Called from constructor, but can be called from StartPage

			if(Device.Idiom == TargetIdiom.Phone)
			{
				// Only phones set Landscape to false, and the other branches leave it at its
				// current value, which starts as true.
				Landscape = false;
			
				MainPage = new NavigationPage(new Pages.PortraitStartPage());
			}
			else if(Device.RuntimePlatform == Device.UWP)
			{
				// On UWP the landscape start page becomes MainPage directly, without a
				// NavigationPage around it.
				MainPage = new Pages.LandscapeStartPage();
			}
			else
			{
				// Tablets and desktops on other platforms get the landscape start page inside a
				// NavigationPage, so pushed pages have a navigation stack.
				MainPage = new NavigationPage(new Pages.LandscapeStartPage());
			}
			
		}	//End of ChoosePage

		/// <summary>
		/// Static and callable at any time to refresh the three network fields, since nothing else
		/// here updates them after construction.
		/// </summary>
		public static void CheckConnection()
		{
			// The null check guards the plugin's Current instance, and any other result, including
			// not connected, goes to the red "No Network" branch.
			if(CrossConnectivity.Current != null && CrossConnectivity.Current.IsConnected == true)
			{
				// Only the first reported connection type is used, and string concatenation turns
				// it into text, so a first type named WiFi gives "Connected to WiFi".
				var networkType = CrossConnectivity.Current.ConnectionTypes.FirstOrDefault();
				NetworkStatus = "Connected to " + networkType;
				ConnectionTextColor = "Green";
				NoNetwork = false;
			}
			else
			{
				NetworkStatus = "No Network Connection Available";
				ConnectionTextColor = "Red";
				NoNetwork = true;
			}
		}

		/// <summary>
		/// Xamarin.Forms calls this after construction, and as async void it returns to the
		/// framework at its first await while the rest finishes later.
		/// </summary>
		protected override async void OnStart()
		{
			// Handle when your app starts
			AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;
			// Installed before AppCenter.Start so the callback already applies when pending crash
			// reports are handled; ShouldProcess returns true, so every report is processed.
			Crashes.ShouldProcessErrorReport = ShouldProcess;
			// One configuration string holds an app identifier for each platform, and the SDK uses
			// the entry for the platform it runs on, starting Analytics, Crashes and Push
			// together.
			AppCenter.Start("uwp={UWP_APP_SECRET};" +
                    "android={ANDROID_APP_SECRET};" +
                    "ios={IOS_APP_SECRET};",
					 typeof(Analytics), typeof(Crashes), typeof(Push));

			// Push and Crashes are enabled only after AppCenter.Start has registered them.
			await Push.SetEnabledAsync(true);
			await Crashes.SetEnabledAsync(true);


			// Each ContinueWith only logs the task result, and awaiting it holds OnStart until
			// that log line has been written.
			await AppCenter.GetInstallIdAsync().ContinueWith(installId =>
				AppCenterLog.Info(LogTag, $"AppCenter.InstallId={installId.Result}")
        	);

        	// Check whether the app has crashed in the previous session.
        	await Crashes.HasCrashedInLastSessionAsync().ContinueWith(hasCrashed =>
            	AppCenterLog.Info(LogTag, "Crashes.HasCrashedInLastSession=" + hasCrashed.Result)
        	);

        	// Get report details about the app crashed in the previous session.
        	await Crashes.GetLastSessionCrashReportAsync().ContinueWith(report =>
            	AppCenterLog.Info(LogTag, $"Crashes.LastSessionCrashReport.Exception={report.Result?.Exception}"));

			// Sets the resource culture again after the App Center start-up work has finished.
			AppResources.Culture = Plugin.Multilingual.CrossMultilingual.Current.DeviceCultureInfo;
		}

		/// <summary>
		/// Runs when the app goes to the background, so settings changed during play are saved
		/// before the process may be stopped.
		/// </summary>
		protected override void OnSleep()
		{
			// Handle when your app sleeps
			AppSettings.SaveSettings();
		}

		/// <summary>
		/// Nothing is refreshed on resume, so the network fields keep the values CheckConnection
		/// set at construction.
		/// </summary>
		protected override void OnResume()
		{
			
		}

		/// <summary>
		/// Subscribed in the static constructor; the work is moved to the main thread because
		/// DisplayAlert touches the UI and the event may be raised elsewhere.
		/// </summary>
		static void OnPushNotificationReceived(object sender, PushNotificationReceivedEventArgs e)
		{
			// Add the notification message and title to the message
			Device.BeginInvokeOnMainThread(() =>
			{
				var summary = e.Message;

				// If there is custom data associated with the notification,
				// print the entries
				if (e.CustomData != null && e.CustomData.Count > 0)
				{
					// Custom data is appended as key=value pairs, so entries a=1 and b=2 add
					// "\nCustom data = {a=1,b=2}" after the message text.
					summary +=
						"\nCustom data = {" + string.Join(",", e.CustomData.Select(kv => kv.Key + "=" + kv.Value)) + "}";
				}

				// The alert is shown on whatever MainPage is current, which ChoosePage set up.
				Application.Current.MainPage.DisplayAlert(e.Title, summary, "OK");
			});
		}

		/// <summary>
		/// Logs the managed exception when the report has one, and otherwise the Android thread
		/// name, so at most one detail is logged.
		/// </summary>
		static void SendingErrorReportHandler(object sender, SendingErrorReportEventArgs e)
		{
			AppCenterLog.Info(LogTag, "Sending error report");
			ErrorReport report = e.Report;

			//test some values
			if (report.Exception != null)
			{
				AppCenterLog.Info(LogTag, report.Exception.ToString());
			}
			else if (report.AndroidDetails != null)
			{
				AppCenterLog.Info(LogTag, report.AndroidDetails.ThreadName);
			}
		}

		/// <summary>
		/// Unlike the sending handler, this logs a line whether or not an exception exists, and
		/// logs the Android thread name independently of that.
		/// </summary>
		static void SentErrorReportHandler(object sender, SentErrorReportEventArgs e)
		{
			AppCenterLog.Info(LogTag, "Sent error report");
			ErrorReport report = e.Report;

			//test some values
			if (report.Exception != null)
			{
				AppCenterLog.Info(LogTag, report.Exception.ToString());
			}
			else
			{
				AppCenterLog.Info(LogTag, "No system exception was found");
			}
			if (report.AndroidDetails != null)
			{
				AppCenterLog.Info(LogTag, report.AndroidDetails.ThreadName);
			}
		}

		/// <summary>
		/// Also notes when the failure has its own exception, but writes only a fixed line, not the
		/// exception's text.
		/// </summary>
		static void FailedToSendErrorReportHandler(object sender, FailedToSendErrorReportEventArgs e)
		{
			AppCenterLog.Info(LogTag, "Failed to send error report");
			ErrorReport report = e.Report;

			//test some values
			if (report.Exception != null)
			{
				AppCenterLog.Info(LogTag, report.Exception.ToString());
			}
			else if (report.AndroidDetails != null)
			{
				AppCenterLog.Info(LogTag, report.AndroidDetails.ThreadName);
			}
			if (e.Exception != null)
			{
				AppCenterLog.Info(LogTag, "There is an exception associated with the failure");
			}
		}

		/// <summary>
		/// Always returns true, so App Center processes and sends every pending crash report.
		/// </summary>
		bool ShouldProcess(ErrorReport report)
		{
			AppCenterLog.Info(LogTag, "Determining whether to process error report");
			return true;
		}

		//Called at App constructor time, but after DB_PATH created so a SQLite connection can be used.

		public async void GetSettings()
		{
			//Called By Public App Constructor after DB_PATH set

			ColorTypeConverter converter = new ColorTypeConverter();

			//Create the settings database
			using (SQLiteConnection conn = new SQLiteConnection(DbPath))
			{
				// CreateTable creates the AppSettings table only when it is missing, so on a first
				// launch the query below returns no rows and the defaults branch runs.
				conn.CreateTable<AppSettings>();
				// Only the first row is ever read, and any further rows are ignored.
				var settings = conn.Query<AppSettings>("SELECT * from AppSettings");
			
				// Each stored text value replaces its default only when it is not null, empty or
				// whitespace; for example, a stored Player1Name of "  " becomes "Player One".
				if(settings.Count > 0)
				{
					//Has an existing settings file
					//Player Avatar
					if(!string.IsNullOrWhiteSpace(settings[0].Player1Avatar))
					{
						Player1Avatar = settings[0].Player1Avatar;
					}
					else
					{
						Player1Avatar = "Tiger.png";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].Player2Avatar))
					{
						Player2Avatar = settings[0].Player2Avatar;
					}
					else
					{
						Player2Avatar = "Dragon.png";
					}

					//Player Name
					if(!string.IsNullOrWhiteSpace(settings[0].Player1Name))
					{
						Player1Name = settings[0].Player1Name;
					}
					else
					{
						Player1Name = "Player One";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].Player2Name))
					{
						Player2Name = settings[0].Player2Name;
					}
					else
					{
						Player2Name = "Player Two";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].BoardImageLandscape))
					{
						BoardImageLandscape = settings[0].BoardImageLandscape;
					}
					else
					{
						BoardImageLandscape = "greenfeltlandscape.png";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].BoardImagePortrait))
					{
						BoardImagePortrait = settings[0].BoardImagePortrait;
					}
					else
					{
						BoardImagePortrait = "greenfeltportrait.png";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].DiceColor))
					{
						DiceColor = settings[0].DiceColor;
					}
					else
					{
						DiceColor = "RedWhite";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].YatzyTitleImage))
					{
						YatzyTitleImage = settings[0].YatzyTitleImage;
					}
					else
					{
						YatzyTitleImage = "YatzyTitleRedOrange.png";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].YatzyMessageImage))
					{
						YatzyMessageImage = settings[0].YatzyMessageImage;
					}
					else
					{
						YatzyMessageImage = "YatzyMessageRedOrange.png";
					}

					// Accepts 1, 2 or 3 games; a stored 0 or 4 resets to 1.
					if(settings[0].NumberOfGames > 0 && settings[0].NumberOfGames < 4)
					{
						NumberOfGames = settings[0].NumberOfGames;
					}
					else
					{
						NumberOfGames = 1;
					}

					// Accepts 1 or 2 players; anything else, such as a stored 0, becomes 2.
					if(settings[0].NumberOfPlayers > 0 && settings[0].NumberOfPlayers < 3)
					{
						NumberOfPlayers = settings[0].NumberOfPlayers;
					}
					else
					{
						NumberOfPlayers = 2;
					}

					// Colour names are only collected here, and they are turned into Color values
					// in the try block further down.
					if(!string.IsNullOrWhiteSpace(settings[0].TitleTextColor))
					{
						TempTitleColor = settings[0].TitleTextColor;

					}
					else
					{
						TempTitleColor = "Red";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].MessageTextColor))
					{
						TempMessageColor = settings[0].MessageTextColor;
					}
					else
					{
						TempMessageColor = "Red";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].TopScoresColor))
					{
						TempTopScoresColor = settings[0].TopScoresColor;
					}
					else
					{
						TempTopScoresColor = "Red";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].ButtonColor))
					{
						TempButtonColor = settings[0].ButtonColor;
					}
					else
					{
						TempButtonColor = "Red";
					}

					if(!string.IsNullOrWhiteSpace(settings[0].ButtonTextColor))
					{
						TempButtonTextColor = settings[0].ButtonTextColor;
					}
					else
					{
						TempButtonTextColor = "White";
					}

					// The score sheet colours get their defaults first and are replaced only when
					// a stored value is present.
					TempScoreSheetColor = "White";
					ScoreSheetColor = Xamarin.Forms.Color.White;

					TempScoreSheetGridColor = "Black";
					ScoreSheetGridColor = Xamarin.Forms.Color.Black;

					if(settings[0].ScoreSheetColor != null && !string.IsNullOrWhiteSpace(settings[0].ScoreSheetColor))
					{
						TempScoreSheetColor = settings[0].ScoreSheetColor;
					}

					if(settings[0].ScoreSheetGridColor != null && !string.IsNullOrWhiteSpace(settings[0].ScoreSheetGridColor))
					{
						TempScoreSheetGridColor = settings[0].ScoreSheetGridColor;
					}

					// These booleans are copied straight from the row with no fallback value.
					HighScoresDarkTint = settings[0].HighScoresDarkTint;
					GameInProgress = settings[0].GameInProgress;
					// A stored purchase flag of true makes GetSettings return before the store
					// query at the end.
					Premium = settings[0].BoughtPremium;

					//Convert colors from strings
					try
					{
						// ConvertFromInvariantString parses colour names or colour strings and
						// throws on a value it does not recognize, so one bad value sends all
						// seven colours through the fallback switches below.
						TitleColor = (Color)converter.ConvertFromInvariantString(TempTitleColor);
						MessageColor = (Color)converter.ConvertFromInvariantString(TempMessageColor);
						TopScoresColor = (Color)converter.ConvertFromInvariantString(TempTopScoresColor);
						ButtonColor = (Color)converter.ConvertFromInvariantString(TempButtonColor);
						ButtonTextColor = (Color)converter.ConvertFromInvariantString(TempButtonTextColor);
						ScoreSheetColor = (Color)converter.ConvertFromInvariantString(TempScoreSheetColor);
						ScoreSheetGridColor = (Color)converter.ConvertFromInvariantString(TempScoreSheetGridColor);
					}
					catch(Exception)
					{
						// Fallback mapping for the title colour, where any name not listed, such
						// as "Magenta", becomes Red.
						switch(TempTitleColor)
						{
							case "Black":
								TitleColor = Xamarin.Forms.Color.Black;
								break;
							case "Blue":
								TitleColor = Xamarin.Forms.Color.Blue;
								break;
							case "LawnGreen":
								TitleColor = Xamarin.Forms.Color.LawnGreen;
								break;
							case "Navy":
								TitleColor = Xamarin.Forms.Color.Navy;
								break;
							case "OrangeRed":
								TitleColor = Xamarin.Forms.Color.OrangeRed;
								break;
							case "Red":
								TitleColor = Xamarin.Forms.Color.Red;
								break;
							case "White":
								TitleColor = Xamarin.Forms.Color.White;
								break;
							case "Yellow":
								TitleColor = Xamarin.Forms.Color.Yellow;
								break;
							case "Teal":
								TitleColor = Xamarin.Forms.Color.Teal;
								break;
							case "DarkRed":
								TitleColor = Xamarin.Forms.Color.DarkRed;
								break;
							case "Gold":
								TitleColor = Xamarin.Forms.Color.Gold;
								break;
							case "DarkGreen":
								TitleColor = Xamarin.Forms.Color.DarkGreen;
								break;
							default:
								TitleColor = Xamarin.Forms.Color.Red;
								break;

						}	//End of title color

						// Message colour fallback, defaulting to Red for unlisted names.
						switch(TempMessageColor)
						{
							case "Black":
								MessageColor = Xamarin.Forms.Color.Black;
								break;
							case "Blue":
								MessageColor = Xamarin.Forms.Color.Blue;
								break;
							case "DarkGreen":
								MessageColor = Xamarin.Forms.Color.DarkGreen;
								break;
							case "LawnGreen":
								MessageColor = Xamarin.Forms.Color.LawnGreen;
								break;
							case "Navy":
								MessageColor = Xamarin.Forms.Color.Navy;
								break;
							case "OrangeRed":
								MessageColor = Xamarin.Forms.Color.OrangeRed;
								break;
							case "Red":
								MessageColor = Xamarin.Forms.Color.Red;
								break;
							case "White":
								MessageColor = Xamarin.Forms.Color.White;
								break;
							case "Yellow":
								MessageColor = Xamarin.Forms.Color.Yellow;
								break;
							case "Teal":
								MessageColor = Xamarin.Forms.Color.Teal;
								break;
							case "DarkRed":
								MessageColor = Xamarin.Forms.Color.DarkRed;
								break;
							case "Gold":
								MessageColor = Xamarin.Forms.Color.Gold;
								break;
							default:
								MessageColor = Xamarin.Forms.Color.Red;
								break;

						}	//End of message color

						// Top scores colour fallback, also defaulting to Red.
						switch(TempTopScoresColor)
						{
							case "Black":
								TopScoresColor = Xamarin.Forms.Color.Black;
								break;
							case "Blue":
								TopScoresColor = Xamarin.Forms.Color.Blue;
								break;
							case "Gold":
								TopScoresColor = Xamarin.Forms.Color.Gold;
								break;
							case "Navy":
								TopScoresColor = Xamarin.Forms.Color.Navy;
								break;
							case "OrangeRed":
								TopScoresColor = Xamarin.Forms.Color.OrangeRed;
								break;
							case "Red":
								TopScoresColor = Xamarin.Forms.Color.Red;
								break;
							case "White":
								TopScoresColor = Xamarin.Forms.Color.White;
								break;
							case "Yellow":
								TopScoresColor = Xamarin.Forms.Color.Yellow;
								break;
							case "Teal":
								TopScoresColor = Xamarin.Forms.Color.Teal;
								break;
							case "DarkRed":
								TopScoresColor = Xamarin.Forms.Color.DarkRed;
								break;
							case "DarkGreen":
								TopScoresColor = Xamarin.Forms.Color.DarkGreen;
								break;
							default:
								TopScoresColor = Xamarin.Forms.Color.Red;
								break;
						}	//End of TempTopScoresColor

						// Button colour fallback; this list includes Magenta but not White, so a
						// stored "White" becomes Red here.
						switch(TempButtonColor)
						{
							case "Black":
								ButtonColor = Xamarin.Forms.Color.Black;
								break;
							case "Blue":
								ButtonColor = Xamarin.Forms.Color.Blue;
								break;
							case "Magenta":
								ButtonColor = Xamarin.Forms.Color.Magenta;
								break;
							case "Navy":
								ButtonColor = Xamarin.Forms.Color.Navy;
								break;
							case "OrangeRed":
								ButtonColor = Xamarin.Forms.Color.OrangeRed;
								break;
							case "Red":
								ButtonColor = Xamarin.Forms.Color.Red;
								break;
							case "Yellow":
								ButtonColor = Xamarin.Forms.Color.Yellow;
								break;
							case "Teal":
								ButtonColor = Xamarin.Forms.Color.Teal;
								break;
							case "DarkRed":
								ButtonColor = Xamarin.Forms.Color.DarkRed;
								break;
							case "Gold":
								ButtonColor = Xamarin.Forms.Color.Gold;
								break;
							case "DarkGreen":
								ButtonColor = Xamarin.Forms.Color.DarkGreen;
								break;
							default:
								ButtonColor = Xamarin.Forms.Color.Red;
								break;

						}	//End of TempButtonColor

						// Button text colour fallback, defaulting to Red even though the normal
						// default for this setting is White.
						switch(TempButtonTextColor)
						{
							case "Black":
								ButtonTextColor = Xamarin.Forms.Color.Black;
								break;
							case "Blue":
								ButtonTextColor = Xamarin.Forms.Color.Blue;
								break;
							case "OrangeRed":
								ButtonTextColor = Xamarin.Forms.Color.OrangeRed;
								break;
							case "Red":
								ButtonTextColor = Xamarin.Forms.Color.Red;
								break;
							case "White":
								ButtonTextColor = Xamarin.Forms.Color.White;
								break;
							case "Yellow":
								ButtonTextColor = Xamarin.Forms.Color.Yellow;
								break;
							case "Teal":
								ButtonTextColor = Xamarin.Forms.Color.Teal;
								break;
							case "DarkRed":
								ButtonTextColor = Xamarin.Forms.Color.DarkRed;
								break;
							case "Gold":
								ButtonTextColor = Xamarin.Forms.Color.Gold;
								break;
							case "DarkGreen":
								ButtonTextColor = Xamarin.Forms.Color.DarkGreen;
								break;
							case "Navy":
								ButtonTextColor = Xamarin.Forms.Color.Navy;
								break;
							default:
								ButtonTextColor = Xamarin.Forms.Color.Red;
								break;
						}	//End of TempButtonTextColor

						// Score sheet fallback with a wider palette, defaulting to White to match
						// the sheet's normal default.
						switch(TempScoreSheetColor)
						{
							case "LightPink":
								ScoreSheetColor = Xamarin.Forms.Color.LightPink;
								break;
							case "Fuchsia":
								ScoreSheetColor = Xamarin.Forms.Color.Fuchsia;
								break;
							case "Plum":
								ScoreSheetColor = Xamarin.Forms.Color.Plum;
								break;
							case "Tan":
								ScoreSheetColor = Xamarin.Forms.Color.Tan;
								break;
							case "PaleVioletRed":
								ScoreSheetColor = Xamarin.Forms.Color.PaleVioletRed;
								break;
							case "Red":
								ScoreSheetColor = Xamarin.Forms.Color.Red;
								break;
							case "OrangeRed":
								ScoreSheetColor = Xamarin.Forms.Color.OrangeRed;
								break;
							case "Maroon":
								ScoreSheetColor = Xamarin.Forms.Color.Maroon;
								break;
							case "PaleGreen":
								ScoreSheetColor = Xamarin.Forms.Color.PaleGreen;
								break;
							case "SpringGreen":
								ScoreSheetColor = Xamarin.Forms.Color.SpringGreen;
								break;
							case "YellowGreen":
								ScoreSheetColor = Xamarin.Forms.Color.YellowGreen;
								break;
							case "LimeGreen":
								ScoreSheetColor = Xamarin.Forms.Color.LimeGreen;
								break;
							case "Chartreuse":
								ScoreSheetColor = Xamarin.Forms.Color.Chartreuse;
								break;
							case "MediumSeaGreen":
								ScoreSheetColor = Xamarin.Forms.Color.MediumSeaGreen;
								break;
							case "DarkGreen":
								ScoreSheetColor = Xamarin.Forms.Color.DarkGreen;
								break;
							case "ForestGreen":
								ScoreSheetColor = Xamarin.Forms.Color.ForestGreen;
								break;
							case "LightBlue":
								ScoreSheetColor = Xamarin.Forms.Color.LightBlue;
								break;
							case "LightSkyBlue":
								ScoreSheetColor = Xamarin.Forms.Color.LightSkyBlue;
								break;
							case "Aqua":
								ScoreSheetColor = Xamarin.Forms.Color.Aqua;
								break;
							case "Turquoise":
								ScoreSheetColor = Xamarin.Forms.Color.Turquoise;
								break;
							case "SkyBlue":
								ScoreSheetColor = Xamarin.Forms.Color.SkyBlue;
								break;
							case "Blue":
								ScoreSheetColor = Xamarin.Forms.Color.Blue;
								break;
							case "RoyalBlue":
								ScoreSheetColor = Xamarin.Forms.Color.RoyalBlue;
								break;
							case "Navy":
								ScoreSheetColor = Xamarin.Forms.Color.Navy;
								break;
							case "White":
								ScoreSheetColor = Xamarin.Forms.Color.White;
								break;
							case "Silver":
								ScoreSheetColor = Xamarin.Forms.Color.Silver;
								break;
							case "SlateGray":
								ScoreSheetColor = Xamarin.Forms.Color.SlateGray;
								break;
							case "Black":
								ScoreSheetColor = Xamarin.Forms.Color.Black;
								break;
							case "SaddleBrown":
								ScoreSheetColor = Xamarin.Forms.Color.SaddleBrown;
								break;
							case "Orange":
								ScoreSheetColor = Xamarin.Forms.Color.Orange;
								break;
							case "Yellow":
								ScoreSheetColor = Xamarin.Forms.Color.Yellow;
								break;
							case "Purple":
								ScoreSheetColor = Xamarin.Forms.Color.Purple;
								break;
							default:
								ScoreSheetColor = Xamarin.Forms.Color.White;
								break;
						}	//End of TempScoreSheetColor

						// Grid colour fallback using the same palette, defaulting to Black to
						// match the grid's normal default.
						switch(TempScoreSheetGridColor)
						{
							case "LightPink":
								ScoreSheetGridColor = Xamarin.Forms.Color.LightPink;
								break;
							case "Fuchsia":
								ScoreSheetGridColor = Xamarin.Forms.Color.Fuchsia;
								break;
							case "Plum":
								ScoreSheetGridColor = Xamarin.Forms.Color.Plum;
								break;
							case "Tan":
								ScoreSheetGridColor = Xamarin.Forms.Color.Tan;
								break;
							case "PaleVioletRed":
								ScoreSheetGridColor = Xamarin.Forms.Color.PaleVioletRed;
								break;
							case "Red":
								ScoreSheetGridColor = Xamarin.Forms.Color.Red;
								break;
							case "OrangeRed":
								ScoreSheetGridColor = Xamarin.Forms.Color.OrangeRed;
								break;
							case "Maroon":
								ScoreSheetGridColor = Xamarin.Forms.Color.Maroon;
								break;
							case "PaleGreen":
								ScoreSheetGridColor = Xamarin.Forms.Color.PaleGreen;
								break;
							case "SpringGreen":
								ScoreSheetGridColor = Xamarin.Forms.Color.SpringGreen;
								break;
							case "YellowGreen":
								ScoreSheetGridColor = Xamarin.Forms.Color.YellowGreen;
								break;
							case "LimeGreen":
								ScoreSheetGridColor = Xamarin.Forms.Color.LimeGreen;
								break;
							case "Chartreuse":
								ScoreSheetGridColor = Xamarin.Forms.Color.Chartreuse;
								break;
							case "MediumSeaGreen":
								ScoreSheetGridColor = Xamarin.Forms.Color.MediumSeaGreen;
								break;
							case "DarkGreen":
								ScoreSheetGridColor = Xamarin.Forms.Color.DarkGreen;
								break;
							case "ForestGreen":
								ScoreSheetGridColor = Xamarin.Forms.Color.ForestGreen;
								break;
							case "LightBlue":
								ScoreSheetGridColor = Xamarin.Forms.Color.LightBlue;
								break;
							case "LightSkyBlue":
								ScoreSheetGridColor = Xamarin.Forms.Color.LightSkyBlue;
								break;
							case "Aqua":
								ScoreSheetGridColor = Xamarin.Forms.Color.Aqua;
								break;
							case "Turquoise":
								ScoreSheetGridColor = Xamarin.Forms.Color.Turquoise;
								break;
							case "SkyBlue":
								ScoreSheetGridColor = Xamarin.Forms.Color.SkyBlue;
								break;
							case "Blue":
								ScoreSheetGridColor = Xamarin.Forms.Color.Blue;
								break;
							case "RoyalBlue":
								ScoreSheetGridColor = Xamarin.Forms.Color.RoyalBlue;
								break;
							case "Navy":
								ScoreSheetGridColor = Xamarin.Forms.Color.Navy;
								break;
							case "White":
								ScoreSheetGridColor = Xamarin.Forms.Color.White;
								break;
							case "Silver":
								ScoreSheetGridColor = Xamarin.Forms.Color.Silver;
								break;
							case "SlateGray":
								ScoreSheetGridColor = Xamarin.Forms.Color.SlateGray;
								break;
							case "Black":
								ScoreSheetGridColor = Xamarin.Forms.Color.Black;
								break;
							case "SaddleBrown":
								ScoreSheetGridColor = Xamarin.Forms.Color.SaddleBrown;
								break;
							case "Orange":
								ScoreSheetGridColor = Xamarin.Forms.Color.Orange;
								break;
							case "Yellow":
								ScoreSheetGridColor = Xamarin.Forms.Color.Yellow;
								break;
							case "Purple":
								ScoreSheetGridColor = Xamarin.Forms.Color.Purple;
								break;
							default:
								ScoreSheetGridColor = Xamarin.Forms.Color.Black;
								break;
						}	//End of TempScoreSheetGridColor

					}	//End of color converstion catch

					//Board image round out

					if(string.IsNullOrWhiteSpace(BoardImageLandscape))
					{
						// Final check on the landscape board image after the colour work.
						BoardImageLandscape = "greenfeltlandscape.png";
					}

					if(string.IsNullOrWhiteSpace(BoardImagePortrait))
					{
						BoardImageLandscape = "greenfeltportrait.png";
					}

				}
				else
				{
					//Start with defaults

					Player1Name = "Player One";
					// No settings row was found, so every value gets its default and the colour
					// fields are set directly, without any conversion.
					Player1Avatar = "Tiger.png";

					Player2Name = "Player Two";
					Player2Avatar = "Dragon.png";

					BoardImageLandscape = "greenfeltlandscape.png";
					BoardImagePortrait = "greenfeltportrait.png";
					DiceColor = "RedWhite";
					HighScoresDarkTint = true;
					YatzyTitleImage = "YatzyTitleRedOrange.png";
					YatzyMessageImage = "YatzyMessageRedOrange.png";
					NumberOfGames = 1;
					NumberOfPlayers = 2;
					GameInProgress = false;
					TempTitleColor = "Red";
					TitleColor = Xamarin.Forms.Color.Red;
					TempMessageColor = "Red";
					MessageColor = Xamarin.Forms.Color.Red;
					TempTopScoresColor = "Red";
					TopScoresColor = Xamarin.Forms.Color.Red;
					TempScoreSheetColor = "White";
					ScoreSheetColor = Xamarin.Forms.Color.White;
					TempScoreSheetGridColor = "Black";
					ScoreSheetGridColor = Xamarin.Forms.Color.Black;
					TempButtonColor = "Red";
					ButtonColor = Xamarin.Forms.Color.Red;
					TempButtonTextColor = "White";
					ButtonTextColor = Xamarin.Forms.Color.White;

					// FirstTime is set only here, when no settings row existed, and otherwise it
					// keeps its previous value.
					FirstTime = true;
					// A fresh install starts without premium, and the store check below can still
					// change that.
					Premium = false;
					
					//No game in progress
				}
				
			}	//End of using, dispose will take care of conn

			//Going to do some reality checks.

			if(string.IsNullOrWhiteSpace(Player1Name))   //This should never happend since default is player one, but just in case
			{
				// These checks run after the connection is closed and apply whichever branch ran
				// above.
				Player1Name = "Player One";
			}

			if(string.IsNullOrWhiteSpace(Player2Name))   //This should never happen since default is player two, but just in case
			{
				Player2Name = "Player Two";
			}

			// Returning here avoids a store round trip when the purchase is already recorded.
			if(Premium)
			{
				return;
			}

			// This is the first await, so the constructor continues from here and Premium may
			// become true only after ChoosePage has already built the start page.
			if(await IAP.WasItemPurchased(Product))
			{
				Premium = true;
				// Saves settings right after Premium changes, rather than waiting for OnSleep.
				AppSettings.SaveSettings();
			}

		}	//End of GetSettings
	}	//End of App
}	//End of Name Space
