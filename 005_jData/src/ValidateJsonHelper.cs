/*
 * Checks that a navigation target type name is either null or empty or resolves to a type, and
 * reports the result as a boolean instead of throwing.
 */
using System;

namespace jData
{
    /// <summary>
    /// Encapsulates validation of data, which is sent from HTML to STD. Json deserialization of STD incorporates constructor
    /// invocation with parameters. That means that Json deserilization are not able to handle invalid data,
    /// because constructor invocations are thrown exceptions.
    /// </summary>
    public static class ValidateJsonHelper
    {
        /// <summary>
        /// Checks the given targeType to be 
        ///     - an empty string or 
        ///     - a type, which can be retrieved through System.type.GetType
        /// </summary>
        /// <param name="targetType">Class to check</param>
        /// <returns>True - in case the class is valid</returns>
        public static bool IsNavigationTargetTypeValid(string targetType)
        {
            Boolean isValid = true;
            // Null and empty both count as valid, so a missing target passes.
            if (!String.IsNullOrEmpty(targetType))
            {
                try
                {
                    // Without an assembly-qualified name, Type.GetType searches only the calling
                    // assembly and mscorlib, so System.String resolves but a type from another
                    // assembly needs its assembly name. It returns null when nothing matches.
                    Type type = Type.GetType(targetType);
                    if (type == null)
                    {
                        isValid = false;
                    }
                }
                catch (Exception)
                {
                    // Malformed names, such as bad generic syntax, can make GetType throw; any
                    // exception counts as invalid instead of propagating.
                    isValid = false;
                }
            }
            return isValid;
        }
    }
}
