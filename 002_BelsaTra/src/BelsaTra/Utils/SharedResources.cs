/*
 * Provides a MergedDictionaries attached property whose string value names style dictionaries to
 * load and add to the element's own merged resources. Loaded dictionaries are cached by name
 * through weak references, so elements that name the same dictionary reuse one instance while it
 * is still alive. In design mode the cache is not read and each dictionary is loaded again.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using BelsaTra.BaseServices.DebugUtils;

namespace BelsaTra.Utils
{
    /// <summary>
    /// Due to XAML Merged Dictionaries shortcomings.
    /// </summary>
    public static class SharedResources
    {
        public static readonly DependencyProperty MergedDictionariesProperty =
            DependencyProperty.RegisterAttached(
                    "MergedDictionaries",
                    typeof(string),
                    typeof(SharedResources),
                    new FrameworkPropertyMetadata(default(string),
                            OnMergedDictionariesChanged));

        public static string GetMergedDictionaries(DependencyObject d)
        {
            return (string)d.GetValue(MergedDictionariesProperty);
        }

        public static void SetMergedDictionaries(DependencyObject d, string value)
        {
            d.SetValue(MergedDictionariesProperty, value);
        }

        /// <summary>
        /// Keyed by the name exactly as written in the attached value. An entry whose target has
        /// been collected counts as a miss and is overwritten on reload.
        /// </summary>
        internal static Dictionary<string, WeakReference> sharedDictionaries = new Dictionary<string, WeakReference>();

        private static void OnMergedDictionariesChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            if(string.IsNullOrEmpty(e.NewValue as string))
                return;

            var isInDesignMode = System.ComponentModel.DesignerProperties.GetIsInDesignMode(d);

            // Names are separated by semicolons, e.g. "A.xaml;B.xaml" loads and attaches two
            // dictionaries in that order.
            var dictionaryNames = (e.NewValue as string).Split(';');
            
            foreach(var dictionaryName in dictionaryNames)
            {
                var dictionary = GetResourceDictionary(dictionaryName, isInDesignMode);
                if(dictionary == null)
                    continue;
                // Attaching is posted to the element's dispatcher at Normal priority instead of
                // being done inline, so each dictionary is added after this change handler has
                // returned.
                d.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                {
                    AttachResourceDictionaryToElement(d, dictionary);
                }));
            }
        }

        private static ResourceDictionary GetResourceDictionary(string dictionaryName, bool isInDesignMode)
        {
            ResourceDictionary dictionary = null;

            if(!isInDesignMode && sharedDictionaries.ContainsKey(dictionaryName))
            {
                dictionary = sharedDictionaries[dictionaryName].Target as ResourceDictionary;
            }

            if(dictionary == null)
            {
                // The name is resolved relative to the Styles folder of the TormeraGUI assembly. A
                // result that is not a ResourceDictionary becomes null, and the caller skips it.
                dictionary = Application.LoadComponent(new Uri("TormeraGUI;component/Styles/" + dictionaryName, UriKind.Relative)) as ResourceDictionary; 
                sharedDictionaries[dictionaryName] = new WeakReference(dictionary);
            }

            return dictionary;
        }

        internal static void AttachResourceDictionaryToElement(DependencyObject d, ResourceDictionary dictionary)
        {
            using(ScopedTraceNET Tracer = new ScopedTraceNET("AttachResourceDictionaryToElement"))
            {
                if(d is FrameworkElement)
                {
                    var element = d as FrameworkElement;

                    if(element != null)
                    {
                        element.Resources.MergedDictionaries.Add(dictionary);
                    }
                }
                else if(d is FrameworkContentElement)
                {
                    var element = d as FrameworkContentElement;

                    if(element != null)
                    {
                        element.Resources.MergedDictionaries.Add(dictionary);
                    }
                }
            }
        }
    }
}
