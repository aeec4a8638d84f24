// Stand-in for the platform heads (Android, iOS, UWP) and their renderers: the services that
// Xamarin.Forms asks of a platform, answered on this machine, with no drawing at all.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Yatzy.Interfaces;

namespace Yatzy.Device
{
	/// <summary>
	/// The app's main thread: a queue of work that the device runs between commands. Async void
	/// handlers report their start and end here, so the device knows when the app is idle.
	/// </summary>
	public sealed class MainLoop : SynchronizationContext
	{
		readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
		readonly object gate = new object();
		int running;

		public Thread Thread { get; } = Thread.CurrentThread;

		public int Running => Volatile.Read(ref running);

		public override void Post(SendOrPostCallback d, object state)
		{
			lock (gate)
			{
				queue.Enqueue((d, state));
				Monitor.PulseAll(gate);
			}
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			if (Thread.CurrentThread == Thread)
			{
				d(state);
			}
			else
			{
				Post(d, state);
			}
		}

		public override void OperationStarted()
		{
			Interlocked.Increment(ref running);
		}

		public override void OperationCompleted()
		{
			Interlocked.Decrement(ref running);
			lock (gate)
			{
				Monitor.PulseAll(gate);
			}
		}

		/// <summary>
		/// Runs queued work until nothing is queued and no async handler is still running, or until
		/// stop says so (an alert waits for its answer), or the time is up.
		/// </summary>
		public void RunUntilIdle(Func<bool> stop, TimeSpan limit)
		{
			var end = DateTime.UtcNow + limit;
			while (true)
			{
				(SendOrPostCallback, object) item;
				lock (gate)
				{
					if (queue.Count == 0)
					{
						if (Running <= 0 || stop() || DateTime.UtcNow > end)
						{
							return;
						}
						Monitor.Wait(gate, 20);
						continue;
					}
					item = queue.Dequeue();
				}
				item.Item1(item.Item2);
			}
		}
	}

	/// <summary>
	/// What Xamarin.Forms asks of a platform: the main thread, timers, sizes and opening addresses.
	/// </summary>
	sealed class PlatformServices : IPlatformServices
	{
		readonly MainLoop loop;
		readonly Action<Uri> openUri;

		public PlatformServices(MainLoop loop, string platform, Action<Uri> openUri)
		{
			this.loop = loop;
			RuntimePlatform = platform;
			this.openUri = openUri;
		}

		public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;

		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public string RuntimePlatform { get; }

		public void BeginInvokeOnMainThread(Action action)
		{
			loop.Post(_ => action(), null);
		}

		public Ticker CreateTicker()
		{
			return new StandInTicker();
		}

		public Assembly[] GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		public string GetHash(string input)
		{
			return GetMD5Hash(input);
		}

		public string GetMD5Hash(string input)
		{
			return string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
		}

		public Color GetNamedColor(string name)
		{
			return Color.Default;
		}

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro:
					return 10;
				case NamedSize.Small:
				case NamedSize.Caption:
					return 12;
				case NamedSize.Medium:
					return 16;
				case NamedSize.Large:
					return 20;
				case NamedSize.Subtitle:
					return 18;
				case NamedSize.Title:
					return 22;
				case NamedSize.Header:
					return 24;
				default:
					return 14;
			}
		}

		/// <summary>
		/// A rough size for a leaf view: text runs eight units a character, one line high.
		/// </summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? string.Empty;
			var width = Math.Min(Math.Max(40, text.Length * 8), double.IsInfinity(widthConstraint) ? double.MaxValue : widthConstraint);
			return new SizeRequest(new Size(width, 24));
		}

		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			return new System.Net.Http.HttpClient().GetStreamAsync(uri);
		}

		public IIsolatedStorageFile GetUserStoreForApplication()
		{
			return new StandInStorage();
		}

		public void OpenUriAction(Uri uri)
		{
			openUri(uri);
		}

		public void QuitApplication()
		{
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Timer timer = null;
			timer = new Timer(_ => loop.Post(__ =>
			{
				if (!callback())
				{
					timer.Dispose();
				}
			}, null), null, interval, interval);
		}
	}

	/// <summary>
	/// Nothing is drawn, so animations have no frames to wait for.
	/// </summary>
	sealed class StandInTicker : Ticker
	{
		protected override void DisableTimer()
		{
		}

		protected override void EnableTimer()
		{
		}
	}

	sealed class StandInDeviceInfo : DeviceInfo
	{
		readonly Size size;

		public StandInDeviceInfo(Size size)
		{
			this.size = size;
		}

		public override Size PixelScreenSize => size;

		public override Size ScaledScreenSize => size;

		public override double ScalingFactor => 1;
	}

	sealed class StandInSystemResources : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			return new ResourceDictionary();
		}
	}

	/// <summary>
	/// Application.Properties are kept in a folder of the temp directory.
	/// </summary>
	sealed class StandInStorage : IIsolatedStorageFile
	{
		static readonly string root = Path.Combine(Path.GetTempPath(), "yatzy-device-store");

		static string Full(string path) => Path.Combine(root, path);

		public Task CreateDirectoryAsync(string path)
		{
			Directory.CreateDirectory(Full(path));
			return Task.CompletedTask;
		}

		public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

		public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
		{
			Directory.CreateDirectory(root);
			return Task.FromResult<Stream>(File.Open(Full(path), mode, access));
		}

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
		{
			Directory.CreateDirectory(root);
			return Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
		}
	}

	/// <summary>
	/// The UWP head's full-screen service: flips and prints the window's full-screen state.
	/// </summary>
	sealed class ToggleFullScreenService : IToggleFullScreenService
	{
		public static bool FullScreen;

		public void ToggleFullScreen()
		{
			FullScreen = !FullScreen;
			StandInDevice.Current?.Print(FullScreen ? "FULL SCREEN: on" : "FULL SCREEN: off");
		}
	}

	/// <summary>
	/// The UWP head's Xbox sign-in, a sign-in service: a plain stand-in with no sign-in to offer.
	/// </summary>
	sealed class XBoxSignIn : IXBoxSignIn
	{
		public void SignInToXBox()
		{
			StandInDevice.Current?.Print("XBOX: no Xbox Live sign-in is available on this device");
		}
	}
}
