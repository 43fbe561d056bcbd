/*
 * Fetches an image over HTTP, optionally through a proxy, and decodes it into a Bitmap.
 * StartDownload is the entry point: it checks the URL given to a constructor, raises
 * DownloadStarting, does the request and decode, updates the public status flags and raises
 * DownloadCompleted with the outcome before returning the bitmap or null. FileName takes the last
 * path segment of the same URL, and setting ProxyUri routes the request through a proxy. ReadFully
 * is a standalone helper that drains any stream into a byte array of exactly the bytes read.
 */
using System;
using System.Net;
using System.IO;
using System.Drawing;

namespace GalvoVik
{
    public class BitmapDownloader
    {
        public BitmapDownloader(string documentUrl)
        {
            _DocumentUrl = documentUrl;
        }

        public BitmapDownloader(string documentUrl , string proxyUri)
        {
            _DocumentUrl = documentUrl;
            ProxyUri = proxyUri;
        }

        //-------------------------------------
        // 公開 Methods
        //-------------------------------------
        public Bitmap StartDownload()
        {
            // An empty URL is rejected before any flag changes or event fires; a null URL fails
            // here with a NullReferenceException instead.
            if (_DocumentUrl.Equals(string.Empty))
            {
                throw (new ArgumentException("Please supply a document url."));
            }

            // _IsStarted is set on the first call and is never cleared, so it only records that a
            // download was attempted.
            _IsStarted = true;

            if (DownloadStarting != null)
                DownloadStarting(this);

            _IsDownloading = true;
            _IsDownloadSuccessful = false;
            Stream stream = null;

            Bitmap image = null;
            // Any failure in proxy setup, request, response or image decoding is swallowed; the
            // caller gets null, _IsDownloadSuccessful stays false and DownloadCompleted reports it.
            try
            {
                try
                {
                    IWebProxy proxy = null;
                    // Null and empty both mean a direct connection; the default ProxyUri is empty.
                    if (this.ProxyUri != null && this.ProxyUri != string.Empty)
                    {
                        // The true argument makes local addresses bypass the proxy; the proxy is
                        // given the current user's default credentials.
                        proxy = new WebProxy(ProxyUri, true);
                        proxy.Credentials = CredentialCache.DefaultCredentials;
                    }

                    // Create a WebRequest to get the file
                    HttpWebRequest fileReq = (HttpWebRequest)WebRequest.Create(_DocumentUrl);
                    if(proxy != null )
                        fileReq.Proxy = proxy;

                    // GetResponse throws on an HTTP error status as well as on a network failure,
                    // so both end in the catch below.
                    HttpWebResponse fileResp = (HttpWebResponse)fileReq.GetResponse();

                    stream = fileResp.GetResponseStream();

                    // A response that does not decode as an image throws here and also ends in the
                    // catch.
                    image = (Bitmap)Image.FromStream(stream);
                    stream.Close();

                    _IsDownloadSuccessful = true;
                    // _IsDownloading is cleared here on success and in the catch on a failure.
                    _IsDownloading = false;

                    if (DownloadCompleted != null)
                        DownloadCompleted(this, _IsDownloadSuccessful);

                }
                catch
                {
                    _IsDownloadSuccessful = false;
                    _IsDownloading = false;

                    if (DownloadCompleted != null)
                        DownloadCompleted(this, _IsDownloadSuccessful);
                }
            }
            finally
            {
                // Closes the stream when decoding or a later step threw; on success it was already
                // closed above.
                if (stream != null)
                    stream.Close();
            }

            // Null whenever the download failed, so callers must check the result or
            // _IsDownloadSuccessful.
            return image;
        }

        /// <summary>
        /// Reads to end of stream into a buffer that doubles when full, then returns a copy trimmed
        /// to the bytes read. With initialLength 4 and a 5-byte stream, the first Read fills 4
        /// bytes, ReadByte gets the fifth, the buffer grows to 8, the next Read returns 0 and a
        /// 5-byte array is returned.
        /// </summary>
        public byte[] ReadFully(Stream stream, int initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }

            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += chunk;

                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    // Probing one byte tells a full buffer apart from end of stream, so a stream
                    // exactly as long as the buffer is returned without growing or copying.
                    int nextByte = stream.ReadByte();

                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        return buffer;
                    }

                    // Nope. Resize the buffer, put in the byte we've just
                    // read, and contiue
                    byte[] newBuffer = new byte[buffer.Length * 2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte)nextByte;
                    buffer = newBuffer;
                    read++;
                }
            }
            // Buffer is now too big. Shrink it.
            byte[] ret = new byte[read];
            Array.Copy(buffer, ret, read);
            return ret;
        }

        public string FileName
        {
            get
            {
                if (_DocumentUrl.Equals(string.Empty))
                {
                    throw (new ArgumentException("Please supply a document url."));
                }

                // LastIndexOf gives -1 when there is no slash, so the start becomes 0 and the
                // whole URL is returned; for "dir/img.png" the start is 4 and the result
                // "img.png". A URL ending in a slash yields an empty string.
                int length = _DocumentUrl.LastIndexOf("/") + 1;
                int total = _DocumentUrl.Length - length;

                return _DocumentUrl.Substring(length, total);
            }
        }

        public string ProxyUri
        {
            get { return proxyUri; }
            set { proxyUri = value; }
        }

        //-------------------------------------
        // 事件
        //-------------------------------------

        public delegate void _delDownloadStarting(BitmapDownloader downloader);
        public event _delDownloadStarting DownloadStarting;

        public delegate void _delDownloadCompleted(BitmapDownloader downloader, bool isSuccess);
        public event _delDownloadCompleted DownloadCompleted;

        //-------------------------------------
        // 變數區
        //-------------------------------------
        public bool _IsDownloading = false;
        public bool _IsDownloadSuccessful = false;
        public bool _IsStarted = false;

        private string _DocumentUrl = string.Empty;
        private string proxyUri = string.Empty;

    }
}
