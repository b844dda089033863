/*
 * Adds an attached IsEnabled property that links a Selector to its ItemsSource when that source
 * implements IMultiSelectCollectionView. The link is kept in step from both sides. Turning the
 * property on or off adds or removes the selector on its current source, and replacing ItemsSource
 * while enabled moves the selector from the old source to the new one. The property and the source
 * can therefore be set in either order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BelsaTra.Utils.GUI
{
    public static class MultiSelect
    {
        /// <summary>
        /// The default value is false, since the metadata supplies only a callback.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(MultiSelect),
                new UIPropertyMetadata(IsEnabledChanged));

        static MultiSelect()
        {
            // Runs once, when MultiSelect is first used. From then on, ItemsSource changes on
            // every Selector reach ItemsSourceChanged, not only those with IsEnabled set, which is
            // why the handler checks the property.
            ItemsControl.ItemsSourceProperty.OverrideMetadata(typeof(Selector),
                new FrameworkPropertyMetadata(ItemsSourceChanged));
        }

        public static bool GetIsEnabled(Selector target)
        {
            return (bool)target.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(Selector target, bool value)
        {
            target.SetValue(IsEnabledProperty, value);
        }

        private static void IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Selector selector = sender as Selector;
            IMultiSelectCollectionView multiSelectView = selector.ItemsSource as IMultiSelectCollectionView;

            if (selector != null && multiSelectView != null)
            {
                if ((bool)e.NewValue)
                    multiSelectView.AddControl(selector);
                else
                    multiSelectView.RemoveControl(selector);
            }
        }

        private static void ItemsSourceChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Selector selector = sender as Selector;

            if (MultiSelect.GetIsEnabled(selector))
            {
                IMultiSelectCollectionView oldMultiSelectView = e.OldValue as IMultiSelectCollectionView;
                IMultiSelectCollectionView newMultiSelectView = e.NewValue as IMultiSelectCollectionView;

                if (oldMultiSelectView != null)
                    oldMultiSelectView.RemoveControl(selector);

                if (newMultiSelectView != null)
                    newMultiSelectView.AddControl(selector);
            }
        }
    }
}
