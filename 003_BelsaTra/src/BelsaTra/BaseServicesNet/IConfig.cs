using System;

namespace BelsaTra.BaseServicesNet
{
    /// <summary>
    /// Registry-backed settings of the application, as Config.Instance hands them out. A key reads
    /// KIND.Path.Name, where KIND is USER, MACHINE or GLOBAL.
    /// </summary>
    public interface IConfig
    {
        void Init(String registryCompanyName, String generationName, bool useRegistry);

        void Register(String key, String defaultValue);
        void Register(String key, int defaultValue);
        void Register(String key, Double defaultValue);
        void Register(String key, bool defaultValue);

        void Set(String key, String value);
        void Set(String key, int value);
        void Set(String key, Double value);
        void Set(String key, bool value);

        String GetString(String key);
        int GetInt(String key);
        Double GetDouble(String key);
        bool Is(String key);

        String ToString(String rxPattern = ".*");

        /// <summary>Raised with ConfigChangeEventArgs when values change.</summary>
        event EventHandler Changed;

        bool HasRegisteredKey(string key);
        String BuildKey(String keyBase, String keyTerminator);
        void SetByGroup(String keyStart, Object value);
        String GetRegRegPathForUnitTests(String key, unittestRegPath desiredPath);
    }
}
