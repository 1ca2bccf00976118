/*
 * Adds the Analyze menu, the time-axis bar, the cursor text box and detachable digital windows to
 * the main form, and routes each action to the static analysis configs, datasets and GraphCom.
 * Both input combos, cmbInputDs and cmbInputCh, pick the analysis input. inputDsList maps each
 * dataset combo item to a dataset number, and inputComboBusy stops the change handler from firing
 * while the lists are rebuilt. Time-axis actions work on every graph of the selected tab. They
 * update the shared GraphCom.GraphConfig entry through copy-in/copy-out calls on each GraphCtrl,
 * then bring the scrollbar back in line with the current graph. Detached digital windows are
 * tracked in SubWindows by the dataset's SubWindowIndex and redrawn on each refresh tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// メインフォーム(3): 解析データセット(フィルタ/積分/FFT/信号発生/サンプル)、演算チャンネル、
    /// デジタル表示の別ウインドウ、時間軸(スクロール/ズーム/自動スクロール)とカーソル情報。
    /// 解析の設定は InitialLabFilter / FuncGen / FftAnalyze の設定のまま、入力だけを2つのコンボで選ぶ。
    /// </summary>
    public partial class fmMain
    {
        internal ToolStripMenuItem mnuAnalyze;
        internal ToolStripMenuItem mnuFilter;
        internal ToolStripMenuItem mnuIntegral;
        internal ToolStripMenuItem mnuFft;
        internal ToolStripMenuItem mnuFuncGen;
        internal ToolStripMenuItem mnuSample;
        internal ToolStripMenuItem mnuArOperation;
        internal Panel pnlTimeAxis;
        internal Label lblInput;
        internal ComboBox cmbInputDs;
        internal ComboBox cmbInputCh;
        internal CheckBox chkAutoScroll;
        internal Button btnTimeZoomOut;
        internal Button btnTimeZoomIn;
        internal HScrollBar hsbTime;
        internal TextBox txtCursor;

        // デジタル表示の別ウインドウ (Datasets[].SubWindowIndex が添字)
        internal Form[] SubWindows = new Form[clsDataset.DATASET_WIN_MAX];
        // 入力コンボの項目→データセット番号
        internal int[] inputDsList = new int[0];
        /// <summary>
        /// Set only while RefillInputCombo runs. Rebuilding the combo and setting SelectedIndex
        /// both raise SelectedIndexChanged, and this flag stops that handler from running the setup
        /// a second time.
        /// </summary>
        bool inputComboBusy;

        /// <summary>
        /// Must run after menuStrip1, pnlMessage, tabMain and tmrRefresh exist, because it adds to
        /// the menu and the form and subscribes to their events.
        /// </summary>
        private void InitializeAnalysisTimeAxis()
        {
            int i;
            Control[] ctls;

            //--- 解析メニュー
            this.mnuAnalyze = new ToolStripMenuItem("解析(&A)");
            this.mnuFilter = new ToolStripMenuItem("フィルタ", null, this.mnuFilter_Click);
            this.mnuIntegral = new ToolStripMenuItem("積分", null, this.mnuIntegral_Click);
            this.mnuFft = new ToolStripMenuItem("FFT", null, this.mnuFft_Click);
            this.mnuFuncGen = new ToolStripMenuItem("信号発生", null, this.mnuFuncGen_Click);
            this.mnuSample = new ToolStripMenuItem("サンプルデータ", null, this.mnuSample_Click);
            this.mnuArOperation = new ToolStripMenuItem("演算チャンネル", null, this.mnuArOperation_Click);
            this.mnuAnalyze.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuFilter, this.mnuIntegral, this.mnuFft, new ToolStripSeparator(),
                this.mnuFuncGen, this.mnuSample, new ToolStripSeparator(), this.mnuArOperation });
            this.mnuAnalyze.DropDownOpening += new EventHandler(this.mnuAnalyze_DropDownOpening);
            // The Analyze menu is appended at the end of the existing menu bar.
            this.menuStrip1.Items.Add(this.mnuAnalyze);

            //--- 時間軸バー (左から 解析入力, 自動スクロール, 時間軸ズーム, 時間スクロール)
            this.pnlTimeAxis = new Panel();
            this.lblInput = new Label();
            this.cmbInputDs = new ComboBox();
            this.cmbInputCh = new ComboBox();
            this.chkAutoScroll = new CheckBox();
            this.btnTimeZoomOut = new Button();
            this.btnTimeZoomIn = new Button();
            this.hsbTime = new HScrollBar();
            this.pnlTimeAxis.Dock = DockStyle.Bottom;
            this.pnlTimeAxis.Height = 24;
            this.lblInput.Text = "解析入力";
            this.lblInput.TextAlign = ContentAlignment.MiddleLeft;
            this.lblInput.Width = 60;
            this.cmbInputDs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInputDs.Width = 150;
            this.cmbInputDs.DropDown += new EventHandler(this.cmbInputDs_DropDown);
            this.cmbInputDs.SelectedIndexChanged += new EventHandler(this.cmbInputDs_SelectedIndexChanged);
            this.cmbInputCh.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInputCh.Width = 150;
            this.chkAutoScroll.Text = "自動スクロール";
            this.chkAutoScroll.Width = 110;
            this.chkAutoScroll.Checked = DaqControl.AutoXScrollOn;
            this.chkAutoScroll.CheckedChanged += new EventHandler(this.chkAutoScroll_CheckedChanged);
            this.btnTimeZoomOut.Text = "時間-";
            this.btnTimeZoomOut.Width = 48;
            this.btnTimeZoomOut.Click += new EventHandler(this.btnTimeZoomOut_Click);
            this.btnTimeZoomIn.Text = "時間+";
            this.btnTimeZoomIn.Width = 48;
            this.btnTimeZoomIn.Click += new EventHandler(this.btnTimeZoomIn_Click);
            // The scrollbar is added first and docked Fill, so it is laid out last and takes
            // whatever width the left-docked controls leave.
            this.hsbTime.Dock = DockStyle.Fill;
            this.hsbTime.Scroll += new ScrollEventHandler(this.hsbTime_Scroll);
            // 後に追加したものほど左端に付く
            this.pnlTimeAxis.Controls.Add(this.hsbTime);
            // Windows Forms lays out docked children from the last added to the first. Because
            // this array is reversed, the bar reads left to right as label, dataset combo, channel
            // combo, auto-scroll, zoom out, zoom in, then scrollbar.
            ctls = new Control[] { this.btnTimeZoomIn, this.btnTimeZoomOut, this.chkAutoScroll, this.cmbInputCh, this.cmbInputDs, this.lblInput };
            for (i = 0; i < ctls.Length; i++)
            {
                ctls[i].Dock = DockStyle.Left;
                this.pnlTimeAxis.Controls.Add(ctls[i]);
            }

            //--- カーソル情報 (最初のカーソル移動で表示)
            this.txtCursor = new TextBox();
            this.txtCursor.Dock = DockStyle.Bottom;
            this.txtCursor.Multiline = true;
            this.txtCursor.ReadOnly = true;
            this.txtCursor.WordWrap = false;
            this.txtCursor.ScrollBars = ScrollBars.Both;
            this.txtCursor.Font = new Font(FontFamily.GenericMonospace, 9);
            this.txtCursor.Height = 130;
            this.txtCursor.Visible = false;

            // タブとメッセージ欄の間に 上からカーソル情報, 時間軸バー の順で置く
            this.Controls.Add(this.pnlTimeAxis);
            // Taking pnlMessage's child index pushes pnlMessage to a higher index. The message
            // panel is therefore docked first at the bottom edge, and the time-axis bar docks just
            // above it.
            this.Controls.SetChildIndex(this.pnlTimeAxis, this.Controls.GetChildIndex(this.pnlMessage));
            this.Controls.Add(this.txtCursor);
            // The same trick places the cursor box above the time-axis bar. While the box is
            // hidden it takes no space.
            this.Controls.SetChildIndex(this.txtCursor, this.Controls.GetChildIndex(this.pnlTimeAxis));

            this.tabMain.SelectedIndexChanged += new EventHandler(this.tabMain_SelectedIndexChangedTimeAxis);
            this.tmrRefresh.Tick += new EventHandler(this.tmrRefresh_TickSubWindows);

            // Fills the combos and the scrollbar once, for whatever tabs already exist.
            RefillInputCombo();
            UpdateTimeScrollBar();
        }

        // AddDatasetTab から: タブのグラフとデジタル表示のイベントを受ける
        internal void HookDatasetTabEvents(clsDsTab t)
        {
            int i;

            for (i = 0; i < t.GraphCtrlNum; i++)
            {
                t.GraphCtrls[i].TitleClick += new GraphDef.TitleClickHandler(this.Graph_TitleClick);
                t.GraphCtrls[i].CursorMove += new GraphDef.CursorMoveHandler(this.Graph_CursorMove);
            }
            for (i = 0; i < t.DigitalNum; i++)
            {
                t.Digitals[i].GPanel2Menu1Click += new GraphDef.GPanel2Menu1ClickHandler(this.Digital_GPanel2Menu1Click);
            }
        }

        #region 解析データセット

        // 入力コンボを作り直す (選択中のデータセットは残す)
        internal void RefillInputCombo()
        {
            int ds = -1;
            int i;

            // Remembers the dataset number, not the combo index, because items can move or
            // disappear when datasets are created or deleted.
            if (cmbInputDs.SelectedIndex >= 0 && cmbInputDs.SelectedIndex < inputDsList.Length)
                ds = inputDsList[cmbInputDs.SelectedIndex];
            inputComboBusy = true;
            // The first pass rebuilds the list with no preferred dataset (-1) and replaces
            // inputDsList.
            clsDataset.SetupComboDatasetAndChannel(cmbInputDs, out inputDsList, -1, cmbInputCh);
            for (i = 0; i < inputDsList.Length; i++)
            {
                if (inputDsList[i] == ds)
                    break;
            }
            // The dataset is reselected only when it is found past the first item. Otherwise the
            // selection from the first pass stays, and the second pass, which refills the channel
            // combo for that dataset, is skipped.
            if (i > 0 && i < inputDsList.Length)
            {
                cmbInputDs.SelectedIndex = i;
                clsDataset.SetupComboDatasetAndChannel(cmbInputDs, out inputDsList, ds, cmbInputCh);
            }
            inputComboBusy = false;
        }

        /// <summary>
        /// Refilling on DropDown shows datasets added or removed since the list was last built.
        /// </summary>
        private void cmbInputDs_DropDown(object sender, EventArgs e)
        {
            RefillInputCombo();
        }

        private void cmbInputDs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inputComboBusy)
                return;
            // Refills the channel combo for the newly chosen dataset. The dataset number is read
            // from inputDsList because combo indexes and dataset numbers differ.
            clsDataset.SetupComboDatasetAndChannel(cmbInputDs, out inputDsList, inputDsList[cmbInputDs.SelectedIndex], cmbInputCh);
        }

        // データセットを作り、パネルをモデルの表示設定・データの範囲にして新しいタブで開く
        internal int OpenAnalysisDataset(string title, int type)
        {
            int k;
            // CreateDataSet returns -1 on failure, which is checked below.
            int ds = clsDataset.CreateDataSet(title, "", type, 0, 1, 0);

            if (ds == -1)
            {
                msg.DrawMessage("データセットを作成できませんでした " + title);
                return -1;
            }
            SetupDatasetGpanel(ds);
            // Sets each primary panel's axis ranges from the newly created channel data before the
            // tab is built, so the first drawing already fits the data.
            for (k = 0; k < clsDataset.Datasets[ds].GPanelNum; k++)
                GraphCom.AutoRangeGPanelConfigByChannelData(ds, clsDataset.Datasets[ds].GpanelHandle[k]);
            clsDsTab t = AddDatasetTab(ds);
            tabMain.SelectedTab = t.Page;
            // Refills the input combos so the new dataset can itself be chosen as an input.
            RefillInputCombo();
            msg.DrawMessage("データセット作成 " + title);
            return ds;
        }

        internal void mnuFilter_Click(object sender, EventArgs e)
        {
            // The chosen input is written into the static config before OpenAnalysisDataset
            // creates the dataset. The channel number is the channel combo's index itself.
            DspFiler.MainConfig.InputDsHandle = inputDsList[cmbInputDs.SelectedIndex];
            DspFiler.MainConfig.InputChannel = cmbInputCh.SelectedIndex;
            int ds = OpenAnalysisDataset(DspFiler.MainConfig.OutputDsTitle, clsDataset.DSTYPE_FILTER);
            // The Cur handle is recorded only on success, so a failed creation leaves the previous
            // filter dataset as current.
            if (ds >= 0)
                clsDataset.CurFilterDsHandle = ds;
        }

        internal void mnuIntegral_Click(object sender, EventArgs e)
        {
            DspFiler.IntegralConfig.InputDsHandle = inputDsList[cmbInputDs.SelectedIndex];
            DspFiler.IntegralConfig.InputChannel = cmbInputCh.SelectedIndex;
            int ds = OpenAnalysisDataset(DspFiler.IntegralConfig.OutputDsTitle, clsDataset.DSTYPE_INTEGRAL);
            if (ds >= 0)
                clsDataset.CurIntegralDsHandle = ds;
        }

        internal void mnuFft_Click(object sender, EventArgs e)
        {
            FftAnalyze.FftAnalyzeConfig.InputDsHandle = inputDsList[cmbInputDs.SelectedIndex];
            FftAnalyze.FftAnalyzeConfig.InputChannel = cmbInputCh.SelectedIndex;
            int ds = OpenAnalysisDataset(FftAnalyze.FftAnalyzeConfig.OutputDsTitle, clsDataset.DSTYPE_FFT);
            if (ds >= 0)
                clsDataset.CurFftDsHandle = ds;
        }

        // CurFuncGenDsHandle は CreateDataSet が設定する
        internal void mnuFuncGen_Click(object sender, EventArgs e)
        {
            // Unlike the other analysis items, this one does not store the returned handle here.
            OpenAnalysisDataset(clsDataset.CurFuncGen.FuncGenConfig.OutputDsTitle, clsDataset.DSTYPE_FUNCGEN);
        }

        internal void mnuSample_Click(object sender, EventArgs e)
        {
            OpenAnalysisDataset("サンプルデータ", clsDataset.DSTYPE_SAMPLE);
        }

        #endregion

        #region 演算チャンネル

        private void mnuAnalyze_DropDownOpening(object sender, EventArgs e)
        {
            // The check mark is refreshed each time the menu opens, so it follows changes to
            // ArOperationOn made elsewhere.
            mnuArOperation.Checked = DaqControl.ArOperationOn;
        }

        // 演算チャンネルのオン/オフ。数式は設定ファイルのもの、計算は計測中にサンプリングスレッドが行う
        internal void mnuArOperation_Click(object sender, EventArgs e)
        {
            // 計測中はサンプリングスレッドがADグループに書き込んでいる
            if (DaqControl.IsDeviceMsrOn())
            {
                msg.DrawMessage("計測中は演算チャンネルを切り替えられません");
                return;
            }
            // The flag is flipped before the AD group is rebuilt, so the rebuild sees the new
            // state. The input combos are then refilled because the AD channel list changes.
            DaqControl.ArOperationOn = !DaqControl.ArOperationOn;

            // ADグループを作り直して演算チャンネルを並べる
            RebuildAdChannelGroup();
            RefillInputCombo();
            if (DaqControl.ArOperationOn)
                msg.DrawMessage("演算チャンネル ON " + DaqControl.ArOperationChannelNum.ToString() + "ch");
            else
                msg.DrawMessage("演算チャンネル OFF");
        }

        #endregion

        #region デジタル表示の別ウインドウ

        // GPanelCtrl2 の「別ウインドウにする」
        internal void Digital_GPanel2Menu1Click(object sender, GraphDef.GPanel2Menu1ClickArgs e)
        {
            int ds = e.DsHandle;
            int i;
            int w = -1;
            // The sender is the GPanelCtrl2 in the tab. Its current size becomes the new window's
            // client size.
            clsDsTab t = FindDatasetTab(ds);
            Size sz = ((Control)sender).Size;

            for (i = 0; i < SubWindows.Length; i++)
            {
                if (SubWindows[i] == null)
                {
                    w = i;
                    break;
                }
            }
            // Nothing happens if this dataset already has a window or if all DATASET_WIN_MAX slots
            // are taken.
            if (clsDataset.Datasets[ds].SubWindowIndex >= 0 || w < 0)
                return;

            // 別ウインドウの配置、メイン画面はグラフだけにする
            clsDataset.CreateSubWindowConfigSingleTopDigital(ds);
            // SubWindowIndex and MainWindowIndex are both set before ChangeDatasetMainWindowView
            // and LayoutDatasetTab run, so the main tab is re-laid out with the digital panel
            // removed.
            clsDataset.Datasets[ds].SubWindowIndex = w;
            clsDataset.Datasets[ds].MainWindowIndex = tabMain.TabPages.IndexOf(t.Page);
            clsComBase.ChangeDatasetMainWindowView(ds);
            LayoutDatasetTab(t);

            Form fm = new Form();
            fm.Text = clsDataset.Datasets[ds].Title + " デジタル表示";
            // The dataset number kept in Tag is how the resize and close handlers find their
            // dataset.
            fm.Tag = ds;
            fm.ClientSize = sz;
            GPanelCtrl2 d = new GPanelCtrl2(ds, clsDataset.Datasets[ds].WinGpanelHandle[0]);
            // This is the only control on the form. subWindow_Resize and the refresh timer both
            // rely on it being Controls[0].
            fm.Controls.Add(d);
            d.Bounds = clsDataset.GetGPanelCtrlRectangleWin(ds, 1, 0, fm.ClientRectangle);
            fm.Resize += new EventHandler(this.subWindow_Resize);
            fm.FormClosed += new FormClosedEventHandler(this.subWindow_FormClosed);
            SubWindows[w] = fm;
            // Shown as a modeless window owned by the main form, so it stays above the main form.
            fm.Show(this);
        }

        private void subWindow_Resize(object sender, EventArgs e)
        {
            Form fm = (Form)sender;
            fm.Controls[0].Bounds = clsDataset.GetGPanelCtrlRectangleWin((int)fm.Tag, 1, 0, fm.ClientRectangle);
        }

        // 閉じたらメイン画面の配置を戻す
        private void subWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            int ds = (int)((Form)sender).Tag;
            clsDsTab t = FindDatasetTab(ds);

            // The slot is cleared while SubWindowIndex still holds it. Resetting the index first
            // would lose which slot to free.
            SubWindows[clsDataset.Datasets[ds].SubWindowIndex] = null;
            clsComBase.BackupDatasetMainWindowView(ds);
            clsDataset.Datasets[ds].SubWindowIndex = -1;
            clsDataset.Datasets[ds].MainWindowIndex = -1;
            // The tab may already be gone, for example when its dataset was deleted. In that case
            // only the indexes are reset.
            if (t != null)
                LayoutDatasetTab(t);
        }

        #endregion

        #region 時間軸とカーソル

        // 選択中のタブの現在ウインドウ (1次パネル0の CurCtlNo)
        internal GraphCtrl CurrentGraph()
        {
            int i, gp;
            clsDsTab t = CurrentDsTab();

            if (t == null || t.GraphCtrlNum == 0)
                return null;
            // Only the primary panel of the first graph is considered. Its GPanelConfig.CurCtlNo
            // selects the graph, and the first graph is used if none matches.
            gp = t.GraphCtrls[0].GPanelNo;
            for (i = 0; i < t.GraphCtrlNum; i++)
            {
                if (t.GraphCtrls[i].GPanelNo == gp && t.GraphCtrls[i].GraphNo == GraphCom.GPanelConfig[gp].CurCtlNo)
                    return t.GraphCtrls[i];
            }
            return t.GraphCtrls[0];
        }

        internal void UpdateTimeScrollBar()
        {
            GraphCtrl g = CurrentGraph();
            // Passes the shared config entry by ref, not the control's grcon copy.
            if (g != null)
                GraphCom.UpdateTimeScrollBarByInternalPos(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], hsbTime);
        }

        private void tabMain_SelectedIndexChangedTimeAxis(object sender, EventArgs e)
        {
            txtCursor.Visible = false;     // 前のタブのカーソル情報
            UpdateTimeScrollBar();
        }

        private void tmrRefresh_TickSubWindows(object sender, EventArgs e)
        {
            int i;

            // While sampling is paused the detached windows are not redrawn, and the scrollbar is
            // not moved.
            if (DaqControl.SamplingPause)
                return;
            for (i = 0; i < SubWindows.Length; i++)
            {
                if (SubWindows[i] != null)
                    ((GPanelCtrl2)SubWindows[i].Controls[0]).RefreshAllGraph();
            }
            UpdateTimeScrollBar();
        }

        // 時間軸は全ウインドウ共通 (XDivMode Common): タブの全グラフを同じ位置へ
        internal void hsbTime_Scroll(object sender, ScrollEventArgs e)
        {
            int i;
            clsDsTab t = CurrentDsTab();
            GraphCtrl g;

            if (t == null)
                return;
            for (i = 0; i < t.GraphCtrlNum; i++)
            {
                g = t.GraphCtrls[i];
                // grcon is a struct copy of the shared entry. It is pushed into GraphCom, the
                // shared entry is changed by ref, and the result is pulled back so the control
                // draws with it.
                g.MoveGrconToGraphCom();
                GraphCom.ScrollTimeScrollBar(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], g.GChannelNo, e.NewValue);
                g.MoveGrconFromGraphCom();
                g.UpdateGraphConfig();
            }
        }

        internal void ZoomTimeAxis(GraphDef.enumZoomMode zoom)
        {
            int i;
            clsDsTab t = CurrentDsTab();
            GraphCtrl g;

            if (t == null)
                return;
            for (i = 0; i < t.GraphCtrlNum; i++)
            {
                g = t.GraphCtrls[i];
                g.MoveGrconToGraphCom();
                // Zooms the bottom axis, then recalculates the grid controls from the new
                // division, then snaps to a nearby grid position. The scrollbar is updated once
                // after every graph has been changed.
                GraphCom.ZoomGraphGridDiv(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], g.GChannelNo, GraphDef.enumGridClass.Bottom, zoom);
                GraphCom.SetGraphGridControlItemByDiv(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], g.GChannelNo, GraphDef.enumGridClass.Bottom);
                GraphCom.MoveNearPositionGraphGridByInternalBase(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], g.GChannelNo, GraphDef.enumGridClass.Bottom);
                g.MoveGrconFromGraphCom();
                g.UpdateGraphConfig();
            }
            UpdateTimeScrollBar();
        }

        internal void btnTimeZoomIn_Click(object sender, EventArgs e)
        {
            ZoomTimeAxis(GraphDef.enumZoomMode.In);
        }

        internal void btnTimeZoomOut_Click(object sender, EventArgs e)
        {
            ZoomTimeAxis(GraphDef.enumZoomMode.Out);
        }

        private void chkAutoScroll_CheckedChanged(object sender, EventArgs e)
        {
            // Only the flag changes here. Scrolling is left to the code that reads
            // DaqControl.AutoXScrollOn.
            DaqControl.AutoXScrollOn = chkAutoScroll.Checked;
        }

        // タイトルクリック: パネルの現在ウインドウにして、同じパネルのグラフを描き直す
        internal void Graph_TitleClick(object sender, GraphDef.TitleClickArgs e)
        {
            int i, k;
            int gp = ((GraphCtrl)sender).GPanelNo;

            // CurCtlNo belongs to the panel, not to the tab. Every graph on panel gp in every tab
            // is invalidated so each one redraws with the new current window.
            GraphCom.GPanelConfig[gp].CurCtlNo = e.CtrlNo;
            for (k = 0; k < clsDataset.DATASET_MAX; k++)
            {
                if (DsTabs[k] == null)
                    continue;
                for (i = 0; i < DsTabs[k].GraphCtrlNum; i++)
                {
                    if (DsTabs[k].GraphCtrls[i].GPanelNo == gp)
                        DsTabs[k].GraphCtrls[i].GrpPicture.Invalidate();
                }
            }
            // The scrollbar now follows the newly current graph.
            UpdateTimeScrollBar();
        }

        // カーソル移動: カーソル位置の値と統計値を表示
        internal void Graph_CursorMove(object sender, GraphDef.CursorMoveArgs e)
        {
            GraphCtrl g = (GraphCtrl)sender;

            // Syncs the control's copy into GraphCom, then reads cursor information from grcon.
            // The box is shown or hidden according to the panel's MessageBoxOn.
            g.MoveGrconToGraphCom();
            txtCursor.Visible = GraphCom.GPanelConfig[g.GPanelNo].MessageBoxOn;
            txtCursor.Text = GraphCom.GetGraphCursolInfo(g.grcon, g.GChannelNo);
        }

        #endregion
    }
}
