/*
 * Supplies an unsigned 64-bit identifier on each call.
 */
using System;

namespace MetaWebEx
{
    public abstract class IIdGenerator : IClientAbstraction
    {
        public abstract UInt64 GetNextId();
    }
}
