/*
 * Extends the combo box with two dependency properties that templates or bindings can read: a
 * switch for a manual popup width, and the width to use. The class adds no other behavior.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;

namespace BelsaTra.GarmeRix
{
    public class WPFComboBox : System.Windows.Controls.ComboBox
    {
        public WPFComboBox()
        {
            
        }

        public static readonly DependencyProperty SetWidthOfPopupToManualProperty = DependencyProperty.Register(
            "SetWidthOfPopupToManual",
            typeof(bool),
            typeof(WPFComboBox), new FrameworkPropertyMetadata(false));

        public bool SetWidthOfPopupToManual
        {
            get { return (bool)GetValue(SetWidthOfPopupToManualProperty); }
            set { SetValue(SetWidthOfPopupToManualProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so WidthOfPopup defaults to 0.0 until it is set.
        /// </summary>
        public static readonly DependencyProperty WidthOfPopupProperty = DependencyProperty.Register(
            "WidthOfPopup",
            typeof(double),
            typeof(WPFComboBox));

        public double WidthOfPopup
        {
            get { return (double)GetValue(WidthOfPopupProperty); }
            set { SetValue(WidthOfPopupProperty, value); }
        }
    }
}
