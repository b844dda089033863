/*
 * Records an entry of the last playlist by its server, device and local IDs, creation time and
 * file hash, with its identity kept in a private UUID. Deletion is marked by setting the three IDs
 * to minus one. Equality and hashing use the UUID alone.
 */
using System;

namespace ManagedInterfaces
{
    public class LastPlaylistEntry : IEquatable<LastPlaylistEntry>
    {
       private string UUID;

        public string MbsId { get; set; }
        public string DeviceId { get; set; }
        public int LocalId { get; set; }
        public long CreationTime { get; set; }
        public string FileHash { get; set; }

       public void SetDeleted()
       {
         LocalId = -1;
         MbsId = "-1";
         DeviceId = "-1";
         // IsDeleted does not look at CreationTime, so zeroing it is not part of the deleted test.
         CreationTime = 0;
       }

       public bool IsDeleted()
       {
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

       public virtual bool Equals(LastPlaylistEntry obj)
       {
         if (obj == null) return false;

         if (UUID == null) return ReferenceEquals(this, obj);
         if (!UUID.Equals(obj.GetUUID())) return false;

         return true;
       }

       public override bool Equals(Object obj)
       {
         LastPlaylistEntry left = obj as LastPlaylistEntry;
         return ((object)left != null) && Equals(left);
       }

       public override int GetHashCode()
       {
          return UUID == null ? 0 : UUID.GetHashCode();
       }
    }
}
