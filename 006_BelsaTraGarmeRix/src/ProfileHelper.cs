using System;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public static class ProfileHelper
    {
        /// <summary>
        /// Runs the function under the high performance counter named after the owner's type and
        /// the given name, and returns its result.
        /// </summary>
        public static T Profile<T>(string name, object owner, Func<T> function)
        {
            using (new HpcHelperNET(owner.GetType().Name + "." + name))
            {
                return function();
            }
        }
    }
}
