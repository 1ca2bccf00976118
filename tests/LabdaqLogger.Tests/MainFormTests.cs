using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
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
            fmMain f = new fmMain();
            f.Show();
            Application.DoEvents();
            return f;
        }

        // Start, then pump messages until the form has handled the end of the run.
        internal static void Measure(fmMain f, int sampleNum)
        {
            TlDevice.BoardConfig.SampleNum = sampleNum;
            f.btnStart_Click(null, EventArgs.Empty);
            Assert.True(f.tmrRefresh.Enabled, f.txtMessage.Text);
            DateTime limit = DateTime.Now.AddSeconds(20);
            while (f.tmrRefresh.Enabled && DateTime.Now < limit)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.False(f.tmrRefresh.Enabled, "run did not end");
        }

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
                PictureBox pb = f.DsTabs[clsDataset.CurAdDsHandle].Digitals[0].Controls.OfType<PictureBox>().Single();
                byte[] before = Snap(pb);

                Measure(f, 300);

                Assert.Equal(DaqControl.enumMsrStatus.SampleEnd, DaqControl.MsrStatus());
                Assert.Contains("計測正常終了しました", f.txtMessage.Text);
                int cg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
                double[] v = MsrChannel.DataChannel[cg, 0].DataDbl.Take(MsrChannel.DataChannel[cg, 0].DataNum).ToArray();
                Assert.InRange(v.Length, 300, 400);
                Assert.True(v.Max() > v.Min());                             // a signal, not a constant
                Assert.False(before.SequenceEqual(Snap(pb)));               // the newest values are drawn
                f.Close();
            }
        }

        [Fact]
        public void AutoSaveOn_WritesTheRunAsCsv()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fmMainAutoSave" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (fmMain f = NewForm())
            {
                Array.Clear(MsrFile.SaveTextConfig.ChannelOn, 0, MsrFile.SaveTextConfig.ChannelOn.Length);   // as at program start
                clsSaveDataFile.AutoSaveConfig.SaveOn = false;
                clsSaveDataFile.AutoSaveConfig.SaveFolder = dir;
                f.mnuAutoSaveOn.PerformClick();
                f.mnuAutoSaveType.DropDownItems[0].PerformClick();              // csv
                Assert.True(clsSaveDataFile.AutoSaveConfig.SaveOn);

                Measure(f, 300);

                string file = Assert.Single(Directory.GetFiles(dir, "*.csv"));
                Assert.Contains(Path.GetFileName(file), f.txtMessage.Text);
                int cg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
                int n = MsrChannel.DataChannel[cg, 0].DataNum;
                string[] lines = File.ReadAllLines(file, Encoding.GetEncoding("Shift_JIS"));
                Assert.Equal(5 + n, lines.Length);                                   // 5 header lines, a row per sample
                string[] last = lines.Last().Split(',');
                Assert.Equal(MsrChannel.DataChannel[cg, 0].DataDbl[n - 1], double.Parse(last[last.Length - 4]), 1e-6);
                f.Close();
            }
            Directory.Delete(dir, true);
        }
    }
}
