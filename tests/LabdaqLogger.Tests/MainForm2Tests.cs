/*
 * Drives the main form's data-file, dataset, sheet, print, configuration, log and zero-point menus
 * by calling their handlers and public methods directly, with file names passed in place of
 * dialogs. Each test builds a form through MainFormTests.NewForm, often runs a short measurement,
 * and then checks the static tables in clsDataset, MsrChannel, GraphCom and TlDevice together with
 * the form's tabs. Every instance owns a temporary directory that the constructor creates and
 * Dispose deletes with its contents, so files from one test never reach another. The "static"
 * collection keeps these tests from running in parallel with others that share those tables.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    // The main form's menus for data files, datasets, sheet, print, configuration, log settings and
    // zero-point (fmMain.DataMenus.cs), on the device stand-in. File names are given as the dialogs would.
    // Printing under Mono needs an installed (CUPS) printer; without one PageSettings throws
    // InvalidPrinterException.
    [Collection("static")]
    public class MainForm2Tests : IDisposable
    {
        /// <summary>
        /// The log and configuration files are read back in Shift_JIS, and the hand-written CSV
        /// files use it too, so their Japanese text compares as written.
        /// </summary>
        static Encoding SJis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own directory name from
        /// a fresh Guid.
        /// </summary>
        string dir = Path.Combine(Path.GetTempPath(), "fmMain2" + Guid.NewGuid().ToString("N"));

        public MainForm2Tests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Shares one form set-up with MainFormTests, so both classes start from the same device
        /// and dataset state.
        /// </summary>
        static fmMain NewForm()
        {
            return MainFormTests.NewForm();
        }

        /// <summary>
        /// A run that stops in any other status would leave half-filled buffers, so every caller
        /// here may rely on the samples being complete.
        /// </summary>
        static void Measure(fmMain f, int sampleNum)
        {
            MainFormTests.Measure(f, sampleNum);
            Assert.Equal(DaqControl.enumMsrStatus.SampleEnd, DaqControl.MsrStatus());
        }

        /// <summary>
        /// Each call returns a new name inside dir, so Dispose cleans it up along with the
        /// directory.
        /// </summary>
        string TempFile(string ext)
        {
            return Path.Combine(dir, Guid.NewGuid().ToString("N") + ext);
        }

        // A text data file as MsrFile writes it: one channel, no X column
        static void WriteCsv(string fname, double interval, double[] v)
        {
            // The header takes five lines: start time, interval, X-column flag, channel name and
            // unit. After them comes one line per sample, so two values give a seven-line file.
            string[] lines = new string[5 + v.Length];
            lines[0] = "StartTime,2024/01/01 00:00:00.000";
            // "R" round-trips the double, so the interval read back equals the one written.
            lines[1] = "Interval," + interval.ToString("R") + ",sec";
            lines[2] = "XData,0";
            lines[3] = "ch0";
            lines[4] = "V";
            for (int i = 0; i < v.Length; i++)
                lines[5 + i] = v[i].ToString("R");
            // The file is written in the same Shift_JIS encoding that the log and configuration
            // files are read in.
            File.WriteAllLines(fname, lines, SJis);
        }

        /// <summary>
        /// DataDbl is the whole buffer, and only its first DataNum entries hold samples. The copy
        /// therefore stops there, and the lengths compared later are sample counts rather than
        /// buffer sizes.
        /// </summary>
        static double[] Values(int cg, int ch)
        {
            double[] v = new double[MsrChannel.DataChannel[cg, ch].DataNum];
            Array.Copy(MsrChannel.DataChannel[cg, ch].DataDbl, v, v.Length);
            return v;
        }

        // the mean of the first n samples
        static double Mean(int cg, int ch, int n)
        {
            // n must be at least 1 and no more than the buffer holds; with n = 0 the result is
            // NaN.
            double sum = 0;
            for (int i = 0; i < n; i++)
                sum += MsrChannel.DataChannel[cg, ch].DataDbl[i];
            return sum / n;
        }

        [Fact]
        public void SavedCsv_OpensAsANewTabWhoseGroupHoldsTheFilesValues()
        {
            string file = TempFile(".csv");
            using (fmMain f = NewForm())
            {
                Measure(f, 300);
                int ad = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
                // Type 0 is the text format, which OpenDataFile reads back as a DSTYPE_TEXT
                // dataset.
                Assert.True(f.SaveDataFile(clsDataset.CurAdDsHandle, file, 0));

                // Opening adds the dataset in a new tab and selects it. The test then compares its
                // graph count and its cursor range, which equals the sample count.
                int ds = f.OpenDataFile(file);

                Assert.Equal(clsDataset.DSTYPE_TEXT, clsDataset.Datasets[ds].DataType);
                fmMain.clsDsTab t = f.FindDatasetTab(ds);
                Assert.Same(t.Page, f.tabMain.SelectedTab);
                Assert.Equal(4, t.GraphCtrlNum);
                Assert.Equal(MsrChannel.DataChannel[ad, 0].DataNum, t.GraphCtrls[0].grcon.CursorMax);   // a click sets a cursor
                int cg = clsDataset.Datasets[ds].ChannelGroupHandle;
                Assert.Equal(MsrChannel.GDataChannel[ad].ChannelNum, MsrChannel.GDataChannel[cg].ChannelNum);
                double[] a = Values(ad, 0), b = Values(cg, 0);
                Assert.Equal(a.Length, b.Length);
                for (int i = 0; i < a.Length; i++)
                    Assert.Equal(a[i], b[i], 1e-6);
                f.Close();
            }
        }

        [Theory]
        [InlineData(1, ".dat")]
        [InlineData(2, ".mat")]
        [InlineData(4, ".bin")]
        public void SaveDataFile_WritesTheDataset_ThatOpensAgainWithEqualValues(int type, string ext)
        {
            string file = TempFile(ext);
            using (fmMain f = NewForm())
            {
                Measure(f, 300);
                int ad = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;

                // The three file types go through the same save and open path, and each must keep
                // the channel count, the interval to 12 digits and every sample.
                Assert.True(f.SaveDataFile(clsDataset.CurAdDsHandle, file, type));

                int cg = clsDataset.Datasets[f.OpenDataFile(file)].ChannelGroupHandle;
                Assert.Equal(MsrChannel.GDataChannel[ad].ChannelNum, MsrChannel.GDataChannel[cg].ChannelNum);
                Assert.Equal(MsrChannel.GDataChannel[ad].Interval, MsrChannel.GDataChannel[cg].Interval, 12);
                for (int ch = 0; ch < MsrChannel.GDataChannel[ad].ChannelNum; ch++)
                {
                    // LabChart rows hold every channel, so an empty channel comes back as zeros
                    double[] a = Values(ad, ch), b = Values(cg, ch);
                    // b may be longer than a, as the existing comment explains, so only a's length
                    // is compared.
                    Assert.True(b.Length >= a.Length);
                    for (int i = 0; i < a.Length; i++)
                        Assert.Equal(a[i], b[i], 1e-6);
                }
                f.Close();
            }
        }

        [Fact]
        public void OpenDataFile_Unreadable_GivesAMessageAndNoTab()
        {
            string file = TempFile(".csv");
            File.WriteAllText(file, "no data\r\n");
            using (fmMain f = NewForm())
            {
                // The -1 handle signals failure. Only the A/D tab stays, and the reason is shown
                // in txtMessage.
                Assert.Equal(-1, f.OpenDataFile(file));
                Assert.Equal(1, f.tabMain.TabPages.Count);
                Assert.Contains("読み込めませんでした", f.txtMessage.Text);
                f.Close();
            }
        }

        [Fact]
        public void Dataset_RecomputeRereadsTheFile_DeleteRemovesItsTab_ButNotTheAdTab()
        {
            string file = TempFile(".csv");
            WriteCsv(file, 0.001, new[] { 1.5, 2.5 });
            using (fmMain f = NewForm())
            {
                int ds = f.OpenDataFile(file);
                int cg = clsDataset.Datasets[ds].ChannelGroupHandle;
                // The file is rewritten after opening, so the update can only pass by reading the
                // file again rather than keeping the first values.
                WriteCsv(file, 0.001, new[] { 7.0, 8.0 });

                f.mnuDsUpdate_Click(null, EventArgs.Empty);
                Assert.Equal(new[] { 7.0, 8.0 }, Values(cg, 0));

                f.mnuDsDelete_Click(null, EventArgs.Empty);
                Assert.Null(f.FindDatasetTab(ds));
                // A DataType of -1 marks the dataset slot as free after deletion.
                Assert.Equal(-1, clsDataset.Datasets[ds].DataType);
                Assert.Equal(1, f.tabMain.TabPages.Count);

                // The A/D tab is selected so that the second delete targets it. That dataset is
                // refused and its tab is kept.
                f.tabMain.SelectedIndex = 0;
                f.mnuDsDelete_Click(null, EventArgs.Empty);
                Assert.NotNull(f.FindDatasetTab(clsDataset.CurAdDsHandle));
                Assert.Contains("削除できません", f.txtMessage.Text);
                f.Close();
            }
        }

        [Fact]
        public void Sheet_ShowsTheCurrentDatasetAndATextFile()
        {
            string file = TempFile(".csv");
            WriteCsv(file, 0.5, new[] { 1.5, 2.5 });
            using (fmMain f = NewForm())
            {
                f.OpenDataFile(file);

                f.mnuSheet_Click(null, EventArgs.Empty);
                SheetCtrl s = (SheetCtrl)f.OwnedForms[f.OwnedForms.Length - 1].Controls[0];
                // Cells are addressed as (column, row). Row 0 holds the channel names, with column
                // 0 left for time.
                Assert.Equal("ch0", s.GetCellData(1, 0));
                // Row 3 is the second sample. Its time is 1 × 0.5 s, shown as 0.500000 in column
                // 0, and its value 2.5 appears in column 1.
                Assert.Equal("0.500000", s.GetCellData(0, 3));
                Assert.Equal("2.500000", s.GetCellData(1, 3));

                SheetCtrl s2 = f.ShowTextFileSheet(file);
                Assert.Equal("StartTime", s2.GetCellData(0, 0));
                // The raw-text sheet puts one file line per row in column 0, so row 6 is the
                // second value line, unformatted as "2.5".
                Assert.Equal("2.5", s2.GetCellData(0, 6));
                f.Close();
            }
        }

        [Fact]
        public void PrintPreview_PreviewsAsManyPagesAsPrintGraphCounts()
        {
            string file = TempFile(".csv");
            double[] v = new double[600];
            for (int i = 0; i < v.Length; i++)
                v[i] = Math.Sin(i * 0.1);
            WriteCsv(file, 0.1, v);
            using (fmMain f = NewForm())
            {
                int ds = f.OpenDataFile(file);
                using (PrintDocument pd = f.CreatePrintDocument(ds))
                {
                    PreviewPrintController pc = new PreviewPrintController();
                    pd.PrintController = pc;
                    // PreviewPrintController renders the pages into memory, so no printer output
                    // is produced.
                    pd.Print();
                    // Mono leaves PageSettings.PrintableArea empty, so there PageMax comes out < 1
                    // and one page is printed; with a real page size 60 s at 1 s/div is 3 pages.
                    int pages = pc.GetPreviewPageInfo().Length;
                    Assert.Equal(Math.Max(clsPrintGraph.PageMax, 1), pages);
                    // PageCurrent ends on the last page printed, which equals the page count.
                    Assert.Equal(pages, clsPrintGraph.PageCurrent);
                }
                f.Close();
            }
        }

        [Fact]
        public void Config_SavedChangedAndLoadedBack_RestoresSampleNumAndRebuildsTheTab()
        {
            string file = TempFile(".lbd");
            using (fmMain f = NewForm())
            {
                int gp = clsDataset.Datasets[clsDataset.CurAdDsHandle].GpanelHandle[0];
                TlDevice.BoardConfig.SampleNum = 1234;
                // YNum is checked afterwards as the number of graphs in the rebuilt tab.
                GraphCom.GPanelConfig[gp].YNum = 2;
                f.SaveConfigFile(file);
                // Both values are changed after saving, so the load must restore them.
                TlDevice.BoardConfig.SampleNum = 5678;
                GraphCom.GPanelConfig[gp].YNum = 4;

                Assert.True(f.LoadConfigFile(file));

                Assert.Equal(1234, TlDevice.BoardConfig.SampleNum);
                Assert.Equal(2, f.FindDatasetTab(clsDataset.CurAdDsHandle).GraphCtrlNum);
                Assert.Same(f.FindDatasetTab(clsDataset.CurAdDsHandle).Page, f.tabMain.TabPages[0]);
                f.Close();
            }
        }

        [Fact]
        public void LogSettings_LogToFileInTheChosenFolderIsKept_AndLinesGrow()
        {
            using (fmMain f = NewForm())
            {
                string old = clsComBase.LogFolder;
                // Logging is switched off first if it is on, because the menu toggles the setting
                // and the next click must turn it on.
                if (clsComBase.ComBaseConfig.LogMessageSaveOn)
                    f.mnuLogSaveOn_Click(null, EventArgs.Empty);
                f.SetLogFolder(dir);

                f.mnuLogSaveOn_Click(null, EventArgs.Empty);

                // Turning logging on writes a line to LabdaqLog.txt in the chosen folder. It also
                // stores the folder and the switch in the system configuration file.
                Assert.Contains("ログ保存 ON", File.ReadAllText(Path.Combine(dir, "LabdaqLog.txt"), SJis));
                string sys = File.ReadAllText(Path.Combine(clsComBase.SystemFolder, clsComBase.SYSTEM_CONF_FNAME), SJis);
                Assert.Contains("LogFolder:" + dir, sys);
                Assert.Contains("LogSaveOn:True", sys);

                int h = f.txtMessage.Height;
                // One click on LineUp must make the message box taller.
                f.mnuLogLineUp_Click(null, EventArgs.Empty);
                Assert.True(f.txtMessage.Height > h);

                // Logging and the old folder are put back, because both settings live in shared
                // static and system-file state.
                f.mnuLogSaveOn_Click(null, EventArgs.Empty);
                f.SetLogFolder(old);
                f.Close();
            }
        }

        [Fact]
        public void ZeroPoint_CentresTheNextRunOnZero_ResetUndoesIt()
        {
            using (fmMain f = NewForm())
            {
                int cg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
                Measure(f, 300);
                double m0 = Mean(cg, 0, 300);
                // The first run must have a visible offset, or the zero-point step below could not
                // show any effect.
                Assert.True(Math.Abs(m0) > 0.05, m0.ToString());

                f.mnuZero_Click(null, EventArgs.Empty);
                Measure(f, 300);
                // After mnuZero the next run's mean is corrected to 0 within three decimals, and
                // mnuZeroReset brings back the uncorrected m0.
                Assert.Equal(0.0, Mean(cg, 0, 300), 3);

                f.mnuZeroReset_Click(null, EventArgs.Empty);
                Measure(f, 300);
                Assert.Equal(m0, Mean(cg, 0, 300), 3);
                f.Close();
            }
        }
    }
}
