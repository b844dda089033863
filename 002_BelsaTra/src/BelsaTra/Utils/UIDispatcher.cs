using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace BelsaTra.Utils
{
    /// <summary>
    /// Can be used to allow background thread to access the UI thread dispatcher methods,
    /// e.g. to render visualblocks on the UI thread.
    /// </summary>
    /// <remarks>
    /// http://stackoverflow.com/questions/10596312/windows-8-only-wpf-backgroundworker-exception-maybe
    /// </remarks>
    public static class UIDispatcher
    {
        /// <summary>
        /// Initializes the <see cref="UIDispatcher"/> class.
        /// </summary>
        static UIDispatcher()
        {
            var isInDesignMode = (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
            if (isInDesignMode)
            {
                Initialize();
            }            
        }

        /// <summary>
        /// Gets the <see cref="System.Windows.Threading.Dispatcher"/> for this application.
        /// </summary>
        public static Dispatcher Dispatcher { get; private set; }

        public static void BeginInvoke(Action action)
        {
            if (Dispatcher.CheckAccess())
            {//already in the right context
                ExecuteWithHandler(action);
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() => ExecuteWithHandler(action)));
            }
        }

        public static void Invoke(Action action)
        {
            if (Dispatcher.CheckAccess())
            {//already in the right context
                ExecuteWithHandler(action);
            }
            else
            {
                Dispatcher.Invoke(new Action(() => ExecuteWithHandler(action)));
            }
        }

        private static void ExecuteWithHandler(Action action)
        {
            ExceptionHelper.Execute(() => action());
        }

        public static void Initialize()
        {
            if (Dispatcher != null)
                return;

            Dispatcher = Dispatcher.CurrentDispatcher;
        }
    }
}
