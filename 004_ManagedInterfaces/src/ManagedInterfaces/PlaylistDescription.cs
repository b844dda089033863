/*
 * Describes a playlist by name and a numeric deleted flag, with its identity kept in a private
 * UUID set through SetUUID. Equality and hashing use only that UUID, so two descriptions with
 * different names but the same UUID count as equal.
 */
using System;

namespace ManagedInterfaces
{
    public class PlaylistDescription : IEquatable<PlaylistDescription>
    {
       private string UUID;

       public string Name { get; set; }
       /// <summary>
       /// IsDeleted treats only the value 1 as deleted; 0 or any other value reads as not deleted.
       /// </summary>
       public int Deleted { get; set; }

       public void SetDeleted()
       {
         Deleted = 1;
       }

       public bool IsDeleted()
       {
         return Deleted == 1;
       }

       public void SetUUID(string id)
       {
         UUID = id;
       }
       public string GetUUID()
       {
         return UUID;
       }

       public virtual bool Equals(PlaylistDescription obj)
       {
         if (obj == null) return false;
         
         if (UUID == null) return ReferenceEquals(this, obj);
         if (!UUID.Equals(obj.GetUUID())) return false;

         return true;
       }

       public override bool Equals(Object obj)
       {
         PlaylistDescription left = obj as PlaylistDescription;
         return ((object)left != null) && Equals(left);
       }

       public override int GetHashCode()
       {
          return UUID == null ? 0 : UUID.GetHashCode();
       }
    }
}
