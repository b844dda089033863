/*
 * Gives a TreeView a bindable SelectedItem attached property, since the built-in SelectedItem is
 * read-only. The first value set on a tree view creates one behavior for it, kept in a static map
 * that holds the tree view weakly.
 * The behavior listens to SelectedItemChanged and writes the new item back into the property. When
 * the property changes from outside, the behavior selects or deselects the matching container.
 * Both directions pass through the same property, so the behavior unhooks its handler while it
 * changes the selection.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix {
    public static class TreeViewHelper {
        private class TreeViewSelectedItemBehavior {
            readonly TreeView _treeView;

            public TreeViewSelectedItemBehavior(TreeView treeView) {
                _treeView = treeView;
                _treeView.SelectedItemChanged +=
                    new RoutedPropertyChangedEventHandler<object>(OnSelectedItemChanged);
            }

            /// <summary>
            /// Unhooked first so that setting IsSelected does not raise SelectedItemChanged back
            /// into the property during the update; the handler is re-hooked at the end.
            /// </summary>
            internal void SetTreeViewSelectedItem(object obj) {

                _treeView.SelectedItemChanged -=
                    new RoutedPropertyChangedEventHandler<object>(OnSelectedItemChanged);

                if (obj != null) {
                    // Only the tree view's own generator is asked. If it has no container for the
                    // item, the selection stays as it is.
                    var item = (TreeViewItem)_treeView.ItemContainerGenerator.ContainerFromItem(obj);
                    if (item != null)
                        item.IsSelected = true;
                } else {
                    if (_treeView.SelectedItem != null) {
                        var item = (TreeViewItem)_treeView.ItemContainerGenerator.ContainerFromItem(_treeView.SelectedItem);
                        if (item != null)
                            item.IsSelected = false;
                    }
                }

                _treeView.SelectedItemChanged +=
                    new RoutedPropertyChangedEventHandler<object>(OnSelectedItemChanged);
            }

            private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
                SetSelectedItem(_treeView, e.NewValue);
            }
        }

        public static void SetSelectedItem(TreeView treeView, object obj) {
            treeView.SetValue(SelectedItemProperty, obj);
        }

        public static object GetSelectedItem(TreeView treeView) {
            return treeView.GetValue(SelectedItemProperty);
        }

        // Weak keys: a behavior does not keep its closed tree view alive.
        static ConditionalWeakTable<DependencyObject, TreeViewSelectedItemBehavior> behaviors =
                new ConditionalWeakTable<DependencyObject, TreeViewSelectedItemBehavior>();

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached(
            "SelectedItem", typeof(object), typeof(TreeViewHelper), new UIPropertyMetadata(null, SelectedItemPropertyChanged));

        /// <summary>
        /// Repeated calls for the same tree view keep the first behavior, so the selection handler
        /// is subscribed only once.
        /// </summary>
        public static void attachTreeView(TreeView treeView) {
            TreeViewSelectedItemBehavior behavior;
            if (!behaviors.TryGetValue(treeView, out behavior)) {
                behaviors.Add(treeView, new TreeViewSelectedItemBehavior(treeView));
            }
        }

        /// <summary>
        /// Runs on every value change, including those written back by the behavior. For the first
        /// value set on a tree view, it also creates that tree view's behavior.
        /// </summary>
        private static void SelectedItemPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var treeView = obj as TreeView;
            if (treeView == null)
                return;
            attachTreeView(obj as TreeView);
            TreeViewSelectedItemBehavior view;
            behaviors.TryGetValue(obj, out view);
            view.SetTreeViewSelectedItem(e.NewValue);
        }
    }
}
