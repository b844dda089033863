/*
 * Pins a grid view column to the first width it is given: a coerce callback on Width stores the
 * first coerced value and returns it for every later request, so any later width change is
 * replaced by the stored value.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix
{
    public class FixedWidthColumn : GridViewColumn
    {
        static FixedWidthColumn()
        {
            FrameworkPropertyMetadata md = new FrameworkPropertyMetadata(null, OnCoerceWidth);
            WidthProperty.OverrideMetadata(typeof(FixedWidthColumn), md);
        }

        private static object OnCoerceWidth(DependencyObject depObject, object baseValue)
        {
            if (depObject is FixedWidthColumn col)
            {
                if (double.IsNaN(col.fixedWidth))
                {// set this, so can return later
                    col.fixedWidth = (double)baseValue;
                    col.Width = col.fixedWidth;  // initialise to passed value
                }
                return col.fixedWidth;
            }

            return baseValue;
        }

        /// <summary>
        /// NaN means no width has been captured yet; the coerce callback fills it on its first run.
        /// </summary>
        private double fixedWidth = double.NaN;
    }
}
