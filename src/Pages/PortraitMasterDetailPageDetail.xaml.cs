/*
 * Content page whose whole layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Yatzy.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PortraitMasterDetailPageDetail : ContentPage
	{
		public PortraitMasterDetailPageDetail ()
		{
			// Builds the controls declared in XAML; they don't exist until this runs.
			InitializeComponent ();
		}
	}
}
