namespace Tokiroku
{
    partial class LogForm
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
            this.monthLabel = new System.Windows.Forms.Label();
            this.monthComboBox = new System.Windows.Forms.ComboBox();
            this.logListView = new System.Windows.Forms.ListView();
            this.timeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.checkColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.sumListView = new System.Windows.Forms.ListView();
            this.dayColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.hourColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.monthSumTitleLabel = new System.Windows.Forms.Label();
            this.monthSumLabel = new System.Windows.Forms.Label();
            this.yearSumTitleLabel = new System.Windows.Forms.Label();
            this.yearSumLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // monthLabel
            // 
            this.monthLabel.Location = new System.Drawing.Point(12, 15);
            this.monthLabel.Name = "monthLabel";
            this.monthLabel.Size = new System.Drawing.Size(40, 20);
            this.monthLabel.TabIndex = 0;
            this.monthLabel.Text = "年月";
            // 
            // monthComboBox
            // 
            this.monthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.monthComboBox.Location = new System.Drawing.Point(58, 12);
            this.monthComboBox.Name = "monthComboBox";
            this.monthComboBox.Size = new System.Drawing.Size(120, 20);
            this.monthComboBox.TabIndex = 1;
            this.monthComboBox.SelectedIndexChanged += new System.EventHandler(this.monthComboBox_SelectedIndexChanged);
            // 
            // logListView
            // 
            this.logListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.timeColumnHeader,
            this.checkColumnHeader});
            this.logListView.FullRowSelect = true;
            this.logListView.Location = new System.Drawing.Point(12, 45);
            this.logListView.Name = "logListView";
            this.logListView.Size = new System.Drawing.Size(260, 300);
            this.logListView.TabIndex = 2;
            this.logListView.View = System.Windows.Forms.View.Details;
            // 
            // timeColumnHeader
            // 
            this.timeColumnHeader.Text = "日時";
            this.timeColumnHeader.Width = 150;
            // 
            // checkColumnHeader
            // 
            this.checkColumnHeader.Text = "出退勤";
            this.checkColumnHeader.Width = 80;
            // 
            // sumListView
            // 
            this.sumListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dayColumnHeader,
            this.hourColumnHeader});
            this.sumListView.FullRowSelect = true;
            this.sumListView.Location = new System.Drawing.Point(284, 45);
            this.sumListView.Name = "sumListView";
            this.sumListView.Size = new System.Drawing.Size(260, 300);
            this.sumListView.TabIndex = 3;
            this.sumListView.View = System.Windows.Forms.View.Details;
            // 
            // dayColumnHeader
            // 
            this.dayColumnHeader.Text = "日付";
            this.dayColumnHeader.Width = 120;
            // 
            // hourColumnHeader
            // 
            this.hourColumnHeader.Text = "時間";
            this.hourColumnHeader.Width = 110;
            // 
            // monthSumTitleLabel
            // 
            this.monthSumTitleLabel.Location = new System.Drawing.Point(284, 355);
            this.monthSumTitleLabel.Name = "monthSumTitleLabel";
            this.monthSumTitleLabel.Size = new System.Drawing.Size(70, 20);
            this.monthSumTitleLabel.TabIndex = 4;
            this.monthSumTitleLabel.Text = "月合計";
            // 
            // monthSumLabel
            // 
            this.monthSumLabel.Location = new System.Drawing.Point(360, 355);
            this.monthSumLabel.Name = "monthSumLabel";
            this.monthSumLabel.Size = new System.Drawing.Size(120, 20);
            this.monthSumLabel.TabIndex = 5;
            // 
            // yearSumTitleLabel
            // 
            this.yearSumTitleLabel.Location = new System.Drawing.Point(284, 380);
            this.yearSumTitleLabel.Name = "yearSumTitleLabel";
            this.yearSumTitleLabel.Size = new System.Drawing.Size(70, 20);
            this.yearSumTitleLabel.TabIndex = 6;
            this.yearSumTitleLabel.Text = "年合計";
            // 
            // yearSumLabel
            // 
            this.yearSumLabel.Location = new System.Drawing.Point(360, 380);
            this.yearSumLabel.Name = "yearSumLabel";
            this.yearSumLabel.Size = new System.Drawing.Size(120, 20);
            this.yearSumLabel.TabIndex = 7;
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 410);
            this.Controls.Add(this.yearSumLabel);
            this.Controls.Add(this.yearSumTitleLabel);
            this.Controls.Add(this.monthSumLabel);
            this.Controls.Add(this.monthSumTitleLabel);
            this.Controls.Add(this.sumListView);
            this.Controls.Add(this.logListView);
            this.Controls.Add(this.monthComboBox);
            this.Controls.Add(this.monthLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LogForm";
            this.Text = "ログ";
            this.Load += new System.EventHandler(this.LogForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label monthLabel;
        private System.Windows.Forms.ComboBox monthComboBox;
        private System.Windows.Forms.ListView logListView;
        private System.Windows.Forms.ColumnHeader timeColumnHeader;
        private System.Windows.Forms.ColumnHeader checkColumnHeader;
        private System.Windows.Forms.ListView sumListView;
        private System.Windows.Forms.ColumnHeader dayColumnHeader;
        private System.Windows.Forms.ColumnHeader hourColumnHeader;
        private System.Windows.Forms.Label monthSumTitleLabel;
        private System.Windows.Forms.Label monthSumLabel;
        private System.Windows.Forms.Label yearSumTitleLabel;
        private System.Windows.Forms.Label yearSumLabel;
    }
}
