/*
 * Checks a condition and logs a fatal message to the Common logger when it fails. With a debugger
 * attached it breaks and then continues; otherwise it throws a plain Exception.
 */
using log4net;
using System;

namespace Utils
{
    public class DebugUtil
    {
        public static void Assert( bool condition, string optionalMessage = "" )
        {
            if ( !condition )
            {
                string message = String.Format( "DebugUtil.Assert failed: {0}", optionalMessage );
                ILog log = log4net.LogManager.GetLogger("Common");
                log.Fatal( message );

                if ( System.Diagnostics.Debugger.IsAttached )
                    System.Diagnostics.Debugger.Break();
                else
                    throw new Exception( message );
            }
        }
    }
}
