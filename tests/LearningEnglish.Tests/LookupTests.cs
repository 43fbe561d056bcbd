/*
 * Checks what a lookup puts into the pop-up's EnglishWord against the local dictionary server's
 * data. It covers words, phonetic images, types, meanings, examples and sound, a word the
 * dictionary lacks, the update prompt for each server version, and whether 暫存單字語音 and 暫存音標圖示 make
 * sound and images get reused. Each test starts a main window through Harness.Start and drives it
 * with Menu(main, Next). SlowImages forwards requests to the local server but delays phonetic
 * images, which lets the first test show that the window keeps handling messages during slow
 * downloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LearningEnglish.Tests
{
    public class LookupTests : Harness
    {
        [Fact]
        public void NextWordIsShownWithItsImagesTypesMeaningsExamplesAndSound()
        {
            SearchWordFrm main = Start("bear", "apple");
            // The page, sound and images are read off the window's thread, which stays free
            // while the images come slowly.
            WebRequest.DefaultWebProxy = new SlowImages(Server.Port);
            Stopwatch watch = Stopwatch.StartNew();
            long last = 0, longest = 0;
            // A 50 ms timer ticks only when the window's thread is free, so the longest gap
            // between ticks shows how long that thread was blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            // Times are ms since watch started; for example, ticks at 50 and then 620 make longest
            // 570.
            timer.Tick += delegate { longest = Math.Max(longest, watch.ElapsedMilliseconds - last); last = watch.ElapsedMilliseconds; };
            timer.Start();
            Menu(main, Next);
            timer.Stop();

            ShowWordFrm popUp = PopUp(main);
            EnglishWord word = popUp.EnglishWord;
            Assert.True(popUp.Visible);
            // Word holds the HTML shown in the pop-up, so bear carries a superscript that the
            // plain list entry lacks.
            Assert.Equal("bear<sup>1</sup>", word.Word);
            // Only three image slots are filled for this word; the rest stay null.
            Assert.Equal(3, word.ImgKK.Count(image => image != null));
            Assert.Equal(3, word.ImgDJ.Count(image => image != null));
            Assert.NotEqual(word.KK[2], word.DJ[2]);
            Assert.Equal(new[] { "n. 名詞", "v. 動詞" }, word.Type.Select(type => type.WordType));
            // Type[1] is the second type, and its three meanings come in the dictionary's order.
            Assert.Equal(new[] { "忍受", "承擔", "結（果實）" }, word.Type[1].Sample.Select(sample => sample.Title));
            // The searched word inside an example is wrapped in <b>, which the pop-up draws in its
            // own colour.
            Assert.Equal("I can't <b>bear</b> this noise.", word.Type[1].Sample[0].EnglishSample.Single());
            Assert.Equal("我無法忍受這噪音。", word.Type[1].Sample[0].ChineseSample.Single());
            // IsLoadCompleted shows the sound was fully read during the lookup.
            Assert.True(word.Sound.IsLoadCompleted);
            // 訊息視窗位置 15 puts the pop-up at the window's bottom-right corner.
            Assert.Equal(new Point(main.Right, main.Bottom), popUp.Location);
            // A height above 100 shows the pop-up was sized to its content.
            Assert.True(popUp.Height > 100);
            // Fails if the delayed image requests ran on the window's thread one after another.
            Assert.True(longest < 1000, "window busy for " + longest + " ms");
        }

        [Fact]
        public void MeaningWithOnlyAnEnglishExampleIsShownWithTheWholeWord()
        {
            SearchWordFrm main = Start("tiger");
            Menu(main, Next);

            EnglishWord word = PopUp(main).EnglishWord;
            Assert.True(PopUp(main).Visible);
            Assert.Equal("Look at the <b>tiger</b>", word.Type[0].Sample[0].EnglishSample.Single());
            // A meaning with no Chinese example still gets one ChineseSample entry, the empty
            // string.
            Assert.Equal(string.Empty, word.Type[0].Sample[0].ChineseSample.Single());
            Assert.Equal(5, word.ImgKK.Count(image => image != null));
            Assert.NotNull(word.Sound);
        }

        [Fact]
        public void WordTheDictionaryLacksShowsNothingAndTheNextLookupStillRuns()
        {
            SearchWordFrm main = Start("unicorn", "apple");
            Menu(main, Next);
            // unicorn is not in the dictionary, so the pop-up stays hidden and holds no word.
            Assert.False(PopUp(main).Visible);
            Assert.Null(PopUp(main).EnglishWord);

            // A second lookup that succeeds shows the failed one cleared myIsSearchWording.
            Menu(main, Next);
            Assert.True(PopUp(main).Visible);
            Assert.Equal("apple", PopUp(main).EnglishWord.Word);
        }

        [Fact]
        public void NewerVersionAsksWhetherToDownloadAndAnEqualOneDoesNot()
        {
            // Turned back on after the harness turned it off, so each Start below checks the
            // server's version.
            Program.Settings.檢查更新版本 = true;
            // One timer watches all three starts and stops after its first match, so the newer
            // version is tried last and the two earlier starts must leave question() null.
            Func<Form> question = CloseWhenShown(form => form.Text == "版本更新", DialogResult.No);
            foreach (string version in new[] { "1.0.0.0", "0.9.9.9", "1.0.1.0" })
            {
                // Each version gets its own server and proxy; the harness's server keeps running
                // until Dispose.
                DictionaryServer.DictionaryServer server = StartServer(version);
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);

                SearchWordFrm main = Start("apple");
                // Waits for the window's background work list to empty, then pumps 300 ms more so
                // the timer can catch a dialog opened at the end.
                Assert.True(Pump(() => Get<List<BackgroundWorker>>(main, "myBackgroundActionList").Count == 0));
                Pump(() => false, 300);

                Assert.Equal(version == "1.0.1.0", question() != null);
                server.Stop();
            }
        }

        [Fact]
        public void CachedSoundAndImagesAreReusedAndUncachedOnesAreReleased()
        {
            foreach (bool cache in new[] { true, false })
            {
                // Both cache settings change together, so each pass tests sound and images at
                // once.
                Program.Settings.暫存單字語音 = Program.Settings.暫存音標圖示 = cache;
                SearchWordFrm main = Start("apple");
                Menu(main, Next);
                System.Media.SoundPlayer sound = PopUp(main).EnglishWord.Sound;
                Bitmap image = PopUp(main).EnglishWord.ImgKK[0];
                // The list holds only apple, so Next looks the same word up again.
                Menu(main, Next);
                EnglishWord second = PopUp(main).EnglishWord;

                // With caching the second lookup returns the same objects; without it, new ones.
                Assert.Equal(cache, ReferenceEquals(sound, second.Sound));
                Assert.Equal(cache, ReferenceEquals(image, second.ImgKK[0]));
                // A disposed Bitmap throws on Width, which shows the uncached image was released.
                if (!cache)
                    Assert.ThrowsAny<Exception>(() => image.Width);
            }
        }

        /// <summary>
        /// The stand-in as the proxy, answering each phonetic image half a second late.
        /// </summary>
        class SlowImages : IWebProxy
        {
            readonly WebProxy myProxy;

            public SlowImages(int port)
            {
                myProxy = new WebProxy("http://127.0.0.1:" + port);
            }

            /// <summary>
            /// Only URLs starting with PhoneticUrl sleep, and the 500 ms lands on whichever thread
            /// issues that request.
            /// </summary>
            public Uri GetProxy(Uri destination)
            {
                if (destination.AbsoluteUri.StartsWith(DictionaryServer.DictionaryServer.PhoneticUrl))
                    Thread.Sleep(500);
                return myProxy.GetProxy(destination);
            }

            public bool IsBypassed(Uri host)
            {
                // Returning false means no host skips the proxy, not even 127.0.0.1.
                return false;
            }

            public ICredentials Credentials { get; set; }
        }
    }
}
