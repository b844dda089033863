/*
 * Holds one shared ConfigImpl as the process-wide IConfig.
 */
namespace BelsaTra.BaseServicesNet
{
    public class Config
    {
        public static IConfig Instance { get;private set; } = new ConfigImpl();
    }
}
