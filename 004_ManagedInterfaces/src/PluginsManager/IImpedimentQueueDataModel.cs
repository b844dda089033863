/*
 * Holds queued impediments in an observable collection, managed through Init, Refresh and removal
 * by id with a solved flag.
 */
using System;

namespace PluginsManager
{
  public interface IImpedimentQueueDataModel : IDisposable
  {
    void Init();
    MTObservableCollection<IManagedImpediment> impediments { get; }
    void RemoveImpediment(int id, bool bSolvedOk);
    void Refresh();

  }
}
