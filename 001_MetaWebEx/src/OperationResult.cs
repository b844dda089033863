/*
 * Outcome of an operation: success at 0, then cancellation, then failure.
 */
namespace MetaWebEx
{
    public enum OperationResult
    {
        Succeeded = 0,
        Canceled = 1,
        Failed = 2
    }
}
