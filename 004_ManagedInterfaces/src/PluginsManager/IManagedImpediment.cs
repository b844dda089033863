/*
 * Base for queued impediments: a requester, an id, and Processed(solved).
 */
using System;

namespace PluginsManager
{
  public interface IManagedImpediment : IDisposable
  {
    string requester
    {
        get;
    }

    int id
    {
        get;
    }

    void Processed(bool bSolvedOk);
  }
}
