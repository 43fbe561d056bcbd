namespace LearningEnglish
{
    partial class AboutFrm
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
            this.版本Label = new System.Windows.Forms.Label();
            this.確定Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // 版本Label
            // 
            this.版本Label.Location = new System.Drawing.Point(12, 20);
            this.版本Label.Name = "版本Label";
            this.版本Label.Size = new System.Drawing.Size(240, 20);
            this.版本Label.TabIndex = 0;
            this.版本Label.Text = "LearningEnglish";
            this.版本Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 確定Button
            // 
            this.確定Button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.確定Button.Location = new System.Drawing.Point(95, 55);
            this.確定Button.Name = "確定Button";
            this.確定Button.Size = new System.Drawing.Size(75, 25);
            this.確定Button.TabIndex = 1;
            this.確定Button.Text = "確定";
            // 
            // AboutFrm
            // 
            this.AcceptButton = this.確定Button;
            this.CancelButton = this.確定Button;
            this.ClientSize = new System.Drawing.Size(264, 92);
            this.Controls.Add(this.版本Label);
            this.Controls.Add(this.確定Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "說明";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label 版本Label;
        private System.Windows.Forms.Button 確定Button;
    }
}
