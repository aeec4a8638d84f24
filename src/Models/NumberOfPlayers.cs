/*
 * A plain holder for a player-count choice, with an id and its text, that raises no change
 * notification.
 */
namespace Yatzy.Models
{
    public class NumberOfPlayers
    {

        public int _id { get; set; }

        public string NumberPlayersString { get; set; }

        public NumberOfPlayers()
        {

        }

        public NumberOfPlayers(int ID, string numplayers)
        {
            _id = ID;
            NumberPlayersString = numplayers;
        }
    }
}
