/*
 * Holds one score box's value, its text, and its enabled and saved flags; its colour is derived,
 * not stored.
 */
using Xamarin.Forms;

namespace Yatzy.Models
{
    public class Score
    {
        public int NumberTotalValue { get; set; }

        public string NumberTotalString { get; set; }

        public bool NumberEnabled { get; set; }

        public bool NumberSaved { get; set; }

        private Color numberColor = Color.Red;

        /// <summary>
        /// Red while NumberSaved is false and black once it is true; the empty setter discards
        /// assigned values, and no PropertyChanged is raised when NumberSaved changes.
        /// </summary>
        public Color NumberColor
        {
            get
            {
                if (NumberSaved == false)
                {
                    numberColor = Color.Red;
                }
                else
                {
                    numberColor = Color.Black;
                }
                return numberColor;
            }
            set { }
        }
    }
}
