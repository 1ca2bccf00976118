/*
 * Exercises the main form's analysis menus (function generator, sample data, filter, integral and
 * FFT), its formula channels, the digital panel's menu and separate window, and the time axis with
 * its cursor and scroll bar. Most tests generate a known signal with the function generator and
 * select its dataset as the analysis input. They then run a menu handler and compare the resulting
 * channel with a value worked out from the signal by hand. Private menu items and graph handlers
 * are reached through reflection so they run as a user's click would. The state is held in static
 * tables shared across the collection, so the formula test restores its switches in a finally
 * block.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    // Analysis datasets, formula channels, the detached digital panel and the time axis of the
    // main form, on the device stand-in.
    [Collection("static")]
    public class MainForm3Tests
    {
        /// <summary>
        /// The generator is reset after the form is built, so every test starts from the same
        /// signal settings whatever an earlier test changed.
        /// </summary>
        static fmMain NewForm()
        {
            fmMain f = MainFormTests.NewForm();
            clsDataset.CurFuncGen.Initial();                 // sine 10 Hz, 10 s @ 1 kHz, ±10
            return f;
        }

        // The function generator's dataset, picked as the analysis input
        static double[] GenerateInput(fmMain f)
        {
            // The menu creates or refreshes the generator's dataset from the current
            // FuncGenConfig.
            f.mnuFuncGen_Click(null, EventArgs.Empty);
            int ds = clsDataset.CurFuncGenDsHandle;
            // The loop finds the generator's handle in inputDsList and selects the same index in
            // cmbInputDs. If the handle is missing, the selection stays as it was.
            for (int i = 0; i < f.inputDsList.Length; i++)
            {
                if (f.inputDsList[i] == ds)
                    f.cmbInputDs.SelectedIndex = i;
            }
            return Values(clsDataset.Datasets[ds].ChannelGroupHandle, 0);
        }

        static double[] Values(int cg, int ch)
        {
            double[] v = new double[MsrChannel.DataChannel[cg, ch].DataNum];
            Array.Copy(MsrChannel.DataChannel[cg, ch].DataDbl, v, v.Length);
            return v;
        }

        /// <summary>
        /// v must hold at least one value, since v[0] is read before the loop.
        /// </summary>
        static double Max(double[] v)
        {
            double m = v[0];
            for (int i = 1; i < v.Length; i++)
                m = Math.Max(m, v[i]);
            return m;
        }

        static double Min(double[] v)
        {
            double m = v[0];
            for (int i = 1; i < v.Length; i++)
                m = Math.Min(m, v[i]);
            return m;
        }

        /// <summary>
        /// Looks up the named private instance field, casts it to a menu item and clicks it.
        /// DoEvents then lets queued window messages run before the caller checks the result. A
        /// misspelt field name gives a null and a NullReferenceException.
        /// </summary>
        static void Click(object control, string field)
        {
            ((ToolStripMenuItem)control.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control)).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void FuncGenAndSampleData_OpenDatasetsOfTheirSignals()
        {
            using (fmMain f = NewForm())
            {
                clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = 2.0;
                clsDataset.CurFuncGen.FuncGenConfig.SamplingFreq = 500.0;
                clsDataset.CurFuncGen.FuncGenConfig.SignalBaseFreq = 5.0;
                clsDataset.CurFuncGen.FuncGenConfig.MaxAmplitude = 3.0;
                clsDataset.CurFuncGen.FuncGenConfig.MinAmplitude = -3.0;

                double[] v = GenerateInput(f);

                int ds = clsDataset.CurFuncGenDsHandle;
                Assert.Same(f.FindDatasetTab(ds).Page, f.tabMain.SelectedTab);
                Assert.Equal("Signal Gen", f.tabMain.SelectedTab.Text);
                // 2 s at 500 Hz gives 1000 samples, and the amplitude settings bound them to ±3.
                Assert.Equal(1000, v.Length);
                Assert.Equal(3.0, Max(v), 6);
                Assert.Equal(-3.0, Min(v), 6);

                // a base frequency above half the sampling frequency gives no signal
                clsDataset.CurFuncGen.FuncGenConfig.SignalBaseFreq = 300.0;
                // 300 Hz is above 500 / 2 = 250 Hz, so the generated channel has no samples.
                Assert.Empty(GenerateInput(f));

                // サンプルデータ: sine, square, triangle, sawtooth at 5 Hz, 2 s @ 1 kHz
                f.mnuSample_Click(null, EventArgs.Empty);
                Assert.Equal("サンプルデータ", f.tabMain.SelectedTab.Text);
                int cg = clsDataset.Datasets[f.CurrentDsTab().DsHandle].ChannelGroupHandle;
                Assert.Equal(4, MsrChannel.GDataChannel[cg].ChannelNum);
                double[] sine = Values(cg, 0);
                // 2 s at 1 kHz gives 2000 samples. At 5 Hz one period is 1000 / 5 = 200 samples,
                // so the peak falls at sample 50.
                Assert.Equal(2000, sine.Length);
                Assert.Equal(Max(sine), sine[50], 6);                       // a quarter period
                Assert.Equal(sine[0], sine[200], 6);                        // one period
                // Channel 1 is named after entry 2 of SignalTypeName, so the channel order follows
                // that table.
                Assert.Equal(clsDataset.CurFuncGen.SignalTypeName[2], MsrChannel.DataChannel[cg, 1].Name);
                f.Close();
            }
        }

        [Fact]
        public void Filter_OfAStep_RisesSmoothlyToTheStepValue()
        {
            using (fmMain f = NewForm())
            {
                clsDataset.CurFuncGen.FuncGenConfig.SignalType = 9;         // step 0 -> 10
                double[] x = GenerateInput(f);

                f.mnuFilter_Click(null, EventArgs.Empty);                   // IIR LPF 20 Hz (InitialLabFilter)

                int ds = clsDataset.CurFilterDsHandle;
                Assert.Same(f.FindDatasetTab(ds).Page, f.tabMain.SelectedTab);
                double[] y = Values(clsDataset.Datasets[ds].ChannelGroupHandle, 0);
                Assert.Equal(x.Length, y.Length);
                // Near the start the output stays within ±1 of zero although the input is already
                // 10, showing that the filter starts from rest.
                Assert.InRange(y[2], -1.0, 1.0);                            // no jump
                // The last sample settles at the step value to one decimal.
                Assert.Equal(10.0, y[y.Length - 1], 1);                     // DC passes
                f.Close();
            }
        }

        [Fact]
        public void Integral_OfASine_HasAmplitudeAOver2PiF()
        {
            using (fmMain f = NewForm())
            {
                GenerateInput(f);                                           // 10 sin(2π 10 t)

                f.mnuIntegral_Click(null, EventArgs.Empty);                 // 速度 (IntegralMode 0)

                int cg = clsDataset.Datasets[clsDataset.CurIntegralDsHandle].ChannelGroupHandle;
                double[] v = Values(cg, 0);
                // The default generator gives 10 s at 1 kHz, which is 10000 samples.
                Assert.Equal(10000, v.Length);
                // m/s² in, cm/s out: 100 · 10 / (2π · 10)
                Assert.Equal(100.0 * 10.0 / (2 * Math.PI * 10.0), (Max(v) - Min(v)) / 2, 1);
                f.Close();
            }
        }

        [Fact]
        public void Fft_OfASine_PeaksAtItsFrequency()
        {
            using (fmMain f = NewForm())
            {
                clsDataset.CurFuncGen.FuncGenConfig.SignalBaseFreq = 50.0;
                GenerateInput(f);

                f.mnuFft_Click(null, EventArgs.Empty);

                int cg = clsDataset.Datasets[clsDataset.CurFftDsHandle].ChannelGroupHandle;
                double[] s = Values(cg, 0);
                int peak = 0;
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] > s[peak])
                        peak = i;
                }
                // In the FFT group, Interval is the width of one frequency bin. The index of the
                // largest bin times that width must round to 50 Hz.
                Assert.Equal(50.0, peak * MsrChannel.GDataChannel[cg].Interval, 0);
                f.Close();
            }
        }

        [Fact]
        public void FormulaChannels_AppearAndHoldTheComputedValuesAfterAMeasurement()
        {
            using (fmMain f = NewForm())
            {
                try
                {
                    // Auto-save is turned off so the measurements write no files.
                    clsSaveDataFile.AutoSaveConfig.SaveOn = false;
                    DaqControl.ArOperationChannelNum = 1;                  // as a configuration file sets them
                    // Index 4 follows the four A/D channels, so the formula adds a fifth channel.
                    DaqControl.ArOperation[4] = "ch4 = 2.0*ch0 + 1.5";
                    DaqControl.ArOperationName[4] = "AP00";
                    DaqControl.ArOperationUnit[4] = "Volt";
                    // The menu toggles formula channels: this call adds channel 4 named AP00, and
                    // the call after the run removes it again.
                    f.mnuArOperation_Click(null, EventArgs.Empty);
                    int cg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
                    Assert.Equal(5, MsrChannel.GDataChannel[cg].ChannelNum);
                    Assert.Equal("AP00", MsrChannel.DataChannel[cg, 4].Name);

                    MainFormTests.Measure(f, 200);

                    double[] x = Values(cg, 0), y = Values(cg, 4);
                    Assert.True(x.Length >= 200);
                    Assert.Equal(x.Length, y.Length);
                    for (int i = 0; i < x.Length; i++)
                        Assert.Equal(2.0 * x[i] + 1.5, y[i], 9);
                    f.mnuArOperation_Click(null, EventArgs.Empty);
                    Assert.Equal(4, MsrChannel.GDataChannel[cg].ChannelNum);

                    // functions: a name inside a longer one, and two powers
                    DaqControl.ArOperation[4] = "ch4 = sin(ch0) + sinh(ch0) + powx(ch0, 2) + powx(2, 3)";
                    // sinh must not be read as sin, and powx(2, 3) must give 8.
                    f.mnuArOperation_Click(null, EventArgs.Empty);
                    MainFormTests.Measure(f, 200);
                    x = Values(cg, 0);
                    y = Values(cg, 4);
                    Assert.Equal(x.Length, y.Length);
                    for (int i = 0; i < x.Length; i++)
                        Assert.Equal(Math.Sin(x[i]) + Math.Sinh(x[i]) + x[i] * x[i] + 8.0, y[i], 9);
                    f.mnuArOperation_Click(null, EventArgs.Empty);
                }
                finally
                {
                    // The finally block runs even when an assertion fails, so later tests never
                    // start with formula channels on.
                    DaqControl.ArOperationOn = false;
                    DaqControl.ArOperationChannelNum = 0;
                }
                f.Close();
            }
        }

        [Fact]
        public void DigitalPanel_SettingsAndTheirLbgFile_AndItsOwnWindow()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lbg");
            using (fmMain f = NewForm())
            {
                fmMain.clsDsTab t = f.DsTabs[clsDataset.CurAdDsHandle];
                GPanelCtrl2 d = t.Digitals[0];
                // The digital panel's handle follows the graph panels, at index GPanelNum of
                // GpanelHandle.
                int gp = clsDataset.Datasets[t.DsHandle].GpanelHandle[clsDataset.Datasets[t.DsHandle].GPanelNum];

                // The next dialog is set to be confirmed with 40 entered, so the settings menu
                // below runs without user input.
                DialogTests.OkOnShow(2, 40);                                // 値の文字サイズ
                Click(d, "SetConfigToolStripMenuItem");                     // デジタル表示設定
                Assert.Equal(40, GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineSize);
                // what the save and load menus do with the file their dialogs give
                Assert.True(GraphCom.SaveGPanelConfigDigital(gp, file));
                // The size is changed between save and load, so the load must bring back 40 from
                // the file.
                GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineSize = 10;
                Assert.True(GraphCom.LoadGPanelConfigDigital(gp, file));
                Assert.Equal(40, GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineSize);
                File.Delete(file);

                // Detaching moves the digital panel into SubWindows[0] and records that index on
                // the dataset.
                Click(d, "OpenNewWindowToolStripMenuItem");                 // 別ウインドウにする

                Form w = f.SubWindows[0];
                Assert.NotNull(w);
                Assert.Equal(0, clsDataset.Datasets[t.DsHandle].SubWindowIndex);
                Assert.Equal(w.ClientSize.Width * 99 / 100, w.Controls[0].Width, 1.0);
                // While detached, the panel has zero width in the tab and the graph panel takes
                // the full client width.
                Assert.Equal(0, d.Width);                                    // the tab shows graphs only
                Assert.Equal(t.Page.ClientSize.Width, t.GPanels[0].Width, 1.0);

                // Closing the window clears the slot and sets SubWindowIndex back to -1. The panel
                // returns to a fifth of the tab width, with the graphs starting at its right edge.
                w.Close();
                Application.DoEvents();

                Assert.Null(f.SubWindows[0]);
                Assert.Equal(-1, clsDataset.Datasets[t.DsHandle].SubWindowIndex);
                Assert.Equal(t.Page.ClientSize.Width / 5, d.Width, 1.0);
                Assert.Equal(d.Right, t.GPanels[0].Left, 1.0);
                f.Close();
            }
        }

        [Fact]
        public void Graphs_FollowARun_ScrollToItsEnd_AndAClickSetsTheCursorOnASample()
        {
            using (fmMain f = NewForm())
            {
                Environment.SetEnvironmentVariable("TUSB0224ADM_SIGNAL", null);    // the stand-in's default signal
                fmMain.clsDsTab t = f.DsTabs[clsDataset.CurAdDsHandle];
                GraphCtrl g = t.GraphCtrls[2];
                // A click on graph 2 makes it the panel's current control and the form's current
                // graph.
                typeof(GraphCtrl).GetMethod("GrpPictureOnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { g.GrpPicture, EventArgs.Empty });
                Assert.Equal(2, GraphCom.GPanelConfig[g.GPanelNo].CurCtlNo);
                Assert.Same(g, f.CurrentGraph());

                // 200 ms/div: 10 divisions hold 2 s, the run is 2.5 s
                f.btnTimeZoomIn_Click(null, EventArgs.Empty);
                f.btnTimeZoomIn_Click(null, EventArgs.Empty);
                f.chkAutoScroll.Checked = false;
                MainFormTests.Measure(f, 2500);
                // With auto-scroll off, the view keeps its base at 0 even though the run passes
                // the 2 s window.
                Assert.Equal(0.0, t.GraphCtrls[0].grcon.BgLinearBaseValue);     // the view stays put
                f.chkAutoScroll.Checked = true;
                MainFormTests.Measure(f, 2500);
                g = t.GraphCtrls[0];
                double ms = g.grcon.BgLinearDivValue;                           // 200 ms
                // With auto-scroll on, the last sample at 2500 ms falls within the ten divisions
                // shown.
                Assert.InRange(2500.0, g.grcon.BgLinearBaseValue, g.grcon.BgLinearBaseValue + g.grcon.XDivNum * ms);   // the newest data in view

                // a left click in the plot moves cursor 0 to that sample (UNIT0-CH00: 1.0 sin(2π 5 t))
                Rectangle rc = g.GrpPicture.ClientRectangle;
                // A left press at the plot's centre moves cursor 0 to the sample under the
                // pointer.
                typeof(GraphCtrl).GetMethod("GrpPictureOnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { g.GrpPicture, new MouseEventArgs(MouseButtons.Left, 1, rc.Width / 2, rc.Height / 2, 0) });
                int cg = g.GChannelNo, pos = g.grcon.CursorPosition1;
                // The cursor must land strictly inside the data, neither on the first nor on the
                // last sample.
                Assert.InRange(pos, 1, MsrChannel.DataChannel[cg, 0].DataNum - 2);
                Assert.Equal(Math.Sin(2 * Math.PI * 5 * pos * MsrChannel.GDataChannel[cg].Interval), MsrChannel.DataChannel[cg, 0].DataDbl[pos], 3);
                Assert.True(f.txtCursor.Visible);
                // The second line of the cursor text carries the sample's value for channel 0.
                Assert.Contains(MsrChannel.GetChannelYDataText(cg, 0, pos, false), f.txtCursor.Text.Split('\n')[1]);

                // the scroll bar reaches the last data and moves every graph
                f.hsbTime_Scroll(null, new ScrollEventArgs(ScrollEventType.ThumbPosition, f.hsbTime.Maximum));
                Assert.True((f.hsbTime.Maximum + g.grcon.XDivNum) * ms > 2500.0);     // with no range set the bar stays at 1
                for (int i = 0; i < t.GraphCtrlNum; i++)
                    Assert.Equal(f.hsbTime.Maximum, t.GraphCtrls[i].grcon.XDataDivPos);
                f.Close();
            }
        }
    }
}
