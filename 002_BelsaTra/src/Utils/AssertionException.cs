/*
 * An Exception that carries only a message and adds no members.
 */
using System;

namespace Utils
{
    public class AssertionException : Exception
    {
        public AssertionException(string message)
            : base(message)
        {
        }
    }
}
