namespace MetaWebEx
{
    public interface IStreamRecorderContinuousFeature : IStreamRecorderFeature
    {
    }
}
