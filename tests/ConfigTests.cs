/*
 * Checks the process-wide Config singleton against the real registry. Keys with USER, MACHINE and
 * GLOBAL prefixes read values from the user and machine hives. Set writes back and raises Changed,
 * misuse throws ArgumentException, and edits made straight to the registry reach Changed through a
 * monitor. Each test begins by deleting the company keys and calling Init, and Dispose deletes
 * them again, so no test sees another's values.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BelsaTra.BaseServicesNet;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class ConfigTests : IDisposable
    {
        private const string Company = "BackEndTestsCompany";
        /// <summary>
        /// USER keys map under this key. Their second segment becomes a subkey, for example Audio,
        /// and the last segment becomes the value name.
        /// </summary>
        private const string User = @"HKEY_CURRENT_USER\Software\" + Company + @"\G1";
        /// <summary>
        /// MACHINE keys are read beneath the G1 subkey of this key, and GLOBAL keys beneath
        /// RSconfig, as the first test's setup shows.
        /// </summary>
        private const string Machine = @"HKEY_LOCAL_MACHINE\SOFTWARE\" + Company;
        private readonly IConfig config = Config.Instance;

        public ConfigTests()
        {
            // Clears leftovers from an earlier run before Init, so reads see only what this test
            // writes.
            Dispose();
            config.Init(Company, "G1", true);
        }

        public void Dispose()
        {
            // The false argument makes a missing tree no error, so Dispose also works when nothing
            // was written.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + Company, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\" + Company, false);
        }

        [Fact]
        public void RegistryValuesWinOverDefaultsUnlessUnparsable()
        {
            // Registry values are strings. The test expects each to be parsed to the type of the
            // registered default, with 1 and False both read as bools.
            Registry.SetValue(User + @"\Audio", "Enabled", "1");
            Registry.SetValue(User + @"\Audio", "Muted", "False");
            Registry.SetValue(User + @"\Audio", "Level", "2.5");
            // x does not parse as an int, so the registered default 7 is expected instead.
            Registry.SetValue(User + @"\Audio", "Bad", "x");
            Registry.SetValue(Machine + @"\G1\Video", "Fps", "30");
            Registry.SetValue(Machine + @"\RSconfig\Net", "Proxy", "p");

            config.Register("USER.Audio.Enabled", false);
            config.Register("USER.Audio.Muted", true);
            config.Register("USER.Audio.Level", 1.0);
            config.Register("USER.Audio.Bad", 7);
            // No registry value exists for Name, so its default is expected.
            config.Register("USER.Audio.Name", "default");
            config.Register("MACHINE.Video.Fps", 25);
            config.Register("GLOBAL.Net.Proxy", "");

            Assert.True(config.Is("USER.Audio.Enabled"));
            Assert.False(config.Is("USER.Audio.Muted"));
            Assert.Equal(2.5, config.GetDouble("USER.Audio.Level"));
            Assert.Equal(7, config.GetInt("USER.Audio.Bad"));
            Assert.Equal("default", config.GetString("USER.Audio.Name"));
            Assert.Equal(30, config.GetInt("MACHINE.Video.Fps"));
            Assert.Equal("p", config.GetString("GLOBAL.Net.Proxy"));
            // The path omits the hive root and ends in section and value name.
            Assert.Equal(@"Software\" + Company + @"\G1\Audio\Level", config.GetRegRegPathForUnitTests("USER.Audio.Level", unittestRegPath.pathWithoutRoot));
        }

        [Fact]
        public void SetWritesTheRegistryAndRaisesChanged()
        {
            config.Register("USER.Audio.Level", 1.0);
            config.Register("USER.Audio.Enabled", false);
            var changes = new List<KeyValuePair<string, object>>();
            EventHandler handler = (sender, e) => changes.AddRange(((ConfigChangeEventArgs)e).ChangedValues);
            config.Changed += handler;
            try
            {
                config.Set("USER.Audio.Level", 0.75);
                config.Set("USER.Audio.Enabled", true);
                config.Set("USER.Audio.Enabled", true); // no change, no event
            }
            finally
            {
                config.Changed -= handler;
            }

            // Changes are expected in the order set, and the repeated Set adds none. The bool is
            // stored in the registry as 1, not True.
            Assert.Equal(new[] { "USER.Audio.Level=0.75", "USER.Audio.Enabled=True" }, changes.ConvertAll(c => c.Key + "=" + c.Value));
            Assert.Equal("0.75", Registry.GetValue(User + @"\Audio", "Level", null));
            Assert.Equal("1", Registry.GetValue(User + @"\Audio", "Enabled", null));

            // A fresh Init and Register must read the stored 0.75 rather than the 1.0 default,
            // which shows that Set persists.
            config.Init(Company, "G1", true);
            config.Register("USER.Audio.Level", 1.0);
            Assert.Equal(0.75, config.GetDouble("USER.Audio.Level"));
        }

        [Fact]
        public void MisuseThrowsArgumentException()
        {
            config.Register("USER.Audio.Volume", 5);

            // Each of these is expected to throw: an unregistered key, a getter or setter of the
            // wrong type, registering a key twice, a prefix other than USER, MACHINE or GLOBAL,
            // and an empty base key.
            Assert.Throws<ArgumentException>(() => config.GetInt("USER.Audio.Unknown"));
            Assert.Throws<ArgumentException>(() => config.GetString("USER.Audio.Volume"));
            Assert.Throws<ArgumentException>(() => config.Set("USER.Audio.Unknown", 1));
            Assert.Throws<ArgumentException>(() => config.Set("USER.Audio.Volume", "loud"));
            Assert.Throws<ArgumentException>(() => config.Register("USER.Audio.Volume", 6));
            Assert.Throws<ArgumentException>(() => config.Register("OTHER.Audio.Volume2", 6));
            Assert.Throws<ArgumentException>(() => config.BuildKey("", "x"));
        }

        [Fact]
        public void KeysAreBuiltListedAndSetByGroup()
        {
            // BuildKey joins base and suffix with an underscore; a null suffix becomes undefined.
            string left = config.BuildKey("USER.Eq.Band", "left");
            Assert.Equal("USER.Eq.Band_left", left);
            Assert.Equal("USER.Eq.Band_undefined", config.BuildKey("USER.Eq.Band", null));
            config.Register(left, 1);
            config.Register(config.BuildKey("USER.Eq.Band", "right"), 2);
            config.Register("USER.Eq.Name", "flat");

            // Sets every registered key that starts with the prefix, here both bands, and leaves
            // USER.Eq.Name alone.
            config.SetByGroup("USER.Eq.Band_", 9);
            Assert.True(config.HasRegisteredKey("USER.Eq.Band_right"));
            Assert.False(config.HasRegisteredKey("USER.Eq.Band_middle"));
            // ToString lists keys containing the given text, each as key: value on its own line.
            Assert.Equal("USER.Eq.Band_left: 9\nUSER.Eq.Band_right: 9\n", config.ToString("Band"));
            Assert.Equal("9", Registry.GetValue(User + @"\Eq", "Band_right", null));
            // The plain key USER.Eq.Name is expected to be rejected as a group.
            Assert.Throws<ArgumentException>(() => config.SetByGroup("USER.Eq.Name", 3));
        }

        [Fact]
        public void ValueChangedFromOutsideIsPickedUpThroughTheRegistryMonitor()
        {
            Registry.SetValue(User + @"\Audio", "Name", "old");
            config.Register("USER.Audio.Name", "default");
            var changed = new ManualResetEvent(false);
            object newValue = null;
            EventHandler handler = (sender, e) => { ((ConfigChangeEventArgs)e).ChangedValues.TryGetValue("USER.Audio.Name", out newValue); changed.Set(); };
            config.Changed += handler;
            try
            {
                // Written directly rather than through Set, so only the registry monitor can
                // report it; the five-second wait allows for its delay.
                Registry.SetValue(User + @"\Audio", "Name", "new");
                Assert.True(changed.WaitOne(5000));
            }
            finally
            {
                config.Changed -= handler;
                // Init runs again after the handler is removed, so later tests start from a
                // freshly initialised singleton.
                config.Init(Company, "G1", true);
            }
            Assert.Equal("new", newValue);
        }
    }
}
