using Xamarin.Forms;

namespace Yatzy.Models
{
    public class MyLabel:Label
    {
        /// <summary>
        /// A public field rather than a bindable property, so changing it does not notify the view.
        /// </summary>
        public bool AvailableScore = true;

        /// <summary>
        /// A score box is tapped to choose it: the tap runs the bound view model's
        /// SelectScoreCommand with the box's name (its x:Name, which XAML keeps in StyleId).
        /// </summary>
        public MyLabel()
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectScoreCommand");
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(StyleId), source: this));
            GestureRecognizers.Add(tap);
        }
    }
}
