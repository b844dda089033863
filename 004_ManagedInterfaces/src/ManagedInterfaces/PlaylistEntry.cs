/*
 * Describes one playlist entry by server, device and local IDs, playlist ID and file hash, with
 * its identity kept in a private UUID set through SetUUID. Equality and hashing use the UUID
 * alone, so two entries with the same IDs and hash but different UUIDs are not equal.
 */
using System;

namespace ManagedInterfaces
{
    public class PlaylistEntry : IEquatable<PlaylistEntry>
    {
       private string UUID;

        public string MbsId { get; set; }
        public string DeviceId { get; set; }
               public int LocalId { get; set; }
        public string PlaylistId { get; set; }
        public string FileHash { get; set; }

       public void SetDeleted()
       {
         LocalId = -1;
         MbsId = "-1";
         DeviceId = "-1";
       }

       public bool IsDeleted()
       {
         // An entry counts as deleted only while all three IDs hold the SetDeleted markers;
         // setting any one of them to another value makes it read as not deleted again.
         return MbsId == "-1" && DeviceId == "-1" && LocalId == -1 ;
       }

       public void SetUUID(string id)
       {
         UUID = id;
       }
       public string GetUUID()
       {
         return UUID;
       }

       public virtual bool Equals(PlaylistEntry obj)
       {
         if (obj == null) return false;

         if (UUID == null) return ReferenceEquals(this, obj);
         if (!UUID.Equals(obj.GetUUID())) return false;

         return true;
       }

       public override bool Equals(Object obj)
       {
         PlaylistEntry left = obj as PlaylistEntry;
         return ((object)left != null) && Equals(left);
       }

       public override int GetHashCode()
       {
          return UUID == null ? 0 : UUID.GetHashCode();
       }
    }
}
