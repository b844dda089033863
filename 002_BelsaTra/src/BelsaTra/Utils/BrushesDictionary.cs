/*
 * Holds brushes declared in XAML as BrushKeyValuePair children and looks them up by integer key,
 * using a linear search over processedKey.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace BelsaTra.Utils
{
    [ContentProperty("ChildrenNotToBeUsedBesidesXAML")]
    public class BrushesDictionary : DependencyObject
    {
        public List<BrushKeyValuePair> ChildrenNotToBeUsedBesidesXAML => this.brushesCollection;

        private List<BrushKeyValuePair> brushesCollection = new List<BrushKeyValuePair>();

        public bool ContainsKey(int key)
        {
            return this.brushesCollection.FirstOrDefault(pair => pair.processedKey == key) != null;
        }

        /// <summary>
        /// If several pairs share a key, the first one declared wins. The key must be present, as
        /// ContainsKey checks.
        /// </summary>
        public Brush this[int key] 
            => this.brushesCollection.FirstOrDefault(pair => pair.processedKey == key).Value;

        public int Count => this.brushesCollection.Count;
    }
}
