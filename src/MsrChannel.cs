using System;
using System.Threading;


namespace Labdaq7
{
    /// <summary>
    /// The store of all measured and derived data. A channel group is the data side of one
    /// dataset (clsDataset.Datasets[ds].ChannelGroupHandle) and also the MsrUnit unit group.
    /// X is never stored: it is dno * GDataChannel[cg].Interval.
    /// </summary>
    partial class MsrChannel
    {
        public const int CHANNELGROUP_MAX = 32;     //チャンネルグループ最大数
        public const int CHANNEL_MAX = 96;          //グループ内チャンネル最大数

        public const int CGTYPE_TIME = 0;           //時間軸グループ
        public const int CGTYPE_FREQ = 1;           //周波数軸グループ(FFT)

        /// <summary>
        /// None (0) marks an unused channel slot, which is never drawn.
        /// </summary>
        public enum enumDataType
        {
            None = 0,
            Double = 1,
        }

        /// <summary>
        /// One channel. DataDbl holds DataNum samples; DataNumMax is the planned length and is
        /// never below DataNum.
        /// </summary>
        public struct stDataChannel
        {
            public string Name;
            public string Comment;
            public string UnitName;         //自由文字列の単位
            public int Unit;                //MsrUnit 単位
            public int UnitSymbol;          //MsrUnit シンボル
            public int DecmalPoint;
            public double DataMax;
            public double DataMin;
            public int DataNum;
            public int DataNumMax;
            public enumDataType DataType;
            public double[] DataDbl;
            public DateTime StartTime;
        }

        /// <summary>
        /// The group header. Interval is seconds per sample (CgType 0) or Hz per bin (CgType != 0),
        /// always in the base symbol of IntervalUnit. DataNum is the largest channel DataNum.
        /// </summary>
        public struct stGDataChannel
        {
            public bool Enable;
            public int CgType;
            public int ChannelNum;
            public int DataNum;
            public double Interval;
            public int IntervalUnit;
            public int IntervalSymbol;
            public DateTime StartTime;
        }

        public static stDataChannel[,] DataChannel = NewDataChannel();
        public static stGDataChannel[] GDataChannel = new stGDataChannel[CHANNELGROUP_MAX];

        private static stDataChannel[,] NewDataChannel()
        {
            stDataChannel[,] dc = new stDataChannel[CHANNELGROUP_MAX, CHANNEL_MAX];
            for (int cg = 0; cg < CHANNELGROUP_MAX; cg++)
            {
                for (int ch = 0; ch < CHANNEL_MAX; ch++)
                {
                    dc[cg, ch].Name = "";
                    dc[cg, ch].Comment = "";
                    dc[cg, ch].UnitName = "";
                    dc[cg, ch].DataDbl = new double[0];
                }
            }
            return dc;
        }

        //チャンネルグループ初期化
        public static void InitChannelGroup(int cg, int cgType, double interval, DateTime startTime)
        {
            int ch;

            GDataChannel[cg].Enable = true;
            GDataChannel[cg].CgType = cgType;
            GDataChannel[cg].ChannelNum = 0;
            GDataChannel[cg].DataNum = 0;
            GDataChannel[cg].Interval = interval;
            if (cgType == CGTYPE_TIME)
            {
                GDataChannel[cg].IntervalUnit = MsrUnit.UT_TIME;
            }
            else
            {
                GDataChannel[cg].IntervalUnit = MsrUnit.UT_FREQ;
            }
            // clsPrintGraph scales Interval by the symbol value, so this must be the base symbol.
            GDataChannel[cg].IntervalSymbol = MsrUnit.GetDefaultSymbolNo(cg, GDataChannel[cg].IntervalUnit);
            GDataChannel[cg].StartTime = startTime;

            for (ch = 0; ch < CHANNEL_MAX; ch++)
            {
                DataChannel[cg, ch].DataType = enumDataType.None;
                DataChannel[cg, ch].DataNum = 0;
                DataChannel[cg, ch].DataNumMax = 0;
                DataChannel[cg, ch].DataDbl = new double[0];
                DataChannel[cg, ch].Name = "";
                DataChannel[cg, ch].Comment = "";
                DataChannel[cg, ch].UnitName = "";
            }
        }

        //チャンネル初期化
        public static void InitChannel(int cg, int ch, string name, string unitName, int dataNumMax)
        {
            DataChannel[cg, ch].Name = name;
            DataChannel[cg, ch].Comment = "";
            DataChannel[cg, ch].UnitName = unitName;
            SetChannelUnitText(cg, ch, unitName);
            DataChannel[cg, ch].DecmalPoint = 3;
            DataChannel[cg, ch].DataMax = 0;
            DataChannel[cg, ch].DataMin = 0;
            DataChannel[cg, ch].DataNum = 0;
            DataChannel[cg, ch].DataNumMax = dataNumMax;
            DataChannel[cg, ch].DataDbl = new double[Math.Max(1, dataNumMax)];
            DataChannel[cg, ch].DataType = enumDataType.Double;
            DataChannel[cg, ch].StartTime = GDataChannel[cg].StartTime;

            if (GDataChannel[cg].ChannelNum < ch + 1)
                GDataChannel[cg].ChannelNum = ch + 1;
        }

        /// <summary>
        /// A unit text that is the base symbol of a known unit ("V", "Hz") selects that unit.
        /// Any other text is registered in the channel's temporary unit slot UNIT_CHST + ch of the
        /// group, with the text as its only symbol.
        /// </summary>
        private static void SetChannelUnitText(int cg, int ch, string unitName)
        {
            for (int unit = 0; unit < MsrUnit.UNIT_CHST; unit++)
            {
                if (MsrUnit.UnitConfig[cg, unit].UnitName != "" && unitName != ""
                    && MsrUnit.GetDefaultSymbolName(cg, unit) == unitName)
                {
                    DataChannel[cg, ch].Unit = unit;
                    DataChannel[cg, ch].UnitSymbol = MsrUnit.GetDefaultSymbolNo(cg, unit);
                    return;
                }
            }
            //テンポラリ単位に登録
            MsrUnit.UnitConfig[cg, MsrUnit.UNIT_CHST + ch].UnitName = unitName;
            MsrUnit.UnitConfig[cg, MsrUnit.UNIT_CHST + ch].SymbolName[0] = unitName;
            DataChannel[cg, ch].Unit = MsrUnit.UNIT_CHST + ch;
            DataChannel[cg, ch].UnitSymbol = 0;
        }

        //空きチャンネルグループ取得 (無ければ -1)
        public static int GetEnableChannelGroup()
        {
            // Enable is set by the Create builders, not here: CreateDataSet may still fail after
            // this call without releasing anything.
            for (int cg = 0; cg < CHANNELGROUP_MAX; cg++)
            {
                if (GDataChannel[cg].Enable == false)
                    return cg;
            }
            return -1;
        }

        //イベントデータクリア
        public static void ClearEventData(int cg)
        {
            //イベントデータは保持していないので何もしない
        }

        /// <summary>
        /// Called from the sampling thread while the UI reads. The value is written before
        /// DataNum publishes it, and a full buffer is replaced by a larger copy, never resized in
        /// place. The last two arguments are always 0 at every caller.
        /// </summary>
        public static void AppendChannelData(int cg, int ch, double data, int option1, int option2)
        {
            int n = DataChannel[cg, ch].DataNum;
            double[] buf = DataChannel[cg, ch].DataDbl;
            if (n >= buf.Length)
            {
                double[] nbuf = new double[Math.Max(16, buf.Length * 2)];
                Array.Copy(buf, nbuf, n);
                DataChannel[cg, ch].DataDbl = nbuf;
                buf = nbuf;
            }
            buf[n] = data;
            DataChannel[cg, ch].DataType = enumDataType.Double;
            if (DataChannel[cg, ch].DataNumMax < n + 1)
                DataChannel[cg, ch].DataNumMax = n + 1;
            Volatile.Write(ref DataChannel[cg, ch].DataNum, n + 1);

            if (GDataChannel[cg].DataNum < n + 1)
                GDataChannel[cg].DataNum = n + 1;
            if (GDataChannel[cg].ChannelNum < ch + 1)
                GDataChannel[cg].ChannelNum = ch + 1;
        }

        /// <summary>
        /// Sample dno of the channel: x = dno * Interval (seconds, or Hz in a frequency group).
        /// Returns false and leaves x and y alone when dno is outside the stored samples.
        /// </summary>
        public static bool GetChannelData(int cg, int ch, int dno, ref double xdata, ref double ydata)
        {
            int n = DataChannel[cg, ch].DataNum;
            double[] buf = DataChannel[cg, ch].DataDbl;
            if (dno < 0 || dno >= n || dno >= buf.Length)
                return false;

            xdata = dno * GDataChannel[cg].Interval;
            ydata = buf[dno];
            return true;
        }

        //データ番号の日時 (範囲外の番号も計算する)
        public static void GetChannelXDateTime(int cg, int dno, out DateTime dt)
        {
            dt = GDataChannel[cg].StartTime.AddSeconds(dno * GDataChannel[cg].Interval);
        }

        //チャンネルの単位シンボル
        public static string GetChannelDataSymbol(int cg, int ch)
        {
            return MsrUnit.GetSymbolName(cg, DataChannel[cg, ch].Unit, DataChannel[cg, ch].UnitSymbol);
        }

        //データ値の文字列 (データが無い番号は "")
        public static string GetChannelYDataText(int cg, int ch, int dno, bool unitOn)
        {
            double x = 0, y = 0;
            if (GetChannelData(cg, ch, dno, ref x, ref y) == false)
                return "";

            string text = GetChannelValueText(cg, ch, y);
            if (unitOn)
                text += GetChannelDataSymbol(cg, ch);
            return text;
        }

        /// <summary>
        /// The cursor table rows: d = y(dno2) - y(dno1) (signed, like dx), and max, average, min
        /// and population standard deviation over the samples between the two cursors in either
        /// order. A value that has no samples is "".
        /// </summary>
        public static void GetChannelStatisticsByText(int cg, int ch, int dno1, int dno2, out string diff, out string max, out string avg, out string min, out string sd)
        {
            double x = 0, y1 = 0, y2 = 0;
            diff = "";
            max = "";
            avg = "";
            min = "";
            sd = "";

            if (GetChannelData(cg, ch, dno1, ref x, ref y1) && GetChannelData(cg, ch, dno2, ref x, ref y2))
                diff = GetChannelValueText(cg, ch, y2 - y1);

            int st = Math.Max(Math.Min(dno1, dno2), 0);
            int ed = Math.Min(Math.Max(dno1, dno2), DataChannel[cg, ch].DataNum - 1);
            if (st > ed)
                return;

            double[] buf = DataChannel[cg, ch].DataDbl;
            double vmax = buf[st], vmin = buf[st], sum = 0, sum2 = 0;
            for (int i = st; i <= ed; i++)
            {
                if (vmax < buf[i]) vmax = buf[i];
                if (vmin > buf[i]) vmin = buf[i];
                sum += buf[i];
            }
            int num = ed - st + 1;
            double ave = sum / num;
            for (int i = st; i <= ed; i++)
            {
                sum2 += (buf[i] - ave) * (buf[i] - ave);
            }
            max = GetChannelValueText(cg, ch, vmax);
            avg = GetChannelValueText(cg, ch, ave);
            min = GetChannelValueText(cg, ch, vmin);
            sd = GetChannelValueText(cg, ch, Math.Sqrt(sum2 / num));
        }

        //値をチャンネルのシンボル・小数桁で文字列化
        private static string GetChannelValueText(int cg, int ch, double value)
        {
            value = MsrUnit.GetSymbolValueFromDef(cg, DataChannel[cg, ch].Unit, DataChannel[cg, ch].UnitSymbol, value);
            return MyCsBase.FloatToStrByDigits(value, DataChannel[cg, ch].DecmalPoint);
        }

        /// <summary>
        /// Sets each channel's DataMax/DataMin to the range of its samples, and the group DataNum
        /// to the largest channel DataNum. Channels without samples keep their range.
        /// </summary>
        public static void GetChannelGroupDataMaxMin(int cg)
        {
            int num = 0;
            for (int ch = 0; ch < GDataChannel[cg].ChannelNum; ch++)
            {
                int n = DataChannel[cg, ch].DataNum;
                if (n <= 0)
                    continue;
                double[] buf = DataChannel[cg, ch].DataDbl;
                double vmax = buf[0], vmin = buf[0];
                for (int i = 1; i < n; i++)
                {
                    if (vmax < buf[i]) vmax = buf[i];
                    if (vmin > buf[i]) vmin = buf[i];
                }
                DataChannel[cg, ch].DataMax = vmax;
                DataChannel[cg, ch].DataMin = vmin;
                if (num < n)
                    num = n;
            }
            GDataChannel[cg].DataNum = num;
        }

        /// <summary>
        /// Picks the output channel of an Update: DATA_MODE_OVWRT re-initialises the last channel,
        /// DATA_MODE_ADD a new one after it (the contract of FuncGen.CreateSignal). -1 when there
        /// is no such channel.
        /// </summary>
        private static int PrepareUpdateChannel(int cg, int addmode, string unitName, int dataNumMax)
        {
            int ch = GDataChannel[cg].ChannelNum - 1;
            if (addmode == clsDataset.DATA_MODE_ADD)
                ch++;
            if (ch < 0 || ch >= CHANNEL_MAX)
                return -1;
            InitChannel(cg, ch, "", unitName, dataNumMax);
            return ch;
        }

        //入力チャンネルの単位を引き継ぐ (テンポラリ単位は文字列から自分のスロットに登録済み)
        private static void CopyChannelUnit(int cg, int ch, int inCg, int inCh)
        {
            if (DataChannel[inCg, inCh].Unit < MsrUnit.UNIT_CHST)
            {
                DataChannel[cg, ch].Unit = DataChannel[inCg, inCh].Unit;
                DataChannel[cg, ch].UnitSymbol = DataChannel[inCg, inCh].UnitSymbol;
            }
        }

        //サンプル (FuncGen の発生関数によるテスト波形)
        public static void CreateChannelGroupSample(int cg)
        {
            int n = 2000;
            double fs = 1000.0;
            double freq = 5.0;
            int[] types = { 0, 2, 3, 4 };   //正弦波, 矩形波, 三角波, 鋸波
            double[] wave = new double[n];
            FuncGen fg = clsDataset.CurFuncGen;

            InitChannelGroup(cg, CGTYPE_TIME, 1.0 / fs, DateTime.Now);
            for (int ch = 0; ch < types.Length; ch++)
            {
                switch (types[ch])
                {
                    case 0:
                        fg.GenerateSineWave(freq, fs, ref wave, n);
                        break;
                    case 2:
                        fg.GenerateSquareWave(freq, fs, ref wave, n);
                        break;
                    case 3:
                        fg.GenerateTriangleWave(freq, fs, ref wave, n);
                        break;
                    case 4:
                        fg.GenerateSawtoothWave(freq, fs, ref wave, n);
                        break;
                }
                InitChannel(cg, ch, fg.SignalTypeName[types[ch]], "V", n);
                for (int i = 0; i < n; i++)
                {
                    AppendChannelData(cg, ch, wave[i], 0, 0);
                }
            }
        }

        /// <summary>
        /// The A/D group from the device settings: DataNumMax is the planned sample count. Calling
        /// it again resets the data for a new run (AddChannelGroupArOperation must follow again).
        /// </summary>
        public static void CreateChannelGroupAD(int cg)
        {
            int chNum = DaqControl.AdGetChannelNum();
            int sampleNum = DaqControl.AdGetSampleNum();

            InitChannelGroup(cg, CGTYPE_TIME, DaqControl.GetDeviceSamplingSec(), DateTime.Now);
            for (int ch = 0; ch < chNum; ch++)
            {
                InitChannel(cg, ch, DaqControl.DefChannelName[ch], DaqControl.DefChannelUnit[ch], sampleNum);
                DataChannel[cg, ch].DecmalPoint = DaqControl.DefChannelDecmalPoint[ch];
                DataChannel[cg, ch].DataMax = DaqControl.DefChannelDataMax[ch];
                DataChannel[cg, ch].DataMin = DaqControl.DefChannelDataMin[ch];
                // Unit as DaqControl.UpdateChannelUnitByScaling sets it.
                if (DaqControl.MsrToolChannel[ch].ScalingOn)
                {
                    DataChannel[cg, ch].Unit = DaqControl.MsrToolChannel[ch].ScaleOutUnit;
                    DataChannel[cg, ch].DataMax = DaqControl.MsrToolChannel[ch].DataMax;
                    DataChannel[cg, ch].DataMin = DaqControl.MsrToolChannel[ch].DataMin;
                }
                else
                {
                    DaqControl.GetDefaultDeviceChannelInfo(ch, out int unit, out double datamax, out double datamin);
                    DataChannel[cg, ch].Unit = unit;
                }
                DataChannel[cg, ch].UnitSymbol = MsrUnit.GetDefaultSymbolNo(cg, DataChannel[cg, ch].Unit);
            }
        }

        //演算チャンネル追加 (AD チャンネルの後ろ、チャンネル番号は絶対番号)
        public static void AddChannelGroupArOperation(int cg)
        {
            if (DaqControl.ArOperationOn == false)
                return;

            int adChNum = DaqControl.AdGetChannelNum();
            int sampleNum = DaqControl.AdGetSampleNum();
            for (int ch = adChNum; ch < adChNum + DaqControl.ArOperationChannelNum && ch < CHANNEL_MAX; ch++)
            {
                InitChannel(cg, ch, DaqControl.ArOperationName[ch], DaqControl.ArOperationUnit[ch], sampleNum);
                DataChannel[cg, ch].DecmalPoint = DaqControl.ArOperationDecmalPoint[ch];
                DataChannel[cg, ch].DataMax = DaqControl.ArOperationDataMax[ch];
                DataChannel[cg, ch].DataMin = DaqControl.ArOperationDataMin[ch];
            }
        }

        //フィルタ
        public static void CreateChannelGroupFilter(int cg, int inputCg, int inputCh)
        {
            InitChannelGroup(cg, GDataChannel[inputCg].CgType, GDataChannel[inputCg].Interval, GDataChannel[inputCg].StartTime);
            UpdateChannelGroupFilter(cg, clsDataset.DATA_MODE_ADD, inputCg, inputCh);
        }

        public static void UpdateChannelGroupFilter(int cg, int addmode, int inputCg, int inputCh)
        {
            int ch = PrepareUpdateChannel(cg, addmode, DataChannel[inputCg, inputCh].UnitName, GDataChannel[inputCg].DataNum);
            if (ch < 0)
                return;
            CopyChannelUnit(cg, ch, inputCg, inputCh);
            DspFiler.FilteringChannelGroup(inputCg, inputCh, cg, ch);
        }

        //積分 (モード0: cm/s, 1,2: μm)
        public static void CreateChannelGroupIntegral(int cg, int inputCg, int inputCh)
        {
            InitChannelGroup(cg, CGTYPE_TIME, GDataChannel[inputCg].Interval, GDataChannel[inputCg].StartTime);
            UpdateChannelGroupIntegral(cg, clsDataset.DATA_MODE_ADD, inputCg, inputCh);
        }

        public static void UpdateChannelGroupIntegral(int cg, int addmode, int inputCg, int inputCh)
        {
            int unit;
            if (DspFiler.IntegralConfig.IntegralMode == 0)
            {
                unit = MsrUnit.UT_VELOCITY;
            }
            else
            {
                unit = MsrUnit.UT_DISPLACE;
            }
            int ch = PrepareUpdateChannel(cg, addmode, MsrUnit.GetDefaultSymbolName(cg, unit), GDataChannel[inputCg].DataNum);
            if (ch < 0)
                return;
            DataChannel[cg, ch].Unit = unit;
            DataChannel[cg, ch].UnitSymbol = MsrUnit.GetDefaultSymbolNo(cg, unit);
            DspFiler.IntegralChannelGroup(inputCg, inputCh, cg, ch);
        }

        //FFT (周波数グループ: Interval = 1ビンの Hz)
        public static void CreateChannelGroupFft(int cg, int inputCg, int inputCh)
        {
            InitChannelGroup(cg, CGTYPE_FREQ, 0, GDataChannel[inputCg].StartTime);
            UpdateChannelGroupFft(cg, clsDataset.DATA_MODE_ADD, inputCg, inputCh);
        }

        public static void UpdateChannelGroupFft(int cg, int addmode, int inputCg, int inputCh)
        {
            int ch = PrepareUpdateChannel(cg, addmode, DataChannel[inputCg, inputCh].UnitName, FftAnalyze.GetFftSize(DataChannel[inputCg, inputCh].DataNum) / 2);
            if (ch < 0)
                return;
            CopyChannelUnit(cg, ch, inputCg, inputCh);
            FftAnalyze.FftChannelGroup(inputCg, inputCh, cg, ch);
        }

        //信号発生 (clsDataset.CurFuncGenDsHandle のグループへ CreateSignal が書き込む)
        public static void CreateChannelGroupFuncGen(int cg)
        {
            InitChannelGroup(cg, CGTYPE_TIME, 1.0 / clsDataset.CurFuncGen.FuncGenConfig.SamplingFreq, DateTime.Now);
            UpdateChannelGroupFuncGen(cg, clsDataset.DATA_MODE_ADD);
        }

        public static void UpdateChannelGroupFuncGen(int cg, int addmode)
        {
            FuncGen.stFuncGenConfig conf = clsDataset.CurFuncGen.FuncGenConfig;
            int ch = PrepareUpdateChannel(cg, addmode, conf.SignalUnit, (int)(conf.SignalDuration * conf.SamplingFreq));
            if (ch < 0)
                return;
            DataChannel[cg, ch].Name = conf.SignalName;
            GDataChannel[cg].Interval = 1.0 / conf.SamplingFreq;
            clsDataset.CurFuncGen.CreateSignal(false);
        }
    }
}
