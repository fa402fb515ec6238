/*
 * Records check-in and check-out events in one text log per month, and turns a month's log back
 * into lists and per-day worked-time totals. Each line holds a display time, a LogIn:/LogOut:
 * label and an inner time, separated by tabs. CheckLog picks the month file from the first six
 * characters of the inner time and appends one line built by CreateLogLine. The readers parse
 * lines with ParseLogLineStr: GetLogList lists the entries, and GetTimeSpanList walks them as an
 * in/out state machine, cutting each worked stretch at midnight. GetSumMonthList then merges
 * adjacent pieces of one day into totals formatted by GetTimeSpanStr, and the path and month start
 * these rely on are set only in CreateFromYMStr.
 */
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using System.Security;
using System.Windows.Forms;

using Tokiroku.Properties;

namespace Tokiroku
{
    internal class LogFile
    {
        /// <summary>
        /// Length of the year-month part: four year digits then two month digits, used after the
        /// TLOG head in file names and read from the start of an inner time string.
        /// </summary>
        public  const int kFileNameHeadLen = 6;
        // 拡張子なし
        private const string kLogFileExt = "txt";
        private const string kLogFileHead = "TLOG";
        /// <summary>
        /// The six single-character wildcards match the year-month part; GetLogFileList narrows the
        /// matches further by extension.
        /// </summary>
        private const string kLogFilePattern = "TLOG??????.txt";

        /// <summary>
        /// Captures the four year digits and the two month digits of a log file name as groups 1
        /// and 2.
        /// </summary>
        internal const string kLogFileRegx = @"TLOG(\d{4})(\d{2})\.txt";

        /// <summary>
        /// Second-field labels; ParseLogLineStr reads a line as a check-in only when that field
        /// equals kLogInStr exactly, so any other text reads as a check-out.
        /// </summary>
        public const string kLogInStr = "LogIn:";
        public const string kLogOutStr = "LogOut:";
        /// <summary>
        /// The tab splits each line into exactly the three fields written by CreateLogLine;
        /// ParseLogLineStr ignores any fields beyond the third.
        /// </summary>
        private const string kFieldSeparator = "\t";
        /// <summary>
        /// kZeroSumYearStr has the same shape GetTimeSpanStr gives a zero span, with four hour
        /// digits.
        /// </summary>
        internal const string kZeroSumYearStr = "0000:00:00";
        internal const string kZeroSumMonthStr = "000:00:00";



        /// <summary>
        /// Full path of the month's file; the write and read methods check it before touching the
        /// disk.
        /// </summary>
        private string myLogFilePath;
        /// <summary>
        /// Midnight of the first day of the month, which GetTimeSpanList counts from; it keeps its
        /// default value when the year or month text does not parse.
        /// </summary>
        private DateTime myCurDate;

        /// <summary>
        /// Accepts only a six-character year-month string and returns null otherwise, or when the
        /// data directory cannot be made ready. For "yyyyMM" the path becomes the data directory
        /// joined with "TLOG" + "yyyyMM" + ".txt".
        /// </summary>
        public static LogFile CreateFromYMStr(string inYMStr)
        {
            LogFile obj = null;
            if (!string.IsNullOrEmpty(inYMStr) && kFileNameHeadLen == inYMStr.Length)
            {
                string logFileDirStr = GetLogFileDirStr();
                if (null != logFileDirStr)
                {
                    string filePath = Path.Combine(logFileDirStr, kLogFileHead + inYMStr);
                    // Path.ChangeExtension supplies the dot, which is why kLogFileExt is kept
                    // without one.
                    filePath = Path.ChangeExtension(filePath, kLogFileExt);
                    obj = new LogFile();
                    obj.myLogFilePath = filePath;
                    int curYear, curMonth;
                    // Characters 0-3 are the year and 4-5 the month; the month start is set only
                    // when both parse.
                    if (int.TryParse(inYMStr.Substring(0, 4), out curYear) && int.TryParse(inYMStr.Substring(4), out curMonth))
                    {
                        obj.myCurDate = new DateTime(curYear, curMonth, 1);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Returns the data directory reported by EnvClass, creating it when missing. Any exception
        /// while checking or creating it is shown in a message box and turns the result into null,
        /// which callers treat as having no log location.
        /// </summary>
        private static string GetLogFileDirStr()
        {
            string saveDir = EnvClass.GetMyDataDir();
            if (null != saveDir)
            {
                try
                {
                    // ディレクトリの有無の判定
                    if (!Directory.Exists(saveDir))
                    {
                        // ディレクトリを生成します
                        Directory.CreateDirectory(saveDir);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                    saveDir = null;
                }
            }
            return saveDir;
        }

        /// <summary>
        /// Returns bare file names, not full paths. The result is null when there is no directory
        /// or no match, and an empty list when every match is filtered out.
        /// </summary>
        public static List<string> GetLogFileList()
        {
            List<string> fileList = null;
            string saveDir = GetLogFileDirStr();
            if (!string.IsNullOrEmpty(saveDir))
            {
                string[] fullPathList = Directory.GetFiles(saveDir, kLogFilePattern);
                if (null != fullPathList && fullPathList.Length > 0)
                {
                    fileList = new List<string>(fullPathList.Length);
                    string fname;
                    foreach(string fullPath in fullPathList)
                    {
                        // The EndsWith test drops names whose extension only begins with "txt",
                        // which a three-letter extension pattern in Directory.GetFiles also
                        // matches on Windows.
                        if(!string.IsNullOrEmpty(fullPath) && fullPath.EndsWith(kLogFileExt, StringComparison.OrdinalIgnoreCase))
                        {
                            fname = Path.GetFileName(fullPath);
                            fileList.Add(fname);
                        }
                    }
                }
            }
            return fileList;
        }

        /// <summary>
        /// prevTime must be longer than six characters; its first six pick the month file, so an
        /// entry goes to the file of the month its inner time starts with. The count returned comes
        /// from DoCheckLog, which leaves it at 0.
        /// </summary>
        public static int CheckLog(EnvClass.RegData inRegData)
        {
            int num = 0;
            // ログファイルの年月を調べて、個々の書き込みベースクラスを生成する
            if (null != inRegData && !string.IsNullOrEmpty(inRegData.prevTime) && inRegData.prevTime.Length > kFileNameHeadLen)
            {
                string ym = inRegData.prevTime.Substring(0, kFileNameHeadLen);
                LogFile file = CreateFromYMStr(ym);
                if (null != file)
                {
                    num = file.DoCheckLog(inRegData);
                }
            }
            return num;
        }

        /// <summary>
        /// Opens the file for appending, or creates it, writes one line and closes it. Open
        /// failures of the security, IO and access kinds are shown and skip the write; other
        /// exceptions reach the caller.
        /// </summary>
        private int DoCheckLog(EnvClass.RegData inRegData)
        {
            int operationStatus = 0;
            if (inRegData != null && null != myLogFilePath)
            {
                FileStream fs = null;
                try
                {
                    // ファイルの有無の判定
                    if (File.Exists(myLogFilePath))
                    {
                        // 存在する場合ファイルを開く
                        fs = new FileStream(myLogFilePath, FileMode.Append);
                    }
                    else
                    {
                        // 存在しない場合、ファイルを生成して開く
                        fs = new FileStream(myLogFilePath, FileMode.Create);
                    }
                }

                catch (Exception ex) when (ex is SecurityException || ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(ex.Message);
                    fs = null;
                }

                if (null != fs)
                {
                    // CreateLogLine returns an empty string, not null, when prevTime does not
                    // parse, so a blank line is appended in that case; ParseLogLineStr skips blank
                    // lines when reading.
                    string lineStr = CreateLogLine(inRegData);
                    if (null != lineStr)
                    {
                        StreamWriter sw = new StreamWriter(fs);
                        if (null != sw)
                        {
                            try
                            {
                                sw.WriteLine(lineStr);
                            }
                            catch (IOException)
                            {
                                MessageBox.Show(Resources.IoErrString);
                            }
                            finally
                            {
                                // Closing the writer flushes the line into the stream, and the
                                // finally block makes this happen even after a failed write.
                                sw.Close();
                            }
                        }
                    }             

                    fs.Close();//成否に係らず。実行
                }//if(null != fs)
            }

            return operationStatus;
            }


        /// <summary>
        /// Builds "display&lt;TAB&gt;LogIn: or LogOut:&lt;TAB&gt;inner". The display column comes
        /// from realTime when it parses, otherwise from prevTime; the third column is always
        /// prevTime in inner form, so the readers recover the time used for totals.
        /// </summary>
        private static string CreateLogLine(EnvClass.RegData inRegData)
        {
            // 書き込む行を作成する
            var line = string.Empty;
            if (null != inRegData && null != inRegData.prevTime)
            {
                StringBuilder builder = new StringBuilder();
                MyDatePkg dateObj = MyDatePkg.CreateFromInnerString(inRegData.prevTime);
                MyDatePkg validDateObj = dateObj;
                // realTime only changes the first column; an empty or unparsable realTime leaves
                // prevTime's display text in place.
                if (!string.IsNullOrEmpty(inRegData.realTime))
                {
                    MyDatePkg tempObj = MyDatePkg.CreateFromInnerString(inRegData.realTime);
                    if (null != tempObj)
                    {
                        validDateObj = tempObj;
                    }
                }
                // When prevTime does not parse, the builder stays empty and the method returns an
                // empty line.
                if (null != dateObj)
                {
                    string displayStr = (null != validDateObj)? validDateObj.GetDisplayString() : dateObj.GetDisplayString();
                    string innerDayStr = dateObj.GetInnerString();
                    string result = inRegData.isChecked ? kLogInStr : kLogOutStr;

                    builder.Append(displayStr);
                    builder.Append(kFieldSeparator);
                    builder.Append(result);
                    builder.Append(kFieldSeparator);
                    builder.Append(innerDayStr);
                }
                line = builder.ToString();
            }
            return line;
        }

        /// <summary>
        /// Returns display time and check-in/out label pairs in file order, or null when the file
        /// does not exist or cannot be opened.
        /// </summary>
        internal List<List<string>> GetLogList()
        {
            // The time column is built from the third field (prevTime), not the first. Lines with
            // fewer than three fields are skipped, and a line whose third field does not parse
            // still appears, with an empty time.
            List<List<string>> inListList = null;
            if (!string.IsNullOrEmpty(myLogFilePath))
            {
                if (File.Exists(myLogFilePath))
                {
                    // 存在する場合ファイルを開く
                    using (FileStream fs = OpenLogFileToRead())
                    if (null != fs)
                    {
                        // StreamReaderで1行ずつ読み込む
                        StreamReader sr = new StreamReader(fs);
                        if (null != sr)
                        {
                            inListList = new List<List<string>>();
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                EnvClass.RegData hitData = ParseLogLineStr(line);
                                if (hitData != null)
                                {
                                    List<string> itemList = new List<string>();
                                    MyDatePkg inDay = MyDatePkg.CreateFromInnerString(hitData.prevTime);
                                    string displayStr = inDay != null ? inDay.GetDisplayString() : string.Empty;
                                    string displayIn = hitData.isChecked ? Resources.CheckInString : Resources.CheckOutString;
                                    itemList.Add(displayStr);
                                    itemList.Add(displayIn);
                                    inListList.Add(itemList);
                                }
                            }
                            sr.Close();
                        }
                        fs.Close();
                    }
                }
            }
            return inListList;
        }

        /// <summary>
        /// Opens the log file for reading only. When it cannot be opened, the message is shown and
        /// null is returned, which the readers treat like a missing file.
        /// </summary>
        private FileStream OpenLogFileToRead()
        {
            FileStream fs = null;
            try
            {
                // If the file disappears after the File.Exists check, FileMode.Open throws
                // FileNotFoundException, an IOException, which the catch below turns into a
                // message and a null return.
                fs = new FileStream(myLogFilePath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex) when (ex is SecurityException || ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBox.Show(ex.Message);
            }
            return fs;
        }

        /// <summary>
        /// Reverses CreateLogLine: the first field becomes realTime and the third becomes prevTime,
        /// each normalised to inner form when it parses and kept as raw text otherwise. Returns
        /// null for empty lines or lines with fewer than three tab-separated fields.
        /// </summary>
        private static EnvClass.RegData ParseLogLineStr(string inLine)
        {
            EnvClass.RegData hitData = null;
            if (!string.IsNullOrEmpty(inLine))
            {
                string[] lineItems = inLine.Split(new string[] { kFieldSeparator }, StringSplitOptions.None);
                if (lineItems != null && lineItems.Length >= 3)
                {
                    MyDatePkg realDay = MyDatePkg.CreateFromDisplayString(lineItems[0]);//イレギュラー日
                    MyDatePkg normalDay = MyDatePkg.CreateFromInnerString(lineItems[2]);//本日
                    // string.Equals compares ordinally and case-sensitively, so "login:" counts as
                    // a check-out.
                    bool isChecked = string.Equals(lineItems[1], kLogInStr);
                    hitData = new EnvClass.RegData();
                    hitData.isChecked = isChecked;
                    hitData.prevTime = (null != normalDay) ? normalDay.GetInnerString() : lineItems[2];
                    hitData.realTime = (null != realDay) ? realDay.GetInnerString() : lineItems[0];
                }
            }
            return hitData;
        }


        /// <summary>
        /// Turns the month's log into per-day worked spans, splitting shifts at midnight. Returns
        /// null when the file is missing or cannot be opened.
        /// </summary>
        internal List<DayTimeSpan> GetTimeSpanList()
        {
            List<DayTimeSpan> logItems = null;
            if (!string.IsNullOrEmpty(myLogFilePath))
            {
                if (File.Exists(myLogFilePath))
                {
                    // 存在する場合ファイルを開く
                    using (FileStream fs = OpenLogFileToRead())
                    if (null != fs)
                    {
                        // StreamReaderで1行ずつ読み込む
                        StreamReader sr = new StreamReader(fs);
                        if (null != sr)
                        {
                            logItems = new List<DayTimeSpan>();
                            // The period ends at the first midnight of the next month, or at the
                            // present moment if that comes sooner; it matters only when the log
                            // ends while still checked in.
                            DateTime startDate = this.myCurDate;
                            DateTime endDate = myCurDate.AddMonths(1);// 当月でなければ一ヶ月単位で集計する
                            DateTime nowDate = DateTime.Now;
                            if (endDate > nowDate)
                            {
                                endDate = nowDate;
                            }

                            // 月初の出勤時刻を探して保持しておく
                            DateTime startTime = startDate;
                            // True while a check-in is waiting for its check-out.
                            bool checkedStatus = false;
                            bool isFirstItem = true;
                            MyDatePkg inDate = null;
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                EnvClass.RegData hitData = ParseLogLineStr(line);
                                // Totals use the third field's inner time; the first field, which
                                // may hold a different realTime, plays no part here.
                                inDate = (null != hitData) ? MyDatePkg.CreateFromInnerString(hitData.prevTime) : null;
                                // A line whose third field is not an inner time is skipped.
                                if (null != inDate)
                                {
                                    if (isFirstItem)
                                    {
                                        // 最初のログ行が退勤なら、出勤状態から始める
                                        if (!hitData.isChecked)
                                        {
                                            checkedStatus = true;
                                        }
                                        isFirstItem = false;
                                    }

                                    // A check-in seen while already checked in is ignored, keeping
                                    // the earlier start; a check-out seen while checked out is
                                    // ignored in the else branch.
                                    if (checkedStatus)
                                    {
                                        // 出勤中のログを探す
                                        if (!hitData.isChecked)
                                        {
                                            // 出勤～退勤ログが割り当てる
                                            // 途中の日付をとばしたらつなげて登録しないとだめ
                                            DateTime startDay;
                                            DateTime endDay;
                                            // Splits the stretch at each midnight. For in at 22:00
                                            // on day D and out at 02:00 on D+1, the first pass
                                            // adds 2h for D and moves startTime to D+1 00:00; the
                                            // second pass finds the same date and breaks, and the
                                            // block below adds 2h for D+1.
                                            while (true) 
                                            {
                                                startDay = startTime.Date;
                                                endDay = inDate.DateTime.Date;
                                                if (startDay < endDay)
                                                {
                                                    endDay = startDay.AddDays(1);

                                                    TimeSpan span0 = endDay - startTime;
                                                    string dayStr0 = startDay.ToShortDateString();
                                                    DayTimeSpan newItem0 = new DayTimeSpan();
                                                    newItem0.myDateStr = dayStr0;
                                                    newItem0.myTimeSpan = span0;
                                                    logItems.Add(newItem0);

                                                    startTime = endDay;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            // When the check-out's date is earlier than
                                            // startTime's date, nothing is added, but the state
                                            // still returns to checked out.
                                            if (startDay == endDay)
                                            {
                                                //同じ日だったら
                                                TimeSpan span1 = inDate.DateTime - startTime;
                                                string dayStr1 = startDay.ToShortDateString();
                                                DayTimeSpan newItem1 = new DayTimeSpan();
                                                newItem1.myDateStr = dayStr1;
                                                newItem1.myTimeSpan = span1;
                                                logItems.Add(newItem1);

                                                startTime = inDate.DateTime;
                                            }

                                            checkedStatus = false;
                                        }
                                    }
                                    else
                                    {
                                        // 退勤中なら探して出勤時刻として登録する
                                        if (hitData.isChecked)
                                        {
                                            // Only the inner time of the check-in is kept; the
                                            // pieces are built when its check-out arrives.
                                            startTime = inDate.DateTime;
                                            checkedStatus = true;
                                        }
                                    }
                                }
                            }

                            // A check-in with no later check-out is counted up to endDate.
                            if (checkedStatus)
                            {
                                // 出勤中だがログ行が無くなったら登録する
                                DateTime startDay = startTime.Date;
                                // Walks each calendar day from the check-in's date through
                                // endDate's date.
                                for (DateTime wantDay = startDay; wantDay <= endDate.Date; wantDay = wantDay.AddDays(1))
                                {
                                    // On the first day the span runs to the next midnight, or to
                                    // endDate when endDate falls on that day. A span that is not
                                    // positive, such as a check-in later than now, is dropped.
                                    if (startDay == wantDay)
                                    {
                                        DateTime endDay = startDay.AddDays(1);
                                        if (wantDay == endDate.Date)
                                        {
                                            endDay = endDate;
                                        }
                                        TimeSpan span0 = endDay - startTime;
                                        if (span0.Ticks > 0)
                                        {
                                            string dayStr0 = wantDay.ToShortDateString();
                                            DayTimeSpan newItem0 = new DayTimeSpan();
                                            newItem0.myDateStr = dayStr0;
                                            newItem0.myTimeSpan = span0;
                                            logItems.Add(newItem0);
                                        }
                                    }
                                    else
                                    {
                                        // Each day strictly between the first day and endDate's
                                        // day counts as a full 24 hours.
                                        if (wantDay < endDate.Date)
                                        {
                                            // 出勤日数を登録する
                                            TimeSpan span = new TimeSpan(1, 0, 0, 0);// 一日を仮定して見かけ上つじつまを合わせる
                                            string dayStr = wantDay.ToShortDateString();
                                            DayTimeSpan newItem = new DayTimeSpan();
                                            newItem.myDateStr = dayStr;
                                            newItem.myTimeSpan = span;
                                            logItems.Add(newItem);
                                        }
                                        else if (wantDay == endDate.Date)
                                        {
                                            // 出勤日数を登録する
                                            TimeSpan span = endDate - wantDay;
                                            if (span.Ticks > 0)
                                            {
                                                string dayStr = wantDay.ToShortDateString();
                                                DayTimeSpan newItem = new DayTimeSpan();
                                                newItem.myDateStr = dayStr;
                                                newItem.myTimeSpan = span;
                                                logItems.Add(newItem);
                                            }
                                            break;
                                        }
                                    }

                                }

                            }

                            sr.Close();
                        }
                        fs.Close();
                    }
                }
            }
            return logItems;
        }

        /// <summary>
        /// Same rows as the TimeSpan overload, with the total formatted by GetTimeSpanStr;
        /// outSumStr stays empty when the list is null.
        /// </summary>
        internal List<List<string>> GetSumMonthList(out string outSumStr)
        {
            List<List<string>> inListList = null;
            outSumStr = string.Empty;
            TimeSpan sumSpan;
            inListList = GetSumMonthList(out sumSpan);
            if (null != inListList)
            {
                outSumStr = GetTimeSpanStr(sumSpan);
            }
            return inListList;
        }



        /// <summary>
        /// Produces one [date text, hhhh:mm:ss] row per run of adjacent pieces with equal date
        /// text, and sumSpan totals them all. Returns null when GetTimeSpanList does, and an empty
        /// list when there are no pieces.
        /// </summary>
        internal List<List<string>> GetSumMonthList(out TimeSpan sumSpan)
        {
            List<List<string>> inListList = null;
            sumSpan = new TimeSpan();
            List<DayTimeSpan> logItems = GetTimeSpanList();
            if (null != logItems)
            {
                inListList = new List<List<string>>();
                string dateStr = null;
                TimeSpan logTimespan = new TimeSpan();
                foreach (DayTimeSpan item in logItems)
                {
                    if (null != item)
                    {
                        // Only adjacent pieces merge, so a date that reappears after a different
                        // date produces a second row.
                        if (string.Equals(dateStr, item.myDateStr))
                        {
                            logTimespan = logTimespan.Add(item.myTimeSpan);
                        }
                        else
                        {
                            // dateStr is null for the first piece, so nothing is flushed before
                            // the first run starts.
                            if (!string.IsNullOrEmpty(dateStr))
                            {
                                List<string> itemList = new List<string>();
                                sumSpan = sumSpan.Add(logTimespan);
                                string displaySpan = GetTimeSpanStr(logTimespan);

                                itemList.Add(dateStr);
                                itemList.Add(displaySpan);
                                inListList.Add(itemList);
                            }
                            //初期化
                            logTimespan = item.myTimeSpan;
                            dateStr = item.myDateStr;
                        }
                    }
                }
                {// ここで最終行を登録する
                    // Flushes the last run, which no later date change would otherwise emit.
                    if (!string.IsNullOrEmpty(dateStr))
                    {
                        List<string> itemList = new List<string>();
                        sumSpan = sumSpan.Add(logTimespan);
                        string displaySpan = GetTimeSpanStr(logTimespan);

                        itemList.Add(dateStr);
                        itemList.Add(displaySpan);
                        inListList.Add(itemList);
                    }
                }

            }
            return inListList;
        }


        /// <summary>
        /// Hours do not wrap at a day: Days*24+Hours, zero-padded to at least four digits. For 1
        /// day 2 h 5 min 9 s this gives "0026:05:09". Totals above 9999 hours get more digits, and
        /// fractions of a second are dropped.
        /// </summary>
        internal static string GetTimeSpanStr(TimeSpan sumSpan)
        {
            StringBuilder builder = new StringBuilder();

            int totalHour = sumSpan.Days * 24 + sumSpan.Hours;
            builder.Append(totalHour.ToString("0000"));
            builder.Append(":");
            builder.Append(sumSpan.Minutes.ToString("00"));
            builder.Append(":");
            builder.Append(sumSpan.Seconds.ToString("00"));
            return builder.ToString();
        }

        /// <summary>
        /// One worked piece inside one calendar day. myDateStr is ToShortDateString text in the
        /// current culture and serves as the grouping key in GetSumMonthList, so one date can have
        /// several pieces.
        /// </summary>
        internal class DayTimeSpan
        {
            public string myDateStr;
            public TimeSpan myTimeSpan;
        }
    }
}
