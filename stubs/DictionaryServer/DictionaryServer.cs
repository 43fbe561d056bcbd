// Stand-in for the online dictionary, sound and update sites that LearningEnglish calls; not the
// real sites. An HTTP server on 127.0.0.1 that answers requests sent to it as a proxy: the
// dictionary page for a word of dictionary.txt, one PNG per phonetic symbol, the word's sound
// spoken by espeak-ng, and the latest version for the update check.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DictionaryServer
{
    public class DictionaryServer
    {
        public const string PhoneticUrl = "http://tw.dictionary.yahoo.com/phonetic/";

        private TcpListener myListener;
        private string myVersion;
        private Dictionary<string, Entry> myEntries = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);

        class Entry
        {
            public string Heading;
            public string[] KK = new string[0];
            public string[] DJ = new string[0];
            public StringBuilder Types = new StringBuilder();
        }

        public DictionaryServer(int port, string version, string dataFile)
        {
            myVersion = version;
            Load(dataFile);
            myListener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)myListener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            myListener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            myListener.Stop();
        }

        void Load(string dataFile)
        {
            Entry entry = null;
            bool typeOpen = false;
            foreach (string raw in File.ReadAllLines(dataFile, Encoding.UTF8))
            {
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                if (line.Length == 0 || line.StartsWith("#") || colon < 0)
                    continue;
                string key = line.Substring(0, colon);
                string value = line.Substring(colon + 1).Trim();
                // A new word or word type closes the list of the type before it.
                if (typeOpen && (key == "word" || key == "type"))
                {
                    entry.Types.Append("</ol>");
                    typeOpen = false;
                }
                if (key == "word")
                {
                    entry = new Entry();
                    entry.Heading = value;
                    int sup = value.IndexOf("<sup>");
                    myEntries[sup >= 0 ? value.Substring(0, sup) : value] = entry;
                }
                else if (key == "KK")
                    entry.KK = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                else if (key == "DJ")
                    entry.DJ = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                else if (key == "type")
                {
                    entry.Types.AppendFormat("<div class=pcixin>{0}</div><ol>", value);
                    typeOpen = true;
                }
                else if (key == "meaning")
                {
                    string[] parts = value.Split('|');
                    entry.Types.AppendFormat("<li><div class=pexplain>{0}</div>", parts[0].Trim());
                    for (int i = 1; i < parts.Length; i++)
                        entry.Types.AppendFormat("<span id=dropdownid>{0}</span>", parts[i].Trim());
                    entry.Types.Append("</li>");
                }
            }
            if (typeOpen)
                entry.Types.Append("</ol>");
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = myListener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
                }
            }
            catch (SocketException)
            {
                // Stop() ends the listener.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
                    string host = string.Empty;
                    string header;
                    while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                    {
                        if (header.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                            host = header.Substring(5).Trim();
                    }
                    if (request.Length < 2)
                        return;
                    // A proxy request names the whole address; a direct one only its path.
                    Uri uri = request[1].StartsWith("http://") ? new Uri(request[1]) : new Uri("http://" + host + request[1]);

                    string contentType;
                    byte[] body = Answer(uri, out contentType);
                    string head = body == null
                        ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n"
                        : string.Format("HTTP/1.1 200 OK\r\nContent-Type: {0}\r\nContent-Length: {1}\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n", contentType, body.Length);
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    if (body != null)
                        stream.Write(body, 0, body.Length);
                    stream.Flush();
                }
            }
            catch (IOException)
            {
            }
        }

        byte[] Answer(Uri uri, out string contentType)
        {
            contentType = "text/html; charset=utf-8";
            string path = Uri.UnescapeDataString(uri.AbsolutePath);
            if (uri.Host == "tw.dictionary.yahoo.com" && path == "/search")
            {
                string word = string.Empty;
                foreach (string pair in uri.Query.TrimStart('?').Split('&'))
                {
                    if (pair.StartsWith("p="))
                        word = Uri.UnescapeDataString(pair.Substring(2).Replace('+', ' '));
                }
                return Encoding.UTF8.GetBytes(Page(word.Trim()));
            }
            if (uri.AbsoluteUri.StartsWith(PhoneticUrl) && path.EndsWith(".png"))
            {
                contentType = "image/png";
                string hex = path.Substring(path.LastIndexOf('/') + 1);
                return Symbol(hex.Substring(0, hex.Length - 4));
            }
            if (uri.Host == "cdict.giga.net.tw" && path.StartsWith("/sound/") && path.EndsWith(".wav"))
            {
                string word = Path.GetFileNameWithoutExtension(path);
                if (!myEntries.ContainsKey(word))
                    return null;
                contentType = "audio/wav";
                return Speak(word);
            }
            if (uri.Host == "updates.example" && path == "/Program/LearningEnglish.ver")
            {
                contentType = "text/plain";
                return Encoding.ASCII.GetBytes(myVersion + "\r\n");
            }
            return null;
        }

        string Page(string word)
        {
            Entry entry;
            StringBuilder page = new StringBuilder("<html><head><meta charset=utf-8></head><body>");
            if (myEntries.TryGetValue(word, out entry))
            {
                page.AppendFormat("<blockquote>\n\t<h2>{0}<span onclick=\"ToggleDisplay(this)\" class=sound>發音</span></h2>\n", entry.Heading);
                page.AppendFormat("<div class=ptitle>KK: [{0}]<br>DJ: [{1}]<br></div>\n", Images(entry.KK), Images(entry.DJ));
                page.Append(entry.Types.ToString());
                page.Append("\n</blockquote>");
            }
            else
            {
                page.AppendFormat("<p>查無 {0} 的結果</p>", WebUtility.HtmlEncode(word));
            }
            return page.Append("</body></html>").ToString();
        }

        static string Images(string[] symbols)
        {
            StringBuilder images = new StringBuilder();
            foreach (string symbol in symbols)
            {
                images.Append("<img src=\"").Append(PhoneticUrl);
                foreach (char c in symbol)
                    images.Append(((int)c).ToString("X4"));
                images.Append(".png\">");
            }
            return images.ToString();
        }

        static byte[] Symbol(string hex)
        {
            StringBuilder symbol = new StringBuilder();
            for (int i = 0; i + 4 <= hex.Length; i += 4)
                symbol.Append((char)Convert.ToInt32(hex.Substring(i, 4), 16));

            using (Font font = new Font(FontFamily.GenericSansSerif, 9))
            using (Bitmap bitmap = new Bitmap(7 * symbol.Length + 4, 16))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (MemoryStream png = new MemoryStream())
            {
                g.Clear(Color.Transparent);
                g.DrawString(symbol.ToString(), font, Brushes.DarkGreen, 0, 0);
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        static byte[] Speak(string word)
        {
            string file = Path.GetTempFileName();
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("espeak-ng", "-w \"" + file + "\" \"" + word + "\"");
                info.UseShellExecute = false;
                using (Process process = Process.Start(info))
                    process.WaitForExit();
                return File.ReadAllBytes(file);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
