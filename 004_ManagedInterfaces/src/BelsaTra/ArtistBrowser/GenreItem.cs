/*
 * Immutable genre entry for the artist browser; which constructor is called decides whether it is
 * a super-genre.
 */
namespace BelsaTra.ArtistBrowser
{
	public class GenreItem
	{
		/// <summary>
		/// Sub-genre: IsSuperGenre is false and MajorGenre holds the parent genre passed in.
		/// </summary>
		public GenreItem(string name, string superGenre, string genreUID)
		{
			this.IsSuperGenre = false;
			this.GenreDisplayName = name;
			this.MajorGenre = superGenre;
			this.GenreUID = genreUID;
		}
		
		/// <summary>
		/// Super-genre: its own name fills both the display name and MajorGenre.
		/// </summary>
		public GenreItem(string superGenre, string genreUID)
		{
			this.IsSuperGenre = true;
			this.GenreDisplayName = superGenre;
			this.MajorGenre = superGenre;
			this.GenreUID = genreUID;
		}
		
		public string GenreDisplayName { get; private set; }
		public string MajorGenre { get; private set; }
		public string GenreUID { get; private set; }
		public bool IsSuperGenre { get; private set; }
	}
}
