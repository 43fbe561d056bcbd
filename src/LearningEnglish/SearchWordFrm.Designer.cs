using System;
using System.Windows.Forms;

namespace LearningEnglish
{
    partial class SearchWordFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Timer 搜尋Timeout計數器;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 離開XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自動輪播單字AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自動發音SToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 顯示音標KToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 顯示英文例句EToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 顯示中文例句CToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 重新選擇詞庫WToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 顯示下個單字NToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 亂數輪播單字RToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 縮小至工作列TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 顯示單字說明PToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 最上層顯示MToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem 設定SToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 說明HToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 顯示單字OToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 顯示單字型態YToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchWordFrm));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.搜尋Timeout計數器 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.顯示下個單字NToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.自動輪播單字AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.亂數輪播單字RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自動發音SToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.顯示單字OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.顯示音標KToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.顯示單字型態YToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.顯示單字說明PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.顯示英文例句EToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.顯示中文例句CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.縮小至工作列TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最上層顯示MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.重新選擇詞庫WToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.設定SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.說明HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.離開XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "text files|*.txt";
            this.openFileDialog1.Title = "選擇詞庫";
            // 
            // 搜尋Timeout計數器
            // 
            this.搜尋Timeout計數器.Tick += new System.EventHandler(this.搜尋Timeout計數器_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.顯示下個單字NToolStripMenuItem1,
            this.自動輪播單字AToolStripMenuItem,
            this.亂數輪播單字RToolStripMenuItem,
            this.自動發音SToolStripMenuItem1,
            this.toolStripSeparator4,
            this.顯示單字OToolStripMenuItem,
            this.顯示音標KToolStripMenuItem,
            this.顯示單字型態YToolStripMenuItem,
            this.顯示單字說明PToolStripMenuItem,
            this.顯示英文例句EToolStripMenuItem1,
            this.顯示中文例句CToolStripMenuItem,
            this.toolStripSeparator1,
            this.縮小至工作列TToolStripMenuItem,
            this.最上層顯示MToolStripMenuItem,
            this.toolStripSeparator2,
            this.重新選擇詞庫WToolStripMenuItem,
            this.設定SToolStripMenuItem,
            this.toolStripSeparator5,
            this.說明HToolStripMenuItem,
            this.離開XToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(163, 402);
            // 
            // 顯示下個單字NToolStripMenuItem1
            // 
            this.顯示下個單字NToolStripMenuItem1.Name = "顯示下個單字NToolStripMenuItem1";
            this.顯示下個單字NToolStripMenuItem1.Size = new System.Drawing.Size(162, 22);
            this.顯示下個單字NToolStripMenuItem1.Text = "顯示下個單字 (&N)";
            this.顯示下個單字NToolStripMenuItem1.Click += new System.EventHandler(this.顯示下個單字NToolStripMenuItem_Click);
            // 
            // 自動輪播單字AToolStripMenuItem
            // 
            this.自動輪播單字AToolStripMenuItem.Name = "自動輪播單字AToolStripMenuItem";
            this.自動輪播單字AToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.自動輪播單字AToolStripMenuItem.Text = "自動播放單字 (&A)";
            this.自動輪播單字AToolStripMenuItem.Click += new System.EventHandler(this.自動輪播單字AToolStripMenuItem_Click);
            // 
            // 亂數輪播單字RToolStripMenuItem
            // 
            this.亂數輪播單字RToolStripMenuItem.Name = "亂數輪播單字RToolStripMenuItem";
            this.亂數輪播單字RToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.亂數輪播單字RToolStripMenuItem.Text = "亂數播放單字 (&R)";
            this.亂數輪播單字RToolStripMenuItem.Click += new System.EventHandler(this.亂數輪播單字RToolStripMenuItem_Click);
            // 
            // 自動發音SToolStripMenuItem1
            // 
            this.自動發音SToolStripMenuItem1.Name = "自動發音SToolStripMenuItem1";
            this.自動發音SToolStripMenuItem1.Size = new System.Drawing.Size(162, 22);
            this.自動發音SToolStripMenuItem1.Text = "自動發音 (&S)";
            this.自動發音SToolStripMenuItem1.Click += new System.EventHandler(this.自動發音SToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(159, 6);
            // 
            // 顯示單字OToolStripMenuItem
            // 
            this.顯示單字OToolStripMenuItem.Name = "顯示單字OToolStripMenuItem";
            this.顯示單字OToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.顯示單字OToolStripMenuItem.Text = "顯示單字 (&O)";
            this.顯示單字OToolStripMenuItem.Click += new System.EventHandler(this.顯示單字OToolStripMenuItem_Click);
            // 
            // 顯示音標KToolStripMenuItem
            // 
            this.顯示音標KToolStripMenuItem.Name = "顯示音標KToolStripMenuItem";
            this.顯示音標KToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.顯示音標KToolStripMenuItem.Text = "顯示音標 (&K)";
            this.顯示音標KToolStripMenuItem.Click += new System.EventHandler(this.顯示音標KToolStripMenuItem_Click);
            // 
            // 顯示單字型態YToolStripMenuItem
            // 
            this.顯示單字型態YToolStripMenuItem.Name = "顯示單字型態YToolStripMenuItem";
            this.顯示單字型態YToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.顯示單字型態YToolStripMenuItem.Text = "顯示單字型態 (&Y)";
            this.顯示單字型態YToolStripMenuItem.Click += new System.EventHandler(this.顯示單字型態YToolStripMenuItem_Click);
            // 
            // 顯示單字說明PToolStripMenuItem
            // 
            this.顯示單字說明PToolStripMenuItem.Name = "顯示單字說明PToolStripMenuItem";
            this.顯示單字說明PToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.顯示單字說明PToolStripMenuItem.Text = "顯示單字說明 (&P)";
            this.顯示單字說明PToolStripMenuItem.Click += new System.EventHandler(this.顯示單字說明PToolStripMenuItem_Click);
            // 
            // 顯示英文例句EToolStripMenuItem1
            // 
            this.顯示英文例句EToolStripMenuItem1.Name = "顯示英文例句EToolStripMenuItem1";
            this.顯示英文例句EToolStripMenuItem1.Size = new System.Drawing.Size(162, 22);
            this.顯示英文例句EToolStripMenuItem1.Text = "顯示英文例句 (&E)";
            this.顯示英文例句EToolStripMenuItem1.Click += new System.EventHandler(this.顯示英文例句EToolStripMenuItem_Click);
            // 
            // 顯示中文例句CToolStripMenuItem
            // 
            this.顯示中文例句CToolStripMenuItem.Name = "顯示中文例句CToolStripMenuItem";
            this.顯示中文例句CToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.顯示中文例句CToolStripMenuItem.Text = "顯示中文例句 (&C)";
            this.顯示中文例句CToolStripMenuItem.Click += new System.EventHandler(this.顯示中文例句CToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
            // 
            // 縮小至工作列TToolStripMenuItem
            // 
            this.縮小至工作列TToolStripMenuItem.Name = "縮小至工作列TToolStripMenuItem";
            this.縮小至工作列TToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.縮小至工作列TToolStripMenuItem.Text = "縮小至系統列 (&T)";
            this.縮小至工作列TToolStripMenuItem.Click += new System.EventHandler(this.縮小至工作列TToolStripMenuItem_Click);
            // 
            // 最上層顯示MToolStripMenuItem
            // 
            this.最上層顯示MToolStripMenuItem.Name = "最上層顯示MToolStripMenuItem";
            this.最上層顯示MToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.最上層顯示MToolStripMenuItem.Text = "最上層顯示 (&M)";
            this.最上層顯示MToolStripMenuItem.Click += new System.EventHandler(this.最上層顯示MToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(159, 6);
            // 
            // 重新選擇詞庫WToolStripMenuItem
            // 
            this.重新選擇詞庫WToolStripMenuItem.Name = "重新選擇詞庫WToolStripMenuItem";
            this.重新選擇詞庫WToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.重新選擇詞庫WToolStripMenuItem.Text = "重新選擇詞庫 (&W)";
            this.重新選擇詞庫WToolStripMenuItem.Click += new System.EventHandler(this.重新選擇詞庫WToolStripMenuItem_Click);
            // 
            // 設定SToolStripMenuItem
            // 
            this.設定SToolStripMenuItem.Name = "設定SToolStripMenuItem";
            this.設定SToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.設定SToolStripMenuItem.Text = "設定 (&S)";
            this.設定SToolStripMenuItem.Click += new System.EventHandler(this.設定SToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(159, 6);
            // 
            // 說明HToolStripMenuItem
            // 
            this.說明HToolStripMenuItem.Name = "說明HToolStripMenuItem";
            this.說明HToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.說明HToolStripMenuItem.Text = "說明 (&H)";
            this.說明HToolStripMenuItem.Click += new System.EventHandler(this.說明HToolStripMenuItem_Click);
            // 
            // 離開XToolStripMenuItem
            // 
            this.離開XToolStripMenuItem.Name = "離開XToolStripMenuItem";
            this.離開XToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.離開XToolStripMenuItem.Text = "離開 (&X)";
            this.離開XToolStripMenuItem.Click += new System.EventHandler(this.離開XToolStripMenuItem_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipTitle = "Learhing English";
            // 
            // SearchWordFrm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(26, 26);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.CustomFormMove = true;
            this.Name = "SearchWordFrm";
            this.NotifyName = "LearningEnglish";
            this.NotifyContextMenu = this.contextMenuStrip1;
            this.NotifyIcon = ((System.Drawing.Icon)(resources.GetObject("$this.NotifyIcon")));
            this.Text = "Form1";
            this.toolTip1.SetToolTip(this, "Learhing English");
            this.Load += new System.EventHandler(this.SearchWordFrm_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SearchWordFrm_MouseDoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SearchWordFrm_MouseClick);
            this.NotifyIconMouseClick += new System.Windows.Forms.MouseEventHandler(this.SearchWordFrm_NotifyIconMouseClick);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.SearchWordFrm_DragDrop);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchWordFrm_FormClosing);
            this.NotifyIconMouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SearchWordFrm_NotifyIconMouseDoubleClick);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.SearchWordFrm_DragOver);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private void CreateBackgroundAction(BackgroundState state)
        {
            CreateBackgroundAction(state, null);
        }
        private void CreateBackgroundAction(BackgroundState state, object user_data)
        {
            System.ComponentModel.BackgroundWorker backgroundAction = new System.ComponentModel.BackgroundWorker();
            backgroundAction.WorkerReportsProgress = true;
            backgroundAction.WorkerSupportsCancellation = true;
            backgroundAction.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundAction_DoWork);
            backgroundAction.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundAction_ProgressChanged);
            backgroundAction.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundAction_RunWorkerCompleted);

            backgroundAction.RunWorkerAsync(new BackgroundAction(state, user_data));

            myBackgroundActionList.Add(backgroundAction);
        }
        private void backgroundAction_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker s = (System.ComponentModel.BackgroundWorker)sender;
            try
            {
                BackgroundAction action = (BackgroundAction)e.Argument;
                if (action.BackgroundState == BackgroundState.CheckVersion)
                {
                    string filename = string.Format(@"{0}\LearningEnglish.ver", Application.StartupPath);
                    if (System.IO.File.Exists(filename))
                        System.IO.File.Delete(filename);

                    GalvoVik.FileDownloader fd = new GalvoVik.FileDownloader("http://updates.example/Program/LearningEnglish.ver", filename);
                    fd.StartDownload();

                    if (s.CancellationPending)
                    {
                        e.Cancel = true;
                    }

                    action.Result = filename;
                    s.ReportProgress(0, action);
                }
                else if (action.BackgroundState == BackgroundState.Search)
                {
                    Uri uri = (Uri)action.UserData;
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(uri);
                    System.Net.HttpWebResponse response = null;
                    try
                    {
                        response = (System.Net.HttpWebResponse)request.GetResponse();
                    }
                    catch
                    {
                        response = null;
                    }
                    if (s.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                    action.Result = response;
                    // The page, sound and images are read here on the worker's thread, so the
                    // window stays responsive; RunWorkerCompleted shows the word.
                    backgroundAction_ProgressChanged(s, new System.ComponentModel.ProgressChangedEventArgs(0, action));
                }

                e.Result = action;
            }
            catch
            {
            }
        }
        private void backgroundAction_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                BackgroundAction action = (BackgroundAction)e.UserState;
                if (action.BackgroundState == BackgroundState.CheckVersion)
                {
                    string filename = (string)action.Result;
                    System.IO.StreamReader reader = null;

                    try
                    {
                        if (System.IO.File.Exists(filename))
                        {
                            reader = new System.IO.StreamReader(filename);
                            if (reader != null)
                            {
                                string version = reader.ReadLine();
                                string[] localver = Application.ProductVersion.Split(new char[] { '.' });
                                string[] intver = version.Split(new char[] { '.' });
                                for (int i = 0; i < 4; i++)
                                {
                                    if (Convert.ToInt32(localver[i]) < Convert.ToInt32(intver[i]))
                                    {
                                        string str = string.Format("LearningEnglish 已有新版本釋出 V{0}, 是否下載?", version);
                                        if (MessageBox.Show(this, str, "版本更新", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                        {
                                            System.Diagnostics.Process.Start("http://downloads.example/search/label/LearningEnglish");
                                        }
                                        break;
                                    }
                                    else if (Convert.ToInt32(localver[i]) > Convert.ToInt32(intver[i]))
                                        break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }
                }
                else if (action.BackgroundState == BackgroundState.Search)
                {
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)action.Result;
                    if (response != null)
                    {
                        System.IO.Stream resStream = response.GetResponseStream();
                        System.IO.StreamReader reader = new System.IO.StreamReader(resStream, System.Text.Encoding.UTF8);
                        try
                        {
                            string dictionary = GalvoVik.TelnofenString.ParseFirstString(reader.ReadToEnd(), @"<blockquote>", "</blockquote>", false, false);
                            dictionary = GalvoVik.TelnofenString.Remove(dictionary, '\r', '\n', '\t');

                            string first_word = GalvoVik.TelnofenString.ParseFirstString(dictionary, "<h2>", "<span onclick=\"ToggleDisplay(this)\"", false, false).Trim();
                            if (!string.IsNullOrEmpty(first_word))
                            {
                                myEnglishWord = new EnglishWord();
                                myEnglishWord.Word = first_word;

                                string word_phonetic = GalvoVik.TelnofenString.ParseFirstString(dictionary, "<div class=ptitle>", "</div>", false, false).Trim();

                                string str_kk = GalvoVik.TelnofenString.ParseFirstString(word_phonetic, "KK: [", "<br>", false, false);
                                string str_dj = GalvoVik.TelnofenString.ParseFirstString(word_phonetic, "DJ: [", "<br>", false, false);

                                string[] strs_kk = GalvoVik.TelnofenString.ParseString(str_kk, "<img", ">", true, true);
                                foreach(string s in strs_kk)
                                {
                                    string[] srcs = GalvoVik.TelnofenString.ParseString(s, "src=\"", "\"", false, false);
                                    if (srcs.Length > 0)
                                        myEnglishWord.KK.Add(srcs[0]);
                                }

                                string[] strs_dj = GalvoVik.TelnofenString.ParseString(str_dj, "<img", ">", true, true);
                                foreach(string s in strs_dj)
                                {
                                    string[] srcs = GalvoVik.TelnofenString.ParseString(s, "src=\"", "\"", false, false);
                                    if (srcs.Length > 0)
                                        myEnglishWord.DJ.Add(srcs[0]);
                                }

                                string[] strs = GalvoVik.TelnofenString.ParseString(dictionary, @"<div class=pcixin>", "</div>", false, false);
                                foreach (string s in strs)
                                {
                                    myEnglishWord.Type.Add(new Type());
                                    myEnglishWord.Type[myEnglishWord.Type.Count - 1].WordType = s;
                                }

                                strs = GalvoVik.TelnofenString.ParseString(dictionary, @"<ol>", "</ol>", false, false);
                                int type_index = 0;
                                foreach (string s1 in strs)
                                {
                                    string[] strings = s1.Split(new string[] { @"<li>" }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (string s in strings)
                                    {
                                        string pexplain = GalvoVik.TelnofenString.ParseFirstString(s, @"<div class=pexplain>", "</div>", false, false);
                                        myEnglishWord.Type[type_index].Sample.Add(new Sample());
                                        myEnglishWord.Type[type_index].Sample[myEnglishWord.Type[type_index].Sample.Count - 1].Title = pexplain;

                                        string[] ss = GalvoVik.TelnofenString.ParseString(s, @"<span id=dropdownid>", "</span>", false, false);
                                        if (ss.Length > 0)
                                        {
                                            myEnglishWord.Type[type_index].Sample[myEnglishWord.Type[type_index].Sample.Count - 1].EnglishSample.Add(ss[0]);
                                            myEnglishWord.Type[type_index].Sample[myEnglishWord.Type[type_index].Sample.Count - 1].ChineseSample.Add(ss.Length > 1 ? ss[1] : string.Empty);
                                        }
                                    }
                                    type_index++;
                                }

                                try
                                {
                                    string url = myEnglishWord.Word;
                                    if (url.IndexOf("<sup>") >= 0)
                                    {
                                        url = url.Substring(0, url.IndexOf("<sup>")).Trim();
                                    }
                                    if (Program.Settings.暫存單字語音)
                                    {
                                        if (!myTempSound.TryGetValue(url, out myEnglishWord.Sound))
                                        {
                                            myEnglishWord.Sound = new System.Media.SoundPlayer(string.Format(@"http://cdict.giga.net.tw/sound/{0}/{1}.wav", url[0], url));
                                            myEnglishWord.Sound.Load();
                                            if (myEnglishWord.Sound != null)
                                            {
                                                myTempSound.Add(url, myEnglishWord.Sound);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        myEnglishWord.Sound = new System.Media.SoundPlayer(string.Format(@"http://cdict.giga.net.tw/sound/{0}/{1}.wav", url[0], url));
                                        myEnglishWord.Sound.Load();
                                    }
                                }
                                catch
                                {
                                    myEnglishWord.Sound = null;
                                }

                                if (myEnglishWord.KK.Count > 0)
                                {
                                    myEnglishWord.ImgKK = new System.Drawing.Bitmap[myEnglishWord.KK.Count];
                                    for (int i = 0; i < myEnglishWord.KK.Count; i++)
                                    {
                                        if (Program.Settings.暫存音標圖示)
                                        {
                                            if (!myTempBitmap.TryGetValue(myEnglishWord.KK[i], out myEnglishWord.ImgKK[i]))
                                            {
                                                GalvoVik.BitmapDownloader bd = new GalvoVik.BitmapDownloader(myEnglishWord.KK[i]);
                                                myEnglishWord.ImgKK[i] = bd.StartDownload();
                                                if (myEnglishWord.ImgKK[i] != null)
                                                {
                                                    myTempBitmap.Add(myEnglishWord.KK[i], myEnglishWord.ImgKK[i]);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            GalvoVik.BitmapDownloader bd = new GalvoVik.BitmapDownloader(myEnglishWord.KK[i]);
                                            myEnglishWord.ImgKK[i] = bd.StartDownload();
                                        }
                                    }
                                }
                                else
                                    myEnglishWord.ImgKK = null;
                                if (myEnglishWord.DJ.Count > 0)
                                {
                                    myEnglishWord.ImgDJ = new System.Drawing.Bitmap[myEnglishWord.DJ.Count];
                                    for (int i = 0; i < myEnglishWord.DJ.Count; i++)
                                    {
                                        if (Program.Settings.暫存音標圖示)
                                        {
                                            if (!myTempBitmap.TryGetValue(myEnglishWord.DJ[i], out myEnglishWord.ImgDJ[i]))
                                            {
                                                GalvoVik.BitmapDownloader bd = new GalvoVik.BitmapDownloader(myEnglishWord.DJ[i]);
                                                myEnglishWord.ImgDJ[i] = bd.StartDownload();
                                                if (myEnglishWord.ImgDJ[i] != null)
                                                {
                                                    myTempBitmap.Add(myEnglishWord.DJ[i], myEnglishWord.ImgDJ[i]);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            GalvoVik.BitmapDownloader bd = new GalvoVik.BitmapDownloader(myEnglishWord.DJ[i]);
                                            myEnglishWord.ImgDJ[i] = bd.StartDownload();
                                        }
                                    }
                                }
                                else
                                    myEnglishWord.ImgDJ = null;
                            }
                        }
                        catch
                        {
                            // A page that cannot be parsed is a failed lookup, not a half-filled word.
                            myEnglishWord = null;
                        }
                        finally
                        {
                            if (reader != null)
                                reader.Close();
                            if (resStream != null)
                                resStream.Close();
                        }
                    }
                }
            }
            catch
            {
            }
        }
        private void backgroundAction_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            System.ComponentModel.BackgroundWorker s = (System.ComponentModel.BackgroundWorker)sender;
            try
            {
                try
                {
                    BackgroundAction action = (BackgroundAction)e.Result;
                    if (action.BackgroundState == BackgroundState.Search)
                    {
                        try
                        {
                            if (myEnglishWord != null)
                            {
                                myShowWordFrm.Capture = false;
                                myShowWordFrm.EnglishWord = myEnglishWord;
                                myShowWordFrm.Reresh();

                                MoveShowWordForm();
                                myShowWordFrm.Show();

                                搜尋Timeout計數器.Enabled = false;
                                搜尋Timeout計數器.Stop();
                            }
                        }
                        finally
                        {
                            myIsSearchWording = false;
                        }
                    }
                    myBackgroundActionList.Remove(s);
                }
                catch
                {
                }
            }
            finally
            {
                if (s != null)
                    s.Dispose();
            }
        }
        #endregion
    }
}
