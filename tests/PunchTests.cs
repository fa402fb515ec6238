using System.Collections.Generic;
using System.Globalization;
using System.Threading;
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
            Assert.Equal("/tmp/tokiroku-tests-home", System.Environment.GetEnvironmentVariable("HOME"));
            // 出勤、退勤の順に二度打刻する
            for (int i = 0; i < 2; i++)
            {
                EnvClass.RegData punched = Punch();
                EnvClass.RegData stored = EnvClass.GetMyRegKeyValues();
                Assert.Equal(punched.prevTime, stored.prevTime);
                Assert.Equal(punched.isChecked, stored.isChecked);

                List<List<string>> logList = LogFile.CreateFromYMStr(punched.prevTime.Substring(0, 6)).GetLogList();
                List<string> lastRow = logList[logList.Count - 1];
                Assert.Equal(MyDatePkg.CreateFromInnerString(punched.prevTime).GetDisplayString(), lastRow[0]);
                Assert.Equal(punched.isChecked ? "出勤" : "退勤", lastRow[1]);
            }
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
            Assert.Null(MyDatePkg.CreateFromInnerString("202612"));
            Assert.Null(MyDatePkg.CreateFromDisplayString("2026/12/31\t23:59:58"));
            Assert.Null(MyDatePkg.CreateFromInnerString(null));
        }
    }
}
