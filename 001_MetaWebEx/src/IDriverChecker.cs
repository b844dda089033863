namespace MetaWebEx
{
    public abstract class IDriverChecker : IClientAbstraction
    {
        /// <summary>
        /// Checks if the specified feature is supported. If the driver is unavailable, it returns false.
        /// If the driver is available, but it's not a compatible version, it can launch the installer and return false.
        /// If at the end it returns true, IDriverChecker has made sure that the driver is available, installed, and compatible.
        /// If isSilent is true, it will not prompt the user.
        /// </summary>
        /// <param name="driver">driver to check</param>
        /// <param name="feature">feature to check</param>
        /// <param name="isSilent">user should be prompted in case user interaction is required?</param>
        public abstract bool CheckDriver(Driver driver, Feature feature, bool isSilent);
    }
}
