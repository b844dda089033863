/*
 * Checks the logging wrappers built on log4net by capturing events in a MemoryAppender. The cases
 * cover the level mapping of Logger's per-area loggers, the NDC naming of ScopedTraceNET, a file
 * appender that stamps its file name, and the include, exclude and and-filters. CaptureLogs resets
 * the process-wide repository first, so each test sees only its own events.
 */
using System.IO;
using System.Linq;
using BelsaTra.Utils;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using Hierarchy = log4net.Repository.Hierarchy.Hierarchy;
using Xunit;

namespace Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Resets the global log4net hierarchy and sends every level to a new memory appender.
        /// Setting Configured marks the repository as set up by this code.
        /// </summary>
        private static MemoryAppender CaptureLogs()
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository();
            hierarchy.ResetConfiguration();
            var appender = new MemoryAppender();
            hierarchy.Root.AddAppender(appender);
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
            return appender;
        }

        /// <summary>
        /// An event with a fixed message, for filters that look only at logger name and level.
        /// </summary>
        private static LoggingEvent Event(string logger, Level level)
        {
            return new LoggingEvent(new LoggingEventData { LoggerName = logger, Level = level, Message = "m" });
        }

        [Fact]
        public void LoggerWritesToItsLoggersAtTheMappedLevels()
        {
            MemoryAppender appender = CaptureLogs();

            // Each area writes to its own logger. Warning maps to WARN, while Detail and Verbose
            // map to DEBUG with the level name prefixed to the message. None is expected to write
            // nothing.
            Logger.Instance().WriteLog(LogLevels.Warning, "w");
            Logger.Instance().DialogAPILog(LogLevels.Detail, "d");
            Logger.Instance().TormeraNotifierLog(LogLevels.Verbose, "v");
            Logger.Instance().WriteLog(LogLevels.None, "nothing");

            var events = appender.GetEvents().Select(e => e.LoggerName + " " + e.Level + " " + e.RenderedMessage).ToArray();
            Assert.Equal(new[] { "TormeraGUI WARN w", "DialogAPI DEBUG |Detail| d", "TormeraNotifier DEBUG |Verbose| v" }, events);
        }

        [Fact]
        public void ScopedTraceNamesTheMessagesInItsScopeAndLogsItsEnd()
        {
            MemoryAppender appender = CaptureLogs();

            // Each scope pushes its name onto the NDC and, on leaving, logs a leaving line while
            // its name is still on the stack. The inner scope's end therefore shows both names.
            using (new BelsaTra.BaseServices.DebugUtils.ScopedTraceNET("outer"))
            using (new BelsaTra.BaseServices.DebugUtils.ScopedTraceNET("inner"))
                Logger.Instance().WriteLog(LogLevels.Info, "inside");
            // Once both scopes end, the NDC is empty again.
            Logger.Instance().WriteLog(LogLevels.Info, "outside");

            var events = appender.GetEvents().Select(e => e.RenderedMessage + " [" + e.LookupProperty("NDC") + "]").ToArray();
            Assert.Equal(new[] { "inside [outer inner]", "leaving inner [outer inner]", "leaving outer [outer]", "outside []" }, events);
        }

        [Fact]
        public void FileAppenderCurrentDateOpensATimeStampedFile()
        {
            // A new random directory, so the single-file check sees only this appender's file.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var appender = new FileAppenderCurrentDate { File = Path.Combine(dir, "gui.log"), Layout = new PatternLayout("%message%newline") };
            appender.ActivateOptions();
            appender.DoAppend(Event("x", Level.Info));
            appender.Close();

            string name = Path.GetFileName(Directory.GetFiles(dir).Single());
            // An eight-digit date and a six-digit time are inserted between gui and the extension.
            Assert.Matches(@"^gui_\d{8}_\d{6}\.log$", name);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void IncludeAndExcludeFiltersMatchByLoggerPrefixAndLevel()
        {
            // Accepts a logger whose name starts with QA at Warn or above. Anything else is
            // Neutral, leaving the decision to later filters.
            var include = new IncludeFilter { LoggerToMatch = "QA", Level = Level.Warn };
            Assert.Equal(log4net.Filter.FilterDecision.Accept, include.Decide(Event("QA.Radio", Level.Error)));
            Assert.Equal(log4net.Filter.FilterDecision.Neutral, include.Decide(Event("QA.Radio", Level.Info)));
            Assert.Equal(log4net.Filter.FilterDecision.Neutral, include.Decide(Event("Other", Level.Error)));

            var exclude = new ExcludeFilter { LoggerToMatch = "Auto", Level = Level.Info };
            // Denies a matching logger below Info; at or above Info it is Neutral.
            Assert.Equal(log4net.Filter.FilterDecision.Deny, exclude.Decide(Event("AutoLoad", Level.Debug)));
            Assert.Equal(log4net.Filter.FilterDecision.Neutral, exclude.Decide(Event("AutoLoad", Level.Error)));
            // With no Level set, an exclude filter denies a matching logger at every level.
            Assert.Equal(log4net.Filter.FilterDecision.Deny, new ExcludeFilter { LoggerToMatch = "Auto" }.Decide(Event("AutoLoad", Level.Fatal)));
            // With no logger to match, an include filter accepts nothing.
            Assert.Equal(log4net.Filter.FilterDecision.Neutral, new IncludeFilter().Decide(Event("QA", Level.Fatal)));
        }

        [Fact]
        public void AndFilterMatchesOnlyWhenEveryChildAccepts()
        {
            var and = new AndFilter { Filter = new IncludeFilter { LoggerToMatch = "QA" } };
            and.Filter = new IncludeFilter { LoggerToMatch = "QA.Radio", Level = Level.Warn };

            // When every child accepts, the and-filter gives Deny while AcceptOnMatch is false and
            // Accept once it is true. If a child is Neutral, the result stays Neutral.
            Assert.Equal(log4net.Filter.FilterDecision.Deny, and.Decide(Event("QA.Radio", Level.Error)));
            Assert.Equal(log4net.Filter.FilterDecision.Neutral, and.Decide(Event("QA.Radio", Level.Info)));
            and.AcceptOnMatch = true;
            Assert.Equal(log4net.Filter.FilterDecision.Accept, and.Decide(Event("QA.Radio", Level.Error)));
        }
    }
}
