/*
 * Image that takes its Source from an ImageList, either by a state index or by a percentage mapped
 * onto the list's icon count. Changing State or StateAsPercentage picks the icon from the current
 * list, while a new list re-applies whichever mode is in use, treating a nonzero percentage as
 * percentage mode. Between the two properties, the one set last decides the shown icon.
 */
using System.Windows;
using System.Windows.Controls;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public class WPFStateIcon : Image
    {
        public static readonly DependencyProperty StateProperty;

        public static readonly DependencyProperty StateAsPercentageProperty;

        public static readonly DependencyProperty IconImageListProperty;

        static WPFStateIcon()
        {
            // State is a nullable int that defaults to 0; a null State clears the image.
            StateProperty = DependencyProperty.Register("State",
                                                        typeof(int?),
                                                        typeof(WPFStateIcon),
                                                        new PropertyMetadata(0, OnStatePropertyChanged));

            StateAsPercentageProperty = DependencyProperty.Register("StateAsPercentage",
                                                                    typeof(int),
                                                                    typeof(WPFStateIcon),
                                                                    new PropertyMetadata(0, OnStateAsPercentagePropertyChanged));

            IconImageListProperty = DependencyProperty.Register("IconImageList",
                                                                typeof(ImageList),
                                                                typeof(WPFStateIcon),
                                                                new PropertyMetadata(null, OnIconImageListPropertyChanged));
        }

        public int? State
        {
            get { return (int?)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public int StateAsPercentage
        {
            get { return (int)GetValue(StateAsPercentageProperty); }
            set { SetValue(StateAsPercentageProperty, value); }
        }

        public ImageList IconImageList
        {
            get { return (ImageList)GetValue(IconImageListProperty); }
            set { SetValue(IconImageListProperty, value); }
        }

        private static void OnStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var stateIcon = (WPFStateIcon)d;

            // Without a list the new State is only stored; it takes effect when IconImageList is
            // set.
            if (stateIcon.IconImageList == null)
                return;

            var val = e.NewValue as int?;

            if (!val.HasValue)
            {
                stateIcon.Source = null;
            }
            else
            {
                stateIcon.Source = stateIcon.IconImageList.GetIcon(val.Value);
            }
        }

        /// <summary>
        /// Clamps the percentage to 0 to 100 and scales it to an icon index with integer division.
        /// Example: with 5 icons, 40 gives 40 * 5 / 100 = 2 and 19 gives 95 / 100 = 0. Without a
        /// list nothing changes and the current Source stays.
        /// </summary>
        private void SetIconBasedOnPercentageState(int percentage, ImageList imgList)
        {
            if (imgList != null)
            {
                if (percentage < 0)
                {
                    percentage = 0;
                }
                else if (percentage > 100)
                {
                    percentage = 100;
                }

                Source = imgList.GetIcon(percentage * imgList.IconCount() / 100);
            }
        }

        /// <summary>
        /// Runs even without a list; the helper then ignores the value, which is applied later when
        /// a list is set.
        /// </summary>
        private static void OnStateAsPercentagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var stateIcon = (WPFStateIcon)d;

            if (stateIcon != null)
            {
                stateIcon.SetIconBasedOnPercentageState((int)e.NewValue, stateIcon.IconImageList);
            }
        }

        private static void OnIconImageListPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var stateIcon = (WPFStateIcon)d;

            // Setting the list to null leaves the icon already shown.
            if (e.NewValue == null)
                return;

            // check whether to work with percentages or with states
            if (stateIcon.StateAsPercentage != 0)
            {
                stateIcon.SetIconBasedOnPercentageState(stateIcon.StateAsPercentage, (ImageList)e.NewValue);
            }
            else
            {
                // A percentage of 0 cannot be told apart from unset, so it falls back to State
                // here; with State null as well, the image is cleared.
                stateIcon.Source = stateIcon.State.HasValue ? ((ImageList)e.NewValue).GetIcon(stateIcon.State.Value) : null;
            }
        }
    }
}
