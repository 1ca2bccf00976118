/*
 * Shared static helpers for a WinForms program: number and time-span formatting, string parsing
 * that falls back to a default, ComboBox filling for date-time, division and interval pickers,
 * 1-2-5 rounding of scale ends, and a fixed-width binary writer and reader. The writer and reader
 * methods share Binarybuff and move the SaveByteCount and LoadByteCount cursors, so StartSaveByte
 * must come before a run of *ToBinary calls and StartLoadByte before a run of *FromBinary calls.
 * No type tags are stored, so values must be read back in the same order and types they were
 * written. The division index 0 to 21 is shared by GetDateTimeDivName, GetDateTimeDivValue,
 * GetDateTimeDivOverMin, IncDateTimeDiv and DecDateTimeDiv, and the six date-time combo boxes hold
 * index = value minus a fixed offset. GetDateTimeNow depends on InitialGetDateTime having started
 * MainStopwatch.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Labdaq7
{
    /// <summary>
    /// Every member is static, so all callers share the one byte buffer, its two cursors, the
    /// stopwatches and StringField.
    /// </summary>
    class MyCsBase
    {
        //*******************************************************************************
        //		定義
        //*******************************************************************************
        public const int DEF_DATETIME_FMT = 6;	//		表示初期値
        /// <summary>
        /// Index 0 in the division tables is the 1 second step ("1sec"). The format default of 6
        /// above picks the two-row layout in GetDateTimeGraphString, with the time on the first row
        /// and yyyy/MM/dd on the second.
        /// </summary>
        public const int DEF_DATETIME_DIV = 0;	//		表示初期値
        /// <summary>
        /// Size of Binarybuff in bytes. StartSaveByte zero-fills exactly this many bytes, and the
        /// cursors index into it directly.
        /// </summary>
        public const int BINARY_BUFF_MAX = 5100544;	//		仮 BUFFER及び32ch×40,000日数値＊32＊＊
        //********************************************************************
        //		積算
        public const int INTERVAL_CYCLE_MAX = 23;
        /// <summary>
        /// Capacity of MStopWatchElapsemsec. SaveMStopWatch ignores calls once this many snapshots
        /// are stored.
        /// </summary>
        public const int MSTPWT_SAVE_MAX = 32;
        /// <summary>
        /// Number of zero placeholders after the point in the fixed-notation format that
        /// FloatToLogStr uses when logmode is 1. Trailing zeros are trimmed afterwards.
        /// </summary>
        public static int EXP_RANGE_MAX = 50;		//		Exp係数表示最大桁数
        public static double EXP_MINDBL = 0.000000000000001;	//		Exp表示' .1E-15
        public static double EXP_ZERODBL = 0.0001;	//		Exp表示' .1E-3
        public static double DBL_MIN = 0.000000000001;    //      1x10^-12の10進数
        public static double DBL_MAX = 1000000000000;     //      1x10^ 12の10進数
        /// <summary>
        /// Entry count of DblPow. The rounding loops index it from 0 to DBL_POW_NUM - 1 and read
        /// pairs (i, i + 1) or (i - 1, i).
        /// </summary>
        public static int DBL_POW_NUM = 25;
        /// <summary>
        /// Ascending powers of ten from 1e-12 at index 0, through 1.0 at index 12, up to 1e12 at
        /// index 24. GetMaxRoundValue and GetMinRoundValue search adjacent pairs as decade bounds,
        /// so the order must stay ascending with exactly one step of ten between entries.
        /// </summary>
        public static double[] DblPow = new double[] {
            0.000000000001, 0.00000000001, 0.0000000001, 0.000000001, 0.00000001,
            0.0000001, 0.000001, 0.00001, 0.0001, 0.001, 0.01, 0.1,
            1.0, 10.0, 100.0, 1000.0, 10000.0, 100000.0, 1000000, 10000000,
            100000000, 1000000000, 10000000000, 100000000000, 1000000000000
        };
        //********************************************************************
        //		2進数データ
        public static byte[] Binarybuff = new byte[BINARY_BUFF_MAX];
        /// <summary>
        /// Write cursor into Binarybuff. Each *ToBinary method stores its fixed width at this
        /// position and advances it, so after a save run it equals the total bytes written.
        /// </summary>
        public static int SaveByteCount;      //       保存処理byte数カウンタ
        /// <summary>
        /// Read cursor into Binarybuff. It advances by the same fixed widths as the writers, so the
        /// read sequence stays aligned only if it mirrors the write sequence.
        /// </summary>
        public static int LoadByteCount;      //       読込処理byte数カウンタ
        //********************************************************************
        //      時分秒待
        public static bool StopWaitSec;        //       一時停止
        //********************************************************************
        //      文字列
        public static string[] StringField;           //       文字列Fields
        //********************************************************************
        //      計測
        public static Stopwatch MStopWatch = new Stopwatch();        //       Stopwatch
        /// <summary>
        /// Cumulative millisecond readings of MStopWatch, one per SaveMStopWatch call.
        /// DisplayMStopWatch prints each reading and its difference from the one before.
        /// </summary>
        public static long[] MStopWatchElapsemsec = new long[MSTPWT_SAVE_MAX]; //       Stopwatch処理時間ms
        /// <summary>
        /// Number of valid entries in MStopWatchElapsemsec, from 0 to MSTPWT_SAVE_MAX.
        /// </summary>
        public static int MStopWatchSaveCount;    //       保存数カウンタ
        /// <summary>
        /// Wall-clock time taken once by InitialGetDateTime. GetDateTimeNow adds MainStopwatch's
        /// elapsed time to it, so later times follow the stopwatch instead of fresh reads of the
        /// system clock.
        /// </summary>
        public static DateTime StartDatetime;         //       演算用開始日時
        /// <summary>
        /// Runs from InitialGetDateTime onward and is never reset in the code shown here.
        /// </summary>
        public static Stopwatch MainStopwatch = new Stopwatch();     //       初回からの経過時間計測
        //********************************************************************
        //      グラフ表示
        public static int GraphColorMax = 36;
        /// <summary>
        /// Holds 36 colors, matching GraphColorMax. Callers that pick a color by channel or series
        /// number must keep the index below 36.
        /// </summary>
        public static Color[] GraphColor = new Color[] {
            Color.LightCyan, Color.Gold, Color.Yellow, Color.Coral, Color.Cyan, Color.Plum,
            Color.Lavender, Color.Fuchsia, Color.Orchid, Color.Gray, Color.PeachPuff, Color.Khaki,
            Color.Ivory, Color.Lime, Color.DarkGreen, Color.LightSteelBlue, Color.BlueViolet, Color.LavenderBlush,
            Color.Crimson, Color.Silver, Color.Tan, Color.DarkKhaki, Color.YellowGreen, Color.Aquamarine, Color.CadetBlue,
            Color.RoyalBlue, Color.DarkViolet, Color.Pink, Color.SlateBlue, Color.Navy, Color.Wheat, Color.Beige, Color.GreenYellow,
            Color.Teal, Color.SkyBlue, Color.Indigo
        };
        //******************************************************************
        public enum enumTimeType
        {
            /// <summary>
            /// The values equal the item positions GetTimeTypeList adds (usec, msec, sec, auto), so
            /// a combo box SelectedIndex maps straight onto this enum.
            /// </summary>
            Usec = 0,
            Msec = 1,
            Sec = 2,
            Auto = 3
        }
        //******************************************************************
        public enum enumXDataType
        {
            /// <summary>
            /// The values equal the item positions GetXDataTypeList adds, in the same order.
            /// </summary>
            DateTime = 0,
            Time = 1
        }
        //******************************************************************
        //		文字列
        //******************************************************************
        public static string GetFloatString(double da, int digits)
        {
            // Builds the custom format "#0." followed by digits zeros. For finite values the
            // result shows exactly that many decimals and at least one integer digit, so 1.5 with
            // digits 3 gives "1.500".
            string s1;
            string swk;

            // A negative digits makes the string constructor throw ArgumentOutOfRangeException.
            swk = new string('0', digits);

            swk = "#0." + swk;
            s1 = da.ToString(swk);
            return s1; //		基本文字列
        }

        //******************************************************************
        public static string DeleteStringZeroPoint(string valstr)
        {
            // Trims trailing zeros after the decimal point but always keeps at least one digit
            // after it. "12.3400" becomes "12.34" and "5.000" becomes "5.0".
            int p1, i;
            int dcnt = 0;
            string str;

            // An empty string has no point and nothing to trim, so it is returned as is.
            if (valstr.Length == 0)
            {
                return valstr;
            }
            // Without a '.', zeros are part of the integer and must stay, so "100" is returned
            // unchanged.
            p1 = valstr.IndexOf(".");
            if (p1 == -1)
            {
                return valstr;
            }
            // Scans from the last character toward the point and stops at p1 + 2, so the digit
            // right after the point is never counted. For "5.000" (p1 = 1) it checks positions 4
            // and 3 and gives dcnt = 2.
            for (i = valstr.Length - 1; i > p1 + 1; i--)
            {
                str = valstr.Substring(i, 1);
                if (str != "0")
                {
                    break;
                }
                dcnt++;
            }
            // Cuts off only the counted trailing zeros, which keeps the integer part and the sign
            // intact.
            str = valstr.Substring(0, valstr.Length - dcnt);
            return str;
        }

        //******************************************************************
        public static string FloatToStrByDigits(double value, int digits)
        {
            string s1, s2, tmpstr;
            int p1, i;
            int dcnt = 0;
            // Digits 0 or less selects "#0", which rounds to a whole number with no point.
            // Otherwise the value is formatted to digits decimals, and the trailing zeros are then
            // trimmed by the same rule as DeleteStringZeroPoint.
            string swk = new string('0', digits);
            if (digits <= 0)
            {
                swk = "#0";
            }
            else
            {
                swk = "#0." + swk;
            }
            // With digits 3, the value 2.5 formats as "2.500". The loop below then counts two
            // zeros and returns "2.5", while 3.14159 becomes "3.142" with nothing to trim.
            s1 = value.ToString(swk);
            p1 = s1.IndexOf(".");
            if (p1 == -1)
            {
                return s1;
            }
            // The lower bound p1 + 1 keeps one digit after the point, so 4.0 with digits 2 becomes
            // "4.0" rather than "4." or "4".
            for (i = s1.Length - 1; i > p1+1; i--)
            {
                tmpstr = s1.Substring(i, 1);
                if (tmpstr != "0")
                {
                    break;
                }
                dcnt++;
            }
            s2 = s1.Substring(0, s1.Length - dcnt);
            return s2; //		基本文字列
        }

        //******************************************************************
        public static string FloatToStrByDigitsNoSp(double value, int digits)
        {
            // Same formatting as FloatToStrByDigits without the zero trimming, so every result has
            // the same number of decimals. 2.5 with digits 3 stays "2.500".
            string s1;
            string swk = new string('0', digits);
            if (digits <= 0)
            {
                swk = "#0";
            }
            else
            {
                swk = "#0." + swk;
            }
            s1 = value.ToString(swk);
            return s1; //		基本文字列
        }

        //******************************************************************
        public static string FloatToLogStr(int logmode, double value)
        {
            // Picks the notation by logmode. Mode 1 gives fixed-point text with up to
            // EXP_RANGE_MAX decimals, trailing zeros trimmed and one decimal kept. Every other
            // mode gives scientific text with one decimal and a three-digit signed exponent.
            string s1, str2;
            string swk = new string('0', MyCsBase.EXP_RANGE_MAX);
            swk = "#0." + swk;
            // Only the exact value 1 selects fixed notation. Any other logmode, including 0 or a
            // negative number, falls to the scientific branch.
            if (logmode == 1)
            {
                s1 = value.ToString(swk);
                if (s1.Length == 0)
                {
                    return "";
                }
                int p1 = s1.IndexOf(".");
                if (p1 == -1)
                {
                    return s1;
                }
                int dcnt = 0;
                // Same trailing-zero trim as DeleteStringZeroPoint. The long format pads many
                // zeros, and this loop removes all of them but the first decimal.
                for (int i = s1.Length - 1; i > p1 + 1; i--)
                {
                    str2 = s1.Substring(i, 1);
                    if (str2 != "0")
                    {
                        break;
                    }
                    dcnt++;
                }
                str2 = s1.Substring(0, s1.Length - dcnt);
                return str2;
            }
            else
            {
                // Scientific form with one decimal and a signed three-digit exponent, so 12345
                // gives "1.2E+004" and 0.00056 gives "5.6E-004".
                s1 = value.ToString("0.0E+000");
                return s1;
            }
        }

        //***********************************************************************
        public static int GetByteLength(string str)
        {
            // Returns how many bytes the string takes in Shift-JIS, so single-byte characters
            // count 1 and double-byte characters count 2. Null returns 0, and only the first 255
            // characters are measured.
            int i, strlen;
            string s1;
            byte[] bytes = new byte[512];
            if (str == null)
            {
                return 0;
            }
            strlen = str.Length;
            // Longer strings are cut to 255 characters before encoding, so a 300-character ASCII
            // string reports 255.
            if (strlen > 255)
            {
                s1 = str.Substring(0, 255);
            }
            else
            {
                s1 = str;
            }
            for (i = 0; i < 512; i++)
            {
                bytes[i] = 0;
            }
            // GetBytes returns a new array sized to the encoded text, so its Length is the byte
            // count.
            bytes = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(s1);
            return bytes.Length;
        }
        //***********************************************************************
        public static int StrToInt(string s)
        {
            // Returns 0 whenever parsing fails, for example on null, empty text, non-numeric text
            // or a value outside the int range. A real "0" cannot be told apart from a failure.
            int value;
            if (!int.TryParse(s, out value))
            {
                value = 0;
            }
            return value;
        }
        //***********************************************************************
        public static long StrToLong(string s)
        {
            // Same fallback as StrToInt with the long range: failure returns 0.
            long value;
            if (!long.TryParse(s, out value))
            {
                value = 0;
            }
            return value;
        }
        //***********************************************************************
        public static double StrToDouble(string s)
        {
            // Parses with the current culture's number format, and any failure returns 0.
            double value;
            if (!double.TryParse(s, out value))
            {
                value = 0;
            }
            return value;
        }
        //***********************************************************************
        public static DateTime StrToDateTime(string s)
        {
            // Expects the decimal text of the 64-bit value that DateTime.ToBinary produces, as
            // written by DateTimeToBinary. Text that is not an integer returns DateTime.MinValue.
            long value;
            if (!long.TryParse(s, out value))
            {
                return DateTime.MinValue;
            }
            // FromBinary restores both the ticks and the Kind encoded in the value. An integer
            // whose ticks fall outside the DateTime range makes it throw ArgumentException.
            return DateTime.FromBinary(value);
        }
        //***********************************************************************
        public static bool StrToBool(string s)
        {
            // bool.TryParse accepts only "True" or "False", ignoring case and surrounding white
            // space. Anything else, null included, returns false.
            bool value;
            if (!bool.TryParse(s, out value))
            {
                return false;
            }
            return value;
        }
        //***********************************************************************
        public static int HexToInt(string s)
        {
            // HexNumber allows hex digits without a "0x" prefix, so "FF" gives 255. An eight-digit
            // value with the top bit set maps onto negative ints, so "FFFFFFFF" gives -1, and
            // failure returns 0.
            int value;
            if (!int.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out value))
            {
                return 0;
            }
            return value;
        }
        //***********************************************************************
        public static void GetFieldFromStringLine(string str, int delimit)
        {
            // Stores the fields in the shared StringField instead of returning them. Code 0 splits
            // on commas and code 1 on tabs, which matches the codes CheckTextFileDelimiter
            // returns. Any other code leaves StringField as the previous call set it. Quotes get
            // no special handling, so a comma inside quotes still splits.
            switch (delimit)
            {
                case 0:
                    StringField = str.Split(',');
                    break;
                case 1:
                    StringField = str.Split('\t');
                    break;
            }
        }

        //***********************************************************************
        public static string GetColonField(string str)
        {
            // Returns the text after the first colon only, so "A:B:C" gives "B:C".
            int p1;
            p1 = str.IndexOf(":");
            if (p1 < 0)
            {
                return "";
            }
            // A colon at the end gives an empty string, the same result as having no colon at all.
            return str.Substring(p1 + 1);
        }
        //******************************************************************
        //		日時関連
        //******************************************************************
        public static void GetDateTimeFormatList(ComboBox lst)
        {
            // Adds eight samples built from the current time. Their positions 0 to 7 are the
            // format codes GetDateTimeGraphString switches on, so the list order must match that
            // switch.
            string s1;
            DateTime dt = DateTime.Now;
            lst.Items.Clear();
            s1 = dt.ToString("HH:mm:ss");
            lst.Items.Add(s1);
            s1 = dt.ToString("yyyy/MM/dd HH:mm:ss");
            lst.Items.Add(s1);
            s1 = dt.ToString("yy/MM/dd HH:mm:ss");
            lst.Items.Add(s1);
            s1 = dt.ToString("yy/M/d H:m:s");
            lst.Items.Add(s1);
            s1 = dt.ToString("MM/dd HH:mm:ss");
            lst.Items.Add(s1);
            s1 = dt.ToString("M/d H:m:s");
            lst.Items.Add(s1);
            // The Japanese text is literal in the custom format, while the '/' and ':' separators
            // follow the current culture.
            s1 = dt.ToString("1段目yyyy/MM/dd 2段目HH:mm:ss");
            lst.Items.Add(s1);
            s1 = dt.ToString("1段目yy/MM/dd 2段目HH:mm:ss");
            lst.Items.Add(s1);
        }
        //******************************************************************
        public static string GetDateTimeDivName(int div)
        {
            // Names the 22 division steps, indexes 0 to 21, in the same order as the seconds in
            // GetDateTimeDivValue. An index outside that range returns an empty string.
            string s1 = "";
            switch (div)
            {
                case 0:
                    s1 = "1sec";
                    break;
                case 1:
                    s1 = "2sec";
                    break;
                case 2:
                    s1 = "5sec";
                    break;
                case 3:
                    s1 = "10sec";
                    break;
                case 4:
                    s1 = "20sec";
                    break;
                case 5:
                    s1 = "30sec";
                    break;
                case 6:
                    s1 = "1min";
                    break;
                case 7:
                    s1 = "2min";
                    break;
                case 8:
                    s1 = "5min";
                    break;
                case 9:
                    s1 = "10min";
                    break;
                case 10:
                    s1 = "20min";
                    break;
                case 11:
                    s1 = "30min";
                    break;
                case 12:
                    s1 = "1hour";
                    break;
                case 13:
                    s1 = "2hour";
                    break;
                case 14:
                    s1 = "3hour";
                    break;
                case 15:
                    s1 = "6hour";
                    break;
                case 16:
                    s1 = "12hour";
                    break;
                case 17:
                    s1 = "1day";
                    break;
                case 18:
                    s1 = "7day";
                    break;
                case 19:
                    s1 = "10day";
                    break;
                case 20:
                    s1 = "15day";
                    break;
                case 21:
                    s1 = "20day";
                    break;
            }
            return s1;
        }
        //******************************************************************
        public static void GetDateTimeDivList(ComboBox lst)
        {
            // Adds the names in index order, so SelectedIndex equals the division index.
            lst.Items.Clear();
            for (int def_dt = 0; def_dt <= 21; def_dt++)
            {
                string str = GetDateTimeDivName(def_dt);
                lst.Items.Add(str);
            }
        }
        //******************************************************************
        public static double GetDateTimeDivValue(int index)
        {
            // Returns the division length in seconds. Index 8 gives 300 and index 21 gives 20 ×
            // 86400 = 1,728,000. Any other index returns 0.
            double value;
            switch (index)
            {
                case 0:
                    value = (double)(1);
                    break;
                case 1:
                    value = (double)(2);
                    break;
                case 2:
                    value = (double)(5);
                    break;
                case 3:
                    value = (double)(10);
                    break;
                case 4:
                    value = (double)(20);
                    break;
                case 5:
                    value = (double)(30);
                    break;
                case 6:
                    value = (double)(60);
                    break;
                case 7:
                    value = (double)(2 * 60);
                    break;
                case 8:
                    value = (double)(5 * 60);
                    break;
                case 9:
                    value = (double)(10 * 60);
                    break;
                case 10:
                    value = (double)(20 * 60);
                    break;
                case 11:
                    value = (double)(30 * 60);
                    break;
                case 12:
                    value = (double)(1 * 3600);
                    break;
                case 13:
                    value = (double)(2 * 3600);
                    break;
                case 14:
                    value = (double)(3 * 3600);
                    break;
                case 15:
                    value = (double)(6 * 3600);
                    break;
                case 16:
                    value = (double)(12 * 3600);
                    break;
                case 17:
                    value = (double)(1 * 3600 * 24);
                    break;
                case 18:
                    value = (double)(7 * 3600 * 24);
                    break;
                case 19:
                    value = (double)(10 * 3600 * 24);
                    break;
                case 20:
                    value = (double)(15 * 3600 * 24);
                    break;
                case 21:
                    value = (double)(20 * 3600 * 24);
                    break;
                default:
                    value = (double)(0);
                    break;
            }
            return value;
        }
        //******************************************************************
        public static void GetDateTimeDivOverMin(double sec, out int index)
        {
            // Finds the smallest division that is at least sec by testing the ranges (previous
            // step, this step]. For 45 s the range (30, 60] matches, giving index 6. A sec of 0 or
            // less, or one above 1,728,000, matches no range and keeps the default 21. This table
            // repeats the seconds in GetDateTimeDivValue, so both must change together.
            index = 21;
            double next;
            double def_min;
            def_min = 0;
            for (int def_dt = 0; def_dt <= 21; def_dt++)
            {
                switch (def_dt)
                {
                    case 0: next = 1; break;
                    case 1: next = 2; break;
                    case 2: next = 5; break;
                    case 3: next = 10; break;
                    case 4: next = 20; break;
                    case 5: next = 30; break;
                    case 6: next = 60; break;
                    case 7: next = 2 * 60; break;
                    case 8: next = 5 * 60; break;
                    case 9: next = 10 * 60; break;
                    case 10: next = 20 * 60; break;
                    case 11: next = 30 * 60; break;
                    case 12: next = 1 * 3600; break;
                    case 13: next = 2 * 3600; break;
                    case 14: next = 3 * 3600; break;
                    case 15: next = 6 * 3600; break;
                    case 16: next = 12 * 3600; break;
                    case 17: next = 1 * 3600 * 24; break;
                    case 18: next = 7 * 3600 * 24; break;
                    case 19: next = 10 * 3600 * 24; break;
                    case 20: next = 15 * 3600 * 24; break;
                    case 21: next = 20 * 3600 * 24; break;
                    default: next = 0; break;
                }
                // The lower bound is exclusive and the upper bound inclusive, so exactly 60 s
                // gives index 6 while 60.001 s moves on to index 7.
                if ((def_min < sec) && (sec <= next))
                {
                    index = def_dt;
                    return;
                }
                // Carrying the previous step forward keeps the ranges contiguous with no gaps.
                def_min = next;
            }
        }
        //******************************************************************
        public static void GetDateTimeInputList(ComboBox lst1, ComboBox lst2, ComboBox lst3, ComboBox lst4, ComboBox lst5, ComboBox lst6)
        {
            // Fills year 2000 to 2099 (100 items), month 1 to 12, day 1 to 31, hour 0 to 23,
            // minute 0 to 59 and second 0 to 59. In each box the index is the value minus 2000, 1
            // or 0, which SetDateTimeCombo and GetDateTimeCombo depend on.
            string s1;
            lst1.Items.Clear();
            for (int i = 0; i <= 99; i++)
            {
                s1 = ((2000 + i)).ToString();
                lst1.Items.Add(s1);
            }
            lst2.Items.Clear();
            for (int i = 0; i <= 11; i++)
            {
                s1 = ((1 + i)).ToString();
                lst2.Items.Add(s1);
            }
            lst3.Items.Clear();
            for (int i = 0; i <= 30; i++)
            {
                s1 = ((1 + i)).ToString();
                lst3.Items.Add(s1);
            }
            lst4.Items.Clear();
            for (int i = 0; i <= 23; i++)
            {
                s1 = i.ToString();
                lst4.Items.Add(s1);
            }
            lst5.Items.Clear();
            for (int i = 0; i <= 59; i++)
            {
                s1 = i.ToString();
                lst5.Items.Add(s1);
            }
            lst6.Items.Clear();
            for (int i = 0; i <= 59; i++)
            {
                s1 = i.ToString();
                lst6.Items.Add(s1);
            }
        }
        //******************************************************************
        public static void SetDateTimeCombo(ComboBox lst1, ComboBox lst2, ComboBox lst3, ComboBox lst4, ComboBox lst5, ComboBox lst6, DateTime dt)
        {
            // Each part is clamped to its list range before use, because setting SelectedIndex
            // outside the item range throws ArgumentOutOfRangeException. Month, day, hour, minute
            // and second from a DateTime are already inside their ranges, so only the year clamp
            // can change a value.
            int iyear = dt.Year;
            int imonth = dt.Month;
            int iday = dt.Day;
            int ihour = dt.Hour;
            int imin = dt.Minute;
            int isec = dt.Second;
            // A year of 1999 selects index 0 (2000), and a year of 2100 selects index 99 (2099).
            if (iyear < 2000)
            {
                iyear = 2000;
            }
            else if (2099 < iyear)
            {
                iyear = 2099;
            }
            if (imonth < 1)
            {
                imonth = 1;
            }
            else if (12 < imonth)
            {
                imonth = 12;
            }
            if (iday < 1)
            {
                iday = 1;
            }
            else if (31 < iday)
            {
                iday = 31;
            }
            if (ihour < 0)
            {
                ihour = 0;
            }
            else if (MyCsBase.INTERVAL_CYCLE_MAX < ihour)
            {
                // INTERVAL_CYCLE_MAX is 23, which is also the last hour index in the hour list.
                ihour = MyCsBase.INTERVAL_CYCLE_MAX;
            }
            if (imin < 0)
            {
                imin = 0;
            }
            else if (imin > 59)
            {
                imin = 59;
            }
            if (isec < 0)
            {
                isec = 0;
            }
            else if (isec > 59)
            {
                isec = 59;
            }
            // Each combo box must already be filled by GetDateTimeInputList, or these indexes
            // would be out of range.
            lst1.SelectedIndex = iyear - 2000;
            lst2.SelectedIndex = imonth - 1;
            lst3.SelectedIndex = iday - 1;
            lst4.SelectedIndex = ihour;
            lst5.SelectedIndex = imin;
            lst6.SelectedIndex = isec;
        }
        //******************************************************************
        public static int GetDateTimeGraphString(DateTime stdt, int div, int gnum, int format, out string s1, out string s2)
        {
            // Produces the label for grid line gnum, with the time calculated as stdt plus
            // division seconds times gnum. The return value is the number of text rows used: 1 for
            // formats 0 to 5 and 2 for formats 6 and 7.
            DateTime dt;
            // With div 8 (300 s) and gnum 3, the label time is stdt plus 900 seconds.
            double sec = GetDateTimeDivValue(div) * gnum;
            dt = stdt.AddSeconds(sec);
            s1 = "";
            s2 = "";
            int ret = 1;
            // The cases mirror the item order in GetDateTimeFormatList. An unknown format leaves
            // both strings empty but still returns 1.
            switch (format)
            {
                case 0:
                    s1 = dt.ToString("HH:mm:ss");
                    ret = 1;
                    break;
                case 1:
                    s1 = dt.ToString("yyyy/MM/dd HH:mm:ss");
                    ret = 1;
                    break;
                case 2:
                    s1 = dt.ToString("yy/MM/dd HH:mm:ss");
                    ret = 1;
                    break;
                case 3:
                    s1 = dt.ToString("yy/M/d H:m:s");
                    ret = 1;
                    break;
                case 4:
                    s1 = dt.ToString("MM/dd HH:mm:ss");
                    ret = 1;
                    break;
                case 5:
                    s1 = dt.ToString("M/d H:m:s");
                    ret = 1;
                    break;
                case 6:
                    s1 = dt.ToString("HH:mm:ss");
                    s2 = dt.ToString("yyyy/MM/dd");
                    // In the two-row formats the time goes in s1 and the date in s2, so callers
                    // must draw both rows when 2 is returned.
                    ret = 2;
                    break;
                case 7:
                    s1 = dt.ToString("HH:mm:ss");
                    s2 = dt.ToString("yy/MM/dd");
                    ret = 2;
                    break;
                default:
                    break;
            }
            return ret;
        }
        //******************************************************************
        public static bool IncDateTimeDiv(ref int div)
        {
            // Moves to the next longer division. At 21 it returns false and leaves div unchanged,
            // so callers can stop at the limit.
            if (div >= 21)
            {
                return false;
            }
            div = div + 1;
            return true;
        }
        //******************************************************************
        public static bool DecDateTimeDiv(ref int div)
        {
            // Moves to the next shorter division. At 0 or below it returns false and leaves div
            // unchanged.
            if (div <= 0)
            {
                return false;
            }
            div = div - 1;
            return true;
        }
        //******************************************************************
        public static void WaitSec(TextBox textbox, string mess, int sec)
        {
            // Blocks the caller for sec seconds while still pumping window messages. Each pass
            // shows the elapsed whole seconds, for example "mess3/10sec". It ends early once
            // StopWaitSec is true.
            int i, sel;
            var sw = new Stopwatch();
            //		処理時間秒設定
            sel = sec * 1000;
            sw.Reset();
            sw.Start();
            while (true)
            {
                // DoEvents lets other UI handlers run during the wait, such as one that sets
                // StopWaitSec. Without it the window would freeze and the stop flag could never
                // change.
                Application.DoEvents();
                if (sw.ElapsedMilliseconds >= sel)
                {
                    return;
                }
                // StopWaitSec is read here but not cleared. Once set, it ends every later wait at
                // once until other code sets it back to false.
                if (StopWaitSec == true)
                {
                    return;
                }
                // The cast applies before the division, so the whole elapsed seconds are shown:
                // 3,999 ms displays as 3.
                i = (int)sw.ElapsedMilliseconds / 1000;
                textbox.Text = mess + i.ToString() + "/" + sec.ToString() + "sec";
                textbox.Refresh();
            }
        }
        //******************************************************************
        public static string GetTimeStringFromSec(double dsecval)
        {
            // Splits the value into minutes, hours and seconds with a fixed three-decimal
            // fraction. 3725.5 gives wsec 5, wmin 2, whour 1 and a suffix of ".500s", so the
            // result is "1h2m5.500s". Leading parts that are zero are left out, so 5.25 gives
            // "5.250s".
            int wsec, wmin, whour, wday;
            // Truncation goes toward zero, so a negative value yields negative parts from C#'s
            // remainder and division, which the minus handling below cleans up.
            int isecval = (int)Math.Truncate(dsecval);
            string str, sstr;
            int minusMin;
            int i;
            string wsecstr;
            // The fraction is taken from the absolute value, so the suffix is never negative. The
            // trailing 's' is literal text in the custom format.
            wsecstr = Math.Abs(dsecval - Math.Truncate(dsecval)).ToString("0.000s");
            // A fraction that rounds up to "1.000s" carries into the whole seconds.
            if (wsecstr.StartsWith("1", StringComparison.Ordinal))
            {
                if (dsecval < 0)
                    isecval--;
                else
                    isecval++;
                wsecstr = "0.000s";
            }
            // After the carry, 59.9996 has isecval 60 and wsecstr "0.000s", so wsec is 0, wmin is
            // 1, and the result is "1m0.000s".
            wsec = isecval % 60;
            wmin = ((isecval - wsec) / 60) % 60;
            whour = (isecval - wsec - wmin * 60) / 3600;
            wday = (isecval - wsec - wmin * 60 - whour * 3600) / (3600 * 24);
            if (wday == 0)
            {
                if (whour == 0)
                {
                    if (wmin == 0)
                    {
                        str = wsec.ToString();
                    }
                    else
                    {
                        str = wmin.ToString() + "m" + wsec.ToString();
                    }
                }
                else
                {
                    str = whour.ToString() + "h" + wmin.ToString() + "m" + wsec.ToString();
                }
            }
            else
            {
                str = wday.ToString() + "d" + whour.ToString() + "h" + wmin.ToString() + "m" + wsec.ToString();
            }
            // Substring(1) drops the leading 0 of the fraction, so "0.500s" becomes ".500s" and
            // attaches straight after the whole seconds.
            str = str + wsecstr.Substring(1);
            // A negative value gets a leading minus, which also covers -1 < dsecval < 0, where
            // every part is 0. The loop below keeps only the first minus.
            if (dsecval < 0)
                str = "-" + str;
            //			-(ﾏｲﾅｽ) が連続して発生することがあるので補正
            sstr = "";
            minusMin = 0;
            // For -3725.5 the parts are -1, -2 and -5, which build "--1h-2m-5.500s". Keeping only
            // the first minus leaves "-1h2m5.500s".
            for (i = 0; i < str.Length; i++)
            {
                if (str.Substring(i, 1) == "-")
                {
                    minusMin++;
                    if (minusMin <= 1)
                    {
                        sstr = sstr + str.Substring(i, 1);
                    }
                }
                else
                {
                    sstr = sstr + str.Substring(i, 1);
                }
            }
            return sstr;
        }

        //******************************************************************
        public static string GetTimeStringFromSecByDigit(double dsecval, int digit)
        {
            // Works like GetTimeStringFromSec, except that digit sets how many decimals the
            // seconds fraction gets. 1.256 with digit 2 gives "1.26s".
            int wsec, wmin, whour, wday;
            int isecval = (int)Math.Truncate(dsecval);
            string str, sstr;
            int minusMin;
            int i;
            string wsecstr;
            double swk;
            swk = Math.Abs(dsecval - Math.Truncate(dsecval));
            // The "f" standard format with a precision fixes the number of decimals. The variable
            // sstr is reused later as the output buffer in the minus-cleanup loop.
            sstr = "f" + digit.ToString();
            // With digit 0 the fraction formats as "0s"; Substring(1) then drops that digit,
            // leaving just "s".
            wsecstr = swk.ToString(sstr) + "s";
            if (wsecstr.StartsWith("1", StringComparison.Ordinal))
            {
                if (dsecval < 0)
                    isecval--;
                else
                    isecval++;
                // Zero is formatted with the same precision, so the suffix keeps its width after a
                // carry. 9.999 with digit 2 first rounds to "1.00s", carries, and ends as
                // "10.00s".
                wsecstr = (0.0).ToString(sstr) + "s";
            }
            wsec = isecval % 60;
            wmin = ((isecval - wsec) / 60) % 60;
            whour = (isecval - wsec - wmin * 60) / 3600;
            wday = (isecval - wsec - wmin * 60 - whour * 3600) / (3600 * 24);
            if (wday == 0)
            {
                if (whour == 0)
                {
                    if (wmin == 0)
                    {
                        str = wsec.ToString();
                    }
                    else
                    {
                        str = wmin.ToString() + "m" + wsec.ToString();
                    }
                }
                else
                {
                    str = whour.ToString() + "h" + wmin.ToString() + "m" + wsec.ToString();
                }
            }
            else
            {
                str = wday.ToString() + "d" + whour.ToString() + "h" + wmin.ToString() + "m" + wsec.ToString();
            }
            // As in the three-decimal version, Substring(1) removes the leading 0 of the fraction
            // text.
            str = str + wsecstr.Substring(1);
            // A negative value gets a leading minus, which also covers -1 < dsecval < 0, where
            // every part is 0. The loop below keeps only the first minus.
            if (dsecval < 0)
                str = "-" + str;
            //			-(ﾏｲﾅｽ) が連続して発生することがあるので補正
            sstr = "";
            minusMin = 0;
            for (i = 0; i < str.Length; i++)
            {
                if (str.Substring(i, 1) == "-")
                {
                    minusMin++;
                    if (minusMin <= 1)
                    {
                        sstr = sstr + str.Substring(i, 1);
                    }
                }
                else
                {
                    sstr = sstr + str.Substring(i, 1);
                }
            }
            return sstr;
        }

        //******************************************************************
        public static string GetDateTimeString(DateTime dt)
        {
            string s1;
            // Millisecond precision with four-digit year and 24-hour clock. The '/' and ':'
            // separators follow the current culture.
            s1 = dt.ToString("yyyy/MM/dd HH:mm:ss.fff");
            return s1;
        }
        //******************************************************************
        public static string GetDateTimeStringNoMsec(DateTime dt)
        {
            string s1;
            // Same layout as GetDateTimeString without the milliseconds.
            s1 = dt.ToString("yyyy/MM/dd HH:mm:ss");
            return s1;
        }

        //******************************************************************
        public static DateTime GetDateTimeFromString(string str)
        {
            DateTime dt;
            // The success flag is ignored. On failure TryParse sets dt to DateTime.MinValue, so
            // callers must treat that value as "not parsed".
            DateTime.TryParse(str, out dt);
            return dt;
        }
        //******************************************************************
        public static string GetDateTimeStringWithSpan(DateTime dt, double secpt, int dno)
        {
            string s1;
            // Time of sample number dno at a spacing of secpt seconds. A spacing of 0.5 and dno 7
            // give dt plus 3.5 seconds.
            double sec = dno * secpt;
            s1 = dt.AddSeconds(sec).ToString("yyyy/MM/dd HH:mm:ss.fff");
            return s1;
        }
        //******************************************************************
        //		積算設定関連
        //******************************************************************
        public static int GetIntervalCycleList(ComboBox lst)
        {
            // Adds 23 interval names in the order GetIntervalCycleValue maps to seconds and
            // returns INTERVAL_CYCLE_MAX, which equals that item count.
            lst.Items.Clear();
            lst.Items.Add("10sec");
            lst.Items.Add("12sec");
            lst.Items.Add("15sec");
            lst.Items.Add("20sec");
            lst.Items.Add("30sec");
            lst.Items.Add("60sec");
            lst.Items.Add("2min");
            lst.Items.Add("3min");
            lst.Items.Add("4min");
            lst.Items.Add("5min");
            lst.Items.Add("6min");
            lst.Items.Add("10min");
            lst.Items.Add("12min");
            lst.Items.Add("15min");
            lst.Items.Add("20min");
            lst.Items.Add("30min");
            lst.Items.Add("60min");
            lst.Items.Add("2hour");
            lst.Items.Add("3hour");
            lst.Items.Add("4hour");
            lst.Items.Add("6hour");
            lst.Items.Add("12hour");
            lst.Items.Add("24hour");
            return INTERVAL_CYCLE_MAX;
        }
        //******************************************************************
        public static int GetIntervalCycleValue(int index)
        {
            // Returns the interval in seconds for a list index, so index 6 gives 120 and index 22
            // gives 86,400. An index outside 0 to 22 falls back to 10, the same as index 0.
            int value = 10;
            switch (index)
            {
                case 0:
                    value = 10;
                    break;
                case 1:
                    value = 12;
                    break;
                case 2:
                    value = 15;
                    break;
                case 3:
                    value = 20;
                    break;
                case 4:
                    value = 30;
                    break;
                case 5:
                    value = 60;
                    break;
                case 6:
                    value = 2 * 60;
                    break;
                case 7:
                    value = 3 * 60;
                    break;
                case 8:
                    value = 4 * 60;
                    break;
                case 9:
                    value = 5 * 60;
                    break;
                case 10:
                    value = 6 * 60;
                    break;
                case 11:
                    value = 10 * 60;
                    break;
                case 12:
                    value = 12 * 60;
                    break;
                case 13:
                    value = 15 * 60;
                    break;
                case 14:
                    value = 20 * 60;
                    break;
                case 15:
                    value = 30 * 60;
                    break;
                case 16:
                    value = 1 * 3600;
                    break;
                case 17:
                    value = 2 * 3600;
                    break;
                case 18:
                    value = 3 * 3600;
                    break;
                case 19:
                    value = 4 * 3600;
                    break;
                case 20:
                    value = 6 * 3600;
                    break;
                case 21:
                    value = 12 * 3600;
                    break;
                case 22:
                    value = 24 * 3600;
                    break;
                default:
                    break;
            }
            return value;
        }
        //******************************************************************
        //		演算用関数
        //******************************************************************
        public static int GetMinDataInt(int data1, int data2)
        {
            // On a tie data2 is returned. Either choice gives the same number.
            if (data1 < data2)
            {
                return data1;
            }
            return data2;
        }
        //******************************************************************
        public static int GetMaxDataInt(int data1, int data2)
        {
            // On a tie data1 is returned.
            if (data1 < data2)
            {
                return data2;
            }
            return data1;
        }

        //******************************************************************
        public static double GetMinDataDbl(double data1, double data2)
        {
            // Any comparison with NaN is false, so a NaN in data1 returns data2, while a NaN in
            // data2 is returned as is.
            if (data1 < data2)
            {
                return data1;
            }
            return data2;
        }
        //******************************************************************
        public static double GetMaxDataDbl(double data1, double data2)
        {
            // As in GetMinDataDbl, a NaN in data1 returns data2 and a NaN in data2 comes back
            // unchanged.
            if (data1 < data2)
            {
                return data2;
            }
            return data1;
        }
        //******************************************************************
        public static int GetClipDataInt(int min, int data, int max)
        {
            int ret;
            // Limits data to the range min to max, so (0, 150, 100) returns 100 and (0, -5, 100)
            // returns 0. The lower bound is tested first.
            if (data < min)
            {
                ret = min;
            }
            else if (data > max)
            {
                ret = max;
            }
            else
            {
                ret = data;
            }
            return ret;
        }
        //******************************************************************
        public static int ToInt(double value)   //  int.MaxValue 2147483647 -2147483648
        {
            // Clamps before the cast, because converting an out-of-range double to int in an
            // unchecked context gives an unspecified result. 3e9 becomes 2147483647, and values in
            // range truncate toward zero, so -2.7 gives -2.
            if (value > int.MaxValue)
            {
                value = int.MaxValue;
            }
            if (value < int.MinValue)
            {
                value = int.MinValue;
            }
            return (int)value;
        }
        //******************************************************************
        //		対数計算
        public static int LogValueFromBaseWidth(double divsize, int index)
        {
            double value;
            // log10(index × 10) - 1 equals log10(index), scaled by divsize + 1 and truncated. With
            // divsize 99, index 1 gives 0, index 5 gives (int)69.9 = 69, and index 10 gives 100.
            value = Math.Log10(index * 10.0);
            return (int)((value - 1) * (divsize + 1));
        }
        //********************************************************************
        public static void SetRectangleXYSize(ref Rectangle rt, int x, int y, SizeF sz)
        {
            // The SizeF parts are truncated toward zero, so a width of 12.9 becomes 12.
            rt.X = x;
            rt.Y = y;
            rt.Width = (int)sz.Width;
            rt.Height = (int)sz.Height;
        }
        //********************************************************************
        public static bool CheckRectangleIn(Rectangle rt, int x, int y)
        {
            // All four edges count as inside, including X + Width and Y + Height.
            // Rectangle.Contains leaves those edges out.
            int xmin = rt.X;
            int xmax = rt.X + rt.Width;
            int ymin = rt.Y;
            int ymax = rt.Y + rt.Height;
            // With X 10 and Width 20, x values from 10 to 30 pass, so 31 columns are hit rather
            // than 20.
            if ((xmin <= x) && (x <= xmax))
            {
                if ((ymin <= y) && (y <= ymax))
                {
                    return true;
                }
            }
            return false;
        }
        //********************************************************************
        //		機器設定の入出力処理用
        //********************************************************************
        public static void StartSaveByte()
        {
            // Resets the write cursor and zero-fills the whole buffer. StringToBinary skips the
            // padding bytes instead of writing them, so only this clearing makes that padding read
            // back as zeros.
            SaveByteCount = 0;
            // This clears all BINARY_BUFF_MAX bytes on every call.
            for (int i = 0; i < BINARY_BUFF_MAX; i++)
            {
                Binarybuff[i] = 0;
            }
        }
        //********************************************************************
        public static void StartLoadByte()
        {
            // Resets only the read cursor. The buffer contents must already be in place from a
            // write run or a copy from a file.
            LoadByteCount = 0;
        }
        //********************************************************************
        public static void StringToBinary(string str)
        {
            int i;
            int strlen;
            string s1;
            byte[] bytes = new byte[128];
            strlen = str.Length;
            // Writes a fixed 128-byte record: 126 bytes of Shift-JIS text followed by a 2-byte
            // character count. Cutting the string to 63 characters keeps the encoded text at 126
            // bytes or fewer, since each character takes at most two bytes.
            if (strlen > 63)
            {
                s1 = str.Substring(0, 63);
            }
            else
            {
                s1 = str;
            }
            for (i = 0; i < 128; i++)
            {
                bytes[i] = 0;
            }
            bytes = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(s1);
            // The cursor advances 126 bytes whatever the text length, and bytes past the encoded
            // text keep whatever the buffer held. For "ABC", positions 0 to 2 receive the text and
            // positions 3 to 125 are left untouched.
            for (i = 0; i < 126; i++)
            {
                if (i < bytes.Length)
                {
                    Binarybuff[SaveByteCount] = bytes[i];
                }
                SaveByteCount++;
            }
            // The count stored is characters, not bytes, because StringFromBinary cuts the decoded
            // string by character count. BitConverter uses the machine's byte order, so "ABC"
            // stores 03 00 on a little-endian machine.
            Int16 slen = (Int16)s1.Length;
            bytes = BitConverter.GetBytes(slen);
            for (i = 0; i < 2; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }
        //********************************************************************
        public static void BoolToBinary(bool value)
        {
            int i;
            byte[] bytes = new byte[128];
            // Writes one byte: 1 for true and 0 for false.
            bytes = BitConverter.GetBytes(value);
            for (i = 0; i < 1; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }
        //********************************************************************
        public static void UshortToBinary(ushort value)
        {
            int i;
            byte[] bytes = new byte[128];
            // Writes 2 bytes in the machine's byte order.
            bytes = BitConverter.GetBytes(value);
            for (i = 0; i < 2; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }
        //********************************************************************
        public static void ShortToBinary(Int16 value)
        {
            int i;
            byte[] bytes = new byte[128];
            // Writes 2 bytes of the signed value. ShortFromBinary reads the same 2 bytes back.
            bytes = BitConverter.GetBytes(value);
            for (i = 0; i < 2; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }
        //********************************************************************
        public static void IntToBinary(int value)
        {
            int i;
            byte[] bytes = new byte[128];
            // Writes 4 bytes in the machine's byte order.
            bytes = BitConverter.GetBytes(value);
            for (i = 0; i < 4; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }
        //********************************************************************
        public static void DoubleToBinary(double value)
        {
            int i;
            byte[] bytes = new byte[128];
            // Writes the 8-byte IEEE 754 form, so the value reads back bit for bit, NaN and
            // infinities included.
            bytes = BitConverter.GetBytes(value);
            for (i = 0; i < 8; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }
        //********************************************************************
        public static void DateTimeToBinary(DateTime value)
        {
            int i;
            long ldate;
            byte[] bytes = new byte[128];
            // ToBinary packs the ticks and the Kind into one 64-bit value, so DateTimeFromBinary
            // restores both, not just the ticks.
            ldate = value.ToBinary();
            bytes = BitConverter.GetBytes(ldate);
            for (i = 0; i < 8; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }
        //********************************************************************
        public static void ColorToBinary(Color value)
        {
            int i;
            int rval;
            byte[] bytes = new byte[128];
            // Only the 32-bit ARGB value is stored, so a named color loses its name. For example,
            // Color.Red read back is not equal to Color.Red with ==, so compare read-back colors
            // with ToArgb.
            rval = value.ToArgb();
            bytes = BitConverter.GetBytes(rval);
            for (i = 0; i < 4; i++)
            {
                Binarybuff[SaveByteCount] = bytes[i];
                SaveByteCount++;
            }
        }


        //********************************************************************
        public static string StringFromBinary()
        {
            int i;
            Int16 strlen;
            string s1;
            byte[] bytes = new byte[128];
            // Reads the same 128-byte record that StringToBinary writes. The whole 126-byte text
            // area is decoded, and zero padding decodes to '\0' characters.
            for (i = 0; i < 126; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            // Decoding must finish before the next loop reuses the front of bytes for the length
            // field, or the first two text bytes would be overwritten.
            s1 = System.Text.Encoding.GetEncoding("shift_jis").GetString(bytes);
            for (i = 0; i < 2; i++)
            {
                // The 2-byte character count follows the text area, so the cursor ends 128 bytes
                // after where it started.
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            strlen = BitConverter.ToInt16(bytes, 0);
            // Cutting by character count removes the decoded padding. For "ABC" the decoded text
            // is "ABC" followed by 123 '\0' characters, and Substring(0, 3) keeps just "ABC".
            s1 = s1.Substring(0, strlen);
            return s1;
        }
        //********************************************************************
        public static bool BoolFromBinary()
        {
            int i;
            byte[] bytes = new byte[128];
            for (i = 0; i < 1; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            // Any nonzero byte reads as true.
            bool value = BitConverter.ToBoolean(bytes, 0);
            return value;
        }
        //********************************************************************
        public static UInt16 UshortFromBinary()
        {
            int i;
            byte[] bytes = new byte[128];
            for (i = 0; i < 2; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            // Reverses UshortToBinary, reading 2 bytes at the cursor.
            UInt16 value = BitConverter.ToUInt16(bytes, 0);
            return value;
        }
        //********************************************************************
        public static Int16 ShortFromBinary()
        {
            int i;
            byte[] bytes = new byte[128];
            for (i = 0; i < 2; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            // Reverses ShortToBinary, reading 2 bytes at the cursor.
            Int16 value = BitConverter.ToInt16(bytes, 0);
            return value;
        }
        //********************************************************************
        public static int IntFromBinary()
        {
            int i;
            byte[] bytes = new byte[128];
            for (i = 0; i < 4; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            // Reverses IntToBinary, reading 4 bytes at the cursor.
            int value = BitConverter.ToInt32(bytes, 0);
            return value;
        }
        //********************************************************************
        public static double DoubleFromBinary()
        {
            int i;
            byte[] bytes = new byte[128];
            for (i = 0; i < 8; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            // Reverses DoubleToBinary, reading 8 bytes at the cursor.
            double value = BitConverter.ToDouble(bytes, 0);
            return value;
        }
        //********************************************************************
        public static DateTime DateTimeFromBinary()
        {
            int i;
            byte[] bytes = new byte[128];
            for (i = 0; i < 8; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            long ldate = BitConverter.ToInt64(bytes, 0);
            // FromBinary restores the Kind stored by DateTimeToBinary.
            DateTime value = DateTime.FromBinary(ldate);
            return value;
        }
        //********************************************************************
        public static Color ColorFromBinary()
        {
            int i;
            byte[] bytes = new byte[128];
            for (i = 0; i < 4; i++)
            {
                bytes[i] = Binarybuff[LoadByteCount];
                LoadByteCount++;
            }
            int rval = BitConverter.ToInt32(bytes, 0);
            // FromArgb builds an unnamed color with the stored alpha, red, green and blue.
            Color value = Color.FromArgb(rval);
            return value;
        }
        //********************************************************************
        public static int GetSegnumFromBytenum(int bytenum)
        {
            double ddata;
            int segnum;
            // Rounds the byte count up to whole 128-byte segments and adds one. For example, 300
            // gives 3 + 1 = 4, 256 gives 2 + 1 = 3, and 0 gives 1.
            ddata = Math.Ceiling((double)bytenum / 128);
            segnum = (int)ddata + 1;
            return segnum;
        }
        //******************************************************************
        public static bool LoadFileHeadToString(string fname, int colmn, ref String str, ref string retmess)
        {
            // Reads up to colmn lines in Shift-JIS and joins them with CRLF. On any exception it
            // returns false and leaves the message in retmess, with str holding whatever was read
            // before the failure.
            retmess = "";
            str = "";
            try
            {
                string line;
                int count = 0;
                bool ret = false;
                // The using block closes the reader even when an exception jumps to the catch.
                using (StreamReader sr = new StreamReader(fname, System.Text.Encoding.GetEncoding("Shift_JIS")))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        // The empty-string test decides whether a separator is needed, so leading
                        // empty lines add nothing. The lines "", "" and "a" produce just "a".
                        if (str != "")
                        {
                            str = str + "\r\n" + line;
                        }
                        else
                        {
                            str = line;
                        }
                        count++;
                        // The count is checked after each line is added, so a colmn of 0 or less
                        // still reads one line.
                        if (count >= colmn)
                        {
                            break;
                        }
                    }
                }
                ret = true;
                return ret;
            }
            catch (System.Exception e)
            {
                // Only the message text is kept. The exception type and stack are dropped.
                retmess = e.Message;
                return false;
            }
        }
        //******************************************************************
        public static bool LoadFileHeadToListBox(string fname, int colmn, ListBox lst, ref string retmess)
        {
            retmess = "";
            // The list is cleared before the file is opened, so a failed read leaves it empty or
            // partly filled. As in LoadFileHeadToString, at least one line is read even when colmn
            // is 0 or less.
            lst.Items.Clear();
            try
            {
                string line;
                int count = 0;
                bool ret = false;
                using (StreamReader sr = new StreamReader(fname, System.Text.Encoding.GetEncoding("Shift_JIS")))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Empty lines are added as empty items, unlike the joined-string version.
                        lst.Items.Add(line);
                        count++;
                        if (count >= colmn)
                        {
                            break;
                        }
                    }
                }
                ret = true;
                return ret;
            }
            catch (System.Exception e)
            {
                retmess = e.Message;
                return false;
            }
        }
        //******************************************************************
        public static int GetXDataTypeList(ComboBox lst)
        {
            // Returns the item count. The item order matches enumXDataType.
            lst.Items.Clear();
            lst.Items.Add("日付時刻");
            lst.Items.Add("時間");
            return 2;
        }
        //******************************************************************
        public static int GetTimeTypeList(ComboBox lst)
        {
            // Returns the item count. The item order matches enumTimeType.
            lst.Items.Clear();
            lst.Items.Add("usec");
            lst.Items.Add("msec");
            lst.Items.Add("sec");
            lst.Items.Add("auto");
            return 4;
        }
        //******************************************************************
        public static void StartMStopWatch()
        {
            // Start does not reset the stopwatch, so elapsed time continues from any earlier
            // stopped run unless SaveMStopWatch(true) reset it. The snapshot count is cleared
            // here.
            MStopWatch.Start();
            MStopWatchSaveCount = 0;
        }
        //******************************************************************
        public static void SaveMStopWatch(bool stopon)
        {
            // Snapshots past the 32nd are dropped without notice.
            if (MStopWatchSaveCount >= MSTPWT_SAVE_MAX)  return; //        最大 32処理保存
            // The reading is cumulative since start, not the time since the previous snapshot.
            MStopWatchElapsemsec[MStopWatchSaveCount] = MStopWatch.ElapsedMilliseconds;
            MStopWatchSaveCount++;
            // Stopping and resetting makes the next StartMStopWatch begin at zero.
            if (stopon)
            {
                MStopWatch.Stop();
                MStopWatch.Reset();
            }
        }
        //******************************************************************
        public static void DisplayMStopWatch()
        {
            int i;
            long oldms;
            string str = "";
            oldms = 0;
            // Each line shows the cumulative time and the gap since the previous snapshot.
            // Snapshots of 120 and 450 give "120msec 120msec" and "450msec 330msec".
            for (i = 0; i < MStopWatchSaveCount; i++)
            {
                str = str + MStopWatchElapsemsec[i].ToString() + "msec ";
                str = str + (MStopWatchElapsemsec[i] - oldms).ToString() + "msec\r\n";
                oldms = MStopWatchElapsemsec[i];
            }
            MessageBox.Show(str, "測処理時間計測", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        //********************************************************************
        public static void SetNumericUpDown(NumericUpDown numeric, int value)
        {
            // Setting Value outside Minimum to Maximum throws ArgumentOutOfRangeException, so the
            // value is clamped to the nearer bound first.
            if (numeric.Minimum > value)
            {
                numeric.Value = numeric.Minimum;
            }
            else if (numeric.Maximum < value)
            {
                numeric.Value = numeric.Maximum;
            }
            else
            {
                numeric.Value = value;
            }
        }
        //**********************************************************************
        public static string ConvertToStringFromByte(byte[] byteArray)
        {
            int ii;
            // ASCII decoding turns every byte above 127 into '?'.
            string convertedString = Encoding.ASCII.GetString(byteArray);
            // The text ends at the first NUL, so the bytes 41 42 00 43 give "AB", and with no NUL
            // the whole array is returned.
            ii = convertedString.IndexOf('\0');
            if (ii < 0)
            {
                return convertedString;
            }
            return convertedString.Substring(0, ii);
        }
        //**********************************************************************
        public static void StrCpy(byte[] dstByte, byte[] srcByte)
        {
            int i;
            // Zero-filling first means any bytes not copied read as terminators.
            for (i = 0; i < dstByte.Length; i++)
            {
                dstByte[i] = 0;
            }
            // Copying stops after the first zero byte of the source, which is copied too, or when
            // the destination is full. A source longer than the destination with no zero leaves
            // the destination with no terminator.
            for (i = 0; i < srcByte.Length; i++)
            {
                if (i >= dstByte.Length)
                {
                    return;
                }
                dstByte[i] = srcByte[i];
                if (srcByte[i] == 0)
                {
                    return;
                }
            }
        }


        //********************************************************************
        public static string GetNowShortString()
        {
            string snow;
            DateTime dt;
            // Uses the stopwatch-based clock, then the culture's short date and short time
            // patterns.
            dt = GetDateTimeNow();
            snow = dt.ToShortDateString() + " " + dt.ToShortTimeString();
            return snow;
        }
        //********************************************************************
        public static string GetHmsStringFromSec(double sec)
        {
            long wsec, wmin, whour;
            // Splits into whole hours, minutes and seconds and keeps the fraction on the seconds.
            // 3725.25 gives "1:2:5.250". Minutes are not zero-padded, and hours are not wrapped at
            // 24.
            long ssec = (long)Math.Truncate(sec);
            wsec = ssec % 60;
            wmin = ((ssec - wsec) / 60) % 60;
            whour = (ssec - wsec - wmin * 60) / 3600;
            // Adding back sec - ssec puts the truncated fraction onto the seconds field.
            double swsec = wsec + (sec - ssec);
            string stime = whour.ToString() + ":" + wmin.ToString() + ":" + swsec.ToString("#0.000");
            return stime;
        }
        //********************************************************************
        public static string GetHmsStringWithUnitFromSec(double sec)
        {
            long wsec, wmin, whour;
            long ssec = (long)Math.Truncate(sec);
            wsec = ssec % 60;
            wmin = ((ssec - wsec) / 60) % 60;
            whour = (ssec - wsec - wmin * 60) / 3600;
            // The fraction is dropped rather than rounded, so 3725.9 gives "1h2m5s".
            string stime = whour.ToString() + "h" + wmin.ToString() + "m" + wsec.ToString() + "s";
            return stime;
        }
        //********************************************************************
        public static string TimeSpanToString(TimeSpan ts)
        {
            string str;
            // Hours, minutes and seconds are padded to two digits, so 1 day, 2 h, 3 min and 4 s
            // gives "1d 02h 03m 04s". Milliseconds are left out.
            str = string.Format("{0}d {1:D2}h {2:D2}m {3:D2}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            return str;
        }
        //********************************************************************
        public static string TimeSpanToStringNoDay(TimeSpan ts)
        {
            string str;
            // Days are folded into hours, so 1 day and 2 hours gives "26h 03m 04s".
            str = string.Format("{0}h {1:D2}m {2:D2}s", ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
            return str;
        }
        //********************************************************************
        //		日時演算処理
        //********************************************************************
        public static void InitialGetDateTime()
        {
            // A second call replaces StartDatetime while MainStopwatch keeps running from the
            // first call. GetDateTimeNow would then add the whole elapsed time to the new start.
            StartDatetime = DateTime.Now; //       演算用開始日時
            // Start has no effect on a stopwatch that is already running.
            MainStopwatch.Start();        //       初回からの経過時間計測
        }
        //********************************************************************
        public static DateTime GetDateTimeNow()
        {
            // Before InitialGetDateTime has run, StartDatetime is DateTime.MinValue and the
            // elapsed time is zero, so the result is DateTime.MinValue.
            TimeSpan ts = MainStopwatch.Elapsed;  //       初回からの経過時間
            DateTime dt = StartDatetime + ts;
            return dt;
        }
        //********************************************************************
        //		自動目盛と積算時間処理
        //********************************************************************
        public static double GetMaxRoundValue(double value)
        {
            int i;
            double ret;
            // Rounds value up to the next 1-2-5 step, for use as a scale maximum. Zero gives 1.
            if (value == 0)
            {
                ret = 1;
            }
            else if (value > 0)
            {
                // Positive values at or below 1e-12 all map to 1e-12.
                if (value <= DblPow[0])
                {
                    ret = DblPow[0];
                }
                else
                {
                    // This default covers values of 1e12 or more, which no decade pair below
                    // matches, so they return 1e12.
                    ret = DblPow[DBL_POW_NUM - 1];
                    for (i = 0; i <= DBL_POW_NUM - 2; i++)
                    {
                        // Inside the decade [10^k, 10^(k+1)), values below 2·10^k give 2·10^k,
                        // values below 5·10^k give 5·10^k, and the rest give 10^(k+1). So 1.3
                        // gives 2, 3.7 gives 5, 7 gives 10, and exactly 1 gives 2.
                        if ((DblPow[i] <= value) && (value < DblPow[i + 1]))
                        {
                            if ((DblPow[i] <= value) && (value < 2 * DblPow[i]))
                            {
                                ret = DblPow[i] * 2;
                            }
                            else if ((2 * DblPow[i] <= value) && (value < 5 * DblPow[i]))
                            {
                                ret = DblPow[i] * 5;
                            }
                            else
                            {
                                ret = DblPow[i] * 10;
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                // Negative values round upward, toward zero, onto a 1-2-5 step. For example, -7
                // gives -5, -3.7 gives -1, -2.5 gives -2, and values at or below -1e12 give -1e12.
                if (value <= (-DblPow[DBL_POW_NUM - 1]))
                {
                    ret = (-DblPow[DBL_POW_NUM - 1]);
                }
                else
                {
                    // Values between -1e-12 and 0 match no pair and keep this 0.
                    ret = 0;
                    for (i = DBL_POW_NUM - 1; i >= 1; i--)
                    {
                        if ((-DblPow[i] <= value) && (value < -DblPow[i - 1]))
                        {
                            if ((-DblPow[i] <= value) && (value < 5 * (-DblPow[i - 1])))
                            {
                                ret = (-DblPow[i - 1]) * 5;
                            }
                            else if ((5 * (-DblPow[i - 1]) <= value) && (value < 2 * (-DblPow[i - 1])))
                            {
                                ret = (-DblPow[i - 1]) * 2;
                            }
                            else
                            {
                                ret = (-DblPow[i - 1]);
                            }
                            break;
                        }
                    }
                }
            }
            return ret;
        }
        //********************************************************************
        public static double GetMinRoundValue(double value)
        {
            int i;
            double ret;
            // Rounds value down to a 1-2-5 step, for use as a scale minimum. Zero gives -1. Paired
            // with GetMaxRoundValue, data from 0.3 to 7.2 gets ends of 0.2 and 10.
            if (value == 0)
            {
                ret = -1;
            }
            else if (value > 0)
            {
                // Values of 1e12 or more return 1e12.
                if (value >= DblPow[DBL_POW_NUM - 1])
                {
                    ret = DblPow[DBL_POW_NUM - 1];
                }
                else
                {
                    // Inside the decade (10^(k-1), 10^k], values above 5·10^(k-1) give 5·10^(k-1),
                    // values above 2·10^(k-1) give 2·10^(k-1), and the rest give 10^(k-1). So 7
                    // gives 5, 3 gives 2, 1.5 gives 1, and exactly 10 gives 5.
                    ret = 0;
                    for (i = DBL_POW_NUM - 1; i >= 1; i--)
                    {
                        if ((DblPow[i] >= value) && (value > DblPow[i - 1]))
                        {
                            if ((DblPow[i] >= value) && (value > 5 * DblPow[i - 1]))
                            {
                                ret = DblPow[i - 1] * 5;
                            }
                            else if ((5 * DblPow[i - 1] >= value) && (value > 2 * DblPow[i - 1]))
                            {
                                ret = DblPow[i - 1] * 2;
                            }
                            else
                            {
                                ret = DblPow[i - 1];
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                if (value <= (-DblPow[DBL_POW_NUM - 1]))
                {
                    ret = (-DblPow[DBL_POW_NUM - 1]);
                }
                else
                {
                    // Negative values round downward, away from zero. For example, -1.5 gives -2,
                    // -3.7 gives -5, and -7 gives -10.
                    ret = (-DblPow[DBL_POW_NUM - 1]);
                    for (i = 0; i <= DBL_POW_NUM - 2; i++)
                    {
                        if ((-DblPow[i] >= value) && (value > -DblPow[i + 1]))
                        {
                            if ((-DblPow[i] >= value) && (value > 2 * (-DblPow[i])))
                            {
                                ret = (-DblPow[i]) * 2;
                            }
                            else if ((2 * (-DblPow[i]) >= value) && (value > 5 * (-DblPow[i])))
                            {
                                ret = (-DblPow[i]) * 5;
                            }
                            else
                            {
                                ret = (-DblPow[i]) * 10;
                            }
                            break;
                        }
                    }
                }
            }
            return ret;
        }
        //**********************************************************************
        public static string GetDirectoryFromPath(string path)
        {
            try
            {
                // Any exception from Path.GetDirectoryName is turned into an empty string.
                string dir = Path.GetDirectoryName(path);
                return dir;
            }
            catch (System.Exception)
            {
                return "";
            }
        }
        //**********************************************************************
        public static string GetFileNameFromPath(string path)
        {
            try
            {
                // Any exception from Path.GetFileName is turned into an empty string.
                string fname = Path.GetFileName(path);
                return fname;
            }
            catch (System.Exception)
            {
                return "";
            }
        }
        //**********************************************************************
        public static string GetFullPath(string directory, string filename)
        {
            int strlen;
            string str;
            string path = "";
            // An empty directory or file name returns an empty path instead of a partial one.
            if (directory == "")
            {
                return path;
            }
            if (filename == "")
            {
                return path;
            }
            strlen = directory.Length;
            // A separator is added only if the directory does not already end with a backslash. So
            // "logs" and "logs\" both join with "a.csv" to give "logs\a.csv".
            str = directory.Substring(strlen - 1, 1);
            if (str != "\\")
            {
                path = directory + "\\" + filename;
            }
            else
            {
                path = directory + filename;
            }
            return path;
        }

        //********************************************************************
        public static void GetHmsFromSec(double insec, out int hour, out int mini, out int sec)
        {
            long wsec, wmin, whour;
            // Uses the same split as GetHmsStringFromSec, dropping the fraction and leaving hours
            // unwrapped. 3725.9 gives hour 1, mini 2 and sec 5.
            long ssec = (long)Math.Truncate(insec);
            wsec = ssec % 60;
            wmin = ((ssec - wsec) / 60) % 60;
            whour = (ssec - wsec - wmin * 60) / 3600;
            hour = (int)whour;
            mini = (int)wmin;
            sec = (int)wsec;
        }
        //********************************************************************
        public static string ColorToString(Color col)
        {
            // Stores the color as the decimal text of its signed ARGB integer, so opaque white
            // becomes "-1".
            return col.ToArgb().ToString();
        }
        //********************************************************************
        public static Color StringToColor(string cstr)
        {
            int argb;
            // Text that does not parse gives 0 from StrToInt, which becomes fully transparent
            // black.
            argb = StrToInt(cstr);
            return Color.FromArgb(argb);
        }
        //********************************************************************
        public static string SubString(string str, int start, int len)
        {
            int strlen;
            strlen = str.Length;
            // Returns an empty string in every case where Substring would throw on a range past
            // the end. It never returns a shortened piece, so ("abc", 1, 5) gives "".
            if (strlen <= 0)
            {
                return "";
            }
            if (len <= 0)
            {
                return "";
            }
            if (start >= strlen)
            {
                return "";
            }
            // The whole requested length must fit, so the last valid start is strlen - len.
            if (start + len > strlen)
            {
                return "";
            }
            return str.Substring(start, len);
        }

        //******************************************************************
        public static int CheckTextFileDelimiter(string fname)
        {
            // Guesses the delimiter from the first 11 lines. It returns 0 when only commas appear
            // and 1 when only tabs appear, which are the codes GetFieldFromStringLine takes. It
            // returns -1 when both appear, when neither appears, or when the file cannot be read.
            try
            {
                string line;
                string[] fields;
                int count = 0;
                int ncomma = 0;
                int ntab = 0;
                using (StreamReader sr = new StreamReader(fname, System.Text.Encoding.GetEncoding("Shift_JIS")))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        // The check runs before the line is counted, so lines numbered 0 to 10 are
                        // examined, 11 in all.
                        if (count > 10)
                        {
                            break;
                        }
                        fields = line.Split(',');
                        // Split returns one more field than there are delimiters, so one is
                        // subtracted to count only the delimiters.
                        ncomma += fields.Length - 1;
                        fields = line.Split('\t');
                        ntab += fields.Length - 1;
                        count++;
                    }
                }
                // One tab anywhere in the sample blocks the comma result, even if commas are far
                // more frequent.
                if ((ncomma > 0) && (ntab == 0))
                {
                    return 0;
                }
                if ((ntab > 0) && (ncomma == 0))
                {
                    return 1;
                }
                return -1;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }
        //******************************************************************
        public static DateTime GetDateTimeCombo(ComboBox lst1, ComboBox lst2, ComboBox lst3, ComboBox lst4, ComboBox lst5, ComboBox lst6)
        {
            // Reverses SetDateTimeCombo, turning each SelectedIndex back into its value with the
            // same offsets GetDateTimeInputList uses.
            int iyear = lst1.SelectedIndex + 2000;
            int imonth = lst2.SelectedIndex + 1;
            int iday = lst3.SelectedIndex + 1;
            int ihour = lst4.SelectedIndex;
            int imin = lst5.SelectedIndex;
            int isec = lst6.SelectedIndex;
            // The day is cut to the length of the month, so day 31 in April becomes 30, and
            // February 29 in a non-leap year becomes 28. With no month selected the month becomes
            // 0, and DaysInMonth throws ArgumentOutOfRangeException.
            iday = Math.Min(iday, DateTime.DaysInMonth(iyear, imonth));
            string str = string.Format("{0}/{1}/{2} {3}:{4}:{5}", iyear, imonth, iday, ihour, imin, isec);
            // The result has DateTimeKind.Unspecified. An unselected hour, minute or second box
            // gives -1 here, which makes the constructor throw ArgumentOutOfRangeException.
            DateTime dt = new DateTime(iyear, imonth, iday, ihour, imin, isec);
            return dt;
        }
    }
}
