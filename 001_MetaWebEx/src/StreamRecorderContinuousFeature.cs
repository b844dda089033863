namespace MetaWebEx
{
    public interface StreamRecorderContinuousFeature : IStreamRecorderFeature
    {
    }
}
