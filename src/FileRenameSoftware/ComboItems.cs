/*
 * Provides display-name and value pairs that bind Windows Forms combo boxes to LanraVik.RenameType
 * options, along with fixed arrays of them for case changes, numbering, inserting, removing,
 * replacing and MP3 tag naming. FillComboBox copies an array into a new list, binds it with Name
 * as the display text and Value as the selected value, and then selects the first entry. The list
 * holds the same ComboItem objects as the static array, so every combo box filled from one array
 * shares those items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace FileRenameSoftware
{
    /// <summary>
    /// Name can be changed and raises a notification when it is, while Value is fixed at
    /// construction.
    /// </summary>
    public class ComboItem : INotifyPropertyChanged
    {
        /// <summary>
        /// This event is raised only from the Name setter, so a bound combo box can refresh the
        /// text it shows.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;

        string name;
        object type;

        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                // With no subscribers the event is null, and invoking it would throw a
                // NullReferenceException.
                if (this.PropertyChanged != null)
                {
                    // The string must match both the property name and the DisplayMember set in
                    // FillComboBox, or bound controls will not pick up the change.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }
        }

        /// <summary>
        /// There is no setter, so the RenameType an item stands for cannot change once the list is
        /// built.
        /// </summary>
        public object Value
        {
            get {

                return this.type;
            }
        }

        /// <summary>
        /// Fields are assigned directly rather than through Name, so constructing an item never
        /// raises PropertyChanged.
        /// </summary>
        public ComboItem(string name, object type)
        {
            this.name = name;
            this.type = type;
        }
    }
    public class ComboItemLists
    {
        public static ComboItem[] CaseList = new ComboItem[] {
            new ComboItem("No change", LanraVik.RenameType.None),
            new ComboItem("lower case", LanraVik.RenameType.Lower),
            new ComboItem("UPPER CASE", LanraVik.RenameType.Upper),
            new ComboItem("Word Case", LanraVik.RenameType.Word),
            new ComboItem("Sentence case", LanraVik.RenameType.Sentence),
            new ComboItem("tOGGLE cASE", LanraVik.RenameType.Toggle),
            new ComboItem("RaNDom CAse", LanraVik.RenameType.Random),
        };

        public static ComboItem[] AddNumberList = new ComboItem[] {
            new ComboItem("No change", LanraVik.RenameType.None),
            new ComboItem("Beginning", LanraVik.RenameType.Start),
            new ComboItem("End", LanraVik.RenameType.End),
            new ComboItem("Number only", LanraVik.RenameType.NoOldName),
        };

        public static ComboItem[] ExtendNumberList = new ComboItem[] {
            new ComboItem("No Change", LanraVik.RenameType.All),
            new ComboItem("All numbers", LanraVik.RenameType.All),
            new ComboItem("1st number", LanraVik.RenameType.First),
            new ComboItem("2nd number", LanraVik.RenameType.Second),
            new ComboItem("3rd number", LanraVik.RenameType.Third),
            new ComboItem("Last number", LanraVik.RenameType.Last),
        };

        /// <summary>
        /// InsertList, RemoveList and ReplaceList have no None entry, so the default index 0 chosen
        /// by FillComboBox is an active choice such as "At start", "From start" or "All".
        /// </summary>
        public static ComboItem[] InsertList = new ComboItem[] {
            new ComboItem("At start",  LanraVik.RenameType.Start),
            new ComboItem("At end", LanraVik.RenameType.End),
            new ComboItem("At column", LanraVik.RenameType.Column),
        };

        public static ComboItem[] Mp3TagList = new ComboItem[] {
            new ComboItem("None",  LanraVik.RenameType.None),
            new ComboItem("Title", LanraVik.RenameType.Title),
            new ComboItem("Artist", LanraVik.RenameType.Artist),
            new ComboItem("Album", LanraVik.RenameType.Album),
            new ComboItem("Track", LanraVik.RenameType.Track),
            new ComboItem("Year",  LanraVik.RenameType.Year),
            new ComboItem("Genre", LanraVik.RenameType.Genre),
            new ComboItem("Comment", LanraVik.RenameType.Comment),
            new ComboItem("File Name", LanraVik.RenameType.OldName),
        };

        public static ComboItem[] Mp3CommonList = new ComboItem[] {
            new ComboItem("No Change", LanraVik.RenameType.None),
            new ComboItem("Track Title", LanraVik.RenameType.TrTi),
            new ComboItem("Artist - Title", LanraVik.RenameType.ArTi),
            new ComboItem("Artist - Album - Title", LanraVik.RenameType.ArAlTi),
            new ComboItem("Title", LanraVik.RenameType.Title),
            new ComboItem("Track - Album - Title - Year", LanraVik.RenameType.TrAlTiYe),
            new ComboItem("Track - Artist - Album - Title", LanraVik.RenameType.TrArAlTi),
            new ComboItem("Track - Artist - Title", LanraVik.RenameType.TrArTi),
            new ComboItem("Track - Title (Year)", LanraVik.RenameType.TrTiYe),
        };

        public static ComboItem[] RemoveList = new ComboItem[] {
            new ComboItem("From start", LanraVik.RenameType.Start),
            new ComboItem("From end", LanraVik.RenameType.End),
            new ComboItem("After column", LanraVik.RenameType.Column),
        };

        public static ComboItem[] ReplaceList = new ComboItem[] {
            new ComboItem("All", LanraVik.RenameType.All),
            new ComboItem("1st", LanraVik.RenameType.First),
            new ComboItem("2nd", LanraVik.RenameType.Second),
            new ComboItem("3rd", LanraVik.RenameType.Third),
            new ComboItem("Last", LanraVik.RenameType.Last),
        };

        /// <summary>
        /// DisplayMember and ValueMember are set before DataSource so the binding uses them as soon
        /// as items load. Setting SelectedIndex to 0 requires a non-empty list, so an empty array
        /// would throw ArgumentOutOfRangeException.
        /// </summary>
        public static void FillComboBox(ComboBox comboBox, ComboItem[] list)
        {
            comboBox.DisplayMember = "Name";
            comboBox.ValueMember = "Value";
            comboBox.DataSource = new List<ComboItem>(list);
            comboBox.SelectedIndex = 0;
        }
    }
}
