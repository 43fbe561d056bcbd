/*
 * Downloads one URL into a local file in a single blocking call. StartDownload sends a GET, opens
 * the target file only once a response has arrived, and copies the response body into it. Errors
 * are not reported: a caller can tell a failure only by checking the file afterwards.
 */
using System;
using System.Net;
using System.IO;

namespace GalvoVik
{
    public class FileDownloader
    {
        public FileDownloader(string documentUrl, string fileName)
        {
            _DocumentUrl = documentUrl;
            _FileName = fileName;
        }

        //-------------------------------------
        // 公開 Methods
        //-------------------------------------
        public void StartDownload()
        {
            Stream stream = null;
            FileStream file = null;
            // Any failure in request, response or writing is swallowed; no file is left behind.
            try
            {
                HttpWebRequest fileReq = (HttpWebRequest)WebRequest.Create(_DocumentUrl);
                HttpWebResponse fileResp = (HttpWebResponse)fileReq.GetResponse();

                stream = fileResp.GetResponseStream();
                // FileMode.Create truncates an existing file, so it is opened only after
                // GetResponse succeeds. A request that fails or gets an error status leaves any
                // earlier file with that name as it was.
                file = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
                stream.CopyTo(file);
            }
            catch
            {
                if (file != null)
                {
                    file.Close();
                    // Setting the variable to null stops finally from closing the stream a second
                    // time. The stream is closed before Delete so that the open handle cannot
                    // block the delete.
                    file = null;
                    File.Delete(_FileName);
                }
            }
            finally
            {
                if (file != null)
                    file.Close();
                if (stream != null)
                    stream.Close();
            }
        }

        //-------------------------------------
        // 變數區
        //-------------------------------------
        private string _DocumentUrl = string.Empty;
        private string _FileName = string.Empty;
    }
}
