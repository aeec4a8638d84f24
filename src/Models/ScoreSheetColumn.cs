/*
 * Holds the bindable state of one score sheet column. For each of thirteen scoring boxes, Ones
 * through Chance, it keeps a numeric total, a display string, three flags (available, enabled,
 * selected), a color and a back color. After those come summary strings for subtotal, bonus,
 * section scores and game total. Every property except ColumnName stores through MvvmHelpers'
 * SetProperty, which raises PropertyChanged under the property's own name only when the value
 * really changes. Nothing here computes a value: totals, strings and flags are all written from
 * outside, and no code keeps paired values, such as a total and its string, in agreement.
 */
using Xamarin.Forms;
using MvvmHelpers;

namespace Yatzy.Models
{
    /// <summary>
    /// Derives from ObservableObject so that bound views see each change; a new instance starts as
    /// a blank column with every box available and enabled.
    /// </summary>
    public class ScoreSheetColumn : ObservableObject
    {
        /// <summary>
        /// Starts true; this column-wide flag is separate from the per-box Enabled flags, and
        /// changing it leaves them as they are.
        /// </summary>
        private bool columnEnabled = true;
        /// <summary>
        /// A plain auto-property without SetProperty, so assigning it after a view has bound raises
        /// no PropertyChanged and the view keeps showing the old name.
        /// </summary>
        public string ColumnName { set; get; }

        /// <summary>
        /// Assigning the value already held does nothing: SetProperty compares old and new with the
        /// default equality comparer and skips both the write and the event when they match.
        /// </summary>
        public bool ColumnEnabled
        {
            get { return columnEnabled; }
            set { SetProperty(ref columnEnabled, value); }
        }


		/// <summary>
		/// The Ones box's seven backing fields; every later box repeats this set with the same
		/// defaults, so a new instance has total 0, empty text, available and enabled true,
		/// selected false, color Red and back color Transparent.
		/// </summary>
		private int onestotalvalue = 0;
        private string onestotalstring = "";
        private bool onesavailable = true;
        private bool onesenabled = true;
        private bool onesselected = false;
        private Color onescolor = Color.Red;
        private Color onesbackcolor = Color.Transparent;

        /// <summary>
        /// The numeric score for the box; writing it does not touch OnesTotalString, so setting 3
        /// here leaves the shown text as it was until the caller also sets "3".
        /// </summary>
        public int OnesTotalValue
        {
            get { return onestotalvalue; }
            set { SetProperty(ref onestotalvalue, value); }
        }

        /// <summary>
        /// Kept apart from the number: with defaults of 0 and an empty string, the string is what
        /// can tell a box never filled from one holding a score of 0.
        /// </summary>
        public string OnesTotalString
        {
            get { return onestotalstring; }
            set { SetProperty(ref onestotalstring, value); }
        }

        /// <summary>
        /// Available, Enabled and Selected are three independent flags; no code in this class links
        /// them, so any combination, such as Selected true with Enabled false, can be stored.
        /// </summary>
        public bool OnesAvailable
        {
            get { return onesavailable; }
            set { SetProperty(ref onesavailable, value); }
        }

        public bool OnesEnabled
        {
            get { return onesenabled; }
            set { SetProperty(ref onesenabled, value); }
        }

        /// <summary>
        /// The only per-box flag that starts false.
        /// </summary>
        public bool OnesSelected
        {
            get { return onesselected; }
            set { SetProperty(ref onesselected, value); }
        }


        /// <summary>
        /// Defaults to Red; like every Color here it changes only by explicit assignment, since no
        /// member derives a color from the score or the flags.
        /// </summary>
        public Color OnesColor
        {
            get { return onescolor; }
            set { SetProperty(ref onescolor, value); }
        }

        /// <summary>
        /// Transparent by default, so whatever lies behind the box shows through until a caller
        /// sets another color.
        /// </summary>
        public Color OnesBackColor
        {
            get { return onesbackcolor; }
            set { SetProperty(ref onesbackcolor, value); }
        }

		/// <summary>
		/// Twos repeats the Ones layout; binding paths must spell these property names exactly,
		/// because SetProperty reports the calling property's name through CallerMemberName, so a
		/// binding that still uses an old name after a rename no longer gets updates.
		/// </summary>
		private int twostotalvalue = 0;
        private string twostotalstring = "";
        private bool twosavailable = true;
        private bool twosenabled = true;
        private bool twosselected = false;
        private Color twoscolor = Color.Red;
        private Color twosbackcolor = Color.Transparent;

        public int TwosTotalValue
        {
            get { return twostotalvalue; }
            set { SetProperty(ref twostotalvalue, value); }
        }

        public string TwosTotalString
        {
            get { return twostotalstring; }
            set { SetProperty(ref twostotalstring, value); }
        }

        public bool TwosAvailable
        {
            get { return twosavailable; }
            set { SetProperty(ref twosavailable, value); }
        }

        public bool TwosEnabled
        {
            get { return twosenabled; }
            set { SetProperty(ref twosenabled, value); }
        }

        public bool TwosSelected
        {
            get { return twosselected; }
            set { SetProperty(ref twosselected, value); }
        }


        public Color TwosColor
        {
            get { return twoscolor; }
            set { SetProperty(ref twoscolor, value); }
        }

        public Color TwosBackColor
        {
            get { return twosbackcolor; }
            set { SetProperty(ref twosbackcolor, value); }
        }

        /// <summary>
        /// Threes has the same seven members; each box has its own fields, so changing a Threes
        /// flag never affects another box, even when both are set in one step.
        /// </summary>
        private int threestotalvalue = 0;
        private string threestotalstring = "";
        private bool threesavailable = true;
        private bool threesenabled = true;
        private bool threesselected = false;
        private Color threescolor = Color.Red;
        private Color threesbackcolor = Color.Transparent;

        public int ThreesTotalValue
        {
            get { return threestotalvalue; }
            set { SetProperty(ref threestotalvalue, value); }
        }

        public string ThreesTotalString
        {
            get { return threestotalstring; }
            set { SetProperty(ref threestotalstring, value); }
        }

        public bool ThreesAvailable
        {
            get { return threesavailable; }
            set { SetProperty(ref threesavailable, value); }
        }

        public bool ThreesEnabled
        {
            get { return threesenabled; }
            set { SetProperty(ref threesenabled, value); }
        }

        public bool ThreesSelected
        {
            get { return threesselected; }
            set { SetProperty(ref threesselected, value); }
        }


        public Color ThreesColor
        {
            get { return threescolor; }
            set { SetProperty(ref threescolor, value); }
        }

        public Color ThreesBackColor
        {
            get { return threesbackcolor; }
            set { SetProperty(ref threesbackcolor, value); }
        }

		/// <summary>
		/// Fours uses the same defaults; the 0 and false initializers match the C# defaults, but
		/// the true flags, the empty strings and the two colors hold only because of these
		/// initializers.
		/// </summary>
		private int fourstotalvalue = 0;
		private string fourstotalstring = "";
        private bool foursavailable = true;
        private bool foursenabled = true;
        private bool foursselected = false;
        private Color fourscolor = Color.Red;
        private Color foursbackcolor = Color.Transparent;

        public int FoursTotalValue
        {
            get { return fourstotalvalue; }
            set { SetProperty(ref fourstotalvalue, value); }
        }

        public string FoursTotalString
        {
            get { return fourstotalstring; }
            set { SetProperty(ref fourstotalstring, value); }
        }

        public bool FoursAvailable
        {
            get { return foursavailable; }
            set { SetProperty(ref foursavailable, value); }
        }

        public bool FoursEnabled
        {
            get { return foursenabled; }
            set { SetProperty(ref foursenabled, value); }
        }

        public bool FoursSelected
        {
            get { return foursselected; }
            set { SetProperty(ref foursselected, value); }
        }


        public Color FoursColor
        {
            get { return fourscolor; }
            set { SetProperty(ref fourscolor, value); }
        }

        public Color FoursBackColor
        {
            get { return foursbackcolor; }
            set { SetProperty(ref foursbackcolor, value); }
        }

		/// <summary>
		/// The Fives total, like every other total, is a plain int with no range check, so a
		/// negative or any other value is stored and announced as given.
		/// </summary>
		private int fivestotalvalue = 0;
        private string fivestotalstring = "";
        private bool fivesavailable = true;
        private bool fivesenabled = true;
        private bool fivesselected = false;
        private Color fivescolor = Color.Red;
        private Color fivesbackcolor = Color.Transparent;

        public int FivesTotalValue
        {
            get { return fivestotalvalue; }
            set { SetProperty(ref fivestotalvalue, value); }
        }

        public string FivesTotalString
        {
            get { return fivestotalstring; }
            set { SetProperty(ref fivestotalstring, value); }
        }

        public bool FivesAvailable
        {
            get { return fivesavailable; }
            set { SetProperty(ref fivesavailable, value); }
        }

        public bool FivesEnabled
        {
            get { return fivesenabled; }
            set { SetProperty(ref fivesenabled, value); }
        }

        public bool FivesSelected
        {
            get { return fivesselected; }
            set { SetProperty(ref fivesselected, value); }
        }


        public Color FivesColor
        {
            get { return fivescolor; }
            set { SetProperty(ref fivescolor, value); }
        }

        public Color FivesBackColor
        {
            get { return fivesbackcolor; }
            set { SetProperty(ref fivesbackcolor, value); }
        }

		/// <summary>
		/// Sixes ends the six number boxes; SubTotal, Bonus, UpperTotal and UpperScore further down
		/// are strings set from outside, and no code here sums them from these totals.
		/// </summary>
		private int sixestotalvalue = 0;
        private string sixestotalstring = "";
        private bool sixesavailable = true;
        private bool sixesenabled = true;
        private bool sixesselected = false;
        private Color sixescolor = Color.Red;
        private Color sixesbackcolor = Color.Transparent;

        public int SixesTotalValue
        {
            get { return sixestotalvalue; }
            set { SetProperty(ref sixestotalvalue, value); }
        }

        public string SixesTotalString
        {
            get { return sixestotalstring; }
            set { SetProperty(ref sixestotalstring, value); }
        }

        public bool SixesAvailable
        {
            get { return sixesavailable; }
            set { SetProperty(ref sixesavailable, value); }
        }

        public bool SixesEnabled
        {
            get { return sixesenabled; }
            set { SetProperty(ref sixesenabled, value); }
        }

        public bool SixesSelected
        {
            get { return sixesselected; }
            set { SetProperty(ref sixesselected, value); }
        }


        public Color SixesColor
        {
            get { return sixescolor; }
            set { SetProperty(ref sixescolor, value); }
        }

        public Color SixesBackColor
        {
            get { return sixesbackcolor; }
            set { SetProperty(ref sixesbackcolor, value); }
        }

		/// <summary>
		/// ThreeKind begins the seven combination boxes and follows the same pattern, with
		/// ThreeKind as the name prefix every binding must use.
		/// </summary>
		private int threekindtotalvalue = 0;
        private string threekindtotalstring = "";
        private bool threekindavailable = true;
        private bool threekindenabled = true;
        private bool threekindselected = false;
        private Color threekindcolor = Color.Red;
        private Color threekindbackcolor = Color.Transparent;

        public int ThreeKindTotalValue
        {
            get { return threekindtotalvalue; }
            set { SetProperty(ref threekindtotalvalue, value); }
        }

        public string ThreeKindTotalString
        {
            get { return threekindtotalstring; }
            set { SetProperty(ref threekindtotalstring, value); }
        }

        public bool ThreeKindAvailable
        {
            get { return threekindavailable; }
            set { SetProperty(ref threekindavailable, value); }
        }

        public bool ThreeKindEnabled
        {
            get { return threekindenabled; }
            set { SetProperty(ref threekindenabled, value); }
        }

        public bool ThreeKindSelected
        {
            get { return threekindselected; }
            set { SetProperty(ref threekindselected, value); }
        }


        public Color ThreeKindColor
        {
            get { return threekindcolor; }
            set { SetProperty(ref threekindcolor, value); }
        }

        public Color ThreeKindBackColor
        {
            get { return threekindbackcolor; }
            set { SetProperty(ref threekindbackcolor, value); }
        }

		/// <summary>
		/// As with every box, setting FourKindSelected does not clear Selected on any other box, so
		/// keeping a single box selected is up to the caller.
		/// </summary>
		private int fourkindtotalvalue = 0;
        private string fourkindtotalstring = "";
        private bool fourkindavailable = true;
        private bool fourkindenabled = true;
        private bool fourkindselected = false;
        private Color fourkindcolor = Color.Red;
        private Color fourkindbackcolor = Color.Transparent;

        public int FourKindTotalValue
        {
            get { return fourkindtotalvalue; }
            set { SetProperty(ref fourkindtotalvalue, value); }
        }

        public string FourKindTotalString
        {
            get { return fourkindtotalstring; }
            set { SetProperty(ref fourkindtotalstring, value); }
        }

        public bool FourKindAvailable
        {
            get { return fourkindavailable; }
            set { SetProperty(ref fourkindavailable, value); }
        }

        public bool FourKindEnabled
        {
            get { return fourkindenabled; }
            set { SetProperty(ref fourkindenabled, value); }
        }

        public bool FourKindSelected
        {
            get { return fourkindselected; }
            set { SetProperty(ref fourkindselected, value); }
        }


        public Color FourKindColor
        {
            get { return fourkindcolor; }
            set { SetProperty(ref fourkindcolor, value); }
        }

        public Color FourKindBackColor
        {
            get { return fourkindbackcolor; }
            set { SetProperty(ref fourkindbackcolor, value); }
        }

		/// <summary>
		/// No scoring rule is applied to FullHouse or to any other box; the total is whatever a
		/// caller writes.
		/// </summary>
		private int fullhousetotalvalue = 0;
        private string fullhousetotalstring = "";
        private bool fullhouseavailable = true;
        private bool fullhouseenabled = true;
        private bool fullhouseselected = false;
        private Color fullhousecolor = Color.Red;
        private Color fullhousebackcolor = Color.Transparent;

        public int FullHouseTotalValue
        {
            get { return fullhousetotalvalue; }
            set { SetProperty(ref fullhousetotalvalue, value); }
        }

        public string FullHouseTotalString
        {
            get { return fullhousetotalstring; }
            set { SetProperty(ref fullhousetotalstring, value); }
        }

        public bool FullHouseAvailable
        {
            get { return fullhouseavailable; }
            set { SetProperty(ref fullhouseavailable, value); }
        }

        public bool FullHouseEnabled
        {
            get { return fullhouseenabled; }
            set { SetProperty(ref fullhouseenabled, value); }
        }

        public bool FullHouseSelected
        {
            get { return fullhouseselected; }
            set { SetProperty(ref fullhouseselected, value); }
        }


        public Color FullHouseColor
        {
            get { return fullhousecolor; }
            set { SetProperty(ref fullhousecolor, value); }
        }

        public Color FullHouseBackColor
        {
            get { return fullhousebackcolor; }
            set { SetProperty(ref fullhousebackcolor, value); }
        }

		/// <summary>
		/// SetProperty raises PropertyChanged directly on the thread that makes the assignment, for
		/// these members and all the others.
		/// </summary>
		private int smallstraighttotalvalue = 0;
        private string smallstraighttotalstring = "";
        private bool smallstraightavailable = true;
        private bool smallstraightenabled = true;
        private bool smallstraightselected = false;
        private Color smallstraightcolor = Color.Red;
        private Color smallstraightbackcolor = Color.Transparent;

        public int SmallStraightTotalValue
        {
            get { return smallstraighttotalvalue; }
            set { SetProperty(ref smallstraighttotalvalue, value); }
        }

        public string SmallStraightTotalString
        {
            get { return smallstraighttotalstring; }
            set { SetProperty(ref smallstraighttotalstring, value); }
        }

        public bool SmallStraightAvailable
        {
            get { return smallstraightavailable; }
            set { SetProperty(ref smallstraightavailable, value); }
        }

        public bool SmallStraightEnabled
        {
            get { return smallstraightenabled; }
            set { SetProperty(ref smallstraightenabled, value); }
        }

        public bool SmallStraightSelected
        {
            get { return smallstraightselected; }
            set { SetProperty(ref smallstraightselected, value); }
        }


        public Color SmallStraightColor
        {
            get { return smallstraightcolor; }
            set { SetProperty(ref smallstraightcolor, value); }
        }

        public Color SmallStraightBackColor
        {
            get { return smallstraightbackcolor; }
            set { SetProperty(ref smallstraightbackcolor, value); }
        }

		/// <summary>
		/// Color is a Xamarin.Forms struct, so SetProperty compares colors by value, and assigning
		/// a color equal to the current one raises no event.
		/// </summary>
		private int largestraighttotalvalue = 0;
        private string largestraighttotalstring = "";
        private bool largestraightavailable = true;
        private bool largestraightenabled = true;
        private bool largestraightselected = false;
        private Color largestraightcolor = Color.Red;
        private Color largestraightbackcolor = Color.Transparent;

        public int LargeStraightTotalValue
        {
            get { return largestraighttotalvalue; }
            set { SetProperty(ref largestraighttotalvalue, value); }
        }

        public string LargeStraightTotalString
        {
            get { return largestraighttotalstring; }
            set { SetProperty(ref largestraighttotalstring, value); }
        }

        public bool LargeStraightAvailable
        {
            get { return largestraightavailable; }
            set { SetProperty(ref largestraightavailable, value); }
        }

        public bool LargeStraightEnabled
        {
            get { return largestraightenabled; }
            set { SetProperty(ref largestraightenabled, value); }
        }

        public bool LargeStraightSelected
        {
            get { return largestraightselected; }
            set { SetProperty(ref largestraightselected, value); }
        }


        public Color LargeStraightColor
        {
            get { return largestraightcolor; }
            set { SetProperty(ref largestraightcolor, value); }
        }

        public Color LargeStraightBackColor
        {
            get { return largestraightbackcolor; }
            set { SetProperty(ref largestraightbackcolor, value); }
        }

		/// <summary>
		/// YatzyTotalValue is separate from YatzyBonusTotalValue below, and setting one changes
		/// nothing in the other.
		/// </summary>
		private int yatzytotalvalue = 0;
        private string yatzytotalstring = "";
        private bool yatzyavailable = true;
        private bool yatzyenabled = true;
        private bool yatzyselected = false;
        private Color yatzycolor = Color.Red;
        private Color yatzybackcolor = Color.Transparent;

        public int YatzyTotalValue
        {
            get { return yatzytotalvalue; }
            set { SetProperty(ref yatzytotalvalue, value); }
        }

        public string YatzyTotalString
        {
            get { return yatzytotalstring; }
            set { SetProperty(ref yatzytotalstring, value); }
        }

        public bool YatzyAvailable
        {
            get { return yatzyavailable; }
            set { SetProperty(ref yatzyavailable, value); }
        }

        public bool YatzyEnabled
        {
            get { return yatzyenabled; }
            set { SetProperty(ref yatzyenabled, value); }
        }

        public bool YatzySelected
        {
            get { return yatzyselected; }
            set { SetProperty(ref yatzyselected, value); }
        }


        public Color YatzyColor
        {
            get { return yatzycolor; }
            set { SetProperty(ref yatzycolor, value); }
        }

        public Color YatzyBackColor
        {
            get { return yatzybackcolor; }
            set { SetProperty(ref yatzybackcolor, value); }
        }

		/// <summary>
		/// Chance is the last of the thirteen boxes, with the same seven members and defaults as
		/// Ones.
		/// </summary>
		private int chancetotalvalue = 0;
        private string chancetotalstring = "";
        private bool chanceavailable = true;
        private bool chanceenabled = true;
        private bool chanceselected = false;
        private Color chancecolor = Color.Red;
        private Color chancebackcolor = Color.Transparent;

        public int ChanceTotalValue
        {
            get { return chancetotalvalue; }
            set { SetProperty(ref chancetotalvalue, value); }
        }

        public string ChanceTotalString
        {
            get { return chancetotalstring; }
            set { SetProperty(ref chancetotalstring, value); }
        }

        public bool ChanceAvailable
        {
            get { return chanceavailable; }
            set { SetProperty(ref chanceavailable, value); }
        }

        public bool ChanceEnabled
        {
            get { return chanceenabled; }
            set { SetProperty(ref chanceenabled, value); }
        }

        public bool ChanceSelected
        {
            get { return chanceselected; }
            set { SetProperty(ref chanceselected, value); }
        }


        public Color ChanceColor
        {
            get { return chancecolor; }
            set { SetProperty(ref chancecolor, value); }
        }

        public Color ChanceBackColor
        {
            get { return chancebackcolor; }
            set { SetProperty(ref chancebackcolor, value); }
        }

        /// <summary>
        /// Of the summary fields only yatzybonustotalvalue and gametotalint are numbers, both
        /// starting at 0; the other seven are strings that start empty, so the summary rows stay
        /// blank until set.
        /// </summary>
        private int yatzybonustotalvalue = 0;
        private string yatzybonusstring = "";
        private string subtotal = "";
        private string bonus = "";
        private string uppertotal = "";
        private string upperscore = "";
        private string lowerscore = "";
        private string gametotal = "";
        private int gametotalint = 0;

        /// <summary>
        /// Numeric counterpart of YatzyBonusString; that string property is named without the word
        /// Total that the other display strings carry.
        /// </summary>
        public int YatzyBonusTotalValue
        {
            get { return yatzybonustotalvalue; }
            set { SetProperty(ref yatzybonustotalvalue, value); }
        }

        public string YatzyBonusString
        {
            get { return yatzybonusstring; }
            set { SetProperty(ref yatzybonusstring, value); }
        }

        /// <summary>
        /// SubTotal, Bonus, UpperTotal, UpperScore and LowerScore hold display text only and have
        /// no int counterpart; only GameTotal is paired with a number, GameTotalInt.
        /// </summary>
        public string SubTotal
        {
            get { return subtotal; }
            set { SetProperty(ref subtotal, value); }
        }

        public string Bonus
        {
            get { return bonus; }
            set { SetProperty(ref bonus, value); }
        }

        public string UpperTotal
        {
            get { return uppertotal; }
            set { SetProperty(ref uppertotal, value); }
        }

        public string UpperScore
        {
            get { return upperscore; }
            set { SetProperty(ref upperscore, value); }
        }

        public string LowerScore
        {
            get { return lowerscore; }
            set { SetProperty(ref lowerscore, value); }
        }

        /// <summary>
        /// Setting this does not update GameTotalInt; for a total of 250 a caller sets "250" here
        /// and 250 on GameTotalInt.
        /// </summary>
        public string GameTotal
        {
            get { return gametotal; }
            set { SetProperty(ref gametotal, value); }
        }

        /// <summary>
        /// Gives the game total as a number that can be compared without parsing the GameTotal
        /// text.
        /// </summary>
        public int GameTotalInt
        {
            get { return gametotalint; }
            set { SetProperty(ref gametotalint, value); }
        }
    }
}
