/*
 * Describes one item exposed through IServiceAbstraction: its origin, capture feature, file, size,
 * window and tags. System is imported only for the IntPtr video handle.
 */
using System;

namespace MetaWebEx
{
    public interface Item : IServiceAbstraction
    {
        double CreationTime { get; }
        Source Source { get; }
        Feature Feature { get; }
        string SessionName { get; }
        bool IsVideo { get; }
        string Description { get; }
        string DomainName { get; }
        /// <summary>
        /// FilePath and IsTagged are the only members callers can set.
        /// </summary>
        string FilePath { get; set; }
        string FileName { get; }
        string AppMainProcessName { get; }
        string AppMainWindowTitle { get; }
        long TotalSize { get; }
        string DownloadUrl { get; }
        string PluginName { get; }
        IntPtr VideoHWnd { get; }
        bool IsTagged { get; set; }
        Tags Tags { get; }
        ItemAttribs Attribs { get; }
    }
}
