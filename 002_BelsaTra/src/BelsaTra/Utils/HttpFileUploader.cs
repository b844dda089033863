/*
 * Builds a multipart/form-data POST body in memory from name/value parameters and from files read
 * off disk, sends it to the URL given at construction, and returns the response body as text.
 * Upload calls CreateRequestStream, which rebuilds the shared requestDataStream and boundaryBytes
 * fields. That body is an opening boundary, then each parameter and each file followed by another
 * boundary, and finally the last boundary rewritten as the closing one. The whole body, file
 * contents included, is held in memory before sending.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace BelsaTra.Utils
{
    public class HttpFileUploader
    {
        private string url;
        private NameValueCollection parameters;
        private NameValueCollection files;
        private string boundary;
        private byte[] boundaryBytes;
        private MemoryStream requestDataStream;

        public HttpFileUploader(string url)
        {
            this.url = url;
            files = new NameValueCollection();
            parameters = new NameValueCollection();
            // The boundary comes from the current tick count in hex. Boundary can replace it, and
            // since boundaryBytes is rebuilt on each Upload, a new value applies to the next call.
            boundary = "----------------------------" + System.DateTime.Now.Ticks.ToString("x");
        }

        public NameValueCollection Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        public NameValueCollection Files
        {
            get { return files; }
            set { files = value; }
        }

        public string Boundary
        {
            get { return boundary; }
            set { boundary = value; }
        }

        public string Upload()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;

            using (Stream requestDataStream = CreateRequestStream())
            {
                // ContentLength is set from the finished body before the request stream is opened,
                // as HttpWebRequest requires.
                request.ContentLength = requestDataStream.Length;

                using (Stream streamer = request.GetRequestStream())
                {
                    byte[] data = new byte[requestDataStream.Length];
                    // CreateRequestStream has reset Position to 0, so this single read copies the
                    // whole in-memory body.
                    requestDataStream.Read(data, 0, data.Length);
                    streamer.Write(data, 0, data.Length);
                }
            }

            // Non-success HTTP statuses surface as a WebException from GetResponse rather than as
            // a returned string.
            using (WebResponse response = request.GetResponse())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    return reader.ReadToEnd();
                }
            }
        }

        private Stream CreateRequestStream()
        {
            requestDataStream = new MemoryStream();
            // Each boundary is written with a leading CRLF, so the body starts with "\r\n--" +
            // boundary + "\r\n", and each part's content runs up to the next CRLF.
            boundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

            AddBoundary();

            foreach (string name in Parameters.Keys)
            {
                AddParameter(name, Parameters[name]);
                AddBoundary();
            }

            foreach (string name in Files.Keys)
            {
                AddFile(name, Files[name]);
                AddBoundary();
            }

            // the last boundary closes the body: --boundary--
            requestDataStream.SetLength(requestDataStream.Length - 2);
            // Truncating two bytes removes the last boundary's trailing CRLF, and appending
            // "--\r\n" gives "\r\n--" + boundary + "--\r\n". With no parameters or files, that
            // line is the entire body.
            requestDataStream.Write(Encoding.ASCII.GetBytes("--\r\n"), 0, 4);

            requestDataStream.Position = 0;

            return requestDataStream;
        }

        private void AddBoundary()
        {
            requestDataStream.Write(boundaryBytes, 0, boundaryBytes.Length);
        }

        private void AddParameter(string name, string value)
        {
            // Names and values are inserted as given, with no escaping, and encoded as UTF-8.
            string template = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
            template = string.Format(template, name, value);
            byte[] dataBytes = Encoding.UTF8.GetBytes(template);
            requestDataStream.Write(dataBytes, 0, dataBytes.Length);
        }

        private void AddFile(string name, string filename)
        {
            // filename is written as passed, path included, and the content type is always
            // application/octet-stream. FileShare.ReadWrite lets the file be read while other
            // handles have it open for writing.
            string header = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
            header = string.Format(header, name, filename);
            byte[] headerbytes = Encoding.UTF8.GetBytes(header);
            requestDataStream.Write(headerbytes, 0, headerbytes.Length);

            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] buffer = new byte[16384];
                int bytesRead = 0;

                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    requestDataStream.Write(buffer, 0, bytesRead);
                }
            }
        }
    }
}
