/*
 * Scoped trace logger: while it lives, every log4net message written on the same thread carries
 * its name on the thread's NDC stack, and Dispose writes a Debug event that the scope ends.
 */
using System;
using log4net;

namespace BelsaTra.BaseServices.DebugUtils
{
    public class ScopedTraceNET : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger("ScopedTrace");
        private readonly string name;
        private IDisposable context;

        public ScopedTraceNET(string name)
        {
            this.name = name;
            this.context = ThreadContext.Stacks["NDC"].Push(name);
        }

        public void Dispose()
        {
            if (this.context == null)
                return;
            log.Debug("leaving " + this.name);
            this.context.Dispose();
            this.context = null;
        }
    }
}
