/*
 * Keeps per-user state for the application in the current user's registry and checks a serial
 * number by comparing its SHA-256 hex digest with a stored digest. All registry access goes under
 * HKCU\Software, then the vendor key, then the product name. The serial number sits directly under
 * the product key and is shared by every user name. Each user name gets its own subkey holding
 * PrevTime and IsChecked. The user name comes from a "-u" command-line option, but only when the
 * serial check passed first. So GetMyRegKeyValues must run before anything else calls GetMyName,
 * because the first name resolved is cached for the life of the process.
 */
using System;
using Microsoft.Win32;
using System.Security.Cryptography;
namespace Tokiroku
{
    class EnvClass
    {
        #region Const & Static Values
        // レジストリキー（開始点）
        const string kSoftwareKeyName = @"Software";
        // カンパニー名
        const string kVenderName = @"jp.co.dalnevex";
        /// <summary>
        /// デフォルトのユーザー名（引数でユーザー名を指定しない時に使う）
        /// </summary>
        internal const string kDefaultUserName = "DefaultUser";
        /// <summary>
        /// 以前アクセスした日時を保存するためのキーの名前文字列
        /// </summary>
        const string kPrevTimeKey = "PrevTime";
        /// <summary>
        /// 出勤中かを保存するためのキーの名前文字列
        /// </summary>
        const string kIsCheckedKey = "IsChecked";
        /// <summary>
        /// シリアル番号を保存するためのキーの名前文字列
        /// </summary>
        const string kSerialNumberKey = "SerNum";
        // checked文字列
        const string kCheckedStr = "YES";
        // not checked文字列
        const string kNotCheckedStr = "NO";
        /// <summary>
        /// 正規のシリアル番号のハッシュ文字列
        /// </summary>
        const string sCorrectHashStr = "93e15db4feecc1320f181859ccaedb748a4ce572caba2890f41a23e8fd4e17e9";

        /// <summary>
        /// シリアル番号が登録済のものか
        /// </summary>
        static bool sIsSerOk = false;

        #endregion

        #region Class
        /// <summary>
        /// レジストリに出し入れするデータクラス
        /// </summary>
        internal class RegData
        {
            /// <summary>
            /// 保存されている以前に記録した日時
            /// </summary>
            public string prevTime = null;
            /// <summary>
            /// 出勤中か
            /// </summary>
            public bool isChecked = false;
            /// <summary>
            /// 保存されているシリアル番号
            /// </summary>
            public string serialNumber = null;
            /// <summary>
            /// 現在の日時
            /// </summary>
            public string realTime = null;
            /// <summary>
            /// 引数無しコンストラクト
            /// </summary>
            public RegData()
            {
            }
            /// <summary>
            /// コピーコンストラクト
            /// </summary>
            /// <param name="inData"></param>
            public RegData(RegData inData)
            {
                // A null source leaves every field at its default: null strings and isChecked
                // false.
                if (null != inData)
                {
                    prevTime = inData.prevTime;
                    isChecked = inData.isChecked;
                    serialNumber = inData.serialNumber;
                    realTime = inData.realTime;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// ユーザー名用プロパティ
        /// </summary>
        static string sMyName = null;
        #endregion

        #region Method
        /// <summary>
        /// 自分のアプリのユーザー名を得る（キー名に使う）
        /// </summary>
        /// <returns>アプリのユーザー名</returns>
        internal static string GetMyName()
        {
            // The default name is used when no "-u" option was given, or when the serial check has
            // not passed at the time of the first call.
            string ret = kDefaultUserName;
            // Resolution happens only once, and later calls return the cached value. If this first
            // call comes before GetMyRegKeyValues has set sIsSerOk, the name stays "DefaultUser"
            // for the rest of the run even if a valid serial is stored.
            if (null == sMyName)
            {
                string[] args = System.Environment.GetCommandLineArgs();
                // ParseOption returns null when there are no arguments after the program path, or
                // when no "-u" value was found.
                OptClass optcls = OptClass.ParseOption(args);
                if ((null != optcls) && (!string.IsNullOrEmpty(optcls.userName)))
                {
                    // A name given on the command line is honoured only when a valid serial was
                    // found, so every user's data shares the default subkey until then.
                    if (sIsSerOk)
                    {
                        ret = optcls.userName;
                    }
                }
                // The result is cached even when it is the default, so a later change to sIsSerOk
                // does not affect the name.
                sMyName = ret;
            }
            else
            {
                ret = sMyName;
            }
            return ret;
        }
        /// <summary>
        /// オートログイン用のデータを保存する場合に専用ディレクトリを用意する為、ファイルパスを与えて下さい。
        /// </summary>
        /// <returns>専用ディレクトリのフルパス文字列</returns>
        internal static string GetMyDataDir()
        {
            // This stays empty only when the combined path or the user name is empty. The
            // directory is not created here.
            string ret = string.Empty;          // アプリケーション専用ディレクトリパス文字列
            // アプリケーションの専用の出力ディレクトリを取得する
            string oDir = System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.ApplicationData);
            oDir = System.IO.Path.Combine(oDir, kVenderName);
            // Example result: the roaming AppData folder, then the vendor name, then the product
            // name, then a user such as "_taro". The directory separators come from Path.Combine.
            oDir = System.IO.Path.Combine(oDir, System.Windows.Forms.Application.ProductName);
            // ユーザー名を得る
            string userName = EnvClass.GetMyName();
            if ((!string.IsNullOrEmpty(oDir))
                && (!string.IsNullOrEmpty(userName)))
            {
                ret = System.IO.Path.Combine(oDir, userName);
            }
            return ret;
        }
        /// <summary>
        /// 自分のレジストック内容を読み取る
        /// </summary>
        /// <returns>取得できた場合、日時文字列が入ったクラスを返す</returns>
        internal static RegData GetMyRegKeyValues()
        {
            RegData ret = null;
            // CreateSubKey opens a key if it exists and creates it otherwise, so reading can
            // create empty keys. Each key is disposed by its using block.
            Microsoft.Win32.RegistryKey curUser = Registry.CurrentUser;
            string venderName = kVenderName;
            string applName = System.Windows.Forms.Application.ProductName;
            using (RegistryKey softKey = curUser.CreateSubKey(kSoftwareKeyName))
            {
                using (RegistryKey venderKey = softKey.CreateSubKey(venderName))
                {
                    using (RegistryKey applKey = venderKey.CreateSubKey(applName))
                    {
                        // The method returns null only when the product key could not be obtained.
                        // Otherwise it always returns an object, even if no values have been
                        // stored yet.
                        if (null != applKey)
                        {
                            // シリアルナンバーを得る
                            string serStr = applKey.GetValue(kSerialNumberKey) as string;
                            ret = new RegData();
                            // sIsSerOk is refreshed from the stored serial before GetMyName is
                            // called, so that the first name resolution can honour a "-u" option.
                            ret.serialNumber = serStr;
                            // シリアル番号が登録済のものか調べる
                            sIsSerOk = IsSerialNoOK(serStr);
                            // ユーザー名を得る
                            string subkeyName = GetMyName();
                            if (!string.IsNullOrEmpty(subkeyName))
                            {
                                // This uses the same name-derived subkey that SetMyRegKeyValues
                                // writes to, so reads and writes stay paired for one user name.
                                using (RegistryKey subKey = applKey.CreateSubKey(subkeyName))
                                {
                                    //キーの値を取得する
                                    ret.prevTime = subKey.GetValue(kPrevTimeKey) as string;
                                    // A missing value, or one that is not a string, becomes null
                                    // here and is treated as not checked.
                                    string isCheckedStr = subKey.GetValue(kIsCheckedKey) as string;
                                    // The comparison is ordinal and case-sensitive, so only the
                                    // exact "YES" gives true. Values such as "yes" or "NO" give
                                    // false.
                                    if (string.Equals(kCheckedStr, isCheckedStr))
                                    {
                                        ret.isChecked = true;
                                    }
                                    else
                                    {
                                        ret.isChecked = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 自分のレジストック内容を記録する
        /// </summary>
        /// <param name="inRegData">記録する内容が入ったクラス</param>
        /// <returns>成功した場合、0を返す</returns>
        internal static int SetMyRegKeyValues(RegData inRegData)
        {
            // ret is never changed, so the method returns 0 whenever it returns, including for
            // null input. Failures show up as exceptions instead.
            int ret = 0;
            if (null != inRegData)
            {
                Microsoft.Win32.RegistryKey curUser = Registry.CurrentUser;
                string venderName = kVenderName;
                string applName = System.Windows.Forms.Application.ProductName;
                // The key path matches GetMyRegKeyValues. realTime and serialNumber from inRegData
                // are not written here; the serial is saved only by SetMySerRegKeyValue.
                using (RegistryKey softKey = curUser.CreateSubKey(kSoftwareKeyName))
                {
                    using (RegistryKey venderKey = softKey.CreateSubKey(venderName))
                    {
                        using (RegistryKey applKey = venderKey.CreateSubKey(applName))
                        {
                            if (null != applKey)
                            {
                                // ユーザー名を得る
                                string subkeyName = GetMyName();
                                if (!string.IsNullOrEmpty(subkeyName))
                                {
                                    // SetValue with a null value throws ArgumentNullException, so
                                    // prevTime must be set before this call.
                                    using (RegistryKey subKey = applKey.CreateSubKey(subkeyName))
                                    {
                                        //値を書き込む
                                        subKey.SetValue(kPrevTimeKey, inRegData.prevTime,
                                            RegistryValueKind.String);
                                        // The bool is stored as the same "YES"/"NO" strings that
                                        // GetMyRegKeyValues parses back.
                                        string isCheckedStr;
                                        if (inRegData.isChecked)
                                        {
                                            isCheckedStr = kCheckedStr;
                                        }
                                        else
                                        {
                                            isCheckedStr = kNotCheckedStr;
                                        }
                                        subKey.SetValue(kIsCheckedKey, isCheckedStr,
                                            RegistryValueKind.String);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// シリアルナンバーを保存する
        /// </summary>
        /// <param name="inSerStr"></param>
        /// <returns></returns>
        internal static int SetMySerRegKeyValue(string inSerStr)
        {
            int ret = 0;
            // The string is stored without validation. CheckAndSetSerNo is the path that verifies
            // it first. An empty string is still written.
            if (null != inSerStr)
            {
                Microsoft.Win32.RegistryKey curUser = Registry.CurrentUser;
                string venderName = kVenderName;
                string applName = System.Windows.Forms.Application.ProductName;
                using (RegistryKey softKey = curUser.CreateSubKey(kSoftwareKeyName))
                {
                    using (RegistryKey venderKey = softKey.CreateSubKey(venderName))
                    {
                        using (RegistryKey applKey = venderKey.CreateSubKey(applName))
                        {
                            if (null != applKey)
                            {
                                // The serial lives under the product key rather than a user
                                // subkey, so every user name sees the same stored value.
                                applKey.SetValue(kSerialNumberKey, inSerStr,
                                    RegistryValueKind.String);
                            }
                        }
                    }
                }
            }
            return ret;

        }
        /// <summary>
        /// シリアルナンバーが正か調べる
        /// </summary>
        /// <param name="inSerStr"></param>
        /// <returns></returns>
        internal static bool IsSerialNoOK(string inSerStr)
        {
            // False for null or empty input, and for any string whose digest differs from the
            // stored one.
            bool ret = false;
            // 文字列が空でないか
            if (!string.IsNullOrEmpty(inSerStr))
            {
                
                // ハッシュ値を得る
                string hashStr = GetHexString(CalcHash(inSerStr));
                // 文字列が空でないか
                if (null != hashStr)
                {
                    // 登録されているハッシュ文字列と(空文字列を渡された場合)長さが合うか
                    if (sCorrectHashStr.Length == hashStr.Length)
                    {
                        // 文字列を調べる
                        ret = string.Equals(sCorrectHashStr, hashStr);
                    }
                }
            }
            // Any non-empty input gives a 64-character digest, so the length check passes and the
            // ordinal comparison decides the result.
            return ret;
        }
        /// <summary>
        /// SHA256のハッシュ値を得る
        /// </summary>
        /// <param name="inSerStr"></param>
        /// <returns></returns>
        static byte[] CalcHash(string inSerStr)
        {
            // Null or empty input returns null, which GetHexString turns into an empty string.
            byte[] ret = null;
            // 文字列が空でないか
            if (!string.IsNullOrEmpty(inSerStr))
            {
                // The UTF-8 bytes are hashed, so the same text always gives the same digest, while
                // "ABC" and "abc" give different ones.
                System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
                // 文字列ごとバイト配列に変換する
                byte[] bytes = enc.GetBytes(inSerStr);
                // バイト配列が空でないか
                if (null != bytes)
                {
                    // SHA256オブジェクトを作成
                    SHA256 sha256 = SHA256.Create();
                    // 空でないか
                    if (null != sha256)
                    {
                        // ハッシュ値を計算
                        ret = sha256.ComputeHash(bytes);
                    }
                }
            }
            // For a successful hash this is a 32-byte array.
            return ret;
        }

        /// <summary>
        /// バイト配列列の16進表示文字列を得る
        /// </summary>
        /// <param name="inBytes"></param>
        /// <returns></returns>
        static string GetHexString(byte[] inBytes)
        {
            // Null input gives an empty string rather than null.
            System.Text.StringBuilder csb = new System.Text.StringBuilder();
            if (null != inBytes)
            {
                int len = inBytes.Length;
                for(int i=0; i<len; i++)
                {
                    byte ch = inBytes[i];
                    // "x2" writes each byte as two lowercase hex digits, for example 10 becomes
                    // "0a" and 255 becomes "ff". 32 bytes give 64 characters, matching the stored
                    // digest's format.
                    string hexStr = ch.ToString("x2");
                    csb.Append(hexStr);
                }
            }
            return csb.ToString();
        }

        /// <summary>
        /// シリアル番号が正しいか調べ、正しいならレジストリに保存する
        /// </summary>
        /// <param name="inSerNo">シリアル番号文字列</param>
        /// <returns>正しかった場合true</returns>
        internal static bool CheckAndSetSerNo(string inSerNo)
        {
            // Only a serial that passes the digest check reaches the registry. Invalid input
            // leaves any stored serial unchanged.
            bool ret = false;
            // 空でないか、正規のシリアルか
            if ((!string.IsNullOrEmpty(inSerNo))
                && (IsSerialNoOK(inSerNo)))
            {
                // This does not update sIsSerOk or the cached user name. Both reflect the new
                // serial only after GetMyRegKeyValues runs again, and for the name, only if it has
                // not been resolved yet.
                SetMySerRegKeyValue(inSerNo);
                ret = true;
            }
            return ret;
        }
        #endregion

        #region Inner Class
        /// <summary>
        /// 引数解析用クラス
        /// </summary>
        private class OptClass
        {
            /// <summary>
            /// 解析後の解読
            /// </summary>
            enum opState
            {
                /// <summary>
                /// 未了
                /// </summary>
                None,
                /// <summary>
                /// st_userName
                /// </summary>
                st_userName,
            }
            /// <summary>
            /// ユーザー名を格納する
            /// </summary>
            public string userName;

            #region  Method
            /// <summary>
            /// パスを解析して、オブジェクトを返す
            /// </summary>
            /// <param name="inArgs">引数配列</param>
            /// <returns>オブジェクト</returns>
            internal static OptClass ParseOption(string[] inArgs)
            {
                // Stays null unless a "-u" value is actually consumed, so GetMyName can treat null
                // as "no name given".
                OptClass ret = null;
                // Index 0 is the program path, so fewer than two elements means there are no
                // options to parse.
                if ((null != inArgs) && (1 < inArgs.Length))
                {
                    int len = inArgs.Length;
                    opState state = opState.None;
                    // インデックス0はパス名なので、飛ばす
                    for (int i = 1; i < len; i++)
                    {
                        string curStr = inArgs[i];
                        // Empty arguments are skipped without changing the state, so a pending
                        // "-u" still waits for the next non-empty value.
                        if (!string.IsNullOrEmpty(curStr))
                        {
                            // オプション名の頭が '-' か
                            //  ⇒だとしたら、オプション名か。調べて状態記録
                            //  ⇒ではないなら、状態記録が有り、該当するなら記録。
                            if (curStr.StartsWith(@"-", System.StringComparison.Ordinal))
                            {
                                // Only an exact, case-sensitive "-u" arms the state. Other dash
                                // arguments are ignored and do not clear a pending "-u", so "-u -x
                                // bob" yields "_bob".
                                if (string.Equals(@"-u", curStr))
                                {
                                    state = opState.st_userName;
                                }
                            }
                            else
                            {
                                // A plain argument is used only right after "-u". For example,
                                // "app foo -u taro" ignores "foo" and stores "_taro".
                                switch (state)
                                {
                                    case opState.st_userName:
                                        if (null == ret)                // 初回のみinstance化
                                        {
                                            ret = new OptClass();
                                        }
                                        // 文字列は '_' をくっつける
                                        ret.userName = @"_" + curStr;
                                        // Resetting the state means only one value follows each
                                        // "-u". With "-u a -u b" the later value wins, giving
                                        // "_b".
                                        state = opState.None;
                                        break;
                                    case opState.None:
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                // The returned userName always carries the "_" prefix, which then becomes the
                // registry subkey name and the data directory name.
                return ret;
            }
            #endregion
        }
        #endregion
    }
}
