/*
 * Adds to the item state a core item, supplied by subclasses, and a join flag that starts false;
 * TormeraItem returns the object itself.
 */
using SolneTor;

namespace CaptureCore
{
  public abstract class CaptureCoreTormeraItemBase : ManagedSolneTorState
  {
    public CaptureCoreTormeraItemBase()
    {
      NeedsAdaptiveStreamingJoin = false;
    }

    public ManagedSolneTorState TormeraItem
    {
      get { return this; }
    }

    public abstract ICaptureCoreItem CoreItem
    {
      get;
    }

    public bool NeedsAdaptiveStreamingJoin
    {
      get;
      set;
    }
  }
}
