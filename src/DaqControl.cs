/*
 * Keeps the program's shared measurement state in static fields and passes device queries and
 * commands through to the TlDevice class. Initial fills default scaling, trigger and
 * event-shortcut settings for all 96 channels, so it has to run before anything reads the
 * per-channel scale arrays. Two pairs of methods save and restore settings: a binary pair for the
 * per-channel tool settings and a text pair for TlDevice board and measurement configuration,
 * auto-save options and computed-channel data. Within each pair the write order and the read order
 * must match exactly. The A/D query methods read TlDevice.BoardConfig, MsrConfig and MsrStatus and
 * translate status codes and board-type codes for callers. The scaling helpers compute and apply a
 * per-channel A*(x+B)+C transform, and the channel updates write to MsrChannel for the dataset at
 * clsDataset.CurAdDsHandle.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Labdaq7
{
    // MainProgramのクラス
    class DaqControl
    {
        /// <summary>
        /// Window title strings, one for each device family and each of the Normal, Multi and Sync
        /// modes. The INIPATH_* keys below follow the same three-by-three grid.
        /// </summary>
        public const string PRORAM_TITEL_CONTEC_NOR = "データ計測解析ソフトウエア LaBDAQ5-CT";
        public const string PRORAM_TITEL_CONTEC_MUL = "データ計測解析ソフトウエア LaBDAQ5-CT Multi";
        public const string PRORAM_TITEL_CONTEC_SYN = "データ計測解析ソフトウエア LaBDAQ5-CT Sync";

        public const string PRORAM_TITEL_NI_NOR = "LaBDAQ-Logger";
        public const string PRORAM_TITEL_NI_MUL = "データ計測解析ソフトウエア LaBDAQ5-NI Multi";
        public const string PRORAM_TITEL_NI_SYN = "データ計測解析ソフトウエア LaBDAQ5-NI Sync";

        public const string PRORAM_TITEL_TL_NOR = "データ計測解析ソフトウエア LaBDAQ5-TL";
        public const string PRORAM_TITEL_TL_MUL = "データ計測解析ソフトウエア LaBDAQ5-TL Multi";
        public const string PRORAM_TITEL_TL_SYN = "データ計測解析ソフトウエア LaBDAQ5-TL Sync";

        public const string INIPATH_CONTEC_NOR = "CT";
        public const string INIPATH_CONTEC_MUL = "CTMulti";
        public const string INIPATH_CONTEC_SYN = "CTSync";

        public const string INIPATH_NI_NOR = "NI";
        public const string INIPATH_NI_MUL = "NIMulti";
        public const string INIPATH_NI_SYN = "NISync";

        public const string INIPATH_TL_NOR = "TL";
        public const string INIPATH_TL_MUL = "TLMulti";
        public const string INIPATH_TL_SYN = "TLSync";

        public const string LABDAQ_APP_HOLDER = "\\DorviNo\\LaBDAQ5";

        // Ver時の追加
        public const string PRORAM_VER = "Ver1.1.16(2018/10/10)";

        // device
        public const int CONTEC = 0;
        public const int NI = 1;
        public const int PHI = 2;
        public const int TL = 3;

        public const string CONTEC_ID = "Contec";
        public const string NI_ID = "National Instruments";
        public const string PHI_ID = "Phidgets";
        public const string TL_ID = "Turtle";

        // 評価版
        public const int EVAL_MAX_SAMPNUM = 5000;

        public const string EVAL_CHECK_KEY_CONTEC = @"SOFTWARE\DorviNo\LaBDAQ5\CONTEC";
        public const string EVAL_CHECK_KEY_NI = @"SOFTWARE\DorviNo\LaBDAQ5\NI";
        public const string EVAL_CHECK_KEY_PHI = @"SOFTWARE\DorviNo\LaBDAQ5\PHI";
        public const string EVAL_CHECK_KEY_TL = @"SOFTWARE\DorviNo\LaBDAQ5\TL";
        public const string EVAL_CHECK_VAL_NAME = "AppConfig";
        public const string EVAL_CHECK_VAL_NAME2 = "AppConfig2";
        public const int EVAL_CHECK_DAYSPAN = 180;

        public const int Device = 1;

        // Normal / Multi / Sync
        public enum enumSyncMode
        {
            Normal = 0,
            Multi = 1,
            Sync = 2
        }
        /// <summary>
        /// Default enumSyncMode value. Of the three modes, only Normal makes AdGetChannelNumMax
        /// look up the top board's channel maximum; Multi and Sync report a fixed 96.
        /// </summary>
        public const enumSyncMode DEF_SYNC_MODE = enumSyncMode.Normal;

        // ボード種別 (TlDevice.BT_* と同じ値)
        public enum enumBoardType
        {
            /// <summary>
            /// Each member takes its value from a TlDevice.BT_* constant, so a cast between this
            /// enum and those board-type codes keeps the same board. Renumbering either side breaks
            /// that pairing.
            /// </summary>
            LS_1000M3 = TlDevice.BT_1612ADSM, LS_1000M9 = TlDevice.BT_0412ADSM, LS_3103A12X096CH = TlDevice.BT_0212ADM2, LS_1016M5D_BIT = TlDevice.BT_0216ADMZ,
            LS_1016M6X4C = TlDevice.BT_0216ADMH, LS_3108M6X009C = TlDevice.BT_02ADZ, MDAQ5TC = TlDevice.BT_0224ADM
        }

        /// <summary>
        /// Refers to enumReleaseVersion, which is declared further down in this class; C# allows
        /// that forward use inside a class.
        /// </summary>
        public const enumReleaseVersion RELEASE_VERSION = enumReleaseVersion.NormalVersion;

        // 追加chを含めた演算数	
        public const int AROP_SUB_MAX = 16;

        // 演算結果Ch数(フラット化せず、加算出力数)
        public const int AROP_PRD_MAX = 16;

        // 加算演算入力数
        public const int AROP_ADD_MAX = 16;

        // 大分類によるコマンド
        public enum enumCommandMode
        {
            Normal = 0,
            MsrOn = 1,
            FreeRunOn = 2,
            PauseOn = 3
        }
        /// <summary>
        /// Top-level command state; Initial resets it to Normal.
        /// </summary>
        public static enumCommandMode DaqCommandMode;

        // LaBDAQ 計測フラグ
        public static bool SamplingStop;
        /// <summary>
        /// Within this class it is changed by SetSamplingPauseOn and SetSamplingPauseOff, and
        /// Initial clears it together with SamplingStop.
        /// </summary>
        public static bool SamplingPause;
        public static bool AutoXScrollOn;

        public static int SamplingFreeRun;
        public static int BackUpSamplingNum;
        /// <summary>
        /// When true, MsrStatusString returns the free-run text instead of asking TlDevice for its
        /// status string. Initial does not reset this flag.
        /// </summary>
        public static bool SamplingFreeRunOn;
        public static int DaqStartMode;
        public static bool DaqAdStatusOn;
        public static bool DaqDaStatusOn;

        // オートステータスメッセージ
        public static bool AutoStatusMessageOn;

        // エンジニアツール専用メンバ========================================
        public enum enumSoftTriggerMode
        {
            Single = 0,
            MultiOr = 1,
            MultiAnd = 2
        }
        // グローバル
        public struct structMsrToolBase
        {
            public enumSoftTriggerMode SoftTriggerMode;     // ソフトトリガモード
            public int SoftTriggerPreNum;                   // ソフトトリガ收集開始位置
            public bool EventMarkerOn;                      // イベントマーカーモードオン
            public int AutoSaveFileMode;                    // 自動生成ファイル命名モード
            public string AutoSaveFile;                     // 自動保存加工ファイル名
            public string AutoSavefolder;                   // 自動保存データ格納フォルダ
            public string AutoSaveMemo;                     // データメモ書き込みフィールド
            public bool AutoSaveBackupOn;                   // バックアップファイル保存モード
            public int AutoSaveBackupInterval;              // SCALE_INDEX_MAX(データ):10sec
            /// <summary>
            /// Initial does not set this field, so it holds DateTime's default value until other
            /// code assigns it.
            /// </summary>
            public DateTime LastBackupDate;
        }
        /// <summary>
        /// A single static struct. Because it is a value type, Initial assigns its members in place
        /// through the static field and not through a local copy, which would discard the changes.
        /// </summary>
        public static structMsrToolBase MsrToolBase;

        // 演算チャンネル数
        public static int MOVE_AVR_MAX = 256;

        // 各Chごとのスケーリング条件
        public enum enumSoftTriggerLevelMode
        {
            // 次式ではレベル基準値(－) X > Sb > B (+)
            // 上位
            Over = 0,
            // 下位
            Below = 1
        }
        /// <summary>
        /// Per-channel scaling, noise-cut and soft-trigger settings. ScaleCoeffA, B and C drive
        /// GetScalingValue as A*(x+B)+C. ScaleScale and ScaleOffset stay null until Initial
        /// allocates them with SCALE_INDEX_MAX entries each.
        /// </summary>
        public struct structMsrToolChannel
        {
            public bool ScalingOn;                         // 変換上のＯＮ／ＯＦＦ
            public int ScaleInUnit;                        // 変換前単位記号
            public int ScaleOutUnit;                       // 変換後単位記号
            public double ScaleCoeffA;                     // 係数Ａ
            public double ScaleCoeffB;                     // 係数Ｂ
            public double ScaleCoeffC;                     // 係数Ｃ
            public double DataMax;                         // 出力データ最大値
            public double DataMin;                         // 出力データ最小値
            public string ScaleOutUnitText;                // 単位表示記号の自由記入欄
            public double ScaleInMax;                      // ＿：入力電圧（Ｖ）最大値
            public double ScaleInMin;                      // ＿：入力電圧（Ｖ）最小値
            public double ScaleOutMax;                     // ＿：出力値（物理値）最大値
            public double ScaleOutMin;                     // ＿：出力値（物理値）最小値
            public int ScaleIndex;                         // スケーリング設定インデックス
            public double[] ScaleScale;                    // ＿：複数項目スケーリング倍率
            public double[] ScaleOffset;                   // ＿：複数項目スケーリングオフセット  
            public string ArOperation;                     // 演算チャンネル数式
            public bool NoiseCutOn;                        // ノイズカットを使用する
            public int MoveAvrNum;                         // 移動平均回数
            public bool SoftTriggerEnable;                 // ソフトトリガを有効
            public enumSoftTriggerLevelMode SoftTriggerLevelMode;  // ソフトトリガ動作タイプ
            public double SoftTriggerLevel;                // ソフトトリガレベル (-10.000v) ～ (10.000v) 
            public bool AutoSaveOn;                         // 自動データ保存に加える
        }
        /// <summary>
        /// Fixed at 96 entries, the same count as every per-channel array here and the Multi/Sync
        /// channel maximum. Index it by channel number 0–95. Because this is an array of structs,
        /// MsrToolChannel[i].Field = x changes the stored element directly.
        /// </summary>
        public static structMsrToolChannel[] MsrToolChannel = new structMsrToolChannel[96];

        // イベントショートカット
        public static int EVENTSHORTCUT_MAX = 26;
        /// <summary>
        /// Initial fills entries 0–25 with the letter from GetEventShortCutChar plus "_event". The
        /// 26 slots match the letters A to Z that GetInxdexOfEventShortCut accepts.
        /// </summary>
        public static string[] EventShortCutName = new string[EVENTSHORTCUT_MAX];

        // 移動平均のバッファ
        public static double[,] MavrBuff = new double[96, MOVE_AVR_MAX];
        public static int[] MavrNum = new int[96];
        public static int[] MavrIndex = new int[96];
        public static double[] MavrTotal = new double[96];

        // ソフトトリガの判定バッファ
        public static int SoftTriggerCh = 0;
        public static double[] SoftTriggerBuff = new double[96];

        // 初期設定条件
        public static string[] DefChannelName = new string[96];
        /// <summary>
        /// DefChannelName and these parallel arrays are reset by InitialDefChannel. They are stored
        /// as comma lists in the $ArOperation$ section of the settings file, after the ArOperation
        /// arrays.
        /// </summary>
        public static string[] DefChannelUnit = new string[96];
        public static double[] DefChannelDataMax = new double[96];
        public static double[] DefChannelDataMin = new double[96];
        public static int[] DefChannelDecmalPoint = new int[96];

        // 演算チャンネルに登録された内容
        public static string[] ArOperationName = new string[96];
        /// <summary>
        /// Indexed by channel 0–95. The names, formulas, units, ranges and decimal places are each
        /// saved and loaded as one line of 96 comma-joined entries, so every one of these arrays
        /// must stay 96 long.
        /// </summary>
        public static string[] ArOperation = new string[96];
        public static string[] ArOperationUnit = new string[96];
        public static double[] ArOperationDataMax = new double[96];
        public static double[] ArOperationDataMin = new double[96];
        public static int[] ArOperationDecmalPoint = new int[96];
        /// <summary>
        /// Saved and loaded as the first two fields of the $ArOperation$ section, together with
        /// ArOperationChannelNum.
        /// </summary>
        public static bool ArOperationOn;
        public static int ArOperationChannelNum;

        // 評価ステータス
        public struct structEvaStatus
        {
            public bool OverEvalSpan; // 評価期間を越えています
            public int LeftSpan; // 残り日数
            public bool DateInvalid; // 日付が不正です
            public DateTime StartDate; // 評価開始日
            public DateTime PreDate; // 前回起動日
            public DateTime CurDate; // 現在日時
        }
        public static structEvaStatus EvalStatus;

        // リリースバージョン
        public enum enumReleaseVersion
        {
            NormalVersion = 0,
            EvaluateVersion = 1
        }


        /// <summary>
        /// Sets the length of each channel's ScaleScale and ScaleOffset arrays. Initial also stores
        /// this value (10) in AutoSaveBackupInterval.
        /// </summary>
        public const int SCALE_INDEX_MAX = 10;                          // スケーリングインデックス
        public static int EventMarkerCount;                             // イベントマーカーカウント

        // 各計測誌系モード
        public enum enumMsrMode
        {
            Single = 0,
            Repeat = 1,
            Interval = 2
        }

        // 各計測誌系モード
        public enum enumMsrStatus
        {
            Idle = 0,
            /// <summary>
            /// These numbers are not in declaration order. MsrStatus() converts from the TlDevice
            /// enum by matching names in a switch, so these values need not equal the TlDevice
            /// values.
            /// </summary>
            RepeatWait = 6,
            TriggerWait = 1,
            TriggerOn = 2,
            SampleEnd = 3,
            SampleStop = 4,
            SampleError = 5
        }

        // デバイス管理 ----------------------------------
        public static void Initial()
        {
            // Resets the command state and flags first. SamplingFreeRun, SamplingFreeRunOn and the
            // A/D and D/A status flags are not touched here.
            DaqCommandMode = enumCommandMode.Normal;
            SamplingStop = false;
            SamplingPause = false;
            AutoXScrollOn = true;
            DaqStartMode = 0;
            AutoStatusMessageOn = true;

            MsrToolBase.SoftTriggerMode = enumSoftTriggerMode.Single;
            MsrToolBase.SoftTriggerPreNum = 0;
            MsrToolBase.AutoSaveFileMode = 0;
            // The folder is copied from clsComBase.DataSaveFolder when Initial runs, so that value
            // needs to be set beforehand.
            MsrToolBase.AutoSavefolder = clsComBase.DataSaveFolder;
            MsrToolBase.AutoSaveFile = "LaBDAQ";
            MsrToolBase.AutoSaveMemo = "";
            MsrToolBase.AutoSaveBackupOn = false;
            MsrToolBase.AutoSaveBackupInterval = SCALE_INDEX_MAX;

            int i;
            int j;
            // Builds the shortcut names A_event through Z_event: index 0 maps to 'A' and index 25
            // to 'Z'.
            for (i = 0; i < EVENTSHORTCUT_MAX; i++)
            {
                char tStr = GetEventShortCutChar(i);
                EventShortCutName[i] = tStr.ToString() + "_event";
            }

            // The arrays are allocated in a separate pass before the value loop below writes into
            // them; without it, the writes to ScaleScale[j] would hit a null array. Calling
            // Initial again replaces the arrays and discards their values.
            for (i = 0; i < 96; i++)
            {
                MsrToolChannel[i].ScaleScale = new double[SCALE_INDEX_MAX];
                MsrToolChannel[i].ScaleOffset = new double[SCALE_INDEX_MAX];
            }

            for (i = 0; i < 96; i++)
            {
                MsrToolChannel[i].ScalingOn = false;
                MsrToolChannel[i].ScaleInUnit = 0;
                MsrToolChannel[i].ScaleOutUnit = 0;
                // A=1, B=0, C=0 makes GetScalingValue return its input unchanged, e.g. 2.5 gives
                // 1*(2.5+0)+0 = 2.5.
                MsrToolChannel[i].ScaleCoeffA = 1;
                MsrToolChannel[i].ScaleCoeffB = 0;
                MsrToolChannel[i].ScaleCoeffC = 0;
                // Output and input ranges default to -10 to 10, the same as the range
                // AdGetUnitInfo reports.
                MsrToolChannel[i].DataMax = 10;
                MsrToolChannel[i].DataMin = -10;
                MsrToolChannel[i].ScaleOutUnitText = "";
                MsrToolChannel[i].ScaleInMax = 10;
                MsrToolChannel[i].ScaleInMin = -10;
                MsrToolChannel[i].ScaleOutMax = 10;
                MsrToolChannel[i].ScaleOutMin = -10;
                MsrToolChannel[i].ScaleIndex = 0;
                // Each of the 10 scaling slots starts at scale 1 and offset 0.
                for (j = 0; j < SCALE_INDEX_MAX; j++)
                {
                    MsrToolChannel[i].ScaleScale[j] = 1.0;
                    MsrToolChannel[i].ScaleOffset[j] = 0.0;
                }
                MsrToolChannel[i].NoiseCutOn = false;
                // The default moving-average count of 8 stays well within MOVE_AVR_MAX (256), the
                // second dimension of MavrBuff.
                MsrToolChannel[i].MoveAvrNum = 8;
                MsrToolChannel[i].SoftTriggerEnable = false;
                MsrToolChannel[i].SoftTriggerLevelMode = enumSoftTriggerLevelMode.Over;
                MsrToolChannel[i].SoftTriggerLevel = 0.00;
                MsrToolChannel[i].AutoSaveOn = true;
            }

            // Finishes by resetting the default channel names, units, ranges and decimal places
            // for all 96 channels.
            InitialDefChannel();
        }

        /// <summary>
        /// Appends the tool settings to MyCsBase's save buffer and returns the number of bytes
        /// added, taken as the change in MyCsBase.SaveByteCount. The order is trigger mode,
        /// pre-trigger count, the 26 shortcut names, then 18 values for each of the 96 channels.
        /// ConfigFromBytebuff reads the same sequence, so a field added here must also be added
        /// there at the same position.
        /// </summary>
        public static int ConfigToBytebuff()
        {
            int i;
            // Snapshot of the running counter; the return value is the difference after all
            // writes.
            int byteCount = MyCsBase.SaveByteCount;

            // Enums are stored as their int values and cast back when loaded.
            MyCsBase.IntToBinary((int)MsrToolBase.SoftTriggerMode);
            MyCsBase.IntToBinary(MsrToolBase.SoftTriggerPreNum);

            for (i = 0; i < EVENTSHORTCUT_MAX; i++)
            {
                MyCsBase.StringToBinary(EventShortCutName[i]);
            }

            // ScaleIndex, ScaleScale, ScaleOffset, the struct's ArOperation text and AutoSaveOn
            // are not part of this record, so a later load leaves them as they were.
            for (i = 0; i < 96; i++)
            {
                MyCsBase.BoolToBinary(MsrToolChannel[i].ScalingOn);
                MyCsBase.IntToBinary(MsrToolChannel[i].ScaleInUnit);
                MyCsBase.IntToBinary(MsrToolChannel[i].ScaleOutUnit);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].ScaleCoeffA);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].ScaleCoeffB);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].ScaleCoeffC);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].DataMax);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].DataMin);
                MyCsBase.StringToBinary(MsrToolChannel[i].ScaleOutUnitText);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].ScaleInMax);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].ScaleInMin);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].ScaleOutMax);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].ScaleOutMin);
                MyCsBase.BoolToBinary(MsrToolChannel[i].NoiseCutOn);
                MyCsBase.IntToBinary(MsrToolChannel[i].MoveAvrNum);
                MyCsBase.BoolToBinary(MsrToolChannel[i].SoftTriggerEnable);
                MyCsBase.IntToBinary((int)MsrToolChannel[i].SoftTriggerLevelMode);
                MyCsBase.DoubleToBinary(MsrToolChannel[i].SoftTriggerLevel);
            }

            return (MyCsBase.SaveByteCount - byteCount);
        }

        /// <summary>
        /// Mirror of ConfigToBytebuff. It reads MyCsBase's load buffer in the same order and
        /// returns the bytes consumed, taken as the change in LoadByteCount. A buffer written with
        /// a different field order or count would shift every value after the difference.
        /// </summary>
        public static int ConfigFromBytebuff()
        {
            int i;
            int byteCount = MyCsBase.LoadByteCount;

            // The stored ints are cast straight back to the enums without a range check, so an
            // out-of-range number becomes an unnamed enum value.
            MsrToolBase.SoftTriggerMode = (enumSoftTriggerMode)MyCsBase.IntFromBinary();
            MsrToolBase.SoftTriggerPreNum = MyCsBase.IntFromBinary();

            for (i = 0; i < EVENTSHORTCUT_MAX; i++)
            {
                EventShortCutName[i] = MyCsBase.StringFromBinary();
            }

            for (i = 0; i < 96; i++)
            {
                MsrToolChannel[i].ScalingOn = MyCsBase.BoolFromBinary();
                MsrToolChannel[i].ScaleInUnit = MyCsBase.IntFromBinary();
                MsrToolChannel[i].ScaleOutUnit = MyCsBase.IntFromBinary();
                MsrToolChannel[i].ScaleCoeffA = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].ScaleCoeffB = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].ScaleCoeffC = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].DataMax = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].DataMin = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].ScaleOutUnitText = MyCsBase.StringFromBinary();
                MsrToolChannel[i].ScaleInMax = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].ScaleInMin = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].ScaleOutMax = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].ScaleOutMin = MyCsBase.DoubleFromBinary();
                MsrToolChannel[i].NoiseCutOn = MyCsBase.BoolFromBinary();
                MsrToolChannel[i].MoveAvrNum = MyCsBase.IntFromBinary();
                MsrToolChannel[i].SoftTriggerEnable = MyCsBase.BoolFromBinary();
                MsrToolChannel[i].SoftTriggerLevelMode = (enumSoftTriggerLevelMode)MyCsBase.IntFromBinary();
                MsrToolChannel[i].SoftTriggerLevel = MyCsBase.DoubleFromBinary();
            }

            return (MyCsBase.LoadByteCount - byteCount);
        }

        // デバイス初期化
        public static void InitialDevice()
        {
            // Initializes TlDevice and then clears its measurement status, in that order.
            TlDevice.Initial();
            TlDevice.ClearMsrStatus();
        }

        // デバイス終了
        public static void TerminateDevice()
        {
            TlDevice.Terminate();
        }

        // デバイスのタイプが設定されているか
        public static bool CheckBordTypeSelected()
        {
            bool ret = false;

            // Uses the board type of the first board in use. Codes 0 to 6 return true; any other
            // code, such as -1, leaves the result false.
            switch (TlDevice.BoardConfig.BoardType[TlDevice.BoardConfig.UseBoardTop])
            {
                case 0:
                case 1:
                case 3:
                case 5:
                    ret = true;
                    break;
                case 2:
                case 4:
                    ret = true;
                    break;
                case 6:
                    ret = true;
                    break;
            }

            return ret;
        }

        // デバイスオープン
        public static void OpenDevice()
        {
            TlDevice.OpenDevice();
        }

        // デバイスクローズ
        public static void CloseDevice()
        {
            TlDevice.CloseDevice();
        }

        // サンプリングセットアップ
        public static bool SetupSampling()
        {
            bool tret = true;

            // Clears the event data of the current A/D dataset's channel group before asking
            // TlDevice to set up sampling. The clear happens even if the setup then returns false.
            int chGroupHandle = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
            MsrChannel.ClearEventData(chGroupHandle);
            tret = TlDevice.SetupSampling();

            return tret;
        }

        // AD開始時刻をセットアップ
        public static void SetupDataChannelStartTime(DateTime dt)
        {
            // Stamps the group record and each active channel (0 to AdGetChannelNum()-1) with the
            // same start time. Channels beyond that count keep their previous time.
            int chGroupHandle = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
            MsrChannel.GDataChannel[chGroupHandle].StartTime = dt;

            int ch;
            int channelMax = AdGetChannelNum();
            for (ch = 0; ch < channelMax; ch++)
            {
                MsrChannel.DataChannel[chGroupHandle, ch].StartTime = dt;
            }
        }

        // 計測開始
        public static bool StartSampling()
        {
            bool tret;

            tret = TlDevice.StartSampling();

            return tret;
        }

        // 計測ステータス
        public static enumMsrStatus MsrStatus()
        {
            // Idle is also the result for any TlDevice status not listed in the switch.
            enumMsrStatus ret = enumMsrStatus.Idle;

            // Statuses are matched by name because the numbers of the two enums can differ; here
            // RepeatWait is 6.
            switch (TlDevice.MsrStatus.status)
            {
                case TlDevice.enumMsrStatus.Idle:
                    ret = enumMsrStatus.Idle;
                    break;
                case TlDevice.enumMsrStatus.RepeatWait:
                    ret = enumMsrStatus.RepeatWait;
                    break;
                case TlDevice.enumMsrStatus.TriggerWait:
                    ret = enumMsrStatus.TriggerWait;
                    break;
                case TlDevice.enumMsrStatus.TriggerOn:
                    ret = enumMsrStatus.TriggerOn;
                    break;
                case TlDevice.enumMsrStatus.SampleEnd:
                    ret = enumMsrStatus.SampleEnd;
                    break;
                case TlDevice.enumMsrStatus.SampleStop:
                    ret = enumMsrStatus.SampleStop;
                    break;
                case TlDevice.enumMsrStatus.SampleError:
                    ret = enumMsrStatus.SampleError;
                    break;
            }

            return ret;
        }

        // 計測ステータス文字列
        public static string MsrStatusString()
        {
            string ret;

            // Free-run mode takes priority over whatever status TlDevice reports.
            if (SamplingFreeRunOn)
                ret = "フリーラン中です...";
            else
                ret = TlDevice.GetMsrStatusString();

            return ret;
        }

        // デバイスのチャンネル数/データ数
        public static void GetMainDeviceChannelDataNum(ref int channel, ref int datanum)
        {
            // Returns the configured counts straight from BoardConfig. Unlike AdGetSampleNum, it
            // does not switch to the low-speed sample number.
            channel = TlDevice.BoardConfig.ChannelNum;
            datanum = TlDevice.BoardConfig.SampleNum;
        }

        // サンプリング時間を取得
        public static double GetDeviceSamplingSec()
        {
            double tret = TlDevice.MsrConfig.SamplingClockSecValue;
            return tret;
        }

        // 計測中かどうかを取得
        public static bool IsDeviceMsrOn()
        {
            bool ret = false;
            // True while waiting for a trigger or after the trigger has fired. RepeatWait,
            // SampleEnd and every other state count as not measuring.
            if ((TlDevice.MsrStatus.status == TlDevice.enumMsrStatus.TriggerWait) ||
                (TlDevice.MsrStatus.status == TlDevice.enumMsrStatus.TriggerOn))
                ret = true;
            return ret;
        }

        // 計測中のステータスを取得
        public static bool IsDeviceSamplingOn(out int cursampno)
        {
            // cursampno is 0 on every false return.
            cursampno = 0;
            if (TlDevice.MsrStatus.status != TlDevice.enumMsrStatus.TriggerOn)
                return false;
            if (TlDevice.MsrStatus.SampleCount <= 0)
                return false;
            // Index of the newest sample, e.g. SampleCount 500 gives 499. A count of 0 or less
            // already returned false above, so this index is never negative.
            cursampno = TlDevice.MsrStatus.SampleCount - 1;
            return true;
        }

        // デバイスごとのデフォルトチャンネル情報を取得
        public static void GetDefaultDeviceChannelInfo(int ch, out int unit, out double datamax, out double datamin)
        {
            // These zero assignments are overwritten by TlDevice's own out parameters.
            unit = 0;
            datamax = 0.0;
            datamin = 0.0;
            TlDevice.GetDefaultDeviceChannelInfo(ch, out unit, out datamax, out datamin);
        }

        // 計測停止
        public static void SetSamplingPauseOn()
        {
            SamplingPause = true;
        }

        // 計測再開
        public static void SetSamplingPauseOff()
        {
            SamplingPause = false;
        }

        // サンプリング数、単位、値からサンプリング時間を計算(秒単位)
        public static double GetMeasureSecTimeFromSamplingParams(int samplingnum, int samplingunit, double samplingvalue)
        {
            // Unit codes are 0 for microseconds, 1 for milliseconds and 2 for seconds. Any other
            // code leaves the period at 0, so the result is 0.
            double ret = 0.0;
            switch (samplingunit)
            {
                case 0: // μs
                    ret = ((double)samplingvalue / (1000.0 * 1000.0));
                    break;
                case 1: // ｍｓ
                    ret = ((double)samplingvalue / (1000.0));
                    break;
                case 2: // ｓ
                    ret = ((double)samplingvalue);
                    break;
            }
            // Period times sample count, e.g. 1000 samples with unit 1 and value 2 gives 0.002 ×
            // 1000 = 2 seconds.
            ret *= samplingnum;
            return ret;
        }

        // 全CHを計測したときの記録に必要なサイズ情報を取得(チャンネル数、１chあたりのサンプル数)
        public static string GetSamplingDataCapaInfo(int channelnum, int samplingnum)
        {
            // サンプリングデータ格納に必要なサイズ・空きメモリ
            double samplingdatapos = ((double)channelnum * samplingnum * 8);
            double av;
            double ram;
            string datainfomtation;
            // The size needed above assumes 8 bytes per value, e.g. 16 channels × 10,000 samples =
            // 1,280,000 bytes. This counter reads available memory once from the local machine
            // (".").
            PerformanceCounter pc = new PerformanceCounter();
            pc.CategoryName = "Memory";
            pc.CounterName = "Available Bytes";
            pc.MachineName = ".";
            av = pc.NextValue();

            // 文字列取得
            datainfomtation = samplingdatapos.ToString("###,###,###,###,##0") + "/" + av.ToString("###,###,###,###,##0");

            // メモリ使用量
            if (av == 0)
                ram = 0;
            else
                ram = samplingdatapos / av * 100;
            // Shows the share of available memory the data would use, e.g. 1,280,000 /
            // 4,000,000,000 × 100 = 0.032 percent, printed with three decimals. A zero reading
            // gives 0 instead of dividing by zero.
            datainfomtation += " (使用率: " + ram.ToString("####0.000") + "%)";

            return datainfomtation;
        }
        // ***************************************************************************************
        //　ＤＡ情報取得・設定 　
        // ***************************************************************************************
        // データサンプル数を取得する
        public static int DaGetSampleNum()
        {
            // Returns 0 whatever the device configuration. The D/A queries in this section report
            // zero samples, zero channels, zero frequency, an empty name and a 0 to 0 range.
            int tret = 0;
            return tret;
        }

        // チャランル数を取得する
        public static int DaGetChannelNum()
        {
            int tret = 0;
            return tret;
        }

        // サンプリング周波数を取得する
        public static double DaGetSamplingFreq()
        {
            double tret = 0.0;
            return tret;
        }

        // チャンネル名を取得する
        public static string DaGetChannelName()
        {
            string ch1name;
            string ch2name;
            string retName;
            ch1name = "";
            ch2name = "";
            retName = "";
            return retName;
        }

        // 電圧レンジを取得する
        public static void DaGetMinMaxValue(out double minValue, out double maxValue)
        {
            minValue = 0.0;
            maxValue = 0.0;
        }

        // ***************************************************************************************
        //　ＡＤ情報取得
        // ***************************************************************************************

        // ＡＤチャンネル最大数を取得
        public static int AdGetChannelNumMax()
        {
            int chnum = 0;
            // Normal mode looks up the top board's entry in TlDevice.BoardTypeList. Multi and Sync
            // report 96, the size of the per-channel arrays.
            if (TlDevice.BoardConfig.SyncMode == enumSyncMode.Normal)
            {
                int bin = TlDevice.BoardConfig.BoardType[TlDevice.BoardConfig.UseBoardTop];

                // A board type of -1 means none has been chosen; it gives 0 channels instead of
                // being used as a list index.
                if (bin == -1)
                    chnum = 0;
                else
                    chnum = TlDevice.BoardTypeList[bin].ChannelMax;
            }
            else
            {
                chnum = 96;
            }
            return chnum;
        }

        // AD可能チャンネル数を取得
        public static int AdGetChannelNum()
        {
            int tret = 0;
            // The channel loops in SetupDataChannelStartTime, UpdateChannelUnitByScaling,
            // SetZeroBaseScaling and ResetZeroBaseScaling stop at this count rather than at 96.
            tret = TlDevice.BoardConfig.ChannelNum;
            return tret;
        }

        // ＡＤデータ数を取得
        public static int AdGetSampleNum()
        {
            int tret = 0;
            // When LowHighSpeedMeasureMode is 0 the board's sample number is used; any other value
            // uses the low-speed sampling number from MsrConfig.
            if (TlDevice.LowHighSpeedMeasureMode == 0)
                tret = TlDevice.BoardConfig.SampleNum;
            else
                tret = TlDevice.MsrConfig.LowSpeedSamplingNumber;
            return tret;
        }

        // ＡＤサンプリング周波数を取得
        public static double AdGetSamplingFreq()
        {
            double tret = 0.0;
            // The frequency is the reciprocal of the period, e.g. 0.001 s gives 1000 Hz. A period
            // of 0 gives positive infinity, because this is double division and raises no
            // exception.
            tret = 1.0 / TlDevice.MsrConfig.SamplingClockSecValue;
            return tret;
        }

        // 使用するデバイスの先頭を取得
        public static int AdGetUseBoardTop()
        {
            int tret = 0;
            tret = TlDevice.BoardConfig.UseBoardTop;
            return tret;
        }

        // 使用するデバイス数を取得
        public static int AdGetUseBoardNum()
        {
            int tret = 0;
            tret = TlDevice.BoardConfig.UseBoardNum;
            return tret;
        }

        // 各デバイスのチャンネル数を取得
        public static int AdGetChannelLen(int bindex)
        {
            int tret = 0;
            // bindex indexes BoardConfig's per-board arrays, which LoadFileAllConfig fills 8
            // entries at a time.
            tret = TlDevice.BoardConfig.ChannelLen[bindex];
            return tret;
        }

        // 指定ch名を取得
        public static string AdGetInitialChannelName(int bindex, int cindex)
        {
            string tret = "";
            int index;
            string typestr;
            // The board type code chooses the name prefix, e.g. type 3 with cindex 5 gives
            // "AD0216-ch5". Unknown codes, including -1, fall back to "AD-ch5".
            index = TlDevice.BoardConfig.BoardType[bindex];
            switch (index)
            {
                case 0:
                    typestr = "AD1612";
                    break;
                case 1:
                    typestr = "AD0412";
                    break;
                case 2:
                    typestr = "AD0212";
                    break;
                case 3:
                    typestr = "AD0216";
                    break;
                case 4:
                    typestr = "AD0216H";
                    break;
                case 5:
                    typestr = "ADK02";
                    break;
                case 6:
                    typestr = "AD0224";
                    break;
                default:
                    typestr = "AD";
                    break;
            }
            tret = typestr + "-ch" + cindex.ToString();
            return tret;
        }

        // 指定ch名を取得
        public static string AdGetChannelName(int bindex, int cindex)
        {
            string tret = "";
            int index;
            string typestr;
            // Uses the same mapping as AdGetInitialChannelName, so both return the same name for
            // the same arguments.
            index = TlDevice.BoardConfig.BoardType[bindex];
            switch (index)
            {
                case 0:
                    typestr = "AD1612";
                    break;
                case 1:
                    typestr = "AD0412";
                    break;
                case 2:
                    typestr = "AD0212";
                    break;
                case 3:
                    typestr = "AD0216";
                    break;
                case 4:
                    typestr = "AD0216H";
                    break;
                case 5:
                    typestr = "ADK02";
                    break;
                case 6:
                    typestr = "AD0224";
                    break;
                default:
                    typestr = "AD";
                    break;
            }
            tret = typestr + "-ch" + cindex.ToString();
            return tret;
        }

        // 指定ch単位を取得
        public static void AdGetInitUnitInfo(int bindex, int ch, out string unitName, out string symbolName, out double minValue, out double maxValue, out int dpoint)
        {
            unitName = "";
            symbolName = "";
            minValue = 0.0;
            maxValue = 0.0;
            dpoint = 0;

            // The defaults above are replaced at once. Every board and channel reports volts, -10
            // to 10, with 3 decimal places; bindex and ch do not affect the result.
            unitName = "V";
            symbolName = "V";
            minValue = -10.0;
            maxValue = 10.0;
            dpoint = 3;
        }

        // 指定ch単位を取得
        public static void AdGetUnitInfo(int bindex, int ch, out string unitName, out string symbolName, out double minValue, out double maxValue, out int dpoint)
        {
            unitName = "";
            symbolName = "";
            minValue = 0.0;
            maxValue = 0.0;
            dpoint = 0;

            // Gives the same fixed result as AdGetInitUnitInfo, whatever bindex and ch are.
            unitName = "V";
            symbolName = "V";
            minValue = -10.0;
            maxValue = 10.0;
            dpoint = 3;
        }

        // シングル装置計測起動状態を記録 読込
        public static bool LoadFileAllConfig(string fname)
        {
            string lineData;
            string curData;
            string tmpStr;
            int tmpVal;
            int section;
            int sectionField;
            int j;
            int k;
            int l;
            int m;
            int n;

            // A missing file counts as success and leaves all current settings unchanged.
            if (!File.Exists(fname))
                return true;
            try
            {
                // Reads Shift_JIS, the encoding SaveFileAllConfig writes with. Any exception from
                // opening or reading lands in the catch below and becomes a false return.
                using (var sr = new System.IO.StreamReader(fname, Encoding.GetEncoding("Shift_JIS")))
                {
                    // section picks the settings block and sectionField counts value lines within
                    // it. Fields are matched by position and not by the name before the colon, so
                    // the lines must come in exactly the order SaveFileAllConfig writes them.
                    section = 0;
                    sectionField = 0;
                    tmpStr = "";
                    tmpVal = 0;
                    while ((lineData = sr.ReadLine()) != null)
                    {
                        // The compared text is the part after the colon; on the header lines
                        // SaveFileAllConfig writes, that part is the $...$ marker. The second call
                        // fills MyCsBase.StringField, which the array cases below index.
                        curData = MyCsBase.GetColonField(lineData);
                        MyCsBase.GetFieldFromStringLine(curData, 0);
                        // A marker line resets the field counter, so each block starts again at
                        // field 0. Value lines that come before any marker are treated as
                        // BoardConfig, because section starts at 0.
                        if (curData == "$BoardConfig$")
                        {
                            section = 0; sectionField = 0;
                        }
                        else if (curData == "$MsrConfig$")
                        {
                            section = 1; sectionField = 0;
                        }
                        else if (curData == "$AutoSave$")
                        {
                            section = 2; sectionField = 0;
                        }
                        else if (curData == "$ArOperation$")
                        {
                            section = 3; sectionField = 0;
                        }
                        else
                        {
                            switch (section)
                            {
                                // BoardConfig
                                case 0:
                                    switch (sectionField)
                                    {
                                        // Enum and numeric fields are converted with
                                        // MyCsBase.StrToInt and cast without a range check.
                                        case 0: TlDevice.BoardConfig.DeviceConnect = (TlDevice.enumDeviceConnect)MyCsBase.StrToInt(curData); break;
                                        case 1: TlDevice.BoardConfig.SyncMode = (enumSyncMode)MyCsBase.StrToInt(curData); break;
                                        case 2: TlDevice.BoardConfig.UseBoardNum = MyCsBase.StrToInt(curData); break;
                                        case 3: TlDevice.BoardConfig.UseBoardTop = MyCsBase.StrToInt(curData); break;
                                        case 4: TlDevice.BoardConfig.ChannelNum = MyCsBase.StrToInt(curData); break;
                                        case 5: TlDevice.BoardConfig.SampleNum = MyCsBase.StrToInt(curData); break;
                                        // Each array line holds 8 comma-separated entries, one per
                                        // board slot.
                                        case 6: for (j = 0; j < 8; j++) TlDevice.BoardConfig.BoardType[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 7: for (j = 0; j < 8; j++) TlDevice.BoardConfig.DeviceID[j] = (short)MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 8: for (j = 0; j < 8; j++) TlDevice.BoardConfig.DeviceSerial[j] = MyCsBase.StringField[j]; break;
                                        case 9: for (j = 0; j < 8; j++) TlDevice.BoardConfig.DeviceMode[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 10: for (j = 0; j < 8; j++) TlDevice.BoardConfig.ChannelStart[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 11: for (j = 0; j < 8; j++) TlDevice.BoardConfig.ChannelEnd[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 12: for (j = 0; j < 8; j++) TlDevice.BoardConfig.ChannelLen[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        // Field 13 is the OpenedID line; it is saved but skipped
                                        // on load.
                                        case 13:
                                            break;
                                        case 14:
                                            // 16 values stored board by board, two per board, at
                                            // position 2*board + k; e.g. board 3 with k 1 is field
                                            // 7.
                                            tmpVal = 0;
                                            for (j = 0; j < 8; j++)
                                            {
                                                for (k = 0; k < 2; k++)
                                                {
                                                    TlDevice.BoardConfig.InputCouple[j, k] = MyCsBase.StrToInt(MyCsBase.StringField[tmpVal]);
                                                    tmpVal++;
                                                }
                                            }
                                            break;
                                        case 15:
                                            tmpVal = 0;
                                            for (j = 0; j < 8; j++)
                                            {
                                                for (k = 0; k < 2; k++)
                                                {
                                                    TlDevice.BoardConfig.InputAtt[j, k] = MyCsBase.StrToInt(MyCsBase.StringField[tmpVal]);
                                                    tmpVal++;
                                                }
                                            }
                                            break;
                                        case 16:
                                            tmpVal = 0;
                                            for (j = 0; j < 8; j++)
                                            {
                                                for (k = 0; k < 2; k++)
                                                {
                                                    TlDevice.BoardConfig.InputGain[j, k] = MyCsBase.StrToInt(MyCsBase.StringField[tmpVal]);
                                                    tmpVal++;
                                                }
                                            }
                                            break;
                                        case 17:
                                            // Flattened in j, k, l, m, n order with n changing
                                            // fastest: 8×2×2×2×3 = 192 values, the same count the
                                            // saver writes.
                                            tmpVal = 0;
                                            for (j = 0; j < 8; j++)
                                            {
                                                for (k = 0; k < 2; k++)
                                                {
                                                    for (l = 0; l < 2; l++)
                                                    {
                                                        for (m = 0; m < 2; m++)
                                                        {
                                                            for (n = 0; n < 3; n++)
                                                            {
                                                                TlDevice.BoardConfig.CalibOffset[j, k, l, m, n] = MyCsBase.StrToInt(MyCsBase.StringField[tmpVal]);
                                                                tmpVal++;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case 18:
                                            // 64 doubles in j, k, l, m order, matching the 8×2×2×2
                                            // values the saver writes.
                                            tmpVal = 0;
                                            for (j = 0; j < 8; j++)
                                            {
                                                for (k = 0; k < 2; k++)
                                                {
                                                    for (l = 0; l < 2; l++)
                                                    {
                                                        for (m = 0; m < 2; m++)
                                                        {
                                                            TlDevice.BoardConfig.CalibLsbv[j, k, l, m] = MyCsBase.StrToDouble(MyCsBase.StringField[tmpVal]);
                                                            tmpVal++;
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case 19: for (j = 0; j < 8; j++) TlDevice.BoardConfig.BoardType2[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 20: for (j = 0; j < 8; j++) TlDevice.BoardConfig.IpAddress[j] = MyCsBase.StringField[j]; break;
                                        case 21: for (j = 0; j < 8; j++) TlDevice.BoardConfig.PortNumber[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 22: for (j = 0; j < 8; j++) TlDevice.BoardConfig.ChannelStart2[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 23: for (j = 0; j < 8; j++) TlDevice.BoardConfig.ChannelEnd2[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 24: for (j = 0; j < 8; j++) TlDevice.BoardConfig.ChannelLen2[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        // Field 25 is the OpenedLan line; it is saved but not
                                        // restored.
                                        case 25:
                                            break;
                                    }
                                    break;
                                // MsrConfig
                                case 1:
                                    switch (sectionField)
                                    {
                                        // MsrConfig lines each hold one value, which is read from
                                        // the whole value text rather than from StringField.
                                        case 0: TlDevice.MsrConfig.MsrBaseMode = (TlDevice.enumMsrBaseMode)MyCsBase.StrToInt(curData); break;
                                        case 1: TlDevice.MsrConfig.MsrBaseTriggerDataNum = MyCsBase.StrToInt(curData); break;
                                        case 2: TlDevice.MsrConfig.MsrMode = (TlDevice.enumMsrMode)MyCsBase.StrToInt(curData); break;
                                        case 3: TlDevice.MsrConfig.RepeatWaitSec = MyCsBase.StrToInt(curData); break;
                                        case 4: TlDevice.MsrConfig.IntervalCycle = MyCsBase.StrToInt(curData); break;
                                        case 5: TlDevice.MsrConfig.StartMode = (TlDevice.enumStartMode)MyCsBase.StrToInt(curData); break;
                                        case 6: TlDevice.MsrConfig.DataBufferSize = MyCsBase.StrToInt(curData); break;
                                        case 7: TlDevice.MsrConfig.DataReadSize = MyCsBase.StrToInt(curData); break;
                                        case 8: TlDevice.MsrConfig.InputRange = MyCsBase.StrToInt(curData); break;
                                        case 9: TlDevice.MsrConfig.InputCouple = MyCsBase.StrToInt(curData); break;
                                        case 10: TlDevice.MsrConfig.InputAtt = MyCsBase.StrToInt(curData); break;
                                        case 11: TlDevice.MsrConfig.InputGain = MyCsBase.StrToInt(curData); break;
                                        case 12: TlDevice.MsrConfig.SamplingClockMode = MyCsBase.StrToInt(curData); break;
                                        case 13: TlDevice.MsrConfig.SamplingClockSource = MyCsBase.StrToInt(curData); break;
                                        case 14: TlDevice.MsrConfig.SamplingClockDivider = MyCsBase.StrToInt(curData); break;
                                        case 15: TlDevice.MsrConfig.Ch2ClockPhase = MyCsBase.StrToInt(curData); break;
                                        case 16: TlDevice.MsrConfig.AverageNum = MyCsBase.StrToInt(curData); break;
                                        case 17: TlDevice.MsrConfig.FilterMode = MyCsBase.StrToInt(curData); break;
                                        case 18: TlDevice.MsrConfig.SamplingClockValue = MyCsBase.StrToDouble(curData); break;
                                        case 19: TlDevice.MsrConfig.SamplingClockUnit = MyCsBase.StrToInt(curData); break;
                                        // Loaded as stored; it is not recalculated from
                                        // SamplingClockValue and SamplingClockUnit.
                                        case 20: TlDevice.MsrConfig.SamplingClockSecValue = MyCsBase.StrToDouble(curData); break;
                                        case 21: TlDevice.MsrConfig.TriggerSource = MyCsBase.StrToInt(curData); break;
                                        case 22: TlDevice.MsrConfig.TriggerChannel = MyCsBase.StrToInt(curData); break;
                                        case 23: TlDevice.MsrConfig.TriggerLevel = MyCsBase.StrToInt(curData); break;
                                        case 24: TlDevice.MsrConfig.TriggerHyLevel = MyCsBase.StrToInt(curData); break;
                                        case 25: TlDevice.MsrConfig.TriggerUpperLimit = MyCsBase.StrToInt(curData); break;
                                        case 26: TlDevice.MsrConfig.TriggerLowerLimit = MyCsBase.StrToInt(curData); break;
                                        case 27: TlDevice.MsrConfig.PreTriggerNum = MyCsBase.StrToInt(curData); break;
                                    }
                                    break;
                                // AutoSave
                                case 2:
                                    switch (sectionField)
                                    {
                                        // Booleans were written with bool.ToString(), that is as
                                        // True or False.
                                        case 0: clsSaveDataFile.AutoSaveConfig.SaveOn = MyCsBase.StrToBool(curData); break;
                                        // The folder and title are taken as the raw value text.
                                        case 1: clsSaveDataFile.AutoSaveConfig.SaveFolder = curData; break;
                                        case 2: clsSaveDataFile.AutoSaveConfig.DataFileType = MyCsBase.StrToInt(curData); break;
                                        case 3: clsSaveDataFile.AutoSaveConfig.DataFileTitle = curData; break;
                                        case 4: clsSaveDataFile.AutoSaveConfig.DataFileSerial = MyCsBase.StrToInt(curData); break;
                                    }
                                    break;
                                // Operation
                                case 3:
                                    switch (sectionField)
                                    {
                                        case 0: ArOperationOn = MyCsBase.StrToBool(curData); break;
                                        case 1: ArOperationChannelNum = MyCsBase.StrToInt(curData); break;
                                        // Each of these lines holds 96 entries, one per channel.
                                        case 2: for (j = 0; j < 96; j++) ArOperationName[j] = MyCsBase.StringField[j]; break;
                                        case 3: for (j = 0; j < 96; j++) ArOperation[j] = MyCsBase.StringField[j]; break;
                                        case 4: for (j = 0; j < 96; j++) ArOperationUnit[j] = MyCsBase.StringField[j]; break;
                                        case 5: for (j = 0; j < 96; j++) ArOperationDataMin[j] = MyCsBase.StrToDouble(MyCsBase.StringField[j]); break;
                                        case 6: for (j = 0; j < 96; j++) ArOperationDataMax[j] = MyCsBase.StrToDouble(MyCsBase.StringField[j]); break;
                                        case 7: for (j = 0; j < 96; j++) ArOperationDecmalPoint[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                        case 8: for (j = 0; j < 96; j++) DefChannelName[j] = MyCsBase.StringField[j]; break;
                                        case 9: for (j = 0; j < 96; j++) DefChannelUnit[j] = MyCsBase.StringField[j]; break;
                                        case 10: for (j = 0; j < 96; j++) DefChannelDataMin[j] = MyCsBase.StrToDouble(MyCsBase.StringField[j]); break;
                                        case 11: for (j = 0; j < 96; j++) DefChannelDataMax[j] = MyCsBase.StrToDouble(MyCsBase.StringField[j]); break;
                                        case 12: for (j = 0; j < 96; j++) DefChannelDecmalPoint[j] = MyCsBase.StrToInt(MyCsBase.StringField[j]); break;
                                    }
                                    break;
                            }
                            // Advances after every non-marker line, including lines with no
                            // matching case. One extra or missing line therefore shifts every
                            // later field in that block.
                            sectionField++;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception gives false. Fields assigned before the failing line keep their
                // new values.
                return false;
            }
            return true;
        }

        // シングル装置計測起動状態を記録 書込
        public static bool SaveFileAllConfig(string fname)
        {
            string dataStr;
            int i;
            int k;
            int l;
            int m;
            int n;
            int tmpVal;

            // Overwrites the file (append is false) in Shift_JIS. There is no catch here, so an
            // I/O error reaches the caller instead of becoming a false return. The order of the
            // lines below is the positional format LoadFileAllConfig expects.
            using (var sw = new StreamWriter(fname, false, Encoding.GetEncoding("Shift_JIS")))
            {
                // A section header line. The loader compares only the text after the colon, so the
                // --SectionN-- prefix does not affect loading.
                dataStr = "--Section1--:$BoardConfig$";
                sw.WriteLine(dataStr);
                dataStr = "DeviceConnect:"; dataStr += ((int)TlDevice.BoardConfig.DeviceConnect).ToString(); sw.WriteLine(dataStr);
                dataStr = "SyncMode:"; dataStr += ((int)TlDevice.BoardConfig.SyncMode).ToString(); sw.WriteLine(dataStr);
                dataStr = "UseBoardNum:"; dataStr += TlDevice.BoardConfig.UseBoardNum.ToString(); sw.WriteLine(dataStr);
                dataStr = "UseBoardTop:"; dataStr += TlDevice.BoardConfig.UseBoardTop.ToString(); sw.WriteLine(dataStr);
                dataStr = "ChannelNum:"; dataStr += TlDevice.BoardConfig.ChannelNum.ToString(); sw.WriteLine(dataStr);
                dataStr = "SampleNum:"; dataStr += TlDevice.BoardConfig.SampleNum.ToString(); sw.WriteLine(dataStr);
                dataStr = "BoardType:";
                // Eight entries joined by commas, with no comma after index 7.
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.BoardType[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "DeviceID:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.DeviceID[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "DeviceSerial:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.DeviceSerial[i]; if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "DeviceMode:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.DeviceMode[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "ChannelStart:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.ChannelStart[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "ChannelEnd:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.ChannelEnd[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "ChannelLen:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.ChannelLen[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                // OpenedID is written as field 13 of this block; the loader skips that field.
                dataStr = "OpenedID:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.OpenedID[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "InputCouple:";
                tmpVal = 0;
                for (i = 0; i < 8; i++)
                {
                    for (k = 0; k < 2; k++)
                    {
                        // tmpVal counts the entries written, so a comma follows every one of the
                        // 16 entries except the last.
                        dataStr += TlDevice.BoardConfig.InputCouple[i, k].ToString(); if (tmpVal < 15) { dataStr += ","; }
                        tmpVal++;
                    }
                }
                sw.WriteLine(dataStr);
                dataStr = "InputAtt:";
                tmpVal = 0;
                for (i = 0; i < 8; i++)
                {
                    for (k = 0; k < 2; k++)
                    {
                        dataStr += TlDevice.BoardConfig.InputAtt[i, k].ToString(); if (tmpVal < 15) { dataStr += ","; }
                        tmpVal++;
                    }
                }
                sw.WriteLine(dataStr);
                dataStr = "InputGain:";
                tmpVal = 0;
                for (i = 0; i < 8; i++)
                {
                    for (k = 0; k < 2; k++)
                    {
                        dataStr += TlDevice.BoardConfig.InputGain[i, k].ToString(); if (tmpVal < 15) { dataStr += ","; }
                        tmpVal++;
                    }
                }
                sw.WriteLine(dataStr);
                dataStr = "CalibOffset:";
                tmpVal = 0;
                for (i = 0; i < 8; i++)
                {
                    for (k = 0; k < 2; k++)
                    {
                        for (l = 0; l < 2; l++)
                        {
                            // The loop variables n and m are named the other way round from the
                            // loader, but the index order and the sizes (2, then 3) are the same,
                            // so each value returns to the same position on load.
                            for (n = 0; n < 2; n++)
                            {
                                for (m = 0; m < 3; m++)
                                {
                                    dataStr += TlDevice.BoardConfig.CalibOffset[i, k, l, n, m].ToString(); if (tmpVal < 191) { dataStr += ","; }
                                    tmpVal++;
                                }
                            }
                        }
                    }
                }
                sw.WriteLine(dataStr);
                dataStr = "CalibLsbv:";
                tmpVal = 0;
                for (i = 0; i < 8; i++)
                {
                    for (k = 0; k < 2; k++)
                    {
                        for (l = 0; l < 2; l++)
                        {
                            for (n = 0; n < 2; n++)
                            {
                                // A comma follows every value except the 64th (index 63).
                                dataStr += TlDevice.BoardConfig.CalibLsbv[i, k, l, n].ToString(); if (tmpVal < 63) { dataStr += ","; }
                                tmpVal++;
                            }
                        }
                    }
                }
                sw.WriteLine(dataStr);
                dataStr = "BoardType2:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.BoardType2[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "IpAddress:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.IpAddress[i]; if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "PortNumber:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.PortNumber[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "ChannelStart2:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.ChannelStart2[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "ChannelEnd2:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.ChannelEnd2[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "ChannelLen2:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.ChannelLen2[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                // OpenedLan is field 25 of this block; the loader reads past it without storing
                // it.
                dataStr = "OpenedLan:";
                for (i = 0; i < 8; i++) { dataStr += TlDevice.BoardConfig.OpenedLan[i].ToString(); if (i < 7) { dataStr += ","; } }
                sw.WriteLine(dataStr);
                dataStr = "--Section2--:$MsrConfig$";
                sw.WriteLine(dataStr);
                dataStr = "MsrBaseMode:"; dataStr += ((int)TlDevice.MsrConfig.MsrBaseMode).ToString(); sw.WriteLine(dataStr);
                dataStr = "MsrBaseTriggerDataNum:"; dataStr += TlDevice.MsrConfig.MsrBaseTriggerDataNum.ToString(); sw.WriteLine(dataStr);
                dataStr = "MsrMode:"; dataStr += ((int)TlDevice.MsrConfig.MsrMode).ToString(); sw.WriteLine(dataStr);
                dataStr = "RepeatWaitSec:"; dataStr += TlDevice.MsrConfig.RepeatWaitSec.ToString(); sw.WriteLine(dataStr);
                dataStr = "IntervalCycle:"; dataStr += TlDevice.MsrConfig.IntervalCycle.ToString(); sw.WriteLine(dataStr);
                dataStr = "StartMode:"; dataStr += ((int)TlDevice.MsrConfig.StartMode).ToString(); sw.WriteLine(dataStr);
                dataStr = "DataBufferSize:"; dataStr += TlDevice.MsrConfig.DataBufferSize.ToString(); sw.WriteLine(dataStr);
                dataStr = "DataReadSize:"; dataStr += TlDevice.MsrConfig.DataReadSize.ToString(); sw.WriteLine(dataStr);
                dataStr = "InputRange:"; dataStr += TlDevice.MsrConfig.InputRange.ToString(); sw.WriteLine(dataStr);
                dataStr = "InputCouple:"; dataStr += TlDevice.MsrConfig.InputCouple.ToString(); sw.WriteLine(dataStr);
                dataStr = "InputAtt:"; dataStr += TlDevice.MsrConfig.InputAtt.ToString(); sw.WriteLine(dataStr);
                dataStr = "InputGain:"; dataStr += TlDevice.MsrConfig.InputGain.ToString(); sw.WriteLine(dataStr);
                dataStr = "SamplingClockMode:"; dataStr += TlDevice.MsrConfig.SamplingClockMode.ToString(); sw.WriteLine(dataStr);
                dataStr = "SamplingClockSource:"; dataStr += TlDevice.MsrConfig.SamplingClockSource.ToString(); sw.WriteLine(dataStr);
                dataStr = "SamplingClockDivider:"; dataStr += TlDevice.MsrConfig.SamplingClockDivider.ToString(); sw.WriteLine(dataStr);
                dataStr = "Ch2ClockPhase:"; dataStr += TlDevice.MsrConfig.Ch2ClockPhase.ToString(); sw.WriteLine(dataStr);
                dataStr = "AverageNum:"; dataStr += TlDevice.MsrConfig.AverageNum.ToString(); sw.WriteLine(dataStr);
                dataStr = "FilterMode:"; dataStr += TlDevice.MsrConfig.FilterMode.ToString(); sw.WriteLine(dataStr);
                dataStr = "SamplingClockValue:"; dataStr += TlDevice.MsrConfig.SamplingClockValue.ToString(); sw.WriteLine(dataStr);
                dataStr = "SamplingClockUnit:"; dataStr += TlDevice.MsrConfig.SamplingClockUnit.ToString(); sw.WriteLine(dataStr);
                dataStr = "SamplingClockSecValue:"; dataStr += TlDevice.MsrConfig.SamplingClockSecValue.ToString(); sw.WriteLine(dataStr);
                dataStr = "TriggerSource:"; dataStr += TlDevice.MsrConfig.TriggerSource.ToString(); sw.WriteLine(dataStr);
                dataStr = "TriggerChannel:"; dataStr += TlDevice.MsrConfig.TriggerChannel.ToString(); sw.WriteLine(dataStr);
                dataStr = "TriggerLevel:"; dataStr += TlDevice.MsrConfig.TriggerLevel.ToString(); sw.WriteLine(dataStr);
                dataStr = "TriggerHyLevel:"; dataStr += TlDevice.MsrConfig.TriggerHyLevel.ToString(); sw.WriteLine(dataStr);
                dataStr = "TriggerUpperLimit:"; dataStr += TlDevice.MsrConfig.TriggerUpperLimit.ToString(); sw.WriteLine(dataStr);
                dataStr = "TriggerLowerLimit:"; dataStr += TlDevice.MsrConfig.TriggerLowerLimit.ToString(); sw.WriteLine(dataStr);
                dataStr = "PreTriggerNum:"; dataStr += TlDevice.MsrConfig.PreTriggerNum.ToString(); sw.WriteLine(dataStr);
                dataStr = "--Section3--:$AutoSave$";
                sw.WriteLine(dataStr);
                // Booleans are written as True or False by bool.ToString().
                dataStr = "SaveOn:"; dataStr += clsSaveDataFile.AutoSaveConfig.SaveOn.ToString(); sw.WriteLine(dataStr);
                dataStr = "SaveFolder:"; dataStr += clsSaveDataFile.AutoSaveConfig.SaveFolder; sw.WriteLine(dataStr);
                dataStr = "DataFileType:"; dataStr += clsSaveDataFile.AutoSaveConfig.DataFileType.ToString(); sw.WriteLine(dataStr);
                dataStr = "DataFileTitle:"; dataStr += clsSaveDataFile.AutoSaveConfig.DataFileTitle; sw.WriteLine(dataStr);
                dataStr = "DataFileSerial:"; dataStr += clsSaveDataFile.AutoSaveConfig.DataFileSerial.ToString(); sw.WriteLine(dataStr);
                dataStr = "--Section4--:$ArOperation$";
                sw.WriteLine(dataStr);
                dataStr = "ArOperationOn:"; dataStr += ArOperationOn.ToString(); sw.WriteLine(dataStr);
                dataStr = "ArOperationChannelNum:"; dataStr += ArOperationChannelNum.ToString(); sw.WriteLine(dataStr);
                // Each per-channel array is written as one line of 96 entries joined by commas and
                // read back by index 0–95. A null string entry concatenates as empty text.
                dataStr = "ArOperationName:"; for (i = 0; i < 96; i++) { dataStr += ArOperationName[i]; if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "ArOperation:"; for (i = 0; i < 96; i++) { dataStr += ArOperation[i]; if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "ArOperationUnit:"; for (i = 0; i < 96; i++) { dataStr += ArOperationUnit[i]; if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "ArOperationDataMin:"; for (i = 0; i < 96; i++) { dataStr += ArOperationDataMin[i].ToString(); if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "ArOperationDataMax:"; for (i = 0; i < 96; i++) { dataStr += ArOperationDataMax[i].ToString(); if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "ArOperationDecmalPoint:"; for (i = 0; i < 96; i++) { dataStr += ArOperationDecmalPoint[i].ToString(); if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "DefChannelName:"; for (i = 0; i < 96; i++) { dataStr += DefChannelName[i]; if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "DefChannelUnit:"; for (i = 0; i < 96; i++) { dataStr += DefChannelUnit[i]; if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "DefChannelDataMin:"; for (i = 0; i < 96; i++) { dataStr += DefChannelDataMin[i].ToString(); if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "DefChannelDataMax:"; for (i = 0; i < 96; i++) { dataStr += DefChannelDataMax[i].ToString(); if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);
                dataStr = "DefChannelDecmalPoint:"; for (i = 0; i < 96; i++) { dataStr += DefChannelDecmalPoint[i].ToString(); if (i < 95) { dataStr += ","; } } sw.WriteLine(dataStr);

            }

            // Returns true whenever the writer finishes; failures surface as exceptions instead.
            return true;
        }

        // システムのスタートアップ時読込
        public static bool LoadFileAllConfigInit(out string fname)
        {
            // AD情報の初期化
            clsComBase.InitialDaqChannelCustom();

            // Custom channel data has already been reset before loading. If the startup file is
            // missing, that reset state stays in place and the result is still true. fname is
            // returned so the caller can report which file was used.
            fname = clsComBase.SystemFolder + "\\" + clsComBase.MSR_STARTUP_FNAME;
            return LoadFileAllConfig(fname);
        }

        // システムファイルに保存
        public static bool SaveFileAllConfigInit(out string fname)
        {
            // Writes to the same startup path that LoadFileAllConfigInit reads.
            fname = clsComBase.SystemFolder + "\\" + clsComBase.MSR_STARTUP_FNAME;
            return SaveFileAllConfig(fname);
        }

        // スケーリングの設定でチャンネルの単位を変更する
        public static void UpdateChannelUnitByScaling()
        {
            int ch;
            int channelMax;
            int sampleMax;
            int i;

            // Works on the current A/D dataset's channel group and only on its first
            // AdGetChannelNum() channels.
            int chGroupHandle = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
            channelMax = AdGetChannelNum();
            sampleMax = AdGetSampleNum();

            // スケーリングしている場合
            for (i = 0; i < channelMax; i++)
            {
                // Scaled channels take their unit and range from the scaling settings; unscaled
                // ones go back to TlDevice's device defaults. In both cases the symbol is the
                // default symbol for that unit.
                if (MsrToolChannel[i].ScalingOn)
                {
                    MsrChannel.DataChannel[chGroupHandle, i].Unit = MsrToolChannel[i].ScaleOutUnit;
                    MsrChannel.DataChannel[chGroupHandle, i].UnitSymbol = MsrUnit.GetDefaultSymbolNo(chGroupHandle, MsrChannel.DataChannel[chGroupHandle, i].Unit);
                    MsrChannel.DataChannel[chGroupHandle, i].DataMax = MsrToolChannel[i].DataMax;
                    MsrChannel.DataChannel[chGroupHandle, i].DataMin = MsrToolChannel[i].DataMin;
                }
                else
                {
                    // Here ch receives a unit number, not a channel index.
                    GetDefaultDeviceChannelInfo(i, out ch, out double datamax, out double datamin);
                    MsrChannel.DataChannel[chGroupHandle, i].Unit = ch;
                    MsrChannel.DataChannel[chGroupHandle, i].UnitSymbol = MsrUnit.GetDefaultSymbolNo(chGroupHandle, ch);
                    MsrChannel.DataChannel[chGroupHandle, i].DataMax = datamax;
                    MsrChannel.DataChannel[chGroupHandle, i].DataMin = datamin;
                }
            }
        }

        // 初期イベントマーカーのchar
        public static char GetEventShortCutChar(int index)
        {
            // assume "A"〜
            char tchar = (char)('A' + index);
            // Index 0 gives 'A', 2 gives 'C' and 25 gives 'Z'. Indexes outside 0–25 are not
            // checked and give other characters.
            return tchar;
        }

        // イベントマーカーのindex
        public static int GetInxdexOfEventShortCut(char schar)
        {
            int i = schar;
            int ret;

            // Case-insensitive inverse of GetEventShortCutChar: 'C' and 'c' both give 2, and
            // digits or other characters give -1.
            if (('A' <= i) && (i <= 'Z'))
            {
                ret = i - 'A';
            }
            else if (('a' <= i) && (i <= 'z'))
            {
                ret = i - 'a';
            }
            else
            {
                ret = -1;
            }

            return ret;
        }

        // 初期設定値ロード
        public static void InitialDefChannel()
        {
            int i;

            for (i = 0; i < 96; i++)
            {
                // Names run from ADIN_CH0 to ADIN_CH95, each with unit Volt, range -10 to 10 and 3
                // decimal places, the same range and precision as AdGetInitUnitInfo.
                DefChannelName[i] = "ADIN_CH" + i.ToString();
                DefChannelUnit[i] = "Volt";
                DefChannelDataMax[i] = 10.0;
                DefChannelDataMin[i] = -10.0;
                DefChannelDecmalPoint[i] = 3;
            }
        }

        // ０点補正スケーリング
        public static void SetZeroBaseScaling(int cgHandle)
        {
            int ch;
            int num;
            int j;
            double vMin;
            double vMax;
            double sum = 0.0;

            // For each active channel, averages the max value of every data point that
            // GetChannelData reports as valid and sets B to minus that mean, so A*(x+B)+C with A=1
            // and C=0 moves the mean to zero. E.g. valid values 0.1 and 0.3 give mean 0.2 and B =
            // -0.2, so a later 0.5 scales to 0.3.
            int channelMax = AdGetChannelNum();
            for (ch = 0; ch < channelMax; ch++)
            {
                num = 0;
                sum = 0.0;
                for (j = 0; j < MsrChannel.DataChannel[cgHandle, ch].DataNum; j++)
                {
                    vMin = 0.0; vMax = 0.0;
                    // Points for which GetChannelData returns false are left out of both the sum
                    // and the count.
                    if (MsrChannel.GetChannelData(cgHandle, ch, j, ref vMin, ref vMax))
                    {
                        sum = sum + vMax;
                        num++;
                    }
                }

                // With no valid points B becomes 0, so values are not shifted even though scaling
                // is switched on.
                if (num > 0)
                    MsrToolChannel[ch].ScaleCoeffB = -(sum / num);
                else
                    MsrToolChannel[ch].ScaleCoeffB = 0.0;
                // Overwrites any existing A and C, so earlier custom scaling on these channels is
                // replaced.
                MsrToolChannel[ch].ScalingOn = true;
                MsrToolChannel[ch].ScaleCoeffA = 1;
                MsrToolChannel[ch].ScaleCoeffC = 0;
            }
        }

        // ０点補正スケーリングのリセット
        public static void ResetZeroBaseScaling()
        {
            int ch;
            int channelMax = AdGetChannelNum();
            // Restores the identity coefficients and switches scaling off, but only for the first
            // AdGetChannelNum() channels; later entries keep their settings.
            for (ch = 0; ch < channelMax; ch++)
            {
                MsrToolChannel[ch].ScalingOn = false;
                MsrToolChannel[ch].ScaleCoeffA = 1;
                MsrToolChannel[ch].ScaleCoeffB = 0;
                MsrToolChannel[ch].ScaleCoeffC = 0;
            }
        }

        // 全チャンネルのスケーリングスイッチをオフ
        public static void OffAllChannelScaling()
        {
            int ch;
            // Covers all 96 entries and changes only the switch. The coefficients stay, so
            // switching scaling back on restores the earlier transform.
            for (ch = 0; ch < 96; ch++)
            {
                MsrToolChannel[ch].ScalingOn = false;
            }
        }

        // スケーリング値を取得
        public static double GetScalingValue(int ch, double value)
        {
            // Applies A*(value+B)+C whatever ScalingOn says, so callers have to check that flag
            // themselves. E.g. A=2, B=-0.5, C=1 and value 1.5 give 2×1.0+1 = 3. ch must be 0–95.
            double ret = MsrToolChannel[ch].ScaleCoeffA * (value + MsrToolChannel[ch].ScaleCoeffB) + MsrToolChannel[ch].ScaleCoeffC;
            return ret;
        }
    }
}
