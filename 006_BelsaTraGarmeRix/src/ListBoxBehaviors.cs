/*
 * Attached behaviour that scrolls a list box after its item source is replaced, either to the top
 * or to the selected item, plus a helper that moves keyboard focus to the selected item. Setting
 * Autoscroll away from None subscribes to ItemsSource changes through a property descriptor and to
 * Loaded and Unloaded. Each ItemsSource change then adds a one-shot StatusChanged handler on the
 * item container generator, tracked in a shared set so only one is pending per list box. When
 * containers are generated, the handler removes itself, reads the current Autoscroll value and
 * queues the scroll on the dispatcher at Background priority.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public static class ListBoxBehaviors
    {
        public enum Autoscroll
        {
            None,
            ToTop,
            ToSelectedItem,
        }

        public static readonly DependencyProperty AutoscrollProperty =
            DependencyProperty.RegisterAttached("AutoScroll",
                                                typeof(Autoscroll),
                                                typeof(ListBoxBehaviors),
                                                new UIPropertyMetadata(Autoscroll.None, OnAutoscrollPropertyChanged));

        /// <summary>
        /// Per-name counters written through addHandlerCount, which traces the whole map on each
        /// change.
        /// </summary>
        private static Dictionary<string, int> mapListBox2HandlerCount = new Dictionary<string, int>();

        /// <summary>
        /// Holds each list box that has a StatusChanged handler waiting for container generation;
        /// entries are added and removed together with that handler and keep the list box
        /// referenced until then.
        /// </summary>
        private static HashSet<ListBox> allListboxesThatCurentlyHaveEventHandlers = new HashSet<ListBox>();

        public static Autoscroll GetAutoscroll(DependencyObject dependencyObject)
        {
            return (Autoscroll)dependencyObject.GetValue(AutoscrollProperty);
        }

        public static void SetAutoscroll(DependencyObject dependencyObject, Autoscroll value)
        {
            dependencyObject.SetValue(AutoscrollProperty, value);
        }

        /// <summary>
        /// Subscriptions are added only on a change from None and removed only on a change to None,
        /// so switching between ToTop and ToSelectedItem keeps the existing ones and the mode is
        /// read again at generation time. Example: None to ToTop subscribes, ToTop to
        /// ToSelectedItem changes nothing, ToSelectedItem to None unsubscribes. Targets that are
        /// not a ListBox are ignored.
        /// </summary>
        private static void OnAutoscrollPropertyChanged(DependencyObject dependencyObject,
                                                        DependencyPropertyChangedEventArgs e)
        {
            if (dependencyObject is ListBox listBox)
            {
                var propdesc = ItemsSourceDescriptor;
                if (propdesc != null)
                {
                    if ((Autoscroll)e.OldValue == Autoscroll.None)
                    {
                        propdesc.AddValueChanged(listBox, ItemsSourceChanged);
                        listBox.Loaded += ListBoxLoaded;
                        listBox.Unloaded += ListBoxUnloaded;
                    }
                    else if ((Autoscroll)e.NewValue == Autoscroll.None)
                    {
                        propdesc.RemoveValueChanged(listBox, ItemsSourceChanged);
                        listBox.Loaded -= ListBoxLoaded;
                        listBox.Unloaded -= ListBoxUnloaded;
                    }
                }
            }
        }

        /// <summary>
        /// The descriptor holds the list boxes it watches strongly, so an unloaded list box, as in
        /// a closed window, is let go; loaded again, it is watched again (removing first keeps one
        /// handler).
        /// </summary>
        private static void ListBoxLoaded(object sender, RoutedEventArgs e)
        {
            ItemsSourceDescriptor.RemoveValueChanged(sender, ItemsSourceChanged);
            ItemsSourceDescriptor.AddValueChanged(sender, ItemsSourceChanged);
        }

        /// <summary>
        /// Dropping the descriptor subscription here lets the list box be released; the Loaded and
        /// Unloaded handlers themselves stay until Autoscroll returns to None.
        /// </summary>
        private static void ListBoxUnloaded(object sender, RoutedEventArgs e)
        {
            ItemsSourceDescriptor.RemoveValueChanged(sender, ItemsSourceChanged);
        }

        /// <summary>
        /// Descriptor for ItemsSource as seen on ListBox, used to receive ItemsSource changes for
        /// individual list box instances.
        /// </summary>
        private static DependencyPropertyDescriptor ItemsSourceDescriptor
        {
            get { return DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ListBox)); }
        }

        /// <summary>
        /// Adds value to the counter under name, starting it at zero, ignores a null name, and
        /// writes all counters to the trace output, e.g. "a:1, b:2".
        /// </summary>
        private static void addHandlerCount(string name, int value)
        {
            if (name == null)
                return;

            if (!mapListBox2HandlerCount.ContainsKey(name))
                mapListBox2HandlerCount[name] = 0;
            mapListBox2HandlerCount[name] += value;
            string s = string.Join(", ",
                mapListBox2HandlerCount.Select(kv => kv.Key + ":" + kv.Value.ToString()).ToArray());
            System.Diagnostics.Trace.WriteLine("ListBoxBehaviors.addHandlerCount(" +
                                               name + ", " +
                                               value + ") => " + s);
        }

        /// <summary>
        /// attaches item generator status changed event to a generator
        /// </summary>
        private static void addEventHandler(ListBox listBox,
                                            EventHandler eventHandler)
        {
            listBox.ItemContainerGenerator.StatusChanged += eventHandler;
            allListboxesThatCurentlyHaveEventHandlers.Add(listBox);
        }

        /// <summary>
        /// removes item generator status changed event from a generator
        /// </summary>
        private static void removeEventHandler(ListBox listBox,
                                               EventHandler eventHandler)
        {
            listBox.ItemContainerGenerator.StatusChanged -= eventHandler;
            allListboxesThatCurentlyHaveEventHandlers.Remove(listBox);
        }

        /// <summary>
        /// True when the list box is not in the pending set, so a new generator handler may be
        /// attached.
        /// </summary>
        private static bool thereIsNoEventHandlerFor(ListBox listBox)
        {
            return !allListboxesThatCurentlyHaveEventHandlers.Contains(listBox);
        }

        private static void ItemsSourceChanged(object sender, EventArgs e)
        {
            // Runs on every ItemsSource change; if a handler from an earlier change is still
            // waiting for generation, nothing is added, so several quick source changes lead to a
            // single scroll.
            if (sender is ListBox listBox &&
                // check whether there already was a handler attached to that item-generator
                thereIsNoEventHandlerFor(listBox))
            {
                // Declared before it is assigned so the delegate can refer to itself and
                // unsubscribe once it has run.
                EventHandler eventHandler = null;
                eventHandler = new EventHandler(delegate (object d, EventArgs i)
                {
                    // StatusChanged also fires for intermediate states such as
                    // GeneratingContainers; only the finished state triggers the removal and the
                    // scroll.
                    if (listBox.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                    {
                        removeEventHandler(listBox, eventHandler);

                        // Read now rather than captured at subscription, so a later switch between
                        // ToTop and ToSelectedItem takes effect.
                        var autoscroll = GetAutoscroll(listBox);

                        // With no selected item, ToSelectedItem does nothing.
                        if (autoscroll == Autoscroll.ToSelectedItem &&
                            listBox.SelectedItem != null)
                        {
                            // scroll the new item into view (doesn't work with all views)
                            UIDispatcher.Dispatcher
                                        .BeginInvoke(DispatcherPriority.Background,
                                                     (Action)(() =>
                                                         {
                                                             listBox.ScrollIntoView(listBox.SelectedItem);
                                                         }));
                        }
                        else if (autoscroll == Autoscroll.ToTop)
                        {
                            // ToTop scrolls the ScrollViewer found among the list box's visual
                            // children.
                            UIDispatcher.Dispatcher
                                        .BeginInvoke(DispatcherPriority.Background,
                                                     (Action)(() =>
                                                         {
                                                             // scroll the new item into view (works with every view)
                                                             var scroll = listBox.FindVisualChild<ScrollViewer>();
                                                             scroll.ScrollToTop();
                                                         }));
                        }
                    }
                });

                addEventHandler(listBox, eventHandler);
            }
        }

        /// <summary>
        /// Gives keyboard focus within the list box's focus scope to the selected item's container,
        /// falling back to the list box itself. If containers are not generated yet, a
        /// self-removing StatusChanged handler calls this method again once they are; otherwise the
        /// work is queued at Background priority. A null list box is ignored.
        /// </summary>
        public static void FocusSelectedItem(ListBox listBox)
        {
            if (listBox != null)
            {
                // fix issue with hang condition on accessing boxItem.IsFocused
                if (listBox.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                {
                    EventHandler eventHandler = null;
                    eventHandler = delegate (object d, EventArgs e)
                    {
                        if (listBox.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                        {
                            listBox.ItemContainerGenerator.StatusChanged -= eventHandler;
                            FocusSelectedItem(listBox);
                        }
                    };
                    listBox.ItemContainerGenerator.StatusChanged += eventHandler;
                }
                else
                {
                    Action action = delegate()
                    {
                        // The list box is focused first so the scope keeps focus on it when the
                        // selected item has no container, for example when nothing is selected.
                        DependencyObject focusScope = FocusManager.GetFocusScope(listBox);
                        FocusManager.SetFocusedElement(focusScope, listBox);

                        ListBoxItem boxItem =
                            listBox.ItemContainerGenerator.ContainerFromItem(listBox.SelectedItem) as ListBoxItem;
                        if (boxItem != null)
                        {
                            FocusManager.SetFocusedElement(focusScope, boxItem);
                        }
                    };

                    UIDispatcher.Dispatcher.BeginInvoke(DispatcherPriority.Background, action);
                }
            }
        }
    }
}
