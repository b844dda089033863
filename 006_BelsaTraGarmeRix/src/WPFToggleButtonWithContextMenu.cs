/*
 * Toggle button that opens an attached ContextMenu below a chosen element and stays checked while
 * that menu is open. Nothing special happens until attachContextMenu is called. After that,
 * mouse-down flips the check and opens or closes the menu, and mouse-up lets later outside clicks
 * close it.
 */
namespace BelsaTra.GarmeRix {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    public class WPFToggleButtonWithContextMenu : WPFToggleButton {
        /// <summary>
        /// Element the menu opens beneath; this defaults to the button itself.
        /// </summary>
        private UIElement menuPlacementTarget;
        private ContextMenu contextMenu;

        public WPFToggleButtonWithContextMenu() {
            menuPlacementTarget = this;
        }

        public void setMenuPlacementTarget(UIElement target) {
            menuPlacementTarget = target;
        }

        /// <summary>
        /// A null menu is ignored. The mouse handlers are added only on the first attach, and later
        /// calls just replace the menu.
        /// </summary>
        public void attachContextMenu(ContextMenu menu) {
            if (menu != null) {
                if (contextMenu == null) {
                    PreviewMouseLeftButtonDown += WPFToggleButtonWithContextMenu_PreviewMouseLeftButtonDown;
                    PreviewMouseLeftButtonUp += WPFToggleButtonWithContextMenu_PreviewMouseLeftButtonUp;
                }

                contextMenu = menu;
            }
        }

        void WPFToggleButtonWithContextMenu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            IsChecked = !IsChecked.Value;

            if (IsChecked.Value == true) {
                contextMenu.PlacementTarget = menuPlacementTarget;
                contextMenu.Placement = PlacementMode.Bottom;
                contextMenu.MinWidth = ActualWidth;
                // StaysOpen stays true until the mouse-up handler clears it, so the release of
                // this same click does not close the menu.
                contextMenu.StaysOpen = true;
                contextMenu.IsOpen = true;

                RoutedEventHandler contextMenuClosedEventHandler = null;
                // The handler removes itself, so each opening leaves no lasting subscription, and
                // it unchecks the button however the menu is closed.
                contextMenuClosedEventHandler = (senderObj, eventArgs) => {
                    contextMenu.Closed -= contextMenuClosedEventHandler;
                    IsChecked = false;
                };
                contextMenu.Closed += contextMenuClosedEventHandler;
            } else {
                contextMenu.IsOpen = false;
            }
        }

        void WPFToggleButtonWithContextMenu_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // Releasing the capture the button took on mouse-down ends its pressed state, so the
            // base button does not also count this release as a click and toggle again.
            ReleaseMouseCapture();
            contextMenu.StaysOpen = false;
        }
    }
}
