/*
 * Keeps a list of words read from a text file and looks them up one at a time, either in order or
 * at random, showing each result in a ShowWordFrm window placed next to this small form.
 * SearchWord() picks an index and passes the word to SearchWord(string). That method sets the busy
 * flag, arms the timeout timer, releases the previous word and starts a Search worker. The worker
 * handlers in the designer part fetch and parse the page into myEnglishWord, then show it, stop
 * the timer and clear the flag. The menu handlers flip Program.Settings flags, save them, and
 * refresh and reposition the word window. Dropping text on the form looks it up and can add it to
 * the word file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using GalvoVik;

namespace LearningEnglish
{
    public partial class SearchWordFrm : CustomFormCom
    {
        
        /// <summary>
        /// The single popup that displays every looked-up word. It is hidden when a lookup starts
        /// and shown again by backgroundAction_RunWorkerCompleted.
        /// </summary>
        ShowWordFrm myShowWordFrm = new ShowWordFrm();
        string myCurrentEnglishWord = string.Empty;
        /// <summary>
        /// Position in myAllEnglish of the word last picked. It is -1 right after LoadAllEnglish,
        /// so the first forward step lands on 0.
        /// </summary>
        int myCurrentEnglishWordIndex = 0;
        /// <summary>
        /// Trimmed, non-blank lines of the word file, kept in file order until a drag-and-drop
        /// sorts them. Duplicates are not removed when loading.
        /// </summary>
        List<string> myAllEnglish = new List<string>();
        /// <summary>
        /// Shared between the parse step of the Search worker, which fills it, and the completion
        /// handler, which shows it only when it is non-null. SearchWord(string) sets it to null
        /// before each new lookup, so a failed parse never redisplays the old word.
        /// </summary>
        EnglishWord myEnglishWord = null;
        /// <summary>
        /// Set when a lookup starts and cleared in the completion handler's finally block. While it
        /// is set, SearchWord(string) does nothing, so at most one Search worker runs at a time.
        /// </summary>
        bool myIsSearchWording = false;

        string myTitle = string.Empty;

        /// <summary>
        /// Holds each worker while it runs. The completion handler removes it and disposes it.
        /// </summary>
        List<System.ComponentModel.BackgroundWorker> myBackgroundActionList = new List<System.ComponentModel.BackgroundWorker>();
        /// <summary>
        /// Sound cache keyed by the word text with any &lt;sup&gt; part removed. It is filled
        /// during parsing only when the 暫存單字語音 setting is on.
        /// </summary>
        Dictionary<string, System.Media.SoundPlayer> myTempSound = new Dictionary<string, System.Media.SoundPlayer>();
        /// <summary>
        /// Bitmap cache keyed by the image URL of each KK or DJ symbol. It is filled only when the
        /// 暫存音標圖示 setting is on.
        /// </summary>
        Dictionary<string, Bitmap> myTempBitmap = new Dictionary<string, Bitmap>();

        public SearchWordFrm()
        {
            // Must run first: the handlers and field assignments below use the menu items, timer
            // and ShowWordFrm events that it wires up.
            this.InitializeComponent();
            myShowWordFrm.SearchNextEvent += new ShowWordFrm.SearchNextHandler(myShowWordFrm_SearchNextEvent);

            // Restores the saved location but keeps the designer's 26x26 size.
            Bounds = new Rectangle(Program.Settings.主視窗位置, Size);

            ShowNotify = Program.Settings.啟動時是否最小化;
            NotifyName = "LearningEnglish V" + Application.ProductVersion;

            Opacity = Program.Settings.主視窗透明度;

            if (Program.Settings.檢查更新版本)
            {
                // The version check runs on a worker so startup is not blocked by the download.
                CreateBackgroundAction(BackgroundState.CheckVersion);
            }
        }

        /// <summary>
        /// Called by ShowWordFrm. When next is true it steps forward through SearchWord(). When
        /// next is false it steps back, but only in sequential mode and only with a non-empty list.
        /// </summary>
        void myShowWordFrm_SearchNextEvent(bool next)
        {
            if (next)
            {
                SearchWord();
            }
            else
            {
                if ((myAllEnglish.Count > 0) && (!Program.Settings.亂數輪播))
                {
                    // Steps back with wrap-around. With 5 words and index 0, the index becomes -1
                    // and then 4, the last word.
                    myCurrentEnglishWordIndex--;
                    if (myCurrentEnglishWordIndex < 0)
                        myCurrentEnglishWordIndex = myAllEnglish.Count - 1;
                    SearchWord(myAllEnglish[myCurrentEnglishWordIndex]);
                }
            }
        }

        private void SearchWordFrm_Load(object sender, EventArgs e)
        {
            // Brings every check mark into line with the stored settings before any word is shown.
            自動輪播單字AToolStripMenuItem.Checked = Program.Settings.是否自動輪播單字;
            自動發音SToolStripMenuItem1.Checked = Program.Settings.單字顯示時自動播放聲音;
            顯示音標KToolStripMenuItem.Checked = Program.Settings.秀出音標;
            顯示英文例句EToolStripMenuItem1.Checked = Program.Settings.秀出英文例句;
            顯示中文例句CToolStripMenuItem.Checked = Program.Settings.秀出中文例句;
            顯示單字說明PToolStripMenuItem.Checked = Program.Settings.秀出單字說明;
            亂數輪播單字RToolStripMenuItem.Checked = Program.Settings.亂數輪播;
            顯示單字OToolStripMenuItem.Checked = Program.Settings.秀出單字;
            顯示單字型態YToolStripMenuItem.Checked = Program.Settings.秀出單字型態;

            ShowNotify = 縮小至工作列TToolStripMenuItem.Checked = Program.Settings.啟動時是否最小化;
            myShowWordFrm.TopMost = 最上層顯示MToolStripMenuItem.Checked = Program.Settings.最上層顯示;

            Opacity = Program.Settings.主視窗透明度;

            // Uses the saved word file when it still exists. Otherwise it asks for one. Cancelling
            // the dialog leaves myAllEnglish empty, so every SearchWord() call does nothing until
            // a file is chosen.
            if (!string.IsNullOrEmpty(Program.Settings.詞庫檔案) && File.Exists(Program.Settings.詞庫檔案))
            {
                LoadAllEnglish(Program.Settings.詞庫檔案);
            }
            else
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    Program.Settings.詞庫檔案 = openFileDialog1.FileName;
                    Program.Settings.Save();
                    LoadAllEnglish(Program.Settings.詞庫檔案);
                }
            }
        }

        /// <summary>
        /// Picks the next word from the list. Sequential mode increments the index before using it;
        /// LoadAllEnglish resets the index to -1, so the first word shown is the first line.
        /// </summary>
        void SearchWord()
        {
            // An empty list makes this a no-op, so the index is never read out of range.
            if (myAllEnglish.Count > 0)
            {
                if (Program.Settings.亂數輪播)
                {
                    // Random mode picks any index from 0 to Count-1, so the same word can come up
                    // twice in a row.
                    myCurrentEnglishWordIndex = Program.Random.Next(myAllEnglish.Count);
                }
                else
                {
                    myCurrentEnglishWordIndex++;
                }
                // Wraps sequential mode. With 3 words and index 2, the increment gives 3, which
                // resets to 0.
                if (myCurrentEnglishWordIndex >= myAllEnglish.Count)
                    myCurrentEnglishWordIndex = 0;

                SearchWord(myAllEnglish[myCurrentEnglishWordIndex]);
            }
        }
        void SearchWord(string word)
        {
            if (!myIsSearchWording)
            {
                myIsSearchWording = true;
                // The setting is in seconds and the timer takes milliseconds, so 10 becomes 10000
                // ms. Timer.Interval rejects values below 1, so the setting must be at least 1.
                搜尋Timeout計數器.Interval = Program.Settings.搜尋Timeout時間 * 1000;
                搜尋Timeout計數器.Enabled = true;
                搜尋Timeout計數器.Start();

                myShowWordFrm.Hide();
                myCurrentEnglishWord = word;
                // Releases the previous word before replacing it. Sounds and bitmaps are disposed
                // only when their cache setting is off; when it is on, the objects stay in the
                // cache for reuse.
                if (myEnglishWord != null)
                {
                    if (!Program.Settings.暫存單字語音)
                    {
                        // The cache is emptied before the current sound is disposed, so no cache
                        // entry is left pointing at a disposed player.
                        myTempSound.Clear();
                        if (myEnglishWord.Sound != null)
                            myEnglishWord.Sound.Dispose();
                    }
                    if (!Program.Settings.暫存音標圖示)
                    {
                        myTempBitmap.Clear();
                        if (myEnglishWord.ImgKK != null)
                        {
                            foreach(Bitmap bmp in myEnglishWord.ImgKK)
                            {
                                try
                                {
                                    if (bmp != null)
                                    {
                                        bmp.Dispose();
                                    }
                                }
                                catch
                                {
                                }
                            }
                            myEnglishWord.ImgKK = null;
                        }
                        if (myEnglishWord.ImgDJ != null)
                        {
                            foreach (Bitmap bmp in myEnglishWord.ImgDJ)
                            {
                                try
                                {
                                    if (bmp != null)
                                    {
                                        bmp.Dispose();
                                    }
                                }
                                catch
                                {
                                }
                            }
                            myEnglishWord.ImgDJ = null;
                        }
                    }
                    
                    // Cleared so that, if this lookup fails to parse, the completion handler sees
                    // null and shows nothing rather than the previous word.
                    myEnglishWord = null;
                }
                // EscapeDataString percent-encodes the word for the query string, so "ice cream"
                // is sent as "ice%20cream".
                CreateBackgroundAction(BackgroundState.Search, new Uri(string.Format("http://tw.dictionary.yahoo.com/search?ei=UTF-8&p={0}", Uri.EscapeDataString(myCurrentEnglishWord))));
            }
        }

        /// <summary>
        /// Replaces the whole word list and resets position. If auto-rotation is on, it then starts
        /// a lookup of the first line.
        /// </summary>
        void LoadAllEnglish(string filename)
        {
            myCurrentEnglishWordIndex = -1;
            myAllEnglish.Clear();
            string str = new FileInfo(filename).Name;
            // Strips the extension for the display title, so "toefl.txt" gives "toefl".
            myTitle = str.Substring(0, str.Length - new FileInfo(filename).Extension.Length);
            NotifyName = "Learning English V" + Application.ProductVersion + " - " + myTitle;
            toolTip1.SetToolTip(this, "V" + Application.ProductVersion + " - " + myTitle);
            
            // Reads with the system's default ANSI code page, not UTF-8.
            StreamReader reader = new StreamReader(filename, System.Text.Encoding.Default);
            try
            {
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                        myAllEnglish.Add(line.Trim());
                }

                if (Program.Settings.是否自動輪播單字)
                    SearchWord();
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
        /// <summary>
        /// Places the word window according to 訊息視窗位置. In tray mode (啟動時是否最小化) or with value 16, it
        /// goes to the bottom-right corner of the primary screen's working area. Values 0 to 15
        /// place it at a side or corner of this form. Any other value leaves it where it is.
        /// </summary>
        void MoveShowWordForm()
        {
            if (Program.Settings.啟動時是否最小化 || (Program.Settings.訊息視窗位置 == 16))
            {
                Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

                myShowWordFrm.Left = rect.Right - myShowWordFrm.Width - 1;
                myShowWordFrm.Top = rect.Bottom - myShowWordFrm.Height - 1;
                // A window taller than the working area would start above the screen. Instead it
                // is pinned 1 pixel from the top and shrunk to fit, leaving a 1-pixel margin at
                // the bottom.
                if(myShowWordFrm.Top < 1)
                {
                    myShowWordFrm.Top = 1;
                    myShowWordFrm.Height = rect.Height - 2;
                }
            }
            else
            {
                if (Program.Settings.訊息視窗位置 == 0)
                {
                    myShowWordFrm.Left = Left - myShowWordFrm.Width;
                    myShowWordFrm.Top = Top - myShowWordFrm.Height;
                }
                else if (Program.Settings.訊息視窗位置 == 1)
                {
                    myShowWordFrm.Left = Right - myShowWordFrm.Width;
                    myShowWordFrm.Top = Top - myShowWordFrm.Height;
                }
                else if (Program.Settings.訊息視窗位置 == 2)
                {
                    // Centres horizontally over this form. With Left 100, Width 26 and a popup 200
                    // wide, the popup's Left is 100 + 13 - 100 = 13.
                    myShowWordFrm.Left = Left + (Width / 2) - (myShowWordFrm.Width / 2);
                    myShowWordFrm.Top = Top - myShowWordFrm.Height;
                }
                else if (Program.Settings.訊息視窗位置 == 3)
                {
                    myShowWordFrm.Left = Left;
                    myShowWordFrm.Top = Top - myShowWordFrm.Height;
                }
                else if (Program.Settings.訊息視窗位置 == 4)
                {
                    myShowWordFrm.Left = Right;
                    myShowWordFrm.Top = Top - myShowWordFrm.Height;
                }
                else if (Program.Settings.訊息視窗位置 == 5)
                {
                    myShowWordFrm.Left = Left - myShowWordFrm.Width;
                    myShowWordFrm.Top = Bottom - myShowWordFrm.Height;
                }
                else if (Program.Settings.訊息視窗位置 == 6)
                {
                    myShowWordFrm.Left = Left - myShowWordFrm.Width;
                    // Centres vertically beside the left edge, using the same half-height
                    // arithmetic as the horizontal centring.
                    myShowWordFrm.Top = Top + (Height / 2) - (myShowWordFrm.Height / 2);
                }
                else if (Program.Settings.訊息視窗位置 == 7)
                {
                    myShowWordFrm.Left = Left - myShowWordFrm.Width;
                    myShowWordFrm.Top = Top;
                }
                else if (Program.Settings.訊息視窗位置 == 8)
                {
                    myShowWordFrm.Left = Right;
                    myShowWordFrm.Top = Bottom - myShowWordFrm.Height;
                }
                else if (Program.Settings.訊息視窗位置 == 9)
                {
                    myShowWordFrm.Left = Right;
                    myShowWordFrm.Top = Top + (Height / 2) - (myShowWordFrm.Height / 2);
                }
                else if (Program.Settings.訊息視窗位置 == 10)
                {
                    myShowWordFrm.Left = Right;
                    myShowWordFrm.Top = Top;
                }
                else if (Program.Settings.訊息視窗位置 == 11)
                {
                    myShowWordFrm.Left = Left - myShowWordFrm.Width;
                    myShowWordFrm.Top = Bottom;
                }
                else if (Program.Settings.訊息視窗位置 == 12)
                {
                    myShowWordFrm.Left = Right - myShowWordFrm.Width;
                    myShowWordFrm.Top = Bottom;
                }
                else if (Program.Settings.訊息視窗位置 == 13)
                {
                    myShowWordFrm.Left = Left + (Width / 2) - (myShowWordFrm.Width / 2);
                    myShowWordFrm.Top = Bottom;
                }
                else if (Program.Settings.訊息視窗位置 == 14)
                {
                    myShowWordFrm.Left = Left;
                    myShowWordFrm.Top = Bottom;
                }
                else if (Program.Settings.訊息視窗位置 == 15)
                {
                    myShowWordFrm.Left = Right;
                    myShowWordFrm.Top = Bottom;
                }
            }
        }
        /// <summary>
        /// Fires when a lookup has not finished within the timeout, since a successful completion
        /// stops the timer first. The timer disables itself so it fires once per lookup. If the
        /// lookup is still flagged as running, SearchWord(string) returns without starting another.
        /// </summary>
        private void 搜尋Timeout計數器_Tick(object sender, EventArgs e)
        {
            搜尋Timeout計數器.Enabled = false;
            if (Program.Settings.是否自動輪播單字)
                SearchWord();
        }
        private void SearchWordFrm_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// A left double-click skips to the next word. Other buttons are ignored.
        /// </summary>
        private void SearchWordFrm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                myShowWordFrm.Hide();
                SearchWord();
            }
        }

        /// <summary>
        /// Called when the form is dragged, which designer setting CustomFormMove enables. It moves
        /// a visible word window along with the form and saves the new location on every call.
        /// </summary>
        public override void FormMoved(Point position)
        {
            if (myShowWordFrm.Visible)
            {
                myShowWordFrm.Reresh();
                MoveShowWordForm();
            }
            Program.Settings.主視窗位置 = position;
            Program.Settings.Save();
        }

        private void SearchWordFrm_DragOver(object sender, DragEventArgs e)
        {
            // Only text or HTML drops are accepted. For anything else the cursor shows that
            // dropping is not allowed.
            if (!e.Data.GetDataPresent(DataFormats.Text) && !e.Data.GetDataPresent(DataFormats.Html))
                e.Effect = DragDropEffects.None;
            else
                e.Effect = e.AllowedEffect;
        }

        private void SearchWordFrm_DragDrop(object sender, DragEventArgs e)
        {
            string temp = string.Empty;
            // HTML is checked before plain text. The selection lies between the StartFragment and
            // EndFragment markers of the HTML clipboard format, and the first text between a ">"
            // and the next "<" is taken, so "<b>apple</b>" yields "apple". If no tag text is
            // found, the whole fragment is used.
            if (e.Data.GetDataPresent(DataFormats.Html))
            {
                string[] strs = GalvoVik.TelnofenString.ParseString((string)e.Data.GetData(DataFormats.Html), "<!--StartFragment-->", "<!--EndFragment-->", false, false);
                if (strs.Length > 0)
                {
                    string[] strs1 = GalvoVik.TelnofenString.ParseString(strs[0], ">", "<", false, false);
                    if (strs1.Length > 0)
                        temp = strs1[0];
                    else
                        temp = strs[0];
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                temp = (string)e.Data.GetData(DataFormats.Text);
            }
            if (!string.IsNullOrEmpty(temp))
            {
                SearchWord(temp);
                // Adds the word only when the drag-to-add setting is on and the word is new.
                // Contains is case-sensitive, so "Apple" and "apple" count as different words.
                if (Program.Settings.拖曳單字時加入詞庫 && (!myAllEnglish.Contains(temp)))
                {
                    myAllEnglish.Add(temp);
                    // Sorting reorders the whole list, so sequential order after a drop follows
                    // the sorted order, not the file's original order.
                    myAllEnglish.Sort();
                    if (!string.IsNullOrEmpty(Program.Settings.詞庫檔案))
                    {
                        // The file is rewritten from the in-memory list, so blank lines and
                        // untrimmed spacing from the old file are not kept.
                        File.Delete(Program.Settings.詞庫檔案);
                        StreamWriter writer = new StreamWriter(Program.Settings.詞庫檔案, false);
                        try
                        {
                            foreach (string str in myAllEnglish)
                            {
                                writer.WriteLine(str);
                            }
                        }
                        finally
                        {
                            if (writer != null)
                                writer.Close();
                        }
                    }
                }
            }
        }

        private void 離開XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void 自動輪播單字AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SearchWord() runs before the flag flips. Turning auto-rotation on therefore shows a
            // word at once, while turning it off does not.
            if (!Program.Settings.是否自動輪播單字)
                SearchWord();
            // The chained assignment flips the setting and copies the new value to the check mark
            // in one step.
            自動輪播單字AToolStripMenuItem.Checked = Program.Settings.是否自動輪播單字 = !Program.Settings.是否自動輪播單字;
            Program.Settings.Save();
        }

        private void 自動發音SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            自動發音SToolStripMenuItem1.Checked = Program.Settings.單字顯示時自動播放聲音 = !Program.Settings.單字顯示時自動播放聲音;
            Program.Settings.Save();
        }

        private void 顯示音標KToolStripMenuItem_Click(object sender, EventArgs e)
        {
            顯示音標KToolStripMenuItem.Checked = Program.Settings.秀出音標 = !Program.Settings.秀出音標;
            Program.Settings.Save();
            // The popup is refreshed and then repositioned, because showing or hiding a section
            // can change its size and the placement depends on that size.
            myShowWordFrm.Reresh();
            MoveShowWordForm();
        }

        private void 顯示英文例句EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            顯示英文例句EToolStripMenuItem1.Checked = Program.Settings.秀出英文例句 = !Program.Settings.秀出英文例句;
            Program.Settings.Save();
            myShowWordFrm.Reresh();
            MoveShowWordForm();
        }

        private void 顯示中文例句CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            顯示中文例句CToolStripMenuItem.Checked = Program.Settings.秀出中文例句 = !Program.Settings.秀出中文例句;
            Program.Settings.Save();
            myShowWordFrm.Reresh();
            MoveShowWordForm();
        }

        private void 重新選擇詞庫WToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Program.Settings.詞庫檔案 = openFileDialog1.FileName;
                Program.Settings.Save();
                LoadAllEnglish(Program.Settings.詞庫檔案);
            }
        }

        private void 顯示下個單字NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchWord();
        }

        private void 亂數輪播單字RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            亂數輪播單字RToolStripMenuItem.Checked = Program.Settings.亂數輪播 = !Program.Settings.亂數輪播;
            Program.Settings.Save();
        }

        private void 縮小至工作列TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Also switches the tray icon. Since tray mode forces the screen-corner placement in
            // MoveShowWordForm, the popup is moved again.
            ShowNotify = 縮小至工作列TToolStripMenuItem.Checked = Program.Settings.啟動時是否最小化 = !Program.Settings.啟動時是否最小化;
            Program.Settings.Save();
            myShowWordFrm.Reresh();
            MoveShowWordForm();
        }

        private void 顯示單字說明PToolStripMenuItem_Click(object sender, EventArgs e)
        {
            顯示單字說明PToolStripMenuItem.Checked = Program.Settings.秀出單字說明 = !Program.Settings.秀出單字說明;
            Program.Settings.Save();
            myShowWordFrm.Reresh();
            MoveShowWordForm();
        }

        private void SearchWordFrm_NotifyIconMouseClick(object sender, MouseEventArgs e)
        {

        }

        private void SearchWordFrm_NotifyIconMouseDoubleClick(object sender, MouseEventArgs e)
        {
            SearchWord();
        }

        private void 最上層顯示MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the word window becomes topmost, not this form.
            myShowWordFrm.TopMost = 最上層顯示MToolStripMenuItem.Checked = Program.Settings.最上層顯示 = !Program.Settings.最上層顯示;
            Program.Settings.Save();
        }

        private void 設定SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Remembered so the word list is reloaded only when SettingFrm actually changed the
            // file, which would also restart from the first word.
            string wordFile = Program.Settings.詞庫檔案;
            
            SettingFrm frm = new SettingFrm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // SettingFrm may have changed any setting, so every check mark and the topmost,
                // tray and opacity state are re-read.
                自動輪播單字AToolStripMenuItem.Checked = Program.Settings.是否自動輪播單字;
                自動發音SToolStripMenuItem1.Checked = Program.Settings.單字顯示時自動播放聲音;
                顯示音標KToolStripMenuItem.Checked = Program.Settings.秀出音標;
                顯示英文例句EToolStripMenuItem1.Checked = Program.Settings.秀出英文例句;
                顯示中文例句CToolStripMenuItem.Checked = Program.Settings.秀出中文例句;
                顯示單字說明PToolStripMenuItem.Checked = Program.Settings.秀出單字說明;
                亂數輪播單字RToolStripMenuItem.Checked = Program.Settings.亂數輪播;
                顯示單字OToolStripMenuItem.Checked = Program.Settings.秀出單字;
                顯示單字型態YToolStripMenuItem.Checked = Program.Settings.秀出單字型態;

                ShowNotify = 縮小至工作列TToolStripMenuItem.Checked = Program.Settings.啟動時是否最小化;
                myShowWordFrm.TopMost = 最上層顯示MToolStripMenuItem.Checked = Program.Settings.最上層顯示;

                Opacity = Program.Settings.主視窗透明度;
                // Passes the same word back through the EnglishWord setter so the popup is rebuilt
                // under the new settings before Reresh.
                if (myShowWordFrm.EnglishWord != null)
                    myShowWordFrm.EnglishWord = myShowWordFrm.EnglishWord;
                myShowWordFrm.Reresh();
                MoveShowWordForm();

                Program.Settings.Save();
                if(wordFile != Program.Settings.詞庫檔案)
                    LoadAllEnglish(Program.Settings.詞庫檔案);
            }
        }

        private void 說明HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutFrm frm = new AboutFrm();
            frm.ShowDialog();
        }

        /// <summary>
        /// Empties both caches when the form closes. The cached players and bitmaps are not
        /// disposed here.
        /// </summary>
        private void SearchWordFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            myTempSound.Clear();
            myTempBitmap.Clear();
        }

        private void 顯示單字OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            顯示單字OToolStripMenuItem.Checked = Program.Settings.秀出單字 = !Program.Settings.秀出單字;
            Program.Settings.Save();
            myShowWordFrm.Reresh();
            MoveShowWordForm();
        }

        private void 顯示單字型態YToolStripMenuItem_Click(object sender, EventArgs e)
        {
            顯示單字型態YToolStripMenuItem.Checked = Program.Settings.秀出單字型態 = !Program.Settings.秀出單字型態;
            Program.Settings.Save();
            myShowWordFrm.Reresh();
            MoveShowWordForm();
        }
    }
}
