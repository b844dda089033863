/*
 * The visible range of a list box, read from and set on the VirtualizingBasePanel that hosts its
 * items. A list box hosted by another panel counts all its items as visible.
 */
using System.Windows.Controls;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public static class ListBoxExtensions
    {
        public static int GetFirstVisibleIndex(this ListBox listBox)
        {
            VirtualizingBasePanel panel = listBox.FindVisualChild<VirtualizingBasePanel>();
            return panel != null ? panel.GetFirstVisibleIndex() : 0;
        }

        public static int GetLastVisibleIndex(this ListBox listBox)
        {
            VirtualizingBasePanel panel = listBox.FindVisualChild<VirtualizingBasePanel>();
            return panel != null ? panel.GetLastVisibleIndex() : listBox.Items.Count - 1;
        }

        public static void SetFirstVisibleIndex(this ListBox listBox, int index)
        {
            VirtualizingBasePanel panel = listBox.FindVisualChild<VirtualizingBasePanel>();
            if (panel != null)
                panel.SetFirstVisibleIndex(index);
            else if (index >= 0 && index < listBox.Items.Count)
                listBox.ScrollIntoView(listBox.Items[index]);
        }
    }
}
