/*
 * Edits which channels of a group are drawn on the left axis, and each one's line color, width and
 * dash style. Each row starts from the draw entry its channel currently uses. On OK the checked
 * rows are written back compacted in channel order, so a channel's draw settings follow it to its
 * new list position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// 信号チャンネル表示設定：左軸に描くチャンネルと、各チャンネルの線の色・太さ・線種。
    /// The checked channels become LgYChannel[0..LgYChannelNum) in channel order, and the draw
    /// settings of a row go to LChannnelDraw at the same list position, which is what the graph
    /// and legend drawing index.
    /// </summary>
    public class fmSetGraphChannel : fmGraphSetting
    {
        private CheckBox[] chkChannel;
        private Button[] btnColor;
        private NumericUpDown[] nudSize;
        private ComboBox[] cmbStyle;

        public fmSetGraphChannel(int gp, int gr, int gch)
            : base(gp, gr, gch, "信号チャンネル表示設定")
        {
        }

        protected override void CreateControls()
        {
            int ch, pos;
            GraphDef.stChannelDraw draw;

            chkChannel = NewChannelChecks();
            btnColor = new Button[chkChannel.Length];
            nudSize = new NumericUpDown[chkChannel.Length];
            cmbStyle = new ComboBox[chkChannel.Length];
            for (ch = 0; ch < chkChannel.Length; ch++)
            {
                // 表示中のチャンネルはその表示位置の設定、それ以外はチャンネル番号位置の設定から始める
                pos = ListPos(ch);
                // Example: with list {2} and three channels, row 2 reads LChannnelDraw[0]. Rows 0
                // and 1 are not listed, so they read LChannnelDraw[0] and [1] by channel number.
                if (pos < 0)
                {
                    pos = ch;
                }
                draw = grcon.LChannnelDraw[pos];

                btnColor[ch] = NewColor(draw.LineColor);
                nudSize[ch] = NewNumber(1, 10, draw.LineSize);
                // 線種は DashStyle の順
                cmbStyle[ch] = NewCombo((int)draw.LineStyle, new string[] { "実線", "破線", "点線", "一点鎖線", "二点鎖線" });
                AddRow(new Control[] { chkChannel[ch], btnColor[ch], nudSize[ch], cmbStyle[ch] });
            }
        }

        protected override void StoreConfig()
        {
            int ch;
            int n = 0;

            for (ch = 0; ch < chkChannel.Length; ch++)
            {
                // n counts checked rows, which matches the list position StoreChannelList gives
                // the same channel. With rows 0 and 2 checked, the rows write LChannnelDraw[0] and
                // [1].
                if (chkChannel[ch].Checked)
                {
                    grcon.LChannnelDraw[n].LineColor = btnColor[ch].BackColor;
                    grcon.LChannnelDraw[n].LineSize = (int)nudSize[ch].Value;
                    grcon.LChannnelDraw[n].LineStyle = (GraphDef.enumLineStyle)cmbStyle[ch].SelectedIndex;
                    n++;
                }
            }
            // The list is rebuilt from the same check states as the draw entries, so both use one
            // order. Like the draw entries, it is written only here, on OK.
            StoreChannelList(chkChannel);
        }
    }
}
