/*
 * Pairs a bindable key with a bindable Brush. Every Key change also stores the key, converted to
 * int, in processedKey.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BelsaTra.Utils
{    
    public class BrushKeyValuePair : DependencyObject
    {
        internal int processedKey = 0; /* Usefull for caching, checking later if the visual element has changed */

        #region Key propery - bindable
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(
            "Key", typeof(object), typeof(BrushKeyValuePair), new FrameworkPropertyMetadata( 0, OnKeyPropertyChanged ));

        public object Key
        {
            get { return GetValue( KeyProperty ); }
            set { SetValue( KeyProperty, value ); }
        }

        /// <summary>
        /// This runs on each Key change but not for the default value, so processedKey starts at 0,
        /// which matches the default Key of 0. A key that can't be converted, such as "abc" or an
        /// out-of-range number, throws inside the try and is ignored, and the previous processedKey
        /// stays in place. A key of "7" becomes 7.
        /// </summary>
        private static void OnKeyPropertyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            BrushKeyValuePair pair = d as BrushKeyValuePair;
            try
            {
                pair.processedKey = Convert.ToInt32( e.NewValue );
            }
            catch ( Exception )
            {
            }
        }
        #endregion

        #region Value property - bindable
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(Brush), typeof(BrushKeyValuePair) );

        public Brush Value
        {
            get { return (Brush)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion
    }
}
