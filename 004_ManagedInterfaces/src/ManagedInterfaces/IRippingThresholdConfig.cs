/*
 * Read-only ripping thresholds: a unit time, bad and good limits, and relative versions of each,
 * six getters in all.
 */
namespace ManagedInterfaces
{
  public interface IRippingThresholdConfig
  {
    int UnitTime
    {
        get;
    }
    int UnitTimeRel
    {
        get;
    }
    int BadLimit
    {
        get;
    }
    int GoodLimit
    {
        get;
    }
    int BadLimitThresholdRel
    {
        get;
    }
    int GoodLimitThresholdRel
    {
        get;
    }
  };
}
