using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Implemented by the list that uses a ListBoxEditItemFeature: hands it the list and the item
    /// and element being edited.
    /// </summary>
    public interface ListBoxEditItemFeatureListener
    {
        ListBox getListBox();

        ListBoxItem getCurrentlyEditedItem();

        UIElement getCurrentlyEditedElement();
    }
}
