/*
 * Shows an indeterminate "busy" indicator: a thumb slides back and forth across `gridSlideMargins`
 * for as long as the control is visible. Visibility changes call `Start` or `Stop`. A 50 ms
 * `DispatcherTimer` then moves the thumb's left margin by 2.5% of the free track width on each
 * tick, reversing at either end. The `IsInDetachedParent` attached property only swaps the thumb's
 * style resource.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BelsaTra.GarmeRix
{
	public partial class BufferingFakeSlider : UserControl
	{
		/// <summary>
		/// Created disabled and only enabled by `Start`; the interval comes from the `milliseconds`
		/// constant (50 ms).
		/// </summary>
		private DispatcherTimer slideTimer = new DispatcherTimer { Interval = new TimeSpan( 0, 0, 0, 0, milliseconds ), IsEnabled = false };

		public static readonly DependencyProperty IsInDetachedParentProperty = DependencyProperty.RegisterAttached(
			"IsInDetachedParent", typeof( bool ), typeof( BufferingFakeSlider ), new PropertyMetadata( false, OnIsInDetachedParentChanged ) );
		public static bool GetIsInDetachedParent( DependencyObject obj )
		{
			return (bool)obj.GetValue( IsInDetachedParentProperty );
		}
		public static void SetIsInDetachedParent( DependencyObject obj, bool value )
		{
			obj.SetValue( IsInDetachedParentProperty, value );
		}
		private static void OnIsInDetachedParentChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			var control = d as BufferingFakeSlider;
			if( control != null && (e.NewValue is bool) )
			{
				// A resource reference is looked up by key at run time and follows later changes
				// to that resource, so the style need not exist when the property is set.
				var styleName = (bool)e.NewValue ? "Style_SliderThumb_Detached" : "Style_SliderThumb";
				control.thmb.SetResourceReference( Thumb.StyleProperty, styleName );
			}
		}

		public BufferingFakeSlider()
		{
			InitializeComponent();
			// Collapses the thumb and zeroes `direction`, so nothing shows or moves until the
			// first visibility change calls `Start`.
			Stop();
			slideTimer.Tick += new EventHandler( slideTimer_Tick );
			IsVisibleChanged += new DependencyPropertyChangedEventHandler( BufferingFakeSlider_IsVisibleChanged );
		}

		private void BufferingFakeSlider_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			if( IsVisible )
				Start();
			else
				Stop();
		}

		private const int milliseconds = 50;
		private const double percentsToMove = 2.5;

		public void Start()
		{
			// Stopping first resets the timer and state, so repeated `Start` calls restart the
			// sweep from the left edge moving right instead of stacking.
			Stop();
			direction = 1;

			Thickness margin = thmb.Margin;
			thmb.Margin = new Thickness( 0, margin.Top, margin.Right, margin.Bottom );
			thmb.Visibility = Visibility.Visible;

			slideTimer.IsEnabled = true;
			slideTimer.Start();
		}

		public void Stop()
		{
			slideTimer.IsEnabled = false;
			slideTimer.Stop();
			thmb.Visibility = Visibility.Collapsed;

			direction = 0;
		}

		private int direction;

		private void slideTimer_Tick( object sender, EventArgs e )
		{
			// Ticks that arrive while hidden leave the margin untouched.
			if( !IsVisible )
				return;

			Thickness margin = thmb.Margin;
			double thumbLeft = margin.Left;

			// Worked example: a grid 220 wide with a thumb 20 wide gives 200 px of travel, so each
			// step is 200 * 2.5 / 100 = 5 px, and one end-to-end pass takes 40 ticks, about 2 s.
			thumbLeft += direction * ( gridSlideMargins.ActualWidth - thmb.ActualWidth ) * percentsToMove / 100;
			// Clamps at the right end and turns back. If the travel width is zero or negative, as
			// before layout, both checks fire and the second wins, leaving the thumb at 0 with
			// `direction` 1.
			if( thumbLeft >= gridSlideMargins.ActualWidth - thmb.ActualWidth )
			{
				thumbLeft = gridSlideMargins.ActualWidth - thmb.ActualWidth;
				direction = -1;
			}
			if( thumbLeft <= 0 )
			{
				thumbLeft = 0;
				direction = 1;
			}

			thmb.Margin = new Thickness( thumbLeft, margin.Top, margin.Right, margin.Bottom );
		}

	}
}
