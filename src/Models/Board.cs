/*
 * Describes one board option with an id, two names, an image and a premium flag. Only TextOpacity
 * raises PropertyChanged, through ObservableObject's SetProperty, so it is the one property a
 * bound view sees change after construction.
 */
using MvvmHelpers;

namespace Yatzy.Models
{
    public class Board:ObservableObject
    {


        private double textopacity;

        public int _id { get; set; }

        public string BoardName { get; set; }

        public string DisplayName { get; set; }

        public string BoardImage { get; set; }

        public double TextOpacity
        {
            get { return textopacity; }
            set { SetProperty(ref textopacity, value); }
        }

        public bool PremiumFeature { get; set; }

        public Board()
        {

        }

        /// <summary>
        /// This constructor assigns TextOpacity through its setter, so construction already raises
        /// PropertyChanged for it.
        /// </summary>
        public Board(int ID, string name, string dname, string image, double textOpacity, bool premiumfeature)
        {
            _id = ID;
            BoardName = name;
            DisplayName = dname;
            BoardImage = image;
            TextOpacity = textOpacity;
            PremiumFeature = premiumfeature;
        }
    }
}
