/*
 * Blocks the calling thread until a state file names an expected value. It polls the file once a
 * second and logs each wait to the Profile logger.
 */
using System;
using System.IO;
using System.Threading;
using log4net;

namespace BelsaTra.Utils
{
    public class WaitTool
    {
        public static void WaitForState(string triggerState, string continueState)
        {
            // The relative path is resolved against the process's current directory, and the file
            // is re-read on every poll; while it is absent, the state is empty.
            string waitFilePath = "tormera_wait_state.txt";
            string currentState = File.Exists(waitFilePath) ? File.ReadAllText(waitFilePath).Trim() : "";

            // A null triggerState means always wait. Otherwise the wait happens only if the file
            // currently holds triggerState, and any other content returns at once.
            if (triggerState == null || currentState == triggerState)
            {
                while (true)
                {
                    if (currentState == continueState)
                    {
                        return;
                    }
                    LogManager.GetLogger("Profile")
                        .InfoFormat("Waiting for tormera_wait_state to become: {0}", continueState);
                    Thread.Sleep(1000);
                    currentState = File.Exists(waitFilePath) ? File.ReadAllText(waitFilePath).Trim() : "";
                }
            }
        }
    }
}
