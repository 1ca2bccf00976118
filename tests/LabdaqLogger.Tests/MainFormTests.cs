/*
 * These tests drive the main form through its layout, a full measurement run, pause/resume/stop,
 * and auto-save to a missing folder. Each test first sets the shared static configuration it
 * relies on, such as the sample count and the auto-save settings. NewForm shows a form that has
 * finished its first messages. Measure starts a run and pumps the message loop until the refresh
 * timer turns off, which is how the tests detect that a run has ended. The "static" collection
 * keeps these tests from running in parallel with other tests that use the same statics.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    // The form as Program.Main builds it, on the device stand-in. HOME must be a temp dir (the
    // program writes Documents-like folders under it).
    [Collection("static")]
    public class MainFormTests
    {
        // Also used by MainForm2Tests and MainForm3Tests.
        internal static fmMain NewForm()
        {
            LabdaqLogger.clsMain.SelectModel();
            for (int cg = 0; cg < MsrChannel.CHANNELGROUP_MAX; cg++)
                MsrChannel.GDataChannel[cg].Enable = false;                 // as in a new process
            fmMain f = new fmMain();
            f.Show();
            // Pumping once lets the form's load and layout messages run, so callers can read sizes
            // and controls straight away.
            Application.DoEvents();
            return f;
        }

        // Start, then pump messages until the form has handled the end of the run.
        internal static void Measure(fmMain f, int sampleNum)
        {
            TlDevice.BoardConfig.SampleNum = sampleNum;
            f.btnStart_Click(null, EventArgs.Empty);
            // The form's message text is the failure message, so a refused start shows its reason.
            Assert.True(f.tmrRefresh.Enabled, f.txtMessage.Text);
            // The 20-second limit stops a run that never ends from hanging the test; the assert
            // below then fails instead.
            DateTime limit = DateTime.Now.AddSeconds(20);
            while (f.tmrRefresh.Enabled && DateTime.Now < limit)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.False(f.tmrRefresh.Enabled, "run did not end");
        }

        /// <summary>
        /// Renders the control into a PNG byte array through its own painting, so two display
        /// states can be compared as data.
        /// </summary>
        static byte[] Snap(Control c)
        {
            using (Bitmap b = new Bitmap(c.Width, c.Height))
            using (MemoryStream ms = new MemoryStream())
            {
                c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
                b.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        [Fact]
        public void Start_LaysOutFourGraphsBesideTheDigitalPanel()
        {
            using (fmMain f = NewForm())
            {
                Assert.Equal("PC計測システム LabdaqLoggerT724 Ver1.1.13 -2023/09/26", f.Text);
                Assert.False(f.pnlTitle.Visible);
                Assert.Equal(1, f.tabMain.TabPages.Count);
                fmMain.clsDsTab t = f.DsTabs[clsDataset.CurAdDsHandle];
                Assert.Equal(clsDataset.CurAdDsHandle, t.DsHandle);
                Assert.Equal(1, t.DigitalNum);
                GPanelCtrl2 d = t.Digitals[0];
                Assert.Equal(4, t.GraphCtrlNum);
                for (int i = 0; i < 4; i++)
                {
                    GraphCtrl g = t.GraphCtrls[i];
                    Assert.Equal(i, g.grcon.LgYChannel[0]);               // window i shows channel i
                    Assert.Equal(0, g.Left);
                    Assert.Equal(i * g.Height, g.Top);                     // 1 x 4, stacked
                    Assert.Equal(t.GPanels[0].ClientSize.Width, g.Width);
                }
                // digital panel 20 %, graphs 80 % of the tab
                Assert.Equal(t.Page.ClientSize.Width / 5, d.Width, 1.0);
                Assert.Equal(d.Right, t.GPanels[0].Left, 1.0);

                int w = t.GraphCtrls[0].Width;
                f.Width += 200;
                Application.DoEvents();
                // The graphs get 80 % of the extra width: 200 × 0.8 = 160. The 2-pixel tolerance
                // covers rounding in both splits.
                Assert.Equal(w + 160, t.GraphCtrls[0].Width, 2.0);
                f.Close();
            }
        }

        [Fact]
        public void Measurement_EndsWithDataInTheAdGroupAndOnTheDigitalPanel()
        {
            using (fmMain f = NewForm())
            {
                clsSaveDataFile.AutoSaveConfig.SaveOn = false;
                PictureBox pb = (PictureBox)f.DsTabs[clsDataset.CurAdDsHandle].Digitals[0].Controls[0];
                // Base64 strings let the assert compare the two images by content, not by array
                // reference.
                string before = Convert.ToBase64String(Snap(pb));

                Measure(f, 300);

                Assert.Equal(DaqControl.enumMsrStatus.SampleEnd, DaqControl.MsrStatus());
                Assert.Contains("計測正常終了しました", f.txtMessage.Text);
                int cg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
                // At least the requested 300 samples must arrive; up to 400 is accepted, so an
                // overshoot past the end of the run does not fail the test.
                Assert.InRange(MsrChannel.DataChannel[cg, 0].DataNum, 300, 400);
                Assert.True(MsrChannel.DataChannel[cg, 0].DataDbl[50] > MsrChannel.DataChannel[cg, 0].DataDbl[0]);   // a signal, not a constant
                Assert.NotEqual(before, Convert.ToBase64String(Snap(pb)));      // the newest values are drawn
                f.Close();
            }
        }

        // Pumps the form's messages for the given time.
        static void Pump(int ms)
        {
            DateTime limit = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < limit)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// This count is static because the handler is static; the pause test resets it before the
        /// window it measures.
        /// </summary>
        static int paintCount;

        static void CountPaint(object sender, PaintEventArgs e)
        {
            paintCount++;
        }

        [Fact]
        public void Pause_FreezesTheDisplayWhileDataKeepComing_StopEndsTheRunEarly()
        {
            using (fmMain f = NewForm())
            {
                clsSaveDataFile.AutoSaveConfig.SaveOn = false;
                // 60000 samples is far more than the test's short pumps can collect, so the run is
                // still going when pause is pressed. Stop must then end it early, as checked at
                // the end.
                TlDevice.BoardConfig.SampleNum = 60000;
                int cg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
                PictureBox pb = (PictureBox)f.DsTabs[clsDataset.CurAdDsHandle].Digitals[0].Controls[0];
                pb.Paint += new PaintEventHandler(CountPaint);
                f.btnStart_Click(null, EventArgs.Empty);
                Pump(300);

                f.btnPause_Click(null, EventArgs.Empty);
                Assert.Equal("再開", f.btnPause.Text);
                // This short pump lets paints queued before the pause finish before the counter is
                // zeroed, so they are not counted as paints during the freeze.
                Pump(100);
                paintCount = 0;
                int n = MsrChannel.DataChannel[cg, 0].DataNum;
                Pump(400);
                Assert.True(MsrChannel.DataChannel[cg, 0].DataNum > n);        // data keep coming
                Assert.Equal(0, paintCount);                                    // the display is frozen

                f.btnPause_Click(null, EventArgs.Empty);
                Pump(400);
                Assert.Equal("一時停止", f.btnPause.Text);
                Assert.True(paintCount > 0);

                f.btnStop_Click(null, EventArgs.Empty);
                DateTime limit = DateTime.Now.AddSeconds(10);
                // Stopping is not immediate, so the test pumps in 10 ms steps until the refresh
                // timer turns off, for at most 10 seconds.
                while (f.tmrRefresh.Enabled && DateTime.Now < limit)
                    Pump(10);
                Assert.False(f.tmrRefresh.Enabled);
                Assert.Equal(DaqControl.enumMsrStatus.SampleStop, DaqControl.MsrStatus());
                Assert.True(MsrChannel.DataChannel[cg, 0].DataNum < 60000);
                f.Close();
            }
        }

        [Fact]
        public void AutoSave_ToAMissingFolder_SaysSoAndWritesNothing()
        {
            // The GUID suffix gives a folder name that does not exist, so auto-save has to report
            // it missing.
            string dir = Path.Combine(Path.GetTempPath(), "fmMainAutoSave" + Guid.NewGuid().ToString("N"));
            using (fmMain f = NewForm())
            {
                clsSaveDataFile.AutoSaveConfig.SaveOn = false;
                clsSaveDataFile.AutoSaveConfig.SaveFolder = dir;
                f.mnuAutoSaveOn.PerformClick();
                f.mnuAutoSaveType.DropDownItems[0].PerformClick();              // csv
                Assert.True(clsSaveDataFile.AutoSaveConfig.SaveOn);

                Measure(f, 300);

                Assert.Contains("自動保存フォルダがありません " + dir, f.txtMessage.Text);
                // The folder must still be absent, so auto-save did not create it to save into.
                Assert.False(Directory.Exists(dir));
                // Auto-save is turned off again so later tests sharing these statics do not start
                // with it on.
                clsSaveDataFile.AutoSaveConfig.SaveOn = false;
                f.Close();
            }
        }
    }
}
