/*
 * A XAML markup extension that yields a new Style for ToStyle's target type, based on ToStyle,
 * with up to five further styles merged into it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace BelsaTra.Utils
{
    [MarkupExtensionReturnType(typeof(System.Windows.Style))]
    public class MergedStylesExtension : MarkupExtension
    {
        public Style ToStyle { get; set; }
        public Style AddStyle { get; set; }
        public Style AddStyle2 { get; set; }
        public Style AddStyle3 { get; set; }
        public Style AddStyle4 { get; set; }
        public Style AddStyle5 { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // ToStyle must be set, or this dereference throws. AddStyle through AddStyle5 are
            // merged in that order, and any null one is skipped.
            Style combinedStyle = new Style(ToStyle.TargetType, ToStyle);

            if (AddStyle != null)
                combinedStyle.Merge(AddStyle);

            if (AddStyle2 != null)
                combinedStyle.Merge(AddStyle2);

            if (AddStyle3 != null)
                combinedStyle.Merge(AddStyle3);

            if (AddStyle4 != null)
                combinedStyle.Merge(AddStyle4);

            if (AddStyle5 != null)
                combinedStyle.Merge(AddStyle5);

            return combinedStyle;
        }
    }
}
