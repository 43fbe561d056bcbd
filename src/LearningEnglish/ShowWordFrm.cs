/*
 * Shows one word as a borderless, topmost popup that fades in, stays, fades out, then waits before
 * asking for another word. Assigning EnglishWord picks which part of speech and samples to show,
 * may play the sound and starts the fade-in timer; the four timers then hand control on in a fixed
 * order: fade-in, display time, fade-out, wait for next. Hovering freezes the popup at its
 * configured opacity, while clicks and the wheel either force the fade-out or raise
 * SearchNextEvent. DoPrePaint both draws the content and returns its size, so painting and sizing
 * the form through Reresh use one layout.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GalvoVik;
using System.Linq;

namespace LearningEnglish
{
    public partial class ShowWordFrm : Form
    {
        /// <summary>
        /// True asks for the next word; false is raised only by wheel-up when random rotation is
        /// off.
        /// </summary>
        public delegate void SearchNextHandler(bool is_next);
        public event SearchNextHandler SearchNextEvent;

        /// <summary>
        /// Set by a right click and cleared only by assigning a new word.
        /// </summary>
        private bool myIsMouseClickToClose = false;
        private EnglishWord myEnglishWord = null;

        public EnglishWord EnglishWord
        {
            get { return myEnglishWord; }
            set 
            {
                myIsMouseClickToClose = false;
                myEnglishWord = value;

                // A positive setting limits the popup to one randomly chosen Type and at most that
                // many of its samples, stored on the word for DoPrePaint to read; zero leaves them
                // untouched and all types are drawn. The word needs at least one Type here,
                // because Type[RandomTypeIndex] is read even when Random.Next(0) returns 0.
                if(Program.Settings.秀出單字說明數量 > 0)
                {
                    myEnglishWord.RandomTypeIndex = Program.Random.Next(myEnglishWord.Type.Count);
                    int count = Math.Min(Program.Settings.秀出單字說明數量, myEnglishWord.Type[myEnglishWord.RandomTypeIndex].Sample.Count);
                    myEnglishWord.RandomSampleList.Clear();
                    // Fewer wanted than available: distinct random indices are drawn by rejecting
                    // repeats, so a setting of 2 with 5 samples might give [3, 0]. Otherwise every
                    // index is added in order, so a setting of 3 with 2 samples gives [0, 1].
                    if (count < myEnglishWord.Type[myEnglishWord.RandomTypeIndex].Sample.Count)
                    {
                        while (myEnglishWord.RandomSampleList.Count < count)
                        {
                            int index = Program.Random.Next(myEnglishWord.Type[myEnglishWord.RandomTypeIndex].Sample.Count);
                            if (!myEnglishWord.RandomSampleList.Contains(index))
                                myEnglishWord.RandomSampleList.Add(index);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < myEnglishWord.Type[myEnglishWord.RandomTypeIndex].Sample.Count; i++)
                            myEnglishWord.RandomSampleList.Add(i);
                    }
                }

                if (Program.Settings.單字顯示時自動播放聲音 && myEnglishWord.Sound != null)
                    myEnglishWord.Sound.Play();

                // Starting from opacity 0 with only the fade-in timer running restarts the cycle
                // even if the previous word was still on display or fading.
                this.BackColor = Program.Settings.訊息視窗底色;
                Opacity = 0;

                視窗淡入計數器.Enabled = true;
                顯示時間計數器.Enabled = false;
                視窗淡出計數器.Enabled = false;
                等待下次播放計數器.Enabled = false;
            }
        }

        public ShowWordFrm()
        {
            InitializeComponent();

            this.MouseWheel += new MouseEventHandler(ShowWordFrm_MouseWheel);
        }

        // 滑鼠滑輪事件
        void ShowWordFrm_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel only acts while the pointer is over the popup. Wheel down (negative Delta)
            // asks for the next word; wheel up asks for the previous one, except under random
            // rotation, where it also asks for the next.
            if (MyMouseMoveIn == true)
            {
                if (e.Delta < 0)
                {
                    if (SearchNextEvent != null)
                        SearchNextEvent(true);
                }
                else if (e.Delta > 0)
                {
                    if (Program.Settings.亂數輪播 == false)
                    {
                        if (SearchNextEvent != null)
                            SearchNextEvent(false);
                    }
                    else
                    {
                        if (SearchNextEvent != null)
                            SearchNextEvent(true);
                    }
                }
            }
        }

        // 訊息停留時間控制 - 停留顯示後開始淡出
        private void 顯示時間計數器_Tick(object sender, EventArgs e)
        {
            // Reasserts the configured opacity and stops this timer. While the pointer is over the
            // popup nothing else starts; MouseLeave later begins a new 3-second display period.
            視窗淡入計數器.Enabled = false;
            顯示時間計數器.Enabled = false;
            Opacity = Program.Settings.訊息視窗顯示透明度;

            if (MyMouseMoveIn == false)
            {
                視窗淡出計數器.Enabled = true;
                等待下次播放計數器.Enabled = false;
            }
        }

        private void 視窗淡出計數器_Tick(object sender, EventArgs e)
        {
            // Opacity drops by 0.1 per tick, and Form clamps it at 0, so repeated ticks end at 0
            // and reach the else branch. Once transparent, the form hides and the wait timer
            // starts for 輪播間隔時間 seconds, for example 5000 ms for a setting of 5.
            if (Opacity > 0)
                Opacity -= 0.10f;
            else
            {
                視窗淡入計數器.Enabled = false;
                視窗淡出計數器.Enabled = false;
                等待下次播放計數器.Interval = Program.Settings.輪播間隔時間 * 1000;
                等待下次播放計數器.Enabled = true;
                this.Hide();
            }
        }

        private void ShowWordFrm_MouseMove(object sender, MouseEventArgs e)
        {
            // Unlike MouseEnter, this only sets the flag and leaves the timers alone, which keeps
            // the wheel working whenever the pointer moves over the popup.
            MyMouseMoveIn = true;
        }

        /// <summary>
        /// True while the pointer is over the popup; it gates the wheel and stops the display
        /// timer's tick from starting the fade-out.
        /// </summary>
        bool MyMouseMoveIn = false;

        private void ShowWordFrm_MouseEnter(object sender, EventArgs e)
        {
            // Entering freezes the popup at the configured opacity and cancels any fade-out or
            // pending next word; the fade-in and display timers are not stopped here.
            MyMouseMoveIn = true;

            Opacity = Program.Settings.訊息視窗顯示透明度;

            視窗淡出計數器.Enabled = false;
            等待下次播放計數器.Enabled = false;
        }

        private void ShowWordFrm_MouseLeave(object sender, EventArgs e)
        {
            MyMouseMoveIn = false;

            // After a right click the fade-out started there must run to the end, so leaving does
            // not restart the display time; it resumes the fade-out that entering stopped.
            if (myIsMouseClickToClose)
            {
                視窗淡出計數器.Enabled = true;
                return;
            }
            
            // Leaving gives a fixed 3-second display time regardless of 單字顯示時間; if the display
            // timer is already running, its current countdown is kept.
            視窗淡入計數器.Enabled = false;
            if (顯示時間計數器.Enabled == false)
            {
                顯示時間計數器.Interval = 3000;
                顯示時間計數器.Enabled = true;
            }
            視窗淡出計數器.Enabled = false;
            等待下次播放計數器.Enabled = false;
        }

        // 預先計算貼出圖案的大小
        public static SizeF DoPrePaint(Graphics g, 
                                        Font font_ ,
                                         EnglishWord englishWord , 
                                          bool show_word ,
                                           bool show_phonetic ,
                                            bool show_type ,
                                             bool show_description ,
                                              bool show_englishEx , 
                                               bool show_chineseEx,
                                               Color word_color ,
                                                Color phonetic_color ,
                                                 Color type_color ,
                                                  Color description_color ,
                                                   Color english_color ,
                                                    Color english_word_color ,
                                                     Color chinese_color )
        {
            // Draws the word from the top-left corner of g, one line below another, and returns
            // the box that holds it: the widest line plus 5 by the total height plus 5. Each block
            // is gated by its show flag, while the 秀出單字說明數量 setting is read directly and chooses
            // between all types and the selection stored by the EnglishWord setter.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            String str = String.Empty;

            // Both fonts take only the family of the passed font at a fixed 9-point size, and both
            // are disposed before returning.
            Font 單字Font = new Font(font_.FontFamily, 9, FontStyle.Bold);
            Font 說明Font = new Font(font_.FontFamily, 9, FontStyle.Regular);

            float offsetX = 0;
            float w = 0;
            float offsetY = 0;

            // wordSize is measured on Word with its <sup> tags still in place, before the
            // replacement below.
            SizeF wordSize = g.MeasureString(englishWord.Word, 單字Font);
            SizeF kkSize = g.MeasureString("KK: ", 單字Font);
            SizeF djSize = g.MeasureString("DJ: ", 單字Font);
            if (show_word)
            {
                str = englishWord.Word.Replace("<sup>", " ").Replace("</sup>", " ");
                g.DrawString(str, 單字Font, new SolidBrush(word_color), new PointF(offsetX, offsetY));
                w = Math.Max(w, wordSize.Width);
                offsetY += wordSize.Height;
            }

            if (show_phonetic)
            {
                str = "KK: ";
                g.DrawString(str, 單字Font, new SolidBrush(phonetic_color), new PointF(offsetX, offsetY));
                w = Math.Max(w, kkSize.Width);
                // Phonetic images follow the label, each 2 pixels after the previous one and 1
                // pixel above the text line; null entries are skipped. A 30-pixel label with
                // images 20 and 15 wide draws them at x 32 and 54, and w grows to at least 69.
                if (englishWord.ImgKK != null)
                {
                    int x = Convert.ToInt32(offsetX) + Convert.ToInt32(kkSize.Width);
                    for (int i = 0; i < englishWord.ImgKK.Length; i++)
                    {
                        if (englishWord.ImgKK[i] != null)
                        {
                            g.DrawImage(englishWord.ImgKK[i], x + 2, offsetY - 1);
                            x = x + 2 + englishWord.ImgKK[i].Width;
                        }
                    }
                    w = Math.Max(w, x); // 貼 KK 圖示
                }
                offsetY += kkSize.Height;

                str = "DJ: ";
                g.DrawString(str, 單字Font, new SolidBrush(phonetic_color), new PointF(offsetX, offsetY));
                w = Math.Max(w, djSize.Width);
                if (englishWord.ImgDJ != null)
                {
                    int x = Convert.ToInt32(offsetX) + Convert.ToInt32(djSize.Width);
                    for (int i = 0; i < englishWord.ImgDJ.Length; i++)
                    {
                        if (englishWord.ImgDJ[i] != null)
                        {
                            g.DrawImage(englishWord.ImgDJ[i], x + 2, offsetY - 1);
                            x = x + 2 + englishWord.ImgDJ[i].Width;
                        }
                    }
                    w = Math.Max(w, x); // 貼 DJ 圖示
                }
                offsetY += djSize.Height;
            }

            // Zero shows every type with all of its samples.
            if (Program.Settings.秀出單字說明數量 == 0)
            {
                foreach (Type type_ in englishWord.Type)
                {
                    if (show_type)
                    {
                        str = type_.WordType;
                        g.DrawString(str, 說明Font, new SolidBrush( type_color ) , new PointF(offsetX, offsetY));
                        SizeF typeSize = g.MeasureString(str, 說明Font);
                        w = Math.Max(w, typeSize.Width);
                        offsetY += typeSize.Height;
                    }

                    foreach (Sample sample_ in type_.Sample)
                    {
                        if (show_description)
                        {
                            str = "　" + sample_.Title;
                            g.DrawString(str, 說明Font, new SolidBrush( description_color ) , new PointF(offsetX, offsetY));
                            SizeF sampleSize = g.MeasureString(str, 說明Font);
                            w = Math.Max(w, sampleSize.Width);
                            offsetY += sampleSize.Height;
                        }

                        // English and Chinese samples are paired by index, so ChineseSample needs
                        // at least as many entries as EnglishSample.
                        for (int j = 0; j < sample_.EnglishSample.Count; j++)
                        {
                            if (show_englishEx)
                            {
                                StringBuilder exstr = new StringBuilder("　　");

                                float ox = offsetX;
                                SizeF exSize = g.MeasureString("　　A", 說明Font);
                                ox += exSize.Width;
                                exSize = g.MeasureString("A", 說明Font);
                                ox -= exSize.Width;

                                // A sentence is split at <b> and each part at </b>: one piece is
                                // plain text, two pieces are bold word then plain tail (empty when
                                // the bold word ends the sentence), drawn in turn at ox.
                                String[] bolds = sample_.EnglishSample[j].Split(new string[] { "<b>" }, StringSplitOptions.RemoveEmptyEntries);

                                foreach (String bstr in bolds)
                                {
                                    String[] bstr2 = bstr.Split(new string[] { "</b>" }, StringSplitOptions.None);

                                    if (bstr2.Length == 1)
                                    {
                                        exstr.Append(bstr2[0]);
                                        g.DrawString(bstr2[0], 說明Font, new SolidBrush(english_color), new PointF(ox, offsetY));
                                        exSize = g.MeasureString(bstr2[0], 說明Font);
                                        ox += exSize.Width;
                                    }
                                    else
                                    {
                                        exstr.Append(bstr2[0] + bstr2[1]);
                                        g.DrawString(bstr2[0], 說明Font, new SolidBrush(english_word_color), new PointF(ox, offsetY));
                                        exSize = g.MeasureString(bstr2[0], 說明Font);
                                        ox += exSize.Width;
                                        g.DrawString(bstr2[1], 說明Font, new SolidBrush(english_color), new PointF(ox, offsetY));
                                        exSize = g.MeasureString(bstr2[1], 說明Font);
                                        ox += exSize.Width;
                                    }
                                }

                                // The line width is measured on the tag-free concatenation rather
                                // than summed from the drawn pieces.
                                SizeF txtSize = g.MeasureString(exstr.ToString(), 說明Font);
                                w = Math.Max(w, txtSize.Width);
                                offsetY += txtSize.Height;
                            }

                            if (show_chineseEx)
                            {
                                str = "　　" + sample_.ChineseSample[j];
                                g.DrawString(str, 說明Font, new SolidBrush( chinese_color ) , new PointF(offsetX, offsetY));
                                SizeF txtSize = g.MeasureString(str, 說明Font);
                                w = Math.Max(w, txtSize.Width);
                                offsetY += txtSize.Height;
                            }
                        }
                    }
                }
            }
            else
            {
                // Draws only the Type and sample indices chosen by the EnglishWord setter;
                // RandomSampleList must hold at least count entries, which holds while the setting
                // is no larger than when the word was assigned.
                Type type_ = englishWord.Type[englishWord.RandomTypeIndex];

                int count = Math.Min(Program.Settings.秀出單字說明數量, type_.Sample.Count);

                if (show_type)
                {
                    str = type_.WordType;
                    g.DrawString(str, 說明Font, new SolidBrush( type_color ) , new PointF(offsetX, offsetY));
                    SizeF typeSize = g.MeasureString(str, 說明Font);
                    w = Math.Max(w, typeSize.Width);
                    offsetY += typeSize.Height;
                }

                for (int i = 0; i < count; i++)
                {
                    // Samples are shown in the order the setter drew them, not in list order.
                    Sample sample_ = type_.Sample[englishWord.RandomSampleList[i]];
                    if (show_description)
                    {
                        str = "　" + sample_.Title;
                        g.DrawString(str, 說明Font, new SolidBrush( description_color ) , new PointF(offsetX, offsetY));
                        SizeF sampleSize = g.MeasureString(str, 說明Font);
                        w = Math.Max(w, sampleSize.Width);
                        offsetY += sampleSize.Height;
                    }

                    for (int j = 0; j < sample_.EnglishSample.Count; j++)
                    {
                        if (show_englishEx)
                        {
                            StringBuilder exstr = new StringBuilder("　　");

                            float ox = offsetX;
                            SizeF exSize = g.MeasureString("　　A", 說明Font);
                            ox += exSize.Width;
                            exSize = g.MeasureString("A", 說明Font);
                            ox -= exSize.Width;

                            // Same markup parsing as above: "I <b>run</b> fast" gives "I " drawn
                            // plain, then "run" in english_word_color and " fast" plain.
                            String[] bolds = sample_.EnglishSample[j].Split(new string[] { "<b>" }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (String bstr in bolds)
                            {
                                String[] bstr2 = bstr.Split(new string[] { "</b>" }, StringSplitOptions.None);

                                if (bstr2.Length == 1)
                                {
                                    exstr.Append(bstr2[0]);
                                    g.DrawString(bstr2[0], 說明Font, new SolidBrush(english_color), new PointF(ox, offsetY));
                                    exSize = g.MeasureString(bstr2[0], 說明Font);
                                    ox += exSize.Width;
                                }
                                else
                                {
                                    exstr.Append(bstr2[0] + bstr2[1]);
                                    g.DrawString(bstr2[0], 說明Font, new SolidBrush(english_word_color), new PointF(ox, offsetY));
                                    exSize = g.MeasureString(bstr2[0], 說明Font);
                                    ox += exSize.Width;
                                    g.DrawString(bstr2[1], 說明Font, new SolidBrush(english_color), new PointF(ox, offsetY));
                                    exSize = g.MeasureString(bstr2[1], 說明Font);
                                    ox += exSize.Width;
                                }
                            }

                            SizeF txtSize = g.MeasureString(exstr.ToString(), 說明Font);
                            w = Math.Max(w, txtSize.Width);
                            offsetY += txtSize.Height;

                        }

                        if (show_chineseEx)
                        {
                            str = "　　" + sample_.ChineseSample[j];
                            g.DrawString(str, 說明Font, new SolidBrush( chinese_color ) , new PointF(offsetX, offsetY));
                            SizeF txtSize = g.MeasureString(str, 說明Font);
                            w = Math.Max(w, txtSize.Width);
                            offsetY += txtSize.Height;
                        }
                    }
                }

            }

            單字Font.Dispose();
            說明Font.Dispose();

            // An empty layout returns 0×0 instead of a 5×5 box with nothing in it.
            if (w == 0 || offsetY == 0)
                return new SizeF(0, 0);
            else
                return new SizeF(w + 5   , offsetY + 5 );
        }

        private Size PrePaint(Graphics g)
        {
            if (myEnglishWord != null)
            {
                SizeF size = DoPrePaint(g ,
                                           this.Font ,
                                            myEnglishWord ,
                                             Program.Settings.秀出單字 ,
                                              Program.Settings.秀出音標 ,
                                               Program.Settings.秀出單字型態 ,
                                                Program.Settings.秀出單字說明 ,
                                                 Program.Settings.秀出英文例句 ,
                                                  Program.Settings.秀出中文例句,
                                                  Program.Settings.單字顏色 ,
                                                   Program.Settings.音標顏色 ,
                                                    Program.Settings.單字型態顏色 ,
                                                     Program.Settings.單字說明顏色 ,
                                                      Program.Settings.英文例句顏色 ,
                                                       Program.Settings.英文例句單字顏色 ,
                                                        Program.Settings.中文例句顏色 );

                // Convert.ToInt32 rounds to the nearest integer with halves to even, so 120.5
                // becomes 120 and 121.5 becomes 122.
                return new Size(Convert.ToInt32(size.Width), Convert.ToInt32(size.Height));
            }

            return new Size(0, 0);
        }

        private void ShowWordFrm_Paint(object sender, PaintEventArgs e)
        {
            // Paint draws through PrePaint and ignores the returned size; only Reresh applies it
            // to the form.
            PrePaint(e.Graphics);

            // The border is drawn one pixel inside the width and height so its right and bottom
            // edges stay within the borderless form.
            using (Pen pen = new Pen(Program.Settings.訊息視窗外框顏色))
                e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
        }

        private void ShowWordFrm_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click jumps straight to the fade-out from the configured opacity; a middle
            // click asks for the next word at once.
            if (e.Button == MouseButtons.Right)
            {
                myIsMouseClickToClose = true;
                視窗淡入計數器.Enabled = false;
                顯示時間計數器.Enabled = false;
                Opacity = Program.Settings.訊息視窗顯示透明度;

                視窗淡出計數器.Enabled = true;
                等待下次播放計數器.Enabled = false;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                if (SearchNextEvent != null)
                    SearchNextEvent(true);
            }
        }

        private void ShowWordFrm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Replays the word's sound; a word without Sound stays silent.
                if (myEnglishWord.Sound != null)
                    myEnglishWord.Sound.Play();
            }
        }

        private void 等待下次播放計數器_Tick(object sender, EventArgs e)
        {
            // Stops every timer; with automatic rotation off, or with no listener, the popup stays
            // hidden until a new word is assigned.
            視窗淡入計數器.Enabled = false;
            顯示時間計數器.Enabled = false;
            視窗淡出計數器.Enabled = false;
            等待下次播放計數器.Enabled = false;

            if (Program.Settings.是否自動輪播單字 && SearchNextEvent != null)
                SearchNextEvent(true);
        }

        public void Reresh()
        {
            // Lays the word out on a temporary Graphics of the form and sizes the form to the
            // result; a size change raises Resize, whose Invalidate repaints the content at the
            // new size.
            using (Graphics g = this.CreateGraphics())
                Size = PrePaint(g);
        }

        private void ShowWordFrm_Activated(object sender, EventArgs e)
        {
        }

        private void ShowWordFrm_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void ShowWordFrm_Move(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void 視窗淡入計數器_Tick(object sender, EventArgs e)
        {
            // Opacity rises by 0.2 per tick until it reaches the configured value, then snaps to
            // it. With 0.9 the ticks give 0.2, 0.4, 0.6, 0.8, then 1.0 (capped), and the next tick
            // sets 0.9; only then does the display timer start, for 單字顯示時間 seconds.
            if (Opacity < Program.Settings.訊息視窗顯示透明度)
                Opacity += 0.20f;
            else
            {
                Opacity = Program.Settings.訊息視窗顯示透明度;
                視窗淡入計數器.Enabled = false;

                顯示時間計數器.Interval = Program.Settings.單字顯示時間 * 1000;
                顯示時間計數器.Enabled = true;
                視窗淡出計數器.Enabled = false;
                等待下次播放計數器.Enabled = false;
            }
        }



    }
}
