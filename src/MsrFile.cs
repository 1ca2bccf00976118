/*
 * Moves channel-group data between MsrChannel's static arrays and four file formats: csv text, a
 * dat binary whose header goes through MyCsBase's shared buffer, MAT Level 4 or Level 5 (each
 * Level 5 variable zlib-compressed on its own), and LabChart CFWB doubles. The savers read
 * MsrChannel.GDataChannel and DataChannel directly and write each value as stored. The loaders
 * keep one static header table per format, in which -1 marks a free entry. Open and Load both open
 * the file again by FileName, so the file must not change between the two calls. Every public
 * method catches all exceptions and reports failure as false or -1.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Labdaq7
{
    /// <summary>
    /// Data files (csv, own binary dat, mat Ver4/Ver7, LabChart bin) plus the print and text-save
    /// settings. Loading is two steps: OpenXxxFile reads the header into a free table entry and
    /// returns its handle; clsDataset.CreateDataSet(..., DSTYPE_xxx, handle, ...) then calls
    /// MsrChannel.CreateChannelGroupXxx (channels from the header) and LoadDataXxxFile (values).
    /// A channel's unit is saved as the symbol its values are in (MsrChannel.GetChannelDataSymbol).
    /// </summary>
    class MsrFile
    {
        /// <summary>
        /// Each of the five header tables has this many entries, so Register returns -1 once every
        /// entry of a table holds a handle.
        /// </summary>
        public const int FILE_HANDLE_MAX = 32;      //読込ファイルテーブル数
        /// <summary>
        /// The first string of every dat header; OpenLabdaqFile rejects any file whose first
        /// serialized string differs.
        /// </summary>
        const string LABDAQ_FILE_ID = "Labdaq7 data file";
        /// <summary>
        /// Used with InvariantCulture both when the csv StartTime is written and when it is parsed
        /// back with ParseExact, so the text round-trips to the millisecond. A start of
        /// 12:34:56.7891 is saved as 56.789, and the sub-millisecond part is lost.
        /// </summary>
        const string TEXT_DATETIME_FMT = "yyyy/MM/dd HH:mm:ss.fff";
        /// <summary>
        /// Encoding for the csv text and for the fixed LabChart name and unit fields; MAT variable
        /// names use ASCII instead.
        /// </summary>
        static Encoding SJis = Encoding.GetEncoding("Shift_JIS");

        //******************************************************************
        //		印刷設定
        //******************************************************************
        public struct stPrintConfig
        {
            public string Title;                //ファイル名欄のタイトル
            public int TimeUnit;                //時間軸シンボル (単位 UT_TIME)
            public double TimePitch;            //時間/div
            public double TimeMmPitch;          //mm/div (>0)
            public int FrequencyUnit;           //周波数軸シンボル (単位 UT_FREQ)
            public double FrequencyPitch;       //周波数/div
            public double FrequencyMmPitch;     //mm/div (>0)
            public int DateTimePitchIndex;      //日時軸 div 番号 (MyCsBase.GetDateTimeDivName)
            public double DateTimePitchSec;     //日時軸 秒/div
            public double DateTimeMmPitch;      //mm/div (>0)
        }
        public static stPrintConfig PrintConfig;

        //******************************************************************
        //		テキスト保存設定
        //******************************************************************
        public enum enumTextFileType
        {
            Csv = 0,        //テキストは csv のみ
        }
        public struct stSaveTextConfig
        {
            public enumTextFileType TextFileType;
            public double SamplingFreq;
            public int DataNum;                 //設定データ数 (保存は各チャンネルの DataNum まで)
            public int ChannelNum;              //保存対象チャンネル数 (AD + 演算)
            public bool XDataSaveOn;            //X列 (経過時間) を保存
            public bool[] ChannelOn;            //保存するチャンネル (初期値 全て未選択)
        }
        public static stSaveTextConfig SaveTextConfig;

        //******************************************************************
        //		読込ファイルテーブル
        //******************************************************************
        public struct stDataFileHeader
        {
            public int handle;                  //-1 = 空き
            public string FileName;
            public int CgType;                  //0 = 時間, 1 = 周波数
            public double Interval;             //sec (周波数は Hz)
            public DateTime StartTime;
            public int ChannelNum;
            public string[] Name;
            public string[] UnitName;
            public int[] DataNum;               //チャンネル毎データ数
            public bool XDataOn;                //text: X列あり, LabChart: 時間チャンネルあり
            public long DataOffset;             //dat, LabChart: データ開始byte, text: データ開始行
        }
        /// <summary>
        /// One table per format. A handle is an index into the table its Open call filled, and it
        /// means nothing in another table; the matching CreateChannelGroupXxx picks the table.
        /// </summary>
        public static stDataFileHeader[] LabdaqConfig = new stDataFileHeader[FILE_HANDLE_MAX];
        public static stDataFileHeader[] LoadTextConfig = new stDataFileHeader[FILE_HANDLE_MAX];
        public static stDataFileHeader[] MatlabHeader = new stDataFileHeader[FILE_HANDLE_MAX];
        public static stDataFileHeader[] LabChartHeader = new stDataFileHeader[FILE_HANDLE_MAX];
        public static stDataFileHeader[] EdfHdrBlockList = new stDataFileHeader[FILE_HANDLE_MAX];

        //初期値 (呼出し元の設定より先に必要なのでここで設定)
        static MsrFile()
        {
            int i;
            PrintConfig.Title = "";
            PrintConfig.TimeUnit = 3;                   //sec (UT_TIME の基本シンボル)
            PrintConfig.TimePitch = 1.0;
            PrintConfig.TimeMmPitch = 10.0;
            PrintConfig.FrequencyUnit = 0;              //Hz (UT_FREQ の基本シンボル)
            PrintConfig.FrequencyPitch = 1.0;
            PrintConfig.FrequencyMmPitch = 10.0;
            PrintConfig.DateTimePitchIndex = MyCsBase.DEF_DATETIME_DIV;
            PrintConfig.DateTimePitchSec = MyCsBase.GetDateTimeDivValue(MyCsBase.DEF_DATETIME_DIV);
            PrintConfig.DateTimeMmPitch = 10.0;

            // Sized to MsrChannel.CHANNEL_MAX (96). AutoSaveDataTextFile indexes it by channel
            // number, up to SaveTextConfig.ChannelNum clipped to the group's ChannelNum.
            SaveTextConfig.ChannelOn = new bool[96];

            // A default struct has handle 0, which would look like a used entry. Register only
            // takes entries whose handle is -1, so this loop is what makes every table start
            // empty.
            for (i = 0; i < FILE_HANDLE_MAX; i++)
            {
                LabdaqConfig[i].handle = -1;
                LoadTextConfig[i].handle = -1;
                MatlabHeader[i].handle = -1;
                LabChartHeader[i].handle = -1;
                EdfHdrBlockList[i].handle = -1;
            }
        }

        /// <summary>
        /// Allocates the three per-channel arrays with chnum entries. Every other field keeps its
        /// default, so CgType stays 0 (time axis) and DataNum counts start at 0 unless the reader
        /// changes them.
        /// </summary>
        static stDataFileHeader NewHeader(string fname, int chnum)
        {
            stDataFileHeader hdr = new stDataFileHeader();
            hdr.FileName = fname;
            hdr.ChannelNum = chnum;
            hdr.Name = new string[chnum];
            hdr.UnitName = new string[chnum];
            hdr.DataNum = new int[chnum];
            return hdr;
        }

        //空きテーブルに登録してハンドルを返す (空きなし -1)
        static int Register(stDataFileHeader[] table, stDataFileHeader hdr)
        {
            // The first free index wins and becomes the handle. The header struct is copied into
            // the table, so later changes to the caller's local copy do not reach the entry.
            int i;
            for (i = 0; i < FILE_HANDLE_MAX; i++)
            {
                if (table[i].handle == -1)
                {
                    hdr.handle = i;
                    table[i] = hdr;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The largest DataNum over the group's used channels, or 0 when ChannelNum is 0. The mat
        /// and LabChart savers use it as the row count.
        /// </summary>
        static int GetMaxDataNum(int cg)
        {
            int ch;
            int max = 0;
            for (ch = 0; ch < MsrChannel.GDataChannel[cg].ChannelNum; ch++)
                max = Math.Max(max, MsrChannel.DataChannel[cg, ch].DataNum);
            return max;
        }

        //秒の小数部を含む秒 (mat, LabChart の開始時刻)
        static double GetSecond(DateTime dt)
        {
            // Whole seconds plus the tick fraction; 12.345 s past the minute gives 12 + 0.345 =
            // 12.345.
            return dt.Second + (double)(dt.Ticks % TimeSpan.TicksPerSecond) / TimeSpan.TicksPerSecond;
        }

        static DateTime MakeDateTime(int y, int mo, int d, int h, int mi, double sec)
        {
            // The seconds are added as rounded ticks after the minute is built. Because of this, a
            // fractional value, or one that rounds up to 60.0, carries into the next minute
            // instead of failing in the DateTime constructor.
            return new DateTime(y, mo, d, h, mi, 0).AddTicks((long)Math.Round(sec * TimeSpan.TicksPerSecond));
        }

        //******************************************************************
        //		テキスト (csv)
        //		StartTime,日時 / Interval,値,sec|Hz / XData,0|1 / 名前行 / 単位行 / データ行
        //******************************************************************
        public static bool AutoSaveDataTextFile(string fname, bool autoSave, int cgHandle)
        {
            // autoSave: 自動保存では MsrToolChannel[].AutoSaveOn のチャンネルも加える
            int i, n, ch;
            // The first csv header lines are written in a fixed order (StartTime, Interval, XData,
            // names, units), and OpenTextFile reads them by position.
            int cg = cgHandle;
            int digits = clsSaveDataFile.AutoSaveConfig.SaveTextPrecision;
            double interval = MsrChannel.GDataChannel[cg].Interval;
            string xname, xunit, xfield;
            int[] chs = new int[MsrChannel.CHANNEL_MAX];                //保存するチャンネル
            string[] fields = new string[MsrChannel.CHANNEL_MAX];
            int chCount = 0;
            int rows = 0;
            // Channels beyond the configured save count or beyond the group's used channels are
            // never written.
            int chnum = Math.Min(SaveTextConfig.ChannelNum, MsrChannel.GDataChannel[cg].ChannelNum);
            // Any non-zero CgType is saved with "Hz". On load, only that exact unit text turns the
            // group back into a frequency group.
            if (MsrChannel.GDataChannel[cg].CgType != 0)
            {
                xname = "frequency";
                xunit = "Hz";
            }
            else
            {
                xname = "elapsed time";
                xunit = "sec";
            }
            for (ch = 0; ch < chnum; ch++)
            {
                // The row count is the largest DataNum among the selected channels only. If
                // nothing is selected, only the header lines are written.
                if (SaveTextConfig.ChannelOn[ch] || (autoSave && DaqControl.MsrToolChannel[ch].AutoSaveOn))
                {
                    chs[chCount] = ch;
                    chCount++;
                    rows = Math.Max(rows, MsrChannel.DataChannel[cg, ch].DataNum);
                }
            }

            try
            {
                using (StreamWriter sw = new StreamWriter(fname, false, SJis))
                {
                    sw.WriteLine("StartTime," + MsrChannel.GDataChannel[cg].StartTime.ToString(TEXT_DATETIME_FMT, CultureInfo.InvariantCulture));
                    // "R" writes a round-trip representation, so double.Parse in OpenTextFile
                    // gives back the same Interval.
                    sw.WriteLine("Interval," + interval.ToString("R") + "," + xunit);
                    if (SaveTextConfig.XDataSaveOn)
                        sw.WriteLine("XData,1");
                    else
                        sw.WriteLine("XData,0");

                    for (n = 0; n < chCount; n++)
                        fields[n] = MsrChannel.DataChannel[cg, chs[n]].Name;
                    // The name row and the unit row go through WriteTextLine like the data, so
                    // their first cell (the x name and x unit) appears only when the X column is
                    // saved. The XData line tells the reader whether to skip that first field.
                    WriteTextLine(sw, xname, fields, chCount);
                    for (n = 0; n < chCount; n++)
                        fields[n] = MsrChannel.GetChannelDataSymbol(cg, chs[n]);
                    WriteTextLine(sw, xunit, fields, chCount);

                    // The X value is interval * i, in seconds or in Hz; with interval 0.001 and i
                    // = 250 it is 0.25. Channels with fewer samples get empty cells from this row
                    // on.
                    for (i = 0; i < rows; i++)
                    {
                        for (n = 0; n < chCount; n++)
                        {
                            ch = chs[n];
                            if (i < MsrChannel.DataChannel[cg, ch].DataNum)
                                fields[n] = MyCsBase.FloatToStrByDigits(MsrChannel.DataChannel[cg, ch].DataDbl[i], digits);
                            else
                                fields[n] = "";
                        }
                        xfield = "";
                        if (SaveTextConfig.XDataSaveOn)
                            xfield = MyCsBase.FloatToStrByDigits(interval * i, digits);
                        WriteTextLine(sw, xfield, fields, chCount);
                    }
                }
            }
            catch (Exception)
            {
                // Any I/O or formatting failure lands here. Lines written before the failure stay
                // in the file.
                return false;
            }
            return true;
        }

        //csv 1行 (X列は XDataSaveOn の時だけ)
        static void WriteTextLine(StreamWriter sw, string xfield, string[] fields, int count)
        {
            int n;
            // The comma goes before every field except the first one of the line. With fields a
            // and b the line is "a,b" without the X column and "x,a,b" with it.
            if (SaveTextConfig.XDataSaveOn)
                sw.Write(xfield);
            for (n = 0; n < count; n++)
            {
                if (n > 0 || SaveTextConfig.XDataSaveOn)
                    sw.Write(',');
                sw.Write(fields[n]);
            }
            sw.WriteLine();
        }

        /// <summary>
        /// Reads the header of a text file written by AutoSaveDataTextFile into a free
        /// LoadTextConfig entry. Returns the handle, or -1 for a missing or malformed file.
        /// </summary>
        public static int OpenTextFile(string fname)
        {
            int i, ch, x, chnum;
            string[] lines, f0, f1, f2, names, units, f;
            stDataFileHeader hdr;
            try
            {
                // The whole file is read at once. A file with fewer than five lines, or header
                // lines without the expected fields, throws an index error, which returns -1
                // below.
                lines = File.ReadAllLines(fname, SJis);
                f0 = lines[0].Split(',');
                f1 = lines[1].Split(',');
                f2 = lines[2].Split(',');
                names = lines[3].Split(',');
                units = lines[4].Split(',');
                x = 0;
                // The X column is there only when the XData value is exactly "1". For example, a
                // names line "elapsed time,ch1,ch2" with XData,1 gives x = 1 and chnum = 2.
                if (f2[1] == "1")
                    x = 1;
                chnum = names.Length - x;
                // The units line must have exactly as many fields as the names line, and the
                // channel count must fit CHANNEL_MAX.
                if (f0[0] != "StartTime" || f1[0] != "Interval" || f2[0] != "XData"
                    || chnum < 1 || chnum > MsrChannel.CHANNEL_MAX || units.Length != names.Length)
                    return -1;

                hdr = NewHeader(fname, chnum);
                hdr.StartTime = DateTime.ParseExact(f0[1], TEXT_DATETIME_FMT, CultureInfo.InvariantCulture);
                hdr.Interval = double.Parse(f1[1]);
                // The third field of the Interval line is the x unit; anything other than "Hz"
                // leaves CgType at 0.
                if (f1[2] == "Hz")
                    hdr.CgType = 1;
                hdr.XDataOn = (x == 1);
                // For text files DataOffset is the index of the first data line, not a byte
                // position; LoadDataTextFile starts its loop there.
                hdr.DataOffset = 5;
                for (ch = 0; ch < chnum; ch++)
                {
                    hdr.Name[ch] = names[x + ch];
                    hdr.UnitName[ch] = units[x + ch];
                }
                // DataNum counts the non-empty cells in each channel's column. Cells past the end
                // of a short channel are empty, so a channel saved with 3 samples among 5 rows
                // counts 3.
                for (i = 5; i < lines.Length; i++)
                {
                    f = lines[i].Split(',');
                    for (ch = 0; ch < chnum; ch++)
                        if (x + ch < f.Length && f[x + ch] != "")
                            hdr.DataNum[ch]++;
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return Register(LoadTextConfig, hdr);
        }

        public static bool LoadDataTextFile(int handle, int cgHandle, out int rowNum)
        {
            int i, ch;
            string[] lines, f;
            // A copy of the table entry; this method does not change the table.
            stDataFileHeader hdr = LoadTextConfig[handle];
            int x = 0;
            if (hdr.XDataOn)
                x = 1;
            rowNum = 0;
            try
            {
                lines = File.ReadAllLines(hdr.FileName, SJis);
                // Empty cells are skipped, so each channel receives its values in row order with
                // no gaps. rowNum counts every line from DataOffset on, including lines without
                // values.
                for (i = (int)hdr.DataOffset; i < lines.Length; i++)
                {
                    f = lines[i].Split(',');
                    for (ch = 0; ch < hdr.ChannelNum; ch++)
                        if (x + ch < f.Length && f[x + ch] != "")
                            MsrChannel.AppendChannelData(cgHandle, ch, double.Parse(f[x + ch]), 0, 0);
                    rowNum++;
                }
            }
            catch (Exception)
            {
                // Values appended before a parse or read failure stay in the channel group.
                return false;
            }
            return true;
        }

        //******************************************************************
        //		独自バイナリ dat
        //		MyCsBase バッファ: ID, CgType, Interval, StartTime, ChannelNum, ch毎(名前, 単位, データ数)
        //		続いて ch 順に double データ
        //******************************************************************
        public static bool SaveLaBDAQDataFile(string fname, int cgHandle)
        {
            int i, ch;
            int cg = cgHandle;
            int chnum = MsrChannel.GDataChannel[cg].ChannelNum;
            try
            {
                // The header is serialized into MyCsBase's shared buffer first. Only the first
                // SaveByteCount bytes of that buffer are then written ahead of the data.
                MyCsBase.StartSaveByte();
                MyCsBase.StringToBinary(LABDAQ_FILE_ID);
                MyCsBase.IntToBinary(MsrChannel.GDataChannel[cg].CgType);
                MyCsBase.DoubleToBinary(MsrChannel.GDataChannel[cg].Interval);
                MyCsBase.DateTimeToBinary(MsrChannel.GDataChannel[cg].StartTime);
                MyCsBase.IntToBinary(chnum);
                for (ch = 0; ch < chnum; ch++)
                {
                    MyCsBase.StringToBinary(MsrChannel.DataChannel[cg, ch].Name);
                    // The unit is stored as the display symbol text. On load, it comes back as
                    // UnitName and is matched against known unit symbols by SetChannelUnitText.
                    MyCsBase.StringToBinary(MsrChannel.GetChannelDataSymbol(cg, ch));
                    MyCsBase.IntToBinary(MsrChannel.DataChannel[cg, ch].DataNum);
                }

                // The doubles follow the header channel by channel, each with exactly its own
                // DataNum values and no padding. Channels of different lengths therefore need no
                // fill, because the header records each count.
                using (BinaryWriter bw = new BinaryWriter(File.Create(fname)))
                {
                    bw.Write(MyCsBase.Binarybuff, 0, MyCsBase.SaveByteCount);
                    for (ch = 0; ch < chnum; ch++)
                        for (i = 0; i < MsrChannel.DataChannel[cg, ch].DataNum; i++)
                            bw.Write(MsrChannel.DataChannel[cg, ch].DataDbl[i]);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the header of a dat file written by SaveLaBDAQDataFile into a free LabdaqConfig
        /// entry. Returns the handle, or -1 for a missing or malformed file.
        /// </summary>
        public static int OpenLabdaqFile(string fname)
        {
            int ch, n, cgType, chnum;
            double interval;
            DateTime startTime;
            stDataFileHeader hdr;
            try
            {
                int len = 0;
                using (FileStream fs = File.OpenRead(fname))
                {
                    // Fills the shared buffer with at most BINARY_BUFF_MAX bytes, looping because
                    // Read may return fewer bytes than requested.
                    while (len < MyCsBase.BINARY_BUFF_MAX && (n = fs.Read(MyCsBase.Binarybuff, len, MyCsBase.BINARY_BUFF_MAX - len)) > 0)
                        len += n;
                }
                MyCsBase.StartLoadByte();
                // A file shorter than 128 bytes, or one whose first string is not the ID, is
                // refused before any other field is trusted.
                if (len < 128 || MyCsBase.StringFromBinary() != LABDAQ_FILE_ID)
                    return -1;
                cgType = MyCsBase.IntFromBinary();
                interval = MyCsBase.DoubleFromBinary();
                startTime = MyCsBase.DateTimeFromBinary();
                chnum = MyCsBase.IntFromBinary();
                // The channel count must be 1..CHANNEL_MAX before NewHeader allocates arrays of
                // that size.
                if (chnum < 1 || chnum > MsrChannel.CHANNEL_MAX)
                    return -1;
                hdr = NewHeader(fname, chnum);
                hdr.CgType = cgType;
                hdr.Interval = interval;
                hdr.StartTime = startTime;
                for (ch = 0; ch < chnum; ch++)
                {
                    hdr.Name[ch] = MyCsBase.StringFromBinary();
                    hdr.UnitName[ch] = MyCsBase.StringFromBinary();
                    hdr.DataNum[ch] = MyCsBase.IntFromBinary();
                }
                // If parsing the header consumed more bytes than were actually read, the header
                // was cut off, and the file is refused.
                if (MyCsBase.LoadByteCount > len)
                    return -1;
                // The header's byte length is where the first double starts, and
                // LoadDataLabdaqFile seeks straight to it.
                hdr.DataOffset = MyCsBase.LoadByteCount;
            }
            catch (Exception)
            {
                return -1;
            }
            return Register(LabdaqConfig, hdr);
        }

        public static bool LoadDataLabdaqFile(int handle, int cgHandle)
        {
            int i, ch;
            stDataFileHeader hdr = LabdaqConfig[handle];
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(hdr.FileName)))
                {
                    // Reading follows the save order: all of channel 0, then all of channel 1, and
                    // so on, each for its header DataNum.
                    br.BaseStream.Seek(hdr.DataOffset, SeekOrigin.Begin);
                    for (ch = 0; ch < hdr.ChannelNum; ch++)
                        for (i = 0; i < hdr.DataNum[ch]; i++)
                            MsrChannel.AppendChannelData(cgHandle, ch, br.ReadDouble(), 0, 0);
                }
            }
            catch (Exception)
            {
                return false;       //途中で切れたファイル等
            }
            return true;
        }

        //******************************************************************
        //		MATLAB mat  mode 0 = Level 4, mode 1 = Level 5 (Ver7, miCOMPRESSED)
        //		変数: interval, starttime (datevec), xunit, names, units, datanum, data (データ数 x ch)
        //******************************************************************
        const int MI_INT8 = 1;
        const int MI_UINT16 = 4;
        const int MI_INT32 = 5;
        const int MI_UINT32 = 6;
        const int MI_DOUBLE = 9;
        const int MI_MATRIX = 14;
        const int MI_COMPRESSED = 15;
        const int MI_UTF16 = 17;
        const int MX_CHAR_CLASS = 4;
        const int MX_DOUBLE_CLASS = 6;
        const int MAT_VAR_MAX = 32;     //読込む mat 変数の最大数

        /// <summary>
        /// One MAT variable in column-major order: element (r, c) sits at Re[c * Rows + r], and
        /// char matrices keep character codes as doubles.
        /// </summary>
        struct stMatVar
        {
            public string Name;
            public int Rows;
            public int Cols;
            public double[] Re;         //列優先 (文字は文字コード)
        }

        public static bool SaveDataMatlabFile(string fname, int matVersion, int cgHandle)
        {
            int i, ch;
            int cg = cgHandle;
            int chnum = MsrChannel.GDataChannel[cg].ChannelNum;
            int rows = GetMaxDataNum(cg);
            DateTime st = MsrChannel.GDataChannel[cg].StartTime;
            // Column-major with one column per channel, and rows equal to the longest channel. For
            // example, channels of 3 and 5 samples give rows 5; channel 1 fills indexes 5..9, and
            // indexes 3 and 4 of channel 0 stay 0.
            double[] data = new double[rows * chnum];
            double[] datanum = new double[chnum];
            string[] names = new string[chnum];
            string[] units = new string[chnum];
            string xunit = "sec";
            byte[] head;
            string text;
            if (MsrChannel.GDataChannel[cg].CgType != 0)
                xunit = "Hz";
            try
            {
                for (ch = 0; ch < chnum; ch++)
                {
                    datanum[ch] = MsrChannel.DataChannel[cg, ch].DataNum;
                    names[ch] = MsrChannel.DataChannel[cg, ch].Name;
                    units[ch] = MsrChannel.GetChannelDataSymbol(cg, ch);
                    for (i = 0; i < MsrChannel.DataChannel[cg, ch].DataNum; i++)
                        data[ch * rows + i] = MsrChannel.DataChannel[cg, ch].DataDbl[i];
                }
                using (BinaryWriter bw = new BinaryWriter(File.Create(fname)))
                {
                    // Only Level 5 gets the 128-byte file header. A Level 4 file starts directly
                    // with its first variable, and ReadMatFile tells the two apart by bytes
                    // 126..127.
                    if (matVersion == 1)
                    {
                        head = new byte[128];
                        text = "MATLAB 5.0 MAT-file, Platform: PCWIN64, Created on: "
                            + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
                        // The descriptive text fills bytes 0..115, padded with spaces. Bytes
                        // 116..124 stay 0, and bytes 124..125 carry the version little-endian.
                        for (i = 0; i < 116; i++)
                        {
                            if (i < text.Length)
                                head[i] = (byte)text[i];
                            else
                                head[i] = (byte)' ';
                        }
                        head[125] = 0x01;       //version 0x0100
                        // The 'I','M' pair at 126..127 is the byte-order mark that ReadMatFile
                        // checks to choose the Level 5 path.
                        head[126] = (byte)'I';
                        head[127] = (byte)'M';
                        bw.Write(head);
                    }
                    WriteMatVar(bw, matVersion, "interval", 1, 1, new double[] { MsrChannel.GDataChannel[cg].Interval }, false);
                    // Year, month, day, hour, minute and fractional seconds, which OpenMatlabFile
                    // passes to MakeDateTime.
                    WriteMatVar(bw, matVersion, "starttime", 1, 6, new double[] { st.Year, st.Month, st.Day, st.Hour, st.Minute, GetSecond(st) }, false);
                    WriteMatText(bw, matVersion, "xunit", new string[] { xunit });
                    WriteMatText(bw, matVersion, "names", names);
                    WriteMatText(bw, matVersion, "units", units);
                    // Keeps each channel's real length, so the loader ignores the zero fill of
                    // shorter columns in data.
                    WriteMatVar(bw, matVersion, "datanum", 1, chnum, datanum, false);
                    WriteMatVar(bw, matVersion, "data", rows, chnum, data, false);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //文字列配列を空白詰めの char 行列で書く
        static void WriteMatText(BinaryWriter bw, int version, string name, string[] str)
        {
            int r, c;
            // The matrix has one row per string and is as wide as the longest string, padded with
            // spaces. {"ab","c"} gives cols 2 and re = [a, c, b, ' '], stored column-major;
            // GetMatText trims the padding again.
            int cols = 0;
            double[] re;
            for (r = 0; r < str.Length; r++)
                cols = Math.Max(cols, str[r].Length);
            re = new double[str.Length * cols];
            for (r = 0; r < str.Length; r++)
            {
                for (c = 0; c < cols; c++)
                {
                    if (c < str[r].Length)
                        re[c * str.Length + r] = str[r][c];
                    else
                        re[c * str.Length + r] = ' ';
                }
            }
            WriteMatVar(bw, version, name, str.Length, cols, re, true);
        }

        static int Pad8(int n)
        {
            // Rounds up to a multiple of 8: 5 becomes 8, 8 stays 8, and 0 stays 0.
            return (n + 7) & ~7;
        }

        static void WriteMatVar(BinaryWriter bw, int version, string name, int rows, int cols, double[] re, bool isChar)
        {
            int i, mopt, mxClass, miType, dataLen;
            byte[] nameBytes = Encoding.ASCII.GetBytes(name);
            if (isChar)
            {
                mopt = 1;
                mxClass = MX_CHAR_CLASS;
                miType = MI_UINT16;
                dataLen = re.Length * 2;
            }
            else
            {
                mopt = 0;
                mxClass = MX_DOUBLE_CLASS;
                miType = MI_DOUBLE;
                dataLen = re.Length * 8;
            }
            // Level 4 header: type, rows, cols, imaginary flag and name length including the NUL.
            // Type 1 marks a text matrix, whose values are still written as doubles.
            if (version == 0)
            {
                // Level 4: type(MOPT) mrows ncols imagf namlen, 名前+NUL, 列優先 double
                bw.Write(mopt);
                bw.Write(rows);
                bw.Write(cols);
                bw.Write(0);
                bw.Write(nameBytes.Length + 1);
                bw.Write(nameBytes);
                bw.Write((byte)0);
                for (i = 0; i < re.Length; i++)
                    bw.Write(re[i]);
                return;
            }

            // Level 5: miMATRIX (flags, dims, name, real) を zlib 圧縮して miCOMPRESSED に入れる
            MemoryStream ms = new MemoryStream();
            BinaryWriter mw = new BinaryWriter(ms);
            mw.Write(MI_MATRIX);
            // Byte size of the miMATRIX body: flags element 16, dims element 16, name tag 8 plus
            // the padded name, and data tag 8 plus the padded data. For "interval" as a 1x1 double
            // this is 16 + 16 + 8 + 8 + 8 + 8 = 64.
            mw.Write(16 + 16 + 8 + Pad8(nameBytes.Length) + 8 + Pad8(dataLen));
            mw.Write(MI_UINT32);
            mw.Write(8);
            mw.Write(mxClass);
            mw.Write(0);
            mw.Write(MI_INT32);
            mw.Write(8);
            mw.Write(rows);
            mw.Write(cols);
            mw.Write(MI_INT8);
            mw.Write(nameBytes.Length);
            mw.Write(nameBytes);
            // Pads the name, and below it the data, to an 8-byte boundary, which the size written
            // above already counts.
            mw.Write(new byte[Pad8(nameBytes.Length) - nameBytes.Length]);
            mw.Write(miType);
            mw.Write(dataLen);
            for (i = 0; i < re.Length; i++)
            {
                if (isChar)
                    mw.Write((ushort)re[i]);
                else
                    mw.Write(re[i]);
            }
            mw.Write(new byte[Pad8(dataLen) - dataLen]);
            mw.Flush();

            // Each variable is compressed on its own and stored as one miCOMPRESSED element, whose
            // length is the compressed byte count.
            byte[] z = ZlibCompress(ms.ToArray());
            bw.Write(MI_COMPRESSED);
            bw.Write(z.Length);
            bw.Write(z);
        }

        //zlib = ヘッダ 78 9C + deflate + Adler-32 (big endian)
        static byte[] ZlibCompress(byte[] src)
        {
            int i;
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0x78);
            ms.WriteByte(0x9C);
            using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true))
                ds.Write(src, 0, src.Length);
            // Adler-32 over the uncompressed bytes. For the single byte 1, a = 2 and b = 2, so
            // adler = 0x00020002.
            uint a = 1, b = 0;
            for (i = 0; i < src.Length; i++)
            {
                a = (a + src[i]) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = (b << 16) | a;
            // Written high byte first, after the deflate data.
            for (i = 3; i >= 0; i--)
                ms.WriteByte((byte)(adler >> (8 * i)));
            return ms.ToArray();
        }

        //mat ファイルの数値・文字変数を vars に読み, 変数の数を返す (形式違いは例外)
        static int ReadMatFile(string fname, stMatVar[] vars)
        {
            int i, p, type, len, imagf, namlen;
            int num = 0;
            byte[] inner;
            stMatVar v;
            byte[] b = File.ReadAllBytes(fname);
            // A file of at least 128 bytes with 'I','M' at 126..127 is read as Level 5; anything
            // else is parsed as Level 4.
            if (b.Length >= 128 && b[126] == 'I' && b[127] == 'M')
            {
                p = 128;
                while (p + 8 <= b.Length)
                {
                    type = BitConverter.ToInt32(b, p);
                    len = BitConverter.ToInt32(b, p + 4);
                    p += 8;
                    if (type == MI_COMPRESSED)
                    {
                        // Skips the 2-byte zlib header. DeflateStream reads only raw deflate data,
                        // so the header must not reach it.
                        using (MemoryStream outMs = new MemoryStream())
                        using (DeflateStream ds = new DeflateStream(new MemoryStream(b, p + 2, len - 2), CompressionMode.Decompress))
                        {
                            ds.CopyTo(outMs);
                            inner = outMs.ToArray();
                        }
                        // The decompressed buffer starts with its own miMATRIX tag, so the matrix
                        // body begins at offset 8.
                        if (BitConverter.ToInt32(inner, 0) == MI_MATRIX)
                            num = ReadMatMatrix(inner, 8, vars, num);
                        // Compressed elements are not padded, so the next tag starts right after
                        // len bytes. Uncompressed elements below are padded to 8.
                        p += len;
                    }
                    else
                    {
                        if (type == MI_MATRIX)
                            num = ReadMatMatrix(b, p, vars, num);
                        p += Pad8(len);
                    }
                }
                return num;
            }

            // Level 4 (little endian, double, 実数のみ)
            p = 0;
            while (p < b.Length)
            {
                v = new stMatVar();
                type = BitConverter.ToInt32(b, p);
                v.Rows = BitConverter.ToInt32(b, p + 4);
                v.Cols = BitConverter.ToInt32(b, p + 8);
                imagf = BitConverter.ToInt32(b, p + 12);
                namlen = BitConverter.ToInt32(b, p + 16);
                // The size check uses long so that rows * cols * 8 cannot overflow. Only types 0
                // and 1 (little-endian doubles, numeric or text) without an imaginary part are
                // accepted, and anything else throws so that the caller returns -1.
                if ((type != 0 && type != 1) || imagf != 0 || v.Rows < 0 || v.Cols < 0 || namlen < 1
                    || (long)v.Rows * v.Cols * 8 + namlen > b.Length - p - 20)
                    throw new InvalidDataException();
                // namlen counts the closing NUL, so one byte fewer is decoded.
                v.Name = Encoding.ASCII.GetString(b, p + 20, namlen - 1);
                p += 20 + namlen;
                v.Re = new double[v.Rows * v.Cols];
                for (i = 0; i < v.Re.Length; i++, p += 8)
                    v.Re[i] = BitConverter.ToDouble(b, p);
                num = SetMatVar(vars, num, v);
            }
            return num;
        }

        //同じ名前は置き換え, 新しい名前は追加 (MAT_VAR_MAX を超える分は読まない). 変数の数を返す
        static int SetMatVar(stMatVar[] vars, int num, stMatVar v)
        {
            int i;
            for (i = 0; i < num; i++)
            {
                // A name seen again replaces the earlier variable, so the last one in the file
                // wins.
                if (vars[i].Name == v.Name)
                {
                    vars[i] = v;
                    return num;
                }
            }
            // After MAT_VAR_MAX distinct names, further variables are dropped without an error.
            if (num < MAT_VAR_MAX)
            {
                vars[num] = v;
                num++;
            }
            return num;
        }

        //名前で変数を探す (無ければ例外)
        static stMatVar GetMatVar(stMatVar[] vars, int num, string name)
        {
            int i;
            for (i = 0; i < num; i++)
            {
                if (vars[i].Name == name)
                    return vars[i];
            }
            // A missing variable throws, which makes OpenMatlabFile return -1 and
            // LoadDataMatlabFile return false.
            throw new InvalidDataException();
        }

        //Level 5 のタグ (small data element 形式も)
        static int ReadMatTag(byte[] b, ref int p, out int len, out int data)
        {
            int type = BitConverter.ToInt32(b, p);
            // Small data element: a non-zero upper half of the first word is the byte count, and
            // the data sits in the next 4 bytes. For a 4-character name the word is 0x00040001
            // (len 4, type 1), and p advances 8.
            if ((type >> 16) != 0)
            {
                len = type >> 16;
                data = p + 4;
                p += 8;
                return type & 0xFFFF;
            }
            len = BitConverter.ToInt32(b, p + 4);
            data = p + 8;
            // In the long form, p moves past the data padded to 8, which puts it on the next
            // sub-element tag.
            p = data + Pad8(len);
            return type;
        }

        //miMATRIX の中身 (p = 最初のサブ要素) の実数・文字 2次元配列を読み, 変数の数を返す
        static int ReadMatMatrix(byte[] b, int p, stMatVar[] vars, int num)
        {
            int i, len, d, cls, type;
            stMatVar v = new stMatVar();
            ReadMatTag(b, ref p, out len, out d);
            // The class is the low byte of the array flags. Variables other than double or char
            // are skipped and leave the count unchanged.
            cls = b[d];
            if (cls != MX_DOUBLE_CLASS && cls != MX_CHAR_CLASS)
                return num;
            ReadMatTag(b, ref p, out len, out d);
            // Only 2-D arrays (two int32 dims, 8 bytes) are read; higher-dimensional arrays are
            // skipped.
            if (len != 8)
                return num;
            v.Rows = BitConverter.ToInt32(b, d);
            v.Cols = BitConverter.ToInt32(b, d + 4);
            ReadMatTag(b, ref p, out len, out d);
            v.Name = Encoding.ASCII.GetString(b, d, len);
            // Only the real part is read; UINT16 and UTF16 data become character codes, and other
            // numeric types throw.
            type = ReadMatTag(b, ref p, out len, out d);
            v.Re = new double[v.Rows * v.Cols];
            for (i = 0; i < v.Re.Length; i++)
            {
                if (type == MI_DOUBLE)
                    v.Re[i] = BitConverter.ToDouble(b, d + 8 * i);
                else if (type == MI_UINT16 || type == MI_UTF16)
                    v.Re[i] = BitConverter.ToUInt16(b, d + 2 * i);
                else
                    throw new InvalidDataException();
            }
            return SetMatVar(vars, num, v);
        }

        //char 行列の1行 (末尾空白除く)
        static string GetMatText(stMatVar v, int row)
        {
            int c;
            StringBuilder sb = new StringBuilder();
            for (c = 0; c < v.Cols; c++)
                sb.Append((char)v.Re[c * v.Rows + row]);
            // Removes the padding spaces added by WriteMatText. A name that really ends in spaces
            // loses them too.
            return sb.ToString().TrimEnd(' ');
        }

        /// <summary>
        /// Reads the header of a mat file (Ver4 or Ver7) written by SaveDataMatlabFile into a free
        /// MatlabHeader entry. Returns the handle, or -1 for a missing or malformed file.
        /// </summary>
        public static int OpenMatlabFile(string fname)
        {
            int ch, num, chnum;
            double[] t;
            stMatVar[] vars = new stMatVar[MAT_VAR_MAX];
            stMatVar datanum, data, names, units;
            stDataFileHeader hdr;
            try
            {
                num = ReadMatFile(fname, vars);
                datanum = GetMatVar(vars, num, "datanum");
                data = GetMatVar(vars, num, "data");
                // The channel count comes from the length of datanum, and data must have exactly
                // that many columns.
                chnum = datanum.Re.Length;
                if (chnum < 1 || chnum > MsrChannel.CHANNEL_MAX || data.Cols != chnum)
                    return -1;
                hdr = NewHeader(fname, chnum);
                hdr.Interval = GetMatVar(vars, num, "interval").Re[0];
                t = GetMatVar(vars, num, "starttime").Re;
                // The first five date parts are truncated to int, and the seconds stay fractional.
                hdr.StartTime = MakeDateTime((int)t[0], (int)t[1], (int)t[2], (int)t[3], (int)t[4], t[5]);
                if (GetMatText(GetMatVar(vars, num, "xunit"), 0) == "Hz")
                    hdr.CgType = 1;
                names = GetMatVar(vars, num, "names");
                units = GetMatVar(vars, num, "units");
                for (ch = 0; ch < chnum; ch++)
                {
                    hdr.Name[ch] = GetMatText(names, ch);
                    hdr.UnitName[ch] = GetMatText(units, ch);
                    // A datanum entry larger than data.Rows is clipped, so the loader never
                    // indexes past its column.
                    hdr.DataNum[ch] = Math.Min((int)datanum.Re[ch], data.Rows);
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return Register(MatlabHeader, hdr);
        }

        public static bool LoadDataMatlabFile(int handle, int cgHandle)
        {
            int i, ch, num;
            stMatVar[] vars = new stMatVar[MAT_VAR_MAX];
            stMatVar data;
            stDataFileHeader hdr = MatlabHeader[handle];
            try
            {
                // The whole file is parsed again. Channel ch's column starts at ch * data.Rows,
                // and only the first DataNum[ch] values are appended.
                num = ReadMatFile(hdr.FileName, vars);
                data = GetMatVar(vars, num, "data");
                for (ch = 0; ch < hdr.ChannelNum; ch++)
                    for (i = 0; i < hdr.DataNum[ch]; i++)
                        MsrChannel.AppendChannelData(cgHandle, ch, data.Re[ch * data.Rows + i], 0, 0);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //******************************************************************
        //		LabChart バイナリ (CFWB)  mode 0 = 時間チャンネルあり, mode 1 = なし
        //		ファイルヘッダ 68byte, チャンネルヘッダ 96byte/ch, double データ (サンプル毎 ch 順)
        //******************************************************************
        public static bool SaveDataLabChartFile(string fname, int xMode, int cgHandle)
        {
            int i, ch;
            int cg = cgHandle;
            int chnum = MsrChannel.GDataChannel[cg].ChannelNum;
            int rows = GetMaxDataNum(cg);
            double interval = MsrChannel.GDataChannel[cg].Interval;
            DateTime st = MsrChannel.GDataChannel[cg].StartTime;
            int timeChannel = 0;
            if (xMode == 0)
                timeChannel = 1;
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Create(fname)))
                {
                    // File header, 68 bytes: "CFWB" 4, version 4, secsPerTick 8, five int date
                    // parts 20, seconds 8, trigger 8, then channels, samples, time-channel flag
                    // and format, 4 each.
                    bw.Write(Encoding.ASCII.GetBytes("CFWB"));
                    bw.Write(1);                        //Version
                    bw.Write(interval);                 //secsPerTick
                    bw.Write(st.Year);
                    bw.Write(st.Month);
                    bw.Write(st.Day);
                    bw.Write(st.Hour);
                    bw.Write(st.Minute);
                    bw.Write(GetSecond(st));
                    bw.Write(0.0);                      //trigger
                    bw.Write(chnum);
                    // The sample count is the longest channel, and every channel is written with
                    // this many values.
                    bw.Write(rows);                     //SamplesPerChannel
                    bw.Write(timeChannel);              //TimeChannel
                    bw.Write(1);                        //DataFormat 1 = double
                    for (ch = 0; ch < chnum; ch++)
                    {
                        // Channel header, 96 bytes: name 32, unit 32, then scale, offset, DataMax
                        // and DataMin as doubles (8 each).
                        bw.Write(GetFixedBytes(MsrChannel.DataChannel[cg, ch].Name, 32));
                        bw.Write(GetFixedBytes(MsrChannel.GetChannelDataSymbol(cg, ch), 32));
                        bw.Write(1.0);                  //scale
                        bw.Write(0.0);                  //offset
                        bw.Write(MsrChannel.DataChannel[cg, ch].DataMax);
                        bw.Write(MsrChannel.DataChannel[cg, ch].DataMin);
                    }
                    for (i = 0; i < rows; i++)
                    {
                        // With xMode 0, each sample row starts with its time, interval * i, before
                        // the channel values; that time is not counted in chnum.
                        if (xMode == 0)
                            bw.Write(interval * i);
                        // データ数の少ないチャンネルは 0 で埋める
                        for (ch = 0; ch < chnum; ch++)
                        {
                            if (i < MsrChannel.DataChannel[cg, ch].DataNum)
                                bw.Write(MsrChannel.DataChannel[cg, ch].DataDbl[i]);
                            else
                                bw.Write(0.0);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //NUL 詰め固定長 Shift_JIS
        static byte[] GetFixedBytes(string str, int size)
        {
            byte[] fixedBytes = new byte[size];
            byte[] bytes = SJis.GetBytes(str);
            // At most size - 1 bytes are copied, so the field always ends with a NUL. A 40-byte
            // name keeps 31 bytes.
            Array.Copy(bytes, fixedBytes, Math.Min(bytes.Length, size - 1));
            return fixedBytes;
        }

        static string GetStringFromFixedBytes(byte[] bytes)
        {
            int n;
            // The text ends at the first NUL, or at the field end if there is none.
            for (n = 0; n < bytes.Length; n++)
            {
                if (bytes[n] == 0)
                    break;
            }
            return SJis.GetString(bytes, 0, n);
        }

        /// <summary>
        /// Reads the header of a LabChart binary file (double data) into a free LabChartHeader
        /// entry. Returns the handle, or -1 for a missing or malformed file.
        /// </summary>
        public static int OpenLabChartFile(string fname)
        {
            int ch, y, mo, d, h, mi, chnum, samples, timeChannel, format;
            double interval, sec;
            stDataFileHeader hdr;
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(fname)))
                {
                    // Only version 1 is accepted, and below that only format 1 (double); other
                    // formats return -1.
                    if (Encoding.ASCII.GetString(br.ReadBytes(4)) != "CFWB" || br.ReadInt32() != 1)
                        return -1;
                    interval = br.ReadDouble();
                    y = br.ReadInt32();
                    mo = br.ReadInt32();
                    d = br.ReadInt32();
                    h = br.ReadInt32();
                    mi = br.ReadInt32();
                    sec = br.ReadDouble();
                    br.ReadDouble();                    //trigger
                    chnum = br.ReadInt32();
                    samples = br.ReadInt32();
                    timeChannel = br.ReadInt32();
                    format = br.ReadInt32();
                    if (chnum < 1 || chnum > MsrChannel.CHANNEL_MAX || samples < 0 || format != 1)
                        return -1;
                    hdr = NewHeader(fname, chnum);
                    hdr.Interval = interval;
                    hdr.StartTime = MakeDateTime(y, mo, d, h, mi, sec);
                    hdr.XDataOn = (timeChannel == 1);
                    for (ch = 0; ch < chnum; ch++)
                    {
                        hdr.Name[ch] = GetStringFromFixedBytes(br.ReadBytes(32));
                        hdr.UnitName[ch] = GetStringFromFixedBytes(br.ReadBytes(32));
                        br.ReadBytes(32);               //scale, offset, RangeHigh, RangeLow
                        // CFWB has one sample count for the file, so every channel gets the same
                        // DataNum. The group stays a time group (CgType 0).
                        hdr.DataNum[ch] = samples;
                    }
                    // Data starts after 68 + 96 * chnum bytes; for 2 channels that is byte 260.
                    hdr.DataOffset = br.BaseStream.Position;
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return Register(LabChartHeader, hdr);
        }

        public static bool LoadDataLabChartFile(int handle, int cgHandle)
        {
            int i, ch;
            stDataFileHeader hdr = LabChartHeader[handle];
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(hdr.FileName)))
                {
                    br.BaseStream.Seek(hdr.DataOffset, SeekOrigin.Begin);
                    // Rows are interleaved: an optional time value is read and discarded, then one
                    // double per channel in channel order.
                    for (i = 0; i < hdr.DataNum[0]; i++)
                    {
                        if (hdr.XDataOn)
                            br.ReadDouble();
                        for (ch = 0; ch < hdr.ChannelNum; ch++)
                            MsrChannel.AppendChannelData(cgHandle, ch, br.ReadDouble(), 0, 0);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
