/*
 * Login impediment: username, password and the save choice can only be written, while isRetry can
 * only be read.
 */
using System;

namespace PluginsManager
{
  using Wishlist;

  public interface ILoginImpediment : IManagedImpediment, IDisposable
  {
    string username
    {
        set;
    }

    string password
    {
        set;
    }

    bool isRetry
    {
        get;
    }

    bool shouldSave
    {
        set;
    }

  }
}
