/*
 * Carries the data of an EditItemMode event: the action to take, the item clicked, the name of the
 * clicked text block and the click position within the item.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix
{
    public class ListBoxEditItemModeEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// NoAction is the default and also marks an idle RaiseEvent in ListBoxEditItemFeature,
        /// which raises only the other three actions.
        /// </summary>
        public enum EditEventAction
        {
            NoAction, EnterEdit, SaveAndExit, CancelEdit
        }

        private string itemName;

        private ListBoxItem clickItem;

        private Point clickPosition;

        private EditEventAction eventAction;

        /// <summary>
        /// Source is the list box when raised by ListBoxEditItemFeature; the other values are set
        /// through the properties afterwards.
        /// </summary>
        public ListBoxEditItemModeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public string ItemName
        {
            get { return itemName; }
            set { itemName = value; }
        }

        public ListBoxItem ClickItem
        {
            get { return clickItem; }
            set { clickItem = value; }
        }

        public Point ClickPosition
        {
            get { return clickPosition; }
            set { clickPosition = value; }
        }

        public EditEventAction EventAction
        {
            get { return eventAction; }
            set { eventAction = value; }
        }
    }
}
