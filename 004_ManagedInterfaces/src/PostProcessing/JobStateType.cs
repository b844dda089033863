/*
 * States a post-processing job can be in: idle, active, failed or finished.
 */
namespace PostProcessing
{
  public enum JobStateType
  {
    StateIdle,
    StateActive,
    StateFailed,
    StateFinished
  };
}
