/*
 * Represents one track found by a search, adding source, title, rating, duration, resolving
 * information and an availability code to the list item fields. Equality and hashing identify a
 * result by item ID, group ID, source and resolving information. Title, rating, duration and
 * availability play no part in it, so two results that differ only in those fields count as equal.
 */
using System;

namespace jData.media
{
    /// <summary>
    /// Represents a track search result.
    /// Contains media-information like the title.
    /// </summary>
    public class TrackSearchResult : ListItem, IEquatable<TrackSearchResult>
    {
        /// <summary>
        /// Identifies the source of the record.
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// Unabbreviated title of the track as a string.
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// Rating of the track.
        /// </summary>
        public Double? rating { get; set; }

        /// <summary>
        /// Duration of track.
        /// </summary>
        public Int32? duration { get; set; }

        /// <summary>
        /// Information about how the track was resolved.
        /// </summary>
        public ResolvingInformation resolvingInformation { get; set; }

        /// <summary>
        /// Availability code of the content.
        /// </summary>
        public string av { get; set; }

        public override string ToString()
        {
            // Only the two IDs and the title appear, for example TrackSearchResult[i=7,g=3][Song].
            return "TrackSearchResult[i=" + itemID + ",g=" + groupID + "][" + title + "]";
        }

        /// <summary>
        /// Implements the IEquatable interface using the source, itemId, groupId and resolvingInformation attributes
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(TrackSearchResult other)
        {
            // A null argument is never equal, and the same reference returns true before any
            // fields are compared.
            if (other == null)
            {
                return false;
            }
            else if (Object.ReferenceEquals(this, other))
            {
                return true;
            }
            else
            {
                // The source is compared with OrdinalIgnoreCase, so "Local" and "local" match.
                // Object.Equals treats two null resolvingInformation values as equal and otherwise
                // defers to that type's own Equals.
                return (this.itemID == other.itemID && this.groupID == other.groupID && String.Equals(this.source, other.source, StringComparison.OrdinalIgnoreCase) && Object.Equals(this.resolvingInformation, other.resolvingInformation));
            }
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a TrackSearchResult, including null, yields false; otherwise
            // the typed overload decides.
            return (obj is TrackSearchResult) && (this.Equals(obj as TrackSearchResult));
        }

        public override int GetHashCode()
        {
            // Built from the fields Equals compares, the source without regard to case.
            return (itemID * 397) ^ groupID ^ StringComparer.OrdinalIgnoreCase.GetHashCode(source ?? "") ^ (resolvingInformation == null ? 0 : resolvingInformation.GetHashCode());
        }
    }
}
