/*
 * Names the two drivers that IDriverChecker.CheckDriver can be asked to verify.
 */
namespace MetaWebEx
{
    public enum Driver
    {
        Tbhsd,
        RRNetCap
    }
}
