using System;
using System.Collections.Generic;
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
        public const int FILE_HANDLE_MAX = 32;      //読込ファイルテーブル数
        const string LABDAQ_FILE_ID = "Labdaq7 data file";
        const string TEXT_DATETIME_FMT = "yyyy/MM/dd HH:mm:ss.fff";
        static readonly Encoding SJis = Encoding.GetEncoding("Shift_JIS");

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
        public static stPrintConfig PrintConfig = new stPrintConfig
        {
            Title = "",
            TimeUnit = 3,                       //sec (UT_TIME の基本シンボル)
            TimePitch = 1.0,
            TimeMmPitch = 10.0,
            FrequencyUnit = 0,                  //Hz (UT_FREQ の基本シンボル)
            FrequencyPitch = 1.0,
            FrequencyMmPitch = 10.0,
            DateTimePitchIndex = MyCsBase.DEF_DATETIME_DIV,
            DateTimePitchSec = MyCsBase.GetDateTimeDivValue(MyCsBase.DEF_DATETIME_DIV),
            DateTimeMmPitch = 10.0,
        };

        //******************************************************************
        //		テキスト保存設定
        //******************************************************************
        public enum enumTextFileType
        {
            Csv = 0,        //SheetCtrl.enumTextFileDelimiter と同じ順
            Tab = 1,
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
        public static stSaveTextConfig SaveTextConfig = new stSaveTextConfig { ChannelOn = new bool[96] };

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
            public int Delimiter;               //text: 0 = ',' 1 = tab
            public bool XDataOn;                //text: X列あり, LabChart: 時間チャンネルあり
            public long DataOffset;             //dat, LabChart: データ開始byte, text: データ開始行
        }
        public static stDataFileHeader[] LabdaqConfig = NewTable();
        public static stDataFileHeader[] LoadTextConfig = NewTable();
        public static stDataFileHeader[] MatlabHeader = NewTable();
        public static stDataFileHeader[] LabChartHeader = NewTable();
        public static stDataFileHeader[] EdfHdrBlockList = NewTable();

        static stDataFileHeader[] NewTable()
        {
            stDataFileHeader[] table = new stDataFileHeader[FILE_HANDLE_MAX];
            for (int i = 0; i < FILE_HANDLE_MAX; i++)
                table[i].handle = -1;
            return table;
        }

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
            for (int i = 0; i < FILE_HANDLE_MAX; i++)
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

        static int GetMaxDataNum(int cg)
        {
            int max = 0;
            for (int ch = 0; ch < MsrChannel.GDataChannel[cg].ChannelNum; ch++)
                max = Math.Max(max, MsrChannel.DataChannel[cg, ch].DataNum);
            return max;
        }

        //秒の小数部を含む秒 (mat, LabChart の開始時刻)
        static double GetSecond(DateTime dt)
        {
            return dt.Second + (double)(dt.Ticks % TimeSpan.TicksPerSecond) / TimeSpan.TicksPerSecond;
        }

        static DateTime MakeDateTime(int y, int mo, int d, int h, int mi, double sec)
        {
            return new DateTime(y, mo, d, h, mi, 0).AddTicks((long)Math.Round(sec * TimeSpan.TicksPerSecond));
        }

        //******************************************************************
        //		テキスト (csv / tab)
        //		StartTime,日時 / Interval,値,sec|Hz / XData,0|1 / 名前行 / 単位行 / データ行
        //******************************************************************
        public static bool AutoSaveDataTextFile(string fname, bool autoSave, int cgHandle)
        {
            // autoSave: 自動保存では MsrToolChannel[].AutoSaveOn のチャンネルも加える
            int cg = cgHandle;
            string dl = (SaveTextConfig.TextFileType == enumTextFileType.Tab) ? "\t" : ",";
            int digits = clsSaveDataFile.AutoSaveConfig.SaveTextPrecision;
            bool freq = MsrChannel.GDataChannel[cg].CgType != 0;
            double interval = MsrChannel.GDataChannel[cg].Interval;
            List<int> chs = new List<int>();
            int rows = 0;
            int chnum = Math.Min(SaveTextConfig.ChannelNum, MsrChannel.GDataChannel[cg].ChannelNum);
            for (int ch = 0; ch < chnum; ch++)
            {
                if (SaveTextConfig.ChannelOn[ch] || (autoSave && DaqControl.MsrToolChannel[ch].AutoSaveOn))
                {
                    chs.Add(ch);
                    rows = Math.Max(rows, MsrChannel.DataChannel[cg, ch].DataNum);
                }
            }

            try
            {
                using (StreamWriter sw = new StreamWriter(fname, false, SJis))
                {
                    sw.WriteLine("StartTime" + dl + MsrChannel.GDataChannel[cg].StartTime.ToString(TEXT_DATETIME_FMT, CultureInfo.InvariantCulture));
                    sw.WriteLine("Interval" + dl + interval.ToString("R") + dl + (freq ? "Hz" : "sec"));
                    sw.WriteLine("XData" + dl + (SaveTextConfig.XDataSaveOn ? "1" : "0"));

                    List<string> names = new List<string>();
                    List<string> units = new List<string>();
                    if (SaveTextConfig.XDataSaveOn)
                    {
                        names.Add(freq ? "frequency" : "elapsed time");
                        units.Add(freq ? "Hz" : "sec");
                    }
                    foreach (int ch in chs)
                    {
                        names.Add(MsrChannel.DataChannel[cg, ch].Name);
                        units.Add(MsrChannel.GetChannelDataSymbol(cg, ch));
                    }
                    sw.WriteLine(string.Join(dl, names));
                    sw.WriteLine(string.Join(dl, units));

                    List<string> fields = new List<string>();
                    for (int i = 0; i < rows; i++)
                    {
                        fields.Clear();
                        if (SaveTextConfig.XDataSaveOn)
                            fields.Add(MyCsBase.FloatToStrByDigits(interval * i, digits));
                        foreach (int ch in chs)
                        {
                            if (i < MsrChannel.DataChannel[cg, ch].DataNum)
                                fields.Add(MyCsBase.FloatToStrByDigits(MsrChannel.DataChannel[cg, ch].DataDbl[i], digits));
                            else
                                fields.Add("");
                        }
                        sw.WriteLine(string.Join(dl, fields));
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the header of a text file written by AutoSaveDataTextFile into a free
        /// LoadTextConfig entry. Returns the handle, or -1 for a missing or malformed file.
        /// </summary>
        public static int OpenTextFile(string fname)
        {
            stDataFileHeader hdr;
            try
            {
                string[] lines = File.ReadAllLines(fname, SJis);
                int dl = lines[0].StartsWith("StartTime\t") ? 1 : 0;
                char dc = (dl == 1) ? '\t' : ',';
                string[] f0 = lines[0].Split(dc);
                string[] f1 = lines[1].Split(dc);
                string[] f2 = lines[2].Split(dc);
                string[] names = lines[3].Split(dc);
                string[] units = lines[4].Split(dc);
                int x = (f2[1] == "1") ? 1 : 0;
                int chnum = names.Length - x;
                if (f0[0] != "StartTime" || f1[0] != "Interval" || f2[0] != "XData"
                    || chnum < 1 || chnum > MsrChannel.CHANNEL_MAX || units.Length != names.Length)
                    return -1;

                hdr = NewHeader(fname, chnum);
                hdr.StartTime = DateTime.ParseExact(f0[1], TEXT_DATETIME_FMT, CultureInfo.InvariantCulture);
                hdr.Interval = double.Parse(f1[1]);
                hdr.CgType = (f1[2] == "Hz") ? 1 : 0;
                hdr.Delimiter = dl;
                hdr.XDataOn = (x == 1);
                hdr.DataOffset = 5;
                for (int ch = 0; ch < chnum; ch++)
                {
                    hdr.Name[ch] = names[x + ch];
                    hdr.UnitName[ch] = units[x + ch];
                }
                for (int i = 5; i < lines.Length; i++)
                {
                    string[] f = lines[i].Split(dc);
                    for (int ch = 0; ch < chnum; ch++)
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
            stDataFileHeader hdr = LoadTextConfig[handle];
            char dc = (hdr.Delimiter == 1) ? '\t' : ',';
            int x = hdr.XDataOn ? 1 : 0;
            rowNum = 0;
            try
            {
                string[] lines = File.ReadAllLines(hdr.FileName, SJis);
                for (int i = (int)hdr.DataOffset; i < lines.Length; i++)
                {
                    string[] f = lines[i].Split(dc);
                    for (int ch = 0; ch < hdr.ChannelNum; ch++)
                        if (x + ch < f.Length && f[x + ch] != "")
                            MsrChannel.AppendChannelData(cgHandle, ch, double.Parse(f[x + ch]), 0, 0);
                    rowNum++;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //******************************************************************
        //		独自バイナリ dat
        //		MyCsBase バッファ: ID, [byte数+TlDevice設定], [byte数+DaqControl設定],
        //		CgType, Interval, StartTime, ChannelNum, ch毎(名前, 単位, データ数)
        //		続いて ch 順に double データ
        //******************************************************************
        public static bool SaveLaBDAQDataFile(string fname, int cgHandle)
        {
            int cg = cgHandle;
            int chnum = MsrChannel.GDataChannel[cg].ChannelNum;
            try
            {
                MyCsBase.StartSaveByte();
                MyCsBase.StringToBinary(LABDAQ_FILE_ID);
                // 測定条件の記録 (MsrUnit の単位表は Binarybuff に収まらないので入れない)
                ConfigBlockToBinary(TlDevice.ConfigToBytebuff);
                ConfigBlockToBinary(DaqControl.ConfigToBytebuff);
                MyCsBase.IntToBinary(MsrChannel.GDataChannel[cg].CgType);
                MyCsBase.DoubleToBinary(MsrChannel.GDataChannel[cg].Interval);
                MyCsBase.DateTimeToBinary(MsrChannel.GDataChannel[cg].StartTime);
                MyCsBase.IntToBinary(chnum);
                for (int ch = 0; ch < chnum; ch++)
                {
                    MyCsBase.StringToBinary(MsrChannel.DataChannel[cg, ch].Name);
                    MyCsBase.StringToBinary(MsrChannel.GetChannelDataSymbol(cg, ch));
                    MyCsBase.IntToBinary(MsrChannel.DataChannel[cg, ch].DataNum);
                }

                using (BinaryWriter bw = new BinaryWriter(File.Create(fname)))
                {
                    bw.Write(MyCsBase.Binarybuff, 0, MyCsBase.SaveByteCount);
                    for (int ch = 0; ch < chnum; ch++)
                        for (int i = 0; i < MsrChannel.DataChannel[cg, ch].DataNum; i++)
                            bw.Write(MsrChannel.DataChannel[cg, ch].DataDbl[i]);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //byte数 (後から書込) + 設定ブロック
        static void ConfigBlockToBinary(Func<int> configToBytebuff)
        {
            int pos = MyCsBase.SaveByteCount;
            MyCsBase.IntToBinary(0);
            int bytes = configToBytebuff();
            BitConverter.GetBytes(bytes).CopyTo(MyCsBase.Binarybuff, pos);
        }

        /// <summary>
        /// Reads the header of a dat file written by SaveLaBDAQDataFile into a free LabdaqConfig
        /// entry. The recorded device settings are skipped, not restored. Returns the handle, or
        /// -1 for a missing or malformed file.
        /// </summary>
        public static int OpenLabdaqFile(string fname)
        {
            stDataFileHeader hdr;
            try
            {
                int len = 0;
                int n;
                using (FileStream fs = File.OpenRead(fname))
                {
                    while (len < MyCsBase.BINARY_BUFF_MAX && (n = fs.Read(MyCsBase.Binarybuff, len, MyCsBase.BINARY_BUFF_MAX - len)) > 0)
                        len += n;
                }
                MyCsBase.StartLoadByte();
                if (len < 128 || MyCsBase.StringFromBinary() != LABDAQ_FILE_ID)
                    return -1;
                for (int i = 0; i < 2; i++)
                {
                    n = MyCsBase.IntFromBinary();       //TlDevice設定, DaqControl設定 は読み飛ばす
                    MyCsBase.LoadByteCount += n;
                }
                int cgType = MyCsBase.IntFromBinary();
                double interval = MyCsBase.DoubleFromBinary();
                DateTime startTime = MyCsBase.DateTimeFromBinary();
                int chnum = MyCsBase.IntFromBinary();
                if (chnum < 1 || chnum > MsrChannel.CHANNEL_MAX)
                    return -1;
                hdr = NewHeader(fname, chnum);
                hdr.CgType = cgType;
                hdr.Interval = interval;
                hdr.StartTime = startTime;
                for (int ch = 0; ch < chnum; ch++)
                {
                    hdr.Name[ch] = MyCsBase.StringFromBinary();
                    hdr.UnitName[ch] = MyCsBase.StringFromBinary();
                    hdr.DataNum[ch] = MyCsBase.IntFromBinary();
                }
                if (MyCsBase.LoadByteCount > len)
                    return -1;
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
            stDataFileHeader hdr = LabdaqConfig[handle];
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(hdr.FileName)))
                {
                    br.BaseStream.Seek(hdr.DataOffset, SeekOrigin.Begin);
                    for (int ch = 0; ch < hdr.ChannelNum; ch++)
                        for (int i = 0; i < hdr.DataNum[ch]; i++)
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

        class MatVar
        {
            public int Rows;
            public int Cols;
            public double[] Re;         //列優先 (文字は文字コード)
        }

        public static bool SaveDataMatlabFile(string fname, int matVersion, int cgHandle)
        {
            int cg = cgHandle;
            int chnum = MsrChannel.GDataChannel[cg].ChannelNum;
            int rows = GetMaxDataNum(cg);
            DateTime st = MsrChannel.GDataChannel[cg].StartTime;
            double[] data = new double[rows * chnum];
            double[] datanum = new double[chnum];
            string[] names = new string[chnum];
            string[] units = new string[chnum];
            try
            {
                for (int ch = 0; ch < chnum; ch++)
                {
                    datanum[ch] = MsrChannel.DataChannel[cg, ch].DataNum;
                    names[ch] = MsrChannel.DataChannel[cg, ch].Name;
                    units[ch] = MsrChannel.GetChannelDataSymbol(cg, ch);
                    for (int i = 0; i < MsrChannel.DataChannel[cg, ch].DataNum; i++)
                        data[ch * rows + i] = MsrChannel.DataChannel[cg, ch].DataDbl[i];
                }
                using (BinaryWriter bw = new BinaryWriter(File.Create(fname)))
                {
                    if (matVersion == 1)
                    {
                        byte[] head = new byte[128];
                        string text = "MATLAB 5.0 MAT-file, Platform: PCWIN64, Created on: "
                            + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
                        for (int i = 0; i < 116; i++)
                            head[i] = (byte)((i < text.Length) ? text[i] : ' ');
                        head[125] = 0x01;       //version 0x0100
                        head[126] = (byte)'I';
                        head[127] = (byte)'M';
                        bw.Write(head);
                    }
                    WriteMatVar(bw, matVersion, "interval", 1, 1, new double[] { MsrChannel.GDataChannel[cg].Interval }, false);
                    WriteMatVar(bw, matVersion, "starttime", 1, 6, new double[] { st.Year, st.Month, st.Day, st.Hour, st.Minute, GetSecond(st) }, false);
                    WriteMatText(bw, matVersion, "xunit", new string[] { (MsrChannel.GDataChannel[cg].CgType != 0) ? "Hz" : "sec" });
                    WriteMatText(bw, matVersion, "names", names);
                    WriteMatText(bw, matVersion, "units", units);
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
            int cols = 0;
            foreach (string s in str)
                cols = Math.Max(cols, s.Length);
            double[] re = new double[str.Length * cols];
            for (int r = 0; r < str.Length; r++)
                for (int c = 0; c < cols; c++)
                    re[c * str.Length + r] = (c < str[r].Length) ? str[r][c] : ' ';
            WriteMatVar(bw, version, name, str.Length, cols, re, true);
        }

        static int Pad8(int n)
        {
            return (n + 7) & ~7;
        }

        static void WriteMatVar(BinaryWriter bw, int version, string name, int rows, int cols, double[] re, bool isChar)
        {
            byte[] nameBytes = Encoding.ASCII.GetBytes(name);
            if (version == 0)
            {
                // Level 4: type(MOPT) mrows ncols imagf namlen, 名前+NUL, 列優先 double
                bw.Write(isChar ? 1 : 0);
                bw.Write(rows);
                bw.Write(cols);
                bw.Write(0);
                bw.Write(nameBytes.Length + 1);
                bw.Write(nameBytes);
                bw.Write((byte)0);
                foreach (double d in re)
                    bw.Write(d);
                return;
            }

            // Level 5: miMATRIX (flags, dims, name, real) を zlib 圧縮して miCOMPRESSED に入れる
            int dataLen = re.Length * (isChar ? 2 : 8);
            MemoryStream ms = new MemoryStream();
            BinaryWriter mw = new BinaryWriter(ms);
            mw.Write(MI_MATRIX);
            mw.Write(16 + 16 + 8 + Pad8(nameBytes.Length) + 8 + Pad8(dataLen));
            mw.Write(MI_UINT32);
            mw.Write(8);
            mw.Write(isChar ? MX_CHAR_CLASS : MX_DOUBLE_CLASS);
            mw.Write(0);
            mw.Write(MI_INT32);
            mw.Write(8);
            mw.Write(rows);
            mw.Write(cols);
            mw.Write(MI_INT8);
            mw.Write(nameBytes.Length);
            mw.Write(nameBytes);
            mw.Write(new byte[Pad8(nameBytes.Length) - nameBytes.Length]);
            mw.Write(isChar ? MI_UINT16 : MI_DOUBLE);
            mw.Write(dataLen);
            foreach (double d in re)
            {
                if (isChar)
                    mw.Write((ushort)d);
                else
                    mw.Write(d);
            }
            mw.Write(new byte[Pad8(dataLen) - dataLen]);
            mw.Flush();

            byte[] z = ZlibCompress(ms.ToArray());
            bw.Write(MI_COMPRESSED);
            bw.Write(z.Length);
            bw.Write(z);
        }

        //zlib = ヘッダ 78 9C + deflate + Adler-32 (big endian)
        static byte[] ZlibCompress(byte[] src)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0x78);
            ms.WriteByte(0x9C);
            using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true))
                ds.Write(src, 0, src.Length);
            uint a = 1, b = 0;
            foreach (byte x in src)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = (b << 16) | a;
            for (int i = 3; i >= 0; i--)
                ms.WriteByte((byte)(adler >> (8 * i)));
            return ms.ToArray();
        }

        //mat ファイルの数値・文字変数を読む (形式違いは例外)
        static Dictionary<string, MatVar> ReadMatFile(string fname)
        {
            byte[] b = File.ReadAllBytes(fname);
            Dictionary<string, MatVar> vars = new Dictionary<string, MatVar>();
            int p;
            if (b.Length >= 128 && b[126] == 'I' && b[127] == 'M')
            {
                p = 128;
                while (p + 8 <= b.Length)
                {
                    int type = BitConverter.ToInt32(b, p);
                    int len = BitConverter.ToInt32(b, p + 4);
                    p += 8;
                    if (type == MI_COMPRESSED)
                    {
                        byte[] inner;
                        using (MemoryStream outMs = new MemoryStream())
                        using (DeflateStream ds = new DeflateStream(new MemoryStream(b, p + 2, len - 2), CompressionMode.Decompress))
                        {
                            ds.CopyTo(outMs);
                            inner = outMs.ToArray();
                        }
                        if (BitConverter.ToInt32(inner, 0) == MI_MATRIX)
                            ReadMatMatrix(inner, 8, vars);
                        p += len;
                    }
                    else
                    {
                        if (type == MI_MATRIX)
                            ReadMatMatrix(b, p, vars);
                        p += Pad8(len);
                    }
                }
                return vars;
            }

            // Level 4 (little endian, double, 実数のみ)
            p = 0;
            while (p < b.Length)
            {
                MatVar v = new MatVar();
                int type = BitConverter.ToInt32(b, p);
                v.Rows = BitConverter.ToInt32(b, p + 4);
                v.Cols = BitConverter.ToInt32(b, p + 8);
                int imagf = BitConverter.ToInt32(b, p + 12);
                int namlen = BitConverter.ToInt32(b, p + 16);
                if ((type != 0 && type != 1) || imagf != 0 || v.Rows < 0 || v.Cols < 0 || namlen < 1
                    || (long)v.Rows * v.Cols * 8 + namlen > b.Length - p - 20)
                    throw new InvalidDataException();
                string name = Encoding.ASCII.GetString(b, p + 20, namlen - 1);
                p += 20 + namlen;
                v.Re = new double[v.Rows * v.Cols];
                for (int i = 0; i < v.Re.Length; i++, p += 8)
                    v.Re[i] = BitConverter.ToDouble(b, p);
                vars[name] = v;
            }
            return vars;
        }

        //Level 5 のタグ (small data element 形式も)
        static int ReadMatTag(byte[] b, ref int p, out int len, out int data)
        {
            int type = BitConverter.ToInt32(b, p);
            if ((type >> 16) != 0)
            {
                len = type >> 16;
                data = p + 4;
                p += 8;
                return type & 0xFFFF;
            }
            len = BitConverter.ToInt32(b, p + 4);
            data = p + 8;
            p = data + Pad8(len);
            return type;
        }

        //miMATRIX の中身 (p = 最初のサブ要素) の実数・文字 2次元配列を読む
        static void ReadMatMatrix(byte[] b, int p, Dictionary<string, MatVar> vars)
        {
            int len, d;
            MatVar v = new MatVar();
            ReadMatTag(b, ref p, out len, out d);
            int cls = b[d];
            if (cls != MX_DOUBLE_CLASS && cls != MX_CHAR_CLASS)
                return;
            ReadMatTag(b, ref p, out len, out d);
            if (len != 8)
                return;
            v.Rows = BitConverter.ToInt32(b, d);
            v.Cols = BitConverter.ToInt32(b, d + 4);
            ReadMatTag(b, ref p, out len, out d);
            string name = Encoding.ASCII.GetString(b, d, len);
            int type = ReadMatTag(b, ref p, out len, out d);
            v.Re = new double[v.Rows * v.Cols];
            for (int i = 0; i < v.Re.Length; i++)
            {
                if (type == MI_DOUBLE)
                    v.Re[i] = BitConverter.ToDouble(b, d + 8 * i);
                else if (type == MI_UINT16 || type == MI_UTF16)
                    v.Re[i] = BitConverter.ToUInt16(b, d + 2 * i);
                else
                    throw new InvalidDataException();
            }
            vars[name] = v;
        }

        //char 行列の1行 (末尾空白除く)
        static string GetMatText(MatVar v, int row)
        {
            StringBuilder sb = new StringBuilder();
            for (int c = 0; c < v.Cols; c++)
                sb.Append((char)v.Re[c * v.Rows + row]);
            return sb.ToString().TrimEnd(' ');
        }

        /// <summary>
        /// Reads the header of a mat file (Ver4 or Ver7) written by SaveDataMatlabFile into a free
        /// MatlabHeader entry. Returns the handle, or -1 for a missing or malformed file.
        /// </summary>
        public static int OpenMatlabFile(string fname)
        {
            stDataFileHeader hdr;
            try
            {
                Dictionary<string, MatVar> vars = ReadMatFile(fname);
                MatVar datanum = vars["datanum"];
                int chnum = datanum.Re.Length;
                if (chnum < 1 || chnum > MsrChannel.CHANNEL_MAX || vars["data"].Cols != chnum)
                    return -1;
                hdr = NewHeader(fname, chnum);
                hdr.Interval = vars["interval"].Re[0];
                double[] t = vars["starttime"].Re;
                hdr.StartTime = MakeDateTime((int)t[0], (int)t[1], (int)t[2], (int)t[3], (int)t[4], t[5]);
                hdr.CgType = (GetMatText(vars["xunit"], 0) == "Hz") ? 1 : 0;
                for (int ch = 0; ch < chnum; ch++)
                {
                    hdr.Name[ch] = GetMatText(vars["names"], ch);
                    hdr.UnitName[ch] = GetMatText(vars["units"], ch);
                    hdr.DataNum[ch] = Math.Min((int)datanum.Re[ch], vars["data"].Rows);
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
            stDataFileHeader hdr = MatlabHeader[handle];
            try
            {
                MatVar data = ReadMatFile(hdr.FileName)["data"];
                for (int ch = 0; ch < hdr.ChannelNum; ch++)
                    for (int i = 0; i < hdr.DataNum[ch]; i++)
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
            int cg = cgHandle;
            int chnum = MsrChannel.GDataChannel[cg].ChannelNum;
            int rows = GetMaxDataNum(cg);
            double interval = MsrChannel.GDataChannel[cg].Interval;
            DateTime st = MsrChannel.GDataChannel[cg].StartTime;
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Create(fname)))
                {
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
                    bw.Write(rows);                     //SamplesPerChannel
                    bw.Write((xMode == 0) ? 1 : 0);     //TimeChannel
                    bw.Write(1);                        //DataFormat 1 = double
                    for (int ch = 0; ch < chnum; ch++)
                    {
                        bw.Write(GetFixedBytes(MsrChannel.DataChannel[cg, ch].Name, 32));
                        bw.Write(GetFixedBytes(MsrChannel.GetChannelDataSymbol(cg, ch), 32));
                        bw.Write(1.0);                  //scale
                        bw.Write(0.0);                  //offset
                        bw.Write(MsrChannel.DataChannel[cg, ch].DataMax);
                        bw.Write(MsrChannel.DataChannel[cg, ch].DataMin);
                    }
                    for (int i = 0; i < rows; i++)
                    {
                        if (xMode == 0)
                            bw.Write(interval * i);
                        // データ数の少ないチャンネルは 0 で埋める
                        for (int ch = 0; ch < chnum; ch++)
                            bw.Write((i < MsrChannel.DataChannel[cg, ch].DataNum) ? MsrChannel.DataChannel[cg, ch].DataDbl[i] : 0.0);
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
            Array.Copy(bytes, fixedBytes, Math.Min(bytes.Length, size - 1));
            return fixedBytes;
        }

        static string GetStringFromFixedBytes(byte[] bytes)
        {
            int n = Array.IndexOf(bytes, (byte)0);
            return SJis.GetString(bytes, 0, (n < 0) ? bytes.Length : n);
        }

        /// <summary>
        /// Reads the header of a LabChart binary file (double data) into a free LabChartHeader
        /// entry. Returns the handle, or -1 for a missing or malformed file.
        /// </summary>
        public static int OpenLabChartFile(string fname)
        {
            stDataFileHeader hdr;
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(fname)))
                {
                    if (Encoding.ASCII.GetString(br.ReadBytes(4)) != "CFWB" || br.ReadInt32() != 1)
                        return -1;
                    double interval = br.ReadDouble();
                    int y = br.ReadInt32(), mo = br.ReadInt32(), d = br.ReadInt32(), h = br.ReadInt32(), mi = br.ReadInt32();
                    double sec = br.ReadDouble();
                    br.ReadDouble();                    //trigger
                    int chnum = br.ReadInt32();
                    int samples = br.ReadInt32();
                    int timeChannel = br.ReadInt32();
                    int format = br.ReadInt32();
                    if (chnum < 1 || chnum > MsrChannel.CHANNEL_MAX || samples < 0 || format != 1)
                        return -1;
                    hdr = NewHeader(fname, chnum);
                    hdr.Interval = interval;
                    hdr.StartTime = MakeDateTime(y, mo, d, h, mi, sec);
                    hdr.XDataOn = (timeChannel == 1);
                    for (int ch = 0; ch < chnum; ch++)
                    {
                        hdr.Name[ch] = GetStringFromFixedBytes(br.ReadBytes(32));
                        hdr.UnitName[ch] = GetStringFromFixedBytes(br.ReadBytes(32));
                        br.ReadBytes(32);               //scale, offset, RangeHigh, RangeLow
                        hdr.DataNum[ch] = samples;
                    }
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
            stDataFileHeader hdr = LabChartHeader[handle];
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(hdr.FileName)))
                {
                    br.BaseStream.Seek(hdr.DataOffset, SeekOrigin.Begin);
                    for (int i = 0; i < hdr.DataNum[0]; i++)
                    {
                        if (hdr.XDataOn)
                            br.ReadDouble();
                        for (int ch = 0; ch < hdr.ChannelNum; ch++)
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
