/*
 * Holds the application's shared static settings and applies them per model, keyed by the integer
 * in ModelNumber. Initial fills ComBaseConfig with display and log defaults, and SetupAllFolder
 * creates the Data, Log and System folders under the user's Personal folder; for model 7 it also
 * copies two sample data files there. LoadComBaseConfig and SaveComBaseConfig read and write a
 * two-line Shift_JIS file in SystemFolder, and SaveDebugFile appends timestamped lines beside it.
 * SetupdaqControlCustom and then SetTlDeviceCustom write board layout and measurement settings
 * into TlDevice; the second reads the board type the first stored in BoardConfig.BoardType[0].
 * APP_NAME and ModelNumber must be set before these calls, and SystemFolder must be set before any
 * file method.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;

namespace Labdaq7
{
    internal partial class clsComBase
    {
        //設定
        //  Personal setting
        //データはパーソナルフォルダに保存する

        // configuration file name
        public const string SYSTEM_CONF_FNAME = "LabdaqSystem.txt";

        /// <summary>
        /// Upper count of sub panels; SetupdaqControlCustomModel06 also uses it as the channel
        /// count and channel range of board 0, so changing it changes that model's channels from
        /// 0..16.
        /// </summary>
        public const int TOTAL_SUB_PANEL_MAX = 16;

        /// <summary>
        /// Selects the branch in every switch in this class, using the values 1 to 7 listed in
        /// clsComMenu. Any other value takes the default branch: in both device dispatchers that
        /// means the model 1 settings, and in InitialComBaseConfig it means the same colours as
        /// model 7.
        /// </summary>
        public static int ModelNumber; //  Application Model Number

        public static int ModelNumberSub; //  Application Sub Model Number

        // 製品型番 (ModelNumber 1..7 とは別の番号)
        public const int MODEL_LB701A = 101, MODEL_LB714A = 102, MODEL_LB716A = 103, MODEL_LS716A = 104, MODEL_TG716A = 105, MODEL_LB716B = 106, MODEL_LF716A = 107;
        /// <summary>
        /// Members take the clsComMenu values 1, 2, 3, 4, 5 and 7, so casting ModelNumber to this
        /// enum gives a named member for every model there except 6.
        /// </summary>
        public enum enumModelNumber
        {
            StandardModel = clsComMenu.MODEL_MODEL01, Model2CHA = clsComMenu.MODEL_MODEL02, Model2CHB = clsComMenu.MODEL_MODEL03,
            Model2CHC = clsComMenu.MODEL_MODEL04, ModelPipeMonitoring = clsComMenu.MODEL_CUSTOM05, ModelEnvPower = clsComMenu.MODEL_CUSTOM07
        }

        // グラフパネル設定のデータ種類 (clsDataset.DSTYPE_* と同じ値、case ラベル用)
        public static class DataType
        {
            /// <summary>
            /// Each name takes a clsDataset.DSTYPE_* constant, so a switch on a dataset type can
            /// use these names as case labels; npdfdd and totalCount are plain literals with no
            /// DSTYPE counterpart.
            /// </summary>
            public const int normal = clsDataset.DSTYPE_SAMPLE, line = clsDataset.DSTYPE_LABDAQ, cycle = clsDataset.DSTYPE_FILTER, npdf = clsDataset.DSTYPE_INTEGRAL,
                tpa = clsDataset.DSTYPE_FFT, ghc = clsDataset.DSTYPE_FUNCGEN, digitalFileReaderD2DrateHistory = clsDataset.DSTYPE_AD, snc = clsDataset.DSTYPE_DA,
                npdfdd = 13, totalCount = 14;   // 該当する DSTYPE なし
        }
        public static class DataFileKind
        {
            /// <summary>
            /// These kinds reuse the same DSTYPE constants as DataType (GpibN and DataType.normal
            /// are both DSTYPE_SAMPLE, for example). Names from the two classes that share a value
            /// cannot both be case labels in one switch, because C# rejects duplicate labels.
            /// </summary>
            public const int GpibN = clsDataset.DSTYPE_SAMPLE, MortN = clsDataset.DSTYPE_LABDAQ, MortN2 = clsDataset.DSTYPE_TEXT, MortN3 = clsDataset.DSTYPE_MATLAB,
                MortN4 = clsDataset.DSTYPE_LABCHART, MortN5 = clsDataset.DSTYPE_EDF, Dwarf7K = clsDataset.DSTYPE_FILTER, DigestU140 = clsDataset.DSTYPE_INTEGRAL,
                Msd9K = clsDataset.DSTYPE_FFT, RapidScanAD2 = clsDataset.DSTYPE_FUNCGEN, HpOscillo = clsDataset.DSTYPE_AD;
        }
        public enum eGpanelIndex
        {
            /// <summary>
            /// GPanelAssignmentEnum members get the implicit values 0 and 1, so GPANEL_NO0 is 0 and
            /// GPANEL_NO1 is 1.
            /// </summary>
            GPANEL_NO0 = (int)clsMeasurement.GPanelAssignmentEnum.GPANEL_GDATA, GPANEL_NO1 = (int)clsMeasurement.GPanelAssignmentEnum.GPANEL_DIGITAL_VALUE
        }

        public static int EvaluationMode;
        public static int EvaluationModeSampleMaxSec;

        /// <summary>
        /// Set by SetupAllFolder to Personal\APP_NAME; the Data, Log and System folders below sit
        /// inside it.
        /// </summary>
        public static string AppFolder; //  Application Data Save Path
        public static string DataSaveFolder; //  Application Data Save Path
        /// <summary>
        /// SetupAllFolder sets this first. LoadComBaseConfig may then replace it with the first
        /// line of the config file, and SaveComBaseConfig writes it back.
        /// </summary>
        public static string LogFolder; //  Application Log Save Path
        /// <summary>
        /// Every file method here builds its path from this folder, so it must be set by
        /// SetupAllFolder before LoadComBaseConfig, SaveComBaseConfig or SaveDebugFile run.
        /// </summary>
        public static string SystemFolder; //  Application System Save Path
        /// <summary>
        /// Folder of the running executable; for model 7, SetupAllFolder copies the sample files
        /// from here.
        /// </summary>
        public static string ApplicationExeFolder; // 実行ファイルフォルダ

        /// <summary>
        /// InitialComBaseConfig fills this. LoadComBaseConfig later overwrites LogMessageSaveOn,
        /// and SaveComBaseConfig persists that value.
        /// </summary>
        public static stComBaseConfig ComBaseConfig;

        public static string APP_TITLE;
        /// <summary>
        /// Names the folder under Personal that SetupAllFolder creates, so it must be assigned
        /// before that call.
        /// </summary>
        public static string APP_NAME;
        public static string APP_VER;

        public static string MSR_STARTUP_FNAME;
        public static string MSR_STARTUP_FNAME2;

        public static string GPANEL_STARTUP_FNAME;
        public static string GPANEL_STARTUP_FNAME2;

        /// <summary>
        /// The two sample file names are copied only for model 7, from ApplicationExeFolder to
        /// DataSaveFolder, and only when the target is absent.
        /// </summary>
        public const string LabdaqDatSampleFilename = "LabdaqLoggerEnvDatSample.dat";
        public const string LabdaqTxtSampleFilename = "LabdaqLoggerEnvTxtSample.csv";

        //
        //  Initial in Constructor of MyLibrary
        //

        public static void InitialComBaseConfig()
        {

            // Only the colours differ between branches. Model 1 gets CornflowerBlue and DarkCyan,
            // while model 7 and every unlisted value get SlateBlue and DodgerBlue. All branches
            // turn the message box on and saving off, and use 3 log lines.
            switch(ModelNumber)
            {

                case  1: // CA01-LoggerCS

                    ComBaseConfig.TitleHeaderOn = false;

                    ComBaseConfig.LogMessageBoxOn = true;
                    ComBaseConfig.LogMessageSaveOn = false;
                    ComBaseConfig.LogMessageLinenum = 3;

                    ComBaseConfig.MainTabBackColor = Color.CornflowerBlue; // CornflowerBlue
                    ComBaseConfig.DigitalCtrlBackColor = Color.DarkCyan; // DarkCyan

                    break;

                case  7: // CA20-LoggerCS

                    ComBaseConfig.TitleHeaderOn = false;

                    ComBaseConfig.LogMessageBoxOn = true;
                    ComBaseConfig.LogMessageSaveOn = false;
                    ComBaseConfig.LogMessageLinenum = 3;

                    ComBaseConfig.MainTabBackColor = Color.SlateBlue; // SlateBlue
                    ComBaseConfig.DigitalCtrlBackColor = Color.DodgerBlue; // DodgerBlue

                    break;

                default:

                    ComBaseConfig.TitleHeaderOn = false;

                    ComBaseConfig.LogMessageBoxOn = true;
                    ComBaseConfig.LogMessageSaveOn = false;
                    ComBaseConfig.LogMessageLinenum = 3;

                    ComBaseConfig.MainTabBackColor = Color.SlateBlue; // SlateBlue
                    ComBaseConfig.DigitalCtrlBackColor = Color.DodgerBlue; // DodgerBlue

                    break;

            }

            return;

        }

        //
        //  Setup All Application Folder in Constructor of MyLibrary
        //

        public static void SetupAllFolder()
        {

            string fPath;

            //
            //  setup folder
            //

            fPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // Paths are joined with a literal backslash, e.g. Personal + "\\" + APP_NAME, so the
            // result is a Windows-style path.
            fPath = fPath + "\\" + APP_NAME;
            // The directory is created only when absent, so an existing folder and its contents
            // are left alone.
            if (System.IO.Directory.Exists(fPath) == false)
            {
                System.IO.Directory.CreateDirectory(fPath);
            }
            AppFolder = fPath;

            // Each block rebuilds the path from Personal instead of reusing AppFolder.
            // Directory.CreateDirectory also creates missing parent folders, so these subfolders
            // would still be made even if the block above were skipped.
            fPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            fPath = fPath + "\\" + APP_NAME + "\\Data";
            if (System.IO.Directory.Exists(fPath) == false)
            {
                System.IO.Directory.CreateDirectory(fPath);
            }
            DataSaveFolder = fPath;

            fPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            fPath = fPath + "\\" + APP_NAME + "\\Log";

            if (System.IO.Directory.Exists(fPath) == false)
            {
                System.IO.Directory.CreateDirectory(fPath);
            }
            LogFolder = fPath;

            fPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            fPath = fPath + "\\" + APP_NAME + "\\System";

            if (System.IO.Directory.Exists(fPath) == false)
            {
                System.IO.Directory.CreateDirectory(fPath);
            }
            SystemFolder = fPath;

            // Application.StartupPath is the folder holding the executable, not the current
            // working directory.
            ApplicationExeFolder = System.Windows.Forms.Application.StartupPath;


            // Only model 7 gets sample files; model 1 and every other value copy nothing.
            switch(ModelNumber)
            {

                case 1:
                    break;

                case 7:

                    //Default dat sample file
                    string datdestinationPath = DataSaveFolder + "\\" + LabdaqDatSampleFilename;
                    // Source and destination share the same file name, so the copy keeps the
                    // sample's name inside the Data folder.
                    string datsourcePath = ApplicationExeFolder + "\\" + LabdaqDatSampleFilename;

                    //If there is not the file, copy the sample file
                    if (System.IO.File.Exists(datdestinationPath) == false)
                    {
                        // Because of the Exists check, a sample file already in the Data folder is
                        // never replaced. If the source file is missing, File.Copy throws, and
                        // nothing here catches it, so SetupAllFolder stops before the text sample
                        // is copied.
                        System.IO.File.Copy(datsourcePath, datdestinationPath);
                    }

                    //Default Txt sample file
                    string txtdestinationPath = DataSaveFolder + "\\" + LabdaqTxtSampleFilename;
                    String txtsourcePath = ApplicationExeFolder + "\\" + LabdaqTxtSampleFilename;

                    //If there is not the file, copy the sample file
                    if (System.IO.File.Exists(txtdestinationPath) == false)
                    {
                        // Same rule as the dat sample: copied only when the destination does not
                        // exist, and a missing source throws out of SetupAllFolder.
                        System.IO.File.Copy(txtsourcePath, txtdestinationPath);
                    }
                    break;

                default:
                    break;

            }

            return;

        }


        //
        //   configuration read
        //

        public static Boolean LoadComBaseConfig()
        {

            string filename;

            //  System Folder
            filename = SystemFolder + "\\" + SYSTEM_CONF_FNAME;

            // A missing file counts as success. LogFolder and LogMessageSaveOn keep the values set
            // by SetupAllFolder and InitialComBaseConfig.
            if(File.Exists(filename) == false)
            {
                return  true;
            }

            try
            {

                // Uses the same Shift_JIS encoding that SaveComBaseConfig writes with, so a folder
                // path with Japanese characters survives the round trip. The GetEncoding call is
                // inside the try, so if it fails the method returns false.
                using(StreamReader sr  = new StreamReader(filename, Encoding.GetEncoding("Shift_JIS")))
                {
                    string sLine;
                    string sData;
                    int nLapCount = 0;
                    while((sLine = sr.ReadLine()) != null)
                    {

                        if(nLapCount == 0)
                        {

                            // The label before the value is not checked by this method, so a file
                            // whose lines are swapped would put the flag text into LogFolder.
                            sData = MyCsBase.GetColonField(sLine);
                            // The loaded path is assigned as read; no directory is created for it
                            // here.
                            LogFolder = sData;

                        }
                        else if(nLapCount == 1)
                        {

                            sData = MyCsBase.GetColonField(sLine);
                            // SaveComBaseConfig writes this value with bool.ToString, so the
                            // expected text is "True" or "False".
                            ComBaseConfig.LogMessageSaveOn = MyCsBase.StrToBool(sData);

                        }


                        nLapCount = nLapCount + 1;
                    }
                }
            }
            catch(Exception)
            {
                return false;
            }

            return true;

        }

        //
        //  configuration save
        //
        public static Boolean SaveComBaseConfig()
        {

            // Unlike LoadComBaseConfig, this method has no try block. A failure to open or write
            // throws to the caller, so the method only ever returns true.
            string filename;

            //  System Folder
            filename = SystemFolder + "\\" + SYSTEM_CONF_FNAME;

            string sLine;

            //  File open
            using(StreamWriter sw = new StreamWriter(filename, false, Encoding.GetEncoding("Shift_JIS")))
            {

                // The two WriteLine calls must stay in this order because LoadComBaseConfig reads
                // the folder from the first line and the flag from the second.
                sLine = "LogFolder:";
                sLine += LogFolder;
                sw.WriteLine(sLine);

                sLine = "LogSaveOn:";
                sLine += ComBaseConfig.LogMessageSaveOn.ToString();
                sw.WriteLine(sLine);

            }

            return true;

        }


        /// <summary>
        /// Appends one line per call to LaBDAQDebug.txt in SystemFolder, opening and closing the
        /// file each time. The file is created if missing, and nothing here catches write errors.
        /// </summary>
        public static void SaveDebugFile(string message)
        {
            string filename;

            //  System Folder
            filename = SystemFolder + "\\LaBDAQDebug.txt";

            string sLine;

            using (StreamWriter sw = new StreamWriter(filename, true, Encoding.GetEncoding("Shift_JIS")))
            {
                // The "/" in a .NET custom date format is replaced by the current culture's date
                // separator; ".fff" adds milliseconds, so lines from one run can be ordered to the
                // millisecond.
                sLine = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + message;
                sw.WriteLine(sLine);
            }
        }



        //
        //  Initial
        //
        //  ComBaseの初期化
        //
        //  ComBaseのインスタンスを作成する時に呼ぶ
        //

        public static void Initial()
        {

            // Only the in-memory defaults are set here; folders, sample files and the config file
            // are handled by SetupAllFolder and LoadComBaseConfig, which are called separately.
            InitialComBaseConfig();

            return;
        }


        //
        //  TlDevice初期化
        //

        public static void SetupdaqControlCustom()
        {
            // Models 3 and 5 call empty methods, so their BoardConfig is left as it already was.
            // Any unlisted ModelNumber gets the model 1 layout.
            switch(ModelNumber)
            {

                case 1:
                    SetupdaqControlCustomModel01();
                    break;
                case 2:
                    SetupdaqControlCustomModel02();
                    break;
                case 3:
                    SetupdaqControlCustomModel03();
                    break;
                case 4:
                    SetupdaqControlCustomModel04();
                    break;
                case 5:
                    SetupdaqControlCustomModel05();
                    break;
                case 6:
                    SetupdaqControlCustomModel06();
                    break;
                case 7:
                    SetupdaqControlCustomModel07();
                    break;
                default:
                    SetupdaqControlCustomModel01();
                    break;

            }

            return;

        }

        //
        //  TlDevice初期化
        //

        public static void SetupdaqControlCustomModel01()
        {

            int brdno;

            //
            //  BoardConfig
            //
            brdno=0;
            // Board type 0 is the value SetTlDeviceCustomModel01 later reads back from
            // BoardType[0] to choose its clock branch.
            TlDevice.BoardConfig.BoardType[brdno] = 0;
            TlDevice.BoardConfig.DeviceID[brdno] = 0;

            TlDevice.BoardConfig.UseBoardTop=brdno;
            TlDevice.BoardConfig.UseBoardNum=1;

            // ChannelEnd works as an exclusive end, so ChannelLen equals End minus Start: 9 - 0 =
            // 9. With one board, ChannelNum equals that length.
            TlDevice.BoardConfig.ChannelNum=9;
            TlDevice.BoardConfig.ChannelStart[brdno] = 0;
            TlDevice.BoardConfig.ChannelEnd[brdno] = 9;
            TlDevice.BoardConfig.ChannelLen[brdno] = 9;

            // Matches the MsrBaseTriggerDataNum of 60000 that SetTlDeviceCustomModel01 sets.
            TlDevice.BoardConfig.SampleNum = 60000;

            //  Save data file
            clsSaveDataFile.AutoSaveConfig.SaveOn = true;

            //  Save Text Data

            //  set channel you would like to save below.
            //  channel is not selected as default.
            MsrFile.SaveTextConfig.XDataSaveOn = true;

            return;

        }

        //
        //  TlDevice初期化
        //

        public static void SetupdaqControlCustomModel02()
        {

            int brdno;

            //
            //  BoardConfig
            //
            brdno=0;
            // Board type 3 is what SetTlDeviceCustomModel02 reads back from BoardType[0] and
            // matches against its switch cases; that method writes the same 2-channel layout
            // again.
            TlDevice.BoardConfig.BoardType[brdno] = 3;
            TlDevice.BoardConfig.DeviceID[brdno] = 0;

            TlDevice.BoardConfig.UseBoardTop=brdno;
            TlDevice.BoardConfig.UseBoardNum=1;

            // Two channels on board 0: Start 0, End 2, Len 2 - 0 = 2.
            TlDevice.BoardConfig.ChannelNum=2;
            TlDevice.BoardConfig.ChannelStart[brdno] = 0;
            TlDevice.BoardConfig.ChannelEnd[brdno] = 2;
            TlDevice.BoardConfig.ChannelLen[brdno] = 2;

            TlDevice.BoardConfig.SampleNum = 60000;

            return;

        }

        public static void SetupdaqControlCustomModel04()
        {
            // SyncMode Multi is set while UseBoardNum stays 1. SetTlDeviceCustomModel04 later
            // raises ChannelNum to 4 and adds a second range for index 1, but does not change
            // UseBoardNum.
            TlDevice.BoardConfig.SyncMode = DaqControl.enumSyncMode.Multi;


            TlDevice.BoardConfig.UseBoardTop = 0;
            TlDevice.BoardConfig.UseBoardNum = 1;

            TlDevice.BoardConfig.ChannelNum = 2;

            TlDevice.BoardConfig.SampleNum = 60000;


            //
            //  BoardConfig
            //
            int brd;


            brd = 0;

            //  1 Board

            TlDevice.BoardConfig.BoardType[brd] = (int)DaqControl.enumBoardType.MDAQ5TC;
            // Board 0 is typed MDAQ5TC, so when SetTlDeviceCustomModel04 runs after this, its
            // MDAQ5TC branch is the one taken.
            TlDevice.BoardConfig.DeviceID[brd] = 0;
            TlDevice.BoardConfig.DeviceSerial[brd] = "";

            // Channels 0 up to, but not including, 2 on board 0, giving a length of 2.
            TlDevice.BoardConfig.ChannelStart[brd] = 0;
            TlDevice.BoardConfig.ChannelEnd[brd] = 2;
            TlDevice.BoardConfig.ChannelLen[brd] = 2;

            return;

        }

        /// <summary>
        /// Model 6 uses the 16-channel TOTAL_SUB_PANEL_MAX layout with 10000 samples instead of the
        /// 60000 used elsewhere. Unlike models 1 and 7, it does not turn on automatic data file
        /// saving here, and SetTlDeviceCustomModel06 is called for its measurement settings.
        /// </summary>
        public static void SetupdaqControlCustomModel06()
        {

            int brdno;

            //
            //  BoardConfig
            //
            brdno = 0;
            TlDevice.BoardConfig.BoardType[brdno] = 0;
            TlDevice.BoardConfig.DeviceID[brdno] = 0;

            TlDevice.BoardConfig.UseBoardTop = brdno;
            TlDevice.BoardConfig.UseBoardNum = 1;

            // With the constant at 16, board 0 covers channels 0 to 16 with a length of 16 - 0 =
            // 16.
            TlDevice.BoardConfig.ChannelNum = TOTAL_SUB_PANEL_MAX;
            TlDevice.BoardConfig.ChannelStart[brdno] = 0;
            TlDevice.BoardConfig.ChannelEnd[brdno] = TOTAL_SUB_PANEL_MAX;
            TlDevice.BoardConfig.ChannelLen[brdno] = TOTAL_SUB_PANEL_MAX;

            TlDevice.BoardConfig.SampleNum = 10000;

            //  Save Text Data

            //  set channel you would like to save below.
            //  channel is not selected as default.
            MsrFile.SaveTextConfig.XDataSaveOn = true;

            return;

        }

        /// <summary>
        /// Empty, so for model 3 neither board layout nor save flags change here.
        /// </summary>
        public static void SetupdaqControlCustomModel03()
        {

        }

        public static void SetupdaqControlCustomModel05()
        {

        }


        /// <summary>
        /// Sets no BoardConfig fields; it only turns on auto-saving and X data text saving, the
        /// same two flags model 1 sets after its board layout.
        /// </summary>
        public static void SetupdaqControlCustomModel07()
        {

            //  Save data file
            clsSaveDataFile.AutoSaveConfig.SaveOn = true;

            //  Save Text Data

            //  set channel you would like to save below.
            //  channel is not selected as default.
            MsrFile.SaveTextConfig.XDataSaveOn = true;
        }

        //
        //  TlDevice初期化
        //

        public static void SetTlDeviceCustom()
        {

            // Models 3, 5 and 7 leave MsrConfig unchanged, and unlisted values get the model 1
            // settings. Unlike SetupdaqControlCustom, model 7 does nothing here.
            switch(ModelNumber)
            {

                case 1:
                    SetTlDeviceCustomModel01();
                    break;
                case 2:
                    SetTlDeviceCustomModel02();
                    break;
                case 3:
                    break;
                case 4:
                    SetTlDeviceCustomModel04();
                    break;
                case 5:
                    break;
                case 6:
                    SetTlDeviceCustomModel06();
                    break;
                case 7:
                    break;
                default:
                    SetTlDeviceCustomModel01();
                    break;

            }

            return;

        }


        //
        //  TlDevice初期化
        //

        public static void SetTlDeviceCustomModel01()
        {

            int brd;

            // The board type code is used both as an index into TlDevice.BoardTypeList and as the
            // switch value below, so it must be a valid index into that list.
            brd = TlDevice.BoardConfig.BoardType[0];

            //
            //  BoardConfig
            //
            TlDevice.BoardConfig.ChannelNum = 9;
            // Rewrites the same 9-channel layout as SetupdaqControlCustomModel01, so the layout is
            // correct even if this runs without that call.
            TlDevice.BoardConfig.ChannelStart[0] = 0;
            TlDevice.BoardConfig.ChannelEnd[0] = 9;
            TlDevice.BoardConfig.ChannelLen[0] = 9;

            TlDevice.BoardConfig.SampleNum = 60000;

            //
            //  On memory configuration
            //
            TlDevice.MsrConfig.MsrBaseMode = TlDevice.enumMsrBaseMode.Normal;
            // Equal to BoardConfig.SampleNum, set to 60000 just above.
            TlDevice.MsrConfig.MsrBaseTriggerDataNum = 60000;

            //
            //  On recorder configuration
            //
            TlDevice.MsrConfig.MsrMode = TlDevice.enumMsrMode.Single;
            TlDevice.MsrConfig.RepeatWaitSec = 0;
            TlDevice.MsrConfig.IntervalCycle = 6;

            TlDevice.MsrConfig.StartMode = TlDevice.enumStartMode.Immediate;

            TlDevice.MsrConfig.DataBufferSize = 10000;
            TlDevice.MsrConfig.DataReadSize = 100;

            TlDevice.MsrConfig.InputRange = 0;

            //
            //  Setup trigger mode
            //
            TlDevice.MsrConfig.TriggerLevel = TlDevice.BoardTypeList[brd].TriggerLevelMin;
            TlDevice.MsrConfig.TriggerHyLevel = TlDevice.BoardTypeList[brd].TriggerHyLevelMin;
            TlDevice.MsrConfig.PreTriggerNum = TlDevice.BoardTypeList[brd].PreTriggerNumMin;

            // Only LS_1000M3 has a case here; for any other board type the sampling clock fields
            // keep whatever MsrConfig already held.
            switch(brd)
            {

                case (int)DaqControl.enumBoardType.LS_1000M3: // 

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 1000Hz  1 100Hz
                    TlDevice.MsrConfig.SamplingClockDivider = 1000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    // The double cast forces floating-point division; 1 / (1 * 1000) in integers
                    // would give 0. Here the period is 0.001 s, i.e. 1000 Hz.
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

            }

        }


        //
        //  TlDevice初期化
        //

        public static void SetTlDeviceCustomModel02()
        {

            int att, gain;
            double clk;
            int source, divider;
            int brd;

            // Read after SetupdaqControlCustomModel02 has stored 3 in BoardType[0], if that ran
            // first.
            brd = TlDevice.BoardConfig.BoardType[0];

            //
            //  BoardConfig
            //
            TlDevice.BoardConfig.ChannelNum = 2;
            TlDevice.BoardConfig.ChannelStart[0] = 0;
            TlDevice.BoardConfig.ChannelEnd[0] = 2;
            TlDevice.BoardConfig.ChannelLen[0] = 2;

            TlDevice.BoardConfig.SampleNum = 60000;

            //
            //  On memory configuration
            //
            TlDevice.MsrConfig.MsrBaseMode = TlDevice.enumMsrBaseMode.Normal;
            TlDevice.MsrConfig.MsrBaseTriggerDataNum = 60000;

            //
            //  On recorder configuration
            //
            TlDevice.MsrConfig.MsrMode = TlDevice.enumMsrMode.Single;
            TlDevice.MsrConfig.RepeatWaitSec = 0;
            TlDevice.MsrConfig.IntervalCycle = 6;

            TlDevice.MsrConfig.StartMode = TlDevice.enumStartMode.Immediate;

            TlDevice.MsrConfig.DataBufferSize = 10000;
            TlDevice.MsrConfig.DataReadSize = 100;

            TlDevice.MsrConfig.InputRange = 0;

            //
            //  Setup trigger mode
            //
            TlDevice.MsrConfig.TriggerLevel = TlDevice.BoardTypeList[brd].TriggerLevelMin;
            TlDevice.MsrConfig.TriggerHyLevel = TlDevice.BoardTypeList[brd].TriggerHyLevelMin;
            TlDevice.MsrConfig.PreTriggerNum = TlDevice.BoardTypeList[brd].PreTriggerNumMin;

            // Each case sets a fixed clock for one board type; a board type not listed keeps the
            // previous clock settings in MsrConfig.
            switch(brd)
            {

                case (int)DaqControl.enumBoardType.LS_1000M3: // 
                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 1000Hz  1 100Hz
                    TlDevice.MsrConfig.SamplingClockDivider = 1000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_1000M9: // 
                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 1000Hz  1 100Hz
                    TlDevice.MsrConfig.SamplingClockDivider = 1000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_3103A12X096CH:

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 5000Hz  1 x2(1kHz)
                    TlDevice.MsrConfig.SamplingClockDivider = 5000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 100;
                    TlDevice.MsrConfig.SamplingClockUnit = 0;
                    // 1 / (100 * 1000) gives a period of 0.00001 s.
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(100 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_1016M5D_BIT: // 
                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 1000Hz(50000)
                    TlDevice.MsrConfig.SamplingClockDivider = 50000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    // The period is 1 / 1000 = 0.001 s, matching the 1000Hz noted on the source
                    // line.
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_1016M6X4C: // 
                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 25.0Mhz (8)
                    TlDevice.MsrConfig.SamplingClockDivider = 8;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 0.04;
                    TlDevice.MsrConfig.SamplingClockUnit = 0;
                    // 1 / (25.0 * 1000 * 1000) gives a period of 4.0e-8 s, the period of a 25 MHz
                    // clock.
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(25.0 * 1000 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_3108M6X009C:

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0;
                    TlDevice.MsrConfig.SamplingClockDivider = 1000000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    // The period is 0.001 s, although the divider here is 1000000.
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                // This board's settings are derived rather than fixed. The range-4 setting is
                // turned into attenuation and gain, and the achievable sample rate nearest 1000 is
                // looked up. Because the trigger fields are zeroed after the generic minimum-based
                // assignment above, the zeros win for this board.
                case (int)DaqControl.enumBoardType.MDAQ5TC:

                    TlDevice.MsrConfig.InputRange = 4;
                    TlDevice.MsrConfig.InputCouple = 0;
                    TlDevice.MsrConfig.FilterMode = 0;

                    // The outs are always assigned by the call, and both are copied into MsrConfig
                    // so they match InputRange 4, which replaces the 0 set earlier.
                    TlDevice.GetInputAttGainFromRange(TlDevice.MsrConfig.InputRange, out att, out gain);
                    TlDevice.MsrConfig.InputAtt = att;
                    TlDevice.MsrConfig.InputGain = gain;

                    TlDevice.MsrConfig.SamplingClockMode = 0; //0 Internal 1 External

                    TlDevice.GetClosestSampFreqBt0224(1000, out clk, out source, out divider);

                    // The period comes from the clock returned by the lookup, so if the nearest
                    // achievable rate is not exactly 1000 Hz, the period follows the real clock.
                    // Because this is double division, a clk of 0 would give infinity rather than
                    // an exception.
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / clk; //1000 Hz
                    TlDevice.MsrConfig.SamplingClockSource = source;
                    TlDevice.MsrConfig.SamplingClockDivider = divider;

                    TlDevice.MsrConfig.TriggerSource = 0; // 0 Immedaite
                    TlDevice.MsrConfig.TriggerChannel = 0;
                    TlDevice.MsrConfig.TriggerLevel = 0;
                    TlDevice.MsrConfig.TriggerHyLevel = 0;
                    TlDevice.MsrConfig.TriggerUpperLimit = 0;
                    TlDevice.MsrConfig.TriggerLowerLimit = 0;

                    break;
            }
        }


        public static void SetTlDeviceCustomModel04()
        {

            int att, gain;
            double clk;
            int source, divider;
            int brd;

            // Only board 0's type is read, so board 1's type plays no part in the clock or trigger
            // choices below.
            brd = TlDevice.BoardConfig.BoardType[0];

            //
            //  BoardConfig
            //
            TlDevice.BoardConfig.ChannelNum = 4;

            // Two adjacent ranges with exclusive ends: board 0 has channels 0..2 (length 2), and
            // board 1 continues at 2..4 (length 2), for the total ChannelNum of 4.
            TlDevice.BoardConfig.ChannelStart[0] = 0;
            TlDevice.BoardConfig.ChannelEnd[0] = 2;
            TlDevice.BoardConfig.ChannelLen[0] = 2;

            TlDevice.BoardConfig.ChannelStart[1] = 2;
            TlDevice.BoardConfig.ChannelEnd[1] = 4;
            TlDevice.BoardConfig.ChannelLen[1] = 2;

            TlDevice.BoardConfig.SampleNum = 60000;

            //
            //  On memory configuration
            //
            TlDevice.MsrConfig.MsrBaseMode = TlDevice.enumMsrBaseMode.Normal;
            TlDevice.MsrConfig.MsrBaseTriggerDataNum = 60000;

            //
            //  On recorder configuration
            //
            TlDevice.MsrConfig.MsrMode = TlDevice.enumMsrMode.Single;

            TlDevice.MsrConfig.RepeatWaitSec = 0;
            TlDevice.MsrConfig.IntervalCycle = 6;

            TlDevice.MsrConfig.StartMode = TlDevice.enumStartMode.Immediate;

            TlDevice.MsrConfig.DataBufferSize = 10000;
            TlDevice.MsrConfig.DataReadSize = 100;

            TlDevice.MsrConfig.InputRange = 0;

            //
            //  Setup trigger mode
            //
            TlDevice.MsrConfig.TriggerLevel = TlDevice.BoardTypeList[brd].TriggerLevelMin;
            TlDevice.MsrConfig.TriggerHyLevel = TlDevice.BoardTypeList[brd].TriggerHyLevelMin;
            TlDevice.MsrConfig.PreTriggerNum = TlDevice.BoardTypeList[brd].PreTriggerNumMin;

            // The cases match SetTlDeviceCustomModel02 case for case, so a clock change for one
            // board type has to be made in both methods.
            switch(brd)
            {

                case (int)DaqControl.enumBoardType.LS_1000M3: // 

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 1000Hz  1 100Hz
                    TlDevice.MsrConfig.SamplingClockDivider = 1000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_1000M9: // 

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 1000Hz  1 100Hz
                    TlDevice.MsrConfig.SamplingClockDivider = 1000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_3103A12X096CH:

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 5000Hz  1 x2(1kHz)
                    TlDevice.MsrConfig.SamplingClockDivider = 5000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 100;
                    TlDevice.MsrConfig.SamplingClockUnit = 0;
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(100 * 1000);
                    break;

                case (int)DaqControl.enumBoardType.LS_1016M5D_BIT: // 

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 1000Hz(50000)
                    TlDevice.MsrConfig.SamplingClockDivider = 50000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_1016M6X4C: // 

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0; // 0 25.0Mhz (8)
                    TlDevice.MsrConfig.SamplingClockDivider = 8;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 0.04;
                    TlDevice.MsrConfig.SamplingClockUnit = 0;
                    // Period 1 / 25e6 = 4.0e-8 s, the same as the model 2 branch.
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(25.0 * 1000 * 1000);

                    break;

                case (int)DaqControl.enumBoardType.LS_3108M6X009C:

                    TlDevice.MsrConfig.SamplingClockMode = 0; // 0 Internal clock  1 External clock
                    TlDevice.MsrConfig.SamplingClockSource = 0;
                    TlDevice.MsrConfig.SamplingClockDivider = 1000000;
                    TlDevice.MsrConfig.Ch2ClockPhase = 0; // 0 Immedaite  1 delay
                    TlDevice.MsrConfig.AverageNum = 0;

                    TlDevice.MsrConfig.SamplingClockValue = 1;
                    TlDevice.MsrConfig.SamplingClockUnit = 1;
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / (double)(1 * 1000);

                    break;

                // When SetupdaqControlCustomModel04 ran first, board 0 is MDAQ5TC and this branch
                // applies. It overrides the InputRange 0 and the trigger minimums set above.
                case (int)DaqControl.enumBoardType.MDAQ5TC:

                    TlDevice.MsrConfig.InputRange = 4;
                    TlDevice.MsrConfig.InputCouple = 0;
                    TlDevice.MsrConfig.FilterMode = 0;

                    TlDevice.GetInputAttGainFromRange(TlDevice.MsrConfig.InputRange, out att, out gain);
                    TlDevice.MsrConfig.InputAtt = att;
                    TlDevice.MsrConfig.InputGain = gain;

                    TlDevice.MsrConfig.SamplingClockMode = 0; //0 Internal 1 External
                    TlDevice.GetClosestSampFreqBt0224(1000, out clk, out source, out divider);
                    TlDevice.MsrConfig.SamplingClockSecValue = 1 / clk; //1000 Hz
                    TlDevice.MsrConfig.SamplingClockSource = source;
                    TlDevice.MsrConfig.SamplingClockDivider = divider;

                    TlDevice.MsrConfig.TriggerSource = 0; // 0 Immedaite
                    TlDevice.MsrConfig.TriggerChannel = 0;
                    TlDevice.MsrConfig.TriggerLevel = 0;
                    TlDevice.MsrConfig.TriggerHyLevel = 0;
                    TlDevice.MsrConfig.TriggerUpperLimit = 0;
                    TlDevice.MsrConfig.TriggerLowerLimit = 0;

                    break;
            }

        }


    }

    // 計測データセット番号とグラフパネルの割り当て
    static class clsMeasurement
    {
        /// <summary>
        /// Alias for the clsDataset acquisition monitor dataset number.
        /// </summary>
        public const int DATASET_MAIN_MEAS_ON = clsDataset.DATASET_ACQMON;
        /// <summary>
        /// Members are implicitly 0 and 1; clsComBase.eGpanelIndex copies these values.
        /// </summary>
        public enum GPanelAssignmentEnum { GPANEL_GDATA, GPANEL_DIGITAL_VALUE }
    }

    // モデル選択 (clsComBase.ModelNumber の値)
    static class clsComMenu
    {
        /// <summary>
        /// The switches in clsComBase compare ModelNumber against the literals 1 to 7, not these
        /// names, so renumbering here would not change which branch runs.
        /// </summary>
        public const int MODEL_MODEL01 = 1, MODEL_MODEL02 = 2, MODEL_MODEL03 = 3, MODEL_MODEL04 = 4, MODEL_CUSTOM05 = 5, MODEL_CUSTOM06 = 6, MODEL_CUSTOM07 = 7;
    }

}
