/*
 * Holds six observable collections of ScoreSheetColumn, three for each player, plus two flags. Its
 * properties are auto-properties that raise no PropertyChanged, so views see changes inside a
 * collection but not a replaced collection.
 */
using MvvmHelpers;
using System;
using System.Collections.ObjectModel;

namespace Yatzy.Models
{
    public class ScoreSheet:ObservableObject
    {
        public Boolean PlayerName { get; set; }

        public Boolean IsVisible { get; set; }
 
        public ObservableCollection<ScoreSheetColumn> Player1Col1 { get; set; }

        public ObservableCollection<ScoreSheetColumn> Player1Col2 { get; set; }

        public ObservableCollection<ScoreSheetColumn> Player1Col3 { get; set; }

        public ObservableCollection<ScoreSheetColumn> Player2Col1 { get; set; }

        public ObservableCollection<ScoreSheetColumn> Player2Col2 { get; set; }

        public ObservableCollection<ScoreSheetColumn> Player2Col3 { get; set; }
    }
}
