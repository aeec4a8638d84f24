/*
 * Builds the device directly on DbFile instead of through Start, and checks that a first launch
 * shows the welcome alert and, after its cancel button, the idiom's start page.
 */
using Xunit;
using Yatzy.Device;
using Yatzy.Pages;

namespace Yatzy.Tests
{
	public class StartTests : DeviceTest
	{
		[Theory]
		[InlineData("phone", typeof(PortraitStartPage))]
		[InlineData("tablet", typeof(LandscapeStartPage))]
		public void FirstStartShowsTheStartPageForTheIdiomWithTheWelcomeAlert(string idiom, System.Type page)
		{
			using var device = new StandInDevice(idiom, "Android", DbFile);

			Assert.Equal("Welcome To Yatzy!", device.Alert?.Title);
			device.Run(device.Alert.Cancel);
			Assert.IsType(page, device.Top);
			Assert.Contains("Play Game", device.Screen);
		}
	}
}
