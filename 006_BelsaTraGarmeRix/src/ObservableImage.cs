/*
 * Raises a Direct SourceChanged routed event on an image each time its Source property changes, by
 * overriding the Source metadata of this type with a change callback. Direct routing means only
 * handlers added on the image itself are called; the event property forwards subscriptions to
 * those routed handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// This class derives from the WPF Image class and adds the additional SourceChanged event (because the WPF Image class does not).
    /// </summary>
    public class ObservableImage : Image
    {
        public static readonly RoutedEvent SourceChangedEvent;

        static ObservableImage()
        {
            ObservableImage.SourceChangedEvent = EventManager.RegisterRoutedEvent("SourceChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(ObservableImage));
            // The override applies to ObservableImage and its subclasses only, so plain Image
            // instances raise nothing.
            ObservableImage.SourceProperty.OverrideMetadata(typeof(ObservableImage), new FrameworkPropertyMetadata(new PropertyChangedCallback(SourcePropertyChanged)));
        }

        public event RoutedEventHandler SourceChanged
        {
            add
            {
                base.AddHandler(ObservableImage.SourceChangedEvent, value);
            }
            remove
            {
                base.RemoveHandler(ObservableImage.SourceChangedEvent, value);
            }
        }

        private static void SourcePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Image f = obj as Image;
            if (f != null)
            {
                f.RaiseEvent(new RoutedEventArgs(ObservableImage.SourceChangedEvent));
            }
        }
    }
}
