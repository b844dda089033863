/*
 * Base class for entity items. It holds an integer favourite flag, which the constructor sets to
 * 0.
 */
namespace jData
{
    /// <summary>
    /// Collects traits of entity items.
    /// </summary>
    public class EntityItem
    {
        /// <summary>
        /// Indicates if it is favorite item or not.
        /// </summary>
        public int isFavorite { get; set; }

        public EntityItem()
        {
            isFavorite = 0;
        }
    }
}
