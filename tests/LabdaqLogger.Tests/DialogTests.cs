/*
 * Exercises the graph setting dialogs against the shared static tables. Each test resets a
 * three-channel group and one graph entry, shows a dialog modeless, and changes its controls by
 * their add order. It then presses OK or Cancel and checks the shared entry. The last test goes
 * through a graph's menu handlers and uses a timer to press OK in the dialog they open.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    /// <summary>
    /// The tests change static tables, so they share one xUnit collection and do not run in
    /// parallel with its other tests.
    /// </summary>
    [Collection("static")]
    public class DialogTests
    {
        const int Gp = 31, Gr = 63, Cg = 0;

        // A fresh graph entry and a channel group of three channels.
        static void Setup()
        {
            // The entry is reset and only channel 0 is left in the left-axis list, so channels 1
            // and 2 start unchecked.
            MsrUnit.Initial();
            GraphCom.InitialGraphConfig(ref GraphCom.GraphConfig[Gp, Gr]);
            GraphCom.GraphConfig[Gp, Gr].LgYChannelNum = 1;
            GraphCom.GraphConfig[Gp, Gr].LgYChannel[0] = 0;
            MsrChannel.GDataChannel[Cg].ChannelNum = 3;
            for (int ch = 0; ch < 3; ch++)
            {
                MsrChannel.DataChannel[Cg, ch].Name = "CH" + ch;
            }
        }

        // The n-th control of the given type, in the order the dialog added them.
        static Control Nth(Form f, Type type, int n)
        {
            // Form.Controls keeps add order, and the dialogs add controls row by row, so index n
            // of a type is the n-th such control in the layout. Returns null if there are fewer.
            for (int k = 0; k < f.Controls.Count; k++)
            {
                if (type.IsInstanceOfType(f.Controls[k]))
                {
                    if (n == 0)
                        return f.Controls[k];
                    n--;
                }
            }
            return null;
        }

        // Checks channel 2 with width 4 and dotted lines, then presses OK or Cancel.
        static void EditChannelDialog(bool ok)
        {
            using (fmSetGraphChannel f = new fmSetGraphChannel(Gp, Gr, Cg))
            {
                // Show raises Load, which reads the entry and builds the controls. Index 2 of each
                // type is channel 2's row, and style index 2 is the dotted item.
                f.Show();
                ((CheckBox)Nth(f, typeof(CheckBox), 2)).Checked = true;
                ((NumericUpDown)Nth(f, typeof(NumericUpDown), 2)).Value = 4;
                ((ComboBox)Nth(f, typeof(ComboBox), 2)).SelectedIndex = 2;
                (ok ? f.AcceptButton : f.CancelButton).PerformClick();
                f.Close();
            }
        }

        [Fact]
        public void ChannelDialogOkListsCheckedChannelsWithTheirDrawAtTheirListPosition()
        {
            Setup();
            // Channel 2 was not listed, so its row started from LChannnelDraw[2]. That color must
            // move to list position 1.
            Color ch2Color = GraphCom.GraphConfig[Gp, Gr].LChannnelDraw[2].LineColor;

            EditChannelDialog(true);

            GraphDef.stGraphConfig g = GraphCom.GraphConfig[Gp, Gr];
            Assert.Equal(2, g.LgYChannelNum);
            Assert.Equal(0, g.LgYChannel[0]);
            Assert.Equal(2, g.LgYChannel[1]);
            // The graph draws list position n with LChannnelDraw[n].
            Assert.Equal(ch2Color, g.LChannnelDraw[1].LineColor);
            Assert.Equal(4, g.LChannnelDraw[1].LineSize);
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dot, (System.Drawing.Drawing2D.DashStyle)g.LChannnelDraw[1].LineStyle);
        }

        [Fact]
        public void ChannelDialogCancelChangesNothing()
        {
            Setup();
            Color col1 = GraphCom.GraphConfig[Gp, Gr].LChannnelDraw[1].LineColor;

            // Checking channel 2 and then cancelling must leave the list and the draw entries as
            // Setup made them.
            EditChannelDialog(false);

            GraphDef.stGraphConfig g = GraphCom.GraphConfig[Gp, Gr];
            Assert.Equal(1, g.LgYChannelNum);
            Assert.Equal(0, g.LgYChannel[0]);
            Assert.Equal(col1, g.LChannnelDraw[1].LineColor);
            Assert.Equal(1, g.LChannnelDraw[1].LineSize);
        }

        [Fact]
        public void LeftAxisOkSetsTheBaseAndDivisionTheGridCodePositionsFrom()
        {
            Setup();
            // This sets the data range the grid code reads. The dialog does not change it.
            GraphCom.GraphConfig[Gp, Gr].YLDataMax = 10;

            using (fmSetGraphWindowLeft f = new fmSetGraphWindowLeft(Gp, Gr, Cg))
            {
                f.Show();
                Nth(f, typeof(TextBox), 0).Text = "2";      // 1目盛りの値
                Nth(f, typeof(TextBox), 1).Text = "2";      // 下端の値
                f.AcceptButton.PerformClick();
                f.Close();
            }
            // What GraphCtrl runs after OK (the data range is left as set above).
            GraphCom.SetGraphGridControlItemByDiv(ref GraphCom.GraphConfig[Gp, Gr], Cg, GraphDef.enumGridClass.Left);
            GraphCom.MoveNearPositionGraphGridByInternalBase(ref GraphCom.GraphConfig[Gp, Gr], Cg, GraphDef.enumGridClass.Left);

            GraphDef.stGraphConfig g = GraphCom.GraphConfig[Gp, Gr];
            // Items from -4 in steps of 2; a base of 2 is division 3 and the 4-division centre is 6.
            Assert.Equal(-4, g.YLDataLinearStart, 6);
            Assert.Equal(3, g.YLDataDivPos);
            Assert.Equal(2, g.LgLinearBaseValue, 6);
            Assert.Equal(6, g.YLDataLinearMid, 6);
        }

        [Fact]
        public void RightAxisDialogWritesTheRightAxisOnly()
        {
            Setup();
            double leftDiv = GraphCom.GraphConfig[Gp, Gr].LgLinearDivValue;

            // In the right-axis dialog, the enable check is the first CheckBox and the mode combo
            // the first ComboBox, so index 0 reaches both. Mode index 1 is log.
            using (fmSetGraphWindowRight f = new fmSetGraphWindowRight(Gp, Gr, Cg))
            {
                f.Show();
                ((CheckBox)Nth(f, typeof(CheckBox), 0)).Checked = true;
                ((ComboBox)Nth(f, typeof(ComboBox), 0)).SelectedIndex = 1;
                Nth(f, typeof(TextBox), 0).Text = "0.5";
                f.AcceptButton.PerformClick();
                f.Close();
            }

            GraphDef.stGraphConfig g = GraphCom.GraphConfig[Gp, Gr];
            Assert.True(g.RgEnabled);
            Assert.Equal(GraphDef.enumGridMode.Log, g.RgMode);
            Assert.Equal(0.5, g.RgLinearDivValue, 6);
            // The left axis must keep its values, showing that StoreAxis wrote only the Rg fields.
            Assert.Equal(GraphDef.enumGridMode.Linear, g.LgMode);
            Assert.Equal(leftDiv, g.LgLinearDivValue, 6);
        }

        // Presses OK on the graph dialog once it is shown, after setting its number box no. box.
        static int okBox, okNumber;

        internal static void OkOnShow(int box, int number)
        {
            // A Windows Forms timer ticks through the UI message loop, so it can fire while the
            // handler is waiting on the dialog. okBox and okNumber are static, so one pending
            // press at a time.
            Timer tm = new Timer();
            okBox = box;
            okNumber = number;
            tm.Interval = 50;
            tm.Tick += new EventHandler(OkTimer_Tick);
            tm.Start();
        }

        static void OkTimer_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                fmGraphSetting d = Application.OpenForms[i] as fmGraphSetting;
                // AcceptButton is set only at the end of Load, so a non-null one means the
                // controls exist. The timer is stopped first, so OK is pressed once.
                if (d != null && d.AcceptButton != null)
                {
                    ((Timer)sender).Stop();
                    ((NumericUpDown)Nth(d, typeof(NumericUpDown), okBox)).Value = okNumber;
                    d.AcceptButton.PerformClick();
                }
            }
        }

        [Fact]
        public void GraphDialogs_StartFromWhatTheGraphHolds_AndOkKeepsItWithTheDialogsChange()
        {
            using (fmMain f = MainFormTests.NewForm())
            {
                GraphCtrl g = f.DsTabs[clsDataset.CurAdDsHandle].GraphCtrls[0];
                // 77 is set only on the graph's own grcon. Finding it afterwards in both the graph
                // and the shared entry shows that the dialog started from the graph's copy and OK
                // kept it.
                g.grcon.CursorPosition1 = 77;                   // held by the graph only, as a cursor drag leaves it
                OkOnShow(0, 6);                                 // 縦軸分割数

                // The menu handler is non-public, so it is reached through reflection with a null
                // sender.
                typeof(GraphCtrl).GetMethod("setGraphBaseToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(g, new object[] { null, EventArgs.Empty });

                Assert.Equal(6, g.grcon.YDivNum);
                Assert.Equal(77, g.grcon.CursorPosition1);
                Assert.Equal(77, GraphCom.GraphConfig[g.GPanelNo, g.GraphNo].CursorPosition1);

                OkOnShow(0, 5);                                 // 右軸 小数点以下の桁数
                typeof(GraphCtrl).GetMethod("setRightAxisToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(g, new object[] { null, EventArgs.Empty });

                Assert.Equal(5, g.grcon.RgLineaDrawDigits);
                // The cursor value must survive the second dialog as well, since that one also
                // starts from the graph's copy.
                Assert.Equal(77, g.grcon.CursorPosition1);
                f.Close();
            }
        }
    }
}
