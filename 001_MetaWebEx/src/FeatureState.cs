namespace MetaWebEx
{
    public enum FeatureState : int
    {
        // don't change the order of the entries! Due to legacy reasons, the values need to remain in the exact order as they are.
        Started,
        Stopped,
        Busy
    }
}
