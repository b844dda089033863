/*
 * Adds two attached behaviors to WPF list boxes, plus two scroll helpers. Setting SelectedItems
 * creates one hidden behavior object per list box. It copies the bound list into the list box
 * selection on load, on data-context change and on collection change, and copies the selection
 * back into the bound list whenever the selection changes; each direction mutes the other's event
 * while it writes. Setting FirstVisibleIndex registers the list box once for scroll events, so
 * scrolling writes the current first visible index back into the two-way property. ScrollToTop and
 * ScrollToBottom act on the first ScrollViewer found inside the list box.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Helper class containing attached properties for ListBoxes. 
    /// </summary>
    public static class ListBoxHelper
    {
        #region Attached Property SelectedItems

        /// <summary>
        /// Private slot that holds the behavior object for a list box, so the handlers it
        /// subscribes stay reachable through the control and are attached at most once.
        /// </summary>
        private static readonly DependencyProperty SelectedItemsBehaviorProperty =
            DependencyProperty.RegisterAttached("SelectedItemsBehavior", typeof (ListBoxSelectedItemsBehavior),
                                                typeof (ListBox), null);

        /// <summary>
        /// Public attached property; its change callback is the only place where a selection
        /// behavior gets created.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems", typeof (IList), typeof (ListBoxHelper),
                                                new PropertyMetadata(null, ItemsPropertyChanged));

        public static void SetSelectedItems(ListBox listBox, IList list)
        {
            listBox.SetValue(SelectedItemsProperty, list);
        }

        public static IList GetSelectedItems(ListBox listBox)
        {
            return listBox.GetValue(SelectedItemsProperty) as IList;
        }

        private static void ItemsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listBox = d as ListBox;

            if (listBox != null)
            {
                var list = e.NewValue as IList;
                attachSelectedItemsBehavior(listBox, list);
            }
        }

        /// <summary>
        /// Creates the behavior only when the list box has none yet; a later list bound to
        /// SelectedItems, as after a data-context change, is handed to the existing behavior.
        /// </summary>
        private static void attachSelectedItemsBehavior(ListBox target, IList list)
        {
            var behavior = target.GetValue(SelectedItemsBehaviorProperty) as ListBoxSelectedItemsBehavior;

            if (behavior == null)
            {
                behavior = new ListBoxSelectedItemsBehavior(target, list);
                target.SetValue(SelectedItemsBehaviorProperty, behavior);
            }
            else if (list != null)
            {
                behavior.Rebind(list);
            }
        }

        /// <summary>
        /// Two-way link between one list box and one list: the list box wins when the user changes
        /// the selection, and the list wins on load, on data-context change and on list edits.
        /// </summary>
        private class ListBoxSelectedItemsBehavior
        {
            private readonly ListBox _listBox;
            private IList _boundList;

            public ListBoxSelectedItemsBehavior(ListBox listBox, IList boundList)
            {
                _boundList = boundList;
                _listBox = listBox;
                _listBox.Loaded += OnLoaded;
                _listBox.DataContextChanged += OnDataContextChanged;
                _listBox.SelectionChanged += OnSelectionChanged;

                // Lists that raise no change notifications are read only on load and on
                // data-context change, so later edits to them do not reach the list box.
                if (boundList is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged) boundList).CollectionChanged += OnCollectionChanged;
                }
            }

            /// <summary>
            /// Follows a new bound list: its notifications replace the old list's, and the
            /// selection is read from it.
            /// </summary>
            public void Rebind(IList boundList)
            {
                if (_boundList is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged) _boundList).CollectionChanged -= OnCollectionChanged;
                }
                _boundList = boundList;
                if (_boundList is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged) _boundList).CollectionChanged += OnCollectionChanged;
                }
                UpdateListBoxSelection();
            }

            private void UpdateListBoxSelection()
            {
                // SelectionChanged is muted while the selection is rewritten; otherwise each
                // change made here would run OnSelectionChanged, which clears and refills the very
                // list being read.
                _listBox.SelectionChanged -= OnSelectionChanged;

                if (_listBox.SelectionMode == SelectionMode.Single)
                {
                    // In single mode only the first entry counts: a bound list of [A, B] selects
                    // A, and an empty list clears the selection.
                    if (_boundList.Count > 0)
                    {
                        _listBox.SelectedItem = _boundList[0];
                    }
                    else
                    {
                        _listBox.SelectedItem = null;
                    }
                }
                else
                {
                    _listBox.SelectedItems.Clear();
                    foreach (var o in _boundList)
                    {
                        // Entries missing from the list box are skipped, so the selection can hold
                        // fewer items than the bound list; the list box's own item instance is the
                        // one added.
                        var index = _listBox.Items.IndexOf(o);
                        if (index >= 0)
                        {
                            _listBox.SelectedItems.Add(_listBox.Items[index]);
                        }
                    }
                }
                _listBox.SelectionChanged += OnSelectionChanged;
            }

            private void OnLoaded(object sender, RoutedEventArgs e)
            {
                UpdateListBoxSelection();
            }

            private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
            {
                UpdateListBoxSelection();
            }

            private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                UpdateListBoxSelection();
            }

            private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                // The list's notifications are detached during the rebuild so that Clear and Add
                // do not call UpdateListBoxSelection back; they are reattached at the end.
                if (_boundList is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged) _boundList).CollectionChanged -= OnCollectionChanged;
                }

                _boundList.Clear();

                if (_listBox.SelectionMode == SelectionMode.Single)
                {
                    if (_listBox.SelectedItem != null)
                        _boundList.Add(_listBox.SelectedItem);
                }
                else
                {
                    foreach (var item in _listBox.SelectedItems)
                        _boundList.Add(item);
                }

                if (_boundList is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged) _boundList).CollectionChanged += OnCollectionChanged;
                }
            }
        }

        #endregion

        #region Attached Property FirstVisibleIndex

        /// <summary>
        /// Binds two-way by default, so the index written from ScrollChanged flows back to the
        /// bound source without TwoWay mode set on the binding.
        /// </summary>
        public static readonly DependencyProperty FirstVisibleIndexProperty =
            DependencyProperty.RegisterAttached("FirstVisibleIndex",
                typeof (int), typeof (ListBoxHelper),
                new FrameworkPropertyMetadata
                    {
                        PropertyChangedCallback = OnFirstVisibleIndexChanged,
                        BindsTwoWayByDefault = true
                    });

        public static int GetFirstVisibleIndex(DependencyObject d)
        {
            return (int) d.GetValue(FirstVisibleIndexProperty);
        }

        public static void SetFirstVisibleIndex(DependencyObject d, int value)
        {
            d.SetValue(FirstVisibleIndexProperty, value);
        }

        private static void OnFirstVisibleIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBox listBox = d as ListBox;
            // Fails fast on any other element, because scrolling and the index lookup need a
            // ListBox.
            if (listBox == null)
                throw new InvalidOperationException(
                    "The FirstVisibleIndex attached property can only be applied to ListBox controls.");

            attachFirstVisibleIndexBehaviour(listBox);

            if (e.OldValue != e.NewValue)
                listBox.SetFirstVisibleIndex((int)e.NewValue);
        }

        /// <summary>
        /// Static registry of list boxes that already have the scroll handler; the lookup keeps the
        /// handler from being added twice to the same list box. It holds them weakly, so a closed
        /// window's list boxes can still be collected.
        /// </summary>
        private static ConditionalWeakTable<ListBox, object> _listBoxes = new ConditionalWeakTable<ListBox, object>();
        public static void attachFirstVisibleIndexBehaviour(ListBox listBox)
        {
            object registered;
            if (!_listBoxes.TryGetValue(listBox, out registered))
            {
                _listBoxes.Add(listBox, null);
                listBox.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ScrollChanged));
            }
        }

        public static void ScrollToTop(ListBox listBox)
        {
            // Looks up the first ScrollViewer in the list box's visual tree; if none is found, the
            // call does nothing.
            ScrollViewer scrollViewer = GUIUtils.FindVisualDescendantByType<ScrollViewer>(listBox);
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToTop();
            }
        }

        public static void ScrollToBottom(ListBox listBox)
        {
            ScrollViewer scrollViewer = GUIUtils.FindVisualDescendantByType<ScrollViewer>(listBox);
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToEnd();
            }
        }

        private static void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The handler is attached to the list box itself, so sender is that ListBox even
            // though the event rises from its inner ScrollViewer.
            var listBox = (ListBox) sender;
            // Empty lists are skipped, so the stored index keeps its last value when all items are
            // removed.
            if (listBox.Items.Count > 0)
            {
                SetFirstVisibleIndex(listBox, listBox.GetFirstVisibleIndex());
            }
        }

        #endregion
    }
}
