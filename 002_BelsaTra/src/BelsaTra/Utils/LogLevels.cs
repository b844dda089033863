/*
 * Log levels as integers in steps of ten, from None to Verbose.
 */
using System.Windows;

namespace BelsaTra.Utils
{
    #region Enumerations

    public enum LogLevels
    {
        None = 0,

        Error = 10,
        Warning = 20,
        Info = 30,
        Debug = 40,
        Detail = 50,
        Verbose = 60,
    }
    #endregion
}
