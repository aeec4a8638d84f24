/*
 * Describes one choice of how many games to play, with its display text and a premium flag; only
 * TextOpacity notifies bound views, through SetProperty.
 */
using MvvmHelpers;

namespace Yatzy.Models
{
    public class NumberOfGames: ObservableObject
    {
        private double textopacity;

        public int _id { get; set; }

        public string NumberGamesString { get; set; }

        public bool PremiumFeature { get; set; }
        
        public double TextOpacity
        {
            get { return textopacity; }
            set { SetProperty(ref textopacity, value); }
        }

        public NumberOfGames()
        {

        }

        /// <summary>
        /// The constructor sets TextOpacity through its setter, so the notification is raised
        /// during construction.
        /// </summary>
        public NumberOfGames(int ID, string numgames, double textOpacity, bool premiumfeatur)
        {
            _id = ID;
            NumberGamesString = numgames;
            TextOpacity = textOpacity;
            PremiumFeature = premiumfeatur;
        }
    }
}
