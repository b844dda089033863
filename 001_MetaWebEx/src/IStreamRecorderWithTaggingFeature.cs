namespace MetaWebEx
{
    public interface IStreamRecorderWithTaggingFeature : IStreamRecorderFeature
    {
    }
}
