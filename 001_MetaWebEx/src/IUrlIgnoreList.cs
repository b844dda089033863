/*
 * Keeps URLs and hosts to ignore; an added host also covers its subhosts unless isIgnoreSubhosts
 * is passed as false.
 */
using System;

namespace MetaWebEx
{
    public interface IUrlIgnoreList : IServiceAbstraction
    {
        void AddUrl(String url);
        void RemoveUrl(String url);
        void AddHost(String host, bool isIgnoreSubhosts = true);
        void RemoveHost(String host);
    }
}
