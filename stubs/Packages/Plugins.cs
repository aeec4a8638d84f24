// Stand-in for Plugin.Multilingual, Plugin.Connectivity and Plugin.VersionTracking (device
// plug-ins the registry does not serve). Each reads what it reports from this machine: .NET's
// cultures, the network interfaces, and the app assembly's version.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace Plugin.Multilingual
{
	public class Multilingual
	{
		CultureInfo current;

		public CultureInfo DeviceCultureInfo => CultureInfo.InstalledUICulture;

		/// <summary>
		/// The app's culture: the device's until the player picks another; setting it sets the
		/// thread's UI culture too, as the plug-in does.
		/// </summary>
		public CultureInfo CurrentCultureInfo
		{
			get { return current ?? DeviceCultureInfo; }
			set
			{
				current = value;
				CultureInfo.CurrentUICulture = value;
				CultureInfo.DefaultThreadCurrentUICulture = value;
			}
		}

		public IEnumerable<CultureInfo> NeutralCultureInfoList => CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.Name.Length > 0).OrderBy(c => c.EnglishName);
	}

	public static class CrossMultilingual
	{
		public static Multilingual Current { get; } = new Multilingual();
	}
}

namespace Plugin.Connectivity.Abstractions
{
	public enum ConnectionType
	{
		Cellular,
		WiFi,
		Desktop,
		Wimax,
		Other,
		Bluetooth
	}
}

namespace Plugin.Connectivity
{
	using Plugin.Connectivity.Abstractions;

	public class Connectivity
	{
		static IEnumerable<NetworkInterface> Up => NetworkInterface.GetAllNetworkInterfaces()
			.Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

		public bool IsConnected => Up.Any();

		public IEnumerable<ConnectionType> ConnectionTypes => Up.Select(n =>
			n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionType.WiFi
			: n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionType.Desktop
			: ConnectionType.Other).Distinct().ToList();
	}

	public static class CrossConnectivity
	{
		public static Connectivity Current { get; } = new Connectivity();
	}
}

namespace Plugin.VersionTracking
{
	public class VersionTracking
	{
		/// <summary>
		/// The version of the app: the assembly of the running Xamarin.Forms application.
		/// </summary>
		public string CurrentVersion => (Xamarin.Forms.Application.Current?.GetType().Assembly ?? Assembly.GetCallingAssembly()).GetName().Version.ToString();
	}

	public static class CrossVersionTracking
	{
		public static VersionTracking Current { get; } = new VersionTracking();
	}
}
