/*
 * Exercises the pop-up that shows each looked-up word. The tests cover its order and wrap-around,
 * random order, timed auto-play with fading, the pointer holding it open, the display toggles and
 * the meaning limit, the colour of the bold example word, and sound playback. Mouse raises
 * OnMouseEnter before the given event, as a real pointer would, by calling the form's protected
 * handlers through Call. Timed behaviour is checked with Pump, which keeps timers ticking on the
 * test thread for a bounded time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace LearningEnglish.Tests
{
    public class PopUpTests : Harness
    {
        static void Mouse(ShowWordFrm popUp, string name, MouseButtons button, int delta = 0)
        {
            Call(popUp, "OnMouseEnter", EventArgs.Empty);
            // Every event goes to (5,5), with delta used only for the wheel.
            Call(popUp, name, new MouseEventArgs(button, 1, 5, 5, delta));
        }

        [Fact]
        public void WordsComeInOrderWrapAroundAndWheelUpGoesBack()
        {
            SearchWordFrm main = Start("apple", "bear", "light");
            ShowWordFrm popUp = PopUp(main);
            List<string> shown = new List<string>();

            Menu(main, Next);
            shown.Add(popUp.EnglishWord.Word);
            // Wheel down (delta -120) moves forward to bear, and the middle click moves on to
            // light.
            Mouse(popUp, "OnMouseWheel", MouseButtons.None, -120);
            WaitForLookup(main);
            shown.Add(popUp.EnglishWord.Word);
            Mouse(popUp, "OnMouseClick", MouseButtons.Middle);
            WaitForLookup(main);
            shown.Add(popUp.EnglishWord.Word);
            // Next after the last word wraps back to apple.
            Menu(main, Next);
            shown.Add(popUp.EnglishWord.Word);
            // Wheel up (delta 120) goes back from apple to light, wrapping the other way.
            Mouse(popUp, "OnMouseWheel", MouseButtons.None, 120);
            WaitForLookup(main);
            shown.Add(popUp.EnglishWord.Word);

            // Words are stored as the HTML shown, so bear carries its superscript.
            Assert.Equal(new[] { "apple", "bear<sup>1</sup>", "light", "apple", "light" }, shown);
        }

        [Fact]
        public void RandomOrderPicksWithinTheList()
        {
            // The order isn't fixed with 亂數輪播, so only membership in the list is checked.
            Program.Settings.亂數輪播 = true;
            SearchWordFrm main = Start("apple", "river", "water");
            for (int i = 0; i < 5; i++)
            {
                Menu(main, Next);
                Assert.Contains(PopUp(main).EnglishWord.Word, new[] { "apple", "river", "water" });
            }
        }

        [Fact]
        public void AutoPlayFadesInStaysFadesOutWaitsAndShowsTheNextWord()
        {
            // Short display and interval times, with auto-play on before Start, let the whole
            // cycle fit in the waits below.
            Program.Settings.單字顯示時間 = 1;
            Program.Settings.輪播間隔時間 = 1;
            Program.Settings.是否自動輪播單字 = true;
            SearchWordFrm main = Start("apple", "river");
            ShowWordFrm popUp = PopUp(main);
            // No Menu call here: auto-play starts the first lookup on its own.
            WaitForLookup(main);

            Assert.Equal("apple", popUp.EnglishWord.Word);
            // Just after the lookup the pop-up is still mostly transparent; it must then fade in
            // to at least 0.9.
            Assert.True(popUp.Opacity < 0.5);
            Assert.True(Pump(() => popUp.Opacity >= 0.9, 3000));
            // It hides after the display time still holding apple, then comes back with river
            // after the interval.
            Assert.True(Pump(() => !popUp.Visible, 5000));
            Assert.Equal("apple", popUp.EnglishWord.Word);
            Assert.True(Pump(() => popUp.Visible, 5000));
            Assert.Equal("river", popUp.EnglishWord.Word);
        }

        [Fact]
        public void AutoPlayMovesOnAfterTheSearchTimeout()
        {
            // unicorn is absent from the dictionary, so auto-play must give up after the timeout
            // and move on to water.
            Program.Settings.搜尋Timeout時間 = 1;
            Program.Settings.是否自動輪播單字 = true;
            SearchWordFrm main = Start("unicorn", "water");

            Assert.True(Pump(() => PopUp(main).Visible, 5000));
            Assert.Equal("water", PopUp(main).EnglishWord.Word);
        }

        [Fact]
        public void PointerHoldsThePopUpAndARightClickFadesItOut()
        {
            Program.Settings.單字顯示時間 = 1;
            SearchWordFrm main = Start("apple");
            ShowWordFrm popUp = PopUp(main);
            Menu(main, Next);

            // While the pointer is over it the pop-up stays past its display time, and it also
            // lasts 2.5 s after the pointer leaves before hiding within 4 s more.
            Call(popUp, "OnMouseEnter", EventArgs.Empty);
            Assert.False(Pump(() => !popUp.Visible, 2500));
            Call(popUp, "OnMouseLeave", EventArgs.Empty);
            Assert.False(Pump(() => !popUp.Visible, 2500));
            Assert.True(Pump(() => !popUp.Visible, 4000));

            Menu(main, Next);
            // A right click starts the fade-out, so after the pointer leaves it hides within 2 s.
            Mouse(popUp, "OnMouseClick", MouseButtons.Right);
            Call(popUp, "OnMouseLeave", EventArgs.Empty);
            Assert.True(Pump(() => !popUp.Visible, 2000));
        }

        [Fact]
        public void DisplayTogglesRelayThePopUpAtOnceAndTheMeaningLimitShowsOneType()
        {
            SearchWordFrm main = Start("light");
            ShowWordFrm popUp = PopUp(main);
            Menu(main, Next);
            // Height with no limit on meanings, kept as the baseline.
            int all = popUp.Height;

            // A limit of 2 shows one randomly picked type with at most two of its samples; a
            // picked type with 3 samples gives 2, one with 1 gives 1.
            Program.Settings.秀出單字說明數量 = 2;
            Menu(main, Next);
            EnglishWord word = popUp.EnglishWord;
            Assert.Equal(Math.Min(2, word.Type[word.RandomTypeIndex].Sample.Count), word.RandomSampleList.Count);
            Assert.True(popUp.Height < all);

            // Each item is switched off in turn and must shrink the pop-up at once, without a new
            // lookup; the item name is the failure message.
            foreach (string item in new[] { "顯示單字OToolStripMenuItem", "顯示音標KToolStripMenuItem", "顯示單字型態YToolStripMenuItem",
                                            "顯示單字說明PToolStripMenuItem", "顯示英文例句EToolStripMenuItem1", "顯示中文例句CToolStripMenuItem" })
            {
                int height = popUp.Height;
                Get<ToolStripMenuItem>(main, item).PerformClick();
                Assert.False(Get<ToolStripMenuItem>(main, item).Checked);
                Assert.True(popUp.Height < height, item);
            }
        }

        [Fact]
        public void BoldWordOfAnExampleIsDrawnInItsOwnColour()
        {
            SearchWordFrm main = Start("apple");
            Menu(main, Next);
            // DoPrePaint takes its colours as arguments, so this setting is passed to it below.
            Program.Settings.英文例句單字顏色 = Color.FromArgb(255, 0, 0);
            foreach (bool english in new[] { true, false })
            {
                // Painting into a white off-screen 400×200 bitmap lets pixels be counted.
                using (Bitmap bitmap = new Bitmap(400, 200))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    // english is the fifth flag and the example-word colour the sixth colour; with
                    // english off, no red may appear.
                    ShowWordFrm.DoPrePaint(g, PopUp(main).Font, PopUp(main).EnglishWord, true, true, true, true, english, true,
                        Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Program.Settings.英文例句單字顏色, Color.Black);
                    // Only exact red counts, so anti-aliased edges don't match; one solid glyph
                    // pixel is enough.
                    int red = 0;
                    for (int x = 0; x < bitmap.Width; x++)
                        for (int y = 0; y < bitmap.Height; y++)
                            if (bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb())
                                red++;
                    Assert.Equal(english, red > 0);
                }
            }
        }

        [Fact]
        public void SoundPlaysOnADoubleClickAndWhenShownWithAutoSound()
        {
            // Caching is off so each lookup builds a new SoundPlayer and the second check sees a
            // new object.
            Program.Settings.暫存單字語音 = false;
            SearchWordFrm main = Start("apple");
            ShowWordFrm popUp = PopUp(main);
            Menu(main, Next);
            System.Media.SoundPlayer sound = popUp.EnglishWord.Sound;
            // Null here means the lookup left the sound unread until it is played.
            Assert.Null(Get<object>(sound, "adata"));

            // SoundPlayer.Play reads the sound into adata on a thread of its own.
            Mouse(popUp, "OnMouseDoubleClick", MouseButtons.Left);
            Assert.True(Pump(() => Get<object>(sound, "adata") != null, 3000));

            // Turns auto sound on, so the next word's player must load without a click.
            Get<ToolStripMenuItem>(main, "自動發音SToolStripMenuItem1").PerformClick();
            Menu(main, Next);
            Assert.NotSame(sound, popUp.EnglishWord.Sound);
            Assert.True(Pump(() => Get<object>(popUp.EnglishWord.Sound, "adata") != null, 3000));
        }
    }
}
