/*
 * Shows the latest value of each selected channel as a large digital readout, with its name and
 * unit, and offers a menu to edit, save and load the display settings or move it to another
 * window. The working settings live in grcon, a copy taken from GraphCom.GraphConfig[gPanelNo, 0].
 * MoveGrconToGraphCom and MoveGrconFromGraphCom move it back and forth around the settings dialog
 * and file load. Every redraw goes through pictureBox1's Paint handler into DrawDigitalValue,
 * which reads the current channel data from MsrChannel each time. The auto font size from one
 * paint is kept for the next so that small changes do not make the size jump.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace Labdaq7
{
    public partial class GPanelCtrl2 : UserControl
    {
        #region field

        /// <summary>
        /// Panel index used as the first index into GraphCom.GraphConfig and GraphCom.GPanelConfig,
        /// and passed to the save and load routines.
        /// </summary>
        int gPanelNo;
        /// <summary>
        /// Set to 0 in the constructor and never changed here; the Move methods index slot 0
        /// directly.
        /// </summary>
        int gGraphNo;
        /// <summary>
        /// Channel group of the dataset, used as the first index into MsrChannel.DataChannel for
        /// every channel lookup.
        /// </summary>
        int gChannelNo;
        int DsHandle;

        /// <summary>
        /// Settings read by DrawDigitalValue: colours, sizes, the channel list (LgYChannel,
        /// LgYChannelNum), the column count XDivNum and the auto-size switch DigitalValueOn.
        /// </summary>
        GraphDef.stGraphConfig grcon;
        /// <summary>
        /// Font size chosen by the last auto-sized paint; 0 means none yet, so the hysteresis check
        /// is skipped on the first paint.
        /// </summary>
        int OldFontSize = 0;

        #endregion
        #region event

        /// <summary>
        /// Raised by the open-new-window menu item; the subscriber decides what to do with the
        /// panel.
        /// </summary>
        public event GraphDef.GPanel2Menu1ClickHandler GPanel2Menu1Click;
        #endregion


        #region 初期化

        /// <summary>
        /// gChannelNo is read from the dataset before InitializeComponent, and grcon is taken from
        /// GraphCom after it, so DsHandle and gpindex must already be valid indexes into those
        /// tables.
        /// </summary>
        public GPanelCtrl2(int dsHandle, int gpindex)
        {
            this.DsHandle = dsHandle;
            this.gPanelNo = gpindex;
            this.gGraphNo = 0;
            this.gChannelNo
                = clsDataset.Datasets[dsHandle].ChannelGroupHandle;

            InitializeComponent();

            grcon = GraphCom.GraphConfig[gPanelNo, gGraphNo];
        }

        /// <summary>
        /// A dataset with a SubWindowIndex of 0 or more already has its own window, so the menu
        /// item that would open one is hidden.
        /// </summary>
        private void GPanelCtrl2_Load(object sender, EventArgs e)
        {
            this.BackColor = clsComBase.ComBaseConfig.MainTabBackColor;
            if (clsDataset.Datasets[DsHandle].SubWindowIndex >= 0)
            {
                this.OpenNewWindowToolStripMenuItem.Visible = false;
            }
        }


        /// <summary>
        /// Does nothing; pictureBox1 is anchored on all four sides, so it follows the control's
        /// size.
        /// </summary>
        private void GPanelCtrl2_Resize(object sender, EventArgs e)
        {
        }
        #endregion


        #region グラフコントロール基本


        //ターゲットパネルの再描画
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // DrawDigitalValue redraws the whole picture box on each paint, so any Invalidate
            // shows current data and settings.
            Graphics gr = e.Graphics;
            DrawDigitalValue(gr);
        }


        //コンテキストメニュー
        private void button1_Click(object sender, EventArgs e)
        {
            // The x offset lines the menu's right edge up with the button's right edge. With the
            // button 44 wide and a menu 185 wide, the menu opens at x = -141, to the left of the
            // button.
            Point pos = new Point(
                button1.Width
                  - contextMenuStrip1.ClientRectangle.Width, 0);

            this.contextMenuStrip1.Show(button1, pos);
        }


        //グラフ設定
        private void SetConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dresult;

            fmSetDigitalWindow setform
                 = new fmSetDigitalWindow(gPanelNo, gGraphNo, gChannelNo);
            // grcon is written to GraphCom before the dialog opens, so the dialog works on the
            // panel's current settings.
            MoveGrconToGraphCom();
            dresult = setform.ShowDialog();
            if (dresult == System.Windows.Forms.DialogResult.OK)
            {
                // Only on OK are the edited settings read back and the readout redrawn; on Cancel,
                // grcon keeps its old values.
                MoveGrconFromGraphCom();
                pictureBox1.Invalidate();
            }
        }

        private void SaveDigitalConfigToolStripMenuItem_Click(
                                                object sender, EventArgs e)
        {
            bool fret;

            string title = "現在表示タブのデジタル表示設定保存";

            SaveFileDialog sfdlg = new SaveFileDialog();
            sfdlg.Title = title;
            sfdlg.InitialDirectory = @"C:\";
            sfdlg.FileName = "";
            sfdlg.Filter =
            "グラフ設定ファイル(*.lbg)|*.lbg|すべてのファイル|*.*";
            sfdlg.FilterIndex = 1;
            sfdlg.RestoreDirectory = true;
            sfdlg.ShowHelp = true;

            if (sfdlg.ShowDialog() == DialogResult.OK)
            {
                // The whole digital setup of this panel is saved by GraphCom; only its boolean
                // result chooses the message shown.
                fret = GraphCom.SaveGPanelConfigDigital(gPanelNo, 
                           sfdlg.FileName);
                if(fret)
                {
                   MessageBox.Show("保存正常終了 >" + sfdlg.FileName,
                                            title,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("保存エラー >" + sfdlg.FileName,
                                            title,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                }
            }
            // The dialog is disposed whether or not the user confirmed.
            sfdlg.Dispose();
        }

        private void LoadDigitalConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //メッセージボックスのタイトル
            string title =
               "現在表示タブのデジタル表示設定の読込み";


            // OpenFileDialogクラスのインスタンスを作成
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.FileName = "";
            ofd.Filter =
            "グラフ設定ファイル(*.lbg)|*.lbg|すべてのファイル|*.*";
            ofd.FilterIndex = 1;
            ofd.Title = title;
            ofd.RestoreDirectory = true;
            // The user cannot confirm a file or folder that does not exist.
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;

            //ダイアログを表示する
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                bool fret;
                int oldYNum, oldXNum;
                oldYNum = GraphCom.GPanelConfig[gPanelNo].YNum;
                oldXNum = GraphCom.GPanelConfig[gPanelNo].XNum;

                // GraphCom loads the file into its own tables for this panel; grcon is not updated
                // until MoveGrconFromGraphCom below.
                fret = GraphCom.LoadGPanelConfigDigital(gPanelNo, ofd.FileName);
                if (!fret)
                {
                    MessageBox.Show("読込みエラー",
                        title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                //読込み成功メッセージ表示。OKボタンのみ表示

                else
                {
                    MessageBox.Show("読込み正常終了",
                        title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }

                // grcon is reloaded and the readout redrawn even after a failed load, so whatever
                // GraphCom holds then is shown.
                MoveGrconFromGraphCom();
                //グラフレスケーリング

                RefreshAllGraph();
            }
            //オブジェクトを破棄する
            ofd.Dispose();
        }

        private void OpenNewWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The args carry the dataset, panel, graph and channel group, which identify this
            // readout to the handler.
            GraphDef.GPanel2Menu1ClickArgs newe =
                        new GraphDef.GPanel2Menu1ClickArgs(e, DsHandle,
                                gPanelNo, gGraphNo, gChannelNo);
            // With no subscriber, the click does nothing.
            if (GPanel2Menu1Click != null)
            {
                GPanel2Menu1Click(this, newe);
            }
        }
        #endregion


        #region 描画

        //デジタルバリュー表示コントロールの描画
        private void DrawDigitalValue(Graphics gr)
        {
            // Chooses three font sizes (name, value, unit), fills the background, then draws each
            // channel in a grid of XDivNum columns: name at the left, value right-aligned, unit at
            // the right, and a line under each row.
            int nametdfont, textdfont, textunitdfont;
            Font tfo;

            // Names are drawn with brushval (MarkerColor), values with brushname (LineColor) and
            // units with brushunit (MarkerColor).
            Brush brushmark = new SolidBrush(grcon.BackColor);
            Brush brushval = new SolidBrush(grcon.LChannnelDraw[0].MarkerColor);
            Brush brushname = new SolidBrush(grcon.LChannnelDraw[0].LineColor);
            Brush brushunit = new SolidBrush(grcon.LChannnelDraw[0].MarkerColor);

            Pen mPen = new Pen(grcon.LChannnelDraw[0].MarkerColor, 1);

            int grwidth = pictureBox1.ClientSize.Width;
            int grheight = pictureBox1.ClientSize.Height;

            float width, height, yy;
            int x;
            string vtext;
            string nametext, unittext;
            int chnum, cst;
            float usewidth, useheight;
            float usevwidth, usevheight;
            float useuwidth, useuheight;
            int j;

            // With DigitalValueOn at 1 the size is fitted to the panel; with any other value it
            // comes from the settings below.
            if (grcon.DigitalValueOn == 1)
            {
                width = 5;
                height = 5;
                yy = 5;
                x = 200;
                //フォントを自動設定
                int i = 6;
                // Tries sizes 6 to 199 and stops at the first one that no longer fits, keeping the
                // size before it. If none fails, x stays 200; if 6 already fails, x is 5.
                for (; i < 200; i++)
                {
                    //フォントを自動決定
                    //文字列の大きさを決定
                    usewidth = 0; useheight = 0;
                    usevwidth = 0; usevheight = 0;
                    useuwidth = 0; useuheight = 0;
                    j = 0;
                    cst = 0;
                    for (; cst < grcon.LgYChannelNum; cst++)
                    {
                        chnum = grcon.LgYChannel[cst];
                        // DataNum - 1 is the index of the newest sample, so the readout shows the
                        // latest value.
                        int datanum = MsrChannel.DataChannel[gChannelNo, chnum].DataNum - 1;
                        nametext = MsrChannel.DataChannel[gChannelNo, chnum].Name;
                        unittext = MsrChannel.DataChannel[gChannelNo, chnum]
                                     .UnitName;
                        vtext = MsrChannel.GetChannelYDataText
                                              (gChannelNo, chnum, datanum, false);

                        SizeF nametd = new SizeF();
                        // Name and unit are measured at size i and the value at size 2i, the same
                        // ratio used when drawing.
                        tfo = new Font("MS Gothic", i);
                        nametd = gr.MeasureString(nametext, tfo);
                        tfo.Dispose();
                        SizeF unittd = new SizeF();
                        tfo = new Font("MS Gothic", i);
                        unittd = gr.MeasureString(unittext, tfo);
                        tfo.Dispose();
                        SizeF vtd = new SizeF();
                        tfo = new Font("MS Gothic", i * 2);
                        vtd = gr.MeasureString(vtext, tfo);
                        tfo.Dispose();

                        // The first channel sets the maxima; later channels can only raise them.
                        if (j == 0)
                        {
                            usewidth = nametd.Width;
                            useheight = nametd.Height;
                            useuheight = unittd.Height;
                            useuwidth = unittd.Width;
                            usevwidth = vtd.Width;
                            usevheight = vtd.Height;
                        }
                        else
                        {
                            if (useheight < nametd.Height)
                            { useheight = nametd.Height; }
                            if (usewidth < nametd.Width)
                            { usewidth = nametd.Width; }
                            if (useuheight < unittd.Height)
                            { useuheight = unittd.Height; }
                            if (useuwidth < unittd.Width)
                            { useuwidth = unittd.Width; }
                            if (usevwidth < vtd.Width)
                            { usevwidth = vtd.Width; }
                            if (usevheight < vtd.Height)
                            { usevheight = vtd.Height; }
                        }
                        j += 1;
                    }

                    int wh_col, wh_ll;
                    // Height of the value rows stacked with a 5-pixel gap, plus 5 above and below.
                    // With a value height of 40 and 4 channels: 5 + 45 * 4 + 5 = 190.
                    wh_col = (int)height + ((int)usevheight
                                   + (int)yy)
                                           * j + (int)height;
                    // Width of one row: name, value and unit with 5-pixel gaps and margins, using
                    // the widest of each across all channels.
                    wh_ll = (int)width + (int)usewidth + (int)yy
                              + (int)usevwidth + (int)yy
                              + (int)useuwidth + (int)width;
                    // The rows are compared against XDivNum panel heights, because they are spread
                    // over that many columns.
                    if (grheight * grcon.XDivNum < wh_col)
                    {
                        x = i - 1;
                        break;
                    }
                    // Each row must fit within a single column's width.
                    if (grwidth / grcon.XDivNum < wh_ll)
                    {
                        x = i - 1;
                        break;
                    }
                }

                // With OldFontSize 20, a new size of 21 is within 2 and stays 20, while 23 differs
                // by 3 and is used.
                if (OldFontSize > 0)
                {//10%以内の変化では変化させない。このしきい値はYスケール幅を変化させた場合に、縦横の長さのどちらかのみが優先されるが、それ以内であればデジタル値の大きさが安定するための措置
                    if ((Math.Abs(x - OldFontSize)) < OldFontSize / 10.0)
                    {
                        x = OldFontSize;
                    }
                }
                nametdfont = x;
                textdfont = x * 2;
                textunitdfont = x;
                OldFontSize = x;
            }
            else
            {
                // Manual mode: MarkerSize sizes the name and unit, and LineSize sizes the value.
                nametdfont = grcon.LChannnelDraw[0].MarkerSize;
                textdfont = grcon.LChannnelDraw[0].LineSize;
                textunitdfont = grcon.LChannnelDraw[0].MarkerSize;
            }

            Font nametdfo, textdfo, textunitdfo;
            nametdfo = new Font("MS Gothic", nametdfont);
            textdfo = new Font("MS Gothic", textdfont);
            textunitdfo = new Font("MS Gothic", textunitdfont);
            //デジタル値表示
            float swidth, sheight, uwidth, uheight, vwidth, vheight;
            usewidth = 0; useheight = 0;
            usevwidth = 0; usevheight = 0;
            useuwidth = 0; useuheight = 0;

            j = 0;
            cst = 0;
            // Measures again with the chosen fonts. Of these maxima, only the widest unit width
            // feeds the layout below, through vv.
            for (; cst < grcon.LgYChannelNum; cst++)
            {
                chnum = grcon.LgYChannel[cst];
                int datanum = MsrChannel.DataChannel[gChannelNo, chnum].DataNum - 1;
                nametext = MsrChannel.DataChannel[gChannelNo, chnum].Name;
                unittext = MsrChannel.DataChannel[gChannelNo, chnum]
                             .UnitName;
                vtext = MsrChannel.GetChannelYDataText
                                      (gChannelNo, chnum, datanum, false);

                SizeF nametd = new SizeF();
                nametd = gr.MeasureString(nametext, nametdfo);
                SizeF unittd = new SizeF();
                unittd = gr.MeasureString(unittext, textunitdfo);
                SizeF vtd = new SizeF();
                vtd = gr.MeasureString(vtext, textdfo);

                if (j == 0)
                {
                    usewidth = nametd.Width;
                    useheight = nametd.Height;
                    useuheight = unittd.Height;
                    useuwidth = unittd.Width;
                    usevwidth = vtd.Width;
                    usevheight = vtd.Height;
                }
                else
                {

                    if (useheight < nametd.Height)
                    { useheight = nametd.Height; }
                    if (usewidth < nametd.Width)
                    { usewidth = nametd.Width; }
                    if (useuheight < unittd.Height)
                    { useuheight = unittd.Height; }
                    if (useuwidth < unittd.Width)
                    { useuwidth = unittd.Width; }
                    if (usevwidth < vtd.Width)
                    { usevwidth = vtd.Width; }
                    if (usevheight < vtd.Height)
                    { usevheight = vtd.Height; }
                }
                j += 1;
            }

            width = 5;
            height = 5;
            float ss = width;
            // vv is the x, within a column, that divides value and unit: the column width minus
            // the 5-pixel margins and the widest unit.
            float vv = grwidth / grcon.XDivNum - width * 2
                                            - useuwidth;
            // uu is the right end of the row line within a column.
            float uu = grwidth / grcon.XDivNum - width * 2;
            yy = 5;
            // The row height spreads the rows of all columns over XDivNum panel heights. With 4
            // channels, XDivNum 2 and a grheight of 200: (400 - 10) / 4 = 97.5.
            float vh = (grheight * grcon.XDivNum
                                  - height * 2) / (((j + grcon.XDivNum - 1) / grcon.XDivNum) * grcon.XDivNum);

            // Covers the whole picture box in the background colour before any text is drawn.
            Rectangle rfill = new Rectangle(
                   0, 0, grwidth, grheight);

            //塗りつぶし
            gr.FillRectangle(brushmark, rfill);

            // j is reused here as the number of channels per column, rounded up and at least 1. k =
            // i % j is the row and i / j is the column. With 4 channels and XDivNum 2, channel 3
            // goes in row 1 of column 1.
            j = (grcon.LgYChannelNum + grcon.XDivNum - 1) / grcon.XDivNum;
            if (j < 1)
            {
                j = 1;
            }
            int k=0;
            for (int i = 0; i < grcon.LgYChannelNum; i++)
            {
                // Channels fill column 0 top to bottom, then column 1, and so on.
                k=i % j;
                chnum = grcon.LgYChannel[i];
                int datanum = MsrChannel.DataChannel[gChannelNo, chnum].DataNum - 1;
                nametext = MsrChannel.DataChannel[gChannelNo, chnum].Name;
                unittext = MsrChannel.DataChannel[gChannelNo, chnum]
                             .UnitName;
                vtext = MsrChannel.GetChannelYDataText
                                      (gChannelNo, chnum, datanum, false);

                SizeF strd = new SizeF();
                strd = gr.MeasureString(nametext, nametdfo);
                SizeF uwidthd = new SizeF();
                uwidthd = gr.MeasureString(unittext, textunitdfo);
                SizeF vwidthd = new SizeF();
                vwidthd = gr.MeasureString(vtext, textdfo);
                //チャネル名称は左上ぞろえ               
                //単位は左上ぞろえ
                //数値は右下ぞろえ
                swidth = ss + grwidth / grcon.XDivNum * (i / j); 
                // Each item's bottom edge sits yy above the row's bottom, on the row line, so text
                // of different heights shares one baseline.
                sheight = height + vh * k + vh
                              - yy - strd.Height;
                gr.DrawString(nametext, nametdfo, brushval,
                                      swidth, sheight);
                // The value's right edge ends 3 pixels left of vv, so values of different lengths
                // line up on the right.
                vwidth = vv - vwidthd.Width - 3
                               + grwidth / grcon.XDivNum * (i / j);
                vheight = height + vh * k + vh
                               - yy - vwidthd.Height;
                gr.DrawString(vtext, textdfo, brushname,
                                      vwidth, vheight);
                // Units start 3 pixels right of vv, in a column of their own after the values.
                uwidth = vv + 3 
                             + grwidth / grcon.XDivNum * (i / j);
                uheight = height + vh * k + vh
                               - yy - uwidthd.Height;
                gr.DrawString(unittext, textunitdfo, brushunit,
                                      uwidth, uheight);
                // The line runs from the left margin to uu at the shared baseline, under the name,
                // value and unit.
                float linex1 = ss 
                          + grwidth / grcon.XDivNum * (i / j);
                float liney = height + vh * k + vh
                               - yy;
                float linex2 = uu 
                          + grwidth / grcon.XDivNum * (i / j);
                gr.DrawLine(mPen, linex1, liney, linex2, liney);

            }
            // Fonts, brushes and the pen are made on every paint and disposed here.
            nametdfo.Dispose();
            textdfo.Dispose();
            textunitdfo.Dispose();
            brushmark.Dispose();
            brushval.Dispose();
            brushname.Dispose();
            brushunit.Dispose();
            mPen.Dispose();
        }

    

        #endregion


        #region 外部から使用
        /// <summary>
        /// Does nothing; redraws go through RefreshAllGraph or Invalidate.
        /// </summary>
        public void UpdateGrCtrl()
        {

        }

        #endregion


        #region Gイベント処理

        #region 位置、ポイントの取得処理
        #endregion

        #region グラフとのデータのやりとり

        #region グラフ


        //グラフコントロール固有データを
        //グラフコントロールに移動
        public void MoveGrconFromGraphCom()
        {
            // Slot 0 is used directly, matching gGraphNo, which is always 0 here.
            grcon = GraphCom.GraphConfig[gPanelNo, 0];

        }

        //グラフコントロール固有データを
        //オーナ(ライン描画コントロール)へ移動
        public void MoveGrconToGraphCom()
        {


            // Writes the panel's working settings back so that code reading GraphCom.GraphConfig,
            // such as the settings dialog, sees them.
            GraphCom.GraphConfig[gPanelNo, 0]
                        = grcon;

        }
        #endregion

        #region オーナ(ライン描画コントロール)
        //グラフ全体を再描画
        public void RefreshAllGraph()
        {
            //デジタル値だけ描く
            //デジタル用ピクチャBOクスの描き直し
            pictureBox1.Invalidate();
        }

        #endregion

        #endregion

        #endregion


    }
}
