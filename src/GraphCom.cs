/*
 * Holds the shared, process-wide configuration for up to 32 graph panels of 64 graphs each, along
 * with the routines that fill, save and rescale it. Initial fills the window-type name and mapping
 * tables, resets every panel slot and the one-panel buffers to defaults, and then applies presets
 * through SetupGraphConfigByMsrWinType, the switch every type change goes through. Panel settings
 * are written to and read back from Shift_JIS text files, where values are matched purely by line
 * position after a section marker. Axis scaling runs as a chain: data max/min, division size,
 * start and width in divisions, then scroll position. Each step reads fields the previous one
 * wrote into the same stGraphConfig, and the scrollbar and cursor helpers translate between those
 * positions and WinForms controls.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// Every member is static, so all callers read and write the same panel and graph tables. A
    /// panel handle indexes the first dimension of GraphConfig and GPanelConfig, and a graph index
    /// within the panel indexes the second dimension.
    /// </summary>
    public class GraphCom
    {
        /// <summary>
        /// メジャーウィンドウの種類名
        /// </summary>
        public static string[] MsrWinTypeName = new string[50];        // Type名
        /// <summary>
        /// メジャーウィンドウのタイプ（グラフタイプ）と GraphType リストとの対応表
        /// </summary>
        public static int[] MsrWinTypeList = new int[50];             // GraphType リスト

        /// <summary>
        /// メジャーウィンドウの種類名の数
        /// </summary>
        public static int MsrWinTypeNameNum;                          // 表の数
        /// <summary>
        /// メジャーウィンドウのタイプ（グラフタイプ）とGraphTypeリストとの対応表の数
        /// </summary>
        public static int MsrWinTypeListNum;                          // 表の数

        /// <summary>
        /// メジャー日時表示フォーマット名
        /// </summary>
        public static string[] MsrDateFormat = new string[50];         // 表示フォーマット

        /// <summary>
        /// メジャー日時表示フォーマットの数
        /// </summary>
        public static int MsrDateFormatNum;


        /// <summary>
        /// GPanelにアサインされた情報
        /// </summary>
        public static GPanelDef.stGPanelConfig[] GPanelConfig = new GPanelDef.stGPanelConfig[32];
        /// <summary>
        /// GPanelのグラフにアサインされた情報
        /// </summary>
        public static GraphDef.stGraphConfig[,] GraphConfig = new GraphDef.stGraphConfig[32, 64];
        /// <summary>
        /// GPanelのタイプ設定のためのバッファ
        /// </summary>
        public static GPanelDef.stGPanelConfig GPanelConfigBuff;
        /// <summary>
        /// GPanelの指定タイプのグラフ情報格納用のバッファで使用する
        /// </summary>
        public static GraphDef.stGraphConfig[] GraphConfigBuff = new GraphDef.stGraphConfig[64];

        /// <summary>
        /// クリップボード用
        /// </summary>
        public static int CurGPanelStart = 0;
        public static int CurGPanelEnd = 0;
        public static GPanelDef.stGPanelConfig CurGPanelConfig;
        public static int CurGraphStart = 0;
        public static int CurGraphEnd = 0;
        public static GraphDef.stGraphConfig CurGraphConfig;

        /// <summary>
        /// The order matters only for the last step. SetupGraphBuffTypeList loops up to
        /// MsrWinTypeNameNum, which stays zero until InitialMsrWinTypeName sets it to 26. Calling
        /// it first would prepare no per-preset buffer slots. The panel and buffer resets do not
        /// read the name tables, because the preset switch takes its number directly.
        /// </summary>
        public static void Initial()
        {
            // メジャーウィンドウの種類名など初期化
            InitialMsrWinTypeName();

            // GPanelConfig 初期化 
            for (int i = 0; i < 32; i++)
            {
                // All 32 slots are reset, and this also marks each one free (Enable false).
                // GetNewGPanelHandle then returns 0 on its first call after Initial. Nothing in
                // this file sets Enable back to true.
                InitialGPanel(i);
            }

            // GPanelConfig初期化 - 1枚分のバッファ -
            InitialGPanelBuff();
            // GraphConfigBuff 初期化 - 1枚分のバッファ -
            SetupGraphBuffTypeList();
         }

        /// <summary>
        /// Fills two tables. MsrWinTypeName holds 26 display names indexed by preset number.
        /// MsrWinTypeList holds 8 entries that map a selection index to a preset number.
        /// SetupGPanelGraphType reads the list, so selection 0 applies preset 22 and selection 7
        /// applies preset 25. SetupGraphBuffTypeList walks all 26 names, including presets that no
        /// list entry points to.
        /// </summary>
        public static void InitialMsrWinTypeName()
        {
            MsrWinTypeName[0] = "オシロスコープ(左Y軸:指定単位 X軸:時間)";
            MsrWinTypeName[1] = "オシロスコープ(左Y軸:電圧 右Y軸:電圧 X軸:時間)";
            MsrWinTypeName[2] = "XYオシロスコープ(左Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[3] = "XYオシロスコープ(左Y軸:電圧 右Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[4] = "トレンドグラフ1(左Y軸:指定単位 X軸:時刻)";
            MsrWinTypeName[5] = "トレンドグラフ(左Y軸:電圧 右Y軸:電圧 X軸:時刻)";
            MsrWinTypeName[6] = "基本グラフ2(左Y軸:指定単位 X軸:時間)";
            MsrWinTypeName[7] = "ノーマルグラフ(左Y軸:電圧 右Y軸:電圧 X軸:時間)";
            MsrWinTypeName[8] = "ノーマルグラフ(左Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[9] = "ノーマルグラフ(左Y軸:電圧 右Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[10] = "ノーマルグラフ(左Y軸:電圧 X軸:時刻)";
            MsrWinTypeName[11] = "ノーマルグラフ(左Y軸:電圧 右Y軸:電圧 X軸:時刻)";
            MsrWinTypeName[12] = "対数グラフ2(左Y軸:指定単位 X軸:時間)";
            MsrWinTypeName[13] = "対数グラフ(左Y軸:電圧 右Y軸:電圧 X軸:時間)";
            MsrWinTypeName[14] = "対数グラフ(左Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[15] = "対数グラフ(左Y軸:電圧 右Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[16] = "対数グラフ(左Y軸:電圧 X軸:時刻)";
            MsrWinTypeName[17] = "対数グラフ(左Y軸:電圧 右Y軸:電圧 X軸:時刻)";
            MsrWinTypeName[18] = "XY対数グラフ(左Y軸:電圧 X軸:時間)";
            MsrWinTypeName[19] = "XY対数グラフ(左Y軸:電圧 右Y軸:電圧 X軸:時間)";
            MsrWinTypeName[20] = "XY対数グラフ(左Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[21] = "XY対数グラフ(左Y軸:電圧 右Y軸:電圧 X軸:指定チャンネル電圧)";
            MsrWinTypeName[22] = "基本グラフ1(左Y軸:指定単位 X軸:時間)";
            MsrWinTypeName[23] = "トレンドグラフ2(左Y軸:指定単位 X軸:時刻)";
            MsrWinTypeName[24] = "対数グラフ1(左Y軸:指定単位 X軸:時間)";
            MsrWinTypeName[25] = "LaBDAQ Visual";
            // The count drives SetupGraphBuffTypeList. A name added beyond index 25 without
            // raising this count leaves that preset out of the buffer. Both tables are fixed at 50
            // entries, which caps how many names and selections fit.
            MsrWinTypeNameNum = 26;
            // Each entry is a case number for SetupGraphConfigByMsrWinType, not a position in the
            // name table. For example, entry 2 holds 4, so selection 2 applies case 4. Entry 6
            // holds 0, so selection 6 applies the oscilloscope preset 0.
            MsrWinTypeList[0] = 22;
            MsrWinTypeList[1] = 6;
            MsrWinTypeList[2] = 4;
            MsrWinTypeList[3] = 23;
            MsrWinTypeList[4] = 24;
            MsrWinTypeList[5] = 12;
            MsrWinTypeList[6] = 0;
            MsrWinTypeList[7] = 25;
            // SetupGPanelGraphType indexes the list without checking it against this count.
            // Callers must therefore keep their selection index between 0 and 7. Higher indexes
            // read zero-filled slots and so apply preset 0.
            MsrWinTypeListNum = 8;
        }

        
        /// <summary>
        /// GPanelConfigの初期化
        /// </summary>
        /// <param name="handle"></param>
        public static void InitialGPanel(int handle)
        {
            // handle must be 0 to 31, matching the GPanelConfig and GraphConfig first dimensions.
            // The slot is marked free and given a one-column, four-row layout before its 64 graphs
            // are reset below.
            GPanelConfig[handle].Enable = false;            // GPanel初期化時 XNum,YNum 最大値入れておく
            GPanelConfig[handle].XNum = 1;
            GPanelConfig[handle].YNum = 4;
            // WinNum is computed from the two counts, so editing XNum or YNum here keeps the
            // window total consistent. One column by four rows gives 4. InitialGPanelBuff instead
            // writes the literal 4.
            GPanelConfig[handle].WinNum = GPanelConfig[handle].XNum * GPanelConfig[handle].YNum;
            GPanelConfig[handle].XScrollMode = GPanelDef.enumScrollMode.Common;             // スクロールモード
            GPanelConfig[handle].YScrollMode = GPanelDef.enumScrollMode.Common;
            GPanelConfig[handle].XDivMode = GPanelDef.enumDivMode.Common;
            GPanelConfig[handle].YDivMode = GPanelDef.enumDivMode.Common;
            GPanelConfig[handle].MarkerOn = false;           // マーカーを表示するか
            GPanelConfig[handle].CursorSize1 = 1;
            GPanelConfig[handle].CursorSize2 = 1;
            // Panel slots default to Orange and Violet cursors. The buffer in InitialGPanelBuff
            // uses MistyRose and LightGreen, so a panel built from the buffer starts with
            // different cursor colours than a reset slot.
            GPanelConfig[handle].CursorColor1 = Color.Orange;
            GPanelConfig[handle].CursorColor2 = Color.Violet;
            // The status text count is 5 for panel slots and 3 for the buffer. Copying settings
            // between the two therefore changes this value.
            GPanelConfig[handle].StatusTextLineNum = 5;       // [20141128]
            GPanelConfig[handle].UpdateTime = 200;             // 更新インターバル
            GPanelConfig[handle].MsrWinStart = 0;            // GraphConfigのスタート位置
            GPanelConfig[handle].CurCtlNo = 0;               // コントローラ用
            GPanelConfig[handle].CurWinNo = 0;               // カーソルと同じ
            GPanelConfig[handle].CurCursorNo = 0;
            GPanelConfig[handle].CursorCatch = false;        // カーソルで、相手チャンネルもつくか
            GPanelConfig[handle].gChannelNo = 6;             // fft用にカスタムで定義された値を使用
            GPanelConfig[handle].PanelInfo = "";
            // MessageBoxOn and the two font sizes are set only for panel slots; InitialGPanelBuff
            // does not assign them. SaveGPanelConfig and LoadGPanelConfig persist all three,
            // MessageBoxOn under the key CursorInfoBoxOn.
            GPanelConfig[handle].MessageBoxOn = false;  // [2015/02/02]
            GPanelConfig[handle].ChannelFontSize = 10;       // [2015/02/04]
            GPanelConfig[handle].UnitGridFontSize = 9;       // [2015/02/04]

            // GraphConfig 初期化
            for (int i = 0; i < 64; i++)
            {
                // InitialGraphConfig allocates fresh channel arrays and writes every default. The
                // preset call that follows then overwrites layout, axis and computed range fields
                // with case 25. Swapping the two calls would let the generic defaults replace the
                // preset.
                InitialGraphConfig(ref GraphConfig[handle, i]);

                // Preset 25 sets LgYChannelNum to 0, replacing the 1 written by
                // InitialGraphConfig. A freshly reset graph therefore lists no left channels until
                // a caller fills LgYChannel and its count. The identity channel map from
                // InitialGraphConfig is kept.
                SetupGraphConfigByMsrWinType(ref GraphConfig[handle, i], 25);
            }
        }

        /// <summary>
        /// GPanelConfigBuffの初期化
        /// </summary>
        public static void InitialGPanelBuff()
        {
            // Mirrors InitialGPanel for the single buffer panel, which is kept separate from the
            // 32 live slots. The buffer's values differ in cursor colours and status text line
            // count. It also omits the cursor info box flag and the two font sizes.
            GPanelConfigBuff.Enable = false;              // GPanelConfigBuff 初期化
            GPanelConfigBuff.XNum = 1;
            GPanelConfigBuff.YNum = 4;
            // WinNum is a literal here, not XNum times YNum, so it must be changed together with
            // XNum and YNum to stay consistent.
            GPanelConfigBuff.WinNum = 4;
            GPanelConfigBuff.XScrollMode = GPanelDef.enumScrollMode.Common;
            GPanelConfigBuff.YScrollMode = GPanelDef.enumScrollMode.Common;
            GPanelConfigBuff.XDivMode = GPanelDef.enumDivMode.Common;
            GPanelConfigBuff.YDivMode = GPanelDef.enumDivMode.Common;
            GPanelConfigBuff.MarkerOn = false;
            GPanelConfigBuff.CursorSize1 = 1;
            GPanelConfigBuff.CursorSize2 = 1;
            GPanelConfigBuff.CursorColor1 = Color.MistyRose;
            GPanelConfigBuff.CursorColor2 = Color.LightGreen; 
            GPanelConfigBuff.StatusTextLineNum = 3;           // [20141128]
            GPanelConfigBuff.UpdateTime = 200;
            GPanelConfigBuff.MsrWinStart = 0;
            GPanelConfigBuff.CurCtlNo = 0;
            GPanelConfigBuff.CurWinNo = 0;
            GPanelConfigBuff.CurCursorNo = 0;
            GPanelConfigBuff.CursorCatch = false;
            GPanelConfigBuff.gChannelNo = 6;
            GPanelConfigBuff.PanelInfo = "";

            // GraphConfigBuff 初期化
            for (int i = 0; i < 64; i++)
            {
                // Every buffer graph gets defaults and then preset 25. Initial afterwards
                // overwrites slots 0 to 25 with their own preset numbers through
                // SetupGraphBuffTypeList, so only slots 26 to 63 keep preset 25.
                InitialGraphConfig(ref GraphConfigBuff[i]);
                SetupGraphConfigByMsrWinType(ref GraphConfigBuff[i], 25);
            }
        }

        /// <summary>
        /// GraphConfigの初期化
        /// </summary>
        /// <param name="grcon"></param>
        public static void InitialGraphConfig(ref GraphDef.stGraphConfig grcon)
        {
            // 標準グラフメニュー Type 0:BasicOsc 1:MinMax 2:NormalGraph 3:Trend
            grcon.MsrWinType = 0;
            // The config is passed by ref, so every assignment lands in the caller's array
            // element. The channel arrays below are newly allocated, replacing any arrays the
            // element held before instead of clearing them.
            grcon.GraphType = GraphDef.enumGraphType.Graph;
            grcon.Title = "Title";
            grcon.TitleEnabled = false;
            grcon.LegendEnable = true;
            grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
            // LegendSpace, DigitalValueSpace and LissajousSpace reserve room beside the plot for
            // the legend, the digital readout and the Lissajous view. Each feature's flag decides
            // whether its space is used.
            grcon.LegendSpace = 70;
            // DigitalValueOn is an int flag. SetupGPanelGraphDigitalOnOff writes 0 for off and 1
            // for on, and SaveGPanelConfigDigital stores the raw number under the key SizeAutoOn.
            grcon.DigitalValueOn = 0;
            grcon.DigitalValueSpace = 80;
            grcon.LissajousOn = false;
            grcon.LissajousSpace = 160;
            // Lissajous plotting is off, with channel 0 on the X side and channel 1 on the Y side.
            // Nothing else in this file reads these fields.
            grcon.LissajousChannelX = 0;
            grcon.LissajousChannelY = 1;
            grcon.TopSpace = 0;
            grcon.BottomSpace = 0;
            grcon.LeftSpace = 80;
            grcon.RightSpace = 0;
            grcon.BackColor = Color.White;
            grcon.GridColor = Color.Black;
            // These are the visible division counts. The position routines use half of each as the
            // distance from base to centre. For example, 10 X divisions put the centre 5 divisions
            // after the base.
            grcon.YDivNum = 4;
            grcon.XDivNum = 10;
            // Y軸 Left
            grcon.LgUnit = 0;
            // The unit index and symbol index travel together. GetDefValueFromSymbol and
            // GetSymbolValueFromDef convert stored division and base values between symbol units
            // and base units using this pair.
            grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo( 0, 0);
            grcon.LgMode = GraphDef.enumGridMode.Linear;
            // With base -10, 5 per division and 4 Y divisions, the left axis spans -10 to +10.
            // LgLineaDrawDigits sets the number of digits drawn on its labels.
            grcon.LgLinearBaseValue = -10;
            grcon.LgLinearDivValue = 5;
            grcon.LgLineaDrawDigits = 3;
            grcon.LgLogBaseValue = -5;            // MIN値
            grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
            // One left channel is shown. Every loop in this file that walks LgYChannel stops at
            // LgYChannelNum, so the remaining 63 entries of the identity map are ignored until the
            // count grows.
            grcon.LgYChannelNum = 1;
            // Both arrays have 64 entries, matching the 64-by-64 grid that SaveGPanelConfig writes
            // per panel for line colours, line sizes and channel maps.
            grcon.LgYChannel = new int[64];
            grcon.LChannnelDraw = new GraphDef.stChannelDraw[64];
            for (int i = 0; i < 64; i++)
            {
                grcon.LgYChannel[i] = i;                         // グラフに表示するチャンネル番号1〜最大数
                grcon.LChannnelDraw[i].Style = GraphDef.enumGraphDrawStyle.LineOnly;
                grcon.LChannnelDraw[i].LineColor = Color.Blue;
                grcon.LChannnelDraw[i].LineSize = 1;
                grcon.LChannnelDraw[i].LineStyle = GraphDef.enumLineStyle.Solid;
                grcon.LChannnelDraw[i].MarkerType = GraphDef.enumMarkerType.Rectangle;
                grcon.LChannnelDraw[i].MarkerColor = Color.Black;
                grcon.LChannnelDraw[i].MarkerSize = 3;
                // LastDispPos is the per-channel field that ResetDrawGraph clears. It starts at 0
                // for all 64 slots.
                grcon.LChannnelDraw[i].LastDispPos = 0;
            }
            // Only slots 0 to 5 get distinct colours. Slot 1 keeps blue, and slots 6 to 63 keep
            // the blue set in the loop.
            grcon.LChannnelDraw[0].LineColor = Color.Red;
            grcon.LChannnelDraw[1].LineColor = Color.Blue;
            grcon.LChannnelDraw[2].LineColor = Color.Green;
            grcon.LChannnelDraw[3].LineColor = Color.DarkRed;
            grcon.LChannnelDraw[4].LineColor = Color.DarkBlue;
            grcon.LChannnelDraw[5].LineColor = Color.DarkGreen;
            // Y軸 Right
            grcon.RgEnabled = false;
            grcon.RgUnit = 0;
            grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0);
            grcon.RgMode = GraphDef.enumGridMode.Linear;
            // The right axis defaults to -5 with 1 per division. With 4 divisions that spans -5 to
            // -1, which differs from the centred left default.
            grcon.RgLinearBaseValue = -5;
            grcon.RgLinearDivValue = 1;
            grcon.RgLineaDrawDigits = 1;
            grcon.RgLogBaseValue = -5;            // MIN値
            grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
            grcon.RgYChannelNum = 0;
            grcon.RgYChannel = new int[64];
            grcon.RChannnelDraw = new GraphDef.stChannelDraw[64];
            for (int i = 0; i < 64; i++)
            {
                // The right channel map is also an identity map of 64 entries. Only the first
                // RgYChannelNum entries are read anywhere in this file.
                grcon.RgYChannel[i] = i;
                grcon.RChannnelDraw[i].Style = GraphDef.enumGraphDrawStyle.LineOnly;
                grcon.RChannnelDraw[i].LineColor = Color.Blue;
                grcon.RChannnelDraw[i].LineSize = 1;
                grcon.RChannnelDraw[i].LineStyle = GraphDef.enumLineStyle.Solid;
                grcon.RChannnelDraw[i].MarkerType = GraphDef.enumMarkerType.Rectangle;
                grcon.RChannnelDraw[i].MarkerColor = Color.Black;
                grcon.RChannnelDraw[i].MarkerSize = 3;
                grcon.RChannnelDraw[i].LastDispPos = 0;
            }
            // X軸 Bottom
            grcon.BgType = GraphDef.enumGridType.Unit;
            grcon.BgUnit = 4;                                       // sec
            grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo( 0, 4); 
            // The bottom grid defaults to a unit axis starting at 0 with one unit per division.
            // The date-time fields below are still filled so a switch to a date-time grid has
            // usable values.
            grcon.BgMode = GraphDef.enumGridMode.Linear;
            grcon.BgLinearBaseValue = 0;                   // スタート時間 
            grcon.BgLinearDivValue = 1;                    // 1目盛り
            grcon.BgLineaDrawDigits = 1;
            // Places the current time at the centre of the date axis. GetDateTimeDivValue(0) gives
            // the length of one division at date setting 0, which is multiplied by half the
            // division count. With 10 divisions and, for example, a 1-second division, the base
            // lies 5 seconds before now. Configs built at different moments therefore differ.
            double time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
            grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time);
            grcon.BgDateTimeDiv = 0;
            grcon.BgDateTimeMode = 6;
            grcon.BgLogBaseValue = -3;            // MIN値
            grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
            // BgXChannelNum 0 means X is time, not a data channel. SetupGraphCursorOfGraphCtrl,
            // GetGraphCursorTimeInfo and GetGraphCursolInfo all branch on whether this value is
            // above 0.
            grcon.BgXChannelNum = 0;                             // X軸  
            grcon.BgXChannel = new int[64]; // X軸チャンネル
            for (int i = 0; i < 64; i++)
            {
                // Identity map for X channels. CopyGridBottom copies only element 0 of this array
                // between configs.
                grcon.BgXChannel[i] = i;
            }

            // 計算変数領域
            grcon.YLDataMax = 0;
            // The YL, YR and X computed fields start at zero or DateTime.MinValue. They are
            // meaningful only after the auto-range chain starting at
            // SetGraphGridDataMaxMinByChannnelDataMaxMin has filled them.
            grcon.YLDataMin = 0;
            grcon.YLDataLinearStart = 0;
            grcon.YLDataLinearMid = 0;
            grcon.YLDataLogStart = 0;
            grcon.YLDataDivWidth = 0;
            grcon.YLDataDivPos = 0;
            grcon.YRDataMax = 0;
            grcon.YRDataMin = 0;
            grcon.YRDataLinearStart = 0;
            grcon.YRDataLinearMid = 0;
            grcon.YRDataLogStart = 0;
            grcon.YRDataDivWidth = 0;
            grcon.YRDataDivPos = 0;
            grcon.XDataMax = 0;
            grcon.XDataMin = 0;
            grcon.XDateTimeMax = DateTime.MinValue;
            grcon.XDateTimeMin = DateTime.MinValue;
            grcon.XDataLinearStart = 0;
            grcon.XDataLinearMid = 0;
            grcon.XDataDateTimeStart = DateTime.MinValue;
            grcon.XDataDateTimeMid = DateTime.MinValue;
            grcon.XDataLogStart = 0;
            grcon.XDataDivWidth = 0;
            grcon.XDataDivPos = 0;

            // カーソル用スクロールバー 
            grcon.CursorMax = 0;
            // With CursorMax 0, UpdateGraphCursorScrollBarByInternalPos sets an empty 0..0 bar
            // until SetupGraphCursorOfGraphCtrl counts samples from the data.
            grcon.CursorPosition1 = 0;
            grcon.CursorPosition2 = 0;
        }

        /// <summary>
        /// グラフタイプにもとづき、GraphConfigBuffの各パラメータを設定する
        /// </summary>
        public static void SetupGraphBuffTypeList()
        {
            // Buffer slot i receives preset i for i from 0 to MsrWinTypeNameNum - 1, so the buffer
            // holds one sample config per preset. Only preset fields change; the channel arrays
            // allocated earlier by InitialGPanelBuff stay in place. With a count of 0 the loop
            // does nothing.
            for (int i = 0; i < GraphCom.MsrWinTypeNameNum; i++)
            {
                SetupGraphConfigByMsrWinType(ref GraphConfigBuff[i], i);   // Widnow Type
            }
        }

        /// <summary>
        /// ウィンドウ形式（グラフタイプ）に合わせて、GraphConfigの各パラメータを設定する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="wtype"></param>
        public static void SetupGraphConfigByMsrWinType(ref GraphDef.stGraphConfig grcon, int wtype)
        {
            // Each case overwrites layout, grid modes and scale defaults. Cases 0 to 24 leave
            // channel lists, channel counts, drawing styles, title text, MsrWinType and the
            // computed range fields as they were. A wtype outside 0 to 25 matches no case and
            // leaves grcon unchanged.
            double time;

            // The cases form three GraphType groups: 0 to 3 are Osc; 4, 5, 22 and 24 are Trend;
            // all others are Graph. Every odd case from 1 to 21 enables the right axis, and cases
            // 23 and 25 leave it off.
            switch (wtype)
            {
                //  左指定、下時間(指定) オシロスコープ形式
                case 0:
                    // Preset 0 is an oscilloscope layout with time along X (BgXChannelNum 0, unit
                    // grid in BgUnit 4) and only the left axis, on 4 divisions of 5 from -10. The
                    // title is on, and the narrow margins are 5 on each side except 80 on the
                    // left.
                    grcon.GraphType = GraphDef.enumGraphType.Osc;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false; grcon.RgUnit = 0;  // 電圧　1V
                    grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;                        // 単位表示
                    grcon.BgXChannelNum = 0;                                    // X軸
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    // XDivNum was set to 4 just above, so the base lands two date-setting-0
                    // divisions before now. Every case recomputes this after its own XDivNum so
                    // the centring follows that case's division count.
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / 右Y軸 指定、下時間(指定) オシロスコープ形式
                case 1:
                    // Preset 1 is preset 0 with the right axis turned on. Both Y axes share the
                    // -10 base and 5 per division, and the right margin stays 5.
                    grcon.GraphType = GraphDef.enumGraphType.Osc;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 指定CH1、下時間(指定) XYオシロ
                case 2:
                    // Preset 2 drives X from a data channel instead of time (BgXChannelNum 1). The
                    // X grid takes the same unit-0 scale as Y, -10 with 5 per division, so both
                    // axes span -10..+10 on 4 divisions.
                    grcon.GraphType = GraphDef.enumGraphType.Osc;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false; grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 指定CH1/指定CH2、下時間(指定) XYオシロ
                case 3:
                    // Preset 3 is preset 2 with the right axis on. It does not assign BgUnit or
                    // BgUnitSymbol, so the X unit and symbol stay whatever the graph held before
                    // this call.
                    grcon.GraphType = GraphDef.enumGraphType.Osc;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true; 
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgMode = GraphDef.enumGridMode.Linear;  // 単位表示
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸:指定、トレンド、標準時刻表示
                case 4:
                    // Preset 4 is a trend graph with a date-time X axis (BgType DateTime), title
                    // off and left axis only. The unit, linear and log X values are still written,
                    // but the date-time branches of the grid routines take their division from
                    // BgDateTimeDiv.
                    grcon.GraphType = GraphDef.enumGraphType.Trend;
                    grcon.TitleEnabled = false;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0;  // 電圧　1V
                    grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.DateTime;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸、トレンド、標準時刻表示
                case 5:
                    // Preset 5 is preset 4 with the title and the right axis turned on. The
                    // margins stay at the narrow trend values.
                    grcon.GraphType = GraphDef.enumGraphType.Trend;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.DateTime;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / 下Y軸 指定
                case 6:
                    // Preset 6 switches to the plain Graph type with wider margins (20 top, 36
                    // bottom, 115 left) and a unit time X axis. The title is off and only the left
                    // axis is used.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = false;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 115; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸 / 下Y軸 指定
                case 7:
                    // Preset 7 is preset 6 with the title and right axis on. The right margin
                    // grows from 5 to 60 to fit the second scale.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 115; grcon.RightSpace = 60;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / x下CH1 指定
                case 8:
                    // Preset 8 is a Graph with the left axis only and X driven by a data channel
                    // (BgXChannelNum 1). The X axis uses the same unit-0 scale as Y, -10 with 5
                    // per division.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 115; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸 / x下CH1 指定
                case 9:
                    // Preset 9 is preset 8 with the right axis on and a right margin of 60.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 115; grcon.RightSpace = 60;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / x時刻 指定
                case 10:
                    // Preset 10 is a Graph with a date-time X axis and the left axis only, with a
                    // right margin of 20. BgUnit is set to 0, unlike the time-unit presets, but no
                    // date-time path in this file reads the unit.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 115; grcon.RightSpace = 20;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.DateTime;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸 / x時刻 指定
                case 11:
                    // Preset 11 is preset 10 with the right axis on and a right margin of 60.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 115; grcon.RightSpace = 60;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.DateTime;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / 下Y軸 指定、対数
                case 12:
                    // Preset 12 puts the left axis on a logarithmic grid with only 2 Y divisions
                    // and a 130 left margin; X is a linear time axis. For log grids,
                    // SetGraphGridDivByDataMaxMin returns without change, and
                    // SetGraphGridControlItemByDiv works in decade exponents.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = false;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 2; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / 右Y軸 / 下Y軸 指定、対数
                case 13:
                    // Preset 13 makes both Y axes logarithmic over 4 divisions with a right margin
                    // of 80. X stays a linear unit time axis.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 80;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Log;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / x下CH1 指定、対数
                case 14:
                    // Preset 14 pairs a log left axis with a data-channel X axis (BgXChannelNum 1)
                    // on a linear unit-0 scale from -10.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸 / x下CH1 指定、対数
                case 15:
                    // Preset 15 is preset 14 with the right axis on, also logarithmic, and a right
                    // margin of 80.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 80;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Log;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / x時刻 指定、対数
                case 16:
                    // Preset 16 combines a log left axis with BgType DateTime and BgXChannelNum 1.
                    // Because the channel count is above 0, GetGraphCursorTimeInfo and
                    // GetGraphCursolInfo return without text for this preset.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.DateTime;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸 / x時刻 指定、対数
                case 17:
                    // Preset 17 is preset 16 with a logarithmic right axis and a right margin of
                    // 80.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 80;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Log;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.DateTime;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / 指定CH1 指定、対数
                case 18:
                    // Preset 18 has a log left axis and a logarithmic X grid in BgUnit 4, with
                    // time along X (BgXChannelNum 0). Its X log base is -3.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Log;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸 / 指定CH1 指定、対数
                case 19:
                    // Preset 19 is preset 18 with a logarithmic right axis and a right margin of
                    // 80.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 80;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Log;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Log;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / x下CH1 指定、対数
                case 20:
                    // Preset 20 puts both the left axis and X on log grids, with X driven by a
                    // data channel in unit 0. Its X log base is -2, not -3.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Log;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸/右Y軸 / x下CH1 指定、対数
                case 21:
                    // Preset 21 is preset 20 with a logarithmic right axis and a right margin of
                    // 80.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 130; grcon.RightSpace = 80;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = true;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Log;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 1;
                    grcon.BgUnit = 0; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.BgMode = GraphDef.enumGridMode.Log;  // 電圧　1V
                    grcon.BgLinearBaseValue = -10; grcon.BgLinearDivValue = 5; grcon.BgLineaDrawDigits = 1;
                    grcon.BgLogBaseValue = -2; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸:指定、トレンド、標準時刻表示
                case 22:
                    // Preset 22 is a Trend like preset 4 but with a unit X grid (BgType Unit)
                    // instead of date-time. MsrWinTypeList entry 0 points here.
                    grcon.GraphType = GraphDef.enumGraphType.Trend;
                    grcon.TitleEnabled = false;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0;  // 電圧　1V
                    grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸 / 下Y軸 指定
                case 23:
                    // Preset 23 is a Graph with the margins of preset 6 and a date-time X axis.
                    // The right axis is off even though the number is odd. MsrWinTypeList entry 3
                    // points here.
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.TitleEnabled = false;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 20; grcon.BottomSpace = 36;
                    grcon.LeftSpace = 115; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0; grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;  // 電圧　1V
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.DateTime;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // 左Y軸:指定、対数トレンド、標準時刻表示
                case 24:
                    // Preset 24 is a Trend with a logarithmic left axis over 2 Y divisions and a
                    // linear unit time X axis. MsrWinTypeList entry 4 points here.
                    grcon.GraphType = GraphDef.enumGraphType.Trend;
                    grcon.TitleEnabled = false;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 5; grcon.BottomSpace = 5;
                    grcon.LeftSpace = 80; grcon.RightSpace = 5;
                    grcon.BackColor = Color.White; grcon.GridColor = Color.Black;
                    grcon.YDivNum = 2; grcon.XDivNum = 4;
                    // LgGrid
                    grcon.LgUnit = 0; grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.LgMode = GraphDef.enumGridMode.Log;
                    grcon.LgLinearBaseValue = -10; grcon.LgLinearDivValue = 5; grcon.LgLineaDrawDigits = 1;
                    grcon.LgLogBaseValue = -2; grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // RgGrid
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0;  // 電圧　1V
                    grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0); grcon.RgMode = GraphDef.enumGridMode.Linear;
                    grcon.RgLinearBaseValue = -10; grcon.RgLinearDivValue = 5; grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -2; grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // BgGrid
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgXChannelNum = 0;
                    grcon.BgUnit = 4; grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4); grcon.BgMode = GraphDef.enumGridMode.Linear;  // sec
                    grcon.BgLinearBaseValue = 0; grcon.BgLinearDivValue = 1; grcon.BgLineaDrawDigits = 3;
                    grcon.BgLogBaseValue = -3; grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // DateTime
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time); grcon.BgDateTimeDiv = 0; grcon.BgDateTimeMode = 6;
                    break;

                // LaBDAQ Visual / サンプルメジャー
                case 25:
                    // Preset 25 is the only case that also sets MsrWinType, Title, both channel
                    // counts and the computed left and X range fields. InitialGPanel and
                    // InitialGPanelBuff apply it to every graph. MsrWinType becomes 4 here, not
                    // 25.
                    grcon.MsrWinType = 4;
                    grcon.GraphType = GraphDef.enumGraphType.Graph;
                    grcon.Title = "Signal";
                    grcon.TitleEnabled = true;
                    grcon.LegendEnable = true;
                    grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
                    grcon.TopSpace = 0;
                    grcon.BottomSpace = 0;
                    grcon.LeftSpace = 140;
                    grcon.RightSpace = 0;
                    grcon.BackColor = Color.White;
                    grcon.GridColor = Color.Black;
                    grcon.YDivNum = 4;
                    grcon.XDivNum = 10;
                    // Y軸 Left
                    grcon.LgUnit = 0;
                    grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0);
                    grcon.LgMode = GraphDef.enumGridMode.Linear;
                    grcon.LgLinearBaseValue = -10;
                    grcon.LgLinearDivValue = 5;
                    grcon.LgLineaDrawDigits = 3;
                    grcon.LgLogBaseValue = -5;            // MIN値
                    grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    // Zero left and right channels: graphs with this preset list nothing until the
                    // caller fills the maps and counts. The range, cursor and auto-scroll loops
                    // walk zero entries until then.
                    grcon.LgYChannelNum = 0;
                    // Y軸 Right
                    grcon.RgEnabled = false;
                    grcon.RgUnit = 0;
                    grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0);
                    grcon.RgMode = GraphDef.enumGridMode.Linear;
                    grcon.RgLinearBaseValue = -5;
                    grcon.RgLinearDivValue = 1;
                    grcon.RgLineaDrawDigits = 1;
                    grcon.RgLogBaseValue = -5;            // MIN値
                    grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    grcon.RgYChannelNum = 0;
                    // X軸 Bottom
                    grcon.BgType = GraphDef.enumGridType.Unit;
                    grcon.BgUnit = 4;                                       // sec
                    grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                    grcon.BgMode = GraphDef.enumGridMode.Linear;
                    grcon.BgLinearBaseValue = 0;                   // スタート時間 
                    grcon.BgLinearDivValue = 1;                    // 1目盛り
                    grcon.BgLineaDrawDigits = 1;
                    time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
                    // With XDivNum 10, the base falls five date-setting-0 divisions before now, so
                    // the present time sits at the centre of the ten divisions.
                    grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time);
                    grcon.BgDateTimeDiv = 0;
                    grcon.BgDateTimeMode = 6;
                    grcon.BgLogBaseValue = -3;            // MIN値
                    grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
                    grcon.BgXChannelNum = 0;                             // X軸  

                    // 計算変数領域
                    grcon.YLDataMax = 10;
                    // The left range is preset to -10..+10, so the grid steps have a symmetric
                    // range before any data-driven max/min. The right-axis computed fields (YR...)
                    // are not reset by this preset.
                    grcon.YLDataMin = -10;
                    grcon.YLDataLinearStart = 0;
                    grcon.YLDataLinearMid = 0;
                    grcon.YLDataLogStart = 0;
                    grcon.YLDataDivWidth = 0;
                    grcon.YLDataDivPos = 0;
                    grcon.XDataMax = 0;
                    grcon.XDataMin = 0;
                    grcon.XDateTimeMax = DateTime.MinValue;
                    grcon.XDateTimeMin = DateTime.MinValue;
                    grcon.XDataLinearStart = 0;
                    grcon.XDataLinearMid = 0;
                    grcon.XDataDateTimeStart = DateTime.MinValue;
                    grcon.XDataDateTimeMid = DateTime.MinValue;
                    grcon.XDataLogStart = 0;
                    grcon.XDataDivWidth = 0;
                    grcon.XDataDivPos = 0;

                    break;
            }
        }

        /// <summary>
        /// GraphConfig構造体変数にある該当変数のみ再設定する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="colorInit"></param>
        public static void SetupGraphConfigByMsrWinType25(ref GraphDef.stGraphConfig grcon, bool colorInit)
        {
            // Writes the same values as preset 25 of SetupGraphConfigByMsrWinType, except that
            // background and grid colours are written only when colorInit is true. A type change
            // can therefore keep colours chosen by the user or loaded from a file. The two copies
            // are separate code, so an edit to one does not reach the other.
            grcon.MsrWinType = 4;
            grcon.GraphType = GraphDef.enumGraphType.Graph;
            grcon.Title = "Signal";
            grcon.TitleEnabled = true;
            grcon.LegendEnable = true;
            grcon.LegendPosMode = GraphDef.enumLegendPosMode.Outside;
            grcon.TopSpace = 0;
            grcon.BottomSpace = 0;
            grcon.LeftSpace = 140;
            grcon.RightSpace = 0;
            // SetupGPanelGraphType25 passes false, so a panel-wide change to this type keeps every
            // graph's background and grid colours.
            if (colorInit)
            {
                grcon.BackColor = Color.White;
                grcon.GridColor = Color.Black;
            }
            grcon.YDivNum = 4;
            grcon.XDivNum = 10;
            // Y軸 Left
            grcon.LgUnit = 0;
            grcon.LgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0);
            grcon.LgMode = GraphDef.enumGridMode.Linear;
            grcon.LgLinearBaseValue = -10;
            grcon.LgLinearDivValue = 5;
            grcon.LgLineaDrawDigits = 3;
            grcon.LgLogBaseValue = -5;            // MIN値
            grcon.LgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
            grcon.LgYChannelNum = 0;
            // Y軸 Right
            grcon.RgEnabled = false;
            grcon.RgUnit = 0;
            grcon.RgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 0);
            grcon.RgMode = GraphDef.enumGridMode.Linear;
            grcon.RgLinearBaseValue = -5;
            grcon.RgLinearDivValue = 1;
            grcon.RgLineaDrawDigits = 1;
            grcon.RgLogBaseValue = -5;            // MIN値
            grcon.RgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
            grcon.RgYChannelNum = 0;
            // X軸 Bottom
            grcon.BgType = GraphDef.enumGridType.Unit;
            grcon.BgUnit = 4;                                       // sec
            grcon.BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
            grcon.BgMode = GraphDef.enumGridMode.Linear;
            grcon.BgLinearBaseValue = 0;                   // スタート時間 
            grcon.BgLinearDivValue = 1;                    // 1目盛り
            grcon.BgLineaDrawDigits = 1;
            // Same centring as in the preset switch: with 10 divisions, the present time sits five
            // date-setting-0 divisions after the base.
            double time = (MyCsBase.GetDateTimeDivValue(0) * (double)grcon.XDivNum / 2);
            grcon.BgDateTimeBaseValue = DateTime.Now.AddSeconds(-time);
            grcon.BgDateTimeDiv = 0;
            grcon.BgDateTimeMode = 6;
            grcon.BgLogBaseValue = -3;            // MIN値
            grcon.BgLogDrawStyle = GraphDef.enumLogDrawStyle.Exp;
            grcon.BgXChannelNum = 0;                             // X軸  

            // 計算変数領域
            grcon.YLDataMax = 10;
            grcon.YLDataMin = -10;
            grcon.YLDataLinearStart = 0;
            grcon.YLDataLinearMid = 0;
            grcon.YLDataLogStart = 0;
            grcon.YLDataDivWidth = 0;
            grcon.YLDataDivPos = 0;
            grcon.XDataMax = 0;
            grcon.XDataMin = 0;
            grcon.XDateTimeMax = DateTime.MinValue;
            grcon.XDateTimeMin = DateTime.MinValue;
            grcon.XDataLinearStart = 0;
            grcon.XDataLinearMid = 0;
            grcon.XDataDateTimeStart = DateTime.MinValue;
            grcon.XDataDateTimeMid = DateTime.MinValue;
            grcon.XDataLogStart = 0;
            grcon.XDataDivWidth = 0;
            grcon.XDataDivPos = 0;
        }

        /// <summary>
        /// 新規GPanel用GPanelHandle取得
        /// </summary>
        /// <returns></returns>
        public static int GetNewGPanelHandle()
        {
            // Linear scan for the first slot whose Enable flag is false, returning -1 when all 32
            // are enabled. The slot is not claimed here, so two calls with no Enable change in
            // between return the same handle.
            int i;
            int ret = -1;

            for (i = 0; i < 32; i++)
            {
                if (!(GPanelConfig[i].Enable))
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// GPanelタイプ変更
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <param name="grtype"></param>
        public static void SetupGPanelGraphType(int gpHandle, int grtype)
        {
            int i;
            // grtype is a selection index into MsrWinTypeList, not a preset number. For example,
            // grtype 1 applies preset 6 and grtype 7 applies preset 25. It must be below
            // MsrWinTypeListNum (8), because the list is indexed without a check.
            int grtype1 = GraphCom.MsrWinTypeList[grtype];
            for (i = 0; i < 64; i++)
            {
                // All 64 graph slots of the panel are rewritten, not only the WinNum visible ones.
                // Graphs that become visible when the layout grows then already carry the same
                // preset.
                SetupGraphConfigByMsrWinType(ref GraphCom.GraphConfig[gpHandle, i], grtype1);
            }
        }
        /// <summary>
        /// GPanelタイプ変更LaBDAQ Visual
        /// </summary>
        /// <param name="gpHandle"></param>
        public static void SetupGPanelGraphType25(int gpHandle)
        {
            int i;
            for (i = 0; i < 64; i++)
            {
                // Applies the preset-25 values to all 64 graphs of the panel while keeping each
                // graph's colours, because colorInit is false.
                SetupGraphConfigByMsrWinType25(ref GraphCom.GraphConfig[gpHandle, i], false);
            }
        }

        /// <summary>
        /// デジタル表示のオン/オフとスペースを全グラフに設定する
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <param name="onoff"></param>
        /// <param name="space"></param>
        public static void SetupGPanelGraphDigitalOnOff(int gpHandle, bool onoff, int space)
        {
            int i;
            for (i = 0; i < 64; i++)
            {
                // Both branches write the same space, and only DigitalValueOn differs (0 or 1).
                // Every one of the panel's 64 graphs is updated, whether or not it is visible.
                if (!onoff)
                {
                    GraphCom.GraphConfig[gpHandle, i].DigitalValueOn = 0;
                    GraphCom.GraphConfig[gpHandle, i].DigitalValueSpace = space;
                }
                else
                {
                    GraphCom.GraphConfig[gpHandle, i].DigitalValueOn = 1;
                    GraphCom.GraphConfig[gpHandle, i].DigitalValueSpace = space;
                }
            }
        }

        /// <summary>
        /// GPanelProperty データベースファイルFOLDERは外で（systemFolder)
        /// 　初期起動時
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <returns></returns>
        public static bool SaveGPanelConfigInit(int gpHandle)
        {
            // The startup file has one fixed name under SystemFolder shared by every handle, so
            // saving one panel replaces what another panel saved there. The ByHandle variants give
            // each handle its own file.
            string fname = clsComBase.SystemFolder + "\\" + clsComBase.GPANEL_STARTUP_FNAME;
            bool ret = SaveGPanelConfig(gpHandle, fname);
            return ret;
        }
        /// <summary>
        /// GPanelProperty データベースファイルFOLDERは外で（systemFolder)
        /// 　初期起動時
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <returns></returns>
        public static bool LoadGPanelConfigInit(int gpHandle)
        {
            // When the shared startup file is missing, LoadGPanelConfig returns true without
            // touching the panel, so the result is true both for a fresh start and for a
            // successful load.
            string fname = clsComBase.SystemFolder + "\\" + clsComBase.GPANEL_STARTUP_FNAME;
            bool ret = LoadGPanelConfig(gpHandle, fname);
            return ret;
        }
        /// <summary>
        /// GPanelProperty データベースファイルFOLDERは外で（systemFolder)
        /// 　初期起動時
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <returns></returns>
        public static bool SaveGPanelConfigInitByHandle(int gpHandle)
        {
            // The handle is formatted with at least two digits, so handle 3 gives the suffix
            // _03.txt and handle 12 gives _12.txt. Handles in this file stay below 32, so the
            // width stays two digits.
            string fname = clsComBase.SystemFolder + "\\" + clsComBase.GPANEL_STARTUP_FNAME2 + "_" + gpHandle.ToString("00") + ".txt";
            bool ret = SaveGPanelConfig(gpHandle, fname);
            return ret;
        }
        /// <summary>
        /// GPanelProperty データベースファイルFOLDERは外で（systemFolder)
        /// 　初期起動時
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <returns></returns>
        public static bool LoadGPanelConfigInitByHandle(int gpHandle)
        {
            // Must build exactly the same name as SaveGPanelConfigInitByHandle. A mismatch means
            // the file is never found, and the load reports success having read nothing.
            string fname = clsComBase.SystemFolder + "\\" + clsComBase.GPANEL_STARTUP_FNAME2 + "_" + gpHandle.ToString("00") + ".txt";
            bool ret = LoadGPanelConfig(gpHandle, fname);
            return ret;
        }

        /// <summary>
        /// GPanelのConfig設定値保存。YNum最大と、WinNum
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <param name="fname"></param>
        public static bool SaveGPanelConfig(int gpHandle,  string fname)
        {
            string Buff;                // ファイル書き出し一時格納用変数
            int i, j, k;

            // Creates or overwrites fname (append false) in Shift_JIS. The file has two sections,
            // each a marker line followed by values in a fixed order. LoadGPanelConfig ignores the
            // key before the colon and assigns by position, so any line added, removed or
            // reordered here must be mirrored in its switch.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname, false, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // Section1
                Buff = "--Section1--:$PanelConfig$";
                sw.WriteLine(Buff);
                // Section 1 holds ten panel-level values, read back as positions 0 to 9: YNum,
                // WinNum, the cursor info box flag, MarkerOn, the two font sizes, then colour and
                // size for each cursor. XNum, scroll modes and update time are not saved.
                Buff = "PanelYNum:";
                Buff += GraphCom.GPanelConfig[gpHandle].YNum.ToString();
                sw.WriteLine(Buff);
                Buff = "PanelWinNum:";
                Buff += GraphCom.GPanelConfig[gpHandle].WinNum.ToString();
                sw.WriteLine(Buff);


                // MessageBoxOn is written under the key CursorInfoBoxOn. bool.ToString produces
                // True or False, which MyCsBase.StrToBool must accept when the file is read back.
                Buff = "CursorInfoBoxOn:";
                Buff += GraphCom.GPanelConfig[gpHandle].MessageBoxOn.ToString();
                sw.WriteLine(Buff);
                Buff = "MarkerOn:";
                Buff += GraphCom.GPanelConfig[gpHandle].MarkerOn.ToString();
                sw.WriteLine(Buff);

                Buff = "ChannelFontSize:";
                Buff += GraphCom.GPanelConfig[gpHandle].ChannelFontSize.ToString();
                sw.WriteLine(Buff);
                Buff = "UnitGridFontSize:";
                Buff += GraphCom.GPanelConfig[gpHandle].UnitGridFontSize.ToString();
                sw.WriteLine(Buff);
                Buff = "PanelCursorColor1:";
                // Colours go out through MyCsBase.ColorToString and come back through
                // StringToColor. The two must stay inverse, and the colour text must contain no
                // comma, or the multi-value lines of section 2 would split wrongly.
                Buff += MyCsBase.ColorToString(GraphCom.GPanelConfig[gpHandle].CursorColor1);
                sw.WriteLine(Buff);
                Buff = "PanelCursorSize1:";
                Buff += GraphCom.GPanelConfig[gpHandle].CursorSize1.ToString();
                sw.WriteLine(Buff);
                Buff = "PanelCursorColor2:";
                Buff += MyCsBase.ColorToString(GraphCom.GPanelConfig[gpHandle].CursorColor2);
                sw.WriteLine(Buff);
                Buff = "PanelCursorSize2:";
                Buff += GraphCom.GPanelConfig[gpHandle].CursorSize2.ToString();
                sw.WriteLine(Buff);

                // Section2
                Buff = "--Section2--:$GraphConfig$";
                // Section 2 holds fourteen lines. Each carries one value per graph for all 64
                // graphs, or 64 times 64 values for per-channel data, separated by commas with
                // none after the last value.
                sw.WriteLine(Buff);
                Buff = "GraphBackColor:";
                for (j = 0; j < 64; j++)
                {
                    Buff += MyCsBase.ColorToString(GraphCom.GraphConfig[gpHandle, j].BackColor);
                    // The comma is skipped after index 63, so each per-graph line carries exactly
                    // 63 commas and the loader can index fields 0 to 63.
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "GraphGridColor:";
                for (j = 0; j < 64; j++)
                {
                    Buff += MyCsBase.ColorToString(GraphCom.GraphConfig[gpHandle, j].GridColor);
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "GraphYDivNum:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].YDivNum.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);

                Buff = "GraphLgLinearDivValue:";
                for (j = 0; j < 64; j++)
                {
                    // Doubles use the default ToString of the running culture, and
                    // LoadGPanelConfig reads them with StrToDouble. Both sides must therefore
                    // agree on the decimal separator, and a culture that uses a comma as the
                    // decimal point would clash with the field separator.
                    Buff += GraphCom.GraphConfig[gpHandle, j].LgLinearDivValue.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "GraphLgLinearBaseValue:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].LgLinearBaseValue.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "GraphLgLineaDrawDigits:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].LgLineaDrawDigits.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                // The loader never compares this key text; only its position, sixth line after the
                // section 2 marker (index 6), decides that it fills BgUnitSymbol.
                Buff = "GraphBgUnitSymbo:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].BgUnitSymbol.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "GraphBgLinearDivValue:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].BgLinearDivValue.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "GraphBgLinearBaseValue:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].BgLinearBaseValue.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "GraphBgLineaDrawDigits:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].BgLineaDrawDigits.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                Buff = "ChannelLineColor:";
                // k counts every value across both loops, so the comma test holds for all but the
                // 4096th value. Values are ordered graph by graph, with 64 channels each, giving
                // flat index k = j * 64 + i as LoadGPanelConfig expects.
                k=0;
                for (j = 0; j < 64; j++)
                {
                    for (i = 0; i < 64; i++)
                    {
                        // Only left-channel line colours are saved, followed by left line sizes.
                        // Right-channel drawing settings, marker settings and line styles are not
                        // written.
                        Buff += MyCsBase.ColorToString(GraphCom.GraphConfig[gpHandle, j].LChannnelDraw[i].LineColor);
                        if (k < 64 * 64 - 1) { Buff += ","; }
                        k++;
                    }
                }
                sw.WriteLine(Buff);
                Buff = "ChannelLineSize:";
                k=0;
                for (j = 0; j < 64; j++)
                {
                    for (i = 0; i < 64; i++)
                    {
                        Buff += GraphCom.GraphConfig[gpHandle, j].LChannnelDraw[i].LineSize.ToString();
                        if (k < 64 * 64 - 1) { Buff += ","; }
                        k++;
                    }
                }
                sw.WriteLine(Buff);
                // The key YChannelNum carries LgYChannelNum, the left-channel count. The
                // right-axis count and map are not saved, so a reload keeps whatever right
                // channels the panel already has.
                Buff = "YChannelNum:";
                for (j = 0; j < 64; j++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, j].LgYChannelNum.ToString();
                    if (j < 64 - 1) { Buff += ","; }
                }
                sw.WriteLine(Buff);
                // All 64 entries of each graph's left channel map are written even when fewer are
                // in use, 4096 values in total. Unused entries round-trip unchanged.
                Buff = "YChannel:";
                k=0;
                for (j = 0; j < 64; j++)
                {
                    for (i = 0; i < 64; i++)
                    {
                        Buff += GraphCom.GraphConfig[gpHandle, j].LgYChannel[i].ToString();
                        if (k < 64 * 64 - 1) { Buff += ","; }
                        k++;
                    }
                }
                sw.WriteLine(Buff);
            }
            // Returns true whenever it finishes. Failing to create or write the file surfaces as
            // an exception from StreamWriter, not as false.
            return true;
        }
        /// <summary>
        /// ファイルが無い時は何もしない
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <param name="fname"></param>
        public static bool LoadGPanelConfig(int gpHandle, string fname)
        {
            string str;
            string FieldName;
            int section;
            int line;

            // A missing file counts as success and leaves the panel untouched.
            if (!(System.IO.File.Exists(fname)))
            {
                return true;
            }
            int i,j,k;

            using (System.IO.StreamReader sr = new System.IO.StreamReader(fname, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // section and line track the position. Each marker line resets line to 0, and
                // every other line increments it after being applied, so the n-th value line after
                // a marker goes to case n of that section.
                section = 0;
                line = 0;
                while ((str = sr.ReadLine()) != null)
                {
                    // FieldName receives what GetColonField returns for the line. SaveGPanelConfig
                    // writes each marker after the colon of its header line, such as
                    // --Section1--:$PanelConfig$, so that returned value must be the text after
                    // the colon for the marker tests to match.
                    FieldName = MyCsBase.GetColonField(str);
                    // GetFieldFromStringLine is run on FieldName for every line, before the
                    // multi-value cases read MyCsBase.StringField by index. The single-value cases
                    // read FieldName directly.
                    MyCsBase.GetFieldFromStringLine(FieldName, 0);
                    if (FieldName == "$PanelConfig$")
                    {
                        section = 0;
                        line = 0;
                    }
                    else if (FieldName == "$GraphConfig$")
                    {
                        section = 1;
                        line = 0;
                    }
                    else
                    {
                        // Lines that come before any marker are handled as section 0, because
                        // section starts at 0.
                        switch (section)
                        {
                            case 0:
                                switch (line)
                                {
                                    case 0:
                                        // YNum is restored but XNum is not, so a reloaded panel
                                        // keeps its current column count with the saved row and
                                        // window counts.
                                        GraphCom.GPanelConfig[gpHandle].YNum = MyCsBase.StrToInt(FieldName);break;
                                    case 1:
                                        GraphCom.GPanelConfig[gpHandle].WinNum = MyCsBase.StrToInt(FieldName); break;
                                    case 2:
                                        GraphCom.GPanelConfig[gpHandle].MessageBoxOn = MyCsBase.StrToBool(FieldName); break;
                                    case 3:
                                        GraphCom.GPanelConfig[gpHandle].MarkerOn = MyCsBase.StrToBool(FieldName); break;
                                    case 4:
                                        GraphCom.GPanelConfig[gpHandle].ChannelFontSize = MyCsBase.StrToInt(FieldName); break;
                                    case 5:
                                        GraphCom.GPanelConfig[gpHandle].UnitGridFontSize = MyCsBase.StrToInt(FieldName); break;
                                    case 6:
                                        GraphCom.GPanelConfig[gpHandle].CursorColor1 = MyCsBase.StringToColor(FieldName); break;
                                    case 7:
                                        GraphCom.GPanelConfig[gpHandle].CursorSize1 = MyCsBase.StrToInt(FieldName); break;
                                    case 8:
                                        GraphCom.GPanelConfig[gpHandle].CursorColor2 = MyCsBase.StringToColor(FieldName); break;
                                    case 9:
                                        GraphCom.GPanelConfig[gpHandle].CursorSize2 = MyCsBase.StrToInt(FieldName); break;
                                }
                                break;
                            case 1:
                                switch (line)
                                {
                                    // Each per-graph case reads fields 0 to 63 into graphs 0 to
                                    // 63. The line must carry at least the 64 values
                                    // SaveGPanelConfig writes.
                                    case 0:                                     
                                        for (j = 0; j < 64; j++){GraphCom.GraphConfig[gpHandle, j].BackColor = MyCsBase.StringToColor(MyCsBase.StringField[j]); } break;
                                    case 1:
                                        for (j = 0; j < 64; j++){
                                            GraphCom.GraphConfig[gpHandle, j].GridColor = MyCsBase.StringToColor(MyCsBase.StringField[j]); 
                                        } break;
                                    case 2:
                                        for (j = 0; j < 64; j++){GraphCom.GraphConfig[gpHandle, j].YDivNum = MyCsBase.StrToInt(MyCsBase.StringField[j]); } break;
                                    case 3:
                                        for (j = 0; j < 64; j++){
                                            GraphCom.GraphConfig[gpHandle, j].LgLinearDivValue = MyCsBase.StrToDouble(MyCsBase.StringField[j]);
                                        } break;
                                    case 4:
                                        for (j = 0; j < 64; j++)
                                        {
                                            GraphCom.GraphConfig[gpHandle, j].LgLinearBaseValue = MyCsBase.StrToDouble(MyCsBase.StringField[j]); } break;
                                    case 5:
                                        for (j = 0; j < 64; j++){GraphCom.GraphConfig[gpHandle, j].LgLineaDrawDigits = MyCsBase.StrToInt(MyCsBase.StringField[j]); } break;
                                    case 6:
                                        for (j = 0; j < 64; j++){GraphCom.GraphConfig[gpHandle, j].BgUnitSymbol = MyCsBase.StrToInt(MyCsBase.StringField[j]); } break;
                                    case 7:
                                        for (j = 0; j < 64; j++){
                                            GraphCom.GraphConfig[gpHandle, j].BgLinearDivValue = MyCsBase.StrToDouble(MyCsBase.StringField[j]); 
                                        } break;
                                    case 8:
                                        for (j = 0; j < 64; j++){GraphCom.GraphConfig[gpHandle, j].BgLinearBaseValue = MyCsBase.StrToDouble(MyCsBase.StringField[j]); } break;
                                    case 9:
                                        for (j = 0; j < 64; j++){GraphCom.GraphConfig[gpHandle, j].BgLineaDrawDigits = MyCsBase.StrToInt(MyCsBase.StringField[j]); } break;
                                    case 10:
                                        // k runs from 0 to 4095 in the order SaveGPanelConfig
                                        // wrote them, graph j then channel i, so k = j * 64 + i.
                                        // For example, graph 2 channel 5 is field 133.
                                        k=0;
                                        for (j = 0; j < 64; j++)
                                        {
                                            for (i = 0; i < 64; i++)
                                            {
                                                GraphCom.GraphConfig[gpHandle, j].LChannnelDraw[i].LineColor = MyCsBase.StringToColor(MyCsBase.StringField[k]);
                                                k++;
                                            }
                                        } break;
                                    case 11:
                                        k=0;
                                        for (j = 0; j < 64; j++)
                                        {
                                            for (i = 0; i < 64; i++)
                                            {
                                                GraphCom.GraphConfig[gpHandle, j].LChannnelDraw[i].LineSize = MyCsBase.StrToInt(MyCsBase.StringField[k]);
                                                k++;
                                            }
                                        } break;
                                    case 12:
                                        // Here k simply equals j, since the line holds one
                                        // left-channel count per graph.
                                        k = 0;
                                        for (j = 0; j < 64; j++)
                                        {
                                            GraphCom.GraphConfig[gpHandle, j].LgYChannelNum = MyCsBase.StrToInt(MyCsBase.StringField[k]);
                                            k++;
                                        } break;
                                    case 13:
                                        k=0;
                                        for (j = 0; j < 64; j++)
                                        {
                                            for (i = 0; i < 64; i++)
                                            {
                                                GraphCom.GraphConfig[gpHandle, j].LgYChannel[i] = MyCsBase.StrToInt(MyCsBase.StringField[k]);
                                                k++;
                                            }
                                        } break;
                                }
                                break;
                        }
                        // The counter advances only on non-marker lines and after the value is
                        // applied. A line whose position has no case is ignored but still moves
                        // later lines along.
                        line++;
                    }
                }
            }
            // Returns true whenever the file exists and is read to the end. Read failures surface
            // as exceptions.
            return true;
        }

        /// <summary>
        /// GPanelにデジタル表示用のパラメータを保存する
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <param name="fname"></param>
        public static bool SaveGPanelConfigDigital(int gpHandle, string fname)
        {
            string Buff;                // ファイル書き出し一時格納用変数
            // Only graph 0 of the panel is saved (grchannel is fixed at 0). The digital view's
            // settings live in fields borrowed from that graph's config, so the load must target
            // the same graph.
            int grchannel = 0;
            int i;
            int j;

            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname, false, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                // Section1
                Buff = "--Section1--:$PanelConfig Digital$";
                sw.WriteLine(Buff);
                Buff = "LgYChannelNum:";
                Buff += GraphCom.GraphConfig[gpHandle, grchannel].LgYChannelNum.ToString();
                sw.WriteLine(Buff);
                Buff = "LgYChannel:";
                // j mirrors i, so a comma follows every value except the 64th.
                j = 0;
                for (i = 0; i < 64; i++)
                {
                    Buff += GraphCom.GraphConfig[gpHandle, grchannel].LgYChannel[i].ToString();
                    if (j < 64 - 1) { Buff += ","; }
                    j++;
                }
                sw.WriteLine(Buff);

                // DigitalValueOn is written as a number under the key SizeAutoOn.
                Buff = "SizeAutoOn:";
                Buff += GraphCom.GraphConfig[gpHandle, grchannel].DigitalValueOn.ToString();
                sw.WriteLine(Buff);
                // The two font sizes and two colours are kept in channel slot 0's MarkerSize,
                // LineSize, MarkerColor and LineColor. Changing those drawing fields of graph 0
                // also changes what this file saves.
                Buff = "ChannelNameUnitFontSize:";
                Buff += GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].MarkerSize.ToString();
                sw.WriteLine(Buff);
                Buff = "DigitalValueFontSize:";
                Buff += GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].LineSize.ToString();
                sw.WriteLine(Buff);
                Buff = "ChannelNameUnitColor:";
                Buff += MyCsBase.ColorToString(GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].MarkerColor);
                sw.WriteLine(Buff);
                Buff = "DigitalValueColor:";
                Buff += MyCsBase.ColorToString(GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].LineColor);
                sw.WriteLine(Buff);
                Buff = "BackColor:";
                Buff += MyCsBase.ColorToString(GraphCom.GraphConfig[gpHandle, grchannel].BackColor);
                sw.WriteLine(Buff);
            }
            // Returns true whenever it finishes. Write failures surface as exceptions from
            // StreamWriter.
            return true;
        }
        /// <summary>
        /// ファイルが無い時は何もしない
        /// </summary>
        /// <param name="gpHandle"></param>
        /// <param name="fname"></param>
        public static bool LoadGPanelConfigDigital(int gpHandle, string fname)
        {
            string str;
            string FieldName;
            int section;
            int line;
            int grchannel = 0;

            // A missing file leaves graph 0 unchanged and still returns true.
            if (!(System.IO.File.Exists(fname)))
            {
                return true;
            }
            int i;
            int k;

            using (System.IO.StreamReader sr = new System.IO.StreamReader(fname, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                section = 0;
                line = 0;
                while ((str = sr.ReadLine()) != null)
                {
                    // Uses the same positional scheme as LoadGPanelConfig, with one section of
                    // eight value lines read into graph 0. The order must match
                    // SaveGPanelConfigDigital: channel count, channel map, DigitalValueOn, two
                    // sizes, two colours, then background.
                    FieldName = MyCsBase.GetColonField(str);
                    MyCsBase.GetFieldFromStringLine(FieldName, 0);
                    // The marker includes the inner space, exactly as written after the colon of
                    // the header in SaveGPanelConfigDigital.
                    if (FieldName == "$PanelConfig Digital$")
                    {
                        section = 0;
                        line = 0;
                    }
                    else
                    {
                        switch (section)
                        {
                            case 0:
                                switch (line)
                                {
                                    case 0:
                                        GraphCom.GraphConfig[gpHandle, grchannel].LgYChannelNum = MyCsBase.StrToInt(FieldName); break;
                                    case 1:
                                        // Reads 64 channel numbers into graph 0's left map. Only
                                        // the first LgYChannelNum entries are walked by the loops
                                        // in this file.
                                        k = 0;
                                        for (i = 0; i < 64; i++)
                                        {
                                            GraphCom.GraphConfig[gpHandle, grchannel].LgYChannel[i] = MyCsBase.StrToInt(MyCsBase.StringField[k]);
                                            k++;
                                        } break;
                                    case 2:
                                        GraphCom.GraphConfig[gpHandle, grchannel].DigitalValueOn = MyCsBase.StrToInt(FieldName); break;
                                    case 3:
                                        GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].MarkerSize = MyCsBase.StrToInt(FieldName); break;
                                    case 4:
                                        GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].LineSize = MyCsBase.StrToInt(FieldName); break;
                                    case 5:
                                        GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].MarkerColor = MyCsBase.StringToColor(FieldName); break;
                                    case 6:
                                        GraphCom.GraphConfig[gpHandle, grchannel].LChannnelDraw[0].LineColor = MyCsBase.StringToColor(FieldName); break;
                                    case 7:
                                        GraphCom.GraphConfig[gpHandle, grchannel].BackColor = MyCsBase.StringToColor(FieldName); break;
                                }
                                break;
                        }
                        line++;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 未使用
        /// </summary>
        /// <param name="dsHandle"></param>
        /// <param name="gpInxdex"></param>
        public static void SetupGPanelConfigByChannelData(int dsHandle, int gpInxdex)
        {
        }

        /// <summary>
        /// 指定データチャンネルFULLにもとづき指定グラフチャンネルグリッドを再設定する
        /// </summary>
        /// <param name="dsHandle"></param>
        /// <param name="gpIndex"></param>
        public static void AutoRangeGPanelConfigByChannelData(int dsHandle, int gpIndex)
        {
            int j;
            // The dataset handle selects a channel group number. That number indexes MsrChannel's
            // group and per-channel tables in every range calculation below.
            int GChannelNo = clsDataset.Datasets[dsHandle].ChannelGroupHandle;          // ChannelGroupHandle
            int GPChannel = gpIndex;        // gpIndex  0〜MAXGPANELNUM-1

            // The bound is the group's channel count, but j is used as the graph index within
            // panel gpIndex. Graph j of the panel is rescaled for each j below that count, and
            // graphs beyond it are untouched.
            for (j = 0; j < MsrChannel.GDataChannel[GChannelNo].ChannelNum; j++)
            {
                // Runs the full auto range on all three axes, then recounts the cursor range from
                // the same group's data, which resets both cursors to sample 0.
                SetupGraphGridAutoByDataChannel(ref GraphCom.GraphConfig[GPChannel, j], GChannelNo);

                // GraphControlのカーソル用スクロールバー再設定
                SetupGraphCursorOfGraphCtrl(ref GraphCom.GraphConfig[GPChannel, j], GChannelNo);
            }
        }

        /// <summary>
        /// 指定GraphConfigのグリッド設定をデータチャンネルMAX/MINに合わせて再構成する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        public static void SetupGraphGridAutoByDataChannel(ref GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            // Left軸ゲリッド設定
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            // The four steps per axis must run in this order. Max/min writes YLDataMax and
            // YLDataMin. The division step reads them and writes LgUnitSymbol and
            // LgLinearDivValue. The control-item step uses those to compute YLDataLinearStart and
            // YLDataDivWidth. The last step places DivPos within that width.
            SetGraphGridDivByDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            // Right軸ゲリッド設定
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            // The right chain runs whether or not RgEnabled is set. With RgYChannelNum 0, its
            // max/min step starts from a 0..0 range before rounding.
            SetGraphGridDivByDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            // X払グラフ設定 単位/日付
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            // The bottom chain reads the left and right channel lists for its data length, and
            // BgType decides between the unit path and the date-time path.
            SetGraphGridDivByDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
        }
        /// <summary>
        /// X軸すべてのデータ
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        public static void SetupGraphGridAutoByDataChannelOfBottom(ref GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            // X払グラフ設定 単位/日付
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            // Rescales only the X axis from the data. Y ranges, divisions and positions are
            // neither read nor written.
            SetGraphGridDivByDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
        }
        /// <summary>
        /// X軸グリッドの設定値再設定
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        public static void SetupGraphBottomGridBySettingValue(ref GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            // X払グラフ設定 単位/日付
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            // Skips the max/min and division steps, so the X division the user set is kept. Only
            // the start, width and position are rebuilt from the existing XDataMax,
            // XDateTimeMin/Max and division values.
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
        }
        /// <summary>
        /// X軸グリッドの目盛り以外を再構築
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        public static void SetupGraphGridAutoByDataChannelWithoutBottom(ref GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            // Left軸ゲリッド設定
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            // Both Y axes get the full four-step chain, so their division sizes are re-chosen from
            // the data.
            SetGraphGridDivByDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            // Right軸ゲリッド設定
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            SetGraphGridDivByDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            // X払グラフ設定 単位/日付
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            // No division step for X, so BgLinearDivValue, BgUnitSymbol and BgDateTimeDiv keep
            // their values, while X max/min, start, width and position are refreshed.
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
        }


        /// <summary>
        /// 測定ウィンドウに含まれる複数チャンネルの中心線が連続するようにオフセットを決める。
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        public static void SetupGraphGridWithDivByDataChannel(ref GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            // Left軸ゲリッド設定
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            // This variant omits the division step for all three axes. Every division size and
            // symbol is kept, while data ranges, start and width, and positions are refreshed.
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
            // Right軸ゲリッド設定
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
            // X払グラフ設定 単位/日付
            SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
            MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
        }

        /// <summary>
        /// MinMaxをデータチャンネルを基準に設定
        /// 線形単位とdate時がある
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        /// <param name="grid"></param>
        public static void SetGraphGridDataMaxMinByChannnelDataMaxMin(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid)
        {
            int glChannel;
            int glChannelMax;
            int datach;
            double datamax;
            double datamin;
            int count, datanum;
            double datatime;

            // Left and Right take the envelope of DataMax and DataMin over the listed channels.
            // Bottom takes the longest recorded span in seconds. With no listed channels, the
            // range stays 0..0 before rounding.
            switch(grid)
            {
                case GraphDef.enumGridClass.Left:
                    datamax = 0;
                    datamin = 0;
                    glChannelMax = grcon.LgYChannelNum;
                    // The first channel seeds both extremes, so data that is all negative or all
                    // positive is not pulled toward zero. For example, channels spanning 1..3 and
                    // 2..5 give max 5 and min 1 before rounding.
                    for (glChannel = 0; glChannel < glChannelMax; glChannel++)
                    {
                        datach = grcon.LgYChannel[glChannel];
                        if (glChannel == 0)
                        {
                            datamax = MsrChannel.DataChannel[GChannelNo, datach].DataMax;
                            datamin = MsrChannel.DataChannel[GChannelNo, datach].DataMin;
                        }
                        else
                        {
                            if (datamax < MsrChannel.DataChannel[GChannelNo, datach].DataMax) { datamax = MsrChannel.DataChannel[GChannelNo, datach].DataMax; }
                            if (datamin > MsrChannel.DataChannel[GChannelNo, datach].DataMin) { datamin = MsrChannel.DataChannel[GChannelNo, datach].DataMin; }
                        }
                    }
                    // GetMaxRoundValue and GetMinRoundValue turn the raw extremes into the rounded
                    // values stored here. The raw extremes are not kept, and the division step
                    // works only from these stored values.
                    grcon.YLDataMax = MyCsBase.GetMaxRoundValue(datamax);
                    grcon.YLDataMin = MyCsBase.GetMinRoundValue(datamin);
                    break;
                case GraphDef.enumGridClass.Right:
                    datamax = 0;
                    datamin = 0;
                    glChannelMax = grcon.RgYChannelNum;
                    for (glChannel = 0; glChannel < glChannelMax; glChannel++)
                    {
                        datach = grcon.RgYChannel[glChannel];
                        if (glChannel == 0)
                        {
                            datamax = MsrChannel.DataChannel[GChannelNo, datach].DataMax;
                            datamin = MsrChannel.DataChannel[GChannelNo, datach].DataMin;
                        }
                        else
                        {
                            if (datamax < MsrChannel.DataChannel[GChannelNo, datach].DataMax) { datamax = MsrChannel.DataChannel[GChannelNo, datach].DataMax; }
                            if (datamin > MsrChannel.DataChannel[GChannelNo, datach].DataMin) { datamin = MsrChannel.DataChannel[GChannelNo, datach].DataMin; }
                        }
                    }
                    grcon.YRDataMax = MyCsBase.GetMaxRoundValue(datamax);
                    grcon.YRDataMin = MyCsBase.GetMinRoundValue(datamin);
                    break;
                case GraphDef.enumGridClass.Bottom:
                    datamax = 0;
                    count = 0;
                    // The length comes from the left channel list even on date-time axes. Each
                    // channel's span is DataNumMax samples times the group Interval, so 500
                    // samples at 0.002 give 1.0.
                    glChannelMax = grcon.LgYChannelNum;
                    for (glChannel = 0; glChannel < glChannelMax; glChannel++)
                    {
                        datach = grcon.LgYChannel[glChannel];
                        datanum = MsrChannel.DataChannel[GChannelNo, datach].DataNumMax;

                        datatime = datanum * MsrChannel.GDataChannel[GChannelNo].Interval;
                        if (count == 0)
                        {
                            datamax = datatime;
                        }
                        else
                        {
                            if (datatime > datamax) { datamax = datatime; }
                        }
                        count++;
                    }
                    //Right
                    if (grcon.RgEnabled)
                    {
                        // Right channels count only when the axis is enabled, unlike the Y range
                        // step, which reads RgYChannel regardless. count is shared, so the first
                        // channel from either list seeds datamax.
                        for (glChannel = 0; glChannel < grcon.RgYChannelNum; glChannel++)
                        {
                            datach = grcon.RgYChannel[glChannel];
                            datanum = MsrChannel.DataChannel[GChannelNo, datach].DataNumMax;

                            datatime = datanum * MsrChannel.GDataChannel[GChannelNo].Interval;
                            if (count == 0)
                            {
                                datamax = datatime;
                            }
                            else
                            {
                                if (datatime > datamax) { datamax = datatime; }
                            }
                            count++;
                        }
                    }
                    // XDataMin is fixed at 0, so the unit X range begins at the start of the
                    // record.
                    grcon.XDataMax = MyCsBase.GetMaxRoundValue(datamax);
                    grcon.XDataMin = 0;

                    // The date-time range starts at the group StartTime and spans the rounded
                    // length in seconds. For example, XDataMax 60 puts XDateTimeMax one minute
                    // after StartTime.
                    DateTime startdatetime = MsrChannel.GDataChannel[GChannelNo].StartTime;
                    grcon.XDateTimeMin = startdatetime;
                    grcon.XDateTimeMax = startdatetime.AddSeconds(grcon.XDataMax);
                    break;
            }
        }

        /// <summary>
        /// データのMax/Minから目盛りの単位と1目盛りの値を求める
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        /// <param name="grid"></param>
        public static void SetGraphGridDivByDataMaxMin(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid)
        {
            // Chooses a division size from the range stored by the max/min step and writes it with
            // its unit symbol. The choice itself is delegated to MsrUnit.GetUnitSymbolOverMin or
            // MyCsBase.GetDateTimeDivOverMin, which receive the minimum length one division must
            // cover.
            double dmax = 0;
            double dmin = 0;
            double fLength;
            GraphDef.enumGridMode mode = GraphDef.enumGridMode.Linear;
            int unit = 0;
            int symbol = 0;
            int DateTimeDivDefault = 0;
            int DateTimeDivMode = 0;
            int nDivNum = 0;
            double fDivValue;
            DateTime dtMax = DateTime.MinValue;
            DateTime dtMin = DateTime.MinValue;
            double diff;

            fDivValue = 0;
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    DateTimeDivMode = 0;
                    dmin = grcon.YLDataMin;
                    dmax = grcon.YLDataMax;
                    mode = grcon.LgMode;
                    unit = grcon.LgUnit;
                    nDivNum = grcon.YDivNum;
                    break;
                case GraphDef.enumGridClass.Right:
                    DateTimeDivMode = 0;
                    dmin = grcon.YRDataMin;
                    dmax = grcon.YRDataMax;
                    mode = grcon.RgMode;
                    unit = grcon.RgUnit;
                    nDivNum = grcon.YDivNum;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    // For Bottom the grid type is cast to int and compared with 0 below. A BgType
                    // that converts to 0 takes the unit path, and any other value takes the
                    // date-time path.
                    DateTimeDivMode = (int)grcon.BgType;
                    dmin = grcon.XDataMin;
                    dmax = grcon.XDataMax;
                    dtMin = grcon.XDateTimeMin;
                    dtMax = grcon.XDateTimeMax;
                    mode = grcon.BgMode;
                    unit = grcon.BgUnit;
                    nDivNum = grcon.XDivNum;
                    break;
            }

            // Log grids on a Y axis return here without change, so only linear Y axes have their
            // division re-chosen.
            if (grid != GraphDef.enumGridClass.Bottom)
            {
                if (mode == GraphDef.enumGridMode.Linear)
                {
                    // 現在の単位で最大値で割った値〜2倍の値から適切な値を求める
                    if (System.Math.Abs(dmax) > System.Math.Abs(dmin)) { diff = System.Math.Abs(dmax); }
                    else { diff = System.Math.Abs(dmin); }
                    // Y axes are centred on zero, so the larger magnitude must fit in half the
                    // divisions. For example, max 10, min -3 and 4 divisions ask for at least 10 /
                    // 2 = 5 per division.
                    fLength = diff / (nDivNum / 2.0);
                    symbol = 0;
                    fDivValue = 0;
                    MsrUnit.GetUnitSymbolOverMin(GChannelNo, unit, fLength, ref symbol, ref fDivValue);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Log unit X axes also return without change. Date-time X axes are resized
                // regardless of BgMode.
                if (DateTimeDivMode == 0)
                {
                    if (mode == GraphDef.enumGridMode.Linear)
                    {
                        // 現在の単位で最大値で割った値〜2倍の値から適切な値を求める
                        diff = System.Math.Abs(dmax);
                        // The unit X axis starts at 0, so the whole span is spread over every
                        // division. For example, 8 seconds over 4 divisions asks for at least 2
                        // per division.
                        fLength = diff / (double)(nDivNum);
                        symbol = 0; fDivValue = 0;
                        MsrUnit.GetUnitSymbolOverMin(GChannelNo, unit, fLength, ref symbol, ref fDivValue);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Date-time axes ask for at least the span over twice the division count. For
                    // example, 80 s with 4 divisions asks for 10 s, so one screen covers at least
                    // half the data span.
                    TimeSpan diff2 = dtMax - dtMin;
                    double diff3 = diff2.TotalSeconds;
                    fLength = diff3 / (double)(nDivNum * 2);
                    // Only DateTimeDivDefault is chosen on this path. symbol and fDivValue stay 0
                    // and are still written to BgUnitSymbol and BgLinearDivValue below, while the
                    // unit path writes 0 to BgDateTimeDiv.
                    MyCsBase.GetDateTimeDivOverMin(fLength, out DateTimeDivDefault);
                }
            }
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    grcon.LgUnitSymbol = symbol;
                    grcon.LgLinearDivValue = fDivValue;
                    // The base is set so the axis is centred on zero. For example, 5 per division
                    // over 4 divisions gives -5 * 4 / 2 = -10, showing -10..+10.
                    grcon.LgLinearBaseValue = -grcon.LgLinearDivValue * grcon.YDivNum / 2.0;
                    break;
                case GraphDef.enumGridClass.Right:
                    grcon.RgUnitSymbol = symbol;
                    grcon.RgLinearDivValue = fDivValue;
                    grcon.RgLinearBaseValue = -grcon.RgLinearDivValue * grcon.YDivNum / 2.0;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    grcon.BgUnitSymbol = symbol;
                    grcon.BgLinearDivValue = fDivValue;
                    grcon.BgDateTimeDiv = DateTimeDivDefault;
                    break;
            }
        }

        /// <summary>
        /// 指定データMax/Min、横単位、DateTimeStart/DateTimeEndをもとにDataStart、ItemWidth、SampleData_Start/SampleData_ItemWidthを再構成する。
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        /// <param name="grid"></param>
        public static void SetGraphGridControlItemByDiv(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid)
        {
            // Turns the data range and division size into the scroll space for one axis: the start
            // (a value, a decade exponent or a start time) and the total number of divisions. The
            // position routines treat DivPos as a division count from this start and keep it
            // between 0 and width minus visible divisions.
            double fDataMin;
            double fDataMax;
            double fDivLength;
            double ifDataStart;
            double fDataStart;
            int nItemWidth;
            int nDivNum = 0;
            int ret = 0;
            int unit = 0;
            int symbol = 0;
            GraphDef.enumGridMode mode=GraphDef.enumGridMode.Linear;
            DateTime dtMax = DateTime.MinValue;
            DateTime dtMin = DateTime.MinValue;
            DateTime startdt;


            // 外側の値
            fDataMin = 0;
            fDataMax = 0;
            dtMin = DateTime.MinValue; dtMax = DateTime.MinValue;
            nDivNum = 0; fDivLength = 0;
            fDataStart = 0;
            startdt = DateTime.MinValue;

            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    ret = 0;
                    mode = grcon.LgMode;
                    fDataMin = grcon.YLDataMin;
                    fDataMax = grcon.YLDataMax;
                    unit = grcon.LgUnit;
                    symbol = grcon.LgUnitSymbol;
                    // The division length is converted from its symbol value to base units, so it
                    // can be compared directly with the data range, which is already in base
                    // units.
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.LgLinearDivValue);
                    nDivNum = grcon.YDivNum;
                    break;
                case GraphDef.enumGridClass.Right:
                    ret = 0;
                    mode = grcon.RgMode;
                    fDataMin = grcon.YRDataMin;
                    fDataMax = grcon.YRDataMax;
                    unit = grcon.RgUnit;
                    symbol = grcon.RgUnitSymbol;
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.RgLinearDivValue);
                    nDivNum = grcon.YDivNum;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    // ret is the cast grid type for Bottom and 0 for both Y axes. A value of 0
                    // selects the unit path below.
                    ret = (int)grcon.BgType;
                    mode = grcon.BgMode;
                    fDataMin = grcon.XDataMin;
                    fDataMax = grcon.XDataMax; 
                    dtMin = grcon.XDateTimeMin; dtMax = grcon.XDateTimeMax;
                    unit = grcon.BgUnit;
                    symbol = grcon.BgUnitSymbol;
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearDivValue);
                    }
                    else
                    {
                        // The date-time division length comes from the division setting, in the
                        // seconds that AddSeconds uses below.
                        fDivLength = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                    }
                    nDivNum = grcon.XDivNum;
                    break;
            }


            // 縦軸範囲設定します
            if (ret == 0)
            {
                // Linear: round the range outward to whole divisions, then add half a screen of
                // margin on each side. With min -10, max 10, division 5 and 4 divisions, the
                // indexes -2 and 2 become -4 and 4, giving start -20 and width 8. nDivNum / 2 is
                // integer division, so 5 divisions add 2 on each side.
                if (mode == GraphDef.enumGridMode.Linear)
                {
                    // 線形
                    ifDataStart = System.Math.Floor(fDataMin / fDivLength);
                    double ifDataEnd = System.Math.Ceiling(fDataMax / fDivLength);
                    ifDataStart = ifDataStart - nDivNum / 2;
                    ifDataEnd = ifDataEnd + nDivNum / 2;
                    // A unit X axis cannot scroll before the record start, so a negative start
                    // index is clamped to 0. For example, range 0..10 with division 1 and 10
                    // divisions gives -5..15, then 0..15 and width 15.
                    if (grid == GraphDef.enumGridClass.Bottom)
                    {
                        if (ifDataStart < 0)
                        {
                            ifDataStart = 0;
                        }

                    }
                    // 2^^32-1もチェック注記
                    if (ifDataStart < int.MinValue)
                    {
                        // The clamps keep both indexes and their difference inside int range
                        // before the width is cast. In unchecked C#, casting a double outside int
                        // range does not give a usable count. Huge ranges or tiny divisions would
                        // otherwise produce such values.
                        ifDataStart = int.MinValue;
                    }
                    if (ifDataStart > int.MaxValue)
                    {
                        ifDataStart = int.MaxValue;
                    }
                    if (ifDataEnd < int.MinValue)
                    {
                        ifDataEnd = int.MinValue;
                    }
                    if (ifDataEnd > int.MaxValue)
                    {
                        ifDataEnd = int.MaxValue;
                    }
                    if ((ifDataEnd - ifDataStart) > int.MaxValue)
                    {
                        ifDataEnd = ifDataStart + int.MaxValue;
                    }
                    // The start index goes back into base units: index -4 times division 5 gives
                    // -20.
                    fDataStart = ifDataStart * fDivLength;
                    if ((ifDataEnd-ifDataStart) > 0)
                    {
                        // A positive index difference becomes the width in divisions. An end at or
                        // before the start leaves no scroll space (width 0).
                        nItemWidth = (int)(ifDataEnd - ifDataStart);
                    }
                    else
                    {
                        nItemWidth = 0;
                    }
                }
                else
                {
                    // Log: the range is converted into symbol units first. Non-positive values are
                    // replaced with EXP_ZERODBL, because Log10 of 0 is negative infinity and Log10
                    // of a negative number is NaN.
                    fDataMin = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataMin);
                    fDataMax = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataMax);
                    if (fDataMin <= 0)
                    {
                        fDataMin = MyCsBase.EXP_ZERODBL;
                    }
                    if (fDataMax <= 0)
                    {
                        fDataMax = MyCsBase.EXP_ZERODBL;
                    }
                    // Log scale 指数
                    ifDataStart = System.Math.Floor(System.Math.Log10(fDataMin));
                    // Exponents are rounded outward and widened by half the divisions. For
                    // example, 0.01..100 with 4 divisions gives -2..2, then -4..4, start exponent
                    // -4 and width 8.
                    double ifDataEnd = System.Math.Ceiling(System.Math.Log10(fDataMax));
                    ifDataStart = ifDataStart - nDivNum / 2;
                    ifDataEnd = ifDataEnd + nDivNum / 2;
                    // 2^^32-1もチェック
                    if (ifDataStart < int.MinValue)
                    {
                        ifDataStart = int.MinValue;
                    }
                    if (ifDataStart > int.MaxValue)
                    {
                        ifDataStart = int.MaxValue;
                    }
                    if (ifDataEnd < int.MinValue)
                    {
                        ifDataEnd = int.MinValue;
                    }
                    if (ifDataEnd > int.MaxValue)
                    {
                        ifDataEnd = int.MaxValue;
                    }
                    if ((ifDataEnd - ifDataStart) > int.MaxValue)
                    {
                        ifDataEnd = ifDataStart + int.MaxValue;
                    }
                    // The start is kept as a decade exponent, not a value. It is stored through
                    // MyCsBase.ToInt into the ...LogStart field.
                    fDataStart = ifDataStart;
                    if ((ifDataEnd - ifDataStart) > 0)
                    {
                        nItemWidth = (int)(ifDataEnd - ifDataStart);
                    }
                    else
                    {
                        nItemWidth = 0;
                    }
                }
            }
            else
            {
                // Date-time: div2 is half a screen in seconds, and the end time is moved a full
                // screen (2 * div2) past the data end.
                double div2 = fDivLength * nDivNum / 2;
                // 時間軸
                string sdata1 = MyCsBase.GetDateTimeStringNoMsec(dtMin);
                // Both ends pass through a string round trip via GetDateTimeStringNoMsec and
                // GetDateTimeFromString before use. XDataDateTimeStart receives the resulting
                // start.
                DateTime idata1 = MyCsBase.GetDateTimeFromString(sdata1);
                startdt = idata1.AddSeconds(0);
                sdata1 = MyCsBase.GetDateTimeStringNoMsec(dtMax);
                idata1 = MyCsBase.GetDateTimeFromString(sdata1);
                DateTime enddt = idata1.AddSeconds(div2 * 2);   // DateTimeはmin/maxと幅2倍を取る
                TimeSpan interval = enddt - startdt;
                double total = interval.TotalSeconds;
                // The width is the span in divisions, rounded up. For example, data running 60 s
                // from the start, with 10 s divisions and 4 divisions, ends at 100 s, giving width
                // 10.
                ifDataStart = System.Math.Ceiling(total / fDivLength);
                nItemWidth = (int)ifDataStart;
            }

            // コントローラに書込
            switch(grid)
            {
                case GraphDef.enumGridClass.Left:
                    if (mode == GraphDef.enumGridMode.Linear)
                    {
                        // Only the start field for the axis's current mode is written. The other
                        // mode's start keeps its earlier value, while the width is written in both
                        // modes.
                        grcon.YLDataLinearStart = fDataStart;
                    }
                    else
                    {
                        grcon.YLDataLogStart = MyCsBase.ToInt(fDataStart);
                    }
                    grcon.YLDataDivWidth = nItemWidth;
                    break;
                case GraphDef.enumGridClass.Right:
                    if (mode == GraphDef.enumGridMode.Linear)
                    {
                        grcon.YRDataLinearStart = fDataStart;
                    }
                    else
                    {
                        grcon.YRDataLogStart = MyCsBase.ToInt(fDataStart);
                    }
                    grcon.YRDataDivWidth = nItemWidth;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    // Date-time bottoms write only the start time and the width. XDataLinearStart
                    // and XDataLogStart keep their earlier values.
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        if (mode == GraphDef.enumGridMode.Linear)
                        {
                            grcon.XDataLinearStart = fDataStart;
                        }
                        else
                        {
                            grcon.XDataLogStart = MyCsBase.ToInt(fDataStart);
                        }
                        grcon.XDataDivWidth = nItemWidth;
                    }
                    else
                    {
                        grcon.XDataDateTimeStart = startdt;
                        grcon.XDataDivWidth = nItemWidth;
                    }
                    break;
            }
        }

        /// <summary>
        /// GraphConfigの表示位置（DivPos）から線形表示なら基準値と中心値、対数表示なら開始値からの値を求めて設定する。
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        /// <param name="grid"></param>
        public static void MoveGraphGridByPosition(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid)
        {
            // Applies a scroll position. From the axis start and DivPos it recomputes the base
            // shown at the low end and, for linear axes, the centre, then stores them in symbol
            // units. It is the reverse of MoveNearPositionGraphGridByInternalBase and follows each
            // scrollbar change.
            double fDivLength = 0;
            double fDataStart = 0;
            double fDataBase = 0;
            double fDataMidBase = 0;
            // mode 1 selects the date-time path. gridmode separates linear from log within the
            // unit path, and date-time axes leave it at Linear.
            int mode = 0;
            int unit = 0;
            int symbol = 0;
            int nDivWidth=0;
            int nDivPoint=0;
            int nLogStart = 0;
            DateTime dtStartTime = DateTime.MinValue;
            DateTime dtMidTime = DateTime.MinValue;
            DateTime dtBaseTime = DateTime.MinValue;
            GraphDef.enumGridMode gridmode = GraphDef.enumGridMode.Linear;

            unit = 0; symbol = 0;
            nDivPoint = 0;

            switch(grid)
            {
                case GraphDef.enumGridClass.Left:
                    mode = 0;
                    gridmode = grcon.LgMode;
                    unit = grcon.LgUnit;
                    symbol = grcon.LgUnitSymbol;
                    // The division length and base are converted from symbol values to base units
                    // so they can be combined with the start, which is in base units.
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.LgLinearDivValue);
                    fDataStart = grcon.YLDataLinearStart;
                    nLogStart = grcon.YLDataLogStart;
                    nDivWidth = grcon.YDivNum;
                    nDivPoint = grcon.YLDataDivPos;
                    fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.LgLinearBaseValue);
                    fDataMidBase = grcon.YLDataLinearMid;
                    break;
                case GraphDef.enumGridClass.Right:
                    mode = 0;
                    gridmode = grcon.RgMode;
                    unit = grcon.RgUnit;
                    symbol = grcon.RgUnitSymbol;
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.RgLinearDivValue);
                    fDataStart = grcon.YRDataLinearStart;
                    nLogStart = grcon.YRDataLogStart;
                    nDivWidth = grcon.YDivNum;
                    nDivPoint = grcon.YRDataDivPos;
                    fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.RgLinearBaseValue);
                    fDataMidBase = grcon.YRDataLinearMid;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    nDivWidth = grcon.XDivNum;
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        mode = 0;
                        gridmode = grcon.BgMode;
                        unit = grcon.BgUnit;
                        symbol = grcon.BgUnitSymbol;
                        fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearDivValue);
                        fDataStart = grcon.XDataLinearStart;
                        nLogStart = grcon.XDataLogStart;
                        nDivPoint = grcon.XDataDivPos;
                        fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearBaseValue);
                        fDataMidBase = grcon.XDataLinearMid;
                    }
                    else
                    {
                        mode = 1;
                        fDivLength = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                        dtStartTime = grcon.XDataDateTimeStart;
                        nDivPoint = grcon.XDataDivPos;
                        dtBaseTime = grcon.BgDateTimeBaseValue;
                        dtMidTime = grcon.XDataDateTimeMid;
                    }
                    break;
            }

            // チャンネル原点軸 軸ズレを修正したLgUnit.US_Start, Divのように可視ゾーンのちょうど中心でない実際の線形上データ
            // データ番号レンジ
            if (mode == 0)
            {
                // 線形表示 単位データ長 x 可視分割数 x 1/2 の値を中心値とする場合
                if (gridmode == GraphDef.enumGridMode.Linear)
                {
                    // Linear: base = start + division * position, and centre = base + half a
                    // screen. For example, start -20, division 5, position 2 and 4 divisions give
                    // base -10 and centre 0.
                    fDataBase = fDataStart + (fDivLength * nDivPoint);         // 再描画 
                    fDataMidBase = fDataBase + (fDivLength * nDivWidth / 2.0);         // 中心の線線表示設定値
                }
                else
                {   // 対数目盛なら指数は整数なので中心を調整できない
                    // Log: the base exponent is the start exponent plus the position, so start -4
                    // at position 2 gives -2. No centre is kept for log axes.
                    fDataBase = nLogStart + nDivPoint;
                }
            }
            else
            {
                // Date-time uses the same arithmetic in seconds from XDataDateTimeStart. For
                // example, position 3 with 10 s divisions and 4 divisions puts the base 30 s after
                // the start and the centre 20 s later.
                dtBaseTime = dtStartTime.AddSeconds(fDivLength * nDivPoint);       // 再描画 
                dtMidTime = dtBaseTime.AddSeconds(fDivLength * nDivWidth / 2.0);      // 中心の線線表示設定値
            }

            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    if (gridmode == GraphDef.enumGridMode.Linear)
                    {
                        // The base is converted back from base units into the axis symbol before
                        // storing, which is the form the other routines read it in.
                        grcon.LgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                        grcon.YLDataLinearMid = fDataMidBase;
                    }
                    else
                    {
                        grcon.LgLogBaseValue = MyCsBase.ToInt(fDataBase);
                    }
                    break;
                case GraphDef.enumGridClass.Right:
                    if (gridmode == GraphDef.enumGridMode.Linear)
                    {
                        grcon.RgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                        grcon.YRDataLinearMid = fDataMidBase;
                    }
                    else
                    {
                        grcon.RgLogBaseValue = MyCsBase.ToInt(fDataBase);
                    }
                    break;
                case GraphDef.enumGridClass.Bottom:
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        if (gridmode == GraphDef.enumGridMode.Linear)
                        {
                            grcon.BgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                            grcon.XDataLinearMid = fDataMidBase;
                        }
                        else
                        {
                            grcon.BgLogBaseValue = MyCsBase.ToInt(fDataBase);
                        }
                    }
                    else
                    {
                        // The date-time base and centre are stored as times. The linear and log
                        // base fields of the bottom axis are left as they were.
                        grcon.BgDateTimeBaseValue = dtBaseTime;
                        grcon.XDataDateTimeMid = dtMidTime;
                    }
                    break;
            }
        }
        /// <summary>
        /// 開始位置を原点にし、x軸中心が常に画面固定になるように
        /// =メジャーウィンドウ生成時に
        ///     =タイプ変更時
        /// </summary>
        /// <param name="grcon"></param>
        public static void SetGraphGridTopPosition(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid)
        {
            // Puts the axis at position 0 and lets MoveGraphGridByPosition derive the base and
            // centre from it, so the view shows the beginning of the scroll space.
            switch(grid)
            {
                case GraphDef.enumGridClass.Left:
                    grcon.YLDataDivPos = 0;
                    break;
                case GraphDef.enumGridClass.Right:
                    grcon.YRDataDivPos = 0;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    {
                        // The bottom axis also resets its date-time start to the group StartTime.
                        // This happens even on unit grids, where MoveGraphGridByPosition does not
                        // read it.
                        grcon.XDataDateTimeStart = MsrChannel.GDataChannel[GChannelNo].StartTime;
                        grcon.XDataDivPos = 0;
                    }
                    break;
            }
            MoveGraphGridByPosition(ref grcon, GChannelNo, grid);
        }

        /// <summary>
        /// センター指定でないときは、Scrollでセンター指定変更したときに呼び出されなくてはいけない。
        /// </summary>
        /// <param name="grcon"></param>
        public static void MoveGraphGridByInternalMid(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid)
        {
            // mdmode 0 re-centres on the centre already stored in the config (YLDataLinearMid,
            // YRDataLinearMid, XDataLinearMid or XDataDateTimeMid). The value arguments passed
            // here are ignored.
            MoveGraphGridByMid(ref grcon, GChannelNo, grid, 0, 0.0, DateTime.MinValue);
        }
        /// <summary>
        /// 指定の中心グリッド位置
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="setmidd"></param>
        /// <param name="setdtmidd"></param>
        public static void MoveGraphGridBySetValueMid(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid, double setmidd, DateTime setdtmidd)
        {
            // mdmode 1 centres on the given value: setmidd in base units for unit axes, or
            // setdtmidd for date-time bottoms. The argument that does not apply is ignored.
            MoveGraphGridByMid(ref grcon, GChannelNo, grid, 1, setmidd, setdtmidd);
        }
        /// <summary>
        ///   チャンネル原点軸 軸ズレを修正したLgUnit.US_Start, Divのように可視ゾーンの中心指定（Mid)で実際の線形上データ
        /// Mid ==X 又は Dtmidを引数 指定中心データ長位置調整
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="mdmode"></param>
        /// <param name="setmidd"></param>
        /// <param name="setdtmidd"></param>
        public static void MoveGraphGridByMid(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid, int mdmode, double setmidd, DateTime setdtmidd)
        {
            // Scrolls an axis so a requested centre lands as close as the division grid allows. It
            // computes the base that would centre it, snaps that base to a whole number of
            // divisions from the axis start, then derives the position and centre from the snapped
            // base. The Y cases do not check LgMode or RgMode, so log axes take the same
            // arithmetic.
            double fDivLength = 0;
            double fDataStart = 0;
            double fDataMidest = 0;
            double fDataBase = 0;
            double fDataMidBase = 0;
            double idataMidest = 0;
            int mode = 0;
            int unit = 0;
            int symbol = 0;
            int nDivWidth = 0;
            int nDivPoint = 0;
            int nDivWidth2 = 0;
            DateTime dtStartTime = DateTime.MinValue;
            DateTime dtMidTime = DateTime.MinValue;
            DateTime dtBaseTime = DateTime.MinValue;
            TimeSpan ts = TimeSpan.MinValue;
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    mode = 0;nDivWidth = 0;nDivPoint = 0;
                    unit = grcon.LgUnit;symbol = grcon.LgUnitSymbol;
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.LgLinearDivValue);
                    fDataStart = grcon.YLDataLinearStart;
                    nDivWidth = grcon.YDivNum;
                    // nDivWidth2 is the total width stored by SetGraphGridControlItemByDiv. It
                    // bounds the valid positions in the range check at the end.
                    nDivWidth2 = grcon.YLDataDivWidth;
                    nDivPoint = grcon.YLDataDivPos;
                    fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.LgLinearBaseValue);
                    if (mdmode == 0)
                    {
                         fDataMidBase = grcon.YLDataLinearMid;
                    }
                    else
                    {
                        fDataMidBase = setmidd;
                    }
                    break;
                case GraphDef.enumGridClass.Right:
                    mode = 0;nDivWidth = 0;nDivPoint = 0;
                    unit = grcon.RgUnit;symbol = grcon.RgUnitSymbol;
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.RgLinearDivValue);
                    fDataStart = grcon.YRDataLinearStart;
                    nDivWidth = grcon.YDivNum;
                    nDivWidth2 = grcon.YRDataDivWidth;
                    nDivPoint = grcon.YRDataDivPos;
                    fDataBase =MsrUnit.GetDefValueFromSymbol(GChannelNo,unit,symbol, grcon.RgLinearBaseValue);
                    if (mdmode == 0)
                    {
                        fDataMidBase = grcon.YRDataLinearMid;
                    }
                    else
                    {
                        fDataMidBase = setmidd;
                    }
                    break;
                case GraphDef.enumGridClass.Bottom:
                    nDivWidth = grcon.XDivNum;
                    nDivWidth2 = grcon.XDataDivWidth;
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        mode = 0;nDivPoint = 0;
                        unit = grcon.BgUnit;symbol = grcon.BgUnitSymbol;
                        fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearDivValue);
                        fDataStart = grcon.XDataLinearStart;
                        nDivPoint = grcon.XDataDivPos;
                        fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearBaseValue);
                        if (mdmode == 0)
                        {
                            fDataMidBase = grcon.XDataLinearMid;
                        }
                        else
                        {
                            fDataMidBase = setmidd;
                        }
                    }
                    else
                    {
                        mode = 1;
                        fDivLength = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                        dtStartTime = grcon.XDataDateTimeStart;
                        nDivPoint = grcon.XDataDivPos;
                        dtBaseTime = grcon.BgDateTimeBaseValue;
                        if (mdmode==0)
                        {
                            dtMidTime = grcon.XDataDateTimeMid;
                        }
                        else
                        {
                            dtMidTime = setdtmidd;
                        }
                    }
                    break;
            }

            if (mode == 0)
            {
                // Y axes: base = centre - half a screen, position = round((base - start) /
                // division), then the base and centre are rebuilt from the rounded position. For
                // example, start -20, division 5, 4 divisions and centre 3 give base -7, position
                // round(2.6) = 3, base -5 and centre 5. Math.Round sends halves to the even
                // neighbour, so 2.5 gives 2.
                if (grid != GraphDef.enumGridClass.Bottom)
                {
                    // 線形　中心wn求める
                    fDataBase = fDataMidBase - fDivLength * nDivWidth / 2.0;
                    // 中心Posを求める
                    fDataMidest = System.Math.Round((fDataBase - fDataStart) / (double)fDivLength);
                    // Baseを再設定する   Midestで丸めた後の値
                    fDataBase = fDataStart + fDivLength * fDataMidest;
                    // Midを再設定する    中心Posで丸めた後の値(MidがBaseと一緒になる）
                    fDataMidBase = fDataBase + fDivLength * nDivWidth / 2.0;
                    // 下付き数字を返す
                    nDivPoint = (int)fDataMidest;
                }
                else
                {
                    // Unit bottom axis: the centre is capped at the end of the record, taken as
                    // Interval * (DataNum - 1). For example, 1001 samples at 0.01 end at 10.0, so
                    // asking for centre 12 places 10.0 at the centre instead.
                    int ichnum = 0;
                    // Only channel 0's sample count is used, whatever channels the graph lists.
                    fDataMidest = (double)MsrChannel.GDataChannel[GChannelNo].Interval * (double)(MsrChannel.DataChannel[GChannelNo,ichnum].DataNum - 1); 
                    if (fDataMidest < fDataMidBase)
                    {
                        // チャンネル最後指定
                        fDataBase = fDataMidest - fDivLength * nDivWidth / 2.0;
                        // 開始からの番号を求める
                        fDataMidest = System.Math.Round((fDataBase - fDataStart) / (double)fDivLength);
                        // Baseを再設定する   Midestで丸めた後の値
                        fDataBase = fDataStart + fDivLength * fDataMidest;
                        // Midを再設定する    中心Posで丸めた後の値(MidがBaseと一緒になる）
                        fDataMidBase = fDataBase + fDivLength * nDivWidth / 2.0;
                        // 下付き数字を返す
                        nDivPoint = (int)fDataMidest;
                    }
                    else
                    {
                        // 中心指定始め
                        fDataBase = fDataMidBase - fDivLength * nDivWidth / 2.0;
                        // 開始からの番号を求める
                        fDataMidest = System.Math.Round((fDataBase - fDataStart) / (double)fDivLength);
                        // Baseを再設定する   Midestで丸めた後の値
                        fDataBase = fDataStart + fDivLength * fDataMidest;
                        // Midを再設定する    中心Posで丸めた後の値(MidがBaseと一緒になる）
                        fDataMidBase = fDataBase + fDivLength * nDivWidth / 2.0;
                        // 下付き数字を返す
                        nDivPoint = (int)fDataMidest;
                    }
                }
            }
            else
            {
                // Date-time bottoms use the same snap in seconds, measured from
                // XDataDateTimeStart. This path has no cap at the record end.
                dtBaseTime = dtMidTime.AddSeconds(-(fDivLength * (double)nDivWidth) / 2.0);
                ts = (dtBaseTime - dtStartTime);
               idataMidest = ts.TotalSeconds;
               // 開始からの番号を求める
               fDataMidest = System.Math.Round(idataMidest / (double)fDivLength);
                // Baseを再設定する   Midestで丸めた後の値
                dtBaseTime = dtStartTime.AddSeconds(fDivLength * fDataMidest);
                // Midを再設定する    中心Posで丸めた後の値(MidがBaseと一緒になる）
                dtMidTime = dtBaseTime.AddSeconds(fDivLength * (double)nDivWidth / 2.0);
                // 下付き数字を返す
                nDivPoint =  (int)fDataMidest;
            }

            // A snapped position below 0, or past width minus visible divisions, is replaced by 0,
            // and the base and centre are rebuilt from the start. For example, width 8 with 4
            // visible allows positions 0 to 4, so 5 resets to 0.
            if (nDivPoint < 0 || (nDivPoint > (nDivWidth2 - nDivWidth)))
            {
                nDivPoint = 0;
                if (mode == 0)
                {
                    // 線形　中心wn求める
                    fDataBase = fDataStart + fDivLength * nDivPoint;
                    fDataMidBase = fDataBase + fDivLength * nDivWidth / 2.0;
                }
                else
                {
                    dtBaseTime = dtStartTime.AddSeconds(fDivLength * 0);
                    dtMidTime = dtBaseTime.AddSeconds(fDivLength * (double)nDivWidth / 2.0);
                }
            }
            switch(grid)
            {
                case GraphDef.enumGridClass.Left:
                    // The position, base and centre are written together so they stay consistent.
                    // The base is converted back into symbol units for storage.
                    grcon.YLDataDivPos = nDivPoint;
                    grcon.LgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                    grcon.YLDataLinearMid = fDataMidBase;
                    break;
                case GraphDef.enumGridClass.Right:
                    grcon.YRDataDivPos = nDivPoint;
                    grcon.RgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                    grcon.YRDataLinearMid = fDataMidBase;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        grcon.XDataDivPos = nDivPoint;
                        grcon.BgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                        grcon.XDataLinearMid = fDataMidBase;
                    }
                    else
                    {
                        grcon.XDataDivPos = nDivPoint;
                        grcon.BgDateTimeBaseValue = dtBaseTime;
                        grcon.XDataDateTimeMid = dtMidTime;
                    }
                    break;
            }
        }

        /// <summary>
        /// 現在のBase値から表示位置（DivPos）と中心値を求め直す。
        /// 表示位置が範囲外なら先頭位置に戻してBase値も再設定する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        /// <param name="grid"></param>
        public static void MoveNearPositionGraphGridByInternalBase(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid)
        {
            // Works the other way from MoveGraphGridByPosition: it takes the stored base and
            // derives the position and centre from it. An in-range position keeps the base as it
            // is, and an out-of-range one resets everything to position 0. It is the last step of
            // every auto-range chain, after start and width are rebuilt.
            double fDivLength = 0;
            double fDataStart = 0;
            double fDataBase = 0;
            double fDataMidBase = 0;
            double totalSec = 0;
            int mode = 0;
            int unit = 0;
            int symbol = 0;
            int nDivWidth = 0;
            int nDivWidth2 = 0;
            int nDivPoint = 0;
            int nLogStart = 0;
            int nLogBase = 0;
            DateTime dtStartTime = DateTime.MinValue;
            DateTime dtMidTime = DateTime.MinValue;
            DateTime dtBaseTime = DateTime.MinValue;
            GraphDef.enumGridMode gridmode = GraphDef.enumGridMode.Linear;

            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    mode = 0;
                    gridmode = grcon.LgMode;
                    unit = grcon.LgUnit; symbol = grcon.LgUnitSymbol;
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.LgLinearDivValue);
                    fDataStart = grcon.YLDataLinearStart;
                    nLogStart = grcon.YLDataLogStart;
                    nDivWidth2 = grcon.YLDataDivWidth;
                    nDivWidth = grcon.YDivNum;
                    nDivPoint = grcon.YLDataDivPos;
                    fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.LgLinearBaseValue);
                    nLogBase = grcon.LgLogBaseValue;
                    fDataMidBase = grcon.YLDataLinearMid;
                    break;
                case GraphDef.enumGridClass.Right:
                    mode = 0;
                    gridmode = grcon.RgMode;
                    unit = grcon.RgUnit; symbol = grcon.RgUnitSymbol;
                    fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.RgLinearDivValue);
                    fDataStart = grcon.YRDataLinearStart;
                    nLogStart = grcon.YRDataLogStart;
                    nDivWidth2 = grcon.YRDataDivWidth;
                    nDivWidth = grcon.YDivNum;
                    nDivPoint = grcon.YRDataDivPos;
                    fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.RgLinearBaseValue);
                    nLogBase = grcon.RgLogBaseValue;
                    fDataMidBase = grcon.YRDataLinearMid;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    nDivWidth = grcon.XDivNum;
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        mode = 0;
                        gridmode = grcon.BgMode;
                        unit = grcon.BgUnit; symbol = grcon.BgUnitSymbol;
                        fDivLength = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearDivValue);
                        fDataStart = grcon.XDataLinearStart;
                        nLogStart = grcon.XDataLogStart;
                        nDivWidth2 = grcon.XDataDivWidth;
                        nDivPoint = grcon.XDataDivPos;
                        fDataBase = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearBaseValue);
                        nLogBase = grcon.BgLogBaseValue;
                        fDataMidBase = grcon.XDataLinearMid;
                    }
                    else
                    {
                        mode = 1;
                        fDivLength = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                        dtStartTime = grcon.XDataDateTimeStart;
                        nDivWidth2 = grcon.XDataDivWidth;
                        nDivPoint = grcon.XDataDivPos;
                        dtBaseTime = grcon.BgDateTimeBaseValue;
                        dtMidTime = grcon.XDataDateTimeMid;
                    }
                    break;
            }

            // Base値から中心と表示位置を求める
            if (mode == 0)
            {
                if (gridmode == GraphDef.enumGridMode.Linear)
                {
                    // Linear: centre = base + half a screen, and position = round((base - start) /
                    // division). For example, base -10, start -20, division 5 and 4 divisions give
                    // centre 0 and position 2.
                    fDataMidBase = fDataBase + fDivLength * nDivWidth / 2.0;
                    nDivPoint = (int)System.Math.Round((fDataBase - fDataStart) / fDivLength);
                }
                else
                {
                    // Log: the position is the difference of exponents, so base -2 with start -4
                    // gives position 2.
                    nDivPoint = nLogBase - nLogStart;
                }
            }
            else
            {
                // Date-time: the centre is half a screen after the base, and the position is whole
                // divisions from XDataDateTimeStart. For example, a base 35 s after the start with
                // 10 s divisions gives round(3.5) = 4 under round-half-to-even.
                dtMidTime = dtBaseTime.AddSeconds(fDivLength * nDivWidth / 2.0);
                totalSec = (dtBaseTime - dtStartTime).TotalSeconds;
                nDivPoint = (int)System.Math.Round(totalSec / fDivLength);
            }

            // Out of range (below 0 or past width minus visible divisions) resets to position 0
            // and rewrites the base from the start. In range, only the position and centre are
            // stored, so the base stays exactly as it was and is not snapped to the grid.
            if (nDivPoint < 0 || (nDivPoint > (nDivWidth2 - nDivWidth)))
            {
                // 範囲外なら先頭に戻す
                nDivPoint = 0;
                if (mode == 0)
                {
                    if (gridmode == GraphDef.enumGridMode.Linear)
                    {
                        fDataBase = fDataStart + fDivLength * nDivPoint;
                        fDataMidBase = fDataBase + fDivLength * nDivWidth / 2.0;
                    }
                    else
                    {
                        // Log: the reset base exponent equals the start exponent, since the
                        // position is 0.
                        nLogBase = nLogStart + nDivPoint;
                    }
                }
                else
                {
                    dtBaseTime = dtStartTime.AddSeconds(fDivLength * nDivPoint);
                    dtMidTime = dtBaseTime.AddSeconds(fDivLength * nDivWidth / 2.0);
                }
                switch (grid)
                {
                    case GraphDef.enumGridClass.Left:
                        if (gridmode == GraphDef.enumGridMode.Linear)
                        {
                            grcon.YLDataDivPos = nDivPoint;
                            grcon.LgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                            grcon.YLDataLinearMid = fDataMidBase;
                        }
                        else
                        {
                            grcon.YLDataDivPos = nDivPoint;
                            grcon.LgLogBaseValue = nLogBase;
                        }
                        break;
                    case GraphDef.enumGridClass.Right:
                        if (gridmode == GraphDef.enumGridMode.Linear)
                        {
                            grcon.YRDataDivPos = nDivPoint;
                            grcon.RgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                            grcon.YRDataLinearMid = fDataMidBase;
                        }
                        else
                        {
                            grcon.YRDataDivPos = nDivPoint;
                            grcon.RgLogBaseValue = nLogBase;
                        }
                        break;
                    case GraphDef.enumGridClass.Bottom:
                        if (grcon.BgType == GraphDef.enumGridType.Unit)
                        {
                            if (gridmode == GraphDef.enumGridMode.Linear)
                            {
                                grcon.XDataDivPos = nDivPoint;
                                grcon.BgLinearBaseValue = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, fDataBase);
                                grcon.XDataLinearMid = fDataMidBase;
                            }
                            else
                            {
                                grcon.XDataDivPos = nDivPoint;
                                grcon.BgLogBaseValue = nLogBase;
                            }
                        }
                        else
                        {
                            grcon.XDataDivPos = nDivPoint;
                            grcon.BgDateTimeBaseValue = dtBaseTime;
                            grcon.XDataDateTimeMid = dtMidTime;
                        }
                        break;
                }
            }
            else
            {
                // In range: the base fields are not written, so a base set between divisions keeps
                // its value while the scrollbar shows the rounded position.
                switch (grid)
                {
                    case GraphDef.enumGridClass.Left:
                        if (gridmode == GraphDef.enumGridMode.Linear)
                        {
                            grcon.YLDataDivPos = nDivPoint;
                            grcon.YLDataLinearMid = fDataMidBase;
                        }
                        else
                        {
                            grcon.YLDataDivPos = nDivPoint;
                        }
                        break;
                    case GraphDef.enumGridClass.Right:
                        if (gridmode == GraphDef.enumGridMode.Linear)
                        {
                            grcon.YRDataDivPos = nDivPoint;
                            grcon.YRDataLinearMid = fDataMidBase;
                        }
                        else
                        {
                            grcon.YRDataDivPos = nDivPoint;
                        }
                        break;
                    case GraphDef.enumGridClass.Bottom:
                        if (grcon.BgType == GraphDef.enumGridType.Unit)
                        {
                            if (gridmode == GraphDef.enumGridMode.Linear)
                            {
                                grcon.XDataDivPos = nDivPoint;
                                grcon.XDataLinearMid = fDataMidBase;
                            }
                            else
                            {
                                grcon.XDataDivPos = nDivPoint;
                            }
                        }
                        else
                        {
                            grcon.XDataDivPos = nDivPoint;
                            grcon.XDataDateTimeMid = dtMidTime;
                        }
                        break;
                }
            }
        }

         /// <summary>
        /// 最初の時刻点描画クリア
        /// </summary>
        /// <param name="grcon"></param>
        public static void ResetDrawGraph(ref GraphDef.stGraphConfig grcon)
        {
            // Clears LastDispPos for each active left slot and, when the right axis is on, each
            // active right slot. The loops use slot indexes into LChannnelDraw and RChannnelDraw,
            // not data channel numbers.
            int channel;
            //Left
            for (channel = 0; channel < grcon.LgYChannelNum;channel ++ )
            {
                grcon.LChannnelDraw[channel].LastDispPos = 0;
            }
            //Right
            if (grcon.RgEnabled)
            {
                for (channel = 0; channel < grcon.RgYChannelNum; channel++)
                {
                    grcon.RChannnelDraw[channel].LastDispPos = 0;
                }
            }
        }

        /// <summary>
        /// ビューアーのデータスクロール用 change
        /// dataoffset
        /// ＣＨの終了位置更新で使用
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        /// <returns></returns>
        public static bool AutoScrollGraphXpos(ref GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            // Follows incoming data. It finds the longest channel length in seconds and, when that
            // end lies beyond the visible window, moves the X position so the end sits half a
            // screen in. It returns true only when XDataDivPos changed; the base and centre are
            // not recomputed here.
            int ch;
            int scrollch;
            int num = 0;
            int start;
            double index;
            double indexMax = 0;
            double time;
            // Left軸の最大チャンネルデータ数を取得
            for (ch = 0; ch < grcon.LgYChannelNum; ch++)
            {
                scrollch = grcon.LgYChannel[ch];
                // Uses DataNum, the current sample count, whereas the range steps use DataNumMax.
                time = MsrChannel.DataChannel[GChannelNo, scrollch].DataNum *  MsrChannel.GDataChannel[GChannelNo].Interval;
                if (num == 0)
                { 
                     indexMax = time;
                }
                else
                {
                    if (time > indexMax) { indexMax = time; }
                }
                num++;
            }
            // Right軸
            if (grcon.RgEnabled)
            {
                // Right channels join only when the axis is enabled. num is shared, so the first
                // channel found on either axis seeds indexMax.
                for (ch = 0; ch < grcon.RgYChannelNum; ch++)
                {
                    scrollch = grcon.RgYChannel[ch];
                    time = MsrChannel.DataChannel[GChannelNo, scrollch].DataNum * MsrChannel.GDataChannel[GChannelNo].Interval;
                    if (num == 0)
                    {
                        indexMax = time;
                    }
                    else
                    {
                        if (time > indexMax) { indexMax = time; }
                    }
                    num++;
                }
            }
            // 最大データ数なしならメジャーなし
            if (num == 0)
            {
                // No channels listed on either axis, so there is nothing to follow and the
                // position is left alone.
                return false;
            }
            if (grcon.BgType == GraphDef.enumGridType.Unit)
            {
                int unit = grcon.BgUnit;
                int symbol = grcon.BgUnitSymbol;
                double length = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symbol, grcon.BgLinearDivValue);
                // Unit axis: end index = floor((end - start) / division). For example, an end of
                // 10 s, start 0, division 1 and 10 visible divisions give index 10. Position 0 +
                // 10 is not greater than 10, so the view scrolls to 10 - 5 = 5.
                index = System.Math.Floor((indexMax - grcon.XDataLinearStart) / length);
                // The clamps keep the index inside int range before the cast.
                if (index > (double)int.MaxValue) { index = (double)int.MaxValue; }
                if (index < (double)int.MinValue) { index = (double)int.MinValue; }
                start = (int)index;
                // 表示範囲内ならスクロールしない
                if (grcon.XDataDivPos + grcon.XDivNum > start)
                {
                    return false;
                }
                grcon.XDataDivPos = start - grcon.XDivNum/2;
            }
            else
            {
                double length = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                // The date-time axis divides the end by the division length without subtracting an
                // axis start, so the index counts whole divisions of data length.
                index = System.Math.Floor(indexMax / length);
                if (index > (double)int.MaxValue) { index = (double)int.MaxValue; }
                if (index < (double)int.MinValue) { index = (double)int.MinValue; }
                start = (int)index;

                // 表示範囲内ならスクロールしない
                if (grcon.XDataDivPos + grcon.XDivNum > start)
                {
                    return false;
                }
                // The new position puts the data end half a screen from the left edge. It is not
                // checked against XDataDivWidth here.
                grcon.XDataDivPos = start - grcon.XDivNum/2;
            }
            return true;
        }

        /// <summary>
        /// スクロールバーの最大数は、最大データ数と等しい。
        /// 現在の位置にもってくるには位置にて返す。
        /// 
        /// GraphConfigよりSampleData_Start/SampleData_ItemWidth設定情報を
        /// 指定HScrollBarに記入する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="hs"></param>
        public static void UpdateTimeScrollBarByInternalPos(ref GraphDef.stGraphConfig grcon, HScrollBar hs)
        {
            // The bar is shown only when the scroll space is wider than the screen. Maximum is
            // width minus visible divisions and LargeChange is 1, so in WinForms the highest
            // reachable Value equals Maximum and each step is one division. For example, width 15
            // with 10 visible gives a bar of 0 to 5.
            if (grcon.XDataDivWidth > grcon.XDivNum)
            {
                hs.Visible = true;
                hs.Maximum = grcon.XDataDivWidth - grcon.XDivNum;
                hs.LargeChange = 1;
                // The stored position goes through GetClipDataInt with bounds 0 and Maximum before
                // assignment, because ScrollBar.Value outside Minimum..Maximum throws.
                int pos = MyCsBase.GetClipDataInt(0, grcon.XDataDivPos, hs.Maximum);
                hs.Value = pos;
            }
            else
            {
                // No scroll space: the bar is reset to a 0..1 range at 0, and its Visible state is
                // left as it was.
                hs.Maximum = 1;
                hs.LargeChange = 1;
                hs.Value = 0;
            }
        }

        /// <summary>
        /// 指定スクロールInternal対応
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="pos"></param>
        public static void ScrollTimeScrollBar(ref GraphDef.stGraphConfig grcon, int GChannelNo, int pos)
        {
            // The bar value is taken directly as the X division position. MoveGraphGridByPosition
            // then rebuilds the bottom base and centre from it.
            grcon.XDataDivPos = pos;
            GraphCom.MoveGraphGridByPosition(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
        }

        /// <summary>
        /// Graphから大きさを取得。VScorrol用
        /// SampleData_Start, SampleData_ItemWidth
        /// YMax, YDataに
        /// YMid, YDataをもとにStart、YMaxまで、YMinをもとにEndを設定する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="vs"></param>
        public static void UpdateAmplitudeScrollBarByInternalPos(ref GraphDef.stGraphConfig grcon, VScrollBar vs)
        {
            int pos;
            // The vertical bar is inverted: Value = Maximum - YLDataDivPos, so the top of the bar
            // shows the highest part of the left axis. For example, width 8 with 4 visible gives
            // Maximum 4, and position 1 shows as Value 3.
            if (grcon.YLDataDivWidth > grcon.YDivNum)
            {
                vs.Visible = true;
                vs.Maximum = (int)(grcon.YLDataDivWidth- grcon.YDivNum);
                vs.LargeChange = 1;
                pos = vs.Maximum - grcon.YLDataDivPos;
                pos = MyCsBase.GetClipDataInt(0, pos, vs.Maximum);
                vs.Value = pos;
            }
            else
            {
                // No vertical scroll space: the bar is hidden, and its range and value are left as
                // they were.
                vs.Visible = false;
            }
        }

        /// <summary>
        /// 指定スクロールInternal対応。LOGがマイナスの時もある。
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="vs"></param>
        /// <param name="pos"></param>
        public static void ScrollAmplitudeScrollBar(ref GraphDef.stGraphConfig grcon, int GChannelNo, VScrollBar vs, int pos)
        {
            // Undoes the inversion, so Value 3 with Maximum 4 becomes position 1. Only the left
            // axis moves; the right axis keeps its position.
            grcon.YLDataDivPos = (int)(vs.Maximum - pos);
            GraphCom.MoveGraphGridByPosition(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
        }

        /// <summary>
        /// カーソル用スクロールバー散策時のすべての最大数を設定する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        public static void SetupGraphCursorOfGraphCtrl(ref GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            int i, chmax, ch;
            // Cursors index samples only when X is time (BgXChannelNum 0). The range is the
            // largest DataNumMax among the left channels and, when enabled, the right ones. Both
            // cursors go back to sample 0 in either branch, and channel-driven X gets an empty
            // range.
            if (grcon.BgXChannelNum == 0)
            {
                chmax = 0;
                for (i = 0; i < grcon.LgYChannelNum; i++)
                {
                    ch = grcon.LgYChannel[i];
                    if (MsrChannel.DataChannel[GChannelNo,ch].DataNumMax > chmax) { chmax = MsrChannel.DataChannel[GChannelNo, ch].DataNumMax; }
                }
                if (grcon.RgEnabled)
                {
                    for (i = 0; i < grcon.RgYChannelNum; i++)
                    {
                        ch = grcon.RgYChannel[i];
                        if (MsrChannel.DataChannel[GChannelNo, ch].DataNumMax > chmax) { chmax = MsrChannel.DataChannel[GChannelNo, ch].DataNumMax; }
                    }
                }
                grcon.CursorMax = chmax;
                grcon.CursorPosition1 = 0;
                grcon.CursorPosition2 = 0;
            }
            else
            {
                grcon.CursorMax = 0;
                grcon.CursorPosition1 = 0;
                grcon.CursorPosition2 = 0;
            }
        }

        /// <summary>
        /// プロパティー設定
        /// 　GraphとCONTROLLERについて行う
        /// </summary>
        /// <param name="grcon"></param>
        public static void UpdateGraphCursorScrollBarByInternalPos(ref GraphDef.stGraphConfig grcon, HScrollBar hs, int cursorNo)
        {
            // An empty range leaves the bar at 0..0. Otherwise the bar covers sample 0 to
            // CursorMax - 1, so 500 samples give 0 to 499.
            if (grcon.CursorMax <= 0)
            {
                hs.Maximum = 0;
                hs.LargeChange = 1;
                hs.Value = 0;
            }
            else
            {
                hs.Visible = true;
                hs.Maximum = grcon.CursorMax - 1;
                hs.LargeChange = 1;
                // cursorNo 0 selects the first cursor and any other number the second. The stored
                // position must lie within 0..CursorMax - 1, because ScrollBar.Value throws
                // outside Minimum..Maximum.
                if (cursorNo == 0)
                {
                    hs.Value = grcon.CursorPosition1;
                }
                else
                {
                    hs.Value = grcon.CursorPosition2;
                }
            }
        }

        /// <summary>
        /// プロパティー設定
        /// 　GraphとCONTROLLERについて行う
        /// </summary>
        /// <param name="grcon"></param>
        public static void ScrollGraphCursorScrollBar(ref GraphDef.stGraphConfig grcon, int cursorNo, int pos)
        {
            // Stores the bar value as a sample index for cursor 1 (cursorNo 0) or cursor 2 (any
            // other number). No range check is made here.
            if (cursorNo == 0)
            {
                grcon.CursorPosition1 = pos;
            }
            else
            {
                grcon.CursorPosition2 = pos;
            }
        }

        /// <summary>
        /// 指定DsHandle,GPanelIndex コントローラのカーソルスクロールバー再設定
        /// </summary>
        /// <param name="dsHandle"></param>
        /// <param name="gpIndex"></param>
        public static void SetupGraphCursorOfGraphCtrlByDsHandle(int dsHandle, int gpIndex)
        {
            int i;
            // Same dataset-to-group lookup and graph loop as AutoRangeGPanelConfigByChannelData,
            // but only the cursor ranges are recounted and reset; grid settings are left alone.
            int GChannelNo = clsDataset.Datasets[dsHandle].ChannelGroupHandle;          // ChannelGroupHandle
            int GPChannel = gpIndex;        // gpIndex  0〜MAXGPANELNUM-1

            for (i = 0; i < MsrChannel.GDataChannel[GChannelNo].ChannelNum; i++)
            {
                SetupGraphCursorOfGraphCtrl(ref GraphCom.GraphConfig[GPChannel, i], GChannelNo);
            }
        }

        /// <summary>
        /// Cursor表示用文字列
        /// cursorpos1info
        /// cursorpos2info
        /// dxinfo
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="cursorPos1Info"></param>
        /// <param name="cursorPos2Info"></param>
        /// <param name="dxInfo"></param>
        public static bool GetGraphCursorTimeInfo(GraphDef.stGraphConfig grcon, int GChannelNo, out string cursorPos1Info, out string cursorPos2Info, out string dxInfo)
        {
            int unit;
            int symbol;
            double pos1;
            double pos2;

            // All three outputs start empty, so callers can print them even when the method
            // returns false.
            cursorPos1Info = "";
            cursorPos2Info = "";
            dxInfo = "";

            //X軸が時間又は未設定以外なら以下なし
            if (grcon.BgXChannelNum > 0)
            {
                // X driven by a channel has no time readout, so the strings stay empty and the
                // result is false.
                return false;
            }
            //Y軸がチャンネルなしなら以下なし
            if (grcon.LgYChannelNum < 0)
            {
                return false;
            }

            // 時間は一つ目のY軸を参照にする
            int channel = grcon.LgYChannel[0];

            // カーソル
            double pos11 = grcon.CursorPosition1 * MsrChannel.GDataChannel[GChannelNo].Interval;
            // Cursor positions are sample indexes and become X values by multiplication with the
            // group Interval. For example, sample 250 at Interval 0.004 gives 1.0.
            double pos21 = grcon.CursorPosition2 * MsrChannel.GDataChannel[GChannelNo].Interval;

            // CgType 0 is handled as a time record. Any other type is formatted as frequency in
            // Hz, with Interval acting as the step between points.
            if (MsrChannel.GDataChannel[GChannelNo].CgType == 0)
            {
                if (grcon.BgType == GraphDef.enumGridType.Unit)
                {
                    unit = grcon.BgUnit;
                    symbol = grcon.BgUnitSymbol;
                    // Unit axes convert seconds into the axis symbol and format them with three
                    // decimals, so 1.5 becomes 1.500 followed by the symbol name. The difference
                    // is taken after conversion, so it is in the same symbol.
                    pos1 = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, pos11);
                    cursorPos1Info = pos1.ToString("#0.000") + MsrUnit.GetSymbolName(GChannelNo, unit, symbol);
                    pos2 = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symbol, pos21);
                    cursorPos2Info = pos2.ToString("#0.000") + MsrUnit.GetSymbolName(GChannelNo, unit, symbol);
                    dxInfo = (pos2 - pos1).ToString("#0.000") + MsrUnit.GetSymbolName(GChannelNo, unit, symbol);
                }
                else
                {
                    // Date-time axes add each offset to the group StartTime. The difference is
                    // shown as a duration from GetTimeStringFromSec, computed from the unconverted
                    // seconds.
                    DateTime time1 = MsrChannel.GDataChannel[GChannelNo].StartTime.AddSeconds(pos11);
                    cursorPos1Info = MyCsBase.GetDateTimeString(time1);
                    DateTime time2 = MsrChannel.GDataChannel[GChannelNo].StartTime.AddSeconds(pos21);
                    cursorPos2Info = MyCsBase.GetDateTimeString(time2);
                    dxInfo = MyCsBase.GetTimeStringFromSec(pos21 - pos11);
                }
            }
            else
            {
                // 周波数
                pos1 = pos11;
                // The #####0.000 format gives at least one integer digit and three decimals, so 50
                // becomes 50.000Hz and 0.5 becomes 0.500Hz.
                cursorPos1Info = pos1.ToString("#####0.000") + "Hz";
                pos2 = pos21;
                cursorPos2Info = pos2.ToString("#####0.000") + "Hz";
                dxInfo = (pos2 - pos1).ToString("#####0.000") + "Hz";
            }
            return true;
        }

        /// <summary>
        /// カーソル位置の値と統計値を表形式の文字列にて返す
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="GChannelNo"></param>
        /// <returns></returns>
        public static string GetGraphCursolInfo(GraphDef.stGraphConfig grcon, int GChannelNo)
        {
            int i;
            int j;
            int len;
            int chnum;
            int ch;
            // The table is 34 columns by 8 rows. Column 0 holds the row labels, column 1 the X
            // readouts, and columns 2 to 33 one channel each, so at most 32 channels appear.
            string[,] str = new string[34, 8];


            int x;
            string x1;
            string x2;
            string dx;
            string d1, max1, av1, min1, sd1, unit;
            string text="";
            string m;

            // Channel-driven X axes return an empty string with no table.
            if (grcon.BgXChannelNum > 0)
            {
                return text;
            }

            // Cursor Data
            for (i = 0; i < 8; i++)
            {
                for (j = 0; j < 34; j++)
                {
                    str[j, i] = "";
                }
            }

            // m is an eight-space indent placed before every row label in column 0.
            m =          "        ";

            // 1st Column
            str[0, 0] =  m + "    ";
            str[0, 1] =  m + "CsrL:";
            str[0, 2] =  m + "CsrR:";
            str[0, 3] =  m + "d   :";
            str[0, 4] =  m + "Max :";
            str[0, 5] =  m + "Avg :";
            str[0, 6] =  m + "Min :";
            str[0, 7] =  m + "σ  :";

            // Both grid types label the X column Time. Any other BgType value leaves the header
            // empty.
            switch (grcon.BgType)
            {
                case GraphDef.enumGridType.Unit:
                    str[1, 0] = "Time";
                    break;
                case GraphDef.enumGridType.DateTime:
                    str[1, 0] = "Time";
                    break;
            }

            // Time距離と現在値
            GetGraphCursorTimeInfo(grcon, GChannelNo, out x1, out x2, out dx);

            // The result of GetGraphCursorTimeInfo is not checked. When it fails, its outputs are
            // empty strings, so the X column shows blanks.
            str[1, 1] = x1;
            str[1, 2] = x2;
            str[1, 3] = dx;


            // 2 ~ MsrChannelWindows
            chnum = 2;
            for (i = 0; i < grcon.LgYChannelNum; i++)
            {
                // Left channels fill columns from 2 and right channels continue after them.
                // Filling stops once column 33 is used, so listed channels beyond 32 are dropped.
                if (chnum >= 34) { break; }

                ch = grcon.LgYChannel[i];
                // The channel's unit symbol is appended to every value in its column, including
                // the statistics.
                unit = MsrChannel.GetChannelDataSymbol(GChannelNo, ch);

                str[chnum, 0] = MsrChannel.DataChannel[GChannelNo, ch].Name;
                // カーソル位置
                str[chnum, 1] = MsrChannel.GetChannelYDataText(GChannelNo, ch, grcon.CursorPosition1, false) + unit;
                str[chnum, 2] = MsrChannel.GetChannelYDataText(GChannelNo, ch, grcon.CursorPosition2, false) + unit;

                // The statistics are requested for the span between the two cursor positions and
                // come back as text from MsrChannel, in the row order d, Max, Avg, Min and σ.
                MsrChannel.GetChannelStatisticsByText(GChannelNo, ch, grcon.CursorPosition1, grcon.CursorPosition2, out d1, out max1, out av1, out min1, out sd1);
                str[chnum, 3] = d1 + unit;
                str[chnum, 4] = max1 + unit;
                str[chnum, 5] = av1 + unit;
                str[chnum, 6] = min1 + unit;
                str[chnum, 7] = sd1 + unit;
                chnum++;
            }
            // Right
            if (grcon.RgEnabled)
            {
                for (i = 0; i < grcon.RgYChannelNum; i++)
                {
                    if (chnum >= 34) { break; }
                    ch = grcon.RgYChannel[i];
                    unit = MsrChannel.GetChannelDataSymbol(GChannelNo, ch);

                    str[chnum, 0] = MsrChannel.DataChannel[GChannelNo, ch].Name;
                    // カーソル位置
                    str[chnum, 1] = MsrChannel.GetChannelYDataText(GChannelNo, ch, grcon.CursorPosition1, false) + unit;
                    str[chnum, 2] = MsrChannel.GetChannelYDataText(GChannelNo, ch, grcon.CursorPosition2, false) + unit;

                    MsrChannel.GetChannelStatisticsByText(GChannelNo, ch, grcon.CursorPosition1, grcon.CursorPosition2, out d1, out max1, out av1, out min1, out sd1);
                    str[chnum, 3] = d1 + unit;
                    str[chnum, 4] = max1 + unit;
                    str[chnum, 5] = av1 + unit;
                    str[chnum, 6] = min1 + unit;
                    str[chnum, 7] = sd1 + unit;
                    chnum++;
                }
            }

            // Each column is padded to its widest cell, measured with MyCsBase.GetByteLength
            // rather than string length. Labels in column 0 are padded on the right and every
            // other cell on the left, so values line up on their right edge.
            for (i = 0; i < 34; i++)
            {
                len = 0;
                for (j = 0; j < 8; j++)
                {
                    x = MyCsBase.GetByteLength(str[i, j]);
                    if (x > len) { len = x; }
                }
                for (j = 0; j < 8; j++)
                {
                    x = MyCsBase.GetByteLength(str[i, j]);
                    if (x < len)
                    {
                        string spaces = new string(' ', len - x); 
                        if (j == 0)
                        {
                            str[i, j] = str[i, j] + spaces;
                        }
                        else
                        {
                            str[i, j] = spaces + str[i, j];
                        }
                    }
                }
            }

            text = "";
            // Output goes row by row: each of the 8 rows lists all 34 columns, each followed by
            // two spaces, and ends with CRLF. Unused channel columns are empty but still add their
            // separators.
            for (j = 0; j < 8; j++)
            {
                for (i = 0; i < 34; i++)
                {
                    text += str[i, j] + "  ";
                }
                text += "\r\n";
            }


            return text;
        }
        /// <summary>
        /// 指定GraphConfigの指定目盛りをズームイン／アウトにて再設定する
        /// </summary>
        /// <param name="grcon"></param>
        /// <param name="grid"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public static bool ZoomGraphGridDiv(ref GraphDef.stGraphConfig grcon, int GChannelNo, GraphDef.enumGridClass grid, GraphDef.enumZoomMode zoom)
        {
            // Steps one axis's division size up (Out) or down (In) through MsrUnit or MyCsBase. A
            // helper returning false makes this return false with grcon unchanged. Only the
            // division size and symbol change; start, width and positions are not rebuilt here.
            int type = 0;
            int unit = 0;
            int symbol = 0;
            int timeDefault = 0;
            double value = 0;

            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    type = 0;
                    unit = grcon.LgUnit;
                    symbol = grcon.LgUnitSymbol;
                    value = grcon.LgLinearDivValue;
                    break;
                case GraphDef.enumGridClass.Right:
                    type = 0;
                    unit = grcon.RgUnit;
                    symbol = grcon.RgUnitSymbol;
                    value = grcon.RgLinearDivValue;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    // Bottom uses the cast grid type: 0 steps the unit value and symbol, and any
                    // other value steps the date-time division setting.
                    type = (int)grcon.BgType;
                    unit = grcon.BgUnit;
                    symbol = grcon.BgUnitSymbol;
                    value = grcon.BgLinearDivValue;
                    timeDefault = grcon.BgDateTimeDiv;
                    break;
            }

            if (zoom == GraphDef.enumZoomMode.Out)
            {
                if (type == 0)
                {
                    // The helper updates symbol and value through ref, possibly moving to another
                    // symbol. The pair is written back only when it reports success.
                    if (!MsrUnit.IncUnitSymbolValue(GChannelNo, unit, ref symbol, ref value))
                    {
                        return false;
                    }
                }
                else
                {
                    // The date-time setting is stepped in place through ref, and its new value is
                    // stored only on success.
                    if (!MyCsBase.IncDateTimeDiv(ref timeDefault))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (type == 0)
                {
                    if (!MsrUnit.DecUnitSymbolValue(GChannelNo, unit, ref symbol, ref value))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!MyCsBase.DecDateTimeDiv(ref timeDefault))
                    {
                        return false;
                    }
                }
            }

            // For Left and Right, both the symbol and the value are written. For a date-time
            // Bottom, only BgDateTimeDiv is written.
            switch(grid)
            {
                case GraphDef.enumGridClass.Left:
                    grcon.LgUnitSymbol = symbol;
                    grcon.LgLinearDivValue = value;
                    break;
                case GraphDef.enumGridClass.Right:
                    grcon.RgUnitSymbol = symbol;
                    grcon.RgLinearDivValue = value;
                    break;
                case GraphDef.enumGridClass.Bottom:
                    if (type == 0)
                    {
                        grcon.BgUnitSymbol = symbol;
                        grcon.BgLinearDivValue = value;
                    }
                    else
                    {
                        grcon.BgDateTimeDiv = timeDefault;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// X軸グリッドの設定とカーソル位置をコピーする
        /// </summary>
        /// <param name="srcGrcon"></param>
        /// <param name="dstGrcon"></param>
        public static void CopyGridBottom(GraphDef.stGraphConfig srcGrcon, ref GraphDef.stGraphConfig dstGrcon)
        {
            // Copies the X grid settings and both cursor positions from src to dst. Only element 0
            // of BgXChannel is copied, into dst's existing array. The computed X range and
            // position fields (XData..., XDateTime...) keep their dst values.
            dstGrcon.BgType = srcGrcon.BgType;
            dstGrcon.BgXChannelNum = srcGrcon.BgXChannelNum;
            dstGrcon.BgXChannel[0] = srcGrcon.BgXChannel[0];
            dstGrcon.BgUnit = srcGrcon.BgUnit;
            dstGrcon.BgUnitSymbol = srcGrcon.BgUnitSymbol;
            dstGrcon.BgMode = srcGrcon.BgMode;
            dstGrcon.BgLinearDivValue = srcGrcon.BgLinearDivValue;
            dstGrcon.BgLinearBaseValue = srcGrcon.BgLinearBaseValue;
            dstGrcon.BgLineaDrawDigits = srcGrcon.BgLineaDrawDigits;
            dstGrcon.BgLogBaseValue = srcGrcon.BgLogBaseValue;
            dstGrcon.BgLogDrawStyle = srcGrcon.BgLogDrawStyle;
            dstGrcon.BgDateTimeBaseValue = srcGrcon.BgDateTimeBaseValue;
            dstGrcon.BgDateTimeDiv = srcGrcon.BgDateTimeDiv;
            dstGrcon.BgDateTimeMode = srcGrcon.BgDateTimeMode;
            // Cursor positions are copied as raw sample indexes, with no check against dst's
            // CursorMax.
            dstGrcon.CursorPosition1 = srcGrcon.CursorPosition1;
            dstGrcon.CursorPosition2 = srcGrcon.CursorPosition2;

        }
        /// <summary>
        /// IntervalのSecond変更に伴い、BottomGridを再設定
        /// </summary>
        /// <param name="grcon"></param>
        public static bool SetGraphGridBottomByChangedInterval(ref GraphDef.stGraphConfig grcon, int GChannelNo, int intervalSec)
        {
            // Re-picks the X division using the interval in seconds as the minimum length one
            // division must cover. It passes that interval to the same helpers
            // SetGraphGridDivByDataMaxMin uses.
            int type = (int)grcon.BgType;
            int unit = grcon.BgUnit;
            int symbol = grcon.BgUnitSymbol;
            double value = grcon.BgLinearDivValue;
            int datetimeDefault = grcon.BgDateTimeDiv;
            if (type == 0)
            {
                // For unit grids, a false result from GetUnitSymbolOverMin returns false with
                // nothing changed. The date-time helper's result is not checked, and its output is
                // applied.
                if (!MsrUnit.GetUnitSymbolOverMin(GChannelNo, unit, intervalSec, ref symbol, ref value))
                {
                    return false;
                }
            }
            else
            {
                int tdefault;
                MyCsBase.GetDateTimeDivOverMin(intervalSec, out tdefault);
                datetimeDefault = tdefault;
            }

            if (type == 0)
            {
                grcon.BgUnitSymbol = symbol;
                grcon.BgLinearDivValue = value;
            }
            else
            {
                grcon.BgDateTimeDiv = datetimeDefault;
            }
            // Returns true after storing either the new unit symbol and value or the new date-time
            // setting. Start, width and positions are left for the grid chain to rebuild.
            return true;
        }
    }
}
