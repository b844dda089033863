/*
 * Tests assorted helpers: a blocking queue, string utilities, a state-file wait, the startup task
 * pool, language names, Parallels and iPod detection, GenUtils file, conversion and hashing
 * helpers, and reflection checks. Several tests change process-wide or machine state, such as the
 * current directory, the registry and files under the user profile, and undo it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BelsaTra.Utils;
using Microsoft.Win32;
using Utils;
using Xunit;

namespace Tests
{
    public class UtilsTests
    {
        /// <summary>
        /// Records the run order in a static list shared by every instance; the lock is needed
        /// because pool threads run the tasks.
        /// </summary>
        private class RecordingTask : Utils.Task
        {
            public static readonly List<int> Ran = new List<int>();
            private readonly int number;

            public RecordingTask(int number)
            {
                this.number = number;
            }

            public void Run()
            {
                lock (Ran)
                    Ran.Add(number);
            }
        }

        [Fact]
        public void ConcurrenntQueueDequeueWaitsForAnItemAndCloseWakesIt()
        {
            var queue = new ConcurrenntQueue<int>();
            int value;
            Assert.False(queue.TryDequeue(out value));

            var feeder = new Thread(() => { Thread.Sleep(100); queue.Enqueue(7); });
            feeder.Start();
            // Dequeue blocks until the feeder thread enqueues 7 about 100 ms later.
            Assert.Equal(7, queue.Dequeue());
            queue.Enqueue(8);
            Assert.True(queue.TryDequeue(out value));
            Assert.Equal(8, value);

            Exception thrown = null;
            var waiter = new Thread(() => { try { queue.Dequeue(); } catch (Exception ex) { thrown = ex; } });
            waiter.Start();
            Thread.Sleep(100);
            // Closing wakes the blocked Dequeue, which then throws ThreadInterruptedException
            // rather than returning a value.
            queue.Close();
            Assert.True(waiter.Join(5000));
            Assert.IsType<ThreadInterruptedException>(thrown);
            Assert.True(queue.HasBeenClosed());
        }

        [Fact]
        public void StringUtilsCapitalizesTitlesAndMakesFileNames()
        {
            Assert.Equal("The Lord of the Rings", "the lord OF the rings".Capitalize());
            // Small words stay lower case except as the first word.
            Assert.Equal("Of Mice and Men", "of mice AND men".Capitalize());
            Assert.Equal("a_b", StringUtils.getValidFileName("a/b"));
            // Slashes become underscores, and null gives an empty string.
            Assert.Equal("", StringUtils.getValidFileName(null));
        }

        [Fact]
        public void WaitToolWaitsUntilTheStateFileChanges()
        {
            string oldDirectory = Environment.CurrentDirectory;
            // WaitForState reads tormera_wait_state.txt from the current directory, so the test
            // works in the temp folder. The directory is restored in finally because it is
            // process-wide.
            Environment.CurrentDirectory = Path.GetTempPath();
            try
            {
                File.Delete("tormera_wait_state.txt");
                WaitTool.WaitForState("busy", "go"); // no state file: returns at once
                File.WriteAllText("tormera_wait_state.txt", "other");
                WaitTool.WaitForState("busy", "go"); // not in the trigger state: returns at once

                // The content "busy" with a trailing newline still counts as the trigger state, so
                // the waiter below blocks.
                File.WriteAllText("tormera_wait_state.txt", "busy\n");
                // An IOException from reading the file while the test rewrites it ends the thread
                // quietly instead of taking down the process.
                var waiter = new Thread(() => { try { WaitTool.WaitForState("busy", "go"); } catch (IOException) { } });
                waiter.Start();
                Assert.False(waiter.Join(300));
                File.Delete("tormera_wait_state.txt"); // removed while polling: keeps waiting
                Assert.False(waiter.Join(1500));
                File.WriteAllText("tormera_wait_state.txt", "go");
                // Only the release state "go" ends the wait.
                Assert.True(waiter.Join(5000));
                File.Delete("tormera_wait_state.txt");
            }
            finally
            {
                Environment.CurrentDirectory = oldDirectory;
            }
        }

        [Fact]
        public void TormeraThreadPoolsRunStartupTasksInOrderAndRaiseWorkerThreads()
        {
            for (int i = 0; i < 5; i++)
                TormeraThreadPools.SubmitStartupTask(new RecordingTask(i));
            // Polls for up to 50 × 100 ms = 5 s until all five tasks have run.
            for (int i = 0; i < 50 && RecordingTask.Ran.Count < 5; i++)
                Thread.Sleep(100);
            lock (RecordingTask.Ran)
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, RecordingTask.Ran);

            int workers, io;
            Assert.True(TormeraThreadPools.SetMinWorkerThreads(Environment.ProcessorCount + 3));
            ThreadPool.GetMinThreads(out workers, out io);
            Assert.Equal(Environment.ProcessorCount + 3, workers);
            Assert.True(TormeraThreadPools.EnsureEnoughWorkerThreads());
        }

        [Fact]
        public void LocalizedLanguagesNamesKnownCodesOnly()
        {
            Assert.Equal("German", LocalizedLanguages.GetDisplayName("de"));
            // An unknown code yields an empty string, not the code itself.
            Assert.Equal("", LocalizedLanguages.GetDisplayName("qq"));
        }

        [Fact]
        public void MachineConfigurationDetectsNoParallelsWithoutWmiAndCachesNothing()
        {
            const string key = @"HKEY_CURRENT_USER\SOFTWARE\BelsaTra";
            Registry.SetValue(key, "IsParallels", "1");
            // A stored value of "1" under HKCU\SOFTWARE\BelsaTra\IsParallels reads as true; once
            // the value is deleted, the cache reads null.
            Assert.True(MachineConfiguration.getCachedValue());
            Registry.CurrentUser.OpenSubKey(@"SOFTWARE\BelsaTra", true).DeleteValue("IsParallels");
            Assert.Null(MachineConfiguration.getCachedValue());

            // With no cached value the answer comes from detection, which gives false here.
            Assert.False(MachineConfiguration.isRunningInParallels());
            Assert.Null(MachineConfiguration.getCachedValue()); // the query failed: a later run detects again
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\BelsaTra");
        }

        [Fact]
        public void DeviceDetectorFindsAnIPodSyncedByAnInstalledITunes()
        {
            string server = Path.GetTempFileName();
            string devices = GenUtils.GetSpecialFolder(Environment.SpecialFolder.LocalApplicationData, false, @"Apple Computer\iTunes\iPodDevices.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(devices));
            // A minimal device list whose Device Class is iPod.
            File.WriteAllText(devices, "<dict>\n  <key>Device Class</key>\n  <string>iPod</string>\n</dict>\n");
            const string clsid = @"SOFTWARE\Classes\CLSID\{DC0C2640-1415-4644-875C-6F4D769839BA}";
            // Fakes an installed iTunes with an AppID key and a LocalServer32 entry for this CLSID
            // that points at an existing, empty temp file. Writing under HKEY_LOCAL_MACHINE needs
            // rights to that hive.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\AppID\iTunes.exe", "AppID", "{test}");
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + clsid + @"\LocalServer32", "", "\"" + server + "\"");
            try
            {
                var detector = new DeviceDetector();

                // The 256 bit is masked off here and after cleanup, so only the other bits are
                // compared: 4 with the faked iTunes, 0 without it.
                Assert.Equal(4, detector.GetDetectionFlags() & ~256);
                var found = detector.GetDetectedDevices().Find(d => d.vendor == "Apple");
                Assert.Equal("iPod", found.name);
                Assert.Null(found.os);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\AppID\iTunes.exe");
                Registry.LocalMachine.DeleteSubKeyTree(clsid);
                File.Delete(devices);
                File.Delete(server);
            }
            Assert.Equal(0, new DeviceDetector().GetDetectionFlags() & ~256);
        }

        [Fact]
        public void GenUtilsFileHelpers()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
            string file = Path.Combine(dir, "src", "sub", "a.txt");
            File.WriteAllText(file, "abc");

            Assert.Equal("abc", GenUtils.FileToString(file));
            Assert.Null(GenUtils.FileToString(Path.Combine(dir, "missing")));
            byte[] bytes;
            long size;
            // FileToBytes reports success and the byte count; a missing file gives false, just as
            // FileToString gives null.
            Assert.True(GenUtils.FileToBytes(file, out bytes, out size));
            Assert.Equal(3, size);
            Assert.False(GenUtils.FileToBytes(Path.Combine(dir, "missing"), out bytes, out size));
            // The file hash equals CalculateMD5Hash of the same text below: 32 lowercase hex
            // digits.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", GenUtils.GetFileHash(file));
            Assert.True(GenUtils.XCopy(Path.Combine(dir, "src"), Path.Combine(dir, "dst")));
            Assert.Equal("abc", File.ReadAllText(Path.Combine(dir, "dst", "sub", "a.txt")));
            // Copying a folder copies its files and subfolders into the target, which is created;
            // a missing source returns false.
            Assert.True(GenUtils.XCopy(Path.Combine(dir, "src", "sub"), Path.Combine(dir, "flat")));
            Assert.Equal("abc", File.ReadAllText(Path.Combine(dir, "flat", "a.txt")));
            Assert.False(GenUtils.XCopy(Path.Combine(dir, "missing"), Path.Combine(dir, "x")));
            Directory.Delete(dir, true);

            Assert.Equal("mp3", GenUtils.FileExtensionWithoutDot("song.mp3"));
            Assert.Equal("", GenUtils.FileExtensionWithoutDot("song"));
            char s = Path.DirectorySeparatorChar;
            // The path is lower-cased, slashes become the platform separator and the trailing
            // separator is dropped.
            Assert.Equal("music" + s + "rock", GenUtils.NormalizePath("Music/Rock/"));
            // The query string is cut off and the dot is kept.
            Assert.Equal(".mp4", GenUtils.ExtractAndFixExtensionFromUrl("http://h/v.mp4?x=1"));
            // With true, the application folder BelsaTra\Tormera_2016 is inserted between the
            // special folder and the relative part.
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"BelsaTra\Tormera_2016", "x"),
                GenUtils.GetSpecialFolder(Environment.SpecialFolder.ApplicationData, true, "x"));
        }

        [Fact]
        public void GenUtilsConversionHashAndStationNames()
        {
            Assert.Equal(1.5, GenUtils.ObjectToDouble("1.5"));
            // Text that does not parse gives 0, and ObjectToBool gives false.
            Assert.Equal(0, GenUtils.ObjectToDouble("x"));
            Assert.Equal(42, GenUtils.ObjectToInt("42"));
            Assert.Equal(0, GenUtils.ObjectToInt(new object()));
            Assert.True(GenUtils.ObjectToBool("True"));
            Assert.False(GenUtils.ObjectToBool("maybe"));
            Assert.Equal(0, GenUtils.MakeInt(null));

            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", GenUtils.CalculateMD5Hash("abc"));
            // unhexlify accepts upper case; hexlify writes lower case.
            Assert.Equal("00ff10", GenUtils.hexlify(GenUtils.unhexlify("00FF10")));

            // The name is lower-cased, ü becomes ue, ß becomes ss and spaces become hyphens.
            Assert.Equal("radio-muenchen-ss", GenUtils.normalizeStationName4DirectLinks("Radio München ß"));
            // A name containing ! gives an empty string rather than a stripped name.
            Assert.Equal("", GenUtils.normalizeStationName4DirectLinks("a!!b"));
            // Longer names are cut to 40 characters: 50 x's give 40.
            Assert.Equal(40, GenUtils.normalizeStationName4DirectLinks(new string('x', 50)).Length);
        }

        [Fact]
        public void DebugAssertThrowsAndReflectionChecks()
        {
            DebugUtil.Assert(true);
            var ex = Assert.Throws<Exception>(() => DebugUtil.Assert(false, "why"));
            // The failure is a plain Exception whose message puts "DebugUtil.Assert failed: "
            // before the given text.
            Assert.Equal("DebugUtil.Assert failed: why", ex.Message);

            Assert.True("s".HasMethod("Trim"));
            Assert.True("s".HasMethod("IndexOf")); // overloaded
            Assert.False("s".HasMethod("Fly"));
            Assert.True("s".HasProperty("Length"));
            Assert.False("s".HasProperty("Width"));
        }
    }
}
