using System;

namespace MetaWebEx
{
    public abstract class IProxyRetriever : IClientAbstraction
    {
        public abstract String GetProxy(); // believed to be replaced by the new version
        public abstract ProxySettings GetProxySettings();
    }
}
