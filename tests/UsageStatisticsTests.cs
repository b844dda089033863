/*
 * Tests the static usage-statistics store: int, string and aggregated values by key, the report
 * text built from them, and posting that text. The store is process-wide, so each test starts from
 * a reset.
 */
using System.IO;
using BelsaTra.BaseServicesNet;
using Xunit;

namespace Tests
{
    public class UsageStatisticsTests
    {
        private static readonly UsageStatisticsMandatoryData Mandatory =
            new UsageStatisticsMandatoryData { UserId = "user", View = 2, Version = "1.0", UsageDuration = 60, UsageCounter = 3 };

        public UsageStatisticsTests()
        {
            UsageStatistics.ResetInstance();
        }

        [Fact]
        public void ReportsAreStoredIncrementedAndAppended()
        {
            UsageStatistics.Report("runs", 5);
            UsageStatistics.IncrementReport("runs");
            // Incrementing a missing key starts from 0, so "clicks" ends at 3, while "runs" goes
            // from 5 to 6.
            UsageStatistics.IncrementReport("clicks", 3);
            UsageStatistics.Report("skin", "dark");
            UsageStatistics.AppendReport("skin", "blue");
            UsageStatistics.AppendReport("sites", "a");
            UsageStatistics.Report("long", new string('x', 4095));
            // Appending joins values with a space, but a value already at 4095 characters does not
            // grow, as the length check below shows.
            UsageStatistics.AppendReport("long", "yz");

            Assert.Equal(6, UsageStatistics.GetIntValue("runs"));
            Assert.Equal(3, UsageStatistics.GetIntValue("clicks"));
            Assert.Equal(-1, UsageStatistics.GetIntValue("none"));
            Assert.Equal("dark blue", UsageStatistics.GetStringValue("skin"));
            Assert.Equal("a", UsageStatistics.GetStringValue("sites"));
            Assert.Equal(4095, UsageStatistics.GetStringValue("long").Length);
            Assert.Equal("", UsageStatistics.GetStringValue("none"));

            UsageStatistics.ResetInstance();
            Assert.Equal(-1, UsageStatistics.GetIntValue("runs"));
        }

        [Fact]
        public void AggregatedValuesKeepAtMost128()
        {
            for (int i = 200; i > 0; i--)
                UsageStatistics.ReportAggregateValue("load", i);

            int count, min, p15, p50, p85, max;
            double avg;
            Assert.True(UsageStatistics.TryGetAggregatedStatistics("load", out count, out min, out p15, out p50, out p85, out max, out avg));
            // Only the last 128 values, 73 to 200, remain. Percentile p takes sorted index floor(p
            // × 128), so 0.15 gives 73 + 19 = 92, and the average is (73 + 200) / 2 = 136.5.
            Assert.Equal(new[] { 128, 73, 92, 137, 181, 200 }, new[] { count, min, p15, p50, p85, max });
            Assert.Equal(136.5, avg);
            Assert.False(UsageStatistics.TryGetAggregatedStatistics("none", out count, out min, out p15, out p50, out p85, out max, out avg));
            Assert.Equal(0, count);
        }

        [Fact]
        public void ReportStringListsMandatoryThenStringIntAndAggregatedValues()
        {
            UsageStatistics.Report("skin", "dark");
            UsageStatistics.Report("runs", 5);
            for (int i = 1; i <= 10; i++)
                UsageStatistics.ReportAggregateValue("load", i);

            // Mandatory fields come first, with the user id as 32 hex digits rather than as given.
            // Aggregates read count, min, p15, p50, p85, max and average, so 1 to 10 gives 10 1 2
            // 6 9 10 5.5.
            Assert.Equal("s:u=EE11CBB19052E40B07AAC0CA060C23EE\ns:vw=2\ns:v=1.0\ni:ud=60\ni:uc=3\n" +
                         "s:skin=dark\ni:runs=5\ns:load=10 1 2 6 9 10 5.5\n", UsageStatistics.GetReportString(Mandatory));
        }

        [Fact]
        public void SendReportsPostsTheReportAndReturnsTheFirstLineOfTheAnswer()
        {
            UsageStatistics.Report("runs", 1);
            string body = null, agent = null, method = null;
            using (var server = new LoopbackServer(request =>
            {
                body = new StreamReader(request.InputStream).ReadToEnd();
                agent = request.UserAgent;
                method = request.HttpMethod;
                return "OK\nsecond line";
            }))
            {
                // The result is only the first line of the answer. The body sent is the report
                // text with the extra string appended, and the report is still there afterwards.
                Assert.Equal("OK", UsageStatistics.SendReports(server.Url, Mandatory, "extra=1"));
            }
            Assert.Equal("POST", method);
            Assert.Equal("RS update", agent);
            Assert.Equal(UsageStatistics.GetReportString(Mandatory) + "extra=1", body);
            // Nothing listens on a fresh free port, so the failed send returns an empty string
            // instead of throwing.
            Assert.Equal("", UsageStatistics.SendReports("http://127.0.0.1:" + LoopbackServer.FreePort() + "/", Mandatory, null));
        }
    }
}
