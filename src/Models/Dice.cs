/*
 * Describes a dice style by colour, image, name and premium flag; only TextOpacity notifies bound
 * views when it changes, through SetProperty.
 */
using MvvmHelpers;

namespace Yatzy.Models
{
    public class Dice: ObservableObject
    {
        public Dice()
        {
            
        }

        private double textopacity;

        public string DiceColor { get; set; }

        public string DiceImage { get; set; }

        public string DisplayName { get; set; }

        public double TextOpacity
        {
            get { return textopacity; }
            set { SetProperty(ref textopacity, value); }
        }

        public bool PremiumFeature { get; set; }
    }
}
