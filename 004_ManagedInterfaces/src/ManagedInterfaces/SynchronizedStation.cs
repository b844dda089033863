/*
 * Records a station synced as part of a favourites list: old and uber station IDs, plus name, URL,
 * stream type, bitrate and country. Two records are equal when both IDs match and the favourites
 * list names match ignoring case. Name, URL and country are left out of the comparison, so they
 * can change without altering identity.
 */
using System;

namespace ManagedInterfaces
{
    public class SynchronizedStation : IEquatable<SynchronizedStation>
    {
       public string FavouriteList  { get; set; }  // list of synchronized favourites, where this station is included
       public int StationId         { get; set; }  // old station ID, server <= 4
       public int UberId            { get; set; }  // uber station ID, server >= 5
       public string Name           { get; set; }  // station name
       public string Url            { get; set; }  // station URL
       public string StreamType     { get; set; }  // station stream type
       public string Bitrate        { get; set; }  // station stream bitrate, buffered flag
       public string Country        { get; set; }  // station's country, currently not synchronized to device

       public SynchronizedStation()
       {
         // A new station has both IDs at 0 and an empty list name, so two freshly built instances
         // compare equal.
         FavouriteList = String.Empty;
         StationId     = 0;
         UberId        = 0;
         Name          = null;
         Url           = null;
         StreamType    = null;
         Bitrate       = null;
         Country       = null;
       }
       
       // NOTE: we do not compare stream and bitrate, since these can be changed, which does not make
       //       the station a new one...

       public virtual bool Equals(SynchronizedStation obj)
       {
         // part of very basic info, cannot change at all
         if (obj == null) return false;
         if (!StationId.Equals(obj.StationId)) return false;
         if (!UberId.Equals(obj.UberId)) return false;
         // part of FavouriteProvider3 dictionary key, therefore station cannot be synchronized in multiple queues
         return (String.Compare(FavouriteList, obj.FavouriteList, true) == 0);
       }

       public override bool Equals(System.Object obj)
       {
         if (obj == null) return false;
             
         SynchronizedStation otherStation = obj as SynchronizedStation;

         // Repeats the typed comparison inline instead of calling Equals(SynchronizedStation), so
         // a subclass override of the typed overload does not change this result.
         return (otherStation != null) && !(otherStation.StationId != StationId) && !(otherStation.UberId != UberId) && !(String.Compare(FavouriteList, otherStation.FavouriteList, true) != 0);
       }

       public override int GetHashCode()
       {
          int hashCode = 0;

          // Multiplication binds tighter than XOR; for StationId 2 and UberId 5 this gives 794 ^ 5
          // = 799. In the default unchecked context, large IDs wrap around rather than throw.
          hashCode = StationId * 397 ^ UberId;
          // Null and empty list names both leave the hash at its ID-only value; others are hashed
          // the way Equals compares them, ignoring case in the current culture.
          if (!String.IsNullOrEmpty(FavouriteList))
          {
            hashCode = hashCode * 397 ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(FavouriteList);
          }
          return hashCode;
       }
    }
}
