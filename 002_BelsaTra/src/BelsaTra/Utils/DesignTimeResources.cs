/*
 * Attached properties that take effect only inside a XAML designer; at run time both change
 * callbacks return at once. MergedDictionaries takes a comma-separated list of relative pack
 * paths, loads each as a ResourceDictionary and queues it on the element's dispatcher to be
 * attached through SharedResources, with the token DEFAULTS expanding to two fixed dictionaries.
 * Background copies its brush into the element's own public Background property through
 * reflection.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;

namespace BelsaTra.Utils
{
    public class DesignTimeResources
    {
        public static readonly DependencyProperty MergedDictionariesProperty =
            DependencyProperty.RegisterAttached("MergedDictionaries",
            typeof(string), typeof(DesignTimeResources),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(OnMergedDictionariesChanged)));

        public static string GetMergedDictionaries(DependencyObject d)
        {
            return (string)d.GetValue(MergedDictionariesProperty);
        }

        public static void SetMergedDictionaries(DependencyObject d, string value)
        {
            d.SetValue(MergedDictionariesProperty, value);
        }

        static private void OnMergedDictionariesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Clearing the value returns here, and nothing attached earlier is detached.
            if (string.IsNullOrEmpty(e.NewValue as string))
                return;

            if (!DesignerProperties.GetIsInDesignMode(d))
                return;

            // it's encoded as strings because ResourceDictionary is freezable 
            // and can't be data-bound
            foreach (string dictionayPath in ((string)e.NewValue).Split(','))
            {
                // Entries are compared exactly as written, because Split does not trim: "A,
                // DEFAULTS" yields " DEFAULTS", which fails this test and is then loaded as a
                // path.
                if (dictionayPath == "DEFAULTS")
                {
                    AttachDictionary(d, GetResourceDictionary(@"/TormeraGUI;component/Skins/dark/dark.xaml"));
                    AttachDictionary(d, GetResourceDictionary(@"/TormeraGUI;component/Styles/SkinStyles.xaml"));
                }
                else
                {
                    AttachDictionary(d, GetResourceDictionary(dictionayPath));
                }
            }
        }

        static void AttachDictionary(DependencyObject d, ResourceDictionary dict)
        {
            if (dict == null)
                return;

            // The dictionary is queued at Normal priority rather than attached inline, so the
            // attach runs after this change callback has returned. A null dictionary is never
            // queued.
            d.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(
                                     () => { SharedResources.AttachResourceDictionaryToElement(d, dict); }));
        }

        static ResourceDictionary GetResourceDictionary(string dictionaryPath)
        {
            // LoadComponent throws when the path cannot be resolved, and content that is not a
            // ResourceDictionary becomes null, which AttachDictionary skips.
            return Application.LoadComponent(
                 new Uri(dictionaryPath, UriKind.Relative)
                 ) as ResourceDictionary;
        }

        // NOTE: This is not as much to do with resources as much as it is simply initializing properties from code.
        public static System.Windows.Media.Brush GetBackground(DependencyObject dependencyObject)
        {
            return (Brush)dependencyObject.GetValue(BackgroundProperty);
        }

        public static void SetBackground(DependencyObject dependencyObject, Brush value)
        {
            dependencyObject.SetValue(BackgroundProperty, value);
        }

        public static DependencyProperty BackgroundProperty =
            DependencyProperty.RegisterAttached(
                "Background",
                typeof(Brush),
                typeof(DesignTimeResources),
                new PropertyMetadata(new PropertyChangedCallback(BackgroundChanged)));

        private static void BackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d))
                return;
            // The property is looked up on the element's runtime type, so any type exposing a
            // public Background property receives the brush. The attached value also stays stored.
            var property = d.GetType().GetProperty("Background");
            property.SetValue(d, e.NewValue, null);
        }
    }
}
