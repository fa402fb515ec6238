/*
 * Main punch window. At Load it reads the stored check-in state, or uses a fresh RegData when none
 * comes back, and restores the saved window position. Each punch toggles that state, stamps the
 * current time, writes the registry and then appends to the month log. ShowState redraws the label
 * and button from the same myRegData.
 */
using System;
using System.Windows.Forms;
using Tokiroku.Properties;
namespace Tokiroku
{
    /// <summary>
    /// 出勤・退勤を打刻するメイン画面
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// レジストリに出し入れする出退勤の状態
        /// </summary>
        EnvClass.RegData myRegData = null;

        /// <summary>
        /// コンストラクト
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 起動時：状態を読み、前回の位置に置く
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // ユーザー名を尋ねる前にシリアル番号を調べるため、最初に読む
            myRegData = EnvClass.GetMyRegKeyValues();
            // This is null when no stored values come back, and the form then works on a new
            // RegData so later handlers never see null.
            if (null == myRegData)
            {
                myRegData = new EnvClass.RegData();
            }
            // The designer sets StartPosition to Manual, so this saved point is used as it is.
            Location = Settings.Default.FormLocation;
            ShowState();
        }

        /// <summary>
        /// 終了時：位置を保存する
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormLocation = Location;
            Settings.Default.Save();
        }

        /// <summary>
        /// 打刻：出勤・退勤を切り替えて、レジストリとログファイルに記録する
        /// </summary>
        private void checkButton_Click(object sender, EventArgs e)
        {
            // The time is stamped after the toggle, and the registry is written before the log, so
            // both hold the new state and the same yyyyMMddHHmmss time.
            myRegData.isChecked = !myRegData.isChecked;
            myRegData.prevTime = MyDatePkg.CreateFromNow().GetInnerString();
            EnvClass.SetMyRegKeyValues(myRegData);
            LogFile.CheckLog(myRegData);
            ShowState();
        }

        /// <summary>
        /// ログ画面を開く
        /// </summary>
        private void logButton_Click(object sender, EventArgs e)
        {
            // The log window is modal and is disposed on close, so it reads the month list afresh
            // each time it opens.
            using (LogForm logForm = new LogForm())
            {
                logForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// シリアル番号を入力させ、正しければ登録する（次回の起動から有効）
        /// </summary>
        private void serialButton_Click(object sender, EventArgs e)
        {
            string serStr = Microsoft.VisualBasic.Interaction.InputBox(
                Resources.SerialPromptString, Resources.SerialTitleString, string.Empty);
            // CheckAndSetSerNo both validates and stores, and its result only picks which message
            // to show.
            if (EnvClass.CheckAndSetSerNo(serStr))
            {
                MessageBox.Show(Resources.SerialOkString);
            }
            else
            {
                MessageBox.Show(Resources.SerialNgString);
            }
        }

        /// <summary>
        /// 出勤中（いつから）か退勤中かと、ボタンの文字を表示する
        /// </summary>
        void ShowState()
        {
            if (myRegData.isChecked)
            {
                // A stored time that fails to parse shows as an empty string instead of raising an
                // error.
                MyDatePkg prevDate = MyDatePkg.CreateFromInnerString(myRegData.prevTime);
                string prevStr = (null != prevDate) ? prevDate.GetDisplayString() : string.Empty;
                stateLabel.Text = string.Format(Resources.CheckedInStateString, prevStr);
                checkButton.Text = Resources.CheckOutString;
            }
            else
            {
                stateLabel.Text = Resources.CheckedOutStateString;
                checkButton.Text = Resources.CheckInString;
            }
        }
    }
}
