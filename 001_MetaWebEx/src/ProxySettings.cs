/*
 * Proxy host and port, passed to downloads and returned by the proxy retriever.
 */
using System;

namespace MetaWebEx
{
    public class ProxySettings
    {
        public String Host { get; set; }
        public Int32 Port { get; set; }
    }
}
