/*
 * Drives the punch path without the window and checks that the registry and the month log agree.
 * It also checks that locked log files are reported by message boxes and that date strings
 * round-trip under another culture. Parallel runs are turned off for the assembly because the
 * tests share stored state, the data folder and the thread culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tokiroku
{
    public class PunchTests
    {
        /// <summary>
        /// メイン画面のボタンと同じ手順で打刻する
        /// </summary>
        static EnvClass.RegData Punch()
        {
            // This follows the same order as MainForm.checkButton_Click: toggle, stamp, store,
            // then log.
            EnvClass.RegData regData = EnvClass.GetMyRegKeyValues();
            regData.isChecked = !regData.isChecked;
            regData.prevTime = MyDatePkg.CreateFromNow().GetInnerString();
            EnvClass.SetMyRegKeyValues(regData);
            LogFile.CheckLog(regData);
            return regData;
        }

        [Fact]
        public void PunchStoresStateAndAppendsLogLine()
        {
            // The test stops early unless HOME is the folder this suite expects.
            Assert.Equal("/tmp/tokiroku-tests-home", System.Environment.GetEnvironmentVariable("HOME"));
            // 出勤、退勤の順に二度打刻する
            for (int i = 0; i < 2; i++)
            {
                EnvClass.RegData punched = Punch();
                EnvClass.RegData stored = EnvClass.GetMyRegKeyValues();
                Assert.Equal(punched.prevTime, stored.prevTime);
                Assert.Equal(punched.isChecked, stored.isChecked);

                // The first six characters of the stamp pick the month file, and the newest row
                // must show that time and the new state.
                List<List<string>> logList = LogFile.CreateFromYMStr(punched.prevTime.Substring(0, 6)).GetLogList();
                List<string> lastRow = logList[logList.Count - 1];
                Assert.Equal(MyDatePkg.CreateFromInnerString(punched.prevTime).GetDisplayString(), lastRow[0]);
                Assert.Equal(punched.isChecked ? "出勤" : "退勤", lastRow[1]);
            }
        }

        [Fact]
        public void LogFileHeldByAnotherProgramIsReported()
        {
            EnvClass.RegData regData = new EnvClass.RegData();
            regData.isChecked = true;
            regData.prevTime = "20230501090000";
            string path = Path.Combine(EnvClass.GetMyDataDir(), "TLOG202305.txt");
            // Deleting the file first leaves it with exactly one line for the checks below.
            File.Delete(path);
            LogFile.CheckLog(regData);
            LogFile logFile = LogFile.CreateFromYMStr("202305");

            // 出たメッセージボックスを数えて閉じる（画面が要る：xvfb-run の下で走らせる）
            int boxCount = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            // MessageBox.Show blocks in its own message loop, and this timer still ticks during
            // it. Each tick closes the first open form and counts it.
            timer.Tick += delegate
            {
                if (Application.OpenForms.Count > 0)
                {
                    boxCount++;
                    Application.OpenForms[0].Close();
                }
            };
            timer.Start();
            try
            {
                // 読むだけで開いているプログラムがあっても、ログは読める。打刻は書けないと知らせる
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Exactly one box is expected, from the failed write and none from the read.
                    Assert.Single(logFile.GetLogList());
                    LogFile.CheckLog(regData);
                    Assert.Equal(1, boxCount);
                }
                // 誰にも開かせないプログラムがあれば、読めないと知らせてファイルが無い時と同じにする
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    Assert.Null(logFile.GetLogList());
                    string sumStr;
                    Assert.Null(logFile.GetSumMonthList(out sumStr));
                    // Both reads return null and raise one box each, which takes the count from 1
                    // to 3.
                    Assert.Equal(3, boxCount);
                }
            }
            finally
            {
                timer.Stop();
            }
            // Once the handle is closed, the same LogFile object reads the single line again.
            Assert.Single(logFile.GetLogList());
        }

        [Fact]
        public void DateStringsParseBackInAnyCulture()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ar-SA");
                MyDatePkg date = MyDatePkg.CreateFromInnerString("20261231235958");
                Assert.Equal("2026/12/31 23:59:58", date.GetDisplayString());
                Assert.Equal("20261231235958", MyDatePkg.CreateFromDisplayString(date.GetDisplayString()).GetInnerString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
            // A string too short for the 14-digit format, a tab instead of a space, and null all
            // give null.
            Assert.Null(MyDatePkg.CreateFromInnerString("202612"));
            Assert.Null(MyDatePkg.CreateFromDisplayString("2026/12/31\t23:59:58"));
            Assert.Null(MyDatePkg.CreateFromInnerString(null));
        }
    }
}
