/*
 * Wraps a scoped trace so that it is skipped while the given control is shown in a designer. In
 * design mode no trace is created and Dispose does nothing. Otherwise Dispose forwards to the
 * wrapped trace.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace BelsaTra.Utils
{
    public class ScopedTraceNETSafe : IDisposable
    {
        private IDisposable trace;

        ///<summary>
        /// Scoped trace logger that can prefixes all logging messages that are on the same stack
        /// with the name attribute of the corresponding ScopedTraceNET. Use the "using" statement 
        /// to log a method body.
        ///
        /// Creates Debug logging events in .Dispose() When the ScopedTrace is Disposed.
        ///</summary>
        public ScopedTraceNETSafe(string name, DependencyObject control)
        {
            if (DesignerProperties.GetIsInDesignMode(control))
                return;

            this.Init(name);
       
        }

        private void Init(string name)
        {
            this.trace = new BaseServices.DebugUtils.ScopedTraceNET(name);
        }

        public void Dispose()
        {
            // trace stays null when the constructor returned early in design mode, and this check
            // covers that case.
            if (this.trace != null)
                this.Finish();         
        }

        private void Finish()
        {
            this.trace.Dispose();
        }
      
    }
    
}
