/*
 * Builds the File, Measure, Dataset and Log menu items and carries out their actions against the
 * selected tab's dataset. The tab's Tag holds a clsDsTab, and its DsHandle indexes
 * clsDataset.Datasets. Loading a file or recalculating creates or refreshes a dataset first, then
 * rescales that tab's graphs through the shared GraphCom config. Deleting and config loading
 * remove or rebuild tabs while keeping DsTabs in step. Printing passes the dataset through the
 * printDsHandle field, because the page handler receives no arguments of its own. All-settings
 * files are a main .lbd file plus one text file per graph panel of the AD (measurement) dataset.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// メインフォームのメニュー: データファイル読込/保存、データセットの再計算/削除、シート表示、
    /// 印刷、全設定の保存/読込、ログ設定、ゼロ点補正。
    /// </summary>
    public partial class fmMain
    {
        internal ToolStripMenuItem mnuDataOpen;
        internal ToolStripMenuItem mnuDataSave;
        internal ToolStripMenuItem mnuConfigSave;
        internal ToolStripMenuItem mnuConfigLoad;
        internal ToolStripMenuItem mnuPrint;
        internal ToolStripMenuItem mnuPrintPreview;
        internal ToolStripMenuItem mnuZero;
        internal ToolStripMenuItem mnuZeroReset;
        internal ToolStripMenuItem mnuDataset;
        internal ToolStripMenuItem mnuDsUpdate;
        internal ToolStripMenuItem mnuDsDelete;
        internal ToolStripMenuItem mnuSheet;
        internal ToolStripMenuItem mnuSheetText;
        internal ToolStripMenuItem mnuLog;
        internal ToolStripMenuItem mnuLogLineUp;
        internal ToolStripMenuItem mnuLogLineDown;
        internal ToolStripMenuItem mnuLogSaveOn;
        internal ToolStripMenuItem mnuLogFolder;

        // データファイル (保存形式は clsSaveDataFile.AutoSaveConfig.DataFileType と同じ順 0..5)
        const string DATA_OPEN_FILTER = "データファイル (*.dat;*.csv;*.mat;*.bin)|*.dat;*.csv;*.mat;*.bin|すべてのファイル (*.*)|*.*";
        /// <summary>
        /// The filter order must match the type numbers in SaveDataFile. For example, the third
        /// entry (index 3 in the dialog) maps to type 2, MATLAB Ver4.
        /// </summary>
        const string DATA_SAVE_FILTER = "CSV (*.csv)|*.csv|LaBDAQ (*.dat)|*.dat|MATLAB Ver4 (*.mat)|*.mat|MATLAB Ver7 (*.mat)|*.mat|LabChart 時間ch付 (*.bin)|*.bin|LabChart (*.bin)|*.bin";
        const string CONFIG_FILTER = "設定ファイル (*.lbd)|*.lbd|すべてのファイル (*.*)|*.*";

        // 印刷するデータセット (CreatePrintDocument が設定し、ページの印刷で使う)
        int printDsHandle;

        private void InitializeDataMenus()
        {
            int i;
            ToolStripItem[] items;

            this.mnuDataOpen = new ToolStripMenuItem("データファイル読込...", null, this.mnuDataOpen_Click);
            this.mnuDataSave = new ToolStripMenuItem("データファイル保存...", null, this.mnuDataSave_Click);
            this.mnuConfigSave = new ToolStripMenuItem("全設定保存...", null, this.mnuConfigSave_Click);
            this.mnuConfigLoad = new ToolStripMenuItem("全設定読込...", null, this.mnuConfigLoad_Click);
            this.mnuPrint = new ToolStripMenuItem("印刷...", null, this.mnuPrint_Click);
            this.mnuPrintPreview = new ToolStripMenuItem("印刷プレビュー...", null, this.mnuPrintPreview_Click);
            items = new ToolStripItem[] {
                this.mnuDataOpen, this.mnuDataSave, new ToolStripSeparator(),
                this.mnuConfigSave, this.mnuConfigLoad, new ToolStripSeparator(),
                this.mnuPrint, this.mnuPrintPreview, new ToolStripSeparator() };
            for (i = 0; i < items.Length; i++)
                this.mnuFile.DropDownItems.Insert(i, items[i]);   // 終了の前

            this.mnuZero = new ToolStripMenuItem("ゼロ点補正 (直前の計測データ)", null, this.mnuZero_Click);
            this.mnuZeroReset = new ToolStripMenuItem("ゼロ点補正リセット", null, this.mnuZeroReset_Click);
            this.mnuMeasure.DropDownItems.AddRange(new ToolStripItem[] { new ToolStripSeparator(), this.mnuZero, this.mnuZeroReset });

            this.mnuDataset = new ToolStripMenuItem("データセット(&D)");
            this.mnuDsUpdate = new ToolStripMenuItem("再計算/再読込", null, this.mnuDsUpdate_Click);
            this.mnuDsDelete = new ToolStripMenuItem("削除", null, this.mnuDsDelete_Click);
            this.mnuSheet = new ToolStripMenuItem("シート表示", null, this.mnuSheet_Click);
            this.mnuSheetText = new ToolStripMenuItem("テキストファイルをシート表示...", null, this.mnuSheetText_Click);
            this.mnuDataset.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuDsUpdate, this.mnuDsDelete, new ToolStripSeparator(), this.mnuSheet, this.mnuSheetText });

            this.mnuLog = new ToolStripMenuItem("ログ(&L)");
            this.mnuLogLineUp = new ToolStripMenuItem("メッセージ行を増やす", null, this.mnuLogLineUp_Click);
            this.mnuLogLineDown = new ToolStripMenuItem("メッセージ行を減らす", null, this.mnuLogLineDown_Click);
            this.mnuLogSaveOn = new ToolStripMenuItem("ログをファイルに保存", null, this.mnuLogSaveOn_Click);
            this.mnuLogFolder = new ToolStripMenuItem("ログフォルダ...", null, this.mnuLogFolder_Click);
            this.mnuLog.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuLogLineUp, this.mnuLogLineDown, new ToolStripSeparator(), this.mnuLogSaveOn, this.mnuLogFolder });
            this.mnuLog.DropDownOpening += new EventHandler(this.mnuLog_DropDownOpening);

            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.mnuDataset, this.mnuLog });
        }

        // 選択中のタブのデータセット
        internal clsDsTab CurrentDsTab()
        {
            if (tabMain.SelectedTab == null)
                return null;
            // The page Tag must hold the clsDsTab set when the tab was created. The result is null
            // when there are no tabs.
            return (clsDsTab)tabMain.SelectedTab.Tag;
        }

        // データ読込後: 全グラフの軸とカーソル範囲をデータから決め直して共有設定に戻す
        internal void RescaleDatasetTab(clsDsTab t)
        {
            int i;
            GraphCtrl g;

            for (i = 0; i < t.GraphCtrlNum; i++)
            {
                g = t.GraphCtrls[i];
                // The control is rescaled to the new data first, then copied into GraphCom so the
                // cursor setup works on up-to-date shared values.
                g.UpdateAfterDataFileRead();
                g.MoveGrconToGraphCom();
                GraphCom.SetupGraphCursorOfGraphCtrl(ref GraphCom.GraphConfig[g.GPanelNo, g.GraphNo], g.GChannelNo);
            }
            RefreshDatasetTab(t, false);
        }

        internal void RemoveDatasetTab(clsDsTab t)
        {
            // Frees the DsTabs slot before the page goes, so other handlers looking up this
            // dataset no longer find the tab.
            DsTabs[t.DsHandle] = null;
            tabMain.TabPages.Remove(t.Page);
            t.Page.Dispose();
        }

        // パネル数・グラフ数が変わった時にタブを同じ位置に作り直す
        internal clsDsTab RebuildDatasetTab(clsDsTab t)
        {
            // The position is read before removal. For example, a tab at index 2 of 4 leaves 3
            // pages; the new page is then moved from wherever AddDatasetTab put it back to index
            // 2.
            int k = tabMain.TabPages.IndexOf(t.Page);
            clsDsTab nt;

            RemoveDatasetTab(t);
            nt = AddDatasetTab(t.DsHandle);
            tabMain.TabPages.Remove(nt.Page);
            tabMain.TabPages.Insert(k, nt.Page);
            tabMain.SelectedTab = nt.Page;
            return nt;
        }

        #region データファイル

        private void mnuDataOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = DATA_OPEN_FILTER;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                OpenDataFile(dlg.FileName);
            }
        }

        // データファイルをデータセットとして読み込み、タブを作る (失敗は -1)
        internal int OpenDataFile(string fname)
        {
            int handle = -1;
            int type = -1;
            int ds;

            // Matching is on the lowercased extension, so ".CSV" also loads. Any other extension
            // leaves handle at -1, and the failure message below is shown.
            switch (Path.GetExtension(fname).ToLower())
            {
                case ".dat":
                    type = clsDataset.DSTYPE_LABDAQ;
                    // The chained assignment also records the handle as the current handle for
                    // that file kind, even if dataset creation then fails.
                    handle = clsDataset.CurLabHandle = MsrFile.OpenLabdaqFile(fname);
                    break;
                case ".csv":
                    type = clsDataset.DSTYPE_TEXT;
                    handle = clsDataset.CurTextHandle = MsrFile.OpenTextFile(fname);
                    break;
                case ".mat":
                    type = clsDataset.DSTYPE_MATLAB;
                    handle = clsDataset.CurMatHandle = MsrFile.OpenMatlabFile(fname);
                    break;
                case ".bin":
                    type = clsDataset.DSTYPE_LABCHART;
                    handle = clsDataset.CurChartHandle = MsrFile.OpenLabChartFile(fname);
                    break;
            }
            ds = -1;
            if (handle != -1)
                ds = clsDataset.CreateDataSet(Path.GetFileName(fname), fname, type, handle, 1, 0);
            if (ds == -1)
            {
                msg.DrawMessage("データファイルを読み込めませんでした " + fname);
                return -1;
            }
            clsDataset.CurDataFName = fname;
            SetupDatasetGpanel(ds);
            clsDsTab t = AddDatasetTab(ds);
            // The tab is rescaled after it is built, because graph ranges must come from the
            // loaded data.
            RescaleDatasetTab(t);
            tabMain.SelectedTab = t.Page;
            RefillInputCombo();
            msg.DrawMessage("データファイル読込 " + fname);
            return ds;
        }

        private void mnuDataSave_Click(object sender, EventArgs e)
        {
            clsDsTab t = CurrentDsTab();
            if (t == null)
                return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = DATA_SAVE_FILTER;
                // DataFileType starts at 0 and FilterIndex starts at 1. For example, type 4
                // selects filter 5, and 5 - 1 gives type 4 back.
                dlg.FilterIndex = clsSaveDataFile.AutoSaveConfig.DataFileType + 1;
                dlg.FileName = clsDataset.Datasets[t.DsHandle].Title;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                SaveDataFile(t.DsHandle, dlg.FileName, dlg.FilterIndex - 1);
            }
        }

        // データセットをファイルに保存 (type: 0 csv, 1 dat, 2/3 mat Ver4/Ver7, 4/5 LabChart 時間chあり/なし)
        internal bool SaveDataFile(int ds, string fname, int type)
        {
            int ch;
            bool boo = false;
            int cg = clsDataset.Datasets[ds].ChannelGroupHandle;

            switch (type)
            {
                case 0:
                    // データセットの全チャンネルを保存する
                    MsrFile.SaveTextConfig.TextFileType = MsrFile.enumTextFileType.Csv;
                    // CSV writes every channel of the group: each ChannelOn flag up to the group's
                    // channel count is switched on first.
                    MsrFile.SaveTextConfig.ChannelNum = MsrChannel.GDataChannel[cg].ChannelNum;
                    for (ch = 0; ch < MsrFile.SaveTextConfig.ChannelNum; ch++)
                        MsrFile.SaveTextConfig.ChannelOn[ch] = true;
                    boo = MsrFile.AutoSaveDataTextFile(fname, false, cg);
                    break;
                case 1:
                    boo = MsrFile.SaveLaBDAQDataFile(fname, cg);
                    break;
                case 2:
                case 3:
                    // type - 2 gives 0 for Ver4 and 1 for Ver7. Likewise, type - 4 below gives 0
                    // for LabChart with time channel and 1 without.
                    boo = MsrFile.SaveDataMatlabFile(fname, type - 2, cg);
                    break;
                case 4:
                case 5:
                    boo = MsrFile.SaveDataLabChartFile(fname, type - 4, cg);
                    break;
            }
            // A type outside 0..5 matches no case, so boo stays false and the failure message is
            // shown.
            if (boo)
                msg.DrawMessage("保存しました " + fname);
            else
                msg.DrawMessage("保存できませんでした " + fname);
            return boo;
        }

        #endregion

        #region データセット

        internal void mnuDsUpdate_Click(object sender, EventArgs e)
        {
            clsDsTab t = CurrentDsTab();
            if (t == null)
                return;
            // The second argument is 0 here. On failure the tab keeps its old graphs.
            if (clsDataset.UpdateDataSet(t.DsHandle, 0) == false)
            {
                msg.DrawMessage("再計算できませんでした " + clsDataset.Datasets[t.DsHandle].Title);
                return;
            }
            RescaleDatasetTab(t);
            msg.DrawMessage("再計算しました " + clsDataset.Datasets[t.DsHandle].Title);
        }

        internal void mnuDsDelete_Click(object sender, EventArgs e)
        {
            clsDsTab t = CurrentDsTab();
            if (t == null)
                return;
            // 計測データセットはサンプリング・自動保存が使うので消さない
            if (t.DsHandle == clsDataset.CurAdDsHandle)
            {
                msg.DrawMessage("計測データセットは削除できません");
                return;
            }
            // The message is written before DeleteDataSet because it reads the dataset's title.
            msg.DrawMessage("削除しました " + clsDataset.Datasets[t.DsHandle].Title);
            clsDataset.DeleteDataSet(t.DsHandle);
            RemoveDatasetTab(t);
            // Refilling drops the deleted dataset from the analysis input combo.
            RefillInputCombo();
        }

        #endregion

        #region シート表示

        // SheetCtrl を載せた別ウインドウ
        internal SheetCtrl NewSheetWindow(string title, int cg)
        {
            Form frm = new Form();
            SheetCtrl sc = new SheetCtrl(cg);
            frm.Text = title;
            frm.ClientSize = new Size(800, 500);
            sc.Dock = DockStyle.Fill;
            frm.Controls.Add(sc);
            // Modeless and owned by the main form. The caller loads data into the returned control
            // after it is shown.
            frm.Show(this);
            return sc;
        }

        internal void mnuSheet_Click(object sender, EventArgs e)
        {
            clsDsTab t = CurrentDsTab();
            if (t == null)
                return;
            SheetCtrl sc = NewSheetWindow("シート - " + clsDataset.Datasets[t.DsHandle].Title, clsDataset.Datasets[t.DsHandle].ChannelGroupHandle);
            sc.LoadMsrDataList();
        }

        private void mnuSheetText_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "CSV (*.csv)|*.csv|タブ区切り (*.txt)|*.txt|すべてのファイル (*.*)|*.*";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                ShowTextFileSheet(dlg.FileName);
            }
        }

        // テキストファイルをそのままシートに表示 (.csv はカンマ、他はタブ区切り)
        internal SheetCtrl ShowTextFileSheet(string fname)
        {
            SheetCtrl.enumTextFileDelimiter dl = SheetCtrl.enumTextFileDelimiter.Tab;
            // Only ".csv", in any case, uses comma delimiters. Every other extension is read as
            // tab-delimited.
            if (Path.GetExtension(fname).ToLower() == ".csv")
                dl = SheetCtrl.enumTextFileDelimiter.Csv;
            // The sheet is created on the AD dataset's channel group; the text itself comes from
            // the file.
            SheetCtrl sc = NewSheetWindow("シート - " + Path.GetFileName(fname), clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle);
            if (sc.LoadTextFile(fname, dl, 0, 0) == false)
                msg.DrawMessage("ファイルを表示できませんでした " + fname);
            return sc;
        }

        #endregion

        #region 印刷

        // 1次パネルを印刷する。clsPrintGraph は PageInitial=false で PageMax を求め、ページ送りは呼び側
        internal PrintDocument CreatePrintDocument(int ds)
        {
            PrintDocument pd = new PrintDocument();
            printDsHandle = ds;
            pd.DocumentName = clsDataset.Datasets[ds].Title;
            pd.BeginPrint += new PrintEventHandler(this.printDocument_BeginPrint);
            pd.PrintPage += new PrintPageEventHandler(this.printDocument_PrintPage);
            return pd;
        }

        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            clsPrintGraph.PageInitial = false;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            clsPrintGraph.PrintGraph(printDsHandle, e);
            // The counter advances after each page. For example, with PageMax 3, PrintPage stops
            // asking for more pages once PageCurrent reaches 3.
            clsPrintGraph.PageCurrent++;
            e.HasMorePages = clsPrintGraph.PageCurrent < clsPrintGraph.PageMax;
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            clsDsTab t = CurrentDsTab();
            if (t == null)
                return;
            using (PrintDocument pd = CreatePrintDocument(t.DsHandle))
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = pd;
                // InvalidPrinterException, for example when no printer is installed, is shown as a
                // message instead of ending the program.
                try
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        pd.Print();
                }
                catch (InvalidPrinterException ee)
                {
                    msg.DrawMessage(ee.Message);
                }
            }
        }

        private void mnuPrintPreview_Click(object sender, EventArgs e)
        {
            clsDsTab t = CurrentDsTab();
            if (t == null)
                return;
            using (PrintDocument pd = CreatePrintDocument(t.DsHandle))
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                dlg.Document = pd;
                try
                {
                    // The preview calls the same PrintPage handler, so it paginates exactly as a
                    // real print does.
                    dlg.ShowDialog(this);
                }
                catch (InvalidPrinterException ee)
                {
                    msg.DrawMessage(ee.Message);
                }
            }
        }

        #endregion

        #region 全設定

        // 計測データセットのグラフパネル設定ファイル (設定ファイル名_NN.txt)
        static string GPanelConfigFileName(string fname, int k)
        {
            // The extension is replaced by a two-digit panel number. For example, setup.lbd with
            // panel 3 gives setup_03.txt.
            return Path.ChangeExtension(fname, null) + "_" + k.ToString("00") + ".txt";
        }

        private void mnuConfigSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = CONFIG_FILTER;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                SaveConfigFile(dlg.FileName);
            }
        }

        internal void SaveConfigFile(string fname)
        {
            int k;
            int ds = clsDataset.CurAdDsHandle;

            DaqControl.SaveFileAllConfig(fname);
            // Covers primary and secondary panels, so GpanelHandle must hold GPanelNum +
            // GPanelNum2 entries. Panels of other datasets are not saved.
            for (k = 0; k < clsDataset.Datasets[ds].GPanelNum + clsDataset.Datasets[ds].GPanelNum2; k++)
                GraphCom.SaveGPanelConfig(clsDataset.Datasets[ds].GpanelHandle[k], GPanelConfigFileName(fname, k));
            msg.DrawMessage("全設定保存 " + fname);
        }

        private void mnuConfigLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = CONFIG_FILTER;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                LoadConfigFile(dlg.FileName);
            }
        }

        internal bool LoadConfigFile(string fname)
        {
            int k;
            int ds = clsDataset.CurAdDsHandle;

            // If the main file fails, the method returns before any panel file is read and before
            // the tab is rebuilt.
            if (DaqControl.LoadFileAllConfig(fname) == false)
            {
                msg.DrawMessage("全設定を読み込めませんでした " + fname);
                return false;
            }
            for (k = 0; k < clsDataset.Datasets[ds].GPanelNum + clsDataset.Datasets[ds].GPanelNum2; k++)
                GraphCom.LoadGPanelConfig(clsDataset.Datasets[ds].GpanelHandle[k], GPanelConfigFileName(fname, k));
            // パネルのグラフ数が変わるのでタブを作り直す
            RebuildDatasetTab(FindDatasetTab(ds));
            msg.DrawMessage("全設定読込 " + fname);
            return true;
        }

        #endregion

        #region ログ設定

        private void mnuLog_DropDownOpening(object sender, EventArgs e)
        {
            mnuLogSaveOn.Checked = clsComBase.ComBaseConfig.LogMessageSaveOn;
        }

        internal void mnuLogLineUp_Click(object sender, EventArgs e)
        {
            msg.ChangeLineNum(1);
        }

        internal void mnuLogLineDown_Click(object sender, EventArgs e)
        {
            msg.ChangeLineNum(-1);
        }

        internal void mnuLogSaveOn_Click(object sender, EventArgs e)
        {
            // The new state is applied to the message window and saved to the common config at
            // once, so it carries over to the next run.
            bool b = !clsComBase.ComBaseConfig.LogMessageSaveOn;
            clsComBase.ComBaseConfig.LogMessageSaveOn = b;
            msg.ChangeSaveOn(b);
            clsComBase.SaveComBaseConfig();
            if (b)
                msg.DrawMessage("ログ保存 ON " + clsComBase.LogFolder);
            else
                msg.DrawMessage("ログ保存 OFF");
        }

        private void mnuLogFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = clsComBase.LogFolder;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                SetLogFolder(dlg.SelectedPath);
            }
        }

        internal void SetLogFolder(string folder)
        {
            // The folder is saved with the common config immediately, without checking that it
            // exists.
            clsComBase.LogFolder = folder;
            clsComBase.SaveComBaseConfig();
            msg.DrawMessage("ログフォルダ " + folder);
        }

        #endregion

        #region ゼロ点補正

        // 直前の計測データの平均を各ADチャンネルのオフセットにする (次の計測から有効)
        internal void mnuZero_Click(object sender, EventArgs e)
        {
            // Uses the AD dataset's channel group, which holds the last measurement's data,
            // whichever tab is selected.
            DaqControl.SetZeroBaseScaling(clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle);
            msg.DrawMessage("ゼロ点補正を設定しました");
        }

        internal void mnuZeroReset_Click(object sender, EventArgs e)
        {
            // Clears the zero offsets and then switches off scaling on all channels.
            DaqControl.ResetZeroBaseScaling();
            DaqControl.OffAllChannelScaling();
            msg.DrawMessage("ゼロ点補正をリセットしました");
        }

        #endregion
    }
}
