/*
 * Builds fixture logs through LogFile.CheckLog, then checks the month list, the punch rows and the
 * hour sums derived from them. xUnit builds a new instance for each test, so the constructor
 * deletes and rewrites the three month files every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tokiroku
{
    public class LogTests
    {
        /// <summary>
        /// 2025年3月（日をまたぐ勤務）と4月（退勤で始まる月）、別の年の2024年12月のログを書く
        /// </summary>
        public LogTests()
        {
            foreach (string ymStr in new[] { "202412", "202503", "202504" })
            {
                File.Delete(Path.Combine(EnvClass.GetMyDataDir(), "TLOG" + ymStr + ".txt"));
            }
            WriteLog(true, "20241201090000");
            WriteLog(false, "20241201100000");
            // The shift from 22:00 to 02:00 crosses midnight and is split as 2 hours on each day.
            WriteLog(true, "20250301220000");
            WriteLog(false, "20250302020000");
            // This month opens with a check-out at 06:00, which counts as 6 hours from midnight.
            WriteLog(false, "20250401060000");
            // 手で直した、三つ目の欄が時刻として読めない行は集計から外れる
            File.AppendAllText(Path.Combine(EnvClass.GetMyDataDir(), "TLOG202504.txt"), "2025/04/01 12:00:00\tLogIn:\t2025/04/01 12:00:00\n");
            // The shift from 09:00 to 17:30 adds 8:30, so the month totals 14:30.
            WriteLog(true, "20250402090000");
            WriteLog(false, "20250402173000");
        }

        static void WriteLog(bool inIsChecked, string inPrevTime)
        {
            EnvClass.RegData regData = new EnvClass.RegData();
            regData.isChecked = inIsChecked;
            regData.prevTime = inPrevTime;
            LogFile.CheckLog(regData);
        }

        static List<string> Row(params string[] inItems)
        {
            return new List<string>(inItems);
        }

        [Fact]
        public void MonthLogListsMonthsAndTheirPunches()
        {
            List<string> ymList = LogForm.GetYMList();
            // The two months must sit next to each other, oldest first, though other month files
            // in the folder may lie around them.
            Assert.True(ymList.IndexOf("202503") + 1 == ymList.IndexOf("202504"));

            List<List<string>> logList = LogFile.CreateFromYMStr("202503").GetLogList();
            Assert.Equal(new[] { Row("2025/03/01 22:00:00", "出勤"), Row("2025/03/02 02:00:00", "退勤") }, logList);
            // A month with no file returns null rather than an empty list.
            Assert.Null(LogFile.CreateFromYMStr("209901").GetLogList());
        }

        [Fact]
        public void HoursPerDayMonthTotalAndYearTotal()
        {
            string sumStr;
            List<List<string>> sumList = LogFile.CreateFromYMStr("202503").GetSumMonthList(out sumStr);
            Assert.Equal(new[] {
                Row(new DateTime(2025, 3, 1).ToShortDateString(), "0002:00:00"),
                Row(new DateTime(2025, 3, 2).ToShortDateString(), "0002:00:00") }, sumList);
            Assert.Equal("0004:00:00", sumStr);

            // 退勤で始まる月は月初の0時から数える
            sumList = LogFile.CreateFromYMStr("202504").GetSumMonthList(out sumStr);
            Assert.Equal(new[] {
                Row(new DateTime(2025, 4, 1).ToShortDateString(), "0006:00:00"),
                Row(new DateTime(2025, 4, 2).ToShortDateString(), "0008:30:00") }, sumList);
            Assert.Equal("0014:30:00", sumStr);

            // This is 4:00 plus 14:30, and the 1-hour shift from the year before is left out.
            Assert.Equal("0018:30:00", LogFile.GetTimeSpanStr(LogForm.GetSumYear(LogForm.GetYMList(), "2025")));
        }
    }
}
