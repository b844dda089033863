/*
 * Unit tests for small model and helper types from several assemblies. They cover deletion markers
 * and UUID-based equality of playlist items, dictionary keys for synchronized stations, and an
 * observable collection that raises its events on a captured synchronization context. They also
 * check Reset defaults of tag and project records, track-name equality and the no-op wishlist.
 * Each test builds its objects directly and checks the results with xUnit asserts.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using AutoRip;
using ManagedInterfaces;
using PluginsManager;
using Wishlist;
using Xunit;

namespace Tests
{
    public class ManagedInterfacesTests
    {
        /// <summary>
        /// Post only queues the callback, so nothing runs until the test drains Posted itself; this
        /// separates the thread that changes the collection from the context that raises its
        /// events.
        /// </summary>
        private class QueueingContext : SynchronizationContext
        {
            public readonly Queue<KeyValuePair<SendOrPostCallback, object>> Posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                lock (Posted)
                    Posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(callback, state));
            }
        }

        /// <summary>
        /// Smallest concrete BaseWish; it never matches another wish.
        /// </summary>
        private class Wish : BaseWish
        {
            public override bool isSameWish(BaseWish otherWish)
            {
                return false;
            }
        }

        [Fact]
        public void PlaylistItemsAreDeletedByMarkersAndEqualByUuid()
        {
            var entry = new PlaylistEntry { MbsId = "5", DeviceId = "d", LocalId = 3 };
            Assert.False(entry.IsDeleted());
            entry.SetDeleted();
            Assert.True(entry.IsDeleted());
            // Assigning LocalId after SetDeleted makes the entry not deleted again, so the
            // deletion marker does not survive a new LocalId.
            entry.LocalId = 4;
            Assert.False(entry.IsDeleted());

            var same = new PlaylistEntry { MbsId = "other" };
            Assert.False(entry.Equals(same)); // no UUID yet
            entry.SetUUID("u1");
            same.SetUUID("u1");
            // Entries with the same UUID are equal and hash alike even though their MbsId values
            // differ.
            Assert.True(entry.Equals((object)same));
            Assert.Equal(entry.GetHashCode(), same.GetHashCode());
            same.SetUUID("u2");
            Assert.False(entry.Equals(same));

            LastPlaylistEntry last = new LastPlaylistEntry(), lastCopy = new LastPlaylistEntry();
            last.SetDeleted();
            Assert.True(last.IsDeleted());
            last.SetUUID("l");
            lastCopy.SetUUID("l");
            Assert.True(last.Equals((object)lastCopy));

            PlaylistDescription description = new PlaylistDescription(), descriptionCopy = new PlaylistDescription();
            Assert.False(description.IsDeleted());
            description.SetDeleted();
            Assert.True(description.IsDeleted());
            description.SetUUID("p");
            descriptionCopy.SetUUID("p");
            Assert.True(description.Equals((object)descriptionCopy));
        }

        [Fact]
        public void SynchronizedStationsKeyADictionaryWhateverTheCaseOfTheListName()
        {
            var stations = new Dictionary<SynchronizedStation, string>();
            stations[new SynchronizedStation { StationId = 2, UberId = 5, FavouriteList = "Rock" }] = "first";

            // Name is ignored and FavouriteList compares without case, so this key finds the entry
            // stored as "Rock".
            Assert.True(stations.ContainsKey(new SynchronizedStation { StationId = 2, UberId = 5, FavouriteList = "ROCK", Name = "renamed" }));
            Assert.False(stations.ContainsKey(new SynchronizedStation { StationId = 2, UberId = 6, FavouriteList = "Rock" }));
            Assert.False(stations.ContainsKey(new SynchronizedStation { StationId = 2, UberId = 5, FavouriteList = "Pop" }));
            stations[new SynchronizedStation { StationId = 3, UberId = 7, FavouriteList = "Caf\u00e9 Jazz" }] = "second";
            // The precomposed é and an e followed by a combining acute accent must compare and
            // hash as the same list name.
            Assert.True(stations.ContainsKey(new SynchronizedStation { StationId = 3, UberId = 7, FavouriteList = "Cafe\u0301 Jazz" }));
            // Comparing with an object of another type gives false rather than an exception.
            Assert.False(new SynchronizedStation { StationId = 2, UberId = 5 }.Equals((object)"station"));
        }

        [Fact]
        public void MTObservableCollectionRaisesChangesOnTheContextCapturedByInit()
        {
            var context = new QueueingContext();
            var collection = new MTObservableCollection<int>();
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            // Init runs while the queueing context is current; the previous context is restored
            // right after, so only the captured one can receive the events.
            collection.Init();
            SynchronizationContext.SetSynchronizationContext(previous);

            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (sender, e) => actions.Add(e.Action);
            var writer = new Thread(() => collection.Add(1));
            writer.Start();
            writer.Join();

            // Add from another thread changes the items at once, but no CollectionChanged has run
            // yet because its raise is waiting in the queue.
            Assert.Equal(new[] { 1 }, collection);
            Assert.Empty(actions);
            while (context.Posted.Count > 0)
            {
                var post = context.Posted.Dequeue();
                post.Key(post.Value);
            }
            Assert.Equal("Add", string.Join(",", actions));
        }

        [Fact]
        public void ResetsTrackNamesAndTheEmptyWishlist()
        {
            var tags = new Capture.SessionTags { Artist = "a", Album = "b", Year = 1999, TrackNumber = 7, Genre = "g", AutoIncrementTrackNumber = true };
            tags.Reset();
            // Reset sets the strings to empty and Year to 0 but TrackNumber to 1, and sets
            // tracksPerVcd on the project below to 80.
            Assert.Equal(new object[] { "", "", 0, 1, "", false }, new object[] { tags.Artist, tags.Album, tags.Year, tags.TrackNumber, tags.Genre, tags.AutoIncrementTrackNumber });

            var project = new Converter.VcdwProject { id = 3, title = "t", picturePath = "p", tracksPerVcd = 5, timestamp = 9 };
            project.Reset();
            Assert.Equal(new object[] { 0u, "", "", 80u, 0u }, new object[] { project.id, project.title, project.picturePath, project.tracksPerVcd, project.timestamp });

            var track = new TrackName { songId = "s1", artist = "A", title = "T" };
            // TrackName equality is decided by songId alone; artist and title differ here.
            Assert.True(track.Equals((object)new TrackName { songId = "s1", artist = "other" }));
            Assert.False(track.Equals(new TrackName { songId = "s2" }));
            Assert.False(track.Equals(null));
            Assert.Equal("A - T", track.Artist_Title());

            WishlistBusinessLogicInterface wishlist = new NoWishlistBusinessLogic();
            // The no-op wishlist drops added wishes, so every query below stays empty.
            wishlist.addWishesToCurrentWishlist(new BaseWish[] { new Wish() });
            Assert.Empty(wishlist.RetrieveWishedArtists());
            Assert.Empty(wishlist.RetrieveWishedAlbums());
            Assert.Empty(wishlist.RetrieveWishedTracks());
            Assert.False(wishlist.isItemWished(new Wish()));
        }
    }
}
