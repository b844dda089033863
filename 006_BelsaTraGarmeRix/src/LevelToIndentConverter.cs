/*
 * Turns an item's depth into a left margin of 19 units per level, for one-way bindings only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace BelsaTra.GarmeRix {
    public class LevelToIndentConverter : IValueConverter {
        private const double c_IndentSize = 19.0;

        public object Convert(object o, Type type,
                              object parameter, CultureInfo culture) {
            // The value must be a boxed int. For example, level 2 gives Thickness(38,0,0,0).
            return new Thickness((int)o * c_IndentSize, 0, 0, 0);
        }

        public object ConvertBack(object o, Type type,
                                  object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
