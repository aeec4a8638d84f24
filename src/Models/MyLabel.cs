using Xamarin.Forms;

namespace Yatzy.Models
{
    public class MyLabel:Label
    {
        /// <summary>
        /// A public field rather than a bindable property, so changing it does not notify the view.
        /// </summary>
        public bool AvailableScore = true;
    }
}
