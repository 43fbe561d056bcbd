namespace LearningEnglish
{
    partial class SettingFrm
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
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.確定Button = new System.Windows.Forms.Button();
            this.取消Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.Location = new System.Drawing.Point(12, 12);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(360, 400);
            this.propertyGrid1.TabIndex = 0;
            // 
            // 確定Button
            // 
            this.確定Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.確定Button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.確定Button.Location = new System.Drawing.Point(216, 422);
            this.確定Button.Name = "確定Button";
            this.確定Button.Size = new System.Drawing.Size(75, 25);
            this.確定Button.TabIndex = 1;
            this.確定Button.Text = "確定";
            // 
            // 取消Button
            // 
            this.取消Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.取消Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.取消Button.Location = new System.Drawing.Point(297, 422);
            this.取消Button.Name = "取消Button";
            this.取消Button.Size = new System.Drawing.Size(75, 25);
            this.取消Button.TabIndex = 2;
            this.取消Button.Text = "取消";
            // 
            // SettingFrm
            // 
            this.AcceptButton = this.確定Button;
            this.CancelButton = this.取消Button;
            this.ClientSize = new System.Drawing.Size(384, 459);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.確定Button);
            this.Controls.Add(this.取消Button);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "設定";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettingFrm_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button 確定Button;
        private System.Windows.Forms.Button 取消Button;
    }
}
