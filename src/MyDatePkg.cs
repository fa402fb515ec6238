/*
 * Wraps one DateTime and converts it to and from two fixed text forms: a compact digits-only form
 * for the registry and log files, and a slash-and-colon form for display. Every parse and format
 * uses the invariant culture, so the text round-trips whatever the thread culture is.
 */
using System;
using System.Globalization;
namespace Tokiroku
{
    /// <summary>
    /// 日時を内部用文字列と表示用文字列の間で変換するクラス
    /// </summary>
    internal class MyDatePkg
    {
        #region Const
        /// <summary>
        /// 内部用（レジストリ・ログファイル）の日時書式。先頭6文字が月ファイルの年月(yyyyMM)になる
        /// </summary>
        const string kInnerFormat = "yyyyMMddHHmmss";
        /// <summary>
        /// 表示用の日時書式（ログの区切り文字のタブを含まない）
        /// </summary>
        const string kDisplayFormat = "yyyy/MM/dd HH:mm:ss";
        #endregion

        #region Properties
        /// <summary>
        /// 保持している日時
        /// </summary>
        internal DateTime DateTime { get; private set; }
        #endregion

        #region Method
        /// <summary>
        /// 現在の日時から作る
        /// </summary>
        /// <returns>現在の日時を持つオブジェクト</returns>
        internal static MyDatePkg CreateFromNow()
        {
            MyDatePkg ret = new MyDatePkg();
            // This is local time, as the punch clock shows it.
            ret.DateTime = DateTime.Now;
            return ret;
        }
        /// <summary>
        /// 内部用文字列(yyyyMMddHHmmss)から作る
        /// </summary>
        /// <param name="inStr">内部用文字列</param>
        /// <returns>解析できない場合null</returns>
        internal static MyDatePkg CreateFromInnerString(string inStr)
        {
            return CreateFromString(inStr, kInnerFormat);
        }
        /// <summary>
        /// 表示用文字列(yyyy/MM/dd HH:mm:ss)から作る
        /// </summary>
        /// <param name="inStr">表示用文字列</param>
        /// <returns>解析できない場合null</returns>
        internal static MyDatePkg CreateFromDisplayString(string inStr)
        {
            return CreateFromString(inStr, kDisplayFormat);
        }
        /// <summary>
        /// 書式に沿って文字列を解析する（カルチャーに依らない）
        /// </summary>
        /// <param name="inStr">日時文字列</param>
        /// <param name="inFormat">書式</param>
        /// <returns>解析できない場合null</returns>
        static MyDatePkg CreateFromString(string inStr, string inFormat)
        {
            MyDatePkg ret = null;
            DateTime date;
            // The match is exact with DateTimeStyles.None, so extra characters or whitespace fail.
            // A tab-separated field or a short string like yyyyMM gives null instead of an
            // exception.
            if ((null != inStr)
                && (DateTime.TryParseExact(inStr, inFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out date)))
            {
                ret = new MyDatePkg();
                ret.DateTime = date;
            }
            return ret;
        }
        /// <summary>
        /// 内部用文字列を得る
        /// </summary>
        /// <returns>yyyyMMddHHmmss</returns>
        internal string GetInnerString()
        {
            // The result is always 14 digits, so Substring(0, 6) gives the yyyyMM month key used
            // for the file names.
            return DateTime.ToString(kInnerFormat, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// 表示用文字列を得る
        /// </summary>
        /// <returns>yyyy/MM/dd HH:mm:ss</returns>
        internal string GetDisplayString()
        {
            // With the invariant culture, the '/' and ':' in the format stay literal instead of
            // taking the current culture's separators or calendar.
            return DateTime.ToString(kDisplayFormat, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
