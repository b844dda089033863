/*
 * Toggle button with an optional icon, plus a variant whose clicks never change its checked state.
 * Setting ImageSource drives the read-only ImageZoneVisibility, so a template can collapse the
 * icon area whenever no image is set. The two margin properties are plain values for a template to
 * bind to. Clicks are passed through ExceptionHelper.Execute before they reach the base
 * ToggleButton click.
 */
namespace BelsaTra.GarmeRix {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    public class WPFToggleButton : ToggleButton {
        public static readonly DependencyProperty IconMarginProperty = DependencyProperty.Register("IconMargin", typeof(Thickness), typeof(WPFToggleButton));
        public static readonly DependencyProperty TextMarginProperty = DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(WPFToggleButton));
        /// <summary>
        /// Changing the image remeasures and redraws the button, and OnSourceChanged updates
        /// ImageZoneVisibility to match.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
            "ImageSource", typeof(ImageSource), typeof(WPFToggleButton), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender, OnSourceChanged));

        /// <summary>
        /// Read-only to callers, and Collapsed by default, which matches the null default of
        /// ImageSource.
        /// </summary>
        private static readonly DependencyPropertyKey ImageZoneVisibilityPropertyKey = DependencyProperty.RegisterReadOnly("ImageZoneVisibility",
            typeof(Visibility), typeof(WPFToggleButton), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ImageZoneVisibilityProperty = ImageZoneVisibilityPropertyKey.DependencyProperty;

        public Thickness IconMargin {
            get {
                return (Thickness)GetValue(IconMarginProperty);
            }
            set {
                SetValue(IconMarginProperty, value);
            }
        }

        public Thickness TextMargin {
            get {
                return (Thickness)GetValue(TextMarginProperty);
            }
            set {
                SetValue(TextMarginProperty, value);
            }
        }

        public ImageSource ImageSource {
            get {
                return (ImageSource)GetValue(ImageSourceProperty);
            }
            set {
                SetValue(ImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Any non-null image makes the zone Visible and null collapses it; for example, setting
        /// ImageSource back to null after an icon was shown hides the zone again.
        /// </summary>
        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var wpfToggleButton = d as WPFToggleButton;

            if (e.NewValue != null) {
                wpfToggleButton.ImageZoneVisibility = Visibility.Visible;
            } else {
                wpfToggleButton.ImageZoneVisibility = Visibility.Collapsed;
            }
        }

        public Visibility ImageZoneVisibility {
            get {
                return (Visibility)GetValue(ImageZoneVisibilityProperty);
            }
            protected set {
                SetValue(ImageZoneVisibilityPropertyKey, value);
            }
        }

        /// <summary>
        /// base.OnClick, which toggles the button and raises Click, is handed to
        /// ExceptionHelper.Execute as a delegate instead of being called directly.
        /// </summary>
        protected override void OnClick() {
            ExceptionHelper.Execute(BaseClickMethod);
        }

        private void BaseClickMethod() {
            base.OnClick();
        }
    }

    public class WPFToggleButtonNoToggleOnClick : WPFToggleButton {
        /// <summary>
        /// True only while this class's OnClick is running, so OnToggle can tell that the toggle
        /// request comes from a click.
        /// </summary>
        private bool LockToggle;

        protected override void OnToggle() {
            if (!LockToggle) {
                base.OnToggle();
            }
        }

        /// <summary>
        /// ToggleButton's click calls OnToggle, which is skipped while LockToggle is set, so Click
        /// still fires but IsChecked does not change. Toggle requests from any other source still
        /// toggle.
        /// </summary>
        protected override void OnClick() {
            LockToggle = true;
            base.OnClick();
            LockToggle = false;
        }
    }
}
