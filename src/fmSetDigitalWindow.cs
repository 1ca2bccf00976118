/*
 * Edits a digital-readout graph entry: the channels shown, the column count, automatic font
 * sizing, and the fonts and colors, which are kept in channel 0's draw settings. CreateControls
 * fills the rows from grcon when the dialog loads. StoreConfig copies them back only when OK is
 * pressed, and the base class then writes grcon to the shared entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// デジタル表示設定：表示チャンネル、列数、文字サイズと色。
    /// GPanelCtrl2 draws with channel 0's draw settings: MarkerSize/MarkerColor for name and unit,
    /// LineSize/LineColor for the value. DigitalValueOn 1 sizes the fonts automatically. XDivNum
    /// is the number of columns and must be at least 1.
    /// </summary>
    public class fmSetDigitalWindow : fmGraphSetting
    {
        private CheckBox[] chkChannel;
        private NumericUpDown nudColumn;
        private CheckBox chkAutoFont;
        private NumericUpDown nudNameFont;
        private NumericUpDown nudValueFont;
        private Button btnNameColor;
        private Button btnValueColor;
        private Button btnBackColor;

        public fmSetDigitalWindow(int gp, int gr, int gch)
            : base(gp, gr, gch, "デジタル表示設定")
        {
        }

        protected override void CreateControls()
        {
            int ch;

            // Each channel of the group gets its own check row, checked when the channel is
            // already in the left-axis list. These rows carry no per-channel draw settings.
            chkChannel = NewChannelChecks();
            for (ch = 0; ch < chkChannel.Length; ch++)
            {
                AddRow(new Control[] { chkChannel[ch] });
            }
            // The column count is kept in XDivNum. The 1 to 10 range of the box keeps it at least
            // 1.
            nudColumn = AddNumber("表示列数", 1, 10, grcon.XDivNum);
            chkAutoFont = AddCheck("文字サイズを自動で決める", grcon.DigitalValueOn == 1);
            nudNameFont = AddNumber("名前・単位の文字サイズ", 1, 200, grcon.LChannnelDraw[0].MarkerSize);
            nudValueFont = AddNumber("値の文字サイズ", 1, 200, grcon.LChannnelDraw[0].LineSize);
            btnNameColor = AddColor("名前・単位の色", grcon.LChannnelDraw[0].MarkerColor);
            btnValueColor = AddColor("値の色", grcon.LChannnelDraw[0].LineColor);
            btnBackColor = AddColor("背景色", grcon.BackColor);
        }

        protected override void StoreConfig()
        {
            StoreChannelList(chkChannel);
            grcon.XDivNum = (int)nudColumn.Value;
            // DigitalValueOn is stored only as 1 or 0. Any other value loaded earlier shows as
            // unchecked and becomes 0 on OK.
            if (chkAutoFont.Checked)
            {
                grcon.DigitalValueOn = 1;
            }
            else
            {
                grcon.DigitalValueOn = 0;
            }
            // All font and color settings go to LChannnelDraw[0], so the other list positions keep
            // their own draw settings.
            grcon.LChannnelDraw[0].MarkerSize = (int)nudNameFont.Value;
            grcon.LChannnelDraw[0].LineSize = (int)nudValueFont.Value;
            grcon.LChannnelDraw[0].MarkerColor = btnNameColor.BackColor;
            grcon.LChannnelDraw[0].LineColor = btnValueColor.BackColor;
            grcon.BackColor = btnBackColor.BackColor;
        }
    }
}
