namespace BelsaTra.GarmeRix {
    /// <summary>
    /// How many lines an item of a WPFListBox takes.
    /// </summary>
    public enum ESizeOfListItem {
        TwoLine
    }
}
