// The stand-in device's start: options, then commands read line by line from the input.
using System;
using System.Linq;
using Yatzy.Device;

// A real head is launched by the system; here console commands drive the app.
var options = args.Select((a, i) => (a, i)).Where(p => p.a.StartsWith("--")).ToDictionary(p => p.a.Substring(2), p => p.i + 1 < args.Length ? args[p.i + 1] : "");
options.TryGetValue("idiom", out var idiom);
options.TryGetValue("platform", out var platform);
options.TryGetValue("db", out var db);
options.TryGetValue("website", out var website);

using var device = new StandInDevice(idiom ?? "phone", platform ?? "Android", string.IsNullOrEmpty(db) ? "yatzy.db3" : db, website, Console.Out);
if (device.Alert == null)
{
	device.Print(device.Screen);
}
string line;
while (!device.Quit && (line = Console.ReadLine()) != null)
{
	try
	{
		device.Run(line);
	}
	catch (DeviceException e)
	{
		device.Print("(" + e.Message + ")");
	}
}
