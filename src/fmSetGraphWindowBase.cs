using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// グラフ設定ダイアログの共通部。
    /// GraphCom.GraphConfig[gp, gr] is copied into grcon when the dialog is created. OK lets the
    /// dialog store its controls into grcon (StoreConfig) and writes grcon back to the shared
    /// entry; Cancel writes nothing. The channel lists are arrays shared with the entry, so they
    /// are only written in StoreConfig.
    /// </summary>
    public class fmGraphSetting : Form
    {
        protected int gPanelNo;
        protected int gGraphNo;
        protected int gChannelNo;
        protected GraphDef.stGraphConfig grcon;

        private int rowY = 10;
        private int rowXMax = 0;

        public fmGraphSetting(int gp, int gr, int gch, string title)
        {
            gPanelNo = gp;
            gGraphNo = gr;
            gChannelNo = gch;
            grcon = GraphCom.GraphConfig[gp, gr];

            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AutoScroll = true;
        }

        /// <summary>
        /// コントロールの値を grcon に書き込む（OK時のみ）
        /// </summary>
        protected virtual void StoreConfig()
        {
        }

        #region コントロール作成

        // 1行に左から並べる
        protected void AddRow(params Control[] ctrls)
        {
            int x = 10;
            foreach (Control c in ctrls)
            {
                c.Location = new Point(x, rowY);
                x += c.Width + 6;
                this.Controls.Add(c);
            }
            rowXMax = Math.Max(rowXMax, x);
            rowY += 28;
        }

        // ラベル付きの1行
        protected T AddItem<T>(string text, T ctrl) where T : Control
        {
            AddRow(new Label { Text = text, Width = 150, TextAlign = ContentAlignment.MiddleLeft }, ctrl);
            return ctrl;
        }

        protected NumericUpDown NewNumber(int min, int max, int value)
        {
            NumericUpDown nud = new NumericUpDown { Minimum = min, Maximum = max, Width = 60 };
            MyCsBase.SetNumericUpDown(nud, value);
            return nud;
        }
        protected NumericUpDown AddNumber(string text, int min, int max, int value)
        {
            return AddItem(text, NewNumber(min, max, value));
        }

        // 項目の並びは列挙値の順（0,1,2...）
        protected ComboBox NewCombo(int index, params string[] items)
        {
            ComboBox cmb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
            cmb.Items.AddRange(items);
            cmb.SelectedIndex = index;
            return cmb;
        }
        protected ComboBox AddCombo(string text, int index, params string[] items)
        {
            return AddItem(text, NewCombo(index, items));
        }

        protected TextBox AddText(string text, double value)
        {
            return AddItem(text, new TextBox { Text = value.ToString(), Width = 100 });
        }

        protected CheckBox AddCheck(string text, bool on)
        {
            CheckBox chk = new CheckBox { Text = text, Checked = on, Width = 250 };
            AddRow(chk);
            return chk;
        }

        // 色ボタン：ボタンの背景色が設定色
        protected Button NewColor(Color col)
        {
            Button btn = new Button { BackColor = col, Width = 40 };
            btn.Click += new EventHandler(btnColor_Click);
            return btn;
        }
        protected Button AddColor(string text, Color col)
        {
            return AddItem(text, NewColor(col));
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            using (ColorDialog dlg = new ColorDialog { Color = btn.BackColor })
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    btn.BackColor = dlg.Color;
                }
            }
        }

        // OK/キャンセル行。最後に呼び、フォームの大きさを決める
        protected void AddOkCancel()
        {
            Button btnOK = new Button { Text = "OK" };
            Button btnCancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            rowY += 6;
            AddRow(btnOK, btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(rowXMax + 24, Math.Min(rowY, 600));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            StoreConfig();
            GraphCom.GraphConfig[gPanelNo, gGraphNo] = grcon;
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region 左軸チャンネルリスト

        // 表示リスト（LgYChannel[0..LgYChannelNum)）での位置、無ければ -1
        protected int ListPos(int ch)
        {
            return Array.IndexOf(grcon.LgYChannel, ch, 0, grcon.LgYChannelNum);
        }

        // チャンネルグループの各チャンネルのチェックボックス（表示中ならチェック）
        protected CheckBox[] NewChannelChecks()
        {
            CheckBox[] chk = new CheckBox[MsrChannel.GDataChannel[gChannelNo].ChannelNum];
            for (int ch = 0; ch < chk.Length; ch++)
            {
                chk[ch] = new CheckBox { Text = MsrChannel.DataChannel[gChannelNo, ch].Name, Checked = ListPos(ch) >= 0, Width = 150 };
            }
            return chk;
        }

        // チェックされたチャンネルをチャンネル番号順に表示リストへ
        protected void StoreChannelList(CheckBox[] chk)
        {
            int n = 0;
            for (int ch = 0; ch < chk.Length; ch++)
            {
                if (chk[ch].Checked)
                {
                    grcon.LgYChannel[n++] = ch;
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
            cmbGraphType = AddCombo("グラフタイプ", (int)grcon.GraphType, "オシロ", "トレンド", "グラフ");
            chkLegend = AddCheck("凡例を表示", grcon.LegendEnable);
            cmbLegendPos = AddCombo("凡例の位置", (int)grcon.LegendPosMode, "グラフ内", "グラフ外");
            btnBackColor = AddColor("背景色", grcon.BackColor);
            btnGridColor = AddColor("目盛り線の色", grcon.GridColor);
            nudYDiv = AddNumber("縦軸分割数", 1, 20, grcon.YDivNum);
            nudXDiv = AddNumber("横軸分割数", 1, 20, grcon.XDivNum);
            AddOkCancel();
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
