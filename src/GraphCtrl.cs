/*
 * Paints one measurement graph into a picture box that fills the control, and turns mouse input on
 * it into zoom, cursor and settings actions. The control works on grcon, its own copy of the
 * shared GraphCom.GraphConfig[GPanelNo, GraphNo] entry. Around every settings dialog, scroll and
 * zoom it moves that entry with MoveGrconToGraphCom and MoveGrconFromGraphCom. Each paint draws,
 * in order, the title buttons, the frame (grid, axis labels, division captions, legend), the
 * channel data and two cursors. The frame pass rebuilds picMouseArea, the hit rectangles that the
 * next MouseDown tests. Pixel positions come from the Get...Graph... helpers, which map sample
 * values through linear, log or date-time axis settings and back, and cursor drag state lives in
 * the panel-wide GraphCom.GPanelConfig entry.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// GraphCtrl の概要の説明です。
    /// </summary>
    public partial class GraphCtrl : System.Windows.Forms.UserControl
    {
        //ドローモード
        public const int DRAW_SPEED = 1;

        //チャイルドモードかどうか
        private bool childMode;
        /// <summary>
        /// Index of the graph panel. It selects the GraphCom.GPanelConfig entry that supplies
        /// cursor colours, font sizes, division modes and drag state, and it is the first index
        /// into GraphCom.GraphConfig.
        /// </summary>
        public int GPanelNo;    //グラフペイン番号
        /// <summary>
        /// Second index into GraphCom.GraphConfig. Together with GPanelNo it names the shared entry
        /// that grcon mirrors and that every settings dialog is constructed with.
        /// </summary>
        public int GraphNo;     //グラフウィンドウ番号
        /// <summary>
        /// Passed in TitleClick and CursorMove arguments so subscribers know which graph raised
        /// them. DrawGraphWinTitle compares it with the panel's CurCtlNo to choose the indicator
        /// colour.
        /// </summary>
        private int CtrlNo;      //コントロール番号
        /// <summary>
        /// First index into MsrChannel.DataChannel and MsrChannel.GDataChannel, and the channel
        /// group passed to every MsrUnit conversion. All data reads, sampling intervals, start
        /// times and unit symbols in this control go through it.
        /// </summary>
        public int GChannelNo;   //データチャンネル番号

        //Graph構造体のコピー
        public GraphDef.stGraphConfig grcon;

        //マウスエリアの情報
        private GraphDef.stPictureMouseArea picMouseArea;
        /// <summary>
        /// Drawing surface created in CreateGraphWin. All graph painting and mouse handling happen
        /// on this picture box; the UserControl's own Paint only forwards to it.
        /// </summary>
        public System.Windows.Forms.PictureBox GrpPicture;
        /// <summary>
        /// Context menu with the settings and left-axis zoom items. The Setting3 title button opens
        /// it from GrpPictureOnMouseDown.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem setGraphBaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setLeftAxisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setChannelDrawToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem LeftRangeUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeftRangeDownToolStripMenuItem;
        /// <summary>
        /// Amplitude scroll bar docked on the right. Its position is kept in step with the graph
        /// config through GraphCom.UpdateAmplitudeScrollBarByInternalPos and
        /// GraphCom.ScrollAmplitudeScrollBar, so any path that changes the left-axis scale should
        /// resync it.
        /// </summary>
        private VScrollBar vScrollBar1;

        //イベント
        //　タイトルラインをクリックしたとき
        public event GraphDef.TitleClickHandler TitleClick;
        //　グラフ内でカーソルバーを移動したとき
        public event GraphDef.CursorMoveHandler CursorMove;
        //　グラフ内のタイムゾーンＩｎをクリックしたとき
        public event GraphDef.TimeZoomInClickHandler TimeZoomInClick;
        //　グラフ内のタイムゾーンＯｕｔをクリックしたとき
        public event GraphDef.TimeZoomOutClickHandler TimeZoomOutClick;
        //　グラフ内のタイムスクロールオンをクリックしたとき
        public event GraphDef.TimeScrollOnClickHandler TimeScrollOnClick;
        //　グラフ内のタイムスクロールオフをクリックしたとき
        public event GraphDef.TimeScrollOffClickHandler TimeScrollOffClick;

        // コンストラクタ
        public GraphCtrl(bool child, int gpno, int grno, int ctrlno,int gchan, GraphDef.stGraphConfig grc)
        {
            childMode = child;

            GPanelNo = gpno;
            GraphNo = grno;
            CtrlNo = ctrlno;
            GChannelNo = gchan;

            // grcon starts from the caller's config. GraphCtrl_Load later replaces it with the
            // GraphCom entry, so once the control has loaded the shared entry wins.
            grcon = grc;  //広義のコピー

            // Creates the menu and scroll bar before CreateGraphWin adds the picture box, so the
            // picture box is added to a control collection that already holds the docked scroll
            // bar.
            InitializeComponent();

            CreateGraphWin();
            
            // Must run before ClearPicMoseArea. That method indexes ChannelName[0] to [63], and
            // the array exists only after InitialPicMoseArea allocates it.
            InitialPicMoseArea();
            // Marks every hit area as absent (X = -1), so clicks that arrive before the first
            // paint match nothing and fall through to the plot-area test.
            ClearPicMoseArea();
        }

        /// <summary>
        /// Retargets the control to another GraphConfig slot without reloading grcon. The next
        /// MoveGrconToGraphCom writes the current grcon into the new slot, and
        /// MoveGrconFromGraphCom reads from it.
        /// </summary>
        public void ChangeGraphIndex(int gpno, int grno)
        {
            GPanelNo = gpno;
            GraphNo = grno;
        }

        // パラメーターの更新
        public void UpdateGraphConfig()
        {
            // Invalidating GrpPicture is what redraws the graph with the new grcon. Layout is not
            // cached anywhere; every paint recomputes it from GetGraphArea and the current config.
            ResizeGraphWin();
            GrpPicture.Invalidate();
        }

        //グラフコンフィグのコピー
        public void MoveGrconFromGraphCom()
        {
            // Pulls the shared entry into the local working copy. Call it after any dialog or
            // GraphCom helper that edits GraphCom.GraphConfig directly, or the next paint will
            // still use the old values.
            grcon = GraphCom.GraphConfig[GPanelNo, GraphNo];
        }

        //グラフコンフィグのコピー
        public void MoveGrconToGraphCom()
        {
            // Pushes local edits back so dialogs and GraphCom helpers that read
            // GraphCom.GraphConfig see them. Every settings dialog path calls this before
            // ShowDialog, and ZoomGraphGrid calls it after changing a division.
            GraphCom.GraphConfig[GPanelNo, GraphNo] = grcon;
        }

        // Graph Control Event

        private void GraphCtrl_Load(object sender, System.EventArgs e)
        {
            // The scroll bar is set from the shared entry first, then that same entry is copied
            // into grcon. The scroll bar and grcon therefore start from one state, whatever the
            // constructor was given.
            GraphCom.UpdateAmplitudeScrollBarByInternalPos(ref GraphCom.GraphConfig[GPanelNo, GraphNo], vScrollBar1);
            MoveGrconFromGraphCom();
        }

        private void GraphCtrl_Resize(object sender, System.EventArgs e)
        {
            ResizeGraphWin();
        }

        private void GraphCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Painting the UserControl forwards to the child picture box, where GrpPictureOnPaint
            // does the real drawing. vScrollBar1_Scroll relies on this: it invalidates the
            // UserControl rather than GrpPicture.
            GrpPicture.Invalidate();
        }

        private void GraphCtrl_Enter(object sender, System.EventArgs e)
        {
            // Focus entering or leaving the control triggers a graph repaint.
            GrpPicture.Invalidate();
        }
        private void GraphCtrl_Leave(object sender, System.EventArgs e)
        {
            GrpPicture.Invalidate();
        }

        private void ChangeGPane(int gpno)
        {
        }
        private void ChangeGraph(int grno, GraphDef.stGraphConfig grc)
        {
        }

        /// <summary>
        /// The order matters. DrawGraphWinFrame clears and rebuilds picMouseArea, fills the graph
        /// background and draws the grid, so data and cursors must come after it or the fill would
        /// hide them. Note that every paint draws in Full mode.
        /// </summary>
        private void GrpPictureOnPaint(object sender,System.Windows.Forms.PaintEventArgs e)
        {
            Graphics gr = e.Graphics;

            //グラフウィンドウタイトルの描画
            DrawGraphWinTitle(gr);

            //グラフウィンドウのフレームを描く
            DrawGraphWinFrame(gr);

            //グラフウィンドウのデータを描く
            //オシロモードの場合、スクロール中も描くと波形が止まるのでFullを指定
            //チャートモードでDynamicにしてしまうと印刷に不具合がある。また、スクロール中に遅くなる
            DrawGraphWinData(gr, GraphDef.enumGraphDrawMode.Full);

            //２つのカーソルを描く
            DrawGraphCursor(gr, 0);
            // Cursor 0 is drawn before cursor 1, so where the two lines coincide cursor 1's colour
            // shows.
            DrawGraphCursor(gr, 1);
        }

        //　画面をクリックしたとき、ビューが無効でない場合にイベントを発行
        private void GrpPictureOnClick(object sender,System.EventArgs e)
        {
            // Raised for every click in the picture box, after MouseDown has already handled the
            // same press (zoom, cursor, dialog or menu). CtrlNo tells subscribers which graph was
            // clicked.
            GraphDef.TitleClickArgs args = new GraphDef.TitleClickArgs(e, CtrlNo);

            if (TitleClick != null)
            {
                TitleClick(this, args);
            }
        }

        //　ダブルクリック
        private void GrpPictureOnDoubleClick(object sender,System.EventArgs e)
        {
        }

        /// <summary>
        /// Tests hit areas in a fixed priority: the division captions for the left, right and
        /// bottom axes, then the two cursors (left button only), the legend, the three title
        /// buttons, and finally the plot rectangle. The first match returns. A click on a caption
        /// drawn inside the plot therefore never moves a cursor, and a caught cursor never opens
        /// the legend dialog.
        /// </summary>
        private void GrpPictureOnMouseDown(object sender,System.Windows.Forms.MouseEventArgs e)
        {
            int w;
            int h;
            int lw;
            int lh;

            w = GrpPicture.ClientSize.Width;
            h = GrpPicture.ClientSize.Height;

            int lx1, ly1, lx2, ly2;

            Rectangle rt;

            // Plot rectangle used only for cursor placement. It starts at TopSpace and is inset 2
            // pixels on the right and bottom. It differs slightly from GetGraphArea, which starts
            // at y = 0 and shifts right when LissajousOn is set.
            lx1 = grcon.LeftSpace + 2 + grcon.LegendSpace;
            ly1 = grcon.TopSpace;
            lx2 = w - grcon.RightSpace - 2;
            ly2 = h - grcon.BottomSpace - 2;

            rt = new Rectangle(lx1, ly1, lx2 - lx1, ly2 - ly1);
            lw = rt.Right - rt.Left;
            lh = rt.Bottom - rt.Top;

            //Leftのグリッドを拡大、縮小
            if (picMouseArea.DivLeft.X >= 0)
            {
                // DivLeft is the box of the left-axis '/divL' caption recorded by the last
                // DrawGraphWinFrame. X >= 0 means the caption was drawn; log axes draw none, so it
                // stays -1 for them.
                if (MyCsBase.CheckRectangleIn(picMouseArea.DivLeft, e.X, e.Y))
                {
                    switch (e.Button)
                    {
                        case MouseButtons.Left:
                            // With a panel-wide (Common) Y division mode nothing zooms. The click
                            // is still consumed by the return below, so it does not reach the
                            // cursor or legend checks.
                            if (GraphCom.GPanelConfig[GPanelNo].YDivMode == GPanelDef.enumDivMode.Common)
                            {
                            }
                            else
                            {
                                // The left button on a division caption widens the division (zoom
                                // out), and the right button narrows it (zoom in). ZoomGraphGrid
                                // already writes GraphCom, so only a repaint follows.
                                ZoomGraphGrid(GraphDef.enumGridClass.Left, GraphDef.enumZoomMode.Out);
                                GrpPicture.Invalidate();
                            }
                            break;
                        case MouseButtons.Middle:
                            break;
                        case MouseButtons.Right:
                            if (GraphCom.GPanelConfig[GPanelNo].YDivMode == GPanelDef.enumDivMode.Common)
                            {
                            }
                            else
                            {
                                ZoomGraphGrid(GraphDef.enumGridClass.Left, GraphDef.enumZoomMode.In);
                                GrpPicture.Invalidate();
                            }
                            break;
                    }

                    // Returns after any hit in the caption box, including a middle-button press
                    // that did nothing. The click must not fall through to the cursor or legend
                    // handling.
                    return;
                }
            }

            //Rightのグリッドを拡大、縮小
            if (grcon.RgEnabled == true)
            {
                // Only tested while the right axis is enabled, which matches the frame code: it
                // records DivRight only in that case.
                if (picMouseArea.DivRight.X >= 0)
                {
                    if (MyCsBase.CheckRectangleIn(picMouseArea.DivRight, e.X, e.Y))
                    {
                        switch (e.Button)
                        {
                            case MouseButtons.Left:
                                if (GraphCom.GPanelConfig[GPanelNo].YDivMode == GPanelDef.enumDivMode.Common)
                                {
                                }
                                else
                                {
                                    ZoomGraphGrid(GraphDef.enumGridClass.Right, GraphDef.enumZoomMode.Out);
                                    GrpPicture.Invalidate();
                                }
                                break;
                            case MouseButtons.Middle:
                                break;
                            case MouseButtons.Right:
                                if (GraphCom.GPanelConfig[GPanelNo].YDivMode == GPanelDef.enumDivMode.Common)
                                {
                                }
                                else
                                {
                                    ZoomGraphGrid(GraphDef.enumGridClass.Right, GraphDef.enumZoomMode.In);
                                    GrpPicture.Invalidate();
                                }
                                break;
                        }

                        return;
                    }
                }
            }

            //Bottomのグリッドを拡大、縮小
            if (picMouseArea.DivBottom.X >= 0)
            {
                if (MyCsBase.CheckRectangleIn(picMouseArea.DivBottom, e.X, e.Y))
                {
                    switch (e.Button)
                    {
                        case MouseButtons.Left:
                            // The bottom axis follows the panel's X division mode, not the Y mode
                            // used for the vertical axes.
                            if (GraphCom.GPanelConfig[GPanelNo].XDivMode == GPanelDef.enumDivMode.Common)
                            {
                            }
                            else
                            {
                                ZoomGraphGrid(GraphDef.enumGridClass.Bottom, GraphDef.enumZoomMode.Out);
                                GrpPicture.Invalidate();
                            }
                            break;
                        case MouseButtons.Middle:
                            break;
                        case MouseButtons.Right:
                            if (GraphCom.GPanelConfig[GPanelNo].XDivMode == GPanelDef.enumDivMode.Common)
                            {
                            }
                            else
                            {
                                ZoomGraphGrid(GraphDef.enumGridClass.Bottom, GraphDef.enumZoomMode.In);
                                GrpPicture.Invalidate();
                            }
                            break;
                    }

                    return;
                }
            }

            // Only the left button can grab a cursor. Middle and right presses fall through to the
            // legend, button and plot checks below.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    //左ボタンでカーソル付近はカーソルつかみ
                    if (CheckGraphCursorCatch(0, e.X, e.Y) == true)
                    {
                        // Grab state is stored on the panel config, not on this control. The drag
                        // continues in GrpPictureOnMouseMove and ends in GrpPictureOnMouseUp.
                        // Cursor 0 is tested first, so it wins when both lines are within reach.
                        GraphCom.GPanelConfig[GPanelNo].CurCursorNo = 0;
                        GraphCom.GPanelConfig[GPanelNo].CursorCatch = true;
                        return;
                    }
                    if (CheckGraphCursorCatch(1, e.X, e.Y) == true)
                    {
                        GraphCom.GPanelConfig[GPanelNo].CurCursorNo = 1;
                        GraphCom.GPanelConfig[GPanelNo].CursorCatch = true;
                        return;
                    }
                    break;
                case MouseButtons.Middle:
                    break;
                case MouseButtons.Right:
                    break;
            }

            //グラフ信号名でのクリック
            if (picMouseArea.ChannelName[0].X >= 0)
            {
                // A click in the legend opens the channel dialog for this graph. On OK the new
                // config is pulled, the scroll bar is synced against the shared entry (passed by
                // ref), and the entry is pulled again so grcon includes whatever that sync
                // changed.
                DialogResult ret;
                fmSetGraphChannel cform = new fmSetGraphChannel(GPanelNo, GraphNo, GChannelNo);

                if (MyCsBase.CheckRectangleIn(picMouseArea.ChannelName[0], e.X, e.Y))
                {
                    ret = cform.ShowDialog();
                    if (ret == DialogResult.OK)
                    {
                        MoveGrconFromGraphCom();
                        //本来Scrollbarをいじった時にしか、発生しない処理
                        GraphCom.UpdateAmplitudeScrollBarByInternalPos(ref GraphCom.GraphConfig[GPanelNo, GraphNo], vScrollBar1);
                        MoveGrconFromGraphCom();
                        GrpPicture.Invalidate();
                    }
                    return;
                }
            }

            //Setting1ボタン
            if (picMouseArea.Setting1.X >= 0)
            {
                // Setting1 is the '+' title button. It narrows the left-axis division
                // (ZoomGraphGrid writes GraphCom), resyncs the scroll bar against that entry, then
                // re-reads it into grcon.
                if (MyCsBase.CheckRectangleIn(picMouseArea.Setting1, e.X, e.Y))
                {
                    ZoomGraphGrid(GraphDef.enumGridClass.Left, GraphDef.enumZoomMode.In);
                    GraphCom.UpdateAmplitudeScrollBarByInternalPos(ref GraphCom.GraphConfig[GPanelNo, GraphNo], vScrollBar1);
                    MoveGrconFromGraphCom();
                    GrpPicture.Invalidate();
                    return;
                }
            }
            if (picMouseArea.Setting2.X >= 0)
            {
                if (MyCsBase.CheckRectangleIn(picMouseArea.Setting2, e.X, e.Y))
                {
                    // Setting2 is the '-' title button. It follows the same steps with a wider
                    // division.
                    ZoomGraphGrid(GraphDef.enumGridClass.Left, GraphDef.enumZoomMode.Out);
                    GraphCom.UpdateAmplitudeScrollBarByInternalPos(ref GraphCom.GraphConfig[GPanelNo, GraphNo], vScrollBar1);
                    MoveGrconFromGraphCom();
                    GrpPicture.Invalidate();
                    return;
                }
            }
            if (picMouseArea.Setting3.X >= 0)
            {
                // Setting3 is the settings title button. It opens the context menu at the picture
                // box's top-left corner.
                if (MyCsBase.CheckRectangleIn(picMouseArea.Setting3, e.X, e.Y))
                {
                    Point pt = new Point(0, 0);
                    contextMenuStrip1.Show(GrpPicture, pt);
                    return;
                }
            }


            //グラフ領域でのマウスダウン
            if (lx1 <= e.X && e.X <= lx2 && ly1 <= e.Y && e.Y <= ly2)
            {
                // Inside the plot, a left click moves the panel's current cursor (CurCursorNo) to
                // the sample under the mouse and raises CursorMove. A false return from
                // SetGraphCursorFromMousePos, for example when the bottom axis is an X data
                // channel, leaves everything unchanged and raises nothing.
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        if (SetGraphCursorFromMousePos(GraphCom.GPanelConfig[GPanelNo].CurCursorNo, e.X, e.Y) == true)
                        {
                            GraphDef.CursorMoveArgs args = new GraphDef.CursorMoveArgs(e, CtrlNo);

                            if (CursorMove != null)
                            {
                                CursorMove(this, args);
                            }

                            GrpPicture.Invalidate();
                        }
                        break;
                    case MouseButtons.Middle:
                        break;
                    case MouseButtons.Right:
                        break;
                }

            }
        }

        private void GrpPictureOnMouseMove(object sender,System.Windows.Forms.MouseEventArgs e)
        {
            // Drags the cursor chosen in MouseDown while the panel flag is set. Every move that
            // maps to a sample raises CursorMove and repaints, even when the sample index has not
            // changed.
            if (GraphCom.GPanelConfig[GPanelNo].CursorCatch == true)
            {
                if (SetGraphCursorFromMousePos(GraphCom.GPanelConfig[GPanelNo].CurCursorNo, e.X, e.Y) == true)
                {
                    GraphDef.CursorMoveArgs args = new GraphDef.CursorMoveArgs(e, CtrlNo);

                    if (CursorMove != null)
                    {
                        CursorMove(this, args);
                    }

                    GrpPicture.Invalidate();

                }

            }
        }

        private void GrpPictureOnMouseUp(object sender,System.Windows.Forms.MouseEventArgs e)
        {

            // Releasing any button ends the drag for every graph on the panel, because the flag
            // lives in the shared panel config.
            GraphCom.GPanelConfig[GPanelNo].CursorCatch = false;

        }

        /// <summary>
        /// Pushes grcon so ScrollAmplitudeScrollBar works on current values, applies the new
        /// position to the shared entry, then pulls the result back. The repaint goes through the
        /// UserControl, whose Paint invalidates GrpPicture.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            int newvalue = e.NewValue;
            MoveGrconToGraphCom();
            GraphCom.ScrollAmplitudeScrollBar(ref GraphCom.GraphConfig[GPanelNo, GraphNo], GChannelNo, vScrollBar1, newvalue);
            MoveGrconFromGraphCom();
            this.Invalidate();
        }

        private void setGraphBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSetGraphWindowBase();
        }

        private void setLeftAxisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSetGraphWindowLeft();
        }
        private void setRightAxisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSetGraphWindowRight();
        }
        private void setBottomtAxisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSetGraphWindowBottom();
        }
        private void setChannelDrawToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSetGraphWindowChannel();
        }

        /// <summary>
        /// The settings dialogs share one pattern: push grcon, then let the dialog edit the
        /// GraphCom entry named by GPanelNo and GraphNo. On OK the entry is pulled back and the
        /// derived grid fields are recomputed. On Cancel grcon keeps its values, which already
        /// match the pushed entry.
        /// </summary>
        private void ShowSetGraphWindowBase()
        {
            DialogResult ret;
            fmSetGraphWindowBase cform = new fmSetGraphWindowBase(GPanelNo, GraphNo);

            MoveGrconToGraphCom();
            ret = cform.ShowDialog();
            if (ret == DialogResult.OK)
            {
                MoveGrconFromGraphCom();
                // For each axis, the control items are rebuilt from its division and the grid is
                // then moved with MoveNearPositionGraphGridByInternalBase. The base dialog can
                // affect all three axes, so all three are redone in the same order.
                GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
                GraphCom.MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
                GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
                GraphCom.MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
                GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
                GraphCom.MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
                // The recomputed values live in grcon only here. GraphCom's entry catches up at
                // the next MoveGrconToGraphCom, for example on a zoom, scroll or dialog.
                UpdateGraphConfig();
            }
        }
        private void ShowSetGraphWindowLeft()
        {
            DialogResult ret;
            fmSetGraphWindowLeft cform = new fmSetGraphWindowLeft(GPanelNo, GraphNo, GChannelNo);

            MoveGrconToGraphCom();
            ret = cform.ShowDialog();
            if (ret == DialogResult.OK)
            {
                MoveGrconFromGraphCom();

                // The left-axis dialog also re-derives the axis data range from the channel data
                // before the divisions are rebuilt.
                GraphCom.SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
                GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
                GraphCom.MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Left);
                // Unlike the other dialogs, this one syncs the amplitude scroll bar against grcon
                // and pushes the result to GraphCom straight away. The shared entry and the scroll
                // bar then agree with the new left-axis scale.
                GraphCom.UpdateAmplitudeScrollBarByInternalPos(ref grcon, vScrollBar1);
                MoveGrconToGraphCom();
                UpdateGraphConfig();
            }
        }
        private void ShowSetGraphWindowRight()
        {
            DialogResult ret;
            fmSetGraphWindowRight cform = new fmSetGraphWindowRight(GPanelNo, GraphNo, GChannelNo);

            MoveGrconToGraphCom();
            ret = cform.ShowDialog();
            if (ret == DialogResult.OK)
            {
                MoveGrconFromGraphCom();
                GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
                GraphCom.MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Right);
                UpdateGraphConfig();
            }
        }
        private void ShowSetGraphWindowBottom()
        {
            DialogResult ret;
            fmSetGraphWindowBottom cform = new fmSetGraphWindowBottom(GPanelNo, GraphNo, GChannelNo);

            MoveGrconToGraphCom();
            ret = cform.ShowDialog();
            if (ret == DialogResult.OK)
            {
                MoveGrconFromGraphCom();
                GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
                GraphCom.MoveNearPositionGraphGridByInternalBase(ref grcon, GChannelNo, GraphDef.enumGridClass.Bottom);
                UpdateGraphConfig();
            }
        }
        private void ShowSetGraphWindowChannel()
        {
            DialogResult ret;
            fmSetGraphChannel cform = new fmSetGraphChannel(GPanelNo, GraphNo, GChannelNo);

            MoveGrconToGraphCom();
            ret = cform.ShowDialog();
            if (ret == DialogResult.OK)
            {
                // Channel selection and style changes need no grid recomputation, so the pulled
                // config is simply redrawn.
                MoveGrconFromGraphCom();
                UpdateGraphConfig();
            }
        }

        private void LeftRangeUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu zoom in on the left axis. ZoomGraphGrid already writes GraphCom, so only a
            // repaint follows; unlike the '+' title button, this path does not resync the scroll
            // bar.
            ZoomGraphGrid(GraphDef.enumGridClass.Left, GraphDef.enumZoomMode.In);
            GrpPicture.Invalidate();
        }

        private void LeftRangeDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZoomGraphGrid(GraphDef.enumGridClass.Left, GraphDef.enumZoomMode.Out);
            GrpPicture.Invalidate();
        }
        private void RightRangeUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void RightRangeDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void BottomRangeUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void BottomRangeDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the picture box in code and wires its paint, click and mouse events to the
        /// GrpPictureOn* handlers. Nothing draws on the UserControl itself.
        /// </summary>
        private void CreateGraphWin()
        {
            int w, h;

            w = this.ClientSize.Width;
            h = this.ClientSize.Height;

            // PictureBox
            GrpPicture = new System.Windows.Forms.PictureBox();
            GrpPicture.Name = "GrpPicutre";
            GrpPicture.Tag = 0;
            GrpPicture.BackColor = System.Drawing.Color.AliceBlue;

            // Fill docking makes the picture box take the space beside the right-docked scroll bar
            // and follow every resize. The layout is recomputed on the next paint.
            GrpPicture.Dock = DockStyle.Fill;

            GrpPicture.Paint += new System.Windows.Forms.PaintEventHandler(GrpPictureOnPaint);
            GrpPicture.Click += new System.EventHandler(GrpPictureOnClick);
            GrpPicture.DoubleClick += new System.EventHandler(GrpPictureOnDoubleClick);
            GrpPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(GrpPictureOnMouseDown);
            GrpPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(GrpPictureOnMouseMove);
            GrpPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(GrpPictureOnMouseUp);

            this.Controls.Add(GrpPicture);
        }

        //ピクチャコントロールのクリック
        private void GrpButton_Click(object sender, System.EventArgs e)
        {
        }

        private void ResizeGraphWin()
        {
            int w, h;

            w = this.ClientSize.Width;
            h = this.ClientSize.Height;
        }

        /// <summary>
        /// ChannelName holds 64 rectangles. The frame code sets only index 0, which covers the
        /// whole legend block, and the hit test reads only that index.
        /// </summary>
        private void InitialPicMoseArea()
        {
            picMouseArea.ChannelName = new Rectangle[64];
        }

        /// <summary>
        /// X = -1 is the "not present" marker. Every hit test checks X &gt;= 0 before calling
        /// CheckRectangleIn, so only the X field needs resetting; Y, width and height keep stale
        /// values.
        /// </summary>
        private void ClearPicMoseArea()
        {
            int dchno;

            // マウス判定エリアのクリア
            picMouseArea.Title.X = -1;
            picMouseArea.Setting1.X = -1;
            picMouseArea.Setting2.X = -1;
            picMouseArea.Setting3.X = -1;
            picMouseArea.Setting4.X = -1;
            picMouseArea.Setting5.X = -1;
            picMouseArea.Setting6.X = -1;
            picMouseArea.Setting7.X = -1;


            picMouseArea.ChannelNum = 0;
            for (dchno = 0; dchno < 64; dchno++)
            {
                picMouseArea.ChannelName[dchno].X = -1;
            }

            picMouseArea.GridLeft.X = -1;
            picMouseArea.GridRight.X = -1;
            picMouseArea.GridTop.X = -1;
            picMouseArea.GridBottom.X = -1;
            picMouseArea.DivLeft.X = -1;
            picMouseArea.DivRight.X = -1;
            picMouseArea.DivBottom.X = -1;
        }

        /// <summary>
        /// Returns the plot rectangle in picture-box pixels, used by the frame, data, cursor and
        /// mouse-to-sample code. It spans y = 0 down to BottomSpace above the bottom. The left edge
        /// is LeftSpace + 2 + LegendSpace, plus 2 + LissajousSpace when the Lissajous pane is on.
        /// Example: width 600, height 300, LeftSpace 40, LegendSpace 100, RightSpace 10,
        /// BottomSpace 30 and Lissajous off give x 142 to 588 and y 0 to 270.
        /// </summary>
        private Rectangle GetGraphArea()
        {
            // タイトルバー以下の領域を得る。
            int w, h;
            int lx1, ly1, lx2, ly2;
            System.Drawing.Rectangle rt;

            w = GrpPicture.ClientSize.Width;
            h = GrpPicture.ClientSize.Height;

            //左右で２mm、上下で20mm未満を黒い囲いがない色なしの状態にしておこう
            //目盛り数値の書き込みエリアを確保する
            //数値の書き込みは外枠の内側に付ける。
            lx1 = grcon.LeftSpace + 2 + grcon.LegendSpace;
            if (grcon.LissajousOn == true)
            {
                lx1 = lx1 + 2 + grcon.LissajousSpace;
            }

            ly1 = 0;
            lx2 = w - grcon.RightSpace - 2;
            ly2 = h - grcon.BottomSpace;

            rt = new Rectangle(lx1, ly1, lx2 - lx1, ly2 - ly1);

            return rt;
        }

        /// <summary>
        /// Area of the Lissajous pane. Its left edge is LeftSpace + 2 + LegendSpace, plus 2 +
        /// DigitalValueSpace when DigitalValueOn &gt; 0, plus 2. Its width is LissajousSpace capped
        /// at the pane's height. Example: LeftSpace 40, LegendSpace 100, DigitalValueOn 0,
        /// LissajousSpace 300, height 250 and BottomSpace 30 give x 144, height 220 and width 220.
        /// </summary>
        private Rectangle GetOptionGraphArea()
        {
            // タイトルバー以下の領域を得る。
            int w, h;
            int lx1, ly1, lx2, ly2;
            System.Drawing.Rectangle rt;

            w = GrpPicture.ClientSize.Width;
            h = GrpPicture.ClientSize.Height;

            //左右で２mm、上下で20mm未満を黒い囲いがない色なしの状態にしておこう
            //目盛り数値の書き込みエリアを確保する
            //数値の書き込みは外枠の内側に付ける。
            lx1 = grcon.LeftSpace + 2 + grcon.LegendSpace;
            if (grcon.DigitalValueOn > 0)
            {
                lx1 = lx1 + 2 + grcon.DigitalValueSpace;
            }

            lx1 = lx1 + 2;
            ly1 = 0;
            lx2 = grcon.LissajousSpace;
            ly2 = h - grcon.BottomSpace;

            if (lx2 > ly2)
            {
                lx2 = ly2;
            }
            rt = new Rectangle(lx1, ly1, lx2, ly2);

            return rt;
        }

        /// <summary>
        /// Builds the label for gridline index on one axis. Linear axes give base + div × index,
        /// formatted with the axis digit count. Log axes shift the index by the log base and use
        /// ten to that power. With uniton true the axis unit symbol is appended. A grid class that
        /// matches no case returns an empty string.
        /// </summary>
        public string GetGridValueText(GraphDef.enumGridClass gridno, int index, bool uniton)
        {
            string txt = "";
            double dbl;

            switch (gridno)
            {
                case GraphDef.enumGridClass.Left:
                    if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                    {
                        // Example: base -5, division 1, index 7 gives 2. The value is formatted
                        // with LgLineaDrawDigits.
                        dbl = grcon.LgLinearBaseValue + grcon.LgLinearDivValue * index;

                        txt = MyCsBase.GetFloatString(dbl, grcon.LgLineaDrawDigits);
                    }
                    else
                    {
                        index = index + grcon.LgLogBaseValue;
                        // Example: log base -2 and index 3 give 10^1 = 10, formatted in
                        // LgLogDrawStyle. The shifted index stays local to this call.
                        dbl = Math.Pow(10, index);

                        {
                            txt = MyCsBase.FloatToLogStr((int)grcon.LgLogDrawStyle,
                                dbl);
                        }
                    }

                    if (uniton == true)
                    {
                        txt += MsrUnit.GetSymbolName(GChannelNo, grcon.LgUnit, grcon.LgUnitSymbol);
                    }

                    break;
                case GraphDef.enumGridClass.Right:
                    if (grcon.RgMode == GraphDef.enumGridMode.Linear)
                    {
                        dbl = grcon.RgLinearBaseValue + grcon.RgLinearDivValue * index;

                        txt = MyCsBase.GetFloatString(dbl, grcon.RgLineaDrawDigits);
                    }
                    else
                    {
                        index = index + grcon.RgLogBaseValue;
                        dbl = Math.Pow(10, index);

                        {
                            txt = MyCsBase.FloatToLogStr((int)grcon.RgLogDrawStyle,
                                dbl);
                        }
                    }
                    if (uniton == true)
                    {
                        txt += MsrUnit.GetSymbolName(GChannelNo, grcon.RgUnit, grcon.RgUnitSymbol);
                    }
                    break;
                case GraphDef.enumGridClass.Bottom:
                    if (grcon.BgMode == GraphDef.enumGridMode.Linear)
                    {
                        dbl = grcon.BgLinearBaseValue + grcon.BgLinearDivValue * index;

                        txt = MyCsBase.GetFloatString(dbl, grcon.BgLineaDrawDigits);
                    }
                    else
                    {
                        index = index + grcon.BgLogBaseValue;
                        dbl = Math.Pow(10, index);

                        {
                            txt = MyCsBase.FloatToLogStr((int)grcon.BgLogDrawStyle,
                            dbl);
                        }
                    }

                    if (uniton == true)
                    {
                        txt += MsrUnit.GetSymbolName(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol);
                    }

                    break;

            }
            return txt;
        }

        /// <summary>
        /// Returns how many label lines (text1, text2) a date-time bottom axis needs at one
        /// gridline index. A unit axis returns 0 with both texts empty, so callers' n &lt; len
        /// loops draw nothing.
        /// </summary>
        private int GetGridDateTimeTextBg(int index,out string text1, out string text2)
        {
            text1 = "";
            text2 = "";

            if (grcon.BgType == GraphDef.enumGridType.Unit)
            {
                return 0;
            }

            int ret = MyCsBase.GetDateTimeGraphString(grcon.BgDateTimeBaseValue,
                grcon.BgDateTimeDiv, index, grcon.BgDateTimeMode,
                out text1, out text2);

            return ret;
        }

        //１Divの全文字列の中で最も大きい文字列を得るのに使う
        private string GetGridDivMaxText()
        {
            // Builds the left, optional right and bottom per-division strings and keeps the
            // longest by character count; on a tie the earlier one is kept. Callers measure this
            // string to place the caption column so that every caption starts at one x. Left and
            // right are formatted as linear whatever their mode.
            int n, m, len, k;
            string txt = "";
            string data = "";
            string[] txtdata = new string[256];
            double dbl;

            n = 0;
            dbl = grcon.LgLinearDivValue;
            data = MyCsBase.GetFloatString(dbl, grcon.LgLineaDrawDigits);
            // Same text as GetGridDivText(Left). Keep the two in step, or the column offset will
            // not match the captions actually drawn.
            txtdata[n] = data + MsrUnit.GetSymbolName(GChannelNo, grcon.LgUnit, grcon.LgUnitSymbol) + "/divL";
            n++;

            if (grcon.RgEnabled == true)
            {
                dbl = grcon.RgLinearDivValue;
                data = MyCsBase.GetFloatString(dbl, grcon.RgLineaDrawDigits);
                txtdata[n] = data + MsrUnit.GetSymbolName(GChannelNo, grcon.RgUnit, grcon.RgUnitSymbol) + "/divR";
                n++;
            }

            if (grcon.BgType == GraphDef.enumGridType.Unit)
            {
                dbl = grcon.BgLinearDivValue;
                data = MyCsBase.GetFloatString(dbl, grcon.BgLineaDrawDigits);
                data += MsrUnit.GetSymbolName(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol);
            }
            else
            {
                data = MyCsBase.GetDateTimeDivName(grcon.BgDateTimeDiv);
            }
            txtdata[n] = data + "/div";
            n++;
            
            len = 0;
            txt = "";

            for (m = 0; m < n; m++)
            {
                if (m == 0)
                {
                    txt = txtdata[m];
                    len = txtdata[m].Length;
                }
                else
                {
                    k = txtdata[m].Length;
                    if (k > len)
                    {
                        txt = txtdata[m];
                        len = k;
                    }
                }
            }

            return txt;
        }

        //１divの文字列
        private string GetGridDivText(GraphDef.enumGridClass gridno)
        {
            // Per-division caption drawn in the plot corner and used as a click target for
            // zooming. It is value + unit + '/divL' or '/divR', or '/div' for the bottom axis; a
            // date-time bottom axis uses its division name. A disabled right axis or an unknown
            // class gives an empty string.
            string txt;
            double dbl;
            switch (gridno)
            {
                case GraphDef.enumGridClass.Left:
                    dbl = grcon.LgLinearDivValue;
                    txt = MyCsBase.GetFloatString(dbl, grcon.LgLineaDrawDigits);
                    txt = txt + MsrUnit.GetSymbolName(GChannelNo, grcon.LgUnit, grcon.LgUnitSymbol) + "/divL";
                    break;
                case GraphDef.enumGridClass.Right:
                    if (grcon.RgEnabled == true)
                    {
                        dbl = grcon.RgLinearDivValue;
                        txt = MyCsBase.GetFloatString(dbl, grcon.RgLineaDrawDigits);
                        txt = txt + MsrUnit.GetSymbolName(GChannelNo, grcon.RgUnit, grcon.RgUnitSymbol) + "/divR";
                    }
                    else
                    {
                        txt = "";
                    }
                        break;
                case GraphDef.enumGridClass.Bottom:
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        dbl = grcon.BgLinearDivValue;
                        txt = MyCsBase.GetFloatString(dbl, grcon.BgLineaDrawDigits);
                        txt = txt + MsrUnit.GetSymbolName(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol) + "/div";
                    }
                    else
                    {
                        txt = MyCsBase.GetDateTimeDivName(grcon.BgDateTimeDiv) + "/div";
                    }
                    break;
                default:
                    txt = "";
                    break;
            }
            return txt;
        }

        // テキストの背景を塗りつぶす
        private void DrawTextBackFill(Graphics gr, Brush brBack, Brush brGrid, Font ft,
             float xf1, float yf1, string text)
        {
            // Fills a box the measured size of the text before drawing it, so dashed gridlines
            // under the label do not show through.
            SizeF ft1;

            ft1 = new SizeF();
            ft1 = gr.MeasureString(text, ft);
            gr.FillRectangle(brBack, xf1, yf1, ft1.Width, ft1.Height);
            gr.DrawString(text, ft, brGrid, xf1, yf1);
        }
        // テキストの背景を塗りつぶす
        private void DrawTextBackFillRect(Graphics gr, Brush brBack, Brush brGrid, Font ft,
             RectangleF rtf, string text)
        {
            // Fills only the measured text size at the rectangle's corner but draws the text
            // inside rtf. The text can therefore wrap or clip to rtf while the background box
            // stays text-sized.
            SizeF ft1;

            ft1 = new SizeF();
            ft1 = gr.MeasureString(text, ft);
            gr.FillRectangle(brBack, rtf.Left, rtf.Top, ft1.Width, ft1.Height);
            gr.DrawString(text, ft, brGrid, rtf);
        }
        // テキストの背景を塗りつぶす
        private void DrawTextBackFillRect2(Graphics gr, Brush brBack, Brush brFront, Font ft,
   RectangleF rtf, string text)
        {
            // Fills the whole rectangle rather than the text size. The large-layout legend uses it
            // to draw rows on a white band.
            SizeF ft1;

            ft1 = new SizeF();
            gr.FillRectangle(brBack, rtf.Left, rtf.Top, rtf.Width, rtf.Height);
            gr.DrawString(text, ft, brFront, rtf);
        }

        //パネルを描く
        private void DrawPanel(Graphics gr, Brush brPanel,
            float xf1, float yf1, float xf2, float yf2)
        {
            // Draws a raised panel: a fill, light top and left edges, and dark bottom and right
            // edges. x2 and y2 are pulled in by one, so the given right and bottom coordinates are
            // exclusive. Example: (19, 1, 36, 18) fills 17 × 17 pixels from 19,1 to 35,17.
            int x1, y1, x2, y2;
            int wd, ht;
            Pen penLight;
            Pen penDrove;

            x1 = (int)xf1;
            y1 = (int)yf1;
            x2 = (int)xf2;
            y2 = (int)yf2;

            x2--;
            y2--;

            wd = x2 - x1 + 1;
            ht = y2 - y1 + 1;

            //Obligueを描き方
            penLight = new Pen(Color.Silver, (float)1.0);  //明るい
            penDrove = new Pen(Color.DimGray, (float)1.0);  //暗い

            gr.FillRectangle(brPanel, x1, y1, wd, ht);

            gr.DrawLine(penLight, x1, y2, x1, y1);
            gr.DrawLine(penLight, x1, y1, x2, y1);
            gr.DrawLine(penDrove, x1, y2, x2, y2);
            gr.DrawLine(penDrove, x2, y2, x2, y1);
        }

        //へこんだパネルを描く
        private void DrawDownPanel(Graphics gr, Brush brPanel,
            int x1, int y1, int x2, int y2)
        {
            // Draws a sunken panel with the edge colours swapped. Here x2 and y2 are inclusive, so
            // (1, 1, 18, 18) fills 18 × 18 pixels.
            int wd, ht;
            Pen penLight;
            Pen penDrove;

            wd = x2 - x1 + 1;
            ht = y2 - y1 + 1;

            //Obligueを描き方
            penLight = new Pen(Color.WhiteSmoke, (float)1.0);  //明るい
            penDrove = new Pen(Color.DimGray, (float)1.0);  //暗い

            gr.FillRectangle(brPanel, x1, y1, wd, ht);

            gr.DrawLine(penDrove, x1, y2, x1, y1);
            gr.DrawLine(penDrove, x1, y1, x2, y1);
            gr.DrawLine(penLight, x1, y2, x2, y2);
            gr.DrawLine(penLight, x2, y2, x2, y1);
        }

        /// <summary>
        /// Draws a strip of 17-pixel-high controls from x = 1: an indicator square, a '+' button at
        /// 19, a '-' button at 37 and a 34-wide settings button at 54. It records no hit areas.
        /// DrawGraphWinFrame records Setting1 to Setting3 at the same positions, so moving anything
        /// here needs the matching change there.
        /// </summary>
        private void DrawGraphWinTitle(Graphics gr)
        {
            // グラフタイトルをセット
            Rectangle rt;
            Brush Gr_Brush;
            int px1, py1, px2, py2;
            int px1m, px2m;
            int px1s, px2s;
            int px1b, px2b;
            int lx1, ly1, lx2, ly2;
            int wd, ht;
            Font fnt;
            Brush brMes;
            Brush Buff_Brush;
            SizeF cursz;        // カーソルパスの大きさ
            string mes;
            float xf,yf;

            cursz = new SizeF();

            px1 = 1;
            px1m = 19;
            px2m = 37;
            px2 = 54;

            py1 = 1;
            py2 = py1 + 17;

            // Tomato marks the panel's current control (CurCtlNo) and BlueViolet the others. The
            // colour changes only on a repaint after CurCtlNo changes.
            if (CtrlNo == GraphCom.GPanelConfig[GPanelNo].CurCtlNo)
            {
                Gr_Brush = new SolidBrush(Color.Tomato);
            }
            else
            {
                Gr_Brush = new SolidBrush(Color.BlueViolet);
            }

            // Indicator square drawn sunken from x 1 to 18 inclusive, because DrawDownPanel treats
            // its end coordinates as inclusive.
            DrawDownPanel(gr, Gr_Brush, px1, py1, px1 + 17, py2);

            // Button glyphs use a fixed 10-point bold font, not the panel's font size settings.
            fnt = new Font("MS UI Gothic", 10, FontStyle.Bold);
            Buff_Brush = new SolidBrush(Color.Gainsboro);

            // Raised '+' button. DrawPanel's exclusive end makes it 17 wide, x 19 to 35, which
            // matches the Setting1 hit box.
            DrawPanel(gr, Buff_Brush, px1m, py1, px1m + 17, py2);

            Buff_Brush = new SolidBrush(Color.Black);
            mes = "+";
            cursz = gr.MeasureString(mes, fnt);
            // Centres the glyph in a 17-pixel cell. For example, a measured width of 9 gives xf =
            // 19 + 4.
            xf = px1m + (17 - cursz.Width) / 2;
            yf = py1 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            Buff_Brush = new SolidBrush(Color.Gainsboro);
            DrawPanel(gr, Buff_Brush, px2m, py1, px2m + 17, py2);

            Buff_Brush = new SolidBrush(Color.Black);
            mes = "-";
            cursz = gr.MeasureString(mes, fnt);
            xf = px2m + (17 - cursz.Width) / 2;
            yf = py1 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            Buff_Brush = new SolidBrush(Color.Gainsboro);
            // Drawn 34 wide to match the Setting3 hit width of 17 * 2 recorded in
            // DrawGraphWinFrame.
            DrawPanel(gr, Buff_Brush, px2, py1, px2 + 34, py2);
            Buff_Brush = new SolidBrush(Color.Black);
            mes = "設定";
            cursz = gr.MeasureString(mes, fnt);
            // Centres the caption across the 34-pixel button.
            xf = px2 + (34 - cursz.Width) / 2;
            yf = py1 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);
        }

        /// <summary>
        /// Draws a taller, labelled column of controls on rows 17 pixels apart from y = 1. The rows
        /// hold a time-axis caption, '+' and '-' (Setting1 and Setting2), scroll on and off
        /// (Setting3 and Setting4), a wide settings button (Setting5), a vertical-axis caption and
        /// a second '+' and '-' pair (Setting6 and Setting7). Unlike DrawGraphWinTitle it clears
        /// and records its own hit areas.
        /// </summary>
        private void DrawGraphWinTitleLg(Graphics gr)
        {
            // グラフタイトルをセット
            Rectangle rt;
            Brush Gr_Brush;
            int px1, py1, px2, py2;
            int px1m, px2m;
            int px1s, px2s;
            int px1b, px2b;
            int lx1, ly1, lx2, ly2;
            int wd, ht;
            Font fnt;
            Brush brMes;
            Brush Buff_Brush;
            SizeF cursz;        // カーソルパスの大きさ
            string mes;
            float xf, yf;

            cursz = new SizeF();

            px1 = 1;
            px1m = 19;
            px2m = 37;
            px2 = 54;

            py1 = 1;
            py2 = py1 + 17;

            // Row tops: py1 = 1, py2 = 18, py3 = 35, py4 = 52, py5 = 69, py6 = 86, py7 = 103.
            int py3 = py2 + 17;
            int py4 = py3 + 17;
            int py5 = py4 + 17;
            int py6 = py5 + 17;
            int py7 = py6 + 17;

            // Clears every hit area first, so only the areas recorded below survive this pass. A
            // later DrawGraphWinFrame in the same paint would clear them again.
            ClearPicMoseArea();

            fnt = new Font("MS UI Gothic", 10, FontStyle.Bold);
            Buff_Brush = new SolidBrush(Color.Black);

            //表示テキスト
            mes = " 時間軸設定";
            cursz = gr.MeasureString(mes, fnt);
            xf = px1;
            yf = py1;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);
            //表示枠
            Buff_Brush = new SolidBrush(Color.Gainsboro);
            DrawPanel(gr, Buff_Brush, px1m, py2, px1m + 17, py3 - 1);
            picMouseArea.Setting1.X = px1m;
            picMouseArea.Setting1.Y = py2;
            picMouseArea.Setting1.Width = 17;
            // Height (py3 - 1) - py2 is 16, one less than the 17-pixel row pitch, so the hit boxes
            // of neighbouring rows never overlap.
            picMouseArea.Setting1.Height = (py3 - 1) - py2;

            //＋のボタン枠文字
            Buff_Brush = new SolidBrush(Color.Black);
            mes = "+";
            cursz = gr.MeasureString(mes, fnt);
            xf = px1m + (17 - cursz.Width) / 2;
            yf = py2 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            //‐のボタン枠
            Buff_Brush = new SolidBrush(Color.Gainsboro);
            DrawPanel(gr, Buff_Brush, px2m, py2, px2m + 17, py3 - 1);
            //‐のボタン文字
            Buff_Brush = new SolidBrush(Color.Black);
            picMouseArea.Setting2.X = px2m;
            picMouseArea.Setting2.Y = py2;
            picMouseArea.Setting2.Width = 17;
            picMouseArea.Setting2.Height = (py3 - 1) - py2;
            mes = "-";
            cursz = gr.MeasureString(mes, fnt);
            xf = px2m + (17 - cursz.Width) / 2;
            yf = py2 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            //Scrollon
            //背景
            if (DaqControl.AutoXScrollOn == true)
            {
                // The background shows which scroll state is active: this button is green while
                // DaqControl.AutoXScrollOn is set, and the off button below is green in the
                // opposite case.
                Buff_Brush = new SolidBrush(Color.LimeGreen);
            }
            else
            {
                Buff_Brush = new SolidBrush(Color.Gainsboro);
            }
            // Wide buttons span 17 * 6 = 102 pixels from px1m, the same width recorded for their
            // hit boxes.
            DrawPanel(gr, Buff_Brush, px1m, py3, px1m + 17 * 6, py4 - 1);
            //ボタン文字
            Buff_Brush = new SolidBrush(Color.Black);
            picMouseArea.Setting3.X = px1m;
            picMouseArea.Setting3.Y = py3;
            picMouseArea.Setting3.Width = 17 * 6;
            picMouseArea.Setting3.Height = (py4 - 1) - py3;
            mes = "スクロールオン";
            cursz = gr.MeasureString(mes, fnt);
            xf = px1m + (17 * 6 - cursz.Width) / 2;
            yf = py3 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            //Scrolloff
            //背景
            if (DaqControl.AutoXScrollOn == false)
            {
                Buff_Brush = new SolidBrush(Color.LimeGreen);
            }
            else
            {
                Buff_Brush = new SolidBrush(Color.Gainsboro);
            }
            DrawPanel(gr, Buff_Brush, px1m, py4, px1m + 17 * 6, py5 - 1);
            //ボタン文字
            Buff_Brush = new SolidBrush(Color.Black);
            picMouseArea.Setting4.X = px1m;
            picMouseArea.Setting4.Y = py4;
            picMouseArea.Setting4.Width = 17 * 6;
            picMouseArea.Setting4.Height = (py5 - 1) - py4;
            mes = "スクロールオフ";
            cursz = gr.MeasureString(mes, fnt);
            xf = px1m + (17 * 6 - cursz.Width) / 2;
            yf = py4 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            //グラフ基本設定
            //背景
            Buff_Brush = new SolidBrush(Color.Gainsboro);
            // This button starts at px1 rather than px1m, so it lines up with the row captions
            // instead of the small buttons.
            DrawPanel(gr, Buff_Brush, px1, py5, px1 + 17 * 6, py6 - 1);
            picMouseArea.Setting5.X = px1;
            picMouseArea.Setting5.Y = py5;
            picMouseArea.Setting5.Width = 17 * 6;
            picMouseArea.Setting5.Height = (py6 - 1) - py5;
            //ボタン文字
            mes = "グラフ基本設定";
            cursz = gr.MeasureString(mes, fnt);
            xf = px1 + (17 * 6 - cursz.Width) / 2;
            yf = py5 + (17 - cursz.Height) / 2;
            Buff_Brush = new SolidBrush(Color.Black);
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            //縦軸設定
            //表示テキスト
            Buff_Brush = new SolidBrush(Color.Black);
            mes = " 縦軸設定";
            cursz = gr.MeasureString(mes, fnt);
            xf = px1;
            yf = py6;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);
            //表示枠
            Buff_Brush = new SolidBrush(Color.Gainsboro);
            // The second '+' and '-' pair sits on row py7, below the vertical-axis caption on row
            // py6.
            DrawPanel(gr, Buff_Brush, px1m, py7, px1m + 17, py7 + 17 - 1);
            picMouseArea.Setting6.X = px1m;
            picMouseArea.Setting6.Y = py7;
            picMouseArea.Setting6.Width = 17;
            picMouseArea.Setting6.Height = (py7 + 17 - 1) - py7;

            //＋のボタン枠文字
            Buff_Brush = new SolidBrush(Color.Black);
            mes = "+";
            cursz = gr.MeasureString(mes, fnt);
            xf = px1m + (17 - cursz.Width) / 2;
            yf = py7 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);

            //‐のボタン枠
            Buff_Brush = new SolidBrush(Color.Gainsboro);
            DrawPanel(gr, Buff_Brush, px2m, py7, px2m + 17, py7 + 17 - 1);
            Buff_Brush = new SolidBrush(Color.Black);
            picMouseArea.Setting7.X = px2m;
            picMouseArea.Setting7.Y = py7;
            picMouseArea.Setting7.Width = 17;
            picMouseArea.Setting7.Height = (py7 + 17 - 1) - py7;
            //‐のボタン文字
            mes = "-";
            cursz = gr.MeasureString(mes, fnt);
            xf = px2m + (17 - cursz.Width) / 2;
            yf = py7 + (17 - cursz.Height) / 2;
            gr.DrawString(mes, fnt, Buff_Brush, xf, yf);
       }

        //グラフウィンドウの基本フレームを描く
        private void DrawGraphWinFrame(Graphics gr)
        {
            // Draws the plot background, grid, axis labels, per-division captions and legend, and
            // rebuilds picMouseArea along the way. Label layout depends on GraphType. Osc puts
            // single labels inside the plot at mid-height and mid-width, Trend labels every
            // gridline inside the plot, and Graph draws ticks and labels outside the plot. While
            // placing labels it narrows the legend box (px3, py3 to lx2, ly2) so the legend fits
            // between them.
            string text, text1, text2;
            string[] txt = new string[256];
            int wd, ht, m, n;
            Rectangle rt;
            RectangleF rtf;
            Brush Buff_Brush;
            Brush brWhite;      // 白
            Brush brGrid;
            Brush brMes;
            Pen penBack;        //背景色
            Pen penGrid;
            int px1, py1, px2, py2, len;
            float px3, py3;
            int px1m, px2m;
            int lx1, ly1;
            float lx2, ly2;
            float xf1, yf1, xf2, yf2;
            float xf3, xf4, yf3;
            Color colg;     // グリッド色
            Color colb;     // 背景色
            SizeF txtsz;        // テキストの大きさ

            rt = GetGraphArea();
            // wd and ht are the plot size used to place every gridline and label below.
            wd = rt.Right - rt.Left;
            ht = rt.Bottom - rt.Top;

            // Hit areas are rebuilt on every paint. They are cleared here, Setting1 to Setting3
            // are set to the title buttons DrawGraphWinTitle drew at x 19, 37 and 54, and captions
            // and legend follow as they are drawn. MouseDown therefore always tests the layout of
            // the last paint.
            ClearPicMoseArea();
            //マウスクリック判定情報の設定（画面に表示する部分だけでよい。）
            //Setting1
            picMouseArea.Setting1.X = 19;
            picMouseArea.Setting1.Y = 1;
            picMouseArea.Setting1.Width = 17;
            picMouseArea.Setting1.Height = 17;
            //Setting2
            picMouseArea.Setting2.X = 37;
            picMouseArea.Setting2.Y = 1;
            picMouseArea.Setting2.Width = 17;
            picMouseArea.Setting2.Height = 17;
            //Setting3
            picMouseArea.Setting3.X = 54;
            picMouseArea.Setting3.Y = 1;
            picMouseArea.Setting3.Width = 17 * 2;
            picMouseArea.Setting3.Height = 17;

            // Grid and text colour and the background come from grcon. penBack and brWhite are
            // black and are used for the outside axes of the Graph type.
            colg = grcon.GridColor;
            colb = grcon.BackColor;

            penGrid = new Pen(colg, 1);  //黒の罫線

            penBack = new Pen(Color.Black, 1);  //黒の罫線

            brGrid = new SolidBrush(colg);         //（への文字色）

            Buff_Brush = new SolidBrush(colb);    //（グラフ背景色）

            brWhite = new SolidBrush(Color.Black);  //グラフ背景

            //黒い囲い
            gr.FillRectangle(Buff_Brush, rt);
            gr.DrawRectangle(penGrid, rt);
            //内側を描く
            penGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // After the solid border, the pen is dashed and 1 wide for every inner line.
            penGrid.Width = (float)1;

            double dbl;
            // One division's height in pixels as a double. It is used only to space log minor
            // lines.
            double div = ((double)ht) / (double)grcon.YDivNum;

            for (m = 0; m < grcon.YDivNum; m++)
            {
                // Integer arithmetic places line m at m * ht / YDivNum above the bottom. For ht
                // 205, YDivNum 10 and m 3 this gives 615 / 10 = 61, so the rounding is spread over
                // the divisions rather than piling up at the top.
                py1 = rt.Bottom - m * ht / grcon.YDivNum;
                px1 = rt.Left;
                px2 = rt.Right;
                if (grcon.GraphType == GraphDef.enumGraphType.Graph)
                {
                    // In the Graph type the middle horizontal line (m = YDivNum / 2, for example 5
                    // of 10) is drawn 2 pixels wide.
                    if (m == grcon.YDivNum / 2)
                    {
                        penGrid.Width = (float)2;
                    }
                    else
                    {
                        penGrid.Width = (float)1;
                    }
                }
                else
                {
                    penGrid.Width = (float)1;
                }

                // m = 0 is the bottom border, so no line is drawn there. The pen is set back to
                // width 1 after each line.
                if (m > 0)
                {
                    gr.DrawLine(penGrid, px1, py1, px2, py1);
                    //RangeはLinearだが、valueがlogはおかしいがまだないので特に無視する
                    penGrid.Width = (float)1;
                }

                // Log minor lines are drawn when either vertical axis is log. They appear in every
                // division, including m = 0, at the offsets LogValueFromBaseWidth gives for 2 to 9
                // within one division height.
                if (grcon.LgMode == GraphDef.enumGridMode.Log ||
                    (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Log))
                {
                    //本来のLgは片方なのに、+9まで引いてしまうが、Div数は１０の倍数なので問題ない
                    for (n = 2; n <= 9; n++)
                    {
                        len = MyCsBase.LogValueFromBaseWidth(div, n);
                        py1 = rt.Bottom - m * ht / grcon.YDivNum - len;
                        gr.DrawLine(penGrid, px1, py1, px2, py1);
                    }
                }
            }


            div = ((double)wd) / (double)grcon.XDivNum;
            // Vertical lines run from m = 0 on the left border up to, but not including, XDivNum;
            // the right border is the rectangle's edge.
            for (m = 0; m < grcon.XDivNum; m++)
            {
                px1 = rt.Left + m * wd / grcon.XDivNum;
                py1 = rt.Top;
                py2 = rt.Bottom;
                if (grcon.GraphType == GraphDef.enumGraphType.Graph)
                {
                    if (m == grcon.XDivNum / 2)
                    {
                        penGrid.Width = (float)2;
                    }
                    else
                    {
                        penGrid.Width = (float)1;
                    }
                }
                else
                {
                    penGrid.Width = (float)1;
                }

                gr.DrawLine(penGrid, px1, py1, px1, py2);
                penGrid.Width = (float)1;

                // Bottom log minor lines apply only to a unit axis; a date-time axis has none.
                if (grcon.BgMode == GraphDef.enumGridMode.Log &&
                    grcon.BgType == GraphDef.enumGridType.Unit)
                {
                    for (n = 2; n <= 9; n++)
                    {
                        len = MyCsBase.LogValueFromBaseWidth(div, n);
                        px1 = rt.Left + m * wd / grcon.XDivNum + len;
                        gr.DrawLine(penGrid, px1, py1, px1, py2);
                    }
                }
            }

            ////

            string txtfnt = "MS Gothic";
            // Font sizes come from the panel config, so every graph on the panel labels with the
            // same sizes.
            Font fnt = new Font(txtfnt, GraphCom.GPanelConfig[GPanelNo].UnitGridFontSize);
            Font fnt2 = new Font(txtfnt, GraphCom.GPanelConfig[GPanelNo].ChannelFontSize, FontStyle.Bold);

            txtsz = new SizeF();
            px3 = 0;
            py3 = 0;
            // The default legend bounds are the whole control. Inside mode replaces them with the
            // plot inset by 4 pixels, and Outside mode replaces them after the label switch.
            lx2 = this.ClientRectangle.Width;
            ly2 = this.ClientRectangle.Height;

            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
            {
                px3 = rt.Left + 4;
                py3 = rt.Top + 4;
                lx2 = rt.Right - 4;
                ly2 = rt.Bottom - 4;
            }

            switch (grcon.GraphType)
            {
                // Osc layout: one left label at the middle gridline (YDivNum / 2), with the unit,
                // sitting just above that line.
                case GraphDef.enumGraphType.Osc:
                    // Left 　Div数の半分にセット
                    text = GetGridValueText(GraphDef.enumGridClass.Left, grcon.YDivNum / 2, true);
                    txtsz = gr.MeasureString(text, fnt);
                    // ht / 2 truncates (205 gives 102), which is the same pixel as the gridline at
                    // m = YDivNum / 2 when YDivNum is even.
                    yf1 = rt.Bottom - ht / 2 - txtsz.Height;
                    xf1 = rt.Left + 1;
                    gr.DrawString(text, fnt, brGrid, xf1, yf1);
                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        // The inside legend starts right of this label so the two do not overlap.
                        px3 = (float)MyCsBase.GetMaxDataDbl(px3, xf1 + txtsz.Width);
                    }

                    // Right 　Div数の半分にセット
                    if (grcon.RgEnabled == true)
                    {
                        text = GetGridValueText(GraphDef.enumGridClass.Right, grcon.YDivNum / 2, true);
                        txtsz = gr.MeasureString(text, fnt);
                        yf1 = rt.Bottom - ht / 2 - txtsz.Height;
                        // Right-axis label aligned 1 pixel inside the right border. lx2 is pulled
                        // left of it so legend rows stop before it.
                        xf1 = rt.Right - 1 - txtsz.Width;
                        gr.DrawString(text, fnt, brGrid, xf1, yf1);
                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf1);
                        }

                    }

                    // 横軸はＸ座標の中央の中央に
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        //テキスト
                        text = GetGridValueText(GraphDef.enumGridClass.Bottom, grcon.XDivNum / 2, true);
                        // The bottom label is centred under the middle vertical line on a filled
                        // box, so gridlines do not cross it. ly2 is raised above it.
                        txtsz = gr.MeasureString(text, fnt);
                        yf1 = rt.Bottom - txtsz.Height;
                        xf1 = rt.Left + wd / 2 - txtsz.Width / 2;
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                        }
                    }
                    else
                    {
                        len = GetGridDateTimeTextBg(grcon.XDivNum / 2, out text1, out text2);
                        for (n = 0; n < len; n++)
                        {
                            if (n == 0)
                            {
                                text = text1;
                            }
                            else
                            {
                                text = text2;
                            }

                            //テキスト
                            txtsz = gr.MeasureString(text, fnt);
                            yf1 = rt.Bottom - txtsz.Height * (n + 1);
                            xf1 = rt.Left + wd / 2 - txtsz.Width / 2;
                            DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                            {
                                ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                            }
                        }
                    }

                    // 右上隅に１Divの大きさをセット
                    //１Divのうち最長の大きさを求める
                    text = GetGridDivMaxText();
                    // The longest caption sets xf1, so the left, right and bottom captions all
                    // start at one x, 4 pixels in from the right border, and stack downward.
                    txtsz = gr.MeasureString(text, fnt);

                    xf1 = rt.Right - txtsz.Width - 4;
                    // Column starts 4 pixels below the plot top.
                    yf1 = rt.Top + 4;

                    if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                    {
                        //正式
                        text = GetGridDivText(GraphDef.enumGridClass.Left);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        //RectF数値確認用
                        txtsz = gr.MeasureString(text, fnt);
                        // The drawn caption's measured box becomes the DivLeft hit area that
                        // MouseDown uses for zooming. Log axes draw no caption and so keep no hit
                        // area.
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivLeft, (int)xf1, (int)yf1, txtsz);
                        // The next caption goes 2 pixels below this one.
                        yf1 += 2 + txtsz.Height;
                    }
                    if (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Linear)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Right);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivRight, (int)xf1, (int)yf1, txtsz);
                        yf1 += 2 + txtsz.Height;
                    }
                    // && binds tighter than ||, so the bottom caption shows for a linear unit axis
                    // or for any date-time axis.
                    if (grcon.BgType == GraphDef.enumGridType.Unit &&
                        grcon.BgMode == GraphDef.enumGridMode.Linear ||
                        grcon.BgType == GraphDef.enumGridType.DateTime)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Bottom);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivBottom, (int)xf1, (int)yf1, txtsz);
                    }

                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        // The legend's right edge stops before the caption column.
                        lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf1);
                    }

                    break;

                case GraphDef.enumGraphType.Trend:
                    // Trend layout: left labels on every gridline from the bottom (m = 0) to the
                    // top (m = YDivNum), each just above its line. Only the top one carries the
                    // unit.
                    for (m = 0; m <= grcon.YDivNum; m++)
                    {

                        //テキスト
                        if (m == grcon.YDivNum)
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Left, m, true);
                        }
                        else
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Left, m, false);
                        }
                        txtsz = gr.MeasureString(text, fnt);
                        // Each label sits above its gridline, so the top label (m = YDivNum) ends
                        // above the plot's top edge.
                        yf1 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                        xf1 = rt.Left + 1;

                        gr.DrawString(text, fnt, brGrid, xf1, yf1);
                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            // The legend moves right past the widest left label.
                            px3 = (float)MyCsBase.GetMaxDataDbl(px3, xf1 + txtsz.Width);
                        }
                    }

                    // Right 右端
                    xf2 = rt.Right;
                    // xf2 tracks the leftmost right-axis label, so the caption column further down
                    // sits left of all of them.
                    if (grcon.RgEnabled == true)
                    {
                        // Right labels skip the bottom and top lines (m = 1 to YDivNum - 1), and
                        // the unit goes on the highest one drawn.
                        for (m = 1; m < grcon.YDivNum; m++)
                        {

                            //テキスト
                            if (m == grcon.YDivNum - 1)
                            {
                                text = GetGridValueText(GraphDef.enumGridClass.Right, m, true);
                            }
                            else
                            {
                                text = GetGridValueText(GraphDef.enumGridClass.Right, m, false);
                            }
                            txtsz = gr.MeasureString(text, fnt);
                            yf1 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                            xf1 = rt.Right - txtsz.Width;
                            gr.DrawString(text, fnt, brGrid, xf1, yf1);
                            if (xf2 > xf1)
                            {
                                xf2 = xf1;
                            }
                        }
                    }

                    // Bottom
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        // Bottom labels for m = 1 to XDivNum - 1 are drawn with their values. At
                        // the last gridline the unit symbol is drawn instead of a value.
                        for (m = 1; m <= grcon.XDivNum; m++)
                        {
                            yf1 = 0;
                            if (m < grcon.XDivNum)
                            {
                                //テキスト
                                text = GetGridValueText(GraphDef.enumGridClass.Bottom, m, false);
                                txtsz = gr.MeasureString(text, fnt);
                                yf1 = rt.Bottom - txtsz.Height;
                                // Subtracting the width right-aligns the label so it ends at its
                                // gridline.
                                xf1 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width;
                                gr.DrawString(text, fnt, brGrid, xf1, yf1);
                            }
                            if (m == grcon.XDivNum)
                            {
                                text = MsrUnit.GetSymbolName(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol);
                                txtsz = gr.MeasureString(text, fnt);
                                yf1 = rt.Bottom - txtsz.Height;
                                xf1 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width;
                                gr.DrawString(text, fnt, brGrid, xf1, yf1);
                            }
                            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                            {
                                ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                            }
                        }
                    }
                    else
                    {
                        // Date-time labels go on gridlines 1 to XDivNum - 1; the last gridline
                        // gets none.
                        for (m = 1; m <= grcon.XDivNum; m++)
                        {
                            len = GetGridDateTimeTextBg(m, out text1, out text2);
                            if (m < grcon.XDivNum)
                            {
                                for (n = 0; n < len; n++)
                                {
                                    if (n == 0)
                                    {
                                        text = text1;
                                    }
                                    else
                                    {
                                        text = text2;
                                    }
                                    //テキスト
                                    txtsz = gr.MeasureString(text, fnt);
                                    yf1 = rt.Bottom - txtsz.Height * (n + 1);
                                    // Date-time labels are centred on their gridline rather than
                                    // right-aligned.
                                    xf1 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width / 2;
                                    DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                                    {
                                        ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                                    }
                                }
                            }
                        }
                    }

                    // 右上隅に１Divの大きさをセット
                    //１Divのうち最長の大きさを求める
                    text = GetGridDivMaxText();
                    txtsz = gr.MeasureString(text, fnt);

                    // The caption column is placed left of the right-axis labels (xf2) rather than
                    // against the border.
                    xf1 = xf2 - txtsz.Width - 4;
                    yf1 = rt.Top + 4;


                    if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                    {
                        //正式
                        text = GetGridDivText(GraphDef.enumGridClass.Left);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivLeft, (int)xf1, (int)yf1, txtsz);
                        yf1 = yf1 + 2 + txtsz.Height;
                    }
                    if (grcon.RgMode == GraphDef.enumGridMode.Linear)
                    {
                        if (grcon.RgEnabled == true)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Right);
                            DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivRight, (int)xf1, (int)yf1, txtsz);
                            yf1 = yf1 + 2 + txtsz.Height;
                        }
                    }
                    if (grcon.BgType == GraphDef.enumGridType.Unit &&
                        grcon.BgMode == GraphDef.enumGridMode.Linear ||
                        grcon.BgType == GraphDef.enumGridType.DateTime)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Bottom);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivBottom, (int)xf1, (int)yf1, txtsz);
                    }

                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf1);
                    }

                    break;

                case GraphDef.enumGraphType.Graph:
                    break;
            }

            // Outside mode puts the legend in the left margin: from x 4 and 20 pixels below the
            // plot top, up to 4 pixels left of the plot. This overrides any narrowing done in the
            // switch above.
            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Outside)
            {
                // 余白にする
                px3 = 4;
                py3 = rt.Top + 20;
                lx2 = rt.Left - 4;
                ly2 = rt.Bottom - 4;
            }

            switch (grcon.GraphType)
            {
                case GraphDef.enumGraphType.Osc:
                    break;
                case GraphDef.enumGraphType.Trend:
                    break;
                // The Graph type draws its axes outside the plot: black labels, 5-pixel ticks from
                // rt.Left - 9 to rt.Left - 4, and an axis line at rt.Left - 4. xf4 tracks the
                // leftmost point drawn so the unit can sit left of everything.
                case GraphDef.enumGraphType.Graph:
                    // 緑、電圧波形をセット
                    // 余白部分にデータチャンネルが配置されている前提のグラフ。
                    xf4 = rt.Left;
                    for (m = 0; m <= grcon.YDivNum; m++)
                    {
                        text = GetGridValueText(GraphDef.enumGridClass.Left, m, false);
                        txtsz = gr.MeasureString(text, fnt);
                        // The top gridline (m = YDivNum) gets a tick but no label.
                        if (m < grcon.YDivNum)
                        {
                            yf2 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                            // Labels end 4 pixels left of the plot and sit above their gridline.
                            xf2 = rt.Left - txtsz.Width - 4;
                            gr.DrawString(text, fnt, brWhite, xf2, yf2);
                            if (xf2 < xf4)
                            {
                                xf4 = xf2;
                            }
                        }

                        yf2 = rt.Bottom - m * ht / grcon.YDivNum;
                        xf2 = rt.Left - 4 - 5;
                        xf3 = rt.Left - 4;
                        // Tick from rt.Left - 9 to rt.Left - 4 at the gridline's height.
                        gr.DrawLine(penBack, xf2, yf2, xf3, yf2);
                        if (xf2 < xf4)
                        {
                            xf4 = xf2;
                        }
                    }
                    yf1 = rt.Top;
                    yf2 = rt.Bottom;
                    xf2 = rt.Left - 4;
                    xf3 = rt.Left - 4;
                    // Axis line along x = rt.Left - 4 from the plot bottom to the plot top.
                    gr.DrawLine(penBack, xf2, yf2, xf3, yf1);
                    //体積: cc 単位をセット 縦　中央
                    text = MsrUnit.GetSymbolName(GChannelNo, grcon.LgUnit, grcon.LgUnitSymbol);
                    txtsz = gr.MeasureString(text, fnt);
                    // The unit is centred vertically and placed left of the widest label.
                    yf2 = rt.Bottom - ht / 2 - txtsz.Height / 2;
                    xf2 = xf4 - txtsz.Width - 1;
                    gr.DrawString(text, fnt, brWhite, xf2, yf2);
                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Outside)
                    {
                        // In Outside mode the legend then ends left of the unit text.
                        lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf2);
                    }

                    // 赤 電流波形をセット
                    // 余白部分にデータチャンネルが配置されている前提のグラフ。
                    xf4 = rt.Right;
                    // The right axis mirrors the left: ticks from rt.Right + 4 to rt.Right + 9,
                    // labels starting at rt.Right + 5, and the unit placed at xf4.
                    if (grcon.RgEnabled == true)
                    {
                        for (m = 0; m <= grcon.YDivNum; m++)
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Right, m, false);
                            txtsz = gr.MeasureString(text, fnt);
                            if (m < grcon.YDivNum)
                            {
                                yf2 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                                xf2 = rt.Right + 4 + 1;
                                gr.DrawString(text, fnt, brWhite, xf2, yf2);

                                xf2 += txtsz.Width;
                                if (xf2 > xf4)
                                {
                                    xf4 = xf2;
                                }
                            }

                            yf2 = rt.Bottom - m * ht / grcon.YDivNum;
                            xf2 = rt.Right + 4;
                            xf3 = rt.Right + 4 + 5;
                            gr.DrawLine(penBack, xf2, yf2, xf3, yf2);
                            if (xf3 > xf4)
                            {
                                xf4 = xf2;
                            }
                        }

                        yf1 = rt.Top;
                        yf2 = rt.Bottom;
                        xf2 = rt.Right + 4;
                        xf3 = rt.Right + 4;
                        gr.DrawLine(penBack, xf2, yf2, xf3, yf1);

                        //体積: cc 単位をセット
                        text = MsrUnit.GetSymbolName(GChannelNo, grcon.RgUnit, grcon.RgUnitSymbol);
                        txtsz = gr.MeasureString(text, fnt);
                        yf2 = rt.Bottom - ht / 2 - txtsz.Height / 2;
                        xf2 = xf4;
                        gr.DrawString(text, fnt, brWhite, xf2, yf2);

                    }


                    // Bottom labels are centred on every gridline 0 to XDivNum, below ticks that
                    // run from rt.Bottom + 4 to rt.Bottom + 9; xf3 holds a y value here.
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        // 横軸の単位を表示する
                        for (m = 0; m <= grcon.XDivNum; m++)
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Bottom, m, false);
                            txtsz = gr.MeasureString(text, fnt);
                            // Labels start 10 pixels below the plot, under the ticks.
                            yf2 = rt.Bottom + 4 + 5 + 1;
                            xf2 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width / 2;
                            gr.DrawString(text, fnt, brWhite, xf2, yf2);

                            yf2 = rt.Bottom + 4;
                            xf2 = rt.Left + m * wd / grcon.XDivNum;
                            xf3 = rt.Bottom + 4 + 5;
                            gr.DrawLine(penBack, xf2, yf2, xf2, xf3);
                        }
                        yf2 = rt.Bottom + 4;
                        xf2 = rt.Left;
                        xf3 = rt.Right;
                        gr.DrawLine(penBack, xf2, yf2, xf3, yf2);

                        text = MsrUnit.GetSymbolName(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol);
                        // When an X data channel is set, the axis title adds that channel's name
                        // in parentheses.
                        if (grcon.BgXChannelNum > 0)
                        {
                            text = text + "(" + MsrChannel.DataChannel[GChannelNo, grcon.BgXChannel[0]].Name + ")";
                        }

                        txtsz = gr.MeasureString(text, fnt);
                        xf2 = rt.Left + wd / 2 - txtsz.Width / 2;
                        // The axis title goes one text line lower, centred under the plot.
                        yf2 = rt.Bottom + 4 + 5 + txtsz.Height;
                        gr.DrawString(text, fnt, brWhite, xf2, yf2);

                    }
                    else
                    {
                        for (m = 0; m <= grcon.XDivNum; m++)
                        {
                            len = GetGridDateTimeTextBg(m, out text1, out text2);

                            for (n = 0; n < len; n++)
                            {
                                // With two lines, text2 is drawn first and text1 under it, so
                                // text2 again ends up above text1, as in the Osc and Trend
                                // layouts.
                                if(len == 1)
                                {
                                    text = text1;
                                }
                                else
                                {
                                    if (n == 0)
                                    {
                                        text = text2;
                                    }
                                    else
                                    {
                                        text = text1;
                                    }
                                }
                                txtsz = gr.MeasureString(text, fnt);
                                yf2 = rt.Bottom + 4 + 5 + 1 + txtsz.Height * n;
                                xf2 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width / 2;
                                gr.DrawString(text, fnt, brWhite, xf2, yf2);
                            }

                            yf2 = rt.Bottom + 4;
                            xf2 = rt.Left + m * wd / grcon.XDivNum;
                            xf3 = rt.Bottom + 4 + 5;
                            gr.DrawLine(penBack, xf2, yf2, xf2, xf3);
                        }
                    }
                    yf2 = rt.Bottom + 4;
                    xf2 = rt.Left;
                    xf3 = rt.Right;
                    gr.DrawLine(penBack, xf2, yf2, xf3, yf2);

                    // 右上隅に１Divの大きさをセット
                    if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Left);
                    }
                    else
                    {
                        text = "";
                    }
                    if (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Linear)
                    {
                        text = text + " " + GetGridDivText(GraphDef.enumGridClass.Right);
                    }
                    if (grcon.BgType == GraphDef.enumGridType.Unit &&
                        grcon.BgMode == GraphDef.enumGridMode.Linear ||
                        grcon.BgType == GraphDef.enumGridType.DateTime)
                    {
                        text = text + " " + GetGridDivText(GraphDef.enumGridClass.Bottom);
                    }
                    // The Graph type shows the captions as one space-separated line above the
                    // plot's top-right corner. It then records the hit areas by measuring each
                    // part on its own and stepping xf2 along by those widths.
                    if (text != "")
                    {
                        txtsz = gr.MeasureString(text, fnt);

                        // Right-aligned 4 pixels inside the plot's right edge and placed above the
                        // plot top.
                        xf2 = rt.Right - txtsz.Width - 4;
                        yf2 = rt.Top - txtsz.Height - 4;
                        gr.DrawString(text, fnt, brWhite, xf2, yf2);
                        if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Left);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivLeft, (int)xf2, (int)yf2, txtsz);
                            xf2 += txtsz.Width;
                        }
                        if (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Linear)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Right);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivRight, (int)xf2, (int)yf2, txtsz);
                            xf2 += txtsz.Width;
                        }
                        if (grcon.BgType == GraphDef.enumGridType.Unit &&
                            grcon.BgMode == GraphDef.enumGridMode.Linear ||
                            grcon.BgType == GraphDef.enumGridType.DateTime)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Bottom);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivBottom, (int)xf2, (int)yf2, txtsz);
                        }
                    }

                    break;
                default:
                    break;
            }

            //Lissajousの枠を描く
            if (grcon.LissajousOn == true)
            {
                // The Lissajous frame is drawn after the main frame, in its own area from
                // GetOptionGraphArea.
                DrawGraphWinOptionFrame(gr);
            }

            // 背景のデータチャンネルのチャンネル名を描く
            if (grcon.LegendEnable == true)
            {
                if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                {
                    // Inside the plot, legend text uses the grid colour over a background box.
                    // Outside, it is black and uses the bold channel font fnt2.
                    brMes = new SolidBrush(colg);
                }
                else
                {
                    brMes = new SolidBrush(Color.Black);
                }

                //文字列での入り切れ判定に使う
                yf2 = py3;
                // Rows list the left channels, then the right ones; LChannnelDraw[n] holds the
                // line style for LgYChannel[n]. Each row is one text height tall, the text starts
                // 10 pixels right of px3, and the line sample fills that gap.
                for (n = 0; n < grcon.LgYChannelNum; n++)
                {
                    int dchno = grcon.LgYChannel[n];

                    text = MsrChannel.DataChannel[GChannelNo, dchno].Name;
                    txtsz = gr.MeasureString(text, fnt);
                    xf1 = px3 + 10;
                    // The row rectangle runs from px3 + 10 to lx2. Its width, lx2 - px3 - 10,
                    // keeps the text from passing the right limit.
                    xf2 = lx2 - px3 - 10;
                    yf3 = txtsz.Height;
                    rtf = new RectangleF(xf1, yf2, xf2, yf3);

                    // Stops before a row would pass ly2, so channels that do not fit are left out
                    // of the legend.
                    if (yf2 + yf3 > ly2)
                    {
                        break;
                    }

                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        DrawTextBackFillRect(gr, Buff_Brush, brGrid, fnt, rtf, text);
                    }
                    else
                    {
                        gr.DrawString(text, fnt2, brMes, rtf);
                    }

                    //線遷移見本を描く
                    rt = new Rectangle((int)px3-1, (int)yf2-1, 12, (int)yf3+2);
                    // Clears the sample slot to the graph background before the line sample is
                    // drawn.
                    gr.FillRectangle(Buff_Brush, rt);
                    Pen Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                    Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;
                    // Sample line across the 10-pixel gap at mid-row height, drawn with the
                    // channel's colour, width and dash style.
                    gr.DrawLine(Gr2_Pen, px3, yf2 + yf3 / 2, px3 + 10, yf2 + yf3 / 2);


                    // Rows stack with no gap.
                    yf2 += yf3;
                }
                if (grcon.RgEnabled == true)
                {
                    for (n = 0; n < grcon.RgYChannelNum; n++)
                    {
                        int dchno = grcon.RgYChannel[n];

                        text = MsrChannel.DataChannel[GChannelNo, grcon.RgYChannel[n]].Name;
                        txtsz = gr.MeasureString(text, fnt);
                        xf1 = px3 + 10;
                        xf2 = lx2 - px3 - 10;
                        yf3 = txtsz.Height;
                        rtf = new RectangleF(xf1, yf2, xf2, yf3);

                        if (yf2 + yf3 > ly2)
                        {
                            break;
                        }

                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            DrawTextBackFillRect(gr, Buff_Brush, brGrid, fnt, rtf, text);
                        }
                        else
                        {
                            gr.DrawString(text, fnt2, brMes, rtf);
                        }
                        //線遷移見本を描く
                        Pen Gr2_Pen = new Pen(grcon.RChannnelDraw[n].LineColor, (float)grcon.RChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.RChannnelDraw[n].LineStyle;
                        gr.DrawLine(Gr2_Pen, px3, yf2 + yf3 / 2, px3 + 10, yf2 + yf3 / 2);
                        yf2 += yf3;
                    }
                }

                // ChannelName[0] covers the whole legend, from py3 to the bottom of the last row
                // drawn, so any click in it opens the channel dialog.
                ly2 = yf2;

                picMouseArea.ChannelName[0].X = (int)px3;
                picMouseArea.ChannelName[0].Y = (int)py3;
                picMouseArea.ChannelName[0].Width = (int)(lx2 - px3);
                picMouseArea.ChannelName[0].Height = (int)(ly2 - py3);
            }
        }


        //グラフウィンドウの基本フレームを描く[Large]
        private void DrawGraphWinFrameLg(Graphics gr)
        {
            // Variant of DrawGraphWinFrame for a larger layout. Unlike it, this pass neither
            // clears hit areas nor records Setting1 to Setting3, but it still records the division
            // captions and the legend. The Outside legend starts lower, left rows use the bold
            // channel font with a 15-pixel line sample and a white band, and rows are 80 pixels
            // narrower.
            string text, text1, text2;
            string[] txt = new string[256];
            int wd, ht, m, n;
            Rectangle rt;
            RectangleF rtf;
            Brush Buff_Brush;
            Brush brWhite;      // 白
            Brush brBackWhite;  // 凡例背景
            Brush brGrid;
            Brush brMes;
            Pen penBack;        //背景色
            Pen penGrid;
            int px1, py1, px2, py2, len;
            float px3, py3;
            int px1m, px2m;
            int lx1, ly1;
            float lx2, ly2;
            float xf1, yf1, xf2, yf2;
            float xf3, xf4, yf3;
            Color colg;     // グリッド色
            Color colb;     // 背景色
            SizeF txtsz;        // テキストの大きさ

            // Same plot rectangle as DrawGraphWinFrame. Hit areas this pass does not set keep the
            // values left by the last clear or draw.
            rt = GetGraphArea();
            wd = rt.Right - rt.Left;
            ht = rt.Bottom - rt.Top;

            colg = grcon.GridColor;
            colb = grcon.BackColor;

            penGrid = new Pen(colg, 1);  //黒の罫線

            penBack = new Pen(Color.Black, 1);  //黒の罫線

            brGrid = new SolidBrush(colg);         //（への文字色）

            Buff_Brush = new SolidBrush(colb);    //（グラフ背景色）

            brWhite = new SolidBrush(Color.Black);  //グラフ背景
            brBackWhite = new SolidBrush(Color.White);

            //黒い囲い
            gr.FillRectangle(Buff_Brush, rt);
            gr.DrawRectangle(penGrid, rt);
            //内側を描く
            penGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            penGrid.Width = (float)1;

            double dbl;
            //横線はYDIvNum - 1本
            double div = ((double)ht) / (double)grcon.YDivNum;

            for (m = 0; m < grcon.YDivNum; m++)
            {
                py1 = rt.Bottom - m * ht / grcon.YDivNum;
                px1 = rt.Left;
                px2 = rt.Right;
                if (grcon.GraphType == GraphDef.enumGraphType.Graph)
                {
                    if (m == grcon.YDivNum / 2)
                    {
                        penGrid.Width = (float)2;
                    }
                    else
                    {
                        penGrid.Width = (float)1;
                    }
                }
                else
                {
                    penGrid.Width = (float)1;
                }

                if (m > 0)
                {
                    gr.DrawLine(penGrid, px1, py1, px2, py1);
                    //RangeはLinearだが、valueがlogはおかしいがまだないので特に無視する
                    penGrid.Width = (float)1;
                }

                if (grcon.LgMode == GraphDef.enumGridMode.Log ||
                    (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Log))
                {
                    //本来のLgは片方なのに、+9まで引いてしまうが、Div数は１０の倍数なので問題ない
                    for (n = 2; n <= 9; n++)
                    {
                        len = MyCsBase.LogValueFromBaseWidth(div, n);
                        py1 = rt.Bottom - m * ht / grcon.YDivNum - len;
                        gr.DrawLine(penGrid, px1, py1, px2, py1);
                    }
                }
            }


            //縦線は0,1,...と数えてXDIv-1はなく、XDIv間を含んでXDIv+1未満の点。外枠はアンチエイリアスで白と判定し削除
            div = ((double)wd) / (double)grcon.XDivNum;
            for (m = 0; m < grcon.XDivNum; m++)
            {
                px1 = rt.Left + m * wd / grcon.XDivNum;
                py1= rt.Top;
                py2 = rt.Bottom;
                if (grcon.GraphType == GraphDef.enumGraphType.Graph)
                {
                    if (m == grcon.XDivNum / 2)
                    {
                        penGrid.Width = (float)2;
                    }
                    else
                    {
                        penGrid.Width = (float)1;
                    }
                }
                else
                {
                    penGrid.Width = (float)1;
                }

                gr.DrawLine(penGrid, px1, py1, px1, py2);
                penGrid.Width = (float)1;

                if (grcon.BgMode == GraphDef.enumGridMode.Log &&
                    grcon.BgType == GraphDef.enumGridType.Unit)
                {
                    for (n = 2; n <= 9; n++)
                    {
                        len = MyCsBase.LogValueFromBaseWidth(div, n);
                        px1 = rt.Left + m * wd / grcon.XDivNum + len;
                        gr.DrawLine(penGrid, px1, py1, px1, py2);
                    }
                }
            }

            ////

            Font fnt = new Font("MS UI Gothic", GraphCom.GPanelConfig[GPanelNo].UnitGridFontSize);
            Font fnt2 = new Font("MS UI Gothic", GraphCom.GPanelConfig[GPanelNo].ChannelFontSize, FontStyle.Bold);

            txtsz = new SizeF();
            px3 = 0;
            py3 = 0;
            lx2 = this.ClientRectangle.Width;
            ly2 = this.ClientRectangle.Height;

            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
            {
                px3 = rt.Left+4;
                py3 = rt.Top+4;
                lx2 = rt.Right - 4;
                ly2 = rt.Bottom-4;
            }

            switch (grcon.GraphType)
            {
                case GraphDef.enumGraphType.Osc:
                    // Left 　Div数の半分にセット
                    text = GetGridValueText(GraphDef.enumGridClass.Left, grcon.YDivNum / 2, true);
                    txtsz = gr.MeasureString(text, fnt);
                    yf1 = rt.Bottom - ht / 2 - txtsz.Height;
                    xf1 = rt.Left + 1;
                    gr.DrawString(text, fnt, brGrid, xf1, yf1);
                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        px3 = (float)MyCsBase.GetMaxDataDbl(px3, xf1 + txtsz.Width);
                    }

                    // Right 　Div数の半分にセット
                    if (grcon.RgEnabled == true)
                    {
                        text = GetGridValueText(GraphDef.enumGridClass.Right, grcon.YDivNum / 2, true);
                        txtsz = gr.MeasureString(text, fnt);
                        yf1 = rt.Bottom - ht / 2 - txtsz.Height;
                        xf1 = rt.Right - 1 - txtsz.Width;
                        gr.DrawString(text, fnt, brGrid, xf1, yf1);
                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf1);
                        }

                    }

                    // 横軸はＸ座標の中央の中央に
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        //テキスト
                        text = GetGridValueText(GraphDef.enumGridClass.Bottom, grcon.XDivNum / 2, true);
                        txtsz = gr.MeasureString(text, fnt);
                        yf1 = rt.Bottom - txtsz.Height;
                        xf1 = rt.Left + wd / 2 - txtsz.Width / 2;
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                        }
                    }
                    else
                    {
                        len = GetGridDateTimeTextBg(grcon.XDivNum / 2,out text1,out text2);
                        for (n = 0; n < len; n++)
                        {
                            if (n == 0)
                            {
                                text = text1;
                            }
                            else
                            {
                                text = text2;
                            }

                            //テキスト
                            txtsz = gr.MeasureString(text, fnt);
                            yf1 = rt.Bottom - txtsz.Height * (n + 1);
                            xf1 = rt.Left + wd / 2 - txtsz.Width / 2;
                            DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                            {
                                ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                            }
                        }
                    }

                    // 右上隅に１Divの大きさをセット
                    //１Divのうち最長の大きさを求める
                    text = GetGridDivMaxText();
                    txtsz = gr.MeasureString(text, fnt);

                    xf1 = rt.Right - txtsz.Width - 4;
                    yf1 = rt.Top + 4;

                    if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                    {
                        //正式
                        text = GetGridDivText(GraphDef.enumGridClass.Left);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        //RectF数値確認用
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivLeft, (int)xf1, (int)yf1, txtsz);
                        yf1 += 2 + txtsz.Height;
                    }
                    if (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Linear)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Right);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivRight, (int)xf1, (int)yf1, txtsz);
                        yf1 += 2 + txtsz.Height;
                    }
                    if (grcon.BgType == GraphDef.enumGridType.Unit &&
                        grcon.BgMode == GraphDef.enumGridMode.Linear ||
                        grcon.BgType == GraphDef.enumGridType.DateTime)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Bottom);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivBottom, (int)xf1, (int)yf1, txtsz);
                    }

                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf1);
                    }

                    break;

                case GraphDef.enumGraphType.Trend:
                    for (m = 0; m <= grcon.YDivNum; m++)
                    {

                        //テキスト
                        if (m == grcon.YDivNum)
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Left, m, true);
                        }
                        else
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Left, m, false);
                        }
                        txtsz = gr.MeasureString(text, fnt);
                        yf1 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                        xf1 = rt.Left + 1;

                        gr.DrawString(text, fnt, brGrid, xf1, yf1);
                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            px3 = (float)MyCsBase.GetMaxDataDbl(px3, xf1 + txtsz.Width);
                        }
                    }

                    // Right 右端
                    xf2 = rt.Right;
                    if (grcon.RgEnabled == true)
                    {
                        for (m = 1; m < grcon.YDivNum; m++)
                        {

                            //テキスト
                            if (m == grcon.YDivNum - 1)
                            {
                                text = GetGridValueText(GraphDef.enumGridClass.Right, m, true);
                            }
                            else
                            {
                                text = GetGridValueText(GraphDef.enumGridClass.Right, m, false);
                            }
                            txtsz = gr.MeasureString(text, fnt);
                            yf1 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                            xf1 = rt.Right - txtsz.Width;
                            gr.DrawString(text, fnt, brGrid, xf1, yf1);
                            if (xf2 > xf1)
                            {
                                xf2 = xf1;
                            }
                        }
                    }

                    // Bottom
                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        for (m = 1; m <= grcon.XDivNum; m++)
                        {
                            yf1 = 0;
                            if (m < grcon.XDivNum)
                            {
                                //テキスト
                                text = GetGridValueText(GraphDef.enumGridClass.Bottom, m, false);
                                txtsz = gr.MeasureString(text, fnt);
                                yf1 = rt.Bottom - txtsz.Height;
                                xf1 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width;
                                gr.DrawString(text, fnt, brGrid, xf1, yf1);
                            }
                            if (m == grcon.XDivNum)
                            {
                                text = MsrUnit.GetSymbolName(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol);
                                txtsz = gr.MeasureString(text, fnt);
                                yf1 = rt.Bottom - txtsz.Height;
                                xf1 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width;
                                gr.DrawString(text, fnt, brGrid, xf1, yf1);
                            }
                            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                            {
                                ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                            }
                        }
                    }
                    else
                    {
                        for (m = 1; m <= grcon.XDivNum; m++)
                        {
                            len = GetGridDateTimeTextBg(m,out text1,out text2);
                            if (m < grcon.XDivNum)
                            {
                                for (n = 0; n < len; n++)
                                {
                                    if (n == 0)
                                    {
                                        text = text1;
                                    }
                                    else
                                    {
                                        text = text2;
                                    }
                                    //テキスト
                                    txtsz = gr.MeasureString(text, fnt);
                                    yf1 = rt.Bottom - txtsz.Height * (n + 1);
                                    xf1 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width / 2;
                                    DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                                    {
                                        ly2 = (float)MyCsBase.GetMinDataDbl(ly2, yf1);
                                    }
                                }
                            }
                        }
                    }

                    // 右上隅に１Divの大きさをセット
                    //１Divのうち最長の大きさを求める
                    text = GetGridDivMaxText();
                    txtsz = gr.MeasureString(text, fnt);

                    xf1 = xf2 - txtsz.Width - 4;
                    yf1 = rt.Top + 4;


                    if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                    {
                        //正式
                        text = GetGridDivText(GraphDef.enumGridClass.Left);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivLeft, (int)xf1, (int)yf1, txtsz);
                        yf1 = yf1 + 2 + txtsz.Height;
                    }
                    if (grcon.RgMode == GraphDef.enumGridMode.Linear)
                    {
                        if (grcon.RgEnabled == true)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Right);
                            DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivRight, (int)xf1, (int)yf1, txtsz);
                            yf1 = yf1 + 2 + txtsz.Height;
                        }
                    }
                    if (grcon.BgType == GraphDef.enumGridType.Unit &&
                        grcon.BgMode == GraphDef.enumGridMode.Linear ||
                        grcon.BgType == GraphDef.enumGridType.DateTime)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Bottom);
                        DrawTextBackFill(gr, Buff_Brush, brGrid, fnt, xf1, yf1, text);
                        txtsz = gr.MeasureString(text, fnt);
                        MyCsBase.SetRectangleXYSize(ref picMouseArea.DivBottom, (int)xf1, (int)yf1, txtsz);
                    }

                    if(grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf1);
                    }

                    break;

                case GraphDef.enumGraphType.Graph:
                    break;
            }
            if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Outside)
            {
                // 余白にする
                px3 = 4;
                // 20 + 119 pixels below the plot top. DrawGraphWinDataLg starts its digital values
                // at the same y, so values and legend rows line up.
                py3 = rt.Top + 20 + 119;
                lx2 = rt.Left - 4;
                ly2 = rt.Bottom - 4;
            }

            switch (grcon.GraphType)
            {
                case GraphDef.enumGraphType.Osc:
                    break;
                case GraphDef.enumGraphType.Trend:
                    break;
                case GraphDef.enumGraphType.Graph:
                    // 緑、電圧波形をセット
                    // 余白部分にデータチャンネルが配置されている前提のグラフ。
                    xf4 = rt.Left;
                    for (m = 0; m <= grcon.YDivNum; m++)
                    {
                        text = GetGridValueText(GraphDef.enumGridClass.Left, m, false);
                        txtsz = gr.MeasureString(text, fnt);
                        if (m < grcon.YDivNum)
                        {
                            yf2 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                            xf2 = rt.Left - txtsz.Width - 4;
                            gr.DrawString(text, fnt, brWhite, xf2, yf2);
                            if (xf2 < xf4)
                            {
                                xf4 = xf2;
                            }
                        }

                        yf2 = rt.Bottom - m * ht / grcon.YDivNum;
                        xf2 = rt.Left - 4 - 5;
                        xf3 = rt.Left - 4;
                        gr.DrawLine(penBack, xf2, yf2, xf3, yf2);
                        if (xf2 < xf4)
                        {
                            xf4 = xf2;
                        }
                    }
                    yf1 = rt.Top;
                    yf2 = rt.Bottom;
                    xf2 = rt.Left - 4;
                    xf3 = rt.Left - 4;
                    gr.DrawLine(penBack, xf2, yf2, xf3, yf1);
                    //体積: cc 単位をセット 縦　中央
                    text = MsrUnit.GetSymbolName(GChannelNo, grcon.LgUnit, grcon.LgUnitSymbol);
                    txtsz = gr.MeasureString(text, fnt);
                    yf2 = rt.Bottom - ht / 2 - txtsz.Height / 2;
                    xf2 = xf4 - txtsz.Width-1;
                    gr.DrawString(text, fnt, brWhite, xf2, yf2);
                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Outside)
                    {
                        lx2 = (float)MyCsBase.GetMinDataDbl(lx2, xf2);
                    }

                    // 赤 電流波形をセット
                    // 余白部分にデータチャンネルが配置されている前提のグラフ。
                    xf4 = rt.Right;
                    if (grcon.RgEnabled == true)
                    {
                        for (m = 0; m <= grcon.YDivNum; m++)
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Right, m, false);
                            txtsz = gr.MeasureString(text, fnt);
                            if (m < grcon.YDivNum)
                            {
                                yf2 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                                xf2 = rt.Right + 4+1;
                                gr.DrawString(text, fnt, brWhite, xf2, yf2);

                                xf2 += txtsz.Width;
                                if (xf2 > xf4)
                                {
                                    xf4 = xf2;
                                }
                            }

                            yf2 = rt.Bottom - m * ht / grcon.YDivNum;
                            xf2 = rt.Right + 4;
                            xf3 = rt.Right + 4+5;
                            gr.DrawLine(penBack, xf2, yf2, xf3, yf2);
                            if (xf3 > xf4)
                            {
                                xf4 = xf2;
                            }
                        }

                        yf1 = rt.Top;
                        yf2 = rt.Bottom;
                        xf2 = rt.Right + 4;
                        xf3 = rt.Right + 4;
                        gr.DrawLine(penBack, xf2, yf2, xf3, yf1);

                        //体積: cc 単位をセット
                        text = MsrUnit.GetSymbolName(GChannelNo, grcon.RgUnit, grcon.RgUnitSymbol);
                        txtsz = gr.MeasureString(text, fnt);
                        yf2 = rt.Bottom - ht / 2 - txtsz.Height / 2;
                        xf2 = xf4;
                        gr.DrawString(text, fnt, brWhite, xf2, yf2);

                    }


                    if (grcon.BgType == GraphDef.enumGridType.Unit)
                    {
                        // 横軸の単位を表示する
                        for (m = 0; m <= grcon.XDivNum; m++)
                        {
                            text = GetGridValueText(GraphDef.enumGridClass.Bottom, m, false);
                            txtsz = gr.MeasureString(text, fnt);
                            yf2 = rt.Bottom + 4 + 5+1;
                            xf2 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width / 2;
                            gr.DrawString(text, fnt, brWhite, xf2, yf2);

                            yf2 = rt.Bottom + 4;
                            xf2 = rt.Left + m * wd / grcon.XDivNum;
                            xf3 = rt.Bottom + 4 + 5;
                            gr.DrawLine(penBack, xf2, yf2, xf2, xf3);
                        }
                        yf2 = rt.Bottom + 4;
                        xf2 = rt.Left;
                        xf3 = rt.Right;
                        gr.DrawLine(penBack, xf2, yf2, xf3, yf2);

                        text = MsrUnit.GetSymbolName(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol);
                        if (grcon.BgXChannelNum > 0)
                        {
                            text = text + "(" + MsrChannel.DataChannel[GChannelNo, grcon.BgXChannel[0]].Name + ")";
                        }

                        txtsz = gr.MeasureString(text, fnt);
                        xf2 = rt.Left + wd / 2 - txtsz.Width / 2;
                        yf2 = rt.Bottom + 4 + 5 + txtsz.Height;
                        gr.DrawString(text, fnt, brWhite, xf2, yf2);

                    }
                    else
                    {
                        for (m = 0; m <= grcon.XDivNum; m++)
                        {
                            len = GetGridDateTimeTextBg(m, out text1, out text2);

                            for (n = 0; n < len; n++)
                            {
                                if (len == 1)
                                {
                                    text = text1;
                                }
                                else
                                {
                                    if (n == 0)
                                    {
                                        text = text2;
                                    }
                                    else
                                    {
                                        text = text1;
                                    }
                                }
                                txtsz = gr.MeasureString(text, fnt);
                                yf2 = rt.Bottom + 4 + 5 + 1 + txtsz.Height * n;
                                xf2 = rt.Left + m * wd / grcon.XDivNum - txtsz.Width / 2;
                                gr.DrawString(text, fnt, brWhite, xf2, yf2);
                            }

                            yf2 = rt.Bottom + 4;
                            xf2 = rt.Left + m * wd / grcon.XDivNum;
                            xf3 = rt.Bottom + 4 + 5;
                            gr.DrawLine(penBack, xf2, yf2, xf2, xf3);
                        }
                    }
                    yf2 = rt.Bottom + 4;
                    xf2 = rt.Left;
                    xf3 = rt.Right;
                    gr.DrawLine(penBack, xf2, yf2, xf3, yf2);

                    // 右上隅に１Divの大きさをセット
                    if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                    {
                        text = GetGridDivText(GraphDef.enumGridClass.Left);
                    }
                    else
                    {
                        text = "";
                    }
                    if (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Linear)
                    {
                        text = text + " " + GetGridDivText(GraphDef.enumGridClass.Right);
                    }
                    if (grcon.BgType == GraphDef.enumGridType.Unit &&
                        grcon.BgMode == GraphDef.enumGridMode.Linear ||
                        grcon.BgType == GraphDef.enumGridType.DateTime)
                    {
                        text = text + " " + GetGridDivText(GraphDef.enumGridClass.Bottom);
                    }
                    if (text != "")
                    {
                        txtsz = gr.MeasureString(text, fnt);

                        xf2 = rt.Right - txtsz.Width - 4;
                        yf2 = rt.Top - txtsz.Height - 4;
                        gr.DrawString(text, fnt, brWhite, xf2, yf2);
                        if (grcon.LgMode == GraphDef.enumGridMode.Linear)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Left);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivLeft, (int)xf2, (int)yf2, txtsz);
                            xf2 += txtsz.Width;
                        }
                        if (grcon.RgEnabled == true && grcon.RgMode == GraphDef.enumGridMode.Linear)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Right);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivRight, (int)xf2, (int)yf2, txtsz);
                            xf2 += txtsz.Width;
                        }
                        if (grcon.BgType == GraphDef.enumGridType.Unit &&
                            grcon.BgMode == GraphDef.enumGridMode.Linear ||
                            grcon.BgType == GraphDef.enumGridType.DateTime)
                        {
                            text = GetGridDivText(GraphDef.enumGridClass.Bottom);
                            txtsz = gr.MeasureString(text, fnt);
                            MyCsBase.SetRectangleXYSize(ref picMouseArea.DivBottom, (int)xf2, (int)yf2, txtsz);
                        }
                    }

                    break;
                default:
                    break;
            }

            //Lissajousの枠を描く
            if (grcon.LissajousOn == true)
            {
                DrawGraphWinOptionFrame(gr);
            }

            // 背景のデータチャンネルのチャンネル名を描く
            if (grcon.LegendEnable == true)
            {
                if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                {
                    brMes = new SolidBrush(colg);
                }
                else
                {
                    brMes = new SolidBrush(Color.Black);
                }

                //文字列での入り切れ判定に使う
                yf2 = py3;
                for (n = 0; n < grcon.LgYChannelNum; n++)
                {
                    int dchno = grcon.LgYChannel[n];

                    text = MsrChannel.DataChannel[GChannelNo, dchno].Name;
                    // Left rows are sized with the bold channel font fnt2 here, while the right
                    // rows below are still measured with fnt.
                    txtsz = gr.MeasureString(text, fnt2);
                    xf1 = px3 + 15;
                    // A 15-pixel sample gap, and the row ends 80 pixels before lx2 instead of 10.
                    xf2 = lx2 - px3 - 80;
                    yf3 = txtsz.Height;
                    rtf = new RectangleF(xf1, yf2, xf2, yf3);

                    if (yf2 + yf3 > ly2)
                    {
                        break;
                    }

                    if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                    {
                        DrawTextBackFillRect(gr, Buff_Brush, brGrid, fnt, rtf, text);
                    }
                    else
                    {
                        // Outside rows get a white band filled across the whole row rectangle with
                        // black text, through DrawTextBackFillRect2.
                        DrawTextBackFillRect2(gr, brBackWhite, brWhite, fnt2, rtf, text);
                    }

                    //線遷移見本を描く
                    rt = new Rectangle((int)px3 - 1, (int)yf2 - 1, 17, (int)yf3 + 2);
                    // The sample slot is widened to 17 pixels for the 15-pixel line.
                    gr.FillRectangle(Buff_Brush, rt);
                    Pen Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                    Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;
                    gr.DrawLine(Gr2_Pen, px3, yf2 + yf3 / 2, px3 + 15, yf2 + yf3 / 2);


                    yf2 += yf3;
                }
                if (grcon.RgEnabled == true)
                {
                    for (n = 0; n < grcon.RgYChannelNum; n++)
                    {
                        int dchno = grcon.RgYChannel[n];

                        text = MsrChannel.DataChannel[GChannelNo, grcon.RgYChannel[n]].Name;
                        txtsz = gr.MeasureString(text, fnt);
                        // Right-axis rows keep the normal 10-pixel layout and fnt measurement.
                        xf1 = px3 + 10;
                        xf2 = lx2 - px3 - 10;
                        yf3 = txtsz.Height;
                        rtf = new RectangleF(xf1, yf2, xf2, yf3);

                        if (yf2 + yf3 > ly2)
                        {
                            break;
                        }

                        if (grcon.LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                        {
                            DrawTextBackFillRect(gr, Buff_Brush, brGrid, fnt, rtf, text);
                        }
                        else
                        {
                            gr.DrawString(text, fnt2, brMes, rtf);
                        }
                        //線遷移見本を描く
                        Pen Gr2_Pen = new Pen(grcon.RChannnelDraw[n].LineColor, (float)grcon.RChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.RChannnelDraw[n].LineStyle;
                        gr.DrawLine(Gr2_Pen, px3, yf2 + yf3 / 2, px3 + 10, yf2 + yf3 / 2);
                        yf2 += yf3;
                    }
                }

                ly2 = yf2;

                picMouseArea.ChannelName[0].X = (int)px3;
                picMouseArea.ChannelName[0].Y = (int)py3;
                picMouseArea.ChannelName[0].Width = (int)(lx2 - px3);
                picMouseArea.ChannelName[0].Height = (int)(ly2 - py3);
            }
        }



        /// <summary>
        /// Draws the frame of the Lissajous pane in GetOptionGraphArea: background, border, dashed
        /// horizontal lines, vertical lines, and left-axis labels, ticks and unit outside its left
        /// edge. Both directions are counted with YDivNum, which matches
        /// GetDataChannelGraphAxisXYLissajous: it scales both X and Y with the left-axis settings.
        /// </summary>
        private void DrawGraphWinOptionFrame(Graphics gr)
        {
            string text;
            string[] txt = new string[256];
            int wd, ht, m, n;
            Rectangle rt;
            RectangleF rtf;
            Brush Buff_Brush;
            Brush brWhite;      // 白
            Brush brGrid;
            Pen penBack;        //背景色
            Pen penGrid;
            int px1, py1, px2, py2, py3, len;
            float xf1, yf1, xf2, yf2;
            float xf3, xf4;
            Color colg;     // グリッド色
            Color colb;     // 背景色
            SizeF txtsz;        // テキストの大きさ

            rt = GetOptionGraphArea();
            wd = rt.Right - rt.Left;
            ht = rt.Bottom - rt.Top;

            colg = grcon.GridColor;
            colb = grcon.BackColor;

            penGrid = new Pen(colg, 1);  //黒の罫線

            penBack = new Pen(Color.Black, 1);  //黒の罫線

            brGrid = new SolidBrush(colg);         //（への文字色）

            Buff_Brush = new SolidBrush(colb);    //（グラフ背景色）

            brWhite = new SolidBrush(Color.Black);  //グラフ背景

            //黒い囲い
            gr.FillRectangle(Buff_Brush, rt);
            gr.DrawRectangle(penGrid, rt);
            //内側を描く
            penGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            penGrid.Width = (float)1;

            double dbl;
            //横線はYDIvNum - 1本
            double div = ((double)ht) / (double)grcon.YDivNum;

            // Horizontal lines above the bottom border; the middle one is 2 pixels wide in the
            // Graph type.
            for (m = 0; m < grcon.YDivNum; m++)
            {
                py1 = rt.Bottom - m * ht / grcon.YDivNum;
                px1 = rt.Left;
                px2 = rt.Right;
                if (grcon.GraphType == GraphDef.enumGraphType.Graph)
                {
                    if (m == grcon.YDivNum / 2)
                    {
                        penGrid.Width = (float)2;
                    }
                    else
                    {
                        penGrid.Width = (float)1;
                    }
                }
                else
                {
                    penGrid.Width = (float)1;
                }

                if (m > 0)
                {
                    gr.DrawLine(penGrid, px1, py1, px2, py1);
                    //RangeはLinearだが、valueがlogはおかしいがまだないので特に無視する
                    penGrid.Width = (float)1;
                }
            }


            //縦線は0,1,...と数えてXDIv-1はなく、XDIv間を含んでXDIv+1未満の点。外枠はアンチエイリアスで白と判定し削除
            div = ((double)wd) / (double)grcon.XDivNum;
            for (m = 0; m < grcon.YDivNum; m++)
            {
                px1 = rt.Left + m * wd / grcon.YDivNum;
                py1 = rt.Top;
                py3 = rt.Bottom;
                if (grcon.GraphType == GraphDef.enumGraphType.Graph)
                {
                    if (m == grcon.XDivNum / 2)
                    {
                        penGrid.Width = (float)2;
                    }
                    else
                    {
                        penGrid.Width = (float)1;
                    }
                }
                else
                {
                    penGrid.Width = (float)1;
                }

                gr.DrawLine(penGrid, px1, py1, px1, py3);
                penGrid.Width = (float)1;
            }

            // Fixed 9-point font, independent of the panel's font size settings.
            Font fnt = new Font("MS UI Gothic", 9);
            txtsz = new SizeF();

            // 緑、電圧波形をセット
            // 余白部分にデータチャンネルが配置されている前提のグラフ。
            xf4 = rt.Left;
            // Labels, ticks and unit go outside the pane's left edge, laid out as in the main
            // Graph layout.
            for (m = 0; m <= grcon.YDivNum; m++)
            {
                text = GetGridValueText(GraphDef.enumGridClass.Left, m, false);
                txtsz = gr.MeasureString(text, fnt);
                if (m < grcon.YDivNum)
                {
                    yf2 = rt.Bottom - m * ht / grcon.YDivNum - txtsz.Height;
                    xf2 = rt.Left - txtsz.Width - 4;
                    gr.DrawString(text, fnt, brWhite, xf2, yf2);
                    if (xf2 < xf4)
                    {
                        xf4 = xf2;
                    }
                }

                yf2 = rt.Bottom - m * ht / grcon.YDivNum;
                xf2 = rt.Left - 4 - 5;
                xf3 = rt.Left - 4;
                gr.DrawLine(penBack, xf2, yf2, xf3, yf2);
                if (xf2 < xf4)
                {
                    xf4 = xf2;
                }
            }
            yf1 = rt.Top;
            yf2 = rt.Bottom;
            xf2 = rt.Left - 4;
            xf3 = rt.Left - 4;
            gr.DrawLine(penBack, xf2, yf2, xf3, yf1);
            //体積: cc 単位をセット 縦　中央
            text = MsrUnit.GetSymbolName(GChannelNo, grcon.LgUnit, grcon.LgUnitSymbol);
            txtsz = gr.MeasureString(text, fnt);
            yf2 = rt.Bottom - ht / 2 - txtsz.Height / 2;
            xf2 = xf4 - txtsz.Width-1;
            gr.DrawString(text, fnt, brWhite, xf2, yf2);
        }

       //　グラフを描くデータ範囲を求める
       private bool GetDataChannelRangeByGraph(int datach, bool startlast,
            ref int dstart, ref int dend)
        {
            //チャンネルの時間軸ではなく、グラフの時間軸側のレンジを得る
            //Xの単位軸がデータチャンネルと異なるときに正しく出来ないので、うまく行かないのはNG

            double div, start, end;
            // Turns the visible span of the bottom axis into a sample index range [dstart, dend]
            // for one channel, using the channel group's sampling Interval. Returns false when the
            // bottom axis is an X data channel or the channel has no data. With startlast true,
            // dstart comes in as the last drawn position, and the computed start is never moved
            // before it.
            int sd, ed;
            System.TimeSpan ts;

            if (grcon.BgXChannelNum > 0)
            {
                return false;
            }

            if (MsrChannel.DataChannel[GChannelNo, datach].DataNum <= 0)
            {
                return false;
            }

            switch (grcon.BgType)
            {
                // Date-time axis: seconds from the channel start time to the axis base, divided by
                // Interval. Example: a base 10 s after the start, 1 s divisions, XDivNum 10 and
                // Interval 0.1 give start 10 s, so sd = 100, and end 20 s, so ed = 200.
                case GraphDef.enumGridType.DateTime:
                    DateTime ds = grcon.BgDateTimeBaseValue;
                    DateTime de = ds.AddSeconds(MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv) * grcon.XDivNum);

                    div = MsrChannel.GDataChannel[GChannelNo].Interval;
                    ts = ds - MsrChannel.GDataChannel[GChannelNo].StartTime;

                    start = ts.TotalSeconds;
                    end = start + MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv) * grcon.XDivNum;
                    // Floor at the start and Ceiling at the end keep samples that are only partly
                    // visible at both edges.
                    sd = MyCsBase.ToInt(Math.Floor(start / div));
                    ed = MyCsBase.ToInt(Math.Ceiling(end / div));
                    if (startlast == true)
                    {
                        if (sd < dstart)
                        {
                            sd = dstart;
                        }
                    }

                    // Both ends are clipped to the limits 0 and DataNum - 1 with GetClipDataInt
                    // before they are returned.
                    dstart = MyCsBase.GetClipDataInt(0, sd, MsrChannel.DataChannel[GChannelNo, datach].DataNum - 1);
                    dend = MyCsBase.GetClipDataInt(0, ed, MsrChannel.DataChannel[GChannelNo, datach].DataNum - 1);
                    break;
                case GraphDef.enumGridType.Unit:
                    switch (grcon.BgMode)
                    {
                        case GraphDef.enumGridMode.Linear:
                            // Unit axis, linear: Interval is converted with the axis unit and
                            // symbol so it is in the same units as the base and division values.
                            // Example: base 2, division 0.5, XDivNum 10 and a converted interval
                            // of 0.01 give sd 200 and ed 700.
                            div = MsrUnit.GetSymbolValueFromDef(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol,
                                 MsrChannel.GDataChannel[GChannelNo].Interval);
                            start = grcon.BgLinearBaseValue;
                            end = grcon.BgLinearBaseValue + grcon.BgLinearDivValue * grcon.XDivNum;
                            sd = MyCsBase.ToInt(Math.Floor(start / div));
                            ed = MyCsBase.ToInt(Math.Ceiling(end / div));
                            if (startlast == true)
                            {
                                if (sd < dstart)
                                {
                                    sd = dstart;
                                }
                            }

                            dstart = MyCsBase.GetClipDataInt(0, sd, MsrChannel.DataChannel[GChannelNo, datach].DataNum - 1);
                            dend = MyCsBase.GetClipDataInt(0, ed, MsrChannel.DataChannel[GChannelNo, datach].DataNum - 1);
                            break;
                        case GraphDef.enumGridMode.Log:
                            div = MsrUnit.GetSymbolValueFromDef(GChannelNo, grcon.BgUnit, grcon.BgUnitSymbol,
                                 MsrChannel.GDataChannel[GChannelNo].Interval);
                            // Log axis: the visible span runs from 10^BgLogBaseValue to
                            // 10^(BgLogBaseValue + XDivNum). For example, base 0 and 3 divisions
                            // cover 1 to 1000 axis units.
                            start = Math.Pow(10, grcon.BgLogBaseValue);
                            end = Math.Pow(10, grcon.BgLogBaseValue + grcon.XDivNum);
                            sd = MyCsBase.ToInt(Math.Floor(start / div));
                            ed = MyCsBase.ToInt(Math.Ceiling(end / div));
                            if (startlast == true)
                            {
                                if (sd < dstart)
                                {
                                    sd = dstart;
                                }
                            }
                            dstart = MyCsBase.GetClipDataInt(0, sd, MsrChannel.DataChannel[GChannelNo, datach].DataNum - 1);
                            dend = MyCsBase.GetClipDataInt(0, ed, MsrChannel.DataChannel[GChannelNo, datach].DataNum - 1);
                            break;
                    }
                    break;
                default:
                    break;
            }

            return true;
        }

        //データチャンネルごとの各データの位置をピクセル単位で得る
        public bool GetDataChannelGraphAxis(GraphDef.enumGridClass grid, int datachY, int dno, bool floatMode,
        Rectangle grt, RectangleF grtf, ref int x, ref int y, ref float xf, ref float yf)
        {
            // Maps sample dno of channel datachY to pixel offsets from the plot's left and bottom
            // edges, as rounded ints (x, y) and floats (xf, yf); callers add the left edge and
            // flip y. floatMode picks whether grt or grtf supplies the size. Values outside the
            // axis range give offsets outside 0 to size and are left to clipping. Returns false
            // for a channel out of range or without a data type, or for a non-positive value on a
            // log axis.
            int unit, symsiu;
            GraphDef.enumGridMode divmode;
            int logbase;
            double linbase, div, Length, gridWid, data, gridval;
            double dstlevelX, dstlevelY;
            double wid, hei;

            DateTime ds, dat;       //軸が時間の時
            System.TimeSpan ts;

            if (floatMode == false)
            {
                wid = grt.Width;
                hei = grt.Height;
            }
            else
            {
                wid = grtf.Width;
                hei = grtf.Height;
            }

            // Channel numbers are accepted from 0 to 95.
            if (datachY < 0 || datachY >= 96)
            {
                return false;
            }
            if (MsrChannel.DataChannel[GChannelNo, datachY].DataType == MsrChannel.enumDataType.None)
            {
                return false;
            }

            dstlevelX = 0;
            dstlevelY = 0;
            // GetChannelData supplies both the sample's X level and its Y level.
            MsrChannel.GetChannelData(GChannelNo, datachY, dno, ref dstlevelX, ref dstlevelY);

            //Y軸の計算
            unit = 0;
            symsiu = 0;
            divmode = GraphDef.enumGridMode.Linear;
            // A grid class other than Left or Right leaves Linear mode with base 0 and division 0.
            logbase = 0;
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    divmode = grcon.LgMode;
                    unit = grcon.LgUnit;
                    symsiu = grcon.LgUnitSymbol;
                    linbase = grcon.LgLinearBaseValue;
                    logbase = grcon.LgLogBaseValue;
                    div = grcon.LgLinearDivValue;
                    break;
                case GraphDef.enumGridClass.Right:
                    divmode = grcon.RgMode;
                    unit = grcon.RgUnit;
                    symsiu = grcon.RgUnitSymbol;
                    linbase = grcon.RgLinearBaseValue;
                    logbase = grcon.RgLogBaseValue;
                    div = grcon.RgLinearDivValue;
                    break;
                default:
                    linbase = 0;
                    div = 0;
                    break;
            }

            if (divmode == GraphDef.enumGridMode.Linear)
            {
                // Linear: offset = (value - base) / (div × YDivNum) × height. Example: base -5,
                // division 1, YDivNum 10 and height 200 put value 0 at 5 / 10 × 200 = 100 pixels
                // up.
                Length = div * grcon.YDivNum;
                gridval = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelY);
                gridWid = (gridval - linbase) / Length * hei;
            }
            else
            {
                // Log: each division is one decade. Example: log base -1, YDivNum 4 and height 200
                // put value 10 at (1 - (-1)) / 4 × 200 = 100.
                Length = grcon.YDivNum;
                gridval = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelY);
                // Zero or negative values cannot be placed on a log axis. The false return makes
                // the drawing loops break the line at this sample.
                if (gridval <= 0)
                {
                    return false;
                }
                gridval = Math.Log10(gridval);
                gridWid = (gridval - logbase) / Length * hei;
            }
            y = MyCsBase.ToInt(gridWid);
            yf = (float)gridWid;

            //X軸の計算
            if (grcon.BgType == GraphDef.enumGridType.Unit)
            {
                // The X offset uses the same formulas with the bottom-axis settings and the plot
                // width.
                divmode = grcon.BgMode;
                unit = grcon.BgUnit;
                symsiu = grcon.BgUnitSymbol;
                linbase = grcon.BgLinearBaseValue;
                logbase = grcon.BgLogBaseValue;
                div = grcon.BgLinearDivValue;
                if (divmode == GraphDef.enumGridMode.Linear)
                {
                    Length = div * grcon.XDivNum;
                    data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelX);
                    gridWid = (data - linbase) / Length * wid;
                }
                else
                {
                    Length = grcon.XDivNum;
                    data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelX);
                    if (data <= 0)
                    {
                        return false;
                    }
                    data = Math.Log10(data);
                    gridWid = (data - logbase) / Length * wid;
                }
                x = MyCsBase.ToInt(gridWid);
                xf = (float)gridWid;
            }
            else
            {
                //横軸が時間の単位のとき
                //チャンネルのデータの時間はdnoから計算する
                dat = DateTime.MinValue;
                // Date-time axis: the sample's time comes from GetChannelXDateTime, and its
                // distance from the axis base is scaled over div × XDivNum seconds. Example: 15 s
                // after the base with 1 s divisions, XDivNum 10 and width 400 gives 600, past the
                // right edge.
                MsrChannel.GetChannelXDateTime(GChannelNo, dno, out dat);

                ds = grcon.BgDateTimeBaseValue;
                div = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                Length = div * grcon.XDivNum;

                ts = dat - ds;
                gridWid = ts.TotalSeconds / Length * wid;
                x = MyCsBase.ToInt(gridWid);
                xf = (float)gridWid;
            }
            return true;
        }

        //Xの値をYとして
        public bool GetDataChannelGraphAxisXY(GraphDef.enumGridClass grid,int datachX, int datachY,int dno, 
        Rectangle grt, ref int x,ref int y)
        {
            // X-Y mapping: sample dno's Y level from datachX becomes the X value, and datachY's Y
            // level becomes the Y value. Y is scaled with the chosen vertical axis. X is always
            // scaled with the bottom axis's unit settings, linear or log, with no date-time
            // branch. Returns false for invalid or typeless channels or non-positive log values.
            int unit, symsiu;
            GraphDef.enumGridMode divmode;
            int logbase;
            double linbase, div, Length, data, gridWid;
            double dstlevelX, dstlevelY, dstleveldummy;

            if (datachX < 0 || datachX >= 96)
            {
                return false;
            }
            if (datachY < 0 || datachY >= 96)
            {
                return false;
            }
            if (MsrChannel.DataChannel[GChannelNo, datachX].DataType == MsrChannel.enumDataType.None)
            {
                return false;
            }
            if (MsrChannel.DataChannel[GChannelNo, datachY].DataType == MsrChannel.enumDataType.None)
            {
                return false;
            }

            dstleveldummy = 0;
            dstlevelX = 0;
            // Only the second (Y) output of each GetChannelData call is kept; the first goes to a
            // throwaway variable.
            MsrChannel.GetChannelData(GChannelNo, datachX, dno, ref dstleveldummy, ref dstlevelX);
            dstleveldummy = 0;
            dstlevelY = 0;
            MsrChannel.GetChannelData(GChannelNo, datachY, dno, ref dstleveldummy, ref dstlevelY);

            unit = 0;
            symsiu = 0;
            divmode = GraphDef.enumGridMode.Linear;
            logbase = 0;
            switch(grid)
            {
                case GraphDef.enumGridClass.Left:
                    divmode = grcon.LgMode;
                    unit = grcon.LgUnit;
                    symsiu = grcon.LgUnitSymbol;
                    linbase = grcon.LgLinearBaseValue;
                    logbase = grcon.LgLogBaseValue;
                    div = grcon.LgLinearDivValue;
                    break;
                case GraphDef.enumGridClass.Right:
                    divmode = grcon.RgMode;
                    unit = grcon.RgUnit;
                    symsiu = grcon.RgUnitSymbol;
                    linbase = grcon.RgLinearBaseValue;
                    logbase = grcon.RgLogBaseValue;
                    div = grcon.RgLinearDivValue;
                    break;
                default:
                    linbase = 0;
                    div = 0;
                    break;
            }


            //Y軸の計算
            if (divmode == GraphDef.enumGridMode.Linear)
            {
                Length = div * grcon.YDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelY);
                gridWid = (data - linbase) / Length * grt.Height;
            }
            else
            {
                Length = grcon.YDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelY);
                if (data <= 0)
                {
                    return false;
                }
                data = Math.Log10(data);
                gridWid = (data - logbase) / Length * grt.Height;
            }
            y = MyCsBase.ToInt(gridWid);

            //X軸の計算
            unit = grcon.BgUnit;
            symsiu = grcon.BgUnitSymbol;
            linbase = grcon.BgLinearBaseValue;
            logbase = grcon.BgLogBaseValue;
            div = grcon.BgLinearDivValue;

            if (grcon.BgMode == GraphDef.enumGridMode.Linear)
            {
                Length = div * grcon.XDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelX);
                gridWid = (data - linbase) / Length * grt.Width;
            }
            else
            {
                Length = grcon.XDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelX);
                if (data <= 0)
                {
                    return false;
                }
                data = Math.Log10(data);
                gridWid = (data - logbase) / Length * grt.Width;
            }
            x = MyCsBase.ToInt(gridWid);

            return true;
        }

        //Xの値をYとして リサージュ座標は３列を２回呼び出しして
        public bool GetDataChannelGraphAxisXYLissajous(GraphDef.enumGridClass grid, int datachX, int datachY, int dno,
            Rectangle grt, ref int x, ref int y)
        {
            // Like GetDataChannelGraphAxisXY, except that X is scaled with the left-axis settings
            // and YDivNum against the pane width. Both directions then share one scale in the
            // square pane from GetOptionGraphArea.
            int unit, symsiu;
            GraphDef.enumGridMode divmode;
            int logbase;
            double linbase, div, Length, data, gridWid;
            double dstlevelX, dstlevelY, dstleveldummy;

            if (datachX < 0 || datachX >= 96)
            {
                return false;
            }
            if (datachY < 0 || datachY >= 96)
            {
                return false;
            }
            if (MsrChannel.DataChannel[GChannelNo, datachX].DataType == MsrChannel.enumDataType.None)
            {
                return false;
            }
            if (MsrChannel.DataChannel[GChannelNo, datachY].DataType == MsrChannel.enumDataType.None)
            {
                return false;
            }

            dstleveldummy = 0;
            dstlevelX = 0;
            MsrChannel.GetChannelData(GChannelNo, datachX, dno, ref dstleveldummy, ref dstlevelX);
            dstleveldummy = 0;
            dstlevelY = 0;
            MsrChannel.GetChannelData(GChannelNo, datachY, dno, ref dstleveldummy, ref dstlevelY);

            //Y軸の計算
            unit = 0;
            symsiu = 0;
            divmode = GraphDef.enumGridMode.Linear;
            logbase = 0;
            switch (grid)
            {
                case GraphDef.enumGridClass.Left:
                    divmode = grcon.LgMode;
                    unit = grcon.LgUnit;
                    symsiu = grcon.LgUnitSymbol;
                    linbase = grcon.LgLinearBaseValue;
                    logbase = grcon.LgLogBaseValue;
                    div = grcon.LgLinearDivValue;
                    break;
                case GraphDef.enumGridClass.Right:
                    divmode = grcon.RgMode;
                    unit = grcon.RgUnit;
                    symsiu = grcon.RgUnitSymbol;
                    linbase = grcon.RgLinearBaseValue;
                    logbase = grcon.RgLogBaseValue;
                    div = grcon.RgLinearDivValue;
                    break;
                default:
                    linbase = 0;
                    div = 0;
                    break;
            }


            if (divmode == GraphDef.enumGridMode.Linear)
            {
                Length = div * grcon.YDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelY);
                gridWid = (data - linbase) / Length * grt.Height;
            }
            else
            {
                Length = grcon.YDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelY);
                if (data <= 0)
                {
                    return false;
                }
                data = Math.Log10(data);
                gridWid = (data - logbase) / Length * grt.Height;
            }
            y = MyCsBase.ToInt(gridWid);

            //X軸の計算
            unit = grcon.LgUnit;
            symsiu = grcon.LgUnitSymbol;
            linbase = grcon.LgLinearBaseValue;
            logbase = grcon.LgLogBaseValue;
            div = grcon.LgLinearDivValue;

            if (grcon.LgMode == GraphDef.enumGridMode.Linear)
            {
                // Example: left division 1, YDivNum 10 and base -5 put an X value of 0 at half the
                // pane width.
                Length = div * grcon.YDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelX);
                gridWid = (data - linbase) / Length * grt.Width;
            }
            else
            {
                Length = grcon.YDivNum;
                data = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, dstlevelX);
                if (data <= 0)
                {
                    return false;
                }
                data = Math.Log10(data);
                gridWid = (data - logbase) / Length * grt.Width;
            }
            x = MyCsBase.ToInt(gridWid);

            return true;
        }

        //最初のチャンネルデータを得る
        public bool GetGraphTopDataChannel(out int ch)
        {
            // Returns the first left-axis channel, or else the first right-axis channel when that
            // axis is enabled. Each loop returns on its first pass, so the loops only test for a
            // non-empty list. ch stays 0 when the result is false.
            short n;

            ch = 0;

            for (n = 0; n < grcon.LgYChannelNum; n++)
            {
                ch = grcon.LgYChannel[n];
                return true;
            }
            if (grcon.RgEnabled == true)
            {
                for (n = 0; n < grcon.RgYChannelNum; n++)
                {
                    ch = grcon.RgYChannel[n];
                    return true;
                }
            }

            return false;
        }

        //X軸の値からデータ番号dnoを得る
        public bool GetDataChannelGraphDno(Rectangle grt, int mx, out int dno)
        {
            // Inverse of GetDataChannelGraphXpos: turns a mouse x into a sample index. The
            // fraction across the plot becomes an axis value, GetDefValueFromSymbol converts it
            // back, and dividing by Interval gives a sample number, which is rounded and clamped
            // to 0 to CursorMax - 1. Fails with an X data channel, with no channel on either
            // vertical axis, or when CursorMax <= 0.
            int ch = 0;
            int unit, symsiu;
            GraphDef.enumGridMode divmode;
            int logbase;
            double div, linbase, Length, gridWid;
            double dstlevelX;
            DateTime ds;
            DateTime value;
            System.TimeSpan ts;
            double time, val;

            dno = 0;

            if (grcon.BgXChannelNum > 0)
            {
                return false;
            }

            if (GetGraphTopDataChannel(out ch) != true)
            {
                return false;
            }

            if (grcon.CursorMax <= 0)
            {
                return false;
            }

            // Fraction across the plot. It can be below 0 or above 1 for clicks outside the plot;
            // the clamp below handles those.
            val = ((double)mx - (double)grt.Left) / grt.Width;

            if (grcon.BgType == GraphDef.enumGridType.Unit)
            {
                divmode = grcon.BgMode;
                unit = grcon.BgUnit;
                symsiu = grcon.BgUnitSymbol;
                linbase = grcon.BgLinearBaseValue;
                logbase = grcon.BgLogBaseValue;
                div = grcon.BgLinearDivValue;
                if (divmode == GraphDef.enumGridMode.Linear)
                {
                    //Xサイズ
                    Length = div * grcon.XDivNum;
                    // Example: val 0.25, base 0, division 0.5 and XDivNum 10 give an axis value of
                    // 1.25. If GetDefValueFromSymbol returns 1.25 and Interval is 0.01, time is
                    // 125 and dno is 125.
                    gridWid = val * Length + linbase;
                    //DefLevelに変換 値は時間で使とき。
                    dstlevelX = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symsiu, gridWid);
                    time = dstlevelX / MsrChannel.GDataChannel[GChannelNo].Interval;
                }
                else
                {
                    //Xサイズ
                    Length = grcon.XDivNum;
                    gridWid = val * Length + logbase;
                    // Log axis: the fraction becomes an exponent over XDivNum decades from the log
                    // base, and ten is raised to it.
                    gridWid = Math.Pow(10, gridWid);
                    //DefLevelに変換 値は時間で使とき。
                    dstlevelX = MsrUnit.GetDefValueFromSymbol(GChannelNo, unit, symsiu, gridWid);
                    time = dstlevelX / MsrChannel.GDataChannel[GChannelNo].Interval;
                }
            }
            else
            {
                //Divの時間
                ds = grcon.BgDateTimeBaseValue;

                div = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                Length = div * grcon.XDivNum;
                // Date-time axis: seconds into the axis span, moved onto the channel's own
                // timeline by its StartTime, then divided by Interval.
                time = val * Length;


                value = ds.AddSeconds(time);
                ts = value - MsrChannel.GDataChannel[GChannelNo].StartTime;
                time = ts.TotalSeconds / MsrChannel.GDataChannel[GChannelNo].Interval;
            }

            // Math.Round rounds halves to the even neighbour by default, so 2.5 gives 2 and 3.5
            // gives 4.
            dno = (int)Math.Round(time);
            if (dno < 0)
            {
                dno = 0;
            }
            // CursorMax is an exclusive upper bound; for example, CursorMax 1000 clamps 1200 to
            // 999.
            if (grcon.CursorMax <= dno)
            {
                dno = grcon.CursorMax - 1;
            }

            return true;
        }

        /// <summary>
        /// Draws each channel's samples as polylines. With a time or unit bottom axis it draws only
        /// the sample range visible on that axis; with an X data channel it draws every paired
        /// sample as an X-Y plot. In the time or unit case, left-axis channels are drawn one pixel
        /// column at a time, merging the samples that share a column. After each channel
        /// LastDispPos records the last index, and the Lissajous pane is drawn last when enabled.
        /// </summary>
        private void DrawGraphWinData(Graphics gr, GraphDef.enumGraphDrawMode drawmode)
        {
            int w, h;
            Rectangle ig;
            RectangleF igf = new RectangleF(0, 0, 0, 0);
            Color colg;     // グリッド色
            Color colb;     // 背景色
            Brush brWhite;      // 白
            Brush brGrid;
            Brush brText;      // 文字色
            Pen penBack;        //背景色
            Pen penGrid;

            int dchno;
            Pen Gr2_Pen;
            int px1, py1, px2, py2, px3, py3, len;
            int px1m, px2m;
            int lx1, ly1, lx2, ly2;
            float xf1, yf1, xf2, yf2;
            int mode;
            string text;
            string symbol;
            bool datexist;
            int st, ed,n;
            int x, y, lastx, lasty, lastlx, lastly;
            float gridxf, gridyf;

            Font fnt = new Font("MS UI Gothic", 10, FontStyle.Bold);
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.DirectionVertical;

            ig = GetGraphArea();
            w = ig.Right - ig.Left;
            h = ig.Bottom - ig.Top;


            colg = grcon.GridColor;
            colb = grcon.BackColor;

            penGrid = new Pen(colg, 1);  //黒の罫線

            penBack = new Pen(Color.Black, 1);  //黒の罫線

            brGrid = new SolidBrush(colg);         //（への文字色）

            brText = new SolidBrush(Color.Black);    //（グラフ背景色）

            brWhite = new SolidBrush(Color.Black);  //グラフ背景

            // データチャンネルのデータを描く。

            if (grcon.BgXChannelNum == 0)
            {
                // Clipping to the plot lets segments that run past it, such as the one from the
                // sample before the range, be drawn without reaching the margins. It is reset
                // before the digital values, which sit outside the plot.
                gr.SetClip(ig);

                int leftlastpos = -1;
                int rightlastpos = -1;

                //左タテ軸
                for (n = 0; n < grcon.LgYChannelNum; n++)
                {
                    Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                    Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;
                    // Full redraws the whole visible range. Any other mode starts from LastDispPos
                    // and only extends forward.
                    if (drawmode == GraphDef.enumGraphDrawMode.Full)
                    {
                        st = 0;
                        ed = 0;
                        datexist = GetDataChannelRangeByGraph(grcon.LgYChannel[n], false, ref st, ref ed);
                    }
                    else //dynamicは前回描画値を使う
                    {
                        st = grcon.LChannnelDraw[n].LastDispPos;
                        ed = 0;
                        datexist = GetDataChannelRangeByGraph(grcon.LgYChannel[n], true, ref st, ref ed);
                    }

                    if (datexist == true)//対象データが有るとき
                    {
                        x = 0;
                        y = 0;
                        if (st > 0)
                        {
                            // Starting one sample early draws the segment that enters from the
                            // left edge.
                            st--;
                        }
                        bool linedrwon = false;
                        gridxf = 0;
                        gridyf = 0;

                        int opst = 0;
                        int opend = 0;
                        int lpos = 0;
                        int rpos = 0;
                        int px = 0;
                        int py = 0;

                        // Column merging: while samples fall in the same pixel column, lpos and
                        // rpos grow to the largest and smallest py. When the column changes, that
                        // span is drawn as one vertical line, followed by a segment from the
                        // column's last point (opst, opend) to the new point. Example: py 80, 60
                        // and 90 in column 50, then a point in column 51, draw 50,60 to 50,90 and
                        // then 50,90 to 51,py.
                        for (dchno = st; dchno <= ed; dchno++)
                        {
                            //マイナス数字化した描画
                            x = 0;
                            y = 0;
                            gridxf = 0;
                            gridyf = 0;
                            if (GetDataChannelGraphAxis(GraphDef.enumGridClass.Left, grcon.LgYChannel[n], dchno, false, ig, igf,
                                ref x, ref y, ref gridxf, ref gridyf) == true)
                            {
                                px = MyCsBase.ToInt((float)ig.Left + (float)x);
                                //Y座標の上下をひっくり返す
                                py = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);

                                if (linedrwon == true)
                                {
                                    try
                                    {
                                        if (opst == px)
                                        {
                                            if (lpos < py)
                                            {
                                                lpos = py;
                                            }
                                            if (rpos > py)
                                            {
                                                rpos = py;
                                            }
                                        }
                                        else
                                        {
                                            //変わった時
                                            if (rpos == lpos)
                                            {
                                                // Equal lpos and rpos means the column held a single
                                                // sample, so only the connecting segment is needed.
                                                gr.DrawLine(Gr2_Pen, opst, opend, px, py);
                                            }
                                            else
                                            {
                                                gr.DrawLine(Gr2_Pen, opst, rpos, opst, lpos);
                                                gr.DrawLine(Gr2_Pen, opst, opend, px, py);
                                            }
                                            lpos = py;
                                            rpos = py;
                                        }
                                    }
                                    catch
                                    {
                                        // A drawing exception breaks the line, and the next sample
                                        // that can be placed starts a new one.
                                        linedrwon = false;
                                    }
                                }
                                else
                                {
                                    linedrwon = true;
                                    lpos = py;
                                    rpos = py;
                                }
                                opst = px;
                                opend = py;
                            }
                            else
                            {
                                // A sample that cannot be placed, such as a non-positive value on
                                // a log axis, breaks the line at this point.
                                linedrwon = false;
                            }
                        }
                        //存在したデータのの最終を保持しておく
                        grcon.LChannnelDraw[n].LastDispPos = ed;
                    }
                }

                //右タテ軸
                if (grcon.RgEnabled == true)
                {
                    // Right-axis channels are drawn without column merging: each pair of
                    // consecutive samples that can be placed is joined directly, with ax and ay
                    // holding the previous offsets.
                    for (n = 0; n < grcon.RgYChannelNum; n++)
                    {
                        Gr2_Pen = new Pen(grcon.RChannnelDraw[n].LineColor, (float)grcon.RChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.RChannnelDraw[n].LineStyle;

                        if (drawmode == GraphDef.enumGraphDrawMode.Full)
                        {
                            st = 0;
                            ed = 0;
                            datexist = GetDataChannelRangeByGraph(grcon.RgYChannel[n], false, ref st, ref ed);
                        }
                        else //dynamicは前回描画値を使う
                        {
                            st = grcon.RChannnelDraw[n].LastDispPos;
                            ed = 0;
                            datexist = GetDataChannelRangeByGraph(grcon.RgYChannel[n], true, ref st, ref ed);
                        }

                        if (datexist == true)//対象データが有るとき
                        {

                            x = 0;
                            y = 0;
                            if (st > 0)
                            {
                                st--;
                            }
                            bool linedrwon = false;
                            int ax = 0;
                            int ay = 0;
                            gridxf = 0;
                            gridyf = 0;
                            for (dchno = st; dchno <= ed; dchno++)
                            {
                                //マイナス数字化した描画
                                x = 0;
                                y = 0;
                                gridxf = 0;
                                gridyf = 0;
                                if (GetDataChannelGraphAxis(GraphDef.enumGridClass.Right, grcon.RgYChannel[n], dchno, false, ig, igf,
                                    ref x, ref y, ref gridxf, ref gridyf) == true)
                                {
                                    if (linedrwon == true)
                                    {
                                        px1 = MyCsBase.ToInt((float)ig.Left + (float)ax);
                                        //Y座標の上下をひっくり返す
                                        py1 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - ay);
                                        px2 = MyCsBase.ToInt((float)ig.Left + (float)x);
                                        //Y座標の上下をひっくり返す
                                        py2 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);
                                        try
                                        {
                                            gr.DrawLine(Gr2_Pen, px1, py1, px2, py2);
                                        }
                                        catch
                                        {
                                            linedrwon = false;
                                        }
                                    }
                                    else
                                    {
                                        linedrwon = true;
                                    }
                                    ax = x;
                                    ay = y;
                                }
                                else
                                {
                                    linedrwon = false;
                                }
                            }
                            //存在したデータのの最終を保持しておく
                            grcon.RChannnelDraw[n].LastDispPos = ed;
                        }
                    }
                }
                gr.ResetClip();
                //Yの数値とDigitalValueの描画
                if (grcon.DigitalValueOn > 0)
                {
                    // Digital values: for each left channel with at least two samples (DataNum - 1
                    // > 0), the latest sample's text is drawn so it ends 100 pixels left of the
                    // plot, one row per channel from the plot top.
                    for (n = 0; n < grcon.LgYChannelNum; n++)
                    {
                        Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;

                        dchno = grcon.LgYChannel[n];
                        ed = MsrChannel.DataChannel[GChannelNo, dchno].DataNum - 1;
                        if (ed > 0)
                        {
                            symbol = MsrChannel.GetChannelDataSymbol(GChannelNo, dchno);
                            text = MsrChannel.GetChannelYDataText(GChannelNo, dchno, ed,false);

                            Font fnt2 = new Font("Yu Gothic UI", 10);
                            SizeF txtsz2 = new SizeF();
                            txtsz2 = gr.MeasureString(text, fnt2);
                            float x17;
                            float y17 = ig.Top + txtsz2.Height * n;
                            x17 = ig.Left - 100 - txtsz2.Width;
                            gr.DrawString(text, fnt2, brText, x17, y17);
                        }

                    }
                }
            }
            else //X軸がデータチャンネルのとき
            {
                // X data channel mode: samples 0 up to GetMinDataInt of the two channels' DataNum
                // are joined in order, with each point from GetDataChannelGraphAxisXY.
                for (n = 0; n < grcon.LgYChannelNum; n++)
                {
                    Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                    Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;
                    //チャンネルの範囲を全エリアとする
                    st = 0;
                    ed = MyCsBase.GetMinDataInt(
                            //X軸のナンバー
                            MsrChannel.DataChannel[GChannelNo, grcon.LgYChannel[n]].DataNum,
                            //Y軸のナンバー
                            MsrChannel.DataChannel[GChannelNo, grcon.BgXChannel[0]].DataNum);

                    bool linedrwon = false;
                    int opst = 0;
                    int opend = 0;
                    // This loop stops before ed, whereas the time and unit branch includes ed.
                    for (dchno = st; dchno < ed; dchno++)
                    {
                        //マイナス数字化した描画
                        x = 0;
                        y = 0;
                        if (GetDataChannelGraphAxisXY(GraphDef.enumGridClass.Left,
                            grcon.BgXChannel[0], grcon.LgYChannel[n], dchno, ig, ref x, ref y) == true)
                        {
                            if (linedrwon == true)
                            {
                                px1 = MyCsBase.ToInt((float)ig.Left + (float)opst);
                                //Y座標の上下をひっくり返す
                                py1 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - opend);
                                px2 = MyCsBase.ToInt((float)ig.Left + (float)x);
                                //Y座標の上下をひっくり返す
                                py2 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);

                                try
                                {
                                    gr.DrawLine(Gr2_Pen, px1, py1, px2, py2);
                                }
                                catch
                                {
                                    linedrwon = false;
                                }
                            }
                            else
                            {
                                linedrwon = true;
                            }

                            opst = x;
                            opend = y;
                        }
                        else
                        {
                            linedrwon = false;
                        }
                    }
                    //存在したデータのの最終を保持しておく
                    grcon.LChannnelDraw[n].LastDispPos = ed;
                }

                if (grcon.RgEnabled == true)
                {
                    for (n = 0; n < grcon.RgYChannelNum; n++)
                    {
                        Gr2_Pen = new Pen(grcon.RChannnelDraw[n].LineColor, (float)grcon.RChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.RChannnelDraw[n].LineStyle;
                        //チャンネルの範囲を全エリアとする
                        st = 0;
                        ed = MyCsBase.GetMinDataInt(
                                //X軸のナンバー
                                MsrChannel.DataChannel[GChannelNo, grcon.RgYChannel[n]].DataNum,
                                //Y軸のナンバー
                                MsrChannel.DataChannel[GChannelNo, grcon.BgXChannel[0]].DataNum);

                        bool linedrwon = false;
                        int opst = 0;
                        int opend = 0;
                        for (dchno = st; dchno < ed; dchno++)
                        {
                            //マイナス数字化した描画
                            x = 0;
                            y = 0;
                            if (GetDataChannelGraphAxisXY(GraphDef.enumGridClass.Right,
                                grcon.BgXChannel[0], grcon.RgYChannel[n], dchno, ig, ref x, ref y) == true)
                            {
                                if (linedrwon == true)
                                {
                                    px1 = MyCsBase.ToInt((float)ig.Left + (float)opst);
                                    //Y座標の上下をひっくり返す
                                    py1 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - opend);
                                    px2 = MyCsBase.ToInt((float)ig.Left + (float)x);
                                    //Y座標の上下をひっくり返す
                                    py2 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);

                                    try
                                    {
                                        gr.DrawLine(Gr2_Pen, px1, py1, px2, py2);
                                    }
                                    catch
                                    {
                                        linedrwon = false;
                                    }
                                }
                                else
                                {
                                    linedrwon = true;
                                }
                                opst = x;
                                opend = y;
                            }
                            else
                            {
                                linedrwon = false;
                            }
                        }
                        //存在したデータのの最終を保持しておく
                        grcon.RChannnelDraw[n].LastDispPos = ed;
                    }
                }
            }

            if (grcon.LissajousOn == true)//リサージュ用のグラフの描画
            {
                DrawGraphWinOptionData(gr);
            }
        }

        //[Large]グラフを描く
        private void DrawGraphWinDataLg(Graphics gr, GraphDef.enumGraphDrawMode drawmode)
        {
            // Same drawing as DrawGraphWinData; only the digital values differ. They use an
            // 11-point bold navy font, end 80 pixels left of the plot, and start 139 pixels below
            // its top to line up with the Outside legend of DrawGraphWinFrameLg.
            int w, h;
            Rectangle ig;
            RectangleF igf = new RectangleF(0, 0, 0, 0);
            Color colg;     // グリッド色
            Color colb;     // 背景色
            Brush brWhite;      // 白
            Brush brRed;
            Brush brGrid;
            Brush brText;      // 文字色
            Pen penBack;        //背景色
            Pen penGrid;

            int dchno;
            Pen Gr2_Pen;
            int px1, py1, px2, py2, px3, py3, len;
            int px1m, px2m;
            int lx1, ly1, lx2, ly2;
            float xf1, yf1, xf2, yf2;
            int mode;
            string text;
            string symbol;
            bool datexist;
            int st, ed, n;
            int x, y, lastx, lasty, lastlx, lastly;
            float gridxf, gridyf;

            Font fnt = new Font("MS UI Gothic", 10, FontStyle.Bold);
            Font fnt2 = new Font("MS UI Gothic", 11, FontStyle.Bold);
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.DirectionVertical;

            ig = GetGraphArea();
            w = ig.Right - ig.Left;
            h = ig.Bottom - ig.Top;


            colg = grcon.GridColor;
            colb = grcon.BackColor;

            penGrid = new Pen(colg, 1);  //黒の罫線

            penBack = new Pen(Color.Black, 1);  //黒の罫線

            brGrid = new SolidBrush(colg);         //（への文字色）

            brText = new SolidBrush(Color.Black);    //（グラフ背景色）

            brWhite = new SolidBrush(Color.Black);  //グラフ背景
            brRed = new SolidBrush(Color.Navy);  //グラフ背景

            // データチャンネルのデータを描く。

            if (grcon.BgXChannelNum == 0)
            {
                gr.SetClip(ig);

                int leftlastpos = -1;
                int rightlastpos = -1;

                //左タテ軸
                for (n = 0; n < grcon.LgYChannelNum; n++)
                {
                    Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                    Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;
                    if (drawmode == GraphDef.enumGraphDrawMode.Full)
                    {
                        st = 0;
                        ed = 0;
                        datexist = GetDataChannelRangeByGraph(grcon.LgYChannel[n], false, ref st, ref ed);
                    }
                    else //dynamicは前回描画値を使う
                    {
                        st = grcon.LChannnelDraw[n].LastDispPos;
                        ed = 0;
                        datexist = GetDataChannelRangeByGraph(grcon.LgYChannel[n], true, ref st, ref ed);
                    }

                    if (datexist == true)//対象データが有るとき
                    {
                        x = 0;
                        y = 0;
                        // One sample earlier, as in DrawGraphWinData, so the line enters from the
                        // left edge.
                        if (st > 0)
                        {
                            st--;
                        }
                        bool linedrwon = false;
                        gridxf = 0;
                        gridyf = 0;

                        int opst = 0;
                        int opend = 0;
                        int lpos = 0;
                        int rpos = 0;
                        int px = 0;
                        int py = 0;

                        // Same per-column merging of samples as DrawGraphWinData.
                        for (dchno = st; dchno <= ed; dchno++)
                        {
                            //マイナス数字化した描画
                            x = 0;
                            y = 0;
                            gridxf = 0;
                            gridyf = 0;
                            if (GetDataChannelGraphAxis(GraphDef.enumGridClass.Left, grcon.LgYChannel[n], dchno, false, ig, igf,
                                ref x, ref y, ref gridxf, ref gridyf) == true)
                            {
                                px = MyCsBase.ToInt((float)ig.Left + (float)x);
                                //Y座標の上下をひっくり返す
                                py = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);

                                if (linedrwon == true)
                                {
                                    try
                                    {
                                        if (opst == px)
                                        {
                                            if (lpos < py)
                                            {
                                                lpos = py;
                                            }
                                            if (rpos > py)
                                            {
                                                rpos = py;
                                            }
                                        }
                                        else
                                        {
                                            //変わった時
                                            if (rpos == lpos)
                                            {
                                                gr.DrawLine(Gr2_Pen, opst, opend, px, py);
                                            }
                                            else
                                            {
                                                gr.DrawLine(Gr2_Pen, opst, rpos, opst, lpos);
                                                gr.DrawLine(Gr2_Pen, opst, opend, px, py);
                                            }
                                            lpos = py;
                                            rpos = py;
                                        }
                                    }
                                    catch
                                    {
                                        linedrwon = false;
                                    }
                                }
                                else
                                {
                                    linedrwon = true;
                                    lpos = py;
                                    rpos = py;
                                }
                                opst = px;
                                opend = py;
                            }
                            else
                            {
                                linedrwon = false;
                            }
                        }
                        //存在したデータのの最終を保持しておく
                        grcon.LChannnelDraw[n].LastDispPos = ed;
                    }
                }

                //右タテ軸
                if (grcon.RgEnabled == true)
                {
                    // Right-axis channels are joined segment by segment, as in DrawGraphWinData.
                    for (n = 0; n < grcon.RgYChannelNum; n++)
                    {
                        Gr2_Pen = new Pen(grcon.RChannnelDraw[n].LineColor, (float)grcon.RChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.RChannnelDraw[n].LineStyle;

                        if (drawmode == GraphDef.enumGraphDrawMode.Full)
                        {
                            st = 0;
                            ed = 0;
                            datexist = GetDataChannelRangeByGraph(grcon.RgYChannel[n], false, ref st, ref ed);
                        }
                        else //dynamicは前回描画値を使う
                        {
                            st = grcon.RChannnelDraw[n].LastDispPos;
                            ed = 0;
                            datexist = GetDataChannelRangeByGraph(grcon.RgYChannel[n], true, ref st, ref ed);
                        }

                        if (datexist == true)//対象データが有るとき
                        {

                            x = 0;
                            y = 0;
                            if (st > 0)
                            {
                                st--;
                            }
                            bool linedrwon = false;
                            int ax = 0;
                            int ay = 0;
                            gridxf = 0;
                            gridyf = 0;
                            for (dchno = st; dchno <= ed; dchno++)
                            {
                                //マイナス数字化した描画
                                x = 0;
                                y = 0;
                                gridxf = 0;
                                gridyf = 0;
                                if (GetDataChannelGraphAxis(GraphDef.enumGridClass.Right, grcon.RgYChannel[n], dchno, false, ig, igf,
                                    ref x, ref y, ref gridxf, ref gridyf) == true)
                                {
                                    if (linedrwon == true)
                                    {
                                        px1 = MyCsBase.ToInt((float)ig.Left + (float)ax);
                                        //Y座標の上下をひっくり返す
                                        py1 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - ay);
                                        px2 = MyCsBase.ToInt((float)ig.Left + (float)x);
                                        //Y座標の上下をひっくり返す
                                        py2 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);
                                        try
                                        {
                                            gr.DrawLine(Gr2_Pen, px1, py1, px2, py2);
                                        }
                                        catch
                                        {
                                            linedrwon = false;
                                        }
                                    }
                                    else
                                    {
                                        linedrwon = true;
                                    }
                                    ax = x;
                                    ay = y;
                                }
                                else
                                {
                                    linedrwon = false;
                                }
                            }
                            //存在したデータのの最終を保持しておく
                            grcon.RChannnelDraw[n].LastDispPos = ed;
                        }
                    }
                }
                gr.ResetClip();
                //Yの数値とDigitalValueの描画
                if (grcon.DigitalValueOn > 0)
                {
                    // 20 + 119 matches the Outside legend start in DrawGraphWinFrameLg.
                    float ytop = ig.Top + 20 + 119;

                    for (n = 0; n < grcon.LgYChannelNum; n++)
                    {
                        Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;

                        dchno = grcon.LgYChannel[n];
                        ed = MsrChannel.DataChannel[GChannelNo, dchno].DataNum - 1;
                        if (ed > 0)
                        {
                            symbol = MsrChannel.GetChannelDataSymbol(GChannelNo, dchno);
                            text = MsrChannel.GetChannelYDataText(GChannelNo, dchno, ed,false);

                            SizeF txtsz3 = new SizeF();
                            txtsz3 = gr.MeasureString(text, fnt2);
                            float x17;
                            float y17 = ytop + txtsz3.Height * n; 
                            x17 = ig.Left - 80 - txtsz3.Width;
                            gr.DrawString(text, fnt2, brRed, x17, y17);
                        }

                    }
                }
            }
            else //X軸がデータチャンネルのとき
            {
                // X data channel branch, the same as DrawGraphWinData's.
                for (n = 0; n < grcon.LgYChannelNum; n++)
                {
                    Gr2_Pen = new Pen(grcon.LChannnelDraw[n].LineColor, (float)grcon.LChannnelDraw[n].LineSize);
                    Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[n].LineStyle;
                    //チャンネルの範囲を全エリアとする
                    st = 0;
                    ed = MyCsBase.GetMinDataInt(
                            //X軸のナンバー
                            MsrChannel.DataChannel[GChannelNo, grcon.LgYChannel[n]].DataNum,
                            //Y軸のナンバー
                            MsrChannel.DataChannel[GChannelNo, grcon.BgXChannel[0]].DataNum);

                    bool linedrwon = false;
                    int opst = 0;
                    int opend = 0;
                    for (dchno = st; dchno < ed; dchno++)
                    {
                        //マイナス数字化した描画
                        x = 0;
                        y = 0;
                        if (GetDataChannelGraphAxisXY(GraphDef.enumGridClass.Left,
                            grcon.BgXChannel[0], grcon.LgYChannel[n], dchno, ig, ref x, ref y) == true)
                        {
                            if (linedrwon == true)
                            {
                                px1 = MyCsBase.ToInt((float)ig.Left + (float)opst);
                                //Y座標の上下をひっくり返す
                                py1 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - opend);
                                px2 = MyCsBase.ToInt((float)ig.Left + (float)x);
                                //Y座標の上下をひっくり返す
                                py2 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);

                                try
                                {
                                    gr.DrawLine(Gr2_Pen, px1, py1, px2, py2);
                                }
                                catch
                                {
                                    linedrwon = false;
                                }
                            }
                            else
                            {
                                linedrwon = true;
                            }
                            opst = x;
                            opend = y;
                        }
                        else
                        {
                            linedrwon = false;
                        }
                    }
                    //存在したデータのの最終を保持しておく
                    grcon.LChannnelDraw[n].LastDispPos = ed;
                }

                if (grcon.RgEnabled == true)
                {
                    for (n = 0; n < grcon.RgYChannelNum; n++)
                    {
                        Gr2_Pen = new Pen(grcon.RChannnelDraw[n].LineColor, (float)grcon.RChannnelDraw[n].LineSize);
                        Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.RChannnelDraw[n].LineStyle;
                        //チャンネルの範囲を全エリアとする
                        st = 0;
                        ed = MyCsBase.GetMinDataInt(
                                //X軸のナンバー
                                MsrChannel.DataChannel[GChannelNo, grcon.RgYChannel[n]].DataNum,
                                //Y軸のナンバー
                                MsrChannel.DataChannel[GChannelNo, grcon.BgXChannel[0]].DataNum);

                        bool linedrwon = false;
                        int opst = 0;
                        int opend = 0;
                        for (dchno = st; dchno < ed; dchno++)
                        {
                            //マイナス数字化した描画
                            x = 0;
                            y = 0;
                            if (GetDataChannelGraphAxisXY(GraphDef.enumGridClass.Right,
                                grcon.BgXChannel[0], grcon.RgYChannel[n], dchno, ig, ref x, ref y) == true)
                            {
                                if (linedrwon == true)
                                {
                                    px1 = MyCsBase.ToInt((float)ig.Left + (float)opst);
                                    //Y座標の上下をひっくり返す
                                    py1 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - opend);
                                    px2 = MyCsBase.ToInt((float)ig.Left + (float)x);
                                    //Y座標の上下をひっくり返す
                                    py2 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);

                                    try
                                    {
                                        gr.DrawLine(Gr2_Pen, px1, py1, px2, py2);
                                    }
                                    catch
                                    {
                                        linedrwon = false;
                                    }
                                }
                                else
                                {
                                    linedrwon = true;
                                }
                                opst = x;
                                opend = y;
                            }
                            else
                            {
                                linedrwon = false;
                            }
                        }
                        //存在したデータのの最終を保持しておく
                        grcon.RChannnelDraw[n].LastDispPos = ed;
                    }
                }
            }

            if (grcon.LissajousOn == true)//リサージュ用のグラフの描画
            {
                DrawGraphWinOptionData(gr);
            }
        }

        /// <summary>
        /// Plots the Lissajous figure: the first left channel as X against the second as Y, over
        /// the samples between the two cursors, in the first channel's line style, clipped to the
        /// pane from GetOptionGraphArea.
        /// </summary>
        private void DrawGraphWinOptionData(Graphics gr)
        {
            int w, h;
            Rectangle ig;
            RectangleF igf = new RectangleF(0, 0, 0, 0);

            ig = GetOptionGraphArea();
            w = ig.Right - ig.Left;
            h = ig.Bottom - ig.Top;

            // データチャンネルのデータを描く。

            gr.SetClip(ig);

            //左下へのリサージュはYが上下が逆になる
            Pen Gr2_Pen = new Pen(grcon.LChannnelDraw[0].LineColor, (float)grcon.LChannnelDraw[0].LineSize);
            Gr2_Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)grcon.LChannnelDraw[0].LineStyle;

            // Uses the first two entries of LgYChannel as the X and Y sources.
            int xchno = grcon.LgYChannel[0];
            int ychno = grcon.LgYChannel[1];

            int ed = MyCsBase.GetMinDataInt(
                                //X軸のナンバー
                                MsrChannel.DataChannel[GChannelNo, xchno].DataNum,
                                //Y軸のナンバー
                                MsrChannel.DataChannel[GChannelNo, ychno].DataNum);

            int st;
            int dispst, dispend;
            // The cursors may be in either order; the smaller position becomes the start.
            if (grcon.CursorPosition1 < grcon.CursorPosition2)
            {
                dispst = grcon.CursorPosition1;
                dispend = grcon.CursorPosition2;
            }
            else
            {
                dispst = grcon.CursorPosition2;
                dispend = grcon.CursorPosition1;
            }

            if (dispst < 0)
            {
                dispst = 0;
            }
            if (dispend < 0)
            {
                dispend = 0;
            }

            // Both ends are held below ed from GetMinDataInt. Example: cursors at 40 and 120 with
            // ed 100 give dispend 99, and the loop draws samples 40 to 98 because it stops before
            // dispend.
            if (dispst >= ed)
            {
                dispst = ed - 1;
            }
            if (dispend >= ed)
            {
                dispend = ed - 1;
            }

            bool linedrwon = false;
            int opst = 0;
            int opend = 0;
            int ax = 0;
            int ay = 0;
            int x = 0;
            int y = 0;


            for (st = dispst; st < dispend; st++)
            {
                //マイナス数字化した描画
                x = 0;
                y = 0;
                if (GetDataChannelGraphAxisXYLissajous(GraphDef.enumGridClass.Left, xchno, ychno, st, ig, ref x, ref y) == true)
                {
                    if (linedrwon == true)
                    {
                        // opst and opend are reused here as the previous point's picture-box
                        // coordinates.
                        opst = MyCsBase.ToInt((float)ig.Left + (float)ax);
                        //Y座標の上下をひっくり返す
                        opend = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - ay);
                        int px2 = MyCsBase.ToInt((float)ig.Left + (float)x);
                        //Y座標の上下をひっくり返す
                        int py2 = MyCsBase.ToInt((float)ig.Top + (float)ig.Height - y);

                        try
                        {
                            gr.DrawLine(Gr2_Pen, opst, opend, px2, py2);
                        }
                        catch
                        {
                            linedrwon = false;
                        }
                    }
                    else
                    {
                        linedrwon = true;
                    }

                    ax = x;
                    ay = y;
                }
                else
                {
                    linedrwon = false;
                }
            }

            gr.ResetClip();
        }

        /// <summary>
        /// True when the mouse is within 2 pixels horizontally of the cursor's line and between the
        /// plot's top and bottom. A cursor whose position maps outside the plot cannot be caught.
        /// </summary>
        private bool CheckGraphCursorCatch(int Cursorno,int mx,int my)
        {
            int X;
            Rectangle ig;
            int w, h;
            int dispDpos;

            ig = GetGraphArea();
            w = ig.Right - ig.Left;
            h = ig.Bottom - ig.Top;

            if (grcon.BgXChannelNum > 0)
            {
                return false;
            }

            if (Cursorno == 0)
            {
                dispDpos = grcon.CursorPosition1;
            }
            else
            {
                dispDpos = grcon.CursorPosition2;
            }
            //dnoから描画する位置を求める。
            if (GetDataChannelGraphXpos(dispDpos, ig, out X) != true)
            {
                return false;
            }

            // Example: a cursor offset of 150 in a plot starting at 142 puts the line at 292, so
            // mx 290 to 294 catches it.
            int x = X + ig.Left;
            int cy1 = ig.Top;
            int cy2 = ig.Bottom;
            if (cy1 <= my && my <= cy2 && x - 2 <= mx && mx <= x + 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Moves cursor 0 or 1 to the sample under mx and stores it in grcon only. GraphCom's entry
        /// keeps the old position until the next MoveGrconToGraphCom.
        /// </summary>
        private bool SetGraphCursorFromMousePos(int Cursorno, int mx, int my)
        {
            int dno;
            Rectangle ig;
            int w, h;

            ig = GetGraphArea();
            w = ig.Right - ig.Left;
            h = ig.Bottom - ig.Top;

            if (grcon.BgXChannelNum > 0)
            {
                return false;
            }

            // Fails with an X data channel, an empty channel list or CursorMax <= 0, and the
            // cursor stays where it was.
            if (GetDataChannelGraphDno(ig, mx, out dno) != true)
            {
                return false;
            }

            if (Cursorno == 0)
            {
                grcon.CursorPosition1 = dno;
            }
            else
            {
                grcon.CursorPosition2 = dno;
            }

            return true;
        }

        /// <summary>
        /// Pixel offset from the plot's left edge for sample dno. time = dno × Interval, which is
        /// then mapped like GetDataChannelGraphAxis with the bottom-axis settings. Returns false,
        /// possibly with x already set, when the offset lies outside 0 to width, so cursors off the
        /// axis are neither drawn nor catchable.
        /// </summary>
        public bool GetDataChannelGraphXpos(int dno, Rectangle grt, out int x)
        {
            x = 0;
            if (grcon.BgXChannelNum > 0)
            {
                return false;
            }
            int ch = 0;
            int unit, symsiu;
            GraphDef.enumGridMode divmode;
            int logbase;
            double div, linbase, Length, data;
            double time, time2;
            DateTime dat, ds;
            System.TimeSpan ts;

            if (GetGraphTopDataChannel(out ch) != true)
            {
                return false;
            }
            if (grcon.CursorMax <= 0)
            {
                return false;
            }

            // Example: dno 250 and Interval 0.01 give 2.5 in the channel's base unit, before the
            // axis conversion.
            time = dno * MsrChannel.GDataChannel[GChannelNo].Interval;

            if (grcon.BgType == GraphDef.enumGridType.Unit)
            {
                divmode = grcon.BgMode;
                unit = grcon.BgUnit;
                symsiu = grcon.BgUnitSymbol;
                linbase = grcon.BgLinearBaseValue;
                logbase = grcon.BgLogBaseValue;
                div = grcon.BgLinearDivValue;

                if (divmode == GraphDef.enumGridMode.Linear)
                {
                    Length = div * grcon.XDivNum;
                    time2 = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, time);
                    data = (time2 - linbase) / Length * grt.Width;
                    x = MyCsBase.ToInt(data);
                }
                else
                {
                    Length = grcon.XDivNum;
                    time2 = MsrUnit.GetSymbolValueFromDef(GChannelNo, unit, symsiu, time);
                    if (time2 <= 0)
                    {
                        return false;
                    }
                    time2 = Math.Log10(time2);
                    data = (time2 - logbase) / Length * grt.Width;
                    x = MyCsBase.ToInt(data);
                }
            }
            else
            {
                //時刻の場合
                dat = MsrChannel.GDataChannel[GChannelNo].StartTime.AddSeconds(time);

                // Date-time axis: the sample time is the channel StartTime plus time, measured
                // from the axis base over div × XDivNum seconds.
                ds = grcon.BgDateTimeBaseValue;
                div = MyCsBase.GetDateTimeDivValue(grcon.BgDateTimeDiv);
                Length = div * grcon.XDivNum;

                ts = dat - ds;
                data = ts.TotalSeconds / Length * grt.Width;
                x = MyCsBase.ToInt(data);
            }
            // x equal to width is still accepted, so a cursor on the right border is drawn.
            if (x < 0)
            {
                return false;
            }
            if (x > grt.Width)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Draws one cursor as a vertical line over the plot height in the panel's cursor colour,
        /// with the pen one pixel wider than the configured cursor size. Nothing is drawn with an X
        /// data channel or when the position is off the axis.
        /// </summary>
        private void DrawGraphCursor(Graphics gr, int Cursorno)
        {
            int X;
            Rectangle ig;
            int w, h;
            int dispDpos;
            int cy1, cy2;

            ig = GetGraphArea();
            w = ig.Right - ig.Left;
            h = ig.Bottom - ig.Top;

            if (grcon.BgXChannelNum > 0)
            {
                return;
            }

            Pen Gr2_Pen;

            if (Cursorno == 0)
            {
                dispDpos = grcon.CursorPosition1;
                Gr2_Pen = new Pen(GraphCom.GPanelConfig[GPanelNo].CursorColor1,
                    (float)GraphCom.GPanelConfig[GPanelNo].CursorSize1 + 1);
            }
            else
            {
                dispDpos = grcon.CursorPosition2;
                Gr2_Pen = new Pen(GraphCom.GPanelConfig[GPanelNo].CursorColor2,
                    (float)GraphCom.GPanelConfig[GPanelNo].CursorSize2 + 1);
            }

            // The clip keeps the line inside the plot and is reset afterwards so later drawing is
            // unaffected.
            gr.SetClip(ig);
            //dnoから描画する位置を求める。
            if (GetDataChannelGraphXpos(dispDpos, ig, out X) == true)
            {
                cy1 = ig.Top;
                cy2 = ig.Bottom;
                // GetDataChannelGraphXpos returns an offset; adding ig.Left turns it into a
                // picture-box x.
                X += ig.Left;
                gr.DrawLine(Gr2_Pen, X, cy1, X, cy2);
            }
            gr.ResetClip();
        }

        /// <summary>
        /// Calls ZoomGraphGridDiv with the zoom direction on grcon, rebuilds that axis's control
        /// items, and calls MoveGraphGridBySetValueMid with 0 and DateTime.MinValue. It then pushes
        /// grcon to GraphCom, so callers only need to repaint; the title buttons also resync the
        /// scroll bar.
        /// </summary>
        private void ZoomGraphGrid(GraphDef.enumGridClass grid, GraphDef.enumZoomMode zoom)
        {
            GraphCom.ZoomGraphGridDiv(ref grcon, GChannelNo, grid, zoom);
            GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, grid);
            GraphCom.MoveGraphGridBySetValueMid(ref grcon, GChannelNo, grid, 0, DateTime.MinValue);
            MoveGrconToGraphCom();
        }

        /// <summary>
        /// After a data file is read, every axis is rescaled to the new data.
        /// </summary>
        public void UpdateAfterDataFileRead()
        {
            AutoScaleAllGraphAxisGrid();
        }

        /// <summary>
        /// Rescales left, right and bottom in that order, on grcon only.
        /// </summary>
        public void AutoScaleAllGraphAxisGrid()
        {
            AutoScaleGraphAxisGrid(GraphDef.enumGridClass.Left);
            AutoScaleGraphAxisGrid(GraphDef.enumGridClass.Right);
            AutoScaleGraphAxisGrid(GraphDef.enumGridClass.Bottom);
        }

        /// <summary>
        /// Rescales one axis from the data: the data range from the channels, the divisions from
        /// that range, the control items from the divisions, then MoveGraphGridBySetValueMid with
        /// the X midpoints. Only grcon changes here; GraphCom's entry catches up at a later
        /// MoveGrconToGraphCom.
        /// </summary>
        private void AutoScaleGraphAxisGrid(GraphDef.enumGridClass grid)
        {
            GraphCom.SetGraphGridDataMaxMinByChannnelDataMaxMin(ref grcon, GChannelNo, grid);
            GraphCom.SetGraphGridDivByDataMaxMin(ref grcon, GChannelNo, grid);
            GraphCom.SetGraphGridControlItemByDiv(ref grcon, GChannelNo, grid);
            // Midpoint of the X data range; for example, 2 and 10 give 6. Both the numeric and the
            // date-time midpoint are passed, whichever axis is being scaled.
            double mid = (grcon.XDataMax + grcon.XDataMin)/2;
            // Half the signed span from XDateTimeMax to XDateTimeMin. Adding it to the max gives
            // the middle; for example, times 10 s apart give a time 5 s before the max.
            double midsec = (grcon.XDateTimeMin - grcon.XDateTimeMax).TotalSeconds / 2;
            DateTime midd = grcon.XDateTimeMax.AddSeconds(midsec);

            GraphCom.MoveGraphGridBySetValueMid(ref grcon, GChannelNo, grid, mid, midd);
        }

        private void GraphCtrl_MouseDown(object sender, MouseEventArgs e)
        {

        }
    }
}
