/*
 * Routes application messages to named log4net loggers. A lazily created single Logger instance
 * picks the logger by method and maps the application's LogLevels onto log4net levels.
 * FileAppenderCurrentDate is a file appender that puts the current time into each file name it
 * opens, so each opening writes a new file.
 */
using log4net;
using log4net.Layout;
// ReSharper disable UnusedMember.Local

namespace BelsaTra.Utils
{
    /// <summary>
    /// This class helps to log data in different ways
    /// </summary>
    public class Logger
    {
        private static Logger me = null;
        private static ILog tormeraGUILog = LogManager.GetLogger("TormeraGUI");
        private static ILog dialogAPILog = LogManager.GetLogger("DialogAPI");
        private static ILog tormeraNotifierLog = LogManager.GetLogger("TormeraNotifier");

        /// <summary>
        /// These loggers are public so callers can write to them directly, without going through
        /// Logger.
        /// </summary>
        public static ILog qaRadioLog = LogManager.GetLogger("QA.Radio");
        public static ILog qaBroadcastStreamLog = LogManager.GetLogger("QA.BroadcastStream");
        public static ILog autoLoadLog = LogManager.GetLogger("AutoLoad");

        private Logger() {}

        public static Logger Instance()
        {
            return me ?? (me = new Logger());
        }

        public void DialogAPILog(LogLevels level, string text)
        {
            this.WriteData(dialogAPILog, level, text);
        }

        public void TormeraNotifierLog(LogLevels level, string text)
        {
            this.WriteData(tormeraNotifierLog, level, text);
        }
            
        public void WriteLog(LogLevels level, string text)
        {
            this.WriteData(tormeraGUILog, level, text);
        }

        /// <summary>
        /// Detail and Verbose both become Debug events and are told apart only by their text
        /// prefix. None, and any value without a case, logs nothing.
        /// </summary>
        private void WriteData(ILog logger, LogLevels level, string text)
        {
            switch(level)
            {
                case LogLevels.Error:
                    logger.Error(text);
                    break;
                case LogLevels.Warning:
                    logger.Warn(text);
                    break;
                case LogLevels.Info:
                    logger.Info(text);
                    break;
                case LogLevels.Debug:
                    logger.Debug(text);
                    break;
                case LogLevels.Detail:
                    logger.Debug("|Detail| " + text); // log4net doesn't know detail
                    break;
                case LogLevels.Verbose:
                    logger.Debug("|Verbose| " + text); // log4net doesn't know verbose
                    break;
                case LogLevels.None:
                    break;
            }
        }
    }

    public class FileAppenderCurrentDate : log4net.Appender.FileAppender
    {
        protected override void OpenFile(string fileName, bool append)
        {
            // Example: a configured logs\gui.log is opened as logs\gui_ followed by the local date
            // and time to the second, then .log.
            string dirName = System.IO.Path.GetDirectoryName(fileName);
            string name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string extension = System.IO.Path.GetExtension(fileName);

            string ts = System.DateTime.Now.ToString("yyyMMdd_HHmmss");

            string tsFilename = System.IO.Path.Combine(dirName, string.Format("{0}_{1}{2}", name, ts, extension));

            // Two openings within the same second produce the same name, and the append flag then
            // decides whether the earlier content is kept.
            base.OpenFile(tsFilename, append);
        }



    }
}
