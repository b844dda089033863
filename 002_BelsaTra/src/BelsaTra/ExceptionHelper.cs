/*
 * Runs an action and logs what it throws instead of letting it out.
 */
using System;
using BelsaTra.Utils;

namespace BelsaTra
{
    public static class ExceptionHelper
    {
        public static void Execute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Logger.Instance().WriteLog(LogLevels.Error, "Unhandled exception: " + ex);
            }
        }
    }
}
