/*
 * Tests HttpFileUploader against a loopback server that parses its multipart body. Also checks
 * that ProfileUploader logs nothing from its logger for an unreachable host or a missing profile
 * file.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using BelsaTra.Utils;
using Xunit;

namespace Tests
{
    public class UploadTests
    {
        [Fact]
        public void HttpFileUploaderPostsParametersAndFileAsMultipartFormData()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "profile line 1\r\nline 2");
            string received = null;
            using (var server = new LoopbackServer(request =>
            {
                // a standard multipart/form-data reader
                var content = new StreamContent(request.InputStream);
                // The boundary is part of the request's Content-Type, so it must be copied for the
                // parser to split the parts.
                content.Headers.TryAddWithoutValidation("Content-Type", request.ContentType);
                var parts = content.ReadAsMultipartAsync().Result.Contents;
                received = string.Join("|", parts.Select(p => p.Headers.ContentDisposition.Name.Trim('"') + "=" + p.ReadAsStringAsync().Result));
                return "stored";
            }))
            {
                var uploader = new HttpFileUploader(server.Url);
                uploader.Parameters.Add("uuid", "u-1");
                uploader.Parameters.Add("timestamp", "2026-12-18");
                uploader.Files.Add("profile", file);

                string answer = null;
                // A WebException is swallowed so that a failing handler shows up through
                // server.Error, the more telling assertion, instead of as a transport error.
                try
                {
                    answer = uploader.Upload();
                }
                catch (System.Net.WebException)
                {
                }
                Assert.Null(server.Error);
                Assert.Equal("stored", answer);
            }
            // Parameters arrive in insertion order before the file part, and the file's text, CRLF
            // included, is sent unchanged.
            Assert.Equal("uuid=u-1|timestamp=2026-12-18|profile=profile line 1\r\nline 2", received);
            File.Delete(file);
        }

        [Fact]
        public void ProfileUploaderEndsQuietlyWhenItsHostIsUnreachable()
        {
            var appender = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(appender);
            string file = Path.GetTempFileName();

            ProfileUploader.UploadProfile(file, "u-1");
            ProfileUploader.UploadProfile(Path.Combine(Path.GetTempPath(), "missing-profile"), "u-2");
            // Gives any work started by the two calls time to finish and log before the events are
            // read.
            Thread.Sleep(1000);

            Assert.DoesNotContain(appender.GetEvents(), e => e.LoggerName == "ProfileUploader");
            File.Delete(file);
            // Removes the memory appender so later tests do not log into it.
            log4net.LogManager.GetRepository().ResetConfiguration();
        }
    }
}
