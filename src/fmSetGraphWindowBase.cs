/*
 * Provides the common frame for the graph setting dialogs and the basic-settings dialog built on
 * it. A derived dialog overrides CreateControls to add its rows through the Add/New helpers, which
 * stack rows downward, and StoreConfig to copy control values into grcon. On Load the frame reads
 * the entry, calls CreateControls, then adds the OK/Cancel row. On OK it calls StoreConfig before
 * writing grcon back. The channel-list helpers keep the left-axis list compacted in channel-number
 * order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// グラフ設定ダイアログの共通部。
    /// GraphCom.GraphConfig[gp, gr] is copied into grcon when the dialog is shown (Load), after the
    /// graph has pushed its own copy there, and the controls are made from it. OK lets the dialog
    /// store its controls into grcon (StoreConfig) and writes grcon back to the shared entry;
    /// Cancel writes nothing. The channel lists are arrays shared with the entry, so they are
    /// only written in StoreConfig.
    /// </summary>
    public class fmGraphSetting : Form
    {
        protected int gPanelNo;
        protected int gGraphNo;
        protected int gChannelNo;
        /// <summary>
        /// This working copy of the panel/graph entry is taken on Load, not in the constructor, so
        /// it holds the entry as it is when the dialog is shown.
        /// </summary>
        protected GraphDef.stGraphConfig grcon;

        /// <summary>
        /// These are the layout cursors: rowY is the top of the next row and rowXMax the widest
        /// right edge so far. AddOkCancel uses both to size the form.
        /// </summary>
        private int rowY = 10;
        private int rowXMax = 0;

        public fmGraphSetting(int gp, int gr, int gch, string title)
        {
            gPanelNo = gp;
            gGraphNo = gr;
            gChannelNo = gch;

            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AutoScroll = true;
            this.Load += new EventHandler(this.fmGraphSetting_Load);
        }

        private void fmGraphSetting_Load(object sender, EventArgs e)
        {
            // The controls must be made after grcon is read. The OK/Cancel row must come last,
            // because it sizes the form from the rows above it.
            grcon = GraphCom.GraphConfig[gPanelNo, gGraphNo];
            CreateControls();
            AddOkCancel();
        }

        /// <summary>
        /// grcon からコントロールを作る（表示時）
        /// </summary>
        protected virtual void CreateControls()
        {
        }

        /// <summary>
        /// コントロールの値を grcon に書き込む（OK時のみ）
        /// </summary>
        protected virtual void StoreConfig()
        {
        }

        #region コントロール作成

        // 1行に左から並べる
        protected void AddRow(Control[] ctrls)
        {
            int i;
            int x = 10;

            for (i = 0; i < ctrls.Length; i++)
            {
                // Each control is placed at the running x with a 6-pixel gap. For example, a
                // 150-wide label and a 60-wide number box end at x = 10+156+66 = 232.
                ctrls[i].Location = new Point(x, rowY);
                x += ctrls[i].Width + 6;
                this.Controls.Add(ctrls[i]);
            }
            rowXMax = Math.Max(rowXMax, x);
            // Rows are 28 pixels apart whatever the height of their controls.
            rowY += 28;
        }

        // ラベル付きの1行
        protected void AddItem(string text, Control ctrl)
        {
            Label lbl = new Label();

            lbl.Text = text;
            // A fixed label width keeps the value controls of all labelled rows lined up in one
            // column.
            lbl.Width = 150;
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            AddRow(new Control[] { lbl, ctrl });
        }

        protected NumericUpDown NewNumber(int min, int max, int value)
        {
            NumericUpDown nud = new NumericUpDown();

            nud.Minimum = min;
            nud.Maximum = max;
            nud.Width = 60;
            // The value is applied after Minimum and Maximum are set, so the range is already in
            // place.
            MyCsBase.SetNumericUpDown(nud, value);
            return nud;
        }
        protected NumericUpDown AddNumber(string text, int min, int max, int value)
        {
            NumericUpDown nud = NewNumber(min, max, value);

            AddItem(text, nud);
            return nud;
        }

        // 項目の並びは列挙値の順（0,1,2...）
        protected ComboBox NewCombo(int index, string[] items)
        {
            ComboBox cmb = new ComboBox();

            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Width = 100;
            cmb.Items.AddRange(items);
            // index must be a valid item position. Callers pass enum values whose order matches
            // the items.
            cmb.SelectedIndex = index;
            return cmb;
        }
        protected ComboBox AddCombo(string text, int index, string[] items)
        {
            ComboBox cmb = NewCombo(index, items);

            AddItem(text, cmb);
            return cmb;
        }

        protected TextBox AddText(string text, double value)
        {
            TextBox txt = new TextBox();

            // The value is shown in the current culture's default format. A derived dialog parses
            // the text back only on OK.
            txt.Text = value.ToString();
            txt.Width = 100;
            AddItem(text, txt);
            return txt;
        }

        protected CheckBox NewCheck(string text, bool on)
        {
            CheckBox chk = new CheckBox();

            chk.Text = text;
            chk.Checked = on;
            chk.Width = 150;
            return chk;
        }
        protected CheckBox AddCheck(string text, bool on)
        {
            CheckBox chk = NewCheck(text, on);

            // A stand-alone check row gets a wider box than NewCheck's 150, which suits checks
            // that share a row with other controls.
            chk.Width = 250;
            AddRow(new Control[] { chk });
            return chk;
        }

        // 色ボタン：ボタンの背景色が設定色
        protected Button NewColor(Color col)
        {
            Button btn = new Button();

            btn.BackColor = col;
            btn.Width = 40;
            // All color buttons share one handler, which finds its button through sender.
            // StoreConfig reads the chosen color back from BackColor.
            btn.Click += new EventHandler(btnColor_Click);
            return btn;
        }
        protected Button AddColor(string text, Color col)
        {
            Button btn = NewColor(col);

            AddItem(text, btn);
            return btn;
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = btn.BackColor;
                // If the color dialog is cancelled, the button keeps its previous color.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    btn.BackColor = dlg.Color;
                }
            }
        }

        // OK/キャンセル行。最後に呼び、フォームの大きさを決める
        private void AddOkCancel()
        {
            Button btnOK = new Button();
            Button btnCancel = new Button();

            btnOK.Text = "OK";
            btnCancel.Text = "キャンセル";
            // The Cancel button closes the dialog through its DialogResult without calling
            // StoreConfig, so nothing reaches the shared entry.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Click += new EventHandler(btnOK_Click);
            // An extra 6 pixels separate the buttons from the last setting row.
            rowY += 6;
            AddRow(new Control[] { btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            // Width is the widest row plus a margin. Height is capped at 600, and taller content
            // scrolls through AutoScroll.
            this.ClientSize = new Size(rowXMax + 24, Math.Min(rowY, 600));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // StoreConfig must run before the copy is written back. Setting DialogResult
            // afterwards closes a modal dialog.
            StoreConfig();
            GraphCom.GraphConfig[gPanelNo, gGraphNo] = grcon;
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region 左軸チャンネルリスト

        // 表示リスト（LgYChannel[0..LgYChannelNum)）での位置、無ければ -1
        protected int ListPos(int ch)
        {
            int n;

            // Only the first LgYChannelNum entries count, and the first match is returned. Later
            // entries are ignored even if they hold ch.
            for (n = 0; n < grcon.LgYChannelNum; n++)
            {
                if (grcon.LgYChannel[n] == ch)
                {
                    return n;
                }
            }
            return -1;
        }

        // チャンネルグループの各チャンネルのチェックボックス（表示中ならチェック）
        protected CheckBox[] NewChannelChecks()
        {
            int ch;
            // There is one check per channel of group gChannelNo, labelled with that data
            // channel's name.
            CheckBox[] chk = new CheckBox[MsrChannel.GDataChannel[gChannelNo].ChannelNum];

            for (ch = 0; ch < chk.Length; ch++)
            {
                chk[ch] = NewCheck(MsrChannel.DataChannel[gChannelNo, ch].Name, ListPos(ch) >= 0);
            }
            return chk;
        }

        // チェックされたチャンネルをチャンネル番号順に表示リストへ
        protected void StoreChannelList(CheckBox[] chk)
        {
            int ch;
            int n = 0;

            // Example: with old list {2,0} and channels 0 and 2 checked, the list becomes {0,2}
            // with LgYChannelNum 2. Entries past n keep their old values.
            for (ch = 0; ch < chk.Length; ch++)
            {
                if (chk[ch].Checked)
                {
                    grcon.LgYChannel[n] = ch;
                    n++;
                }
            }
            grcon.LgYChannelNum = n;
        }

        #endregion
    }

    /// <summary>
    /// グラフ基本設定：グラフタイプ、凡例、色、目盛り分割数。
    /// GraphCtrl recomputes the grid items of all three axes from the new divisions after OK.
    /// </summary>
    public class fmSetGraphWindowBase : fmGraphSetting
    {
        private ComboBox cmbGraphType;
        private CheckBox chkLegend;
        private ComboBox cmbLegendPos;
        private Button btnBackColor;
        private Button btnGridColor;
        private NumericUpDown nudYDiv;
        private NumericUpDown nudXDiv;

        public fmSetGraphWindowBase(int gp, int gr)
            : base(gp, gr, 0, "グラフ基本設定")
        {
        }

        protected override void CreateControls()
        {
            // Item order must match the enumGraphType values, because the selected index is cast
            // straight to the enum in StoreConfig.
            cmbGraphType = AddCombo("グラフタイプ", (int)grcon.GraphType, new string[] { "オシロ", "トレンド", "グラフ" });
            chkLegend = AddCheck("凡例を表示", grcon.LegendEnable);
            // The same applies here: item 0 is enum value 0 of enumLegendPosMode.
            cmbLegendPos = AddCombo("凡例の位置", (int)grcon.LegendPosMode, new string[] { "グラフ内", "グラフ外" });
            btnBackColor = AddColor("背景色", grcon.BackColor);
            btnGridColor = AddColor("目盛り線の色", grcon.GridColor);
            nudYDiv = AddNumber("縦軸分割数", 1, 20, grcon.YDivNum);
            // Both division counts are limited to 1 to 20 by their boxes.
            nudXDiv = AddNumber("横軸分割数", 1, 20, grcon.XDivNum);
        }

        protected override void StoreConfig()
        {
            grcon.GraphType = (GraphDef.enumGraphType)cmbGraphType.SelectedIndex;
            grcon.LegendEnable = chkLegend.Checked;
            grcon.LegendPosMode = (GraphDef.enumLegendPosMode)cmbLegendPos.SelectedIndex;
            grcon.BackColor = btnBackColor.BackColor;
            grcon.GridColor = btnGridColor.BackColor;
            grcon.YDivNum = (int)nudYDiv.Value;
            grcon.XDivNum = (int)nudXDiv.Value;
        }
    }
}
