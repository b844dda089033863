namespace MetaWebEx
{
    public enum FingerprintService : int
    {
        // don't change the order of the entries! Due to legacy reasons, the values need to remain in the exact order as they are.
        MusicIp,
        Lasso,
        NoService
    }
}
