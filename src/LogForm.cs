/*
 * Lists the months that have log files and, when one is picked, fills the punch list and the
 * per-day hours list from that month's LogFile, with the month and year totals in the labels.
 * myYMList is filled once at Load and reused on every selection to find the months of the chosen
 * year. The totals show the zero strings until a month is picked, since Load selects nothing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace Tokiroku
{
    /// <summary>
    /// 月ごとのログと、日ごとの時間、月と年の合計を表示する画面
    /// </summary>
    public partial class LogForm : Form
    {
        /// <summary>
        /// ログファイルのある年月(yyyyMM)の一覧
        /// </summary>
        List<string> myYMList = null;

        /// <summary>
        /// コンストラクト
        /// </summary>
        public LogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 起動時：ログファイルのある月を並べ、合計をゼロにしておく
        /// </summary>
        private void LogForm_Load(object sender, EventArgs e)
        {
            monthSumLabel.Text = LogFile.kZeroSumMonthStr;
            yearSumLabel.Text = LogFile.kZeroSumYearStr;
            // Kept in a field so the year total can be worked out without rescanning the folder.
            myYMList = GetYMList();
            foreach (string ymStr in myYMList)
            {
                monthComboBox.Items.Add(ymStr);
            }
        }

        /// <summary>
        /// 月を選んだ時：その月のログと日ごとの時間、月と年の合計を表示する
        /// </summary>
        private void monthComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The only items are the yyyyMM strings from GetYMList. A month whose LogFile cannot
            // be created leaves the lists and labels as they were.
            string ymStr = monthComboBox.SelectedItem as string;
            LogFile logFile = LogFile.CreateFromYMStr(ymStr);
            if (null != logFile)
            {
                SetListItems(logListView, logFile.GetLogList());
                string sumStr;
                SetListItems(sumListView, logFile.GetSumMonthList(out sumStr));
                monthSumLabel.Text = sumStr;
                // The first four characters are the year, and every month file of that year is
                // opened and summed again on each selection.
                yearSumLabel.Text = LogFile.GetTimeSpanStr(GetSumYear(myYMList, ymStr.Substring(0, 4)));
            }
        }

        /// <summary>
        /// 一覧を行のリストで置き換える
        /// </summary>
        /// <param name="inListView">一覧</param>
        /// <param name="inListList">行のリスト（nullなら空にする）</param>
        static void SetListItems(ListView inListView, List<List<string>> inListList)
        {
            // The view is cleared first, so a null list leaves it empty. In each row the first
            // string becomes the item text and the rest fill the later columns in order.
            inListView.Items.Clear();
            if (null != inListList)
            {
                foreach (List<string> itemList in inListList)
                {
                    inListView.Items.Add(new ListViewItem(itemList.ToArray()));
                }
            }
        }

        /// <summary>
        /// ログファイル名から、ログのある年月(yyyyMM)を古い順に得る
        /// </summary>
        /// <returns>年月文字列のリスト（ログファイルが無ければ空）</returns>
        internal static List<string> GetYMList()
        {
            List<string> ret = new List<string>();
            List<string> fileList = LogFile.GetLogFileList();
            if (null != fileList)
            {
                Regex fileRegx = new Regex(LogFile.kLogFileRegx);
                foreach (string fileName in fileList)
                {
                    Match match = fileRegx.Match(fileName);
                    if (match.Success)
                    {
                        // Groups 1 and 2 of the file name pattern are joined into the yyyyMM key,
                        // and names that do not match are skipped.
                        ret.Add(match.Groups[1].Value + match.Groups[2].Value);
                    }
                }
                // Fixed-width digit strings sort chronologically, so the oldest month comes first.
                ret.Sort();
            }
            return ret;
        }

        /// <summary>
        /// 年の合計：その年の各月の合計を足す
        /// </summary>
        /// <param name="inYMList">年月文字列のリスト</param>
        /// <param name="inYearStr">年(yyyy)</param>
        /// <returns>年の合計時間</returns>
        internal static TimeSpan GetSumYear(List<string> inYMList, string inYearStr)
        {
            TimeSpan ret = new TimeSpan();
            foreach (string ymStr in inYMList)
            {
                LogFile logFile = null;
                // This is an ordinal prefix match on yyyy, so months of other years are skipped. A
                // month whose file cannot be opened adds nothing, and no match gives a zero
                // TimeSpan.
                if (ymStr.StartsWith(inYearStr, StringComparison.Ordinal))
                {
                    logFile = LogFile.CreateFromYMStr(ymStr);
                }
                if (null != logFile)
                {
                    TimeSpan monthSpan;
                    logFile.GetSumMonthList(out monthSpan);
                    ret = ret.Add(monthSpan);
                }
            }
            return ret;
        }
    }
}
