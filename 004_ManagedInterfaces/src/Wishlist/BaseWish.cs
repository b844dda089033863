namespace Wishlist
{
    /// <summary>
    /// Base class for artist wish, album wish and track wish
    /// <remarks>Set all members to immutable state in derived constructors</remarks>
    /// </summary>
    public abstract class BaseWish
    {
        /// <summary>
        /// Get Artist of the wish
        /// </summary>
        public string Artist { get; protected set; }

        /// <summary>
        /// Compare 2 wishes 
        /// </summary>
        public abstract bool isSameWish( BaseWish otherWish );
    }
	
	public class NoWishlistBusinessLogic: WishlistBusinessLogicInterface
	{
		public void addWishesToCurrentWishlist(System.Collections.Generic.IEnumerable<BaseWish> wishes){}
		public void removeWishesFromCurrentWishlist(System.Collections.Generic.IEnumerable<BaseWish> wishes){}
		public System.Collections.Generic.IList<BaseWish> RetrieveWishedArtists(){return this.emptyList;}
		public System.Collections.Generic.IList<BaseWish> RetrieveWishedAlbums(){return this.emptyList;}
		public System.Collections.Generic.IList<BaseWish> RetrieveWishedTracks(){return this.emptyList;}
		public bool isItemWished( BaseWish item){return false;}
		
		private System.Collections.Generic.List<BaseWish> emptyList = new System.Collections.Generic.List<BaseWish>();
	}
}
