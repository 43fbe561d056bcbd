/*
 * Tests the GalvoVik download and string helpers with xUnit. The downloads use addresses that the
 * DictionaryServer stub either answers or refuses, and the base class exposes that server as
 * Server. The string tests run ParseString on a piece of dictionary HTML that ends in an unclosed
 * tag.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using GalvoVik;
using Xunit;

namespace LearningEnglish.Tests
{
    public class GalvoVikTests : Harness
    {
        /// <summary>
        /// 025B is the four-digit hex of one character, the form that the server's image handler
        /// turns back into a PNG, so requesting this address returns a 200 with an image body.
        /// </summary>
        const string Symbol = DictionaryServer.DictionaryServer.PhoneticUrl + "025B.png";

        [Fact]
        public void BitmapDownloaderReturnsTheImageAndFiresItsEventsWithAndWithoutAProxy()
        {
            string proxy = "http://127.0.0.1:" + Server.Port;
            foreach (BitmapDownloader downloader in new[] { new BitmapDownloader(Symbol), new BitmapDownloader(Symbol, proxy) })
            {
                if (downloader.ProxyUri != string.Empty)
                    WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
                bool started = false, completed = false;
                downloader.DownloadStarting += delegate { started = true; };
                downloader.DownloadCompleted += delegate(BitmapDownloader d, bool ok) { completed = ok; };

                Bitmap image = downloader.StartDownload();

                Assert.NotNull(image);
                Assert.True(image.Width > 0);
                Assert.True(started && completed);
                Assert.True(downloader._IsDownloadSuccessful);
                Assert.False(downloader._IsDownloading);
            }
        }

        [Fact]
        public void BitmapDownloaderFailsWithNullOrRefusesAnEmptyUrl()
        {
            // The host matches but the path is neither /search nor under /phonetic/, so the server
            // answers 404 and the download is expected to give null and report false.
            BitmapDownloader missing = new BitmapDownloader("http://tw.dictionary.yahoo.com/nothing.png");
            bool? completed = null;
            missing.DownloadCompleted += delegate(BitmapDownloader d, bool ok) { completed = ok; };
            Assert.Null(missing.StartDownload());
            Assert.Equal(false, completed);
            Assert.False(missing._IsDownloadSuccessful);
            Assert.False(missing._IsDownloading);

            // An empty URL is expected to throw ArgumentException from StartDownload before the
            // download counts as started, and from FileName as well.
            BitmapDownloader empty = new BitmapDownloader(string.Empty);
            Assert.Throws<ArgumentException>(() => empty.StartDownload());
            Assert.False(empty._IsStarted);
            Assert.Throws<ArgumentException>(() => empty.FileName);
        }

        [Fact]
        public void FileNameAndReadFully()
        {
            // FileName is expected to be the text after the last slash: the whole string when
            // there is no slash, and empty when the URL ends in one.
            Assert.Equal("025B.png", new BitmapDownloader(Symbol).FileName);
            Assert.Equal("plain", new BitmapDownloader("plain").FileName);
            Assert.Equal(string.Empty, new BitmapDownloader("http://host/dir/").FileName);

            byte[] data = new byte[10];
            for (int i = 0; i < data.Length; i++)
                data[i] = (byte)(i + 1);
            // ReadFully must return the same ten bytes whether its second argument is smaller than
            // the stream (4) or equal to its length (10).
            Assert.Equal(data, new BitmapDownloader(Symbol).ReadFully(new MemoryStream(data), 4));
            Assert.Equal(data, new BitmapDownloader(Symbol).ReadFully(new MemoryStream(data), 10));
        }

        [Fact]
        public void FileDownloaderSavesTheFileOrLeavesNone()
        {
            string file = Path.GetTempFileName();
            // The update address is answered with the server's version followed by CRLF, so the
            // file's first line is the bare version string.
            new FileDownloader("http://updates.example/Program/LearningEnglish.ver", file).StartDownload();
            Assert.Equal("1.0.0.0", File.ReadAllLines(file)[0]);

            File.Delete(file);
            // missing.ver gets a 404, so GetResponse throws before the FileStream is created. The
            // temp file was deleted just before, and nothing creates it again.
            new FileDownloader("http://updates.example/missing.ver", file).StartDownload();
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void TelnofenStringCutsThePiecesBetweenMarkers()
        {
            string html = "<p>KK: [<img src=\"a.png\"><img src=\"b.png\">]<br><img src=\"c.png";

            Assert.Equal(new[] { "<img src=\"a.png\">", "<img src=\"b.png\">" }, TelnofenString.ParseString(html, "<img", ">", true, true));
            Assert.Equal(new[] { " src=\"a.png\"", " src=\"b.png\"" }, TelnofenString.ParseString(html, "<img", ">", false, false));
            // The end marker "><img" consumes the second image's start, and the third <img has no
            // end after it, so only one piece is found, cut before its end marker.
            Assert.Equal(new[] { "<img src=\"a.png\"" }, TelnofenString.ParseString(html, "<img", "><img", true, false));
            Assert.Equal(new[] { "a.png\">" }, TelnofenString.ParseString("<img src=\"a.png\">", "src=\"", ">", false, true));
            Assert.Equal("a.png", TelnofenString.ParseFirstString(html, "src=\"", "\"", false, false));
            Assert.Empty(TelnofenString.ParseString(html, "<h2>", "</h2>", false, false));
            Assert.Equal(string.Empty, TelnofenString.ParseFirstString(html, "<p>", "</p>", false, false));
            // Only the listed control characters are removed, so the space between b and c
            // survives: "ab c".
            Assert.Equal("ab c", TelnofenString.Remove("a\r\nb\t c\n", '\r', '\n', '\t'));
        }
    }
}
