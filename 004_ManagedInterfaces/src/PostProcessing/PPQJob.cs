namespace PostProcessing
{
  public class PPQJob
  {
  }
}
