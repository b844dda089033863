using System;
using System.Windows.Threading;

namespace Utils
{
    #region RegChangeNotifyFilter enum

    /// <summary>
    /// RegChangeNotifyFilter
    /// </summary>
    [Flags]
    public enum RegChangeNotifyFilter
    {

        /// <summary>
        /// Key
        /// </summary>
        Key = 1,

        /// <summary>
        /// Attribute
        /// </summary>
        Attribute = 2,

        /// <summary>
        /// Value
        /// </summary>
        Value = 4,

        /// <summary>
        /// Security
        /// </summary>
        Security = 8
    }

    #endregion
}
