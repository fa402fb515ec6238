namespace Tokiroku
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.stateLabel = new System.Windows.Forms.Label();
            this.checkButton = new System.Windows.Forms.Button();
            this.logButton = new System.Windows.Forms.Button();
            this.serialButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // stateLabel
            // 
            this.stateLabel.Location = new System.Drawing.Point(12, 9);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Size = new System.Drawing.Size(260, 23);
            this.stateLabel.TabIndex = 0;
            // 
            // checkButton
            // 
            this.checkButton.Location = new System.Drawing.Point(12, 35);
            this.checkButton.Name = "checkButton";
            this.checkButton.Size = new System.Drawing.Size(260, 40);
            this.checkButton.TabIndex = 1;
            this.checkButton.UseVisualStyleBackColor = true;
            this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
            // 
            // logButton
            // 
            this.logButton.Location = new System.Drawing.Point(12, 81);
            this.logButton.Name = "logButton";
            this.logButton.Size = new System.Drawing.Size(127, 23);
            this.logButton.TabIndex = 2;
            this.logButton.Text = "ログ";
            this.logButton.UseVisualStyleBackColor = true;
            this.logButton.Click += new System.EventHandler(this.logButton_Click);
            // 
            // serialButton
            // 
            this.serialButton.Location = new System.Drawing.Point(145, 81);
            this.serialButton.Name = "serialButton";
            this.serialButton.Size = new System.Drawing.Size(127, 23);
            this.serialButton.TabIndex = 3;
            this.serialButton.Text = "シリアル登録";
            this.serialButton.UseVisualStyleBackColor = true;
            this.serialButton.Click += new System.EventHandler(this.serialButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 116);
            this.Controls.Add(this.serialButton);
            this.Controls.Add(this.logButton);
            this.Controls.Add(this.checkButton);
            this.Controls.Add(this.stateLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Tokiroku";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label stateLabel;
        private System.Windows.Forms.Button checkButton;
        private System.Windows.Forms.Button logButton;
        private System.Windows.Forms.Button serialButton;
    }
}
