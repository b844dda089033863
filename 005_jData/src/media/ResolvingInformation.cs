/*
 * Tells how a track search result was resolved: by which resolver and to which URL. Two
 * instances with the same values are equal, so results resolved the same way compare equal.
 */
using System;

namespace jData.media
{
    public class ResolvingInformation : IEquatable<ResolvingInformation>
    {
        public string resolver { get; set; }
        public string url { get; set; }

        public bool Equals(ResolvingInformation other)
        {
            return other != null && String.Equals(this.resolver, other.resolver) && String.Equals(this.url, other.url);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ResolvingInformation);
        }

        public override int GetHashCode()
        {
            return (resolver ?? "").GetHashCode() ^ (url ?? "").GetHashCode();
        }
    }
}
