/*
 * Bindable wishlist entry holding a name, item count, file path, and default and selection flags.
 * WishlistNameAndCount is computed from name and count, so a name of "Rock" with 12 entries gives
 * "Rock (12)".
 */
using ManagedInterfaces;

namespace Wishlist
{
    public class WishlistItem : BindableObject
    {
        private string wishlistName;
        public string WishlistName
        {
			get { return wishlistName; }
            // Also names WishlistNameAndCount, which has no setter and is built from this field.
            set { SetAndNotify( ref wishlistName, value, "WishlistName", "WishlistNameAndCount" ); }
        }

        public string WishlistNameAndCount
        {
            get
            {
                return string.Format("{0} ({1})", wishlistName, dataCount);
            }
        }

        public string WishlistFilePath { get; set; }

        private int dataCount;
        public int DataCount
        {
            get { return dataCount; }
            // Like the name setter, this also names WishlistNameAndCount, because the count is
            // part of that text.
            set { SetAndNotify( ref dataCount, value, "DataCount", "WishlistNameAndCount" ); }
        }

        public bool IsDefaultWishlist { get; set; }

        private bool isSelected;
        public bool IsSelected
        {
			get { return isSelected; }
            set { SetAndNotify( ref isSelected, value, "IsSelected" ); }
        }

        /// <summary>
        /// Writes the backing fields directly, skipping SetAndNotify, and marks the list as not the
        /// default.
        /// </summary>
        public WishlistItem( string name, int dataCount, string path )
        {
            this.wishlistName = name;
            this.WishlistFilePath = path;
            this.dataCount = dataCount;
            this.IsDefaultWishlist = false;
        }
    }
}
