/*
 * Loads the landscape user guide page's XAML at runtime, then binds each named element to its
 * matching field so later code can reach the controls.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;
using Plugin.VersionTracking;
using Yatzy.Controls;

namespace Yatzy.Pages
{
	public partial class LandscapeUserGuide : ContentPage
	{
		void __InitComponentRuntime ()
		{
			// Must run first, because FindByName only finds elements once the XAML tree and its
			// name scope exist; otherwise every lookup below would return null.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::Yatzy.Pages.LandscapeUserGuide));
			UserGuideBackButton = this.FindByName<global::Xamarin.Forms.Image> ("UserGuideBackButton");
			AdRow = this.FindByName<global::Xamarin.Forms.RowDefinition> ("AdRow");
			VersionText = this.FindByName<global::Xamarin.Forms.Label> ("VersionText");
			SupportButton = this.FindByName<global::Xamarin.Forms.Button> ("SupportButton");
			FAQButton = this.FindByName<global::Xamarin.Forms.Button> ("FAQButton");
			AdStack = this.FindByName<global::Yatzy.Controls.AdControlView> ("AdStack");
		}
	}
}
