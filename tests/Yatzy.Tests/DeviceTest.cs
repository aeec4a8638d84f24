using System;
using System.IO;
using Xunit;
using Yatzy.Device;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Yatzy.Tests
{
	/// <summary>
	/// Each test gets its own database file; the app's state is static, so tests run one at a time.
	/// </summary>
	public abstract class DeviceTest : IDisposable
	{
		protected readonly string DbFile = Path.Combine(Path.GetTempPath(), "yatzy-test-" + Guid.NewGuid().ToString("N") + ".db3");

		/// <summary>
		/// Starts the app on the stand-in device and, on a first run, answers the welcome alert.
		/// </summary>
		protected StandInDevice Start(string idiom = "phone", string platform = "Android", string website = null)
		{
			// A roll left open by an earlier test would not survive a new process either.
			App.RollInProgress = false;
			var device = new StandInDevice(idiom, platform, DbFile, website);
			if (device.Alert?.Title == "Welcome To Yatzy!")
			{
				device.Run(device.Alert.Cancel);
			}
			return device;
		}

		public void Dispose()
		{
			File.Delete(DbFile);
		}
	}
}
