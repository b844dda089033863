/*
 * Turns mouse and keyboard input on a list box into a bubbling EditItemMode routed event whose
 * arguments say whether to enter, save and leave, or cancel editing of an item. The listener
 * supplies the list box, the item under edit and the element doing the editing; this class only
 * decides when to raise the event. A slow second click on the single selected, keyboard-focused
 * item starts a 100 ms timer that counts up to the system double-click time and raises EnterEdit
 * unless a double click came meanwhile; F2 enters at once. Escape cancels, while Return, a
 * selection change, a click outside any item or focus leaving the editor save and exit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public class ListBoxEditItemFeature
    {
        /// <summary>
        /// Owner type ListBox with bubble routing, so handlers on the list box or its ancestors
        /// receive it; the EditItemMode event below adds its handlers on the list box.
        /// </summary>
        public static readonly RoutedEvent ListBoxEditItemModeEvent =
            EventManager.RegisterRoutedEvent("EditItemMode",
                                             RoutingStrategy.Bubble,
                                             typeof(ListBoxEditItemModeEventHandler),
                                             typeof(ListBox));

        private ListBoxEditItemFeatureListener editItemFeatureListener;

        /// <summary>
        /// Re-entrancy guard for RaiseEvent; its default NoAction, the enum's first value, means no
        /// event is being raised.
        /// </summary>
        private ListBoxEditItemModeEventArgs.EditEventAction eventInProgress;

        /// <summary>
        /// Captured in the preview mouse-down handler, before the list box's own click handling can
        /// move focus, so a click that merely focuses the list box does not start an edit.
        /// </summary>
        private bool isKeyboardFocused = false;

        /// <summary>
        /// Element whose LostKeyboardFocus is hooked while an edit runs; null when nothing is
        /// hooked.
        /// </summary>
        private UIElement editElement;

        /// <summary>
        /// Set by a double click on the pending item; it stops the timer from entering edit mode.
        /// </summary>
        private bool isDoubleClick;

        /// <summary>
        /// Time counted by the timer, in 100 ms steps, since the pending click.
        /// </summary>
        private int milliseconds;

        /// <summary>
        /// Name of the clicked text block, passed with EnterEdit; reset to null after each timer
        /// cycle.
        /// </summary>
        private string itemName = null;

        private ListBoxItem clickOnItem = null;

        /// <summary>
        /// Click position relative to the item, set only in click-position mode; every other raise
        /// passes whatever value was last stored.
        /// </summary>
        private Point clickOnPosition;

        private DispatcherTimer doubleClickTimer;

        public delegate void ListBoxEditItemModeEventHandler(object sender, ListBoxEditItemModeEventArgs e);

        /// <summary>
        /// In text-block mode the list box's left-button handler never starts the edit timer; only
        /// TextBlockMouseLeftButtonDown, once wired to text blocks, does. Click-position mode finds
        /// the text block and click position from the list box's own mouse event.
        /// </summary>
        public ListBoxEditItemFeature(ListBoxEditItemFeatureListener listener, bool identifyTextBlockMode)
        {
            editItemFeatureListener = listener;

            if (identifyTextBlockMode)
            {
                EnableIdentifyTextBlockMode();
            }
            else
            {
                EnableClickPositionMode();
            }
        }

        /// <summary>
        /// Handlers are added with handledEventsToo set to true so they run even when an inner
        /// control has already handled the event.
        /// </summary>
        private void EnableIdentifyTextBlockMode()
        {
            // Listen for these events on the ListBox, at the PreviewMouse Stage
            editItemFeatureListener.getListBox()
                                   .AddHandler(UIElement.PreviewMouseLeftButtonDownEvent,
                                               new MouseButtonEventHandler(WPFListBox_PreviewMouseLeftButtonDown_TextBlockMode),
                                               true);

            editItemFeatureListener.getListBox().AddHandler(UIElement.PreviewMouseRightButtonDownEvent,
                                                            new MouseButtonEventHandler(WPFListBox_PreviewMouseRightButtonDown_TextBlockMode),
                                                            true);

            editItemFeatureListener.getListBox()
                                   .AddHandler(Control.PreviewMouseDoubleClickEvent,
                                               new MouseButtonEventHandler(WPFListBox_PreviewMouseDoubleClick),
                                               true);

            editItemFeatureListener
                .getListBox()
                .AddHandler(UIElement.PreviewKeyDownEvent,
                            new KeyEventHandler(WPFListBox_PreviewKeyDown),
                            true);

            editItemFeatureListener.getListBox().SelectionChanged += new SelectionChangedEventHandler(WPFListBox_OnSelectionChanged);

            // Started only by a qualifying click; stopped by a right click or when the
            // double-click time is reached.
            doubleClickTimer = new DispatcherTimer();
            doubleClickTimer.Interval = TimeSpan.FromMilliseconds(100);
            doubleClickTimer.Tick += new EventHandler(DoubleClickTimerElapsed);
        }

        /// <summary>
        /// Same wiring as text-block mode except for the left-button handler, which here decides on
        /// the edit itself.
        /// </summary>
        private void EnableClickPositionMode()
        {
            // Listen for these events on the ListBox, at the PreviewMouse Stage
            editItemFeatureListener.getListBox().AddHandler(UIElement.PreviewMouseLeftButtonDownEvent,
                                                            new MouseButtonEventHandler(WPFListBox_PreviewMouseLeftButtonDown_ClickMouseMode),
                                                            true);

            editItemFeatureListener.getListBox().AddHandler(UIElement.PreviewMouseRightButtonDownEvent,
                                                            new MouseButtonEventHandler(WPFListBox_PreviewMouseRightButtonDown_TextBlockMode),
                                                            true);

            editItemFeatureListener.getListBox()
                                   .AddHandler(Control.PreviewMouseDoubleClickEvent,
                                               new MouseButtonEventHandler(WPFListBox_PreviewMouseDoubleClick),
                                               true);

            editItemFeatureListener.getListBox()
                                   .AddHandler(UIElement.PreviewKeyDownEvent,
                                               new KeyEventHandler(WPFListBox_PreviewKeyDown),
                                               true);

            editItemFeatureListener.getListBox().SelectionChanged += new SelectionChangedEventHandler(WPFListBox_OnSelectionChanged);

            doubleClickTimer = new DispatcherTimer();
            doubleClickTimer.Interval = TimeSpan.FromMilliseconds(100);
            doubleClickTimer.Tick += new EventHandler(DoubleClickTimerElapsed);
        }

        /// <summary>
        /// this method detects in which textblock the user clicked and stores this information
        /// </summary>
        public void TextBlockMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            clickOnItem = getListboxItem(e);

            TextBlock textblock = sender as TextBlock;

            // The edit timer starts only when the item was already selected, is the sole selection
            // and keyboard focus was held at the preview stage; isKeyboardFocused comes from the
            // list box's preview handler.
            if (clickOnItem != null && clickOnItem.IsSelected && isKeyboardFocused && editItemFeatureListener.getListBox().SelectedItems.Count == 1)
            {
                itemName = textblock.Name;
                doubleClickTimer.Start();
            }
            else if (clickOnItem == null && editItemFeatureListener.getCurrentlyEditedItem() != null)
            {
                // A click on a text block outside any item while editing cancels the edit here.
                UnhookKeyboardFocus();
                RaiseEvent(null, null, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.CancelEdit);
            }
        }

        /// <summary>
        /// Forwards subscriptions to the list box's routed-event handlers, so subscribers receive
        /// what RaiseEvent sends through the list box.
        /// </summary>
        public event ListBoxEditItemModeEventHandler EditItemMode
        {
            add
            {
                editItemFeatureListener.getListBox()
                                       .AddHandler(ListBoxEditItemModeEvent,
                                                   value);
            }

            remove
            {
                editItemFeatureListener.getListBox()
                                       .RemoveHandler(ListBoxEditItemModeEvent,
                                                      value);
            }
        }

        /// <summary>
        /// Returns the Name of the TextBlock enclosing the clicked element, or null when the click
        /// was not inside a text block.
        /// </summary>
        protected string getTextBlockName(RoutedEventArgs e)
        {
            DependencyObject src = (DependencyObject)e.OriginalSource;

            // Walk up the tree, until we find a visual source (to filter out Runs etc.)
            while (src != null && src is Inline && !(src is Visual))
            {
                // An Inline such as a Run is not a Visual and has no visual parent, so the walk
                // uses the logical parent until it reaches a visual element.
                src = LogicalTreeHelper.GetParent(src);
            }

            TextBlock textblock = src.FindVisualAncestorByType<TextBlock>();

            if (textblock == null)
            {
                return null;
            }

            return textblock.Name;
        }

        /// <summary>
        /// Checks clickOnItem, which the caller has just set to the same item: it must be selected,
        /// the only selection, and not already the item under edit.
        /// </summary>
        protected bool IsEditAllowed(ListBoxItem item)
        {
            return clickOnItem.IsSelected &&
                   editItemFeatureListener.getListBox().SelectedItems.Count == 1 &&
                   clickOnItem != editItemFeatureListener.getCurrentlyEditedItem();
        }

        private void WPFListBox_PreviewMouseLeftButtonDown_TextBlockMode(object sender, MouseButtonEventArgs e)
        {
            clickOnItem = getListboxItem(e);

            // Keyboard focus on either the clicked item or the list box counts.
            isKeyboardFocused = (clickOnItem != null && clickOnItem.IsKeyboardFocused) || editItemFeatureListener.getListBox().IsKeyboardFocused;

            // A click on no item, such as empty space below the items, ends a running edit with
            // SaveAndExit.
            if (clickOnItem == null && editItemFeatureListener.getCurrentlyEditedItem() != null)
            {
                UnhookKeyboardFocus();
                RaiseEvent(null, null, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.SaveAndExit);
            }
        }

        /// <summary>
        /// Any right click aborts a pending slow-click edit and resets the double-click state; both
        /// modes hook this handler.
        /// </summary>
        private void WPFListBox_PreviewMouseRightButtonDown_TextBlockMode(object sender, MouseButtonEventArgs e)
        {
            doubleClickTimer.Stop();
            isDoubleClick = false;
            milliseconds = 0;
        }

        private void WPFListBox_PreviewMouseLeftButtonDown_ClickMouseMode(object sender, MouseButtonEventArgs e)
        {
            clickOnItem = getListboxItem(e);

            isKeyboardFocused = (clickOnItem != null && clickOnItem.IsKeyboardFocused) || editItemFeatureListener.getListBox().IsKeyboardFocused;

            // Clicks on a button inside the item are excluded, so pressing it does not open the
            // editor.
            if (clickOnItem != null && IsEditAllowed(clickOnItem) && isKeyboardFocused && !isFromButton(e))
            {
                itemName = getTextBlockName(e);
                clickOnPosition = e.MouseDevice.GetPosition(clickOnItem);
                doubleClickTimer.Start();
            }
            else if (clickOnItem == null && editItemFeatureListener.getCurrentlyEditedItem() != null)
            {
                UnhookKeyboardFocus();
                RaiseEvent(null, null, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.SaveAndExit);
            }
        }

        private void WPFListBox_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // if it is the same item there was clicked on - a double click was detected
            if (clickOnItem == getListboxItem(e))
            {
                // The timer checks this flag when it reaches the double-click time and then skips
                // EnterEdit.
                isDoubleClick = true;
            }
        }

        /// <summary>
        /// True when the clicked element lies inside any ButtonBase, so buttons, toggle buttons,
        /// check boxes and repeat buttons all count.
        /// </summary>
        protected bool isFromButton(RoutedEventArgs e)
        {
            DependencyObject src = (DependencyObject)e.OriginalSource;

            // Walk up the tree, until we find a visual source (to filter out Runs etc.)
            while (src != null && src is Inline && !(src is Visual))
            {
                src = LogicalTreeHelper.GetParent(src);
            }

            ButtonBase button = src.FindVisualAncestorByType<ButtonBase>();

            return !(button == null);
        }

        /// <summary>
        /// F2 needs exactly one selected item; it enters edit immediately with that item's
        /// container and itemName as it stands, which is null after a finished click cycle, and
        /// marks the key handled so the list box does not process it.
        /// </summary>
        private void WPFListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // if the user presses F2 ...
            if (e.Key == Key.F2)
            {
                if (editItemFeatureListener.getListBox().SelectedItems.Count == 1)
                {
                    var item = editItemFeatureListener.getListBox().SelectedItem;
                    clickOnItem = editItemFeatureListener.getListBox().ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;

                    if (editItemFeatureListener.getCurrentlyEditedItem() != clickOnItem)
                    {
                        RaiseEvent(clickOnItem, itemName, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.EnterEdit);
                        // Hooked after the event so the listener has set up its edit element by
                        // the time getCurrentlyEditedElement is read.
                        HookKeyboardFocus();
                        e.Handled = true;
                    }
                }
            }

            // if the user presses Escape, Cancel the Edit
            else if (e.Key == Key.Escape)
            {
                // if an item is beeing edited, cancel the edit
                if (editItemFeatureListener.getCurrentlyEditedItem() != null)
                {
                    // The focus handler is removed before the event so the editor losing focus as
                    // the edit closes cannot start another SaveAndExit; the same order is kept at
                    // every exit.
                    UnhookKeyboardFocus();
                    RaiseEvent(null, null, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.CancelEdit);
                    e.Handled=true;
                }
            }
            // if the user presses Enter while an item is being edited, save and exit the editmode
            else if(e.Key == Key.Return)
            {
                // if an item is beeing edited, save and exit the editmode
                if (editItemFeatureListener.getCurrentlyEditedItem() != null)
                {
                    UnhookKeyboardFocus();
                    RaiseEvent(null, null, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.SaveAndExit);
                    e.Handled=true;
                }
            }
        }

        /// <summary>
        /// Any selection change, including one caused by clicking another item, ends a running edit
        /// with SaveAndExit.
        /// </summary>
        private void WPFListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // if an item is beeing edited, save and exit the editmode
            if (editItemFeatureListener.getCurrentlyEditedItem() != null)
            {
                UnhookKeyboardFocus();
                RaiseEvent(null, null, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.SaveAndExit);
            }
        }

        /// <summary>
        /// Example: with a system double-click time of 500 ms, the fifth tick stops the timer;
        /// EnterEdit is raised only if no double click was seen and the clicked item is not already
        /// under edit, then all click state is reset for the next click.
        /// </summary>
        private void DoubleClickTimerElapsed(object sender, EventArgs e)
        {
            milliseconds += 100;

            if (milliseconds >= System.Windows.Forms.SystemInformation.DoubleClickTime)
            {
                doubleClickTimer.Stop();

                if (!isDoubleClick && editItemFeatureListener.getCurrentlyEditedItem() != clickOnItem)
                {
                    // property edit
                    RaiseEvent(clickOnItem, itemName, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.EnterEdit);
                    HookKeyboardFocus();
                }

                isDoubleClick = false;
                milliseconds = 0;
                clickOnItem = null;
                itemName = null;
            }
        }

        /// <summary>
        /// Keeps the edit running when focus moves into a WPFTextBox inside the editor, or to a
        /// context menu placed on one, and ignores focus moving to null. Any other move ends the
        /// edit with SaveAndExit, provided the editor sits inside a ListBox and an item is under
        /// edit.
        /// </summary>
        private void editElement_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus != null)
            {
                // "NewFocus" might be the ContextMenu we invoked. If clicking "Copy", the latest copied entry in the table should be visible...
                WPFTextBox w = null;
                if (e.NewFocus is ContextMenu)
                {
                    UIElement el = ((ContextMenu)e.NewFocus).PlacementTarget;
                    if (el is WPFTextBox)
                    {
                        w = (WPFTextBox)el;
                    }
                }
                else if (e.NewFocus is WPFTextBox)
                {
                    w = (WPFTextBox)e.NewFocus;
                }

                if (w != null && GUIUtils.IsVisualChildOf(w, sender as DependencyObject))
                {
                    return;
                }

                ListBox listBox = (sender as DependencyObject).FindVisualAncestorByType<ListBox>();
                if (listBox != null)
                {
                    if (editItemFeatureListener.getCurrentlyEditedItem() != null)
                    {
                        UnhookKeyboardFocus();
                        RaiseEvent(null, null, clickOnPosition, ListBoxEditItemModeEventArgs.EditEventAction.SaveAndExit);
                    }
                }
            }
        }

        /// <summary>
        /// Raises one EditItemMode event from the list box with the given item, name, position and
        /// action. While handlers run, eventInProgress holds the action, so a nested call triggered
        /// by those handlers, such as a selection change during saving, is dropped instead of
        /// raised inside the first.
        /// </summary>
        private void RaiseEvent(ListBoxItem item, string name, Point position,
                                ListBoxEditItemModeEventArgs.EditEventAction editEvent)
        {
            if (eventInProgress == ListBoxEditItemModeEventArgs.EditEventAction.NoAction)
            {
                eventInProgress = editEvent;

                ListBoxEditItemModeEventArgs eventArg =
                    new ListBoxEditItemModeEventArgs(ListBoxEditItemModeEvent, editItemFeatureListener.getListBox());
                eventArg.ClickItem = item;
                eventArg.ItemName = name;
                eventArg.ClickPosition = position;
                eventArg.EventAction = editEvent;

                editItemFeatureListener.getListBox().RaiseEvent(eventArg);

                eventInProgress = ListBoxEditItemModeEventArgs.EditEventAction.NoAction;
            }
        }

        /// <summary>
        /// hook the lostkeyboardfocus event
        /// </summary>
        private void HookKeyboardFocus()
        {
            // Whatever the listener reports as the edited element at this moment; null means focus
            // is not tracked for this edit.
            editElement = editItemFeatureListener.getCurrentlyEditedElement();

            if (editElement != null)
            {
                editElement.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(editElement_LostKeyboardFocus);
            }
        }

        /// <summary>
        /// unhook the lostkeyboardfocus event
        /// </summary>
        private void UnhookKeyboardFocus()
        {
            if (editElement != null)
            {
                // A new delegate with the same target and method equals the one added, so this
                // removes the earlier subscription.
                editElement.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(editElement_LostKeyboardFocus);
            }

            // Cleared even when nothing was hooked, leaving no editor tracked.
            editElement = null;
        }

        /// <summary>
        /// walks up the visual tree to find the ListBoxitem
        /// </summary>
        protected ListBoxItem getListboxItem(RoutedEventArgs e)
        {
            DependencyObject src = (DependencyObject)e.OriginalSource;

            // Walk up the tree, until we find a visual source (to filter out Runs etc.)
            while (src != null && src is Inline && !(src is Visual))
            {
                src = LogicalTreeHelper.GetParent(src);
            }

            // Null when the click was outside any item, such as empty space, which callers treat
            // as a click off the items.
            return src.FindVisualAncestorByType<ListBoxItem>();
        }
    }
}
