/*
 * Shows one of four image sources depending on an integer state. State and all four icon
 * properties share one change callback, which re-picks Source from the current State, so icons and
 * state can be set in any order. Source is written only when the matching icon is non-null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelsaTra.GarmeRix {
    public class WPF4StateImage : Image {
        /// <summary>
        /// Defaults to 0 and accepts any int; values outside 0 to 3 match no case in UpdateSrc and
        /// leave Source as it was.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
        "State", typeof(int), typeof(WPF4StateImage),
        new PropertyMetadata(0, OnAnyChange));

        public static readonly DependencyProperty Icon0Property = DependencyProperty.Register(
        "Icon0", typeof(ImageSource), typeof(WPF4StateImage),
        new PropertyMetadata(null, OnAnyChange));

        public static readonly DependencyProperty Icon1Property = DependencyProperty.Register(
        "Icon1", typeof(ImageSource), typeof(WPF4StateImage),
        new PropertyMetadata(null, OnAnyChange));

        public static readonly DependencyProperty Icon2Property = DependencyProperty.Register(
        "Icon2", typeof(ImageSource), typeof(WPF4StateImage),
        new PropertyMetadata(null, OnAnyChange));

        public static readonly DependencyProperty Icon3Property = DependencyProperty.Register(
        "Icon3", typeof(ImageSource), typeof(WPF4StateImage),
        new PropertyMetadata(null, OnAnyChange));

        public int State {
            get {return (int) GetValue(StateProperty);}
            set {SetValue(StateProperty, value);}
        }

        public ImageSource Icon0 {
            get {return (ImageSource) GetValue(Icon0Property);}
            set {SetValue(Icon0Property, value);}
        }

        public ImageSource Icon1 {
            get {return (ImageSource) GetValue(Icon1Property);}
            set {SetValue(Icon1Property, value);}
        }

        public ImageSource Icon2 {
            get {return (ImageSource) GetValue(Icon2Property);}
            set {SetValue(Icon2Property, value);}
        }

        public ImageSource Icon3 {
            get {return (ImageSource) GetValue(Icon3Property);}
            set {SetValue(Icon3Property, value);}
        }

        /// <summary>
        /// Registered on all five properties; setting any of them re-evaluates Source. Default
        /// values do not raise it, so nothing is shown until one property is set.
        /// </summary>
        private static void OnAnyChange(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var i = d as WPF4StateImage;
            if(i == null)
                return;
            i.UpdateSrc();
        }

        /// <summary>
        /// A null icon for the current state keeps the previous Source. For example, with State 2
        /// showing Icon2, setting State to 3 while Icon3 is null still shows Icon2.
        /// </summary>
        private void UpdateSrc() {
            switch(State) {
                    case 0:
                        if(Icon0 != null)
                            Source = Icon0;
                        break;

                    case 1:
                        if(Icon1 != null)
                            Source = Icon1;
                        break;

                    case 2:
                        if(Icon2 != null)
                            Source = Icon2;
                        break;

                    case 3:
                        if(Icon3 != null)
                            Source = Icon3;
                        break;
            }
        }
    }
}
