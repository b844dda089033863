/*
 * Declares the members that concrete virtualizing panels must supply so callers can read and
 * restore the first visible item and the vertical scroll offset.
 */
using System.Windows.Controls;

namespace BelsaTra.GarmeRix {
    public abstract class VirtualizingBasePanel : VirtualizingPanel {
        public abstract int GetFirstVisibleIndex();

        public abstract void SetFirstVisibleIndex(int index);

        public abstract int GetLastVisibleIndex();

        public abstract double VerticalOffset { get; }

        public abstract void SetVerticalOffset(double offset);
    }
}
