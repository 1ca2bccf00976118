/*
 * Main window of the measurement logger. The constructor runs the static setup of the shared
 * classes in a fixed order, creates the AD measurement dataset and its tab, then builds the
 * controls. Start prepares the channel group and sampling, then starts tmrRefresh. Each tick
 * redraws the tab and polls the measurement status, and when the run ends the tick finalizes it
 * and runs auto save. Stop and pause only set flags that the sampling side reads. Graph state
 * lives in the static GraphCom.GraphConfig[panel, graph] and clsDataset.Datasets arrays, and the
 * controls copy from them. Closing stops sampling, closes the device and saves the configuration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// メインフォーム。起動時に全クラスを初期化し、データセット毎のタブ、計測の開始/停止/一時停止、
    /// 計測終了時の自動保存を受け持つ。
    /// </summary>
    public partial class fmMain : Form
    {
        /// <summary>
        /// データセット1個分のタブ。1次パネルはGraphCtrlのグリッドを持つPanel、2次パネルはGPanelCtrl2。
        /// </summary>
        internal class clsDsTab
        {
            /// <summary>
            /// Index shared by clsDataset.Datasets and DsTabs.
            /// </summary>
            public int DsHandle;
            public TabPage Page;
            /// <summary>
            /// Filled from slot 0 upward; GPanelNum counts the used slots.
            /// </summary>
            public Panel[] GPanels = new Panel[clsDataset.GPANEL_SUB_MAX];
            public int GPanelNum;
            /// <summary>
            /// Flat list of the graphs of every primary panel, sized for GPANEL_SUB_MAX panels of
            /// GRAPH_MAX graphs; each control's GPanelNo tells which panel it belongs to.
            /// </summary>
            public GraphCtrl[] GraphCtrls = new GraphCtrl[clsDataset.GPANEL_SUB_MAX * GRAPH_MAX];
            public int GraphCtrlNum;
            /// <summary>
            /// One per secondary panel (GPanelNum2 of the dataset); DigitalNum counts the used
            /// slots.
            /// </summary>
            public GPanelCtrl2[] Digitals = new GPanelCtrl2[clsDataset.GPANEL_SUB_MAX];
            public int DigitalNum;
        }

        // パネル毎のグラフ数 (GraphCom.GraphConfig[パネル, 64])
        const int GRAPH_MAX = 64;

        // データセット毎のタブ (clsDataset.Datasets と同じ添字、タブのないデータセットは null)
        internal clsDsTab[] DsTabs = new clsDsTab[clsDataset.DATASET_MAX];
        /// <summary>
        /// Assigned only after InitializeComponent because it needs txtMessage and pnlMessage;
        /// DrawMessage before that hits a null reference.
        /// </summary>
        internal MsrMessage msg;

        private System.ComponentModel.IContainer components = null;
        internal MenuStrip menuStrip1;
        internal ToolStripMenuItem mnuFile;
        internal ToolStripMenuItem mnuExit;
        internal ToolStripMenuItem mnuMeasure;
        internal ToolStripMenuItem mnuStart;
        internal ToolStripMenuItem mnuStop;
        internal ToolStripMenuItem mnuPause;
        internal ToolStripMenuItem mnuAutoSaveOn;
        internal ToolStripMenuItem mnuAutoSaveType;
        internal ToolStripMenuItem mnuAutoSaveFolder;
        internal Panel pnlTitle;
        internal Label lblTitle;
        internal Panel pnlControl;
        internal Button btnStart;
        internal Button btnStop;
        internal Button btnPause;
        internal TabControl tabMain;
        internal Panel pnlMessage;
        internal TextBox txtMessage;
        /// <summary>
        /// Its Interval comes from the first AD panel's UpdateTime; Timer.Interval is in
        /// milliseconds.
        /// </summary>
        internal Timer tmrRefresh;

        // 自動保存のファイル形式 (clsSaveDataFile.AutoSaveConfig.DataFileType 0..5)
        static string[] AutoSaveTypeName = { "csv", "dat", "mat (Ver4)", "mat (Ver7)", "bin (Time)", "bin (Index)" };

        /// <summary>
        /// Dataset and panel setup runs before InitializeComponent, but anything touching tabMain
        /// or msg must come after it.
        /// </summary>
        public fmMain()
        {
            int i;
            string fname;

            //--- 初期化 (順序は各クラスの前提による)
            clsComBase.Initial();
            clsComBase.SetupAllFolder();
            clsComBase.LoadComBaseConfig();
            MsrUnit.Initial();
            DaqControl.Initial();
            DaqControl.InitialDevice();
            clsSaveDataFile.InitialAutoSave();
            clsComBase.SetupdaqControlCustom();
            clsComBase.SetTlDeviceCustom();
            // fname receives the loaded configuration file name, which is reported at the end of
            // the constructor.
            clsComBase.LoadFileAllConfigInit(out fname);
            DspFiler.InitialLabFilter();
            GraphCom.Initial();
            clsDataset.InitialDatasets();

            //--- 計測データセット
            clsDataset.CurAdDsHandle = clsDataset.CreateDataSet("計測データ", "", clsDataset.DSTYPE_AD, 0, 1, 1);
            // The AD dataset also becomes the current dataset.
            clsDataset.CurDatasetNo = clsDataset.CurAdDsHandle;
            // Per-model panel settings must be in GPanelConfig before AddDatasetTab reads
            // XNum/YNum from it.
            SetupDatasetGpanel(clsDataset.CurAdDsHandle);

            InitializeComponent();

            this.Text = clsComBase.APP_TITLE + " " + clsComBase.APP_VER;
            msg = new MsrMessage(txtMessage, pnlMessage, clsComBase.ComBaseConfig.LogMessageLinenum, clsComBase.ComBaseConfig.LogMessageSaveOn);

            AddDatasetTab(clsDataset.CurAdDsHandle);
            // Needs the tab from AddDatasetTab, because it looks it up with FindDatasetTab.
            RebuildAdChannelGroup();
            InitializeAnalysisTimeAxis();
            InitializeDataMenus();
            // Handle of the first primary panel of the AD dataset; its UpdateTime drives the
            // redraw rate.
            i = clsDataset.Datasets[clsDataset.CurAdDsHandle].GpanelHandle[0];
            tmrRefresh.Interval = GraphCom.GPanelConfig[i].UpdateTime;

            msg.DrawMessage(clsComBase.APP_TITLE + " " + clsComBase.APP_VER);
            msg.DrawMessage("設定ファイル " + fname);
        }

        #region コントロール作成

        /// <summary>
        /// Builds the menus, buttons, tab control and message box. The menu Start/Stop/Pause items
        /// share the button handlers. Each file-type item stores its index in Tag, matching
        /// DataFileType. Controls are added Fill first and menu last because WinForms docks in
        /// reverse add order, so the menu sits topmost and tabMain takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            int i;
            ToolStripMenuItem item;

            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new MenuStrip();
            this.mnuFile = new ToolStripMenuItem();
            this.mnuExit = new ToolStripMenuItem();
            this.mnuMeasure = new ToolStripMenuItem();
            this.mnuStart = new ToolStripMenuItem();
            this.mnuStop = new ToolStripMenuItem();
            this.mnuPause = new ToolStripMenuItem();
            this.mnuAutoSaveOn = new ToolStripMenuItem();
            this.mnuAutoSaveType = new ToolStripMenuItem();
            this.mnuAutoSaveFolder = new ToolStripMenuItem();
            this.pnlTitle = new Panel();
            this.lblTitle = new Label();
            this.pnlControl = new Panel();
            this.btnStart = new Button();
            this.btnStop = new Button();
            this.btnPause = new Button();
            this.tabMain = new TabControl();
            this.pnlMessage = new Panel();
            this.txtMessage = new TextBox();
            this.tmrRefresh = new Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.pnlControl.SuspendLayout();
            this.pnlMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.mnuFile, this.mnuMeasure });
            this.menuStrip1.Name = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.Text = "ファイル(&F)";
            this.mnuFile.DropDownItems.Add(this.mnuExit);
            this.mnuExit.Text = "終了(&X)";
            this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
            // 
            // mnuMeasure
            // 
            this.mnuMeasure.Text = "計測(&M)";
            this.mnuMeasure.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuStart, this.mnuStop, this.mnuPause, new ToolStripSeparator(),
                this.mnuAutoSaveOn, this.mnuAutoSaveType, this.mnuAutoSaveFolder });
            this.mnuMeasure.DropDownOpening += new EventHandler(this.mnuMeasure_DropDownOpening);
            this.mnuStart.Text = "計測開始";
            this.mnuStart.Click += new EventHandler(this.btnStart_Click);
            this.mnuStop.Text = "計測停止";
            this.mnuStop.Click += new EventHandler(this.btnStop_Click);
            this.mnuPause.Text = "一時停止/再開";
            this.mnuPause.Click += new EventHandler(this.btnPause_Click);
            this.mnuAutoSaveOn.Text = "計測終了時に自動保存";
            this.mnuAutoSaveOn.Click += new EventHandler(this.mnuAutoSaveOn_Click);
            this.mnuAutoSaveType.Text = "自動保存ファイル形式";
            for (i = 0; i < AutoSaveTypeName.Length; i++)
            {
                item = new ToolStripMenuItem(AutoSaveTypeName[i]);
                item.Tag = i;
                item.Click += new EventHandler(this.mnuAutoSaveTypeItem_Click);
                this.mnuAutoSaveType.DropDownItems.Add(item);
            }
            this.mnuAutoSaveFolder.Text = "自動保存フォルダ...";
            this.mnuAutoSaveFolder.Click += new EventHandler(this.mnuAutoSaveFolder_Click);
            // 
            // pnlTitle (バージョン情報ヘッダー)
            // 
            this.pnlTitle.BackColor = clsComBase.TitlePanelBackColor;
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Dock = DockStyle.Top;
            this.pnlTitle.Height = 28;
            this.pnlTitle.Visible = clsComBase.ComBaseConfig.TitleHeaderOn;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(8, 6);
            this.lblTitle.Text = clsComBase.APP_TITLE + "  " + clsComBase.APP_VER;
            // 
            // pnlControl (計測コントロールパネル)
            // 
            this.pnlControl.BackColor = clsComBase.MsrContorlPanelBackColor;
            this.pnlControl.Controls.Add(this.btnStart);
            this.pnlControl.Controls.Add(this.btnStop);
            this.pnlControl.Controls.Add(this.btnPause);
            this.pnlControl.Dock = DockStyle.Top;
            this.pnlControl.Height = 36;
            this.btnStart.Location = new Point(8, 5);
            this.btnStart.Size = new Size(80, 26);
            this.btnStart.Text = "計測開始";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            this.btnStop.Location = new Point(94, 5);
            this.btnStop.Size = new Size(80, 26);
            this.btnStop.Text = "計測停止";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.btnPause.Location = new Point(180, 5);
            this.btnPause.Size = new Size(80, 26);
            this.btnPause.Text = "一時停止";
            this.btnPause.Click += new EventHandler(this.btnPause_Click);
            // 
            // tabMain (データセット毎のタブ)
            // 
            this.tabMain.Dock = DockStyle.Fill;
            // 
            // pnlMessage (高さはMsrMessageが決める)
            // 
            this.pnlMessage.Controls.Add(this.txtMessage);
            this.pnlMessage.Dock = DockStyle.Bottom;
            this.pnlMessage.Visible = clsComBase.ComBaseConfig.LogMessageBoxOn;
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.Location = new Point(2, 2);
            this.txtMessage.Multiline = true;
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Width = 1020;
            // 
            // tmrRefresh (計測中の表示更新)
            // 
            this.tmrRefresh.Tick += new EventHandler(this.tmrRefresh_Tick);
            // 
            // fmMain
            // 
            this.ClientSize = new Size(1024, 720);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.pnlMessage);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "fmMain";
            this.FormClosing += new FormClosingEventHandler(this.fmMain_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            this.pnlControl.ResumeLayout(false);
            this.pnlMessage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only components (which owns tmrRefresh) is disposed here; child controls are released by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region データセットのタブ

        // データセットの全パネルをモデル毎の表示設定にする
        internal void SetupDatasetGpanel(int ds)
        {
            int k;
            // GpanelHandle holds the GPanelNum primary handles followed by the GPanelNum2
            // secondary ones, so this loop covers both.
            for (k = 0; k < clsDataset.Datasets[ds].GPanelNum + clsDataset.Datasets[ds].GPanelNum2; k++)
            {
                clsComBase.SetupGpanelConfigCustom(ds, clsDataset.Datasets[ds].GpanelHandle[k]);
            }
        }

        // タブを作り、1次パネルにGraphCtrlのグリッド(XNum×YNum)、2次パネルにGPanelCtrl2を置く
        internal clsDsTab AddDatasetTab(int ds)
        {
            int k, i, gp;
            int cg = clsDataset.Datasets[ds].ChannelGroupHandle;
            clsDsTab t = new clsDsTab();
            Panel pnl;
            GraphCtrl g;
            GPanelCtrl2 d;

            t.DsHandle = ds;
            t.Page = new TabPage(clsDataset.Datasets[ds].Title);
            t.Page.BackColor = clsComBase.ComBaseConfig.MainTabBackColor;
            // Tag carries the clsDsTab so tabPage_Resize can recover it from the sender.
            t.Page.Tag = t;
            for (k = 0; k < clsDataset.Datasets[ds].GPanelNum; k++)
            {
                gp = clsDataset.Datasets[ds].GpanelHandle[k];
                pnl = new Panel();
                // One graph per grid cell, numbered row by row: XNum 2 and YNum 3 gives graphs
                // 0..5, each bound to GraphConfig[gp, i], so the product must not exceed
                // GRAPH_MAX.
                for (i = 0; i < GraphCom.GPanelConfig[gp].XNum * GraphCom.GPanelConfig[gp].YNum; i++)
                {
                    g = new GraphCtrl(false, gp, i, i, cg, GraphCom.GraphConfig[gp, i]);
                    pnl.Controls.Add(g);
                    t.GraphCtrls[t.GraphCtrlNum] = g;
                    t.GraphCtrlNum++;
                }
                t.GPanels[t.GPanelNum] = pnl;
                t.GPanelNum++;
                t.Page.Controls.Add(pnl);
            }
            for (k = 0; k < clsDataset.Datasets[ds].GPanelNum2; k++)
            {
                // Secondary handles start after the primary ones: with GPanelNum 2, k = 0 uses
                // GpanelHandle[2].
                d = new GPanelCtrl2(ds, clsDataset.Datasets[ds].GpanelHandle[clsDataset.Datasets[ds].GPanelNum + k]);
                t.Digitals[t.DigitalNum] = d;
                t.DigitalNum++;
                t.Page.Controls.Add(d);
            }
            t.Page.Resize += new EventHandler(this.tabPage_Resize);
            HookDatasetTabEvents(t);
            // Registered here so FindDatasetTab can return it.
            DsTabs[ds] = t;
            tabMain.TabPages.Add(t.Page);
            // Laid out after the page is added to tabMain so ClientRectangle reflects the tab
            // control's size.
            LayoutDatasetTab(t);
            return t;
        }

        internal clsDsTab FindDatasetTab(int ds)
        {
            // Returns null for a dataset that has no tab.
            return DsTabs[ds];
        }

        // パネルの配置はclsDataset.GetGPanelCtrlRectangle(%)、グラフはパネル内を等分
        internal void LayoutDatasetTab(clsDsTab t)
        {
            int k, i, gp, w, h, xn;
            // Panels are placed as a share of this area by GetGPanelCtrlRectangle, with kind 0 for
            // primary and 1 for secondary panels.
            Rectangle rc = t.Page.ClientRectangle;
            GraphCtrl g;

            for (k = 0; k < t.GPanelNum; k++)
            {
                t.GPanels[k].Bounds = clsDataset.GetGPanelCtrlRectangle(t.DsHandle, 0, k, rc);
                gp = clsDataset.Datasets[t.DsHandle].GpanelHandle[k];
                xn = GraphCom.GPanelConfig[gp].XNum;
                // Integer cell size, so leftover pixels stay empty: width 1003 with XNum 4 gives w
                // = 250 and 3 px unused. XNum and YNum must be nonzero.
                w = t.GPanels[k].ClientSize.Width / xn;
                h = t.GPanels[k].ClientSize.Height / GraphCom.GPanelConfig[gp].YNum;
                // GraphCtrls is flat, so every graph is scanned and only those of panel gp are
                // placed; GraphNo 5 with xn 4 lands at column 1, row 1, i.e. (w, h).
                for (i = 0; i < t.GraphCtrlNum; i++)
                {
                    g = t.GraphCtrls[i];
                    if (g.GPanelNo == gp)
                        g.SetBounds((g.GraphNo % xn) * w, (g.GraphNo / xn) * h, w, h);
                }
            }
            for (k = 0; k < t.DigitalNum; k++)
            {
                t.Digitals[k].Bounds = clsDataset.GetGPanelCtrlRectangle(t.DsHandle, 1, k, rc);
            }
        }

        // 共有のGraphConfigを取り込んで再描画 (scroll: 最新データまで時間軸を送る)
        internal void RefreshDatasetTab(clsDsTab t, bool scroll)
        {
            int i;
            int cg = clsDataset.Datasets[t.DsHandle].ChannelGroupHandle;
            GraphCtrl g;

            for (i = 0; i < t.GraphCtrlNum; i++)
            {
                // The ref arguments change the GraphCom array element in place, and the control
                // then takes the updated config from it.
                g = t.GraphCtrls[i];
                // 最新データが表示範囲を出たら時間軸をその位置へ動かす
                if (scroll && GraphCom.AutoScrollGraphXpos(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], cg))
                    GraphCom.MoveGraphGridByPosition(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], cg, GraphDef.enumGridClass.Bottom);
                g.MoveGrconFromGraphCom();
                g.UpdateGraphConfig();
            }
            for (i = 0; i < t.DigitalNum; i++)
            {
                t.Digitals[i].RefreshAllGraph();
            }
        }

        private void tabPage_Resize(object sender, EventArgs e)
        {
            // Tag was set to the clsDsTab in AddDatasetTab.
            LayoutDatasetTab((clsDsTab)((TabPage)sender).Tag);
        }

        #endregion

        #region 計測

        internal void btnStart_Click(object sender, EventArgs e)
        {
            // A running timer means the previous run has not yet been finalized by
            // tmrRefresh_Tick, so starting again is refused.
            if (DaqControl.IsDeviceMsrOn() || tmrRefresh.Enabled)
                return;
            if (DaqControl.CheckBordTypeSelected() == false)
            {
                msg.DrawMessage("計測デバイスが設定されていません");
                return;
            }

            // 前回のデータを消す
            RebuildAdChannelGroup();

            // StartSampling runs only if SetupSampling succeeded; either failure reports the
            // status and device error.
            if (DaqControl.SetupSampling() == false || DaqControl.StartSampling() == false)
            {
                msg.DrawMessage(DaqControl.MsrStatusString() + " " + TlDevice.MsrStatus.ErrorMessage);
                return;
            }
            // The command mode changes only after sampling has actually started.
            DaqControl.DaqCommandMode = DaqControl.enumCommandMode.MsrOn;
            btnPause.Text = "一時停止";
            msg.DrawMessage("計測開始");
            // From here on, tmrRefresh_Tick polls the status and finishes the run.
            tmrRefresh.Start();
        }

        // ADグループを現在の計測設定で作り直し、計測タブの軸の範囲・目盛り項目とカーソル範囲をそれに合わせる
        internal void RebuildAdChannelGroup()
        {
            int i;
            int cg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
            clsDsTab t = FindDatasetTab(clsDataset.CurAdDsHandle);
            GraphCtrl g;

            // The group is rebuilt first because the grid and cursor setup below read its
            // channels.
            MsrChannel.CreateChannelGroupAD(cg);
            MsrChannel.AddChannelGroupArOperation(cg);
            for (i = 0; i < t.GraphCtrlNum; i++)
            {
                g = t.GraphCtrls[i];
                // Drawing is reset before the grid and cursor are recomputed for the new channels.
                GraphCom.ResetDrawGraph(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo]);
                GraphCom.SetupGraphGridWithDivByDataChannel(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], cg);
                GraphCom.SetupGraphCursorOfGraphCtrl(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], cg);
            }
            LayoutDatasetTab(t);
            // No scroll here, so the time axis keeps the range set up above.
            RefreshDatasetTab(t, false);
        }

        /// <summary>
        /// Only requests the stop; tmrRefresh_Tick notices the resulting status, then finalizes and
        /// auto saves.
        /// </summary>
        internal void btnStop_Click(object sender, EventArgs e)
        {
            // サンプリングスレッドが次の読込み前に止まる
            if (DaqControl.IsDeviceMsrOn())
                DaqControl.SamplingStop = true;
        }

        internal void btnPause_Click(object sender, EventArgs e)
        {
            // 一時停止中は表示だけを止める (データ取込みは続く)
            if (DaqControl.IsDeviceMsrOn() == false)
                return;
            // Toggles the pause; the button text shows the next action.
            if (DaqControl.SamplingPause)
            {
                DaqControl.SetSamplingPauseOff();
                DaqControl.DaqCommandMode = DaqControl.enumCommandMode.MsrOn;
                btnPause.Text = "一時停止";
            }
            else
            {
                DaqControl.SetSamplingPauseOn();
                DaqControl.DaqCommandMode = DaqControl.enumCommandMode.PauseOn;
                btnPause.Text = "再開";
            }
        }

        internal void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // Status is read once before redrawing; a change that arrives during this tick is
            // handled on the next one.
            DaqControl.enumMsrStatus st = DaqControl.MsrStatus();
            clsDsTab t = FindDatasetTab(clsDataset.CurAdDsHandle);

            if (DaqControl.AutoStatusMessageOn)
                msg.DrawStatus(DaqControl.MsrStatusString());
            // While paused, only the status line updates.
            if (DaqControl.SamplingPause == false)
                RefreshDatasetTab(t, DaqControl.AutoXScrollOn);

            // Keeps polling unless the run ended, was stopped, or failed.
            if (st != DaqControl.enumMsrStatus.SampleEnd && st != DaqControl.enumMsrStatus.SampleStop && st != DaqControl.enumMsrStatus.SampleError)
                return;

            //--- 計測終了
            tmrRefresh.Stop();
            // Clears pause so the next run starts unpaused.
            DaqControl.SetSamplingPauseOff();
            DaqControl.DaqCommandMode = DaqControl.enumCommandMode.Normal;
            btnPause.Text = "一時停止";
            // Final redraw so the last samples appear even if the run ended while paused.
            RefreshDatasetTab(t, DaqControl.AutoXScrollOn);
            msg.DrawMessage(DaqControl.MsrStatusString());
            // A failed run is reported and not auto saved.
            if (st == DaqControl.enumMsrStatus.SampleError)
            {
                msg.DrawMessage("計測エラー " + TlDevice.MsrStatus.ErrorMessage);
                return;
            }
            AutoSaveAtEnd();
        }

        // 計測終了時の自動保存
        internal void AutoSaveAtEnd()
        {
            string f;

            if (clsSaveDataFile.AutoSaveConfig.SaveOn == false)
                return;
            if (clsSaveDataFile.CheckAutoSaveFolder() == false)
            {
                msg.DrawMessage("自動保存フォルダがありません " + clsSaveDataFile.AutoSaveConfig.SaveFolder);
                return;
            }
            // f is reported on success and on failure.
            if (clsSaveDataFile.AutoSaveDataFile(out f))
                msg.DrawMessage("自動保存しました " + f);
            else
                msg.DrawMessage("自動保存できませんでした " + f);
            // The serial advances after every save attempt that passed the folder check, whether
            // or not it succeeded.
            clsSaveDataFile.IncrementAutoSaveSerial();
        }

        #endregion

        #region メニュー

        private void mnuMeasure_DropDownOpening(object sender, EventArgs e)
        {
            int i;
            ToolStripMenuItem item;

            // Checks are refreshed on each opening so they follow AutoSaveConfig however it was
            // changed.
            mnuAutoSaveOn.Checked = clsSaveDataFile.AutoSaveConfig.SaveOn;
            for (i = 0; i < mnuAutoSaveType.DropDownItems.Count; i++)
            {
                item = (ToolStripMenuItem)mnuAutoSaveType.DropDownItems[i];
                // Tag holds the index given at creation, compared with DataFileType.
                item.Checked = ((int)item.Tag == clsSaveDataFile.AutoSaveConfig.DataFileType);
            }
        }

        internal void mnuAutoSaveOn_Click(object sender, EventArgs e)
        {
            // Toggles the flag; the folder is shown so the user sees where files will go.
            clsSaveDataFile.AutoSaveConfig.SaveOn = !clsSaveDataFile.AutoSaveConfig.SaveOn;
            if (clsSaveDataFile.AutoSaveConfig.SaveOn)
                msg.DrawMessage("自動保存 ON " + clsSaveDataFile.AutoSaveConfig.SaveFolder);
            else
                msg.DrawMessage("自動保存 OFF");
        }

        internal void mnuAutoSaveTypeItem_Click(object sender, EventArgs e)
        {
            // The Tag index 0..5 also indexes AutoSaveTypeName.
            clsSaveDataFile.AutoSaveConfig.DataFileType = (int)((ToolStripMenuItem)sender).Tag;
            msg.DrawMessage("自動保存ファイル形式 " + AutoSaveTypeName[clsSaveDataFile.AutoSaveConfig.DataFileType]);
        }

        private void mnuAutoSaveFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = clsSaveDataFile.AutoSaveConfig.SaveFolder;
                // Cancel leaves the folder unchanged.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                clsSaveDataFile.AutoSaveConfig.SaveFolder = dlg.SelectedPath;
                msg.DrawMessage("自動保存フォルダ " + dlg.SelectedPath);
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, where shutdown and saving happen.
            this.Close();
        }

        #endregion

        #region 終了

        private void fmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            string fname;
            int i;

            // 計測中なら止めて、サンプリングスレッドの終了を待つ
            if (DaqControl.IsDeviceMsrOn())
            {
                DaqControl.SamplingStop = true;
                // Waits at most 300 × 10 ms = 3 s on the UI thread, then continues even if
                // sampling is still running.
                for (i = 0; i < 300 && DaqControl.IsDeviceMsrOn(); i++)
                    System.Threading.Thread.Sleep(10);
            }
            // Stopped before the device closes so no later tick polls it.
            tmrRefresh.Stop();
            DaqControl.CloseDevice();
            DaqControl.TerminateDevice();
            DspFiler.TerminateLabFilter();

            // 次回起動時に読む設定を保存
            clsComBase.SaveFileAllConfigInit(out fname);
            // Saved after the device is released, for the next start.
            clsComBase.SaveComBaseConfig();
        }

        #endregion
    }
}
