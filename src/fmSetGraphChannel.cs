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
            chkChannel = NewChannelChecks();
            btnColor = new Button[chkChannel.Length];
            nudSize = new NumericUpDown[chkChannel.Length];
            cmbStyle = new ComboBox[chkChannel.Length];
            for (int ch = 0; ch < chkChannel.Length; ch++)
            {
                // 表示中のチャンネルはその表示位置の設定、それ以外はチャンネル番号位置の設定から始める
                int pos = ListPos(ch);
                GraphDef.stChannelDraw draw = grcon.LChannnelDraw[pos >= 0 ? pos : ch];

                btnColor[ch] = NewColor(draw.LineColor);
                nudSize[ch] = NewNumber(1, 10, draw.LineSize);
                // 線種は DashStyle の順
                cmbStyle[ch] = NewCombo((int)draw.LineStyle, "実線", "破線", "点線", "一点鎖線", "二点鎖線");
                AddRow(chkChannel[ch], btnColor[ch], nudSize[ch], cmbStyle[ch]);
            }
            AddOkCancel();
        }

        protected override void StoreConfig()
        {
            int n = 0;
            for (int ch = 0; ch < chkChannel.Length; ch++)
            {
                if (chkChannel[ch].Checked)
                {
                    grcon.LChannnelDraw[n].LineColor = btnColor[ch].BackColor;
                    grcon.LChannnelDraw[n].LineSize = (int)nudSize[ch].Value;
                    grcon.LChannnelDraw[n].LineStyle = (GraphDef.enumLineStyle)cmbStyle[ch].SelectedIndex;
                    n++;
                }
            }
            StoreChannelList(chkChannel);
        }
    }
}
