namespace MetaWebEx
{
    public interface IInternetAudioFeature : IInternetFeature, IFeature
    {
    }
}
