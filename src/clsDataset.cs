/*
 * Keeps a shared table of 32 dataset slots. Each slot ties a data source (a loaded file, samples,
 * a DSP or FFT result, a function generator or AD input) to a channel group in MsrChannel and to
 * graph panels in GraphCom.GPanelConfig. Panel positions are stored as percentages of a host
 * rectangle. InitialDatasets must run first: it allocates the per-slot arrays and frees every
 * slot. CreateDataSet claims a slot, a channel group and panels, then fills the group;
 * DeleteDataSet releases them and UpdateDataSet refills the group in place.
 */
using System;

namespace Labdaq7
{
    /// <summary>
    /// Every member is static, so the table and the Cur* fields form one state shared by the whole
    /// program, and no method here takes an instance.
    /// </summary>
    class clsDataset
    {
        /// <summary>
        /// One slot of the table, with three panel sets: the plain set, the Buff set and the Win
        /// set. Arrays without a suffix describe a set's first group and those ending in 2 its
        /// second group. All arrays stay null until InitialDatasets allocates them, so field access
        /// before that call fails.
        /// </summary>
        public struct stDataSets
        {
            public String Title;    //データセット名
            public String Comment;  //コメント
            /// <summary>
            /// -1 marks a free slot, which is what CreateDataSet searches for. The first combo
            /// helper treats any value of zero or more as in use, DSTYPE_NONE included.
            /// </summary>
            public int DataType;    //データ種類
            /// <summary>
            /// Index into the MsrFile table for the source type (LabdaqConfig, LoadTextConfig,
            /// MatlabHeader and so on). DeleteDataSet clears that entry's handle through it; for
            /// derived types it is only stored.
            /// </summary>
            public int DataTypeHandle;  //データハンドル
            /// <summary>
            /// Index into MsrChannel.GDataChannel and the first index of MsrChannel.DataChannel, so
            /// channel names and counts for this dataset are looked up through it.
            /// </summary>
            public int ChannelGroupHandle;  //ﾁｬﾈﾙｸﾞﾙｰﾌﾟ番号
            /// <summary>
            /// Indices into GraphCom.GPanelConfig. The first GPanelNum entries belong to the first
            /// group and the next GPanelNum2 to the second. Unused entries are -1, which
            /// DeleteDataSet skips when releasing.
            /// </summary>
            public int[] GpanelHandle;  //表示ﾊﾟﾈﾙﾊﾝﾄﾞﾙ(MAX16個)
            public int GPanelNum;   //表示ﾊﾟﾈﾙ数	MsrChannel
            public int GPanelNum2;  //表示ﾊﾟﾈﾙ2数
            /// <summary>
            /// Values are percent of the host rectangle, 0 to 100. Entry k places panel k of the
            /// first group, that is the panel at GpanelHandle[k].
            /// </summary>
            public int[] GPanelTop; //表示ﾊﾟﾈﾙｴﾘｱ上座標%
            public int[] GPanelLeft;  //表示ﾊﾟﾈﾙｴﾘｱ左座標%
            public int[] GPanelWidth; //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
            public int[] GPanelHeight;    //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
            /// <summary>
            /// Second-group layout, indexed from 0. GPanelTop2[0] therefore places the panel whose
            /// handle sits at GpanelHandle[GPanelNum], not at GpanelHandle[0].
            /// </summary>
            public int[] GPanelTop2; //表示ﾊﾟﾈﾙｴﾘｱ上座標%
            public int[] GPanelLeft2;  //表示ﾊﾟﾈﾙｴﾘｱ左座標%
            public int[] GPanelWidth2; //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
            public int[] GPanelHeight2;    //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
            //補助Ｇﾊﾟﾈﾙ
            public int[] BuffGpanelHandle;  //表示ﾊﾟﾈﾙﾊﾝﾄﾞﾙ(MAX16個)
            /// <summary>
            /// In the code shown, the Buff set is only allocated and reset by InitialDatasets;
            /// nothing here assigns its handles.
            /// </summary>
            public int BuffGPanelNum;   //表示ﾊﾟﾈﾙ数	MsrChannel
            public int BuffGPanelNum2;  //表示ﾊﾟﾈﾙ2数
            public int[] BuffGPanelTop; //表示ﾊﾟﾈﾙｴﾘｱ上座標%
            public int[] BuffGPanelLeft;  //表示ﾊﾟﾈﾙｴﾘｱ左座標%
            public int[] BuffGPanelWidth; //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
            public int[] BuffGPanelHeight;    //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
            public int[] BuffGPanelTop2; //表示ﾊﾟﾈﾙｴﾘｱ上座標%
            public int[] BuffGPanelLeft2;  //表示ﾊﾟﾈﾙｴﾘｱ左座標%
            public int[] BuffGPanelWidth2; //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
            public int[] BuffGPanelHeight2;    //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
        //別画面グラフ
            public int MainWindowIndex;   //別画面ｳｨﾝﾄﾞｳ連結番号
            /// <summary>
            /// Both window indices start at -1 in InitialDatasets and are set back to -1 by
            /// DeleteDataSet.
            /// </summary>
            public int SubWindowIndex;   //別画面ｳｨﾝﾄﾞｳ番号
            /// <summary>
            /// Win-set layout, filled by CreateSubWindowConfigSingleTopDigital and read by
            /// GetGPanelCtrlRectangleWin, with the same percent units as the plain set.
            /// </summary>
            public int[] WinGpanelHandle;  //表示ﾊﾟﾈﾙﾊﾝﾄﾞﾙ(MAX16個)
            public int WinGPanelNum;   //表示ﾊﾟﾈﾙ数	MsrChannel
            public int WinGPanelNum2;  //表示ﾊﾟﾈﾙ2数
            public int[] WinGPanelTop; //表示ﾊﾟﾈﾙｴﾘｱ上座標%
            public int[] WinGPanelLeft;  //表示ﾊﾟﾈﾙｴﾘｱ左座標%
            public int[] WinGPanelWidth; //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
            public int[] WinGPanelHeight;    //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
            public int[] WinGPanelTop2; //表示ﾊﾟﾈﾙｴﾘｱ上座標%
            public int[] WinGPanelLeft2;  //表示ﾊﾟﾈﾙｴﾘｱ左座標%
            public int[] WinGPanelWidth2; //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
            public int[] WinGPanelHeight2;    //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
        }
        /// <summary>
        /// Length of Datasets. CreateDataSet also uses it as the scan bound when counting and
        /// claiming free entries of GraphCom.GPanelConfig.
        /// </summary>
        public const int DATASET_MAX = 32;	        //データセット数
        public const int DATASET_WIN_MAX = 4;	    //データセット数
        /// <summary>
        /// Length of every per-slot panel array. A dataset therefore holds at most 16 panels across
        /// both groups of a set together.
        /// </summary>
        public const int GPANEL_SUB_MAX = 16;
        /// <summary>
        /// Values stored in DataType. DSTYPE_NONE is 0, which is distinct from the free marker -1,
        /// so a slot created with it stays occupied.
        /// </summary>
        public const int DSTYPE_NONE = 0;  //種類=割当なし
        public const int DSTYPE_SAMPLE = 1;  //種類=サンプル
        public const int DSTYPE_LABDAQ = 2;  //種類=Labdaqファイル
        public const int DSTYPE_TEXT = 3;  //種類=textファイル
        public const int DSTYPE_MATLAB = 4;  //種類=matlabファイル
        public const int DSTYPE_LABCHART = 5;  //種類=LabChartファイル
        public const int DSTYPE_EDF = 6;  //種類=EDFファイル
        public const int DSTYPE_FILTER = 7;  //種類=DSPﾌｨﾙﾀ
        public const int DSTYPE_INTEGRAL = 8;  //種類=DSP積分
        public const int DSTYPE_FFT = 9;  //種類=FFT演算
        public const int DSTYPE_FUNCGEN = 10;	    //種類=Func Gen
        public const int DSTYPE_AD = 11;  //種類=AD
        public const int DSTYPE_DA = 12;  //種類=DA
        // DSTYPE_* の別名 (データ種類) と計測データセット番号
        public const int DATATYPE_RAW = DSTYPE_SAMPLE, DATATYPE_AVE = DSTYPE_LABDAQ, DATATYPE_AVEADD = DSTYPE_TEXT, DATATYPE_MLT = DSTYPE_MATLAB,
            DATATYPE_MLL = DSTYPE_LABCHART, DATATYPE_MLLAVE = DSTYPE_EDF, DATATYPE_ABS = DSTYPE_FILTER, DATATYPE_TTA = DSTYPE_INTEGRAL,
            DATATYPE_TTF = DSTYPE_FFT, DATATYPE_FA = DSTYPE_FUNCGEN, DATATYPE_DGTL = DSTYPE_AD, DATATYPE_DGTLG = DSTYPE_DA;
        public const int DATASET_ACQMON = 0, DATASET_ACQLOG = 1;
        public const int DATA_MODE_OVWRT = 0;  //書き込み
        public const int DATA_MODE_ADD = 1;  //追加書き込み
        /// <summary>
        /// An array of structs, so Datasets[i].Field = value writes the slot in place. Copying
        /// Datasets[i] into a local copies the struct, but its array fields still point at the same
        /// arrays.
        /// </summary>
        public static stDataSets[] Datasets = new stDataSets[DATASET_MAX]; //データセット構造体

        /// <summary>
        /// Read by the two-combo overload of SetupComboDatasetAndChannel as the number of leading
        /// slots to list; no method in this class assigns it.
        /// </summary>
        public static int DatasetCount = 0;     // 登録順番=DataSetsIndex
        public static String CurDataFName;    //現在のファイル名
        /// <summary>
        /// Each Cur* handle uses -1 for none. InitialDatasets resets all of them, and DeleteDataSet
        /// resets the one matching the deleted dataset's type.
        /// </summary>
        public static int CurSampleHandle;     //現在のSampplehandle
        public static int CurLabHandle;    //現在のLabdaqHandle
        public static int CurTextHandle;   //現在のTexthandle
        public static int CurMatHandle;    //現在のMatlabHandle
        public static int CurChartHandle;  //現在のLabChartHandle
        public static int CurEdfHandle;    //現在のEdfHandle
        public static int CurFilterDsHandle; //現在のフィルタHandle
        public static int CurIntegralDsHandle; //現在の積分Handle
        public static int CurFftDsHandle; //現在のFft HANDLE
        /// <summary>
        /// The only Cur* handle assigned a slot number here: CreateDataSet stores the new Datasets
        /// index for a DSTYPE_FUNCGEN dataset.
        /// </summary>
        public static int CurFuncGenDsHandle; //現在のFuncGen HANDLE
        public static int CurAdDsHandle; //現在のAD HANDLE
        public static int CurDaDsHandle; //現在のDA HANDLE

        /// <summary>
        /// UpdateDataSet reads CurFuncGen.FuncGenConfig.OutputOverWrite as the write mode when
        /// refreshing a function generator dataset.
        /// </summary>
        public static FuncGen CurFuncGen = new FuncGen();  
        public static FuncGen CurDa = new FuncGen();

        public static int CurDatasetNo;    //現在の選択していrるデータセット
        public static int CurGPanelConfigInde;    //現在の選択しているグラフ
        public static int CurGPanepType;    //現在の選択しているグラフ
        public static int CurGPanepTypeIndex;    //現在の選択しているグラフ
        //-------------------------------------------------
        //データセットの初期化
        //-------------------------------------------------
        public static void InitialDatasets()
        {
            // Must run before any other method here. Until then the panel arrays are null and
            // every DataType is the default 0, so CreateDataSet would find no slot with -1 and
            // return -1. It does not touch GraphCom or MsrChannel, so running it again frees every
            // slot while earlier panel and group Enable flags stay as they were.
            int dsNo;
            int i;

            //サブパネルのメモリ確保
            for (dsNo = 0; dsNo < DATASET_MAX; dsNo++)
            {
                // First pass: a fresh 16-entry array for each panel field of each of the 32 slots.
                Datasets[dsNo].GpanelHandle = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelTop = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelLeft = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelWidth = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelHeight = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelTop2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelLeft2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelWidth2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].GPanelHeight2 = new int[GPANEL_SUB_MAX];

                Datasets[dsNo].BuffGpanelHandle = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelTop = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelLeft = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelWidth = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelHeight = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelTop2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelLeft2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelWidth2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].BuffGPanelHeight2 = new int[GPANEL_SUB_MAX];

                Datasets[dsNo].WinGpanelHandle = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelTop = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelLeft = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelWidth = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelHeight = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelTop2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelLeft2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelWidth2 = new int[GPANEL_SUB_MAX];
                Datasets[dsNo].WinGPanelHeight2 = new int[GPANEL_SUB_MAX];
            }

            // Second pass: free-slot defaults, with -1 for type, handles, group and panel indices
            // and 0 for counts and percentages. DeleteDataSet restores these same values for the
            // plain set.
            for (dsNo = 0; dsNo < DATASET_MAX; dsNo++)
            {
                Datasets[dsNo].Title = "";	    //データセット名
                Datasets[dsNo].Comment = "";       //データセットｺﾒﾝﾄ
                Datasets[dsNo].DataType = -1;			    //データ種類
                Datasets[dsNo].DataTypeHandle = -1;		        //データハンドル
                Datasets[dsNo].ChannelGroupHandle = -1;       //ﾁｬﾈﾙｸﾞﾙｰﾌﾟ番号
                Datasets[dsNo].GPanelNum = 0;         //表示ﾊﾟﾈﾙ数	MsrChannel
                Datasets[dsNo].GPanelNum2 = 0;         //表示ﾊﾟﾈﾙ2数	MsrChannel
                for (i = 0; i < GPANEL_SUB_MAX; i++)
                {
                    Datasets[dsNo].GpanelHandle[i] = -1;          //表示ﾊﾟﾈﾙﾊﾝﾄﾞﾙ
                    Datasets[dsNo].GPanelTop[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                    Datasets[dsNo].GPanelLeft[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                    Datasets[dsNo].GPanelWidth[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                    Datasets[dsNo].GPanelHeight[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
                    Datasets[dsNo].GPanelTop2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                    Datasets[dsNo].GPanelLeft2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                    Datasets[dsNo].GPanelWidth2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                    Datasets[dsNo].GPanelHeight2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
                }
                //補助Ｇﾊﾟﾈﾙ
                Datasets[dsNo].BuffGPanelNum = 0;          //表示ﾊﾟﾈﾙ数	MsrChannel
                Datasets[dsNo].BuffGPanelNum2 = 0;          //表示ﾊﾟﾈﾙ2数
                for (i = 0; i < GPANEL_SUB_MAX; i++)
                {
                    Datasets[dsNo].BuffGpanelHandle[i] = -1;          //表示ﾊﾟﾈﾙﾊﾝﾄﾞﾙ
                    Datasets[dsNo].BuffGPanelTop[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                    Datasets[dsNo].BuffGPanelLeft[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                    Datasets[dsNo].BuffGPanelWidth[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                    Datasets[dsNo].BuffGPanelHeight[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
                    Datasets[dsNo].BuffGPanelTop2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                    Datasets[dsNo].BuffGPanelLeft2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                    Datasets[dsNo].BuffGPanelWidth2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                    Datasets[dsNo].BuffGPanelHeight2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
                }
                //別窓
                Datasets[dsNo].MainWindowIndex = -1;    //別画面ｳｨﾝﾄﾞｳ連結番号
                Datasets[dsNo].SubWindowIndex = -1;    //別画面ｳｨﾝﾄﾞｳ番号
                Datasets[dsNo].WinGPanelNum = 0;         //表示ﾊﾟﾈﾙ数	MsrChannel
                Datasets[dsNo].WinGPanelNum2 = 0;         //表示ﾊﾟﾈﾙ2数	MsrChannel
                for (i = 0; i < GPANEL_SUB_MAX; i++)
                {
                    Datasets[dsNo].WinGpanelHandle[i] = -1;          //表示ﾊﾟﾈﾙﾊﾝﾄﾞﾙ
                    Datasets[dsNo].WinGPanelTop[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                    Datasets[dsNo].WinGPanelLeft[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                    Datasets[dsNo].WinGPanelWidth[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                    Datasets[dsNo].WinGPanelHeight[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
                    Datasets[dsNo].WinGPanelTop2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                    Datasets[dsNo].WinGPanelLeft2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                    Datasets[dsNo].WinGPanelWidth2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                    Datasets[dsNo].WinGPanelHeight2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
                }

            }

            // Selection state starts at slot 0 and graph 0, and every source handle at -1.
            CurDataFName = ""; //現在のファイル名
            CurSampleHandle = -1;  //現在のSampplehandle
            CurLabHandle = -1;  //現在のLabdaqHandle
            CurTextHandle = -1;    //現在のTexthandle
            CurMatHandle = -1;    //現在のMatlabHandle
            CurChartHandle = -1;    //現在のLabChartHandle
            CurEdfHandle = -1;    //現在のEdfHandle
            CurFilterDsHandle = -1;    //現在のフィルタHandle
            CurIntegralDsHandle = -1;    //現在の積分Handle
            CurFftDsHandle = -1;    //現在のFft Handle
            CurFuncGenDsHandle = -1;    //現在のFuncGen Handle
            CurAdDsHandle = -1;    //現在のAD Handle
            CurDaDsHandle = -1;    //現在のDA Handle

            CurDatasetNo = 0; //現在の選択していrるデータセット
            CurGPanelConfigInde = 0; //現在の選択しているグラフ

            CurGPanepType = 0; //現在の選択しているグラフ種類
            CurGPanepTypeIndex = 0; //現在の選択しているグラフの配置
        }

        public static void SetupComboDatasetAndChannel(System.Windows.Forms.ComboBox comb1, out int[] dsList, int ds, System.Windows.Forms.ComboBox combo2)
        {

            // Builds dsList, the slot indices of all in-use datasets in ascending order. It counts
            // first and fills second so the array is exactly sized; with slots 0 and 3 in use,
            // dsList is {0, 3}.
            int i, j, n;
            int c;

            //データセット有効＝データセット名
            c = 0;
            for (i = 0; i < DATASET_MAX; i++)
                if (clsDataset.Datasets[i].DataType >= 0)
                    c++;
            dsList = new int[c];
            c = 0;
            for (i = 0; i < DATASET_MAX; i++)
                if (clsDataset.Datasets[i].DataType >= 0)
                {
                    dsList[c] = i;
                    c++;
                }
            // With ds == -1 the dataset combo is refilled with titles in dsList order, so combo
            // position p maps to slot dsList[p], and the first is selected. Otherwise ds must
            // already be a slot index and comb1 is left as it is.
            if (ds == -1)
            {
                comb1.Items.Clear();
                for (i = 0; i < c; i++)
                    comb1.Items.Add(clsDataset.Datasets[dsList[i]].Title);
                comb1.SelectedIndex = 0; //設定されたｺﾝﾎﾞのITEMを選択状態する
                // ds now holds a slot index, not a combo position; with no in-use dataset, the
                // SelectedIndex line and dsList[0] both throw.
                ds = dsList[0];
            }

            // Channel names come from the chosen dataset's channel group, so ds must name a slot
            // whose ChannelGroupHandle is a valid group.
            n = clsDataset.Datasets[ds].ChannelGroupHandle;
            j = MsrChannel.GDataChannel[n].ChannelNum;

            ////ﾁｬﾝﾈﾙ＝選択されたデーﾀｾｯﾄの
            combo2.Items.Clear();
            for (i = 0; i < j; i++)
                combo2.Items.Add(MsrChannel.DataChannel[n, i].Name);
            // Setting SelectedIndex to 0 throws ArgumentOutOfRangeException if the group has no
            // channels.
            combo2.SelectedIndex = 0; //設定されたｺﾝﾎﾞのITEMを選択状態する           
        }

        public static void SetupComboDatasetAndChannel(System.Windows.Forms.ComboBox comb1, System.Windows.Forms.ComboBox comb2)
        {
            // Lists slots 0 to DatasetCount-1 by position without checking DataType. It fills the
            // channel combo from slot 0's group whatever is selected and, unlike the other
            // overload, sets no channel selection.
            int i;
            int n, j;

            comb1.Items.Clear();
            for (i = 0; i < DatasetCount; i++)
            {
                comb1.Items.Add(Datasets[i].Title);
            }
            // Throws when DatasetCount is 0, because the combo is then empty.
            comb1.SelectedIndex = 0; //設定されたｺﾝﾎﾞのITEMを選択状態する

            n = Datasets[0].ChannelGroupHandle;
             j = MsrChannel.GDataChannel[n].ChannelNum;

            comb2.Items.Clear();
            for (i = 0; i < j; i++)
            {
                comb2.Items.Add(MsrChannel.DataChannel[n, i].Name);
            }
        }

        public static int CreateDataSet(String title,String comment,int datatype, int dataHandle, int gpNum, int gpNum2)
        {
            // Returns the new slot index, or -1 when no slot is free, no channel group is free,
            // too few panels are free, or a file load fails. Steps: slot, channel group, layout,
            // panel count check, panel claim, slot fields, channel group data.
            int i;
            int chGroupNo, dsNo;
            int ds;
            int tmpi;
            int n;

            // The first slot with DataType -1 is taken, so slots fill from 0 upward and a deleted
            // slot is reused before any later one.
            dsNo = -1;
            for (i = 0; i < DATASET_MAX; i++)
                if (Datasets[i].DataType == -1)
                {
                    dsNo = i;
                    break;
                }
            if (dsNo == -1)
                return -1;
            //---データの読み込みとチャンネルグループ設定
            chGroupNo = MsrChannel.GetEnableChannelGroup();	    //対応するﾁｬﾝﾈﾙﾓｶﾞﾙｰﾌﾟのﾊﾝﾄﾞﾙを返す

            if (chGroupNo == -1)
                return -1;	    //エラーリターン==>エラーダイアログ出力する

            //表示パネル場所決め
            switch (datatype)
            {
                // Layouts fill the first group's arrays in percent. For every type except AD and
                // DA, one first-group panel covers the whole area (0, 0, 100, 100) and the second
                // group is empty.
                case DSTYPE_SAMPLE:
                    Datasets[dsNo].GPanelNum = 1;
                    Datasets[dsNo].GPanelNum2 = 0;
                    Datasets[dsNo].GPanelTop[0] = 0;
                    Datasets[dsNo].GPanelLeft[0] = 0;
                    Datasets[dsNo].GPanelWidth[0] = 100;
                    Datasets[dsNo].GPanelHeight[0] = 100;
                    break;
                case DSTYPE_LABDAQ:
                case DSTYPE_TEXT:
                case DSTYPE_MATLAB:
                case DSTYPE_LABCHART:
                case DSTYPE_EDF:
                    Datasets[dsNo].GPanelNum = 1;
                    Datasets[dsNo].GPanelNum2 = 0;
                    Datasets[dsNo].GPanelTop[0] = 0;
                    Datasets[dsNo].GPanelLeft[0] = 0;
                    Datasets[dsNo].GPanelWidth[0] = 100;
                    Datasets[dsNo].GPanelHeight[0] = 100;
                    break;
                case DSTYPE_FILTER:
                    Datasets[dsNo].GPanelNum = 1;
                    Datasets[dsNo].GPanelNum2 = 0;
                    Datasets[dsNo].GPanelTop[0] = 0;
                    Datasets[dsNo].GPanelLeft[0] = 0;
                    Datasets[dsNo].GPanelWidth[0] = 100;
                    Datasets[dsNo].GPanelHeight[0] = 100;
                    break;
                case DSTYPE_FFT:
                    Datasets[dsNo].GPanelNum = 1;
                    Datasets[dsNo].GPanelNum2 = 0;
                    Datasets[dsNo].GPanelTop[0] = 0;
                    Datasets[dsNo].GPanelLeft[0] = 0;
                    Datasets[dsNo].GPanelWidth[0] = 100;
                    Datasets[dsNo].GPanelHeight[0] = 100;
                    break;
                case DSTYPE_INTEGRAL:
                case DSTYPE_FUNCGEN:
                    Datasets[dsNo].GPanelNum = 1;
                    Datasets[dsNo].GPanelNum2 = 0;
                    Datasets[dsNo].GPanelTop[0] = 0;
                    Datasets[dsNo].GPanelLeft[0] = 0;
                    Datasets[dsNo].GPanelWidth[0] = 100;
                    Datasets[dsNo].GPanelHeight[0] = 100;
                    break;
                // AD splits the width between a second-group strip on the left and one or two
                // first-group panels. Model 1, for example, gives the second group 0-20 and the
                // first group 20-60 and 60-100, together spanning 100.
                case DSTYPE_AD:
                    switch(clsComBase.ModelNumber)
                    {
                        case 1:
                            Datasets[dsNo].GPanelNum = 2;
                            Datasets[dsNo].GPanelNum2 = 1;
                            Datasets[dsNo].GPanelTop[0] = 0;
                            Datasets[dsNo].GPanelLeft[0] = 20;
                            Datasets[dsNo].GPanelWidth[0] = 40;
                            Datasets[dsNo].GPanelHeight[0] = 100;

                            Datasets[dsNo].GPanelTop[1] = 0;
                            Datasets[dsNo].GPanelLeft[1] = 60;
                            Datasets[dsNo].GPanelWidth[1] = 40;
                            Datasets[dsNo].GPanelHeight[1] = 100;

                            Datasets[dsNo].GPanelTop2[0] = 0;
                            Datasets[dsNo].GPanelLeft2[0] = 0;
                            Datasets[dsNo].GPanelWidth2[0] = 20;
                            Datasets[dsNo].GPanelHeight2[0] = 100;
                            break;
                        case 2:
                            Datasets[dsNo].GPanelNum = 1;
                            Datasets[dsNo].GPanelNum2 = 1;
                            Datasets[dsNo].GPanelTop[0] = 0;
                            Datasets[dsNo].GPanelLeft[0] = 20;
                            Datasets[dsNo].GPanelWidth[0] = 80;
                            Datasets[dsNo].GPanelHeight[0] = 100;

                            Datasets[dsNo].GPanelTop2[0] = 0;
                            Datasets[dsNo].GPanelLeft2[0] = 0;
                            Datasets[dsNo].GPanelWidth2[0] = 20;
                            Datasets[dsNo].GPanelHeight2[0] = 100;
                            break;
                        // Model 3 widens the left strip to 24 percent. A ModelNumberSub other than
                        // 0 or 1 sets no layout and leaves the slot's counts as they were.
                        case 3:
                            if(clsComBase.ModelNumberSub == 0)
                            {
                                Datasets[dsNo].GPanelNum = 2;
                                Datasets[dsNo].GPanelNum2 = 1;
                                Datasets[dsNo].GPanelTop[0] = 0;
                                Datasets[dsNo].GPanelLeft[0] = 24;
                                Datasets[dsNo].GPanelWidth[0] = 38;
                                Datasets[dsNo].GPanelHeight[0] = 100;

                                Datasets[dsNo].GPanelTop[1] = 0;
                                Datasets[dsNo].GPanelLeft[1] = 62;
                                Datasets[dsNo].GPanelWidth[1] = 38;
                                Datasets[dsNo].GPanelHeight[1] = 100;

                                Datasets[dsNo].GPanelTop2[0] = 0;
                                Datasets[dsNo].GPanelLeft2[0] = 0;
                                Datasets[dsNo].GPanelWidth2[0] = 24;
                                Datasets[dsNo].GPanelHeight2[0] = 100;
                            }
                            else if(clsComBase.ModelNumberSub == 1)
                            {
                                Datasets[dsNo].GPanelNum = 1;
                                Datasets[dsNo].GPanelNum2 = 1;
                                Datasets[dsNo].GPanelTop[0] = 0;
                                Datasets[dsNo].GPanelLeft[0] = 24;
                                Datasets[dsNo].GPanelWidth[0] = 76;
                                Datasets[dsNo].GPanelHeight[0] = 100;

                                Datasets[dsNo].GPanelTop2[0] = 0;
                                Datasets[dsNo].GPanelLeft2[0] = 0;
                                Datasets[dsNo].GPanelWidth2[0] = 24;
                                Datasets[dsNo].GPanelHeight2[0] = 100;
                            }
                            break;
                        // Any other model number gets the single-panel AD layout with a 20 percent
                        // strip.
                        default:
                            Datasets[dsNo].GPanelNum = 1;
                            Datasets[dsNo].GPanelNum2 = 1;
                            Datasets[dsNo].GPanelTop[0] = 0;
                            Datasets[dsNo].GPanelLeft[0] = 20;
                            Datasets[dsNo].GPanelWidth[0] = 80;
                            Datasets[dsNo].GPanelHeight[0] = 100;

                            Datasets[dsNo].GPanelTop2[0] = 0;
                            Datasets[dsNo].GPanelLeft2[0] = 0;
                            Datasets[dsNo].GPanelWidth2[0] = 20;
                            Datasets[dsNo].GPanelHeight2[0] = 100;
                            break;
                    }
                    break;
                // DA sets no layout, so its counts stay as the slot held them: 0 after
                // InitialDatasets or DeleteDataSet.
                case DSTYPE_DA:
                    break;
            }
            //ハンドル番号記録
            gpNum = Datasets[dsNo].GPanelNum;
            // The counts just chosen decide how many panels must be free. AD model 1 needs gpNum 2
            // and gpNum2 1, three panels in all; every non-AD type but DA needs one.
            gpNum2 = Datasets[dsNo].GPanelNum2;
            // Two counting passes check that enough panels are free before any is claimed. The
            // second pass carries on after the index where the first one stopped, so the two groups
            // do not count the same free entry twice.
            n = 0;
            for (i = 0; i < DATASET_MAX; i++)
                if (GraphCom.GPanelConfig[i].Enable == false)
                    if (++n >= gpNum)
                        break;
            // Nothing has been claimed and DataType is still -1 when either check fails, so
            // returning here leaves GraphCom untouched and the slot free.
            if (n < gpNum)
                return -1;	    //エラーリターン==>エラーダイアログ出力する            
            n = 0;
            for (i++; i < DATASET_MAX; i++)
                if (GraphCom.GPanelConfig[i].Enable == false)
                    if (++n >= gpNum2)
                        break;
            if (n < gpNum2)
                return -1;	    //エラーリターン==>エラーダイアログ出力する            

            // Claims free panels in ascending index order, setting Enable and recording each in
            // GpanelHandle: first the gpNum first-group panels, then the gpNum2 second-group ones.
            // With panels 0 and 2 taken, gpNum 2 and gpNum2 1, the handles become {1, 3, 4}.
            n = 0;
            for (i = 0; i < DATASET_MAX; i++)
                if (GraphCom.GPanelConfig[i].Enable == false)
                {
                    Datasets[dsNo].GpanelHandle[n] = i;
                    GraphCom.GPanelConfig[i].Enable = true;
                    if (++n >= gpNum + gpNum2)
                        break;
                }

            // Setting DataType marks the slot in use. It has to happen before the load steps
            // below, because DeleteDataSet reads DataType and DataTypeHandle to decide what to
            // clear.
            Datasets[dsNo].Title = title;	    //データセット名
            Datasets[dsNo].Comment = comment;       //データセットｺﾒﾝﾄ
            Datasets[dsNo].DataType = datatype;			    //データ種類
            Datasets[dsNo].DataTypeHandle = dataHandle;		        //データハンドル
            Datasets[dsNo].ChannelGroupHandle = chGroupNo;       //ﾁｬﾈﾙｸﾞﾙｰﾌﾟ番号

            // Builds the channel group for the source type and then computes its max and min. AD
            // calls AddChannelGroupArOperation instead of the max/min step, and NONE, EDF and DA
            // build nothing.
            switch (datatype)
            {
                case DSTYPE_NONE:
                    break;
                case DSTYPE_SAMPLE:
                    MsrChannel.CreateChannelGroupSample(chGroupNo);
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_LABDAQ:
                    MsrChannel.CreateChannelGroupLabdaq(chGroupNo, dataHandle);
                    // A failed load is undone through DeleteDataSet. That frees the claimed
                    // panels, disables the channel group, clears the file entry's handle and the
                    // matching Cur* handle, and frees the slot.
                    if (MsrFile.LoadDataLabdaqFile(dataHandle, chGroupNo) == false)
                    {
                        DeleteDataSet(dsNo);
                        return -1;
                    }
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_TEXT:
                    MsrChannel.CreateChannelGroupText(chGroupNo, dataHandle);
                    if (MsrFile.LoadDataTextFile(dataHandle, chGroupNo,out tmpi) == false)
                    {
                        DeleteDataSet(dsNo);
                        return -1;
                    }
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_MATLAB:
                    MsrChannel.CreateChannelGroupMat(chGroupNo, dataHandle);
                    if (MsrFile.LoadDataMatlabFile(dataHandle, chGroupNo) == false)
                    {
                        DeleteDataSet(dsNo);
                        return -1;
                    }
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_LABCHART:
                    MsrChannel.CreateChannelGroupChart(chGroupNo, dataHandle);
                    if (MsrFile.LoadDataLabChartFile(dataHandle, chGroupNo) == false)
                    {
                        DeleteDataSet(dsNo);
                        return -1;
                    }
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_EDF:
                    break;
                case DSTYPE_FILTER:
                    // Filters read their input from the slot named in DspFiler.MainConfig,
                    // converted to that slot's channel group, together with the chosen channel.
                    // FFT and integral below do the same through their own configs.
                    ds = clsDataset.Datasets[DspFiler.MainConfig.InputDsHandle].ChannelGroupHandle;
                    tmpi = DspFiler.MainConfig.InputChannel;
                    MsrChannel.CreateChannelGroupFilter(chGroupNo, ds, tmpi);
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_FFT:
                    ds = clsDataset.Datasets[FftAnalyze.FftAnalyzeConfig.InputDsHandle].ChannelGroupHandle;
                    tmpi = FftAnalyze.FftAnalyzeConfig.InputChannel;
                    MsrChannel.CreateChannelGroupFft(chGroupNo, ds, tmpi);
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_INTEGRAL:
                    ds = clsDataset.Datasets[DspFiler.IntegralConfig.InputDsHandle].ChannelGroupHandle;
                    tmpi = DspFiler.IntegralConfig.InputChannel;
                    MsrChannel.CreateChannelGroupIntegral(chGroupNo, ds, tmpi);
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_FUNCGEN:
                    // Set before the group is built and left in place even though the later calls
                    // can still run.
                    CurFuncGenDsHandle = dsNo;
                    MsrChannel.CreateChannelGroupFuncGen(chGroupNo);
                    MsrChannel.GetChannelGroupDataMaxMin(chGroupNo);
                    break;
                case DSTYPE_AD:
                    MsrChannel.CreateChannelGroupAD(chGroupNo);
                    MsrChannel.AddChannelGroupArOperation(chGroupNo);
                    break;
                case DSTYPE_DA:
                    break;
            }


            return dsNo;

        }

        public static int DeleteDataSet(int dsHandle)
        {
            // Frees slot dsHandle and returns the same index. The slot's ChannelGroupHandle is
            // used as an index into GDataChannel, so it must be a valid group number.
            int i;
            int handle;
            int groupNo;

            Datasets[dsHandle].Title = "";	    //データセット名
            Datasets[dsHandle].Comment = ""; //データセットｺﾒﾝﾄ
            Datasets[dsHandle].MainWindowIndex = -1;    //別画面ｳｨﾝﾄﾞｳ連結番号
            Datasets[dsHandle].SubWindowIndex = -1;    //別画面ｳｨﾝﾄﾞｳ番号

            //データハンドルを解
            handle = Datasets[dsHandle].DataTypeHandle;
            // For file types, the MsrFile entry named by DataTypeHandle gets handle -1. Each
            // type's Cur* handle is reset whether or not it named this slot.
            switch (Datasets[dsHandle].DataType)
            {
                case DSTYPE_NONE:
                    break;
                case DSTYPE_SAMPLE:
                    CurSampleHandle = -1;
                    break;
                case DSTYPE_LABDAQ:
                    CurLabHandle = -1;
                    MsrFile.LabdaqConfig[handle].handle = -1;
                    break;
                case DSTYPE_TEXT:
                    CurTextHandle = -1;
                    MsrFile.LoadTextConfig[handle].handle = -1;
                    break;
                case DSTYPE_MATLAB:
                    CurMatHandle = -1;
                    MsrFile.MatlabHeader[handle].handle = -1;
                    break;
                case DSTYPE_LABCHART:
                    CurChartHandle = -1;
                    MsrFile.LabChartHeader[handle].handle = -1;
                    break;
                case DSTYPE_EDF:
                    CurEdfHandle = -1;
                    MsrFile.EdfHdrBlockList[handle].handle = -1;
                    break;
                case DSTYPE_FILTER:
                    CurFilterDsHandle = -1;
                    break;
                case DSTYPE_INTEGRAL:
                    CurIntegralDsHandle = -1;
                    break;
                case DSTYPE_FFT:
                    CurFftDsHandle = -1;
                    break;
                case DSTYPE_FUNCGEN:
                    CurFuncGenDsHandle = -1;
                    break;
                case DSTYPE_AD:
                    break;
                case DSTYPE_DA:
                    break;
            }
            // From here on the slot counts as free to CreateDataSet.
            Datasets[dsHandle].DataType = -1;			    //データ種類
            Datasets[dsHandle].DataTypeHandle = -1;		        //データハンドル

            //チャンネルグループを無効にする
            groupNo = Datasets[dsHandle].ChannelGroupHandle;
            MsrChannel.GDataChannel[groupNo].Enable = false;
            Datasets[dsHandle].ChannelGroupHandle = -1;       //ﾁｬﾈﾙｸﾞﾙｰﾌﾟ番号

            Datasets[dsHandle].GPanelNum = 0;	    //表示ﾊﾟﾈﾙ数
            Datasets[dsHandle].GPanelNum2 = 0;	    //表示ﾊﾟﾈﾙ2数
            //グラフの無効にする
            for (i = 0; i < GPANEL_SUB_MAX; i++)
            {
                // Only GpanelHandle entries other than -1 are released back to GraphCom. This loop
                // covers the plain set only; the Buff and Win arrays and counts keep whatever they
                // held.
                handle = Datasets[dsHandle].GpanelHandle[i];
                if (handle != -1)
                {
                    GraphCom.GPanelConfig[handle].Enable = false;
                    Datasets[dsHandle].GpanelHandle[i] = -1;          //表示ﾊﾟﾈﾙﾊﾝﾄﾞﾙ
                }
                Datasets[dsHandle].GPanelTop[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                Datasets[dsHandle].GPanelLeft[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                Datasets[dsHandle].GPanelWidth[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                Datasets[dsHandle].GPanelHeight[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
                Datasets[dsHandle].GPanelTop2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ上座標%
                Datasets[dsHandle].GPanelLeft2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ左座標%
                Datasets[dsHandle].GPanelWidth2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ幅座標%
                Datasets[dsHandle].GPanelHeight2[i] = 0;          //表示ﾊﾟﾈﾙｴﾘｱ高さ座標%
            }
            return dsHandle;
        }

        public static bool UpdateDataSet(int dsHandle, int addmode)
        {
            // Refreshes an existing dataset's data in its current channel group and recomputes max
            // and min. It returns false only when a file reload fails, and the max/min step is
            // then skipped.
            int handle,type;
            int ch, ds;
            int ChannelGroupHandle;

            type = clsDataset.Datasets[dsHandle].DataType;
            handle = clsDataset.Datasets[dsHandle].DataTypeHandle;
            ChannelGroupHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;    //ﾁｬﾈﾙｸﾞﾙｰﾌﾟ番号
            switch (type)
            {
                case DSTYPE_NONE:
                    break;
                case DSTYPE_SAMPLE:
                    break;
                // File types recreate the channel group from the same file entry and load the file
                // again, using the group and handle already stored in the slot.
                case DSTYPE_LABDAQ:
                    //Labdaqファイルからデータの再読み込み
                    MsrChannel.CreateChannelGroupLabdaq(ChannelGroupHandle, handle);
                    if (MsrFile.LoadDataLabdaqFile(handle, ChannelGroupHandle) == false)
                        return false;
                    break;
                case DSTYPE_TEXT:
                    //テキストファイルからデータの再読み込み
                    MsrChannel.CreateChannelGroupText(ChannelGroupHandle, handle);
                    if (MsrFile.LoadDataTextFile(handle, ChannelGroupHandle, out ds) == false)
                        return false;
                    break;
                case DSTYPE_MATLAB:
                    //マトラブファイルからデータの再読み込み
                    MsrChannel.CreateChannelGroupMat(ChannelGroupHandle, handle);
                    if (MsrFile.LoadDataMatlabFile(handle, ChannelGroupHandle) == false)
                        return false;
                    break;
                case DSTYPE_LABCHART:
                    //LabChartファイルからデータの再読み込み
                    MsrChannel.CreateChannelGroupChart(ChannelGroupHandle, handle);
                    if (MsrFile.LoadDataLabChartFile(handle, ChannelGroupHandle) == false)
                        return false;
                    break;
                case DSTYPE_EDF:
                    break;
                // Derived types take the input slot, channel and write mode from their own
                // configuration, so the addmode argument is replaced. The input slot is converted
                // to its channel group as in CreateDataSet.
                case DSTYPE_FILTER:
                    ds = clsDataset.Datasets[DspFiler.MainConfig.InputDsHandle].ChannelGroupHandle;
                    ch = DspFiler.MainConfig.InputChannel;
                    addmode = DspFiler.MainConfig.OutputOverWrite;
                    MsrChannel.UpdateChannelGroupFilter(ChannelGroupHandle, addmode, ds, ch);
                    break;
                case DSTYPE_FFT:
                    ds = clsDataset.Datasets[FftAnalyze.FftAnalyzeConfig.InputDsHandle].ChannelGroupHandle;
                    ch = FftAnalyze.FftAnalyzeConfig.InputChannel;
                    addmode = FftAnalyze.FftAnalyzeConfig.OutputOverWrite;
                   MsrChannel.UpdateChannelGroupFft(ChannelGroupHandle, addmode, ds, ch);
                    break;
                case DSTYPE_INTEGRAL:
                    ds = clsDataset.Datasets[DspFiler.IntegralConfig.InputDsHandle].ChannelGroupHandle;
                    ch = DspFiler.IntegralConfig.InputChannel;
                    addmode = DspFiler.IntegralConfig.OutputOverWrite;
                    MsrChannel.UpdateChannelGroupIntegral(ChannelGroupHandle, addmode, ds, ch);
                    break;
                case DSTYPE_FUNCGEN:
                    addmode = CurFuncGen.FuncGenConfig.OutputOverWrite;
                    MsrChannel.UpdateChannelGroupFuncGen(ChannelGroupHandle,addmode);
                    break;
                case DSTYPE_AD:
                    break;
                case DSTYPE_DA:
                    break;
            }
            // Runs for every type that did not return early, including those whose case does
            // nothing.
            MsrChannel.GetChannelGroupDataMaxMin(ChannelGroupHandle);

            return true;
        }



        //コントロールの配置を求める
        public static System.Drawing.Rectangle GetGPanelCtrlRectangle(int dsHandle,int index,int index2, System.Drawing.Rectangle ctRect)
        {
            // Converts a stored percentage layout into a pixel rectangle at ctRect's size. index 0
            // selects the first group and any other value the second; index2 is the panel within
            // that group. The result is relative to ctRect's origin, since ctRect.X and ctRect.Y
            // are not added.
            double wRatio;
            double hRatio;
            System.Drawing.Rectangle retRect = new System.Drawing.Rectangle(0, 0, 100, 100);

            double left, top, width, height;

            // With ctRect 800 by 600 and a panel at left 20, width 80, wRatio is 8, giving X 160
            // and Width 640. The int casts truncate: a 333-pixel host at 33 percent gives 109.89,
            // stored as 109.
            wRatio = ((double)ctRect.Width) / 100.0;
            hRatio = ((double)ctRect.Height) / 100.0;
            retRect.X = 0;
            retRect.Y = 0;
            retRect.Width = 0;
            retRect.Height = 0;

            if (index == 0)
            {
                left = clsDataset.Datasets[dsHandle].GPanelLeft[index2] * wRatio;
                top = clsDataset.Datasets[dsHandle].GPanelTop[index2] * hRatio;
                width = clsDataset.Datasets[dsHandle].GPanelWidth[index2] * wRatio;
                height = clsDataset.Datasets[dsHandle].GPanelHeight[index2] * hRatio;
            }
            else
            {
                left = clsDataset.Datasets[dsHandle].GPanelLeft2[index2] * wRatio;
                top = clsDataset.Datasets[dsHandle].GPanelTop2[index2] * hRatio;
                width = clsDataset.Datasets[dsHandle].GPanelWidth2[index2] * wRatio;
                height = clsDataset.Datasets[dsHandle].GPanelHeight2[index2] * hRatio;
            }
            retRect.X = (int)left;
            retRect.Y = (int)top;
            retRect.Width = (int)width;
            retRect.Height = (int)height;

            return retRect;
        }

        public static System.Drawing.Rectangle GetGPanelCtrlRectangleWin(int dsHandle, int index, int index2, System.Drawing.Rectangle ctRect)
        {
            // Same conversion as GetGPanelCtrlRectangle, but reading the Win arrays that
            // CreateSubWindowConfigSingleTopDigital fills.
            double wRatio;
            double hRatio;
            System.Drawing.Rectangle retRect = new System.Drawing.Rectangle(0, 0, 100, 100);

            double left, top, width, height;

            wRatio = ((double)ctRect.Width) / 100.0;
            hRatio = ((double)ctRect.Height) / 100.0;
            retRect.X = 0;
            retRect.Y = 0;
            retRect.Width = 0;
            retRect.Height = 0;

            if (index == 0)
            {
                left = clsDataset.Datasets[dsHandle].WinGPanelLeft[index2] * wRatio;
                top = clsDataset.Datasets[dsHandle].WinGPanelTop[index2] * hRatio;
                width = clsDataset.Datasets[dsHandle].WinGPanelWidth[index2] * wRatio;
                height = clsDataset.Datasets[dsHandle].WinGPanelHeight[index2] * hRatio;
            }
            else
            {
                left = clsDataset.Datasets[dsHandle].WinGPanelLeft2[index2] * wRatio;
                top = clsDataset.Datasets[dsHandle].WinGPanelTop2[index2] * hRatio;
                width = clsDataset.Datasets[dsHandle].WinGPanelWidth2[index2] * wRatio;
                height = clsDataset.Datasets[dsHandle].WinGPanelHeight2[index2] * hRatio;
            }
            retRect.X = (int)left;
            retRect.Y = (int)top;
            retRect.Width = (int)width;
            retRect.Height = (int)height;

            return retRect;
        }
        //サブウインドウ配置最大：数字・波・文字、波、アナログ、文字
        public static void CreateSubWindowConfigSingleTopDigital(int dsHandle)
        {
            // Reuses the handle at GpanelHandle[GPanelNum], the first panel of the plain set's
            // second group, as the only Win second-group panel. It is laid out at 99 by 99 percent
            // from the top-left, and the Win first group is left empty. The slot needs GPanelNum2
            // of at least 1; otherwise the handle read is -1.
            int i;

            i = Datasets[dsHandle].GpanelHandle[Datasets[dsHandle].GPanelNum];

            Datasets[dsHandle].WinGpanelHandle[0] = i;
            Datasets[dsHandle].WinGPanelNum = 0;
            Datasets[dsHandle].WinGPanelNum2 = 1;
            Datasets[dsHandle].WinGPanelTop2[0] =0;
            Datasets[dsHandle].WinGPanelLeft2[0] = 0 ;
            Datasets[dsHandle].WinGPanelWidth2[0] =99;
            Datasets[dsHandle].WinGPanelHeight2[0] =99;

            return;
        }

    }
}
