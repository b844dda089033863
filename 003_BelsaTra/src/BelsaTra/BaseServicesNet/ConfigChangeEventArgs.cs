using System;
using System.Collections.Generic;

namespace BelsaTra.BaseServicesNet
{
    /// <summary>
    /// The keys that changed, with their new values.
    /// </summary>
    public class ConfigChangeEventArgs : EventArgs
    {
        public Dictionary<string, object> ChangedValues { get; private set; }

        public ConfigChangeEventArgs(Dictionary<string, object> changedValues)
        {
            ChangedValues = changedValues;
        }
    }
}
