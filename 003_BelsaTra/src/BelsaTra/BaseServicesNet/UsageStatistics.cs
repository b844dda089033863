/*
 * Gathers usage statistics in process-wide memory and posts them as a text report. Report,
 * IncrementReport and AppendReport fill the string and int tables, and ReportAggregateValue feeds
 * one Aggregator per key. All of these share a single lock with the getters, GetReportString and
 * SendReports. GetReportString writes the mandatory fields first, then one "s:key=value" or
 * "i:key=value" line per entry; SendReports POSTs that text as UTF-8 and returns the server's
 * first response line. ResetInstance replaces all three tables with empty ones.
 */
namespace BelsaTra.BaseServicesNet
{
    using System.Collections.Generic;
    using System;
    using System.Net;
    using System.IO;
    using System.Security.Cryptography;
    using log4net;
    using global::BaseServicesNet.UsageStatistics;

    public class UsageStatistics
    {
        /// <summary>
        /// AppendReport checks this cap against the combined lengths of the old and new text.
        /// </summary>
        const int MAX_STR_VALUE_LENGTH = 4096;

        /// <summary>
        /// Overwrites any earlier value for the key; IncrementReport adds to it instead.
        /// </summary>
        public static void Report(string key, int value)
        {
            lock (staticLock)
            {
                logger.DebugFormat("Report i:{0}={1}", key, value);
                dictIntStatistics[key] = value;
            }
        }
        public static void Report(string key, string value)
        {
            lock (staticLock)
            {
                logger.DebugFormat("Report s:{0}={1}", key, value);
                dictStringStatistics[key] = value;
            }
        }

        /// <summary>
        /// A missing key starts at value, so IncrementReport("k") called twice gives 2.
        /// </summary>
        public static void IncrementReport(string key, int value = 1)
        {
            lock (staticLock)
            {
                if (dictIntStatistics.ContainsKey(key))
                {
                    logger.DebugFormat("IncrementReport {0} = {1}=>{2}", key, dictIntStatistics[key], dictIntStatistics[key] + value);
                    dictIntStatistics[key] += value;
                }
                else
                {
                    logger.DebugFormat("IncrementReport {0} = {1}", key, value);
                    dictIntStatistics[key] = value;
                }
            }
        }
        public static void AppendReport(string key, string value)
        {
            lock (staticLock)
            {
                logger.DebugFormat("AppendReport {0} += {1}", key, value);
                string oldValue;
                if (dictStringStatistics.TryGetValue(key, out oldValue))
                {
                    // An append that would pass the cap is dropped without notice; otherwise the
                    // parts are joined with a space, so "a" then "b" gives "a b". The first value
                    // for a key is stored as is, without the length check.
                    if (oldValue.Length + value.Length <= MAX_STR_VALUE_LENGTH)
                    {
                        oldValue += " ";
                        oldValue += value;
                        dictStringStatistics[key] = oldValue;
                    }
                }
                else
                {
                    dictStringStatistics.Add(key, value);
                }
            }
        }
        public static void ReportAggregateValue(string key, int value)
        {
            lock (staticLock)
            {
                logger.DebugFormat("ReportAggregateValue {0} += {1}", key, value);
                Aggregator foundAggregator;
                if (dictAggregatedStatistics.TryGetValue(key, out foundAggregator))
                {
                    foundAggregator.Add(value);
                }
                else
                {
                    // The first value creates the Aggregator through its one-value constructor.
                    dictAggregatedStatistics.Add(key, new Aggregator(value));
                }
            }
        }

        public static string GetStringValue(string key)
        {
            lock (staticLock)
            {
                string result = "";
                if (!dictStringStatistics.TryGetValue(key, out result))
                {
                    result = "";
                }
                return result;
            }
        }
        public static int GetIntValue(string key)
        {
            lock (staticLock)
            {
                // Keys never reported return -1.
                int result = -1;
                if (!dictIntStatistics.TryGetValue(key, out result))
                {
                    result = -1;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns false, with every output set to zero, when the key has no aggregator.
        /// </summary>
        public static bool TryGetAggregatedStatistics(string key, out int count, out int min, out int p15, out int p50, out int p85, out int max, out double avg)
        {
            lock (staticLock)
            {
                Aggregator foundAggregator;
                if (dictAggregatedStatistics.TryGetValue(key, out foundAggregator))
                {
                    foundAggregator.GetAggregatedValues(out count, out min, out p15, out p50, out p85, out max, out avg);
                    return true;
                }
                count=min=p15=p50=p85=max=0;
                avg=0;
                return false;
            }
        }

        /// <summary>
        /// The lock is held for the whole HTTP exchange, so other reporting calls wait until it
        /// ends. Any exception is logged and turns into an empty string.
        /// </summary>
        public static string SendReports(string requestUrl, UsageStatisticsMandatoryData mandatoryData, string supplementalOptimalRawData)
        {
            lock (staticLock)
            {
                try
                {
                    var req = WebRequest.Create(requestUrl);
                    HttpWebRequest httpReq = req as HttpWebRequest;
                    httpReq.UserAgent = "RS update";
                    httpReq.Method = "POST";

                    string reportStr = GetReportString(mandatoryData);
                    // Supplemental text is appended unchanged right after the last generated line,
                    // with no separator added.
                    if (supplementalOptimalRawData != null)
                    {
                        reportStr += supplementalOptimalRawData;
                    }

                    var byteArray = System.Text.Encoding.UTF8.GetBytes(reportStr);
                    using (var requestStream = httpReq.GetRequestStream())
                    {
                        requestStream.Write(byteArray, 0, byteArray.Length);
                    }

                    using (var response = httpReq.GetResponse())
                    {
                        var sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));

                        // Only the first line of the response body is returned.
                        string result = sr.ReadLine();
                        logger.DebugFormat("SendReports finished with successfully with response from server: {0}", result);

                        return result;
                    }
                }
                catch (Exception)
                {
                    logger.Error("SendReports caused an ERROR!");
                }
            }
            return "";
        }

        public static string GetReportString(UsageStatisticsMandatoryData mandatoryData)
        {
            lock (staticLock)
            {
                var md5 = MD5.Create();
                // The user id goes into the report only as its MD5 digest, written as 32 uppercase
                // hex digits after "s:u=".
                var idBytes = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(mandatoryData.UserId));
                System.Text.StringBuilder retVal = new System.Text.StringBuilder("s:u=");
                foreach (var b in idBytes)
                {
                    retVal.AppendFormat("{0:X02}", b);
                }
                retVal.Append("\n");

                retVal.AppendFormat("s:vw={0}\n", mandatoryData.View);
                retVal.AppendFormat("s:v={0}\n", mandatoryData.Version);

                retVal.AppendFormat("i:ud={0}\n", mandatoryData.UsageDuration);
                retVal.AppendFormat("i:uc={0}\n", mandatoryData.UsageCounter);

                foreach (var kv in dictStringStatistics)
                {
                    retVal.AppendFormat("s:{0}={1}\n", kv.Key, kv.Value);
                }
                foreach (var kv in dictIntStatistics)
                {
                    retVal.AppendFormat("i:{0}={1}\n", kv.Key, kv.Value);
                }
                foreach (var kv in dictAggregatedStatistics)
                {
                    // Aggregated entries are sent as string lines in Aggregator's seven-field
                    // format, such as "s:k=10 1 2 6 9 10 5.5".
                    retVal.AppendFormat("s:{0}={1}\n", kv.Key, kv.Value.ToString());
                }
                return retVal.ToString();
            }
        }

        /// <summary>
        /// Swaps in new empty tables; all earlier values and Aggregators are discarded.
        /// </summary>
        public static void ResetInstance()
        {
            lock (staticLock)
            {
                dictIntStatistics = new Dictionary<string, int>();
                dictStringStatistics = new Dictionary<string, string>();
                dictAggregatedStatistics = new Dictionary<string, Aggregator>();
            }
        }

        static Dictionary<string, int> dictIntStatistics = new Dictionary<string, int>();
        static Dictionary<string, string> dictStringStatistics = new Dictionary<string, string>();
        static Dictionary<string, Aggregator> dictAggregatedStatistics = new Dictionary<string, Aggregator>();

        static object staticLock = new object();
        static ILog logger = LogManager.GetLogger("UsageStatistics");
    }

    /// <summary>
    /// Carries the fields GetReportString writes first: hashed user id, view, version, usage
    /// duration and usage counter.
    /// </summary>
    public class UsageStatisticsMandatoryData
    {
        public string UserId { get; set; }
        public int View { get; set; }
        public string Version { get; set; }
        public int UsageDuration { get; set; }// total duration in seconds
        public int UsageCounter { get; set; }
    }
}
