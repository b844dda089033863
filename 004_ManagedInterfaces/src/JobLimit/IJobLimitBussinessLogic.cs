namespace JobLimit
{
  public interface IJobLimitBussinessLogic
  {
  }
}
