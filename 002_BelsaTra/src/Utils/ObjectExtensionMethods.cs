/*
 * Uses reflection to check whether an object's runtime type has a public member with a given name.
 */
using System.Reflection;

namespace Utils
{
    public static class ObjectExtensionMethods
    {
        public static bool HasMethod(this object objectToCheck, string methodName)
        {
            try
            {
                // When several overloads share the name, GetMethod throws AmbiguousMatchException,
                // which counts here as found. A null object throws from GetType, and that
                // exception is not caught.
                var type = objectToCheck.GetType();
                return type.GetMethod(methodName) != null;
            }
            catch (AmbiguousMatchException)
            {
                return true;
            }
        }

        public static bool HasProperty(this object objectToCheck, string propertyName)
        {
            try
            {
                var type = objectToCheck.GetType();
                return type.GetProperty(propertyName) != null;
            }
            catch (AmbiguousMatchException)
            {
                return true;
            }
        }
    }
}
