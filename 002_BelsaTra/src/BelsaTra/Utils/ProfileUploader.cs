/*
 * Uploads a profiling file without blocking the caller. UploadProfile starts a new thread for each
 * call, and that thread checks that the file exists, asks a server whether to upload, and then
 * posts the file with the uuid and a local timestamp. Every failure on that thread is caught and
 * logged, so the caller never sees a result or an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using log4net;

namespace BelsaTra.Utils
{
    public class ProfileUploader
    {
        private string path;
        private string uuid;

        public static void UploadProfile(string path, string uuid)
        {
            ProfileUploader uploader = new ProfileUploader(path, uuid);
            // IsBackground is left false, so this thread can keep the process alive until the
            // check and the upload end.
            Thread uploadThread = new Thread(uploader.TryUpload);
            uploadThread.Start();
        }

        private ProfileUploader(string path, string uuid)
        {
            this.path = path;
            this.uuid = uuid;
        }

        private void TryUpload()
        {
            try
            {
                if (!File.Exists(path))
                {
                    return;
                }
                if (!ShouldUpload())
                {
                    return;
                }
                Upload();
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(GetType().Name);
                log.Error("Unexpected exception: " + ex);
            }
        }

        /// <summary>
        /// Any response that downloads without an exception counts as a yes, and the body is never
        /// inspected. Any error, including an HTTP error status, means no upload.
        /// </summary>
        private bool ShouldUpload()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadString("http://masterdb.example/should_upload_profile.php");
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private void Upload()
        {
            string url = "http://masterdb.example/upload_profile.php";
            HttpFileUploader uploader = new HttpFileUploader(url);
            uploader.Parameters.Add("uuid", uuid);
            // The format has no colons or spaces, so the value can be used as text in file names.
            uploader.Parameters.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd_HH_mm_ss"));
            uploader.Files.Add("profile", path);
            uploader.Upload();
        }
    }
}
