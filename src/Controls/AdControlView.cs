/*
 * An empty Xamarin.Forms View subclass that adds no members or behavior.
 */
using Xamarin.Forms;

namespace Yatzy.Controls
{
    public class AdControlView : View
		{
        public AdControlView()
		{
		}
	}
}
