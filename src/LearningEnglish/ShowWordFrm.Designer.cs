namespace LearningEnglish
{
    partial class ShowWordFrm
    {
        /// <summary>
        /// 必要的設計工具變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.顯示時間計數器 = new System.Windows.Forms.Timer(this.components);
            this.視窗淡出計數器 = new System.Windows.Forms.Timer(this.components);
            this.等待下次播放計數器 = new System.Windows.Forms.Timer(this.components);
            this.視窗淡入計數器 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // 顯示時間計數器
            // 
            this.顯示時間計數器.Tick += new System.EventHandler(this.顯示時間計數器_Tick);
            // 
            // 視窗淡出計數器
            // 
            this.視窗淡出計數器.Tick += new System.EventHandler(this.視窗淡出計數器_Tick);
            // 
            // 等待下次播放計數器
            // 
            this.等待下次播放計數器.Tick += new System.EventHandler(this.等待下次播放計數器_Tick);
            // 
            // 視窗淡入計數器
            // 
            this.視窗淡入計數器.Tick += new System.EventHandler(this.視窗淡入計數器_Tick);
            // 
            // ShowWordFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 400);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1, 1);
            this.Name = "ShowWordFrm";
            this.Opacity = 0D;
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ShowWordFrm";
            this.TopMost = true;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ShowWordFrm_MouseDoubleClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ShowWordFrm_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ShowWordFrm_MouseClick);
            this.MouseEnter += new System.EventHandler(this.ShowWordFrm_MouseEnter);
            this.Activated += new System.EventHandler(this.ShowWordFrm_Activated);
            this.MouseLeave += new System.EventHandler(this.ShowWordFrm_MouseLeave);
            this.Move += new System.EventHandler(this.ShowWordFrm_Move);
            this.Resize += new System.EventHandler(this.ShowWordFrm_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ShowWordFrm_MouseMove);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer 顯示時間計數器;
        private System.Windows.Forms.Timer 視窗淡出計數器;
        private System.Windows.Forms.Timer 等待下次播放計數器;
        private System.Windows.Forms.Timer 視窗淡入計數器;
    }
}
