/*
 * Shows a scrollable grid of text cells drawn onto a picture box, with navy row and column
 * headers, mouse-drag selection and loading from a delimited text file or from the measurement
 * channel tables. Cell text is held in a column-by-row string array. ResizeSheet works out how
 * many columns and rows fit from the first visible ones, InitialHScroll and InitialVScroll size
 * the scroll bars from those counts, and the Paint handler redraws the visible window through
 * DrawTable. Every loader reallocates the grid with InitialCellData, fills the array, then reruns
 * this resize, scroll and invalidate sequence, so it must follow any change to the data size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;

namespace Labdaq7
{
    /// <summary>
    /// SheetCtrl の概要の説明です。
    /// </summary>
    public class SheetCtrl : System.Windows.Forms.UserControl
    {
        /// ----		----	----	----	----	----	----	----

        private const int DRAW_SPACE = 2; // I 表示マージン 2 ﾄﾞｯﾄ

        /// <summary>
        /// CELL_HT_DEF is the default height of every data row and also the column header height;
        /// CELL_WD_DEF is the default width of every data column.
        /// </summary>
        private const int CELL_HT_DEF = 21; // I 表示ｾﾙの高さ 21 ﾄﾞｯﾄ
        private const int CELL_WD_DEF = 131; // I 表示ｾﾙの幅
        private const int HEADER_HT_DEF = 21; // I 表示ﾍｯﾀﾞの高さ 21ﾄﾞｯﾄ
        private const int HEADER_WD_DEF = 81; // I 表示ﾍｯﾀﾞの幅 81ﾄﾞｯﾄ

        // データの最大値
        private const int COLUMN_DATA_MAX = 1024;
        private const int ROW_DATA_MAX = 65536;
        /// <summary>
        /// Horizontal placement of text inside a cell, applied by DrawStringAlignment; any value it
        /// does not recognise is drawn centered.
        /// </summary>
        public enum TextAlignment
        {
            Left = 0,
            Center = 1,
            Right = 2
        }

        /// ----	----	----	----	----	----	----	----


        public enum enumTextFileDelimiter
        {
            /// <summary>
            /// The numeric value is what gets passed to the field splitter when a text file is
            /// loaded.
            /// </summary>
            Csv = 0,
            Tab,
        }

        /// <summary>
        /// One-pixel black outline drawn around every header and data cell.
        /// </summary>
        private System.Drawing.Pen penBorder = new Pen(Color.Black, 1.0f);


        /// <summary>
        /// Index of the measurement channel group that the measurement-list loaders read from
        /// MsrChannel.
        /// </summary>
        private int gChannelNo;


        private string title;
        /// <summary>
        /// Paint draws nothing until this is true; the constructor sets it once all arrays exist.
        /// </summary>
        private bool cellInitialized = false;

        /// <summary>
        /// Total number of data columns, which is the first dimension of cellData and the length of
        /// columnWidth and columnAlignment.
        /// </summary>
        public int columnDataMax;
        /// <summary>
        /// Absolute index of the leftmost visible data column, driven by the horizontal scroll bar.
        /// </summary>
        private int columnStart;
        /// <summary>
        /// Number of data columns that fit on screen starting at columnStart, computed by
        /// ResizeSheet.
        /// </summary>
        private int columnMax;

        private int columnm;
        /// <summary>
        /// Pixel width of each column, indexed by absolute column number.
        /// </summary>
        public int[] columnWidth;
        private TextAlignment[] columnAlignment;
        /// <summary>
        /// Rows whose absolute index is below this value are drawn centered, and later rows take
        /// the per-column alignment; -1 centers every cell.
        /// </summary>
        private int columnTextAlignNum;

        /// <summary>
        /// Total number of data rows, which is the second dimension of cellData and the length of
        /// rowHeight.
        /// </summary>
        public int rowDataMax;
        /// <summary>
        /// Absolute index of the topmost visible data row, changed by the vertical scroll bar and
        /// the mouse wheel.
        /// </summary>
        private int rowStart;
        /// <summary>
        /// Number of data rows that fit on screen starting at rowStart, computed by ResizeSheet.
        /// </summary>
        private int rowMax;

        public int[] rowHeight;
        private int columnHeaderHeight;
        private int rowHeaderWidth;
        private Color cellBackColor;
        private Color columnBackColor;
        private Color rowBackColor;
        private Color cellForeColor;
        private Color columnForeColor;
        private Color rowForeColor;
        private Color cellSelectColor;

        private System.Drawing.Font cellft = new System.Drawing.Font("MS UI Gothic", 10.0f, System.Drawing.FontStyle.Bold);
        private System.Drawing.Font columnft = new System.Drawing.Font("MS UI Gothic", 10.0f, System.Drawing.FontStyle.Bold);
        private System.Drawing.Font rowft = new System.Drawing.Font("MS UI Gothic", 10.0f, System.Drawing.FontStyle.Bold);

        // データ
        private string[,] cellData;

        /// <summary>
        /// True between a mouse press and its release, so MouseMove only extends the selection
        /// while the button is held.
        /// </summary>
        private bool mouseOn = false;//判定
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Net wheel notches for the current wheel event; it is reset after each event so each
        /// notch scrolls only once.
        /// </summary>
        public int mouseWheelCount = 0;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.HScrollBar hScrollBar1;

        /// <summary>
        /// Selected rectangle in absolute column (X) and row (Y) indexes: X1/Y1 is the cell under
        /// the mouse press and X2/Y2 the cell under the drag or release point.
        /// </summary>
        public int selectX1 = 0;
        public int selectY1 = 0;
        public int selectX2 = 0;
        public int selectY2 = 0;

        /// <summary>
        /// Hidden text box that the wheel handler writes the notch count into.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// ----	----	----	----	----	----	----	----
        public SheetCtrl(int gchan)
        {
            // Defaults give a 100 by 10000 grid with navy headers, white header text and
            // yellow-green selection, and all cells start as null strings.
            gChannelNo = gchan;
            columnHeaderHeight = CELL_HT_DEF;
            rowHeaderWidth = HEADER_WD_DEF;
            cellBackColor = Color.White;
            columnBackColor = Color.Navy;
            rowBackColor = Color.Navy;
            cellForeColor = Color.Black;
            columnForeColor = Color.White;
            rowForeColor = Color.White;
            cellSelectColor = Color.YellowGreen;
            // Each column starts 131 pixels wide and centered.
            columnDataMax = 100;
            columnStart = 0;

            columnWidth = new int[columnDataMax];
            columnAlignment = new TextAlignment[columnDataMax];
            int cx = 0;
            for (int i = 0; i < columnDataMax; i++)
            {
                columnWidth[i] = CELL_WD_DEF;
                cx += columnWidth[i];
                columnAlignment[i] = TextAlignment.Center;
            }
            columnTextAlignNum = -1;

            // Each row starts 21 pixels high.
            rowDataMax = 10000;
            rowStart = 0;

            rowHeight = new int[rowDataMax];
            cx = 0;
            for (int i = 0; i < rowDataMax; i++)
            {
                rowHeight[i] = CELL_HT_DEF;
                cx += rowHeight[i];
            }
            // Cell text is indexed [column, row], using absolute indexes.
            cellData = new string[columnDataMax, rowDataMax];

            mouseOn = false;//判定
            mouseWheelCount = 0;

            selectX1 = 0;
            selectY1 = 0;
            selectX2 = 0;
            selectY2 = 0;

            // Set before InitializeComponent because the designer code attaches the Paint handler,
            // and Paint checks this flag.
            cellInitialized = true;

            // この呼び出しは、Windows.Forms フォーム デザイナで必要です。
            InitializeComponent();

            // The wheel handler is attached here by hand because the designer code does not attach
            // it.
            this.pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);

        }//public SheetCtrl(int gchan)

        /// <summary>
        /// On first display, fit the grid to the control, then size both scroll bars from the
        /// fitted counts. Order matters because the scroll ranges use columnMax and rowMax.
        /// </summary>
        private void SheetCtrl_Load(object sender, System.EventArgs e)
        {
            ResizeSheet();
            InitialHScroll();
            InitialVScroll();
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Only the visible counts are recomputed here; the scroll bar ranges keep the values they
        /// were given at load time.
        /// </summary>
        private void pictureBox1_Resize(object sender, System.EventArgs e)
        {
            ResizeSheet();

            pictureBox1.Invalidate();
        }


        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics gr = e.Graphics;

            if (cellInitialized == false)
            {
                // nop
            }
            else
            {
                // 全体描画
                DrawTable(gr);
            }
            
        }

        /// <summary>
        /// Clears any leftover wheel count and calls Focus on the picture box before wheel input is
        /// handled.
        /// </summary>
        private void pictureBox1_Click(object sender, System.EventArgs e)
        {
            mouseWheelCount = 0;
            pictureBox1.Focus();
        }

        /// <summary>
        /// Marks the start cell, then collapses the end corner onto it so that a plain click
        /// selects exactly one cell. If the press lands on a header or a gap, the previous start
        /// cell is kept.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SetSelectAreaFromXY(0, e.X, e.Y);
            selectX2 = selectX1;
            selectY2 = selectY1;
            mouseOn = true;

            ReDraw();

        }//private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)

        /// <summary>
        /// While the button is held, each move sets the end corner to the cell under the pointer
        /// and repaints.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseOn == true)
            {
                SetSelectAreaFromXY(1, e.X, e.Y);
                ReDraw();
            }

        }//private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)

        /// <summary>
        /// Records the final end corner at release and ends the drag.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseOn == true)
            {
                mouseOn = false;

                SetSelectAreaFromXY(1, e.X, e.Y);

                ReDraw();
            }

        }//private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)

        /// <summary>
        /// Integer division by 120 turns the wheel delta into whole notches. For example, a delta
        /// of -240 gives -2, which adds 2 to rowStart and scrolls down two rows. The new start is
        /// clamped to the range from 0 to the scroll bar maximum and copied into the bar so the two
        /// stay in step. Nothing scrolls when every row already fits.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseWheelCount += (Int32)(e.Delta / 120);
            textBox1.Text = mouseWheelCount.ToString();
            if (rowDataMax > rowMax)
            {
                rowStart += -1 * mouseWheelCount;
                if (rowStart < 0)
                {
                    rowStart = 0;
                }
                if (rowStart > vScrollBar1.Maximum)
                {
                    rowStart = vScrollBar1.Maximum;
                }
                vScrollBar1.Value = rowStart;
                pictureBox1.Invalidate();
            }
            mouseWheelCount = 0;

        }

        /// <summary>
        /// Counts how many whole columns and rows fit from columnStart and rowStart. For each axis
        /// it adds cell sizes until the running total has passed the space left after the headers,
        /// the 2-pixel margins and the other scroll bar, then drops the cell that crossed the
        /// limit. When the data runs out first, no cell is dropped.
        /// </summary>
        public void ResizeSheet()
        {
            int sx = this.ClientRectangle.Left;
            int sy = this.ClientRectangle.Top;
            int w = this.ClientRectangle.Width;
            int h = this.ClientRectangle.Height;

            int column_max;
            int ly, cy;
            int w_limit;
            int row;

            ly = 0;
            column_max = 0;

            // Worked example with the designer size of 535 pixels: 535 - 81 - 4 - 20 = 430. Four
            // 131-pixel columns reach 524, which is past 430, so the fourth is dropped and
            // columnMax becomes 3.
            w_limit = w - rowHeaderWidth - DRAW_SPACE * 2 - vScrollBar1.Width;
            ly = 0;
            cy = 0;
            columnMax = 0;
            for (column_max = columnStart; column_max < columnDataMax; column_max++)
            {
                // The limit is checked before adding the next column, so the column that pushed
                // the total past the limit has already been counted and is removed here. The
                // columnMax > 0 guard means that even a limit below zero counts one column and
                // then drops it, giving 0.
                if (ly > w_limit)
                {
                    if (columnMax > 0)
                    {
                        columnMax--;
                        break;
                    }
                }
                ly += columnWidth[column_max];
                cy += columnWidth[column_max];
                columnMax++;

            }//for (column_max = columnStart; column_max < columnDataMax; column_max++)

            // The same fit is done for rows: 406 - 21 - 4 - 20 = 361, and 17 rows of 21 pixels
            // (357) fit while the 18th is dropped.
            w_limit = h - columnHeaderHeight - DRAW_SPACE * 2 - hScrollBar1.Height;
            ly = 0;
            cy = 0;
            rowMax = 0;
            for (row = rowStart; row < rowDataMax; row++)
            {
                if (ly > w_limit)
                {
                    if (rowMax > 0)
                    {
                        rowMax--;
                        break;
                    }
                }
                ly += rowHeight[row];
                cy += rowHeight[row];
                rowMax++;
            }//for (row = rowStart; row < rowDataMax; row++)

        }//public void ResizeSheet()


        /// ------	------	------	------	------	------	------	------	------	------	------	
        private void DrawStringAlignment(Graphics gr, string text, TextAlignment txtalt,
                                                  System.Drawing.RectangleF rectf,
                                                  Pen borderPen, Color brcol, Color forecol, Font ft)
        {
            // Fills the given rectangle with the background color, outlines it, then draws the
            // text at a size clamped to the rectangle. The text is placed by alignment and always
            // centered vertically.
            int x, y, w, h;

            SizeF ss = new SizeF();

            float cx = 0, ry = 0;

            Brush lbr = new SolidBrush(brcol);

            Brush lfr = new SolidBrush(forecol);

            x = (int)rectf.Left;
            y = (int)rectf.Top;
            w = (int)rectf.Width;
            h = (int)rectf.Height;
            gr.FillRectangle(lbr, x, y, w, h);
            gr.DrawRectangle(borderPen, x, y, w, h);

            ss = gr.MeasureString(text, ft);

            // The text box is clamped to the cell so that long text is clipped by DrawString
            // instead of spilling into neighbouring cells.
            if (ss.Width > w)
            {
                cx = w;
            }
            else
            {
                cx = ss.Width;
            }
            if (ss.Height > h)
            {
                ry = h;
            }
            else
            {
                ry = ss.Height;
            }

            RectangleF aRect;
            switch (txtalt)
            {
                // Left alignment keeps a 2-pixel inset from the left edge.
                case TextAlignment.Left:

                    float cx0 = x + DRAW_SPACE;

                    float ry0 = y + (h - ry) / 2.0f;

                    aRect = new RectangleF(cx0, ry0, cx, ry);

                    break;

                // For example, with a 129-pixel cell and text 40 pixels wide, the text starts 44.5
                // pixels in from the left edge.
                case TextAlignment.Center:
                default:

                    cx0 = x + (w - cx) / 2.0f;

                    ry0 = y + (h - ry) / 2.0f;

                    aRect = new RectangleF(cx0, ry0, cx, ry);
                    break;

                // Right alignment ends the text 2 pixels short of the right edge.
                case TextAlignment.Right:

                    cx0 = x + w - cx - (float)DRAW_SPACE;

                    ry0 = y + (h - ry) / 2.0f;

                    aRect = new RectangleF(cx0, ry0, cx, ry);
                    break;
            }

            gr.DrawString(text, ft, lfr, aRect);

        }

        /// ------	------	------	------	------	------	------	------	------	------	------	
        private int GetColumnPos(int index)
        {
            // Returns the pixel offset of visible column index from the left edge of the data area
            // by summing the widths of the visible columns before it. For example, with
            // columnStart 5 and index 2 it returns columnWidth[5] + columnWidth[6], which is 262
            // with default widths.
            int i;

            // セルの位置を求める
            int spos = 0;
            for (i = columnStart; i < (index + columnStart); i++)
            {
                spos += columnWidth[i];
            }

            return spos;

        } // private int GetColumnPos(int index)
      
        /// ------	------	------	------	------	------	------	------	------	------	------	
        private int GetRowPos(int index)
        {
            // Gives the vertical offset of visible row index below the header by summing the
            // heights of the visible rows above it, in the same way as GetColumnPos.
            int i;

            // セルの位置を求める
            int spos = 0;
            for (i = rowStart; i < (index + rowStart); i++)
            {
                spos += rowHeight[i];
            }

            return spos;

        } // private int GetRowPos(int index)

        /// ------	------	------	------	------	------	------	------	------	------	------	
        private void DrawColumnHeader(System.Drawing.Graphics gr, int col)
        {
            // Draws the header above visible column col, labelled with its 1-based absolute
            // number. For example, columnStart 5 and col 0 gives "C6". Columns past the end of the
            // data are skipped.
            int x, y, w, h;

            System.Drawing.RectangleF rectF;

            string text;

            Brush lbr = new SolidBrush(columnBackColor);

            Brush lfr = new SolidBrush(columnForeColor);

            if ((columnStart + col) >= columnDataMax)
            {
                return;
            }

            x = DRAW_SPACE + rowHeaderWidth + GetColumnPos(col);
            y = DRAW_SPACE;
            w = columnWidth[col] - DRAW_SPACE;
            h = columnHeaderHeight - DRAW_SPACE;
            gr.FillRectangle(lbr, x, y, w, h);
            gr.DrawRectangle(this.penBorder, x, y, w, h);

            rectF = new System.Drawing.RectangleF(x, y, w, h);

            text = "C" + (columnStart + col + 1).ToString();
            gr.DrawString(text, columnft, lfr, rectF);
            // DrawStringAlignment fills the rectangle again, so what is left on screen is the
            // centered label.
            DrawStringAlignment(gr, text, TextAlignment.Center, rectF, penBorder, columnBackColor, columnForeColor, columnft);

        }//private void DrawColumnHeader()

        /// ------	------	------	------	------	------	------	------	------	------	------	
        private void DrawRowHeader(System.Drawing.Graphics gr, int row)
        {
            // Draws the header to the left of visible row row, labelled "R" plus its 1-based
            // absolute number, and skips rows past the end of the data.
            int x, y, w, h;

            RectangleF rectF;

            string text;

            Brush lbr = new SolidBrush(rowBackColor);

            Brush lfr = new SolidBrush(rowForeColor);

            if ((rowStart + row) >= rowDataMax)
            {
                return;
            }
            x = DRAW_SPACE;
            y = DRAW_SPACE + columnHeaderHeight + GetRowPos(row);
            w = rowHeaderWidth - DRAW_SPACE;
            h = rowHeight[row] - DRAW_SPACE;
            gr.FillRectangle(lbr, x, y, w, h);
            gr.DrawRectangle(penBorder, x, y, w, h);

            rectF = new System.Drawing.RectangleF(x, y, w, h);

            text = "R" + (rowStart + row + 1).ToString();
            DrawStringAlignment(gr, text, TextAlignment.Center, rectF, penBorder, rowBackColor, rowForeColor, rowft);

        }//private void DrawRowHeader()

        /// ------	------	------	------	------	------	------	------	------	------	------	
        private void DrawCell(System.Drawing.Graphics gr, int col, int row)
        {
            // Draws one data cell, using visible indexes col and row converted to absolute indexes
            // ii and jj for the selection test, the data lookup, the size and the alignment.
            int x, y, w, h;

            RectangleF rectF;

            string text;

            int ii = columnStart + col;
            int jj = rowStart + row;


            // ｾﾙの背景色
            Color c;

            // 選択範囲の場合
            if ((selectX1 <= ii && ii <= selectX2) && (selectY1 <= jj && jj <= selectY2))
            {
                c = cellSelectColor;
            }
            else
            {
                c = cellBackColor;
            }


            // ﾌﾞﾗｼ
            Brush lbr = new SolidBrush(c);

            // The background brush is chosen first, but nothing is drawn for positions outside the
            // data.
            if (jj >= rowDataMax)
            {
                return;
            }
            if (ii >= columnDataMax)
            {
                return;
            }

            // 描画位置の決定
            x = DRAW_SPACE + rowHeaderWidth + GetColumnPos(col);
            y = DRAW_SPACE + columnHeaderHeight + GetRowPos(row);
            // Each cell is drawn 2 pixels smaller than its slot, which leaves the visible gap
            // between neighbouring cells.
            w = columnWidth[ii] - DRAW_SPACE;
            h = rowHeight[jj] - DRAW_SPACE;

            // セルの単位矩形の描画
            gr.FillRectangle(lbr, x, y, w, h);
            gr.DrawRectangle(this.penBorder, x, y, w, h);

            rectF = new System.Drawing.RectangleF(x, y, w, h);

            // テキストの描画
            text = cellData[ii, jj];

            // For example, with columnTextAlignNum 2 the name and unit rows 0 and 1 stay centered,
            // and data rows from 2 on use the column's own alignment.
            if (columnTextAlignNum == -1)
            {
                DrawStringAlignment(gr, text, TextAlignment.Center, rectF, penBorder, c, cellForeColor, rowft);
            }
            else
            {
                if (jj < columnTextAlignNum)
                {
                    DrawStringAlignment(gr, text, TextAlignment.Center, rectF, penBorder, c, cellForeColor, rowft);
                }
                else
                {
                    DrawStringAlignment(gr, text, columnAlignment[ii], rectF, penBorder, c, cellForeColor, rowft);
                }
            }


        }//private void DrawCell()
        
        /// ------	------	------	------	------	------	------	------	------	------	------	
        private void DrawTable(System.Drawing.Graphics gr)
        {
            // Walks a (rowMax + 1) by (columnMax + 1) grid in which index 0 on each axis is the
            // header strip. The corner (0,0) draws nothing. ii and jj shift the remaining
            // positions back to visible data indexes, so position (1,1) draws the cell at
            // (columnStart, rowStart).
            for (int i = 0; i < rowMax + 1; i++)
            {
                for (int j = 0; j < columnMax + 1; j++)
                {
                    int ii = i - 1;
                    int jj = j - 1;

                    // 列ヘッダ行
                    if (i == 0)
                    {
                        if (j >= 1)
                        {
                            DrawColumnHeader(gr, jj);
                        }

                    }
                    else // 一般セル部
                    {
                        if (j == 0)
                        {
                            DrawRowHeader(gr, ii);
                        }
                        else
                        {
                            DrawCell(gr, jj, ii);
                        }
                    }

                }//for (int j = 0; j < columnMax + 1; j++)

            }//for (int i = 0; i < rowMax + 1; i++)

        }//private void DrawTable(System.Drawing.Graphics gr)


        /// ------	------	------	------	------	------	------	------	------	------	------	
        private void InitialHScroll()
        {

            // The maximum is the number of columns that do not fit. LargeChange 1 lets the bar
            // value actually reach that maximum, so the last scroll position shows the final
            // columnMax columns. For example, with 100 columns of which 3 fit, the maximum is 97
            // and the last view shows columns 97 to 99. Loading resets the view to the first
            // column.
            if (columnDataMax > columnMax)
            {
                hScrollBar1.Maximum = columnDataMax - columnMax;

                columnStart = 0;

                hScrollBar1.LargeChange = 1;

                hScrollBar1.Value = 0;

                hScrollBar1.Visible = true;
            }
            else
            {
                hScrollBar1.Visible = false;
            }

        }//private void InitialHScroll()

        /// ------	------	------	------	------	------	------	------	------	------	------	
        private void InitialVScroll()
        {

            // The vertical counterpart of InitialHScroll: the maximum is rowDataMax - rowMax, and
            // the view is reset to the top row.
            if (rowDataMax > rowMax)
            {
                vScrollBar1.Maximum = rowDataMax - rowMax;

                rowStart = 0;

                vScrollBar1.LargeChange = 1;

                vScrollBar1.Value = 0;

                vScrollBar1.Visible = true;
            }
            else
            {
                vScrollBar1.Visible = false;
            }
        }//private void InitialVScroll()

        /// <summary>
        /// The bar value is used directly as the first visible row, and the picture box repaints
        /// only when the value actually changed.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            if (e.NewValue != rowStart)
            {
                rowStart = e.NewValue;
                pictureBox1.Invalidate();
            }

        }//private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)

        /// <summary>
        /// The bar value is used directly as the first visible column.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            if (e.NewValue != columnStart)
            {
                columnStart = e.NewValue;
                pictureBox1.Invalidate();
            }
        }//private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)

        /// <summary>
        /// Finds which data cell contains the point (xpos, ypos) by rebuilding the same geometry
        /// DrawTable uses. posMode 0 stores the hit as the start corner, and any other value stores
        /// it as the end corner. Points on headers, in the 2-pixel gaps or below and right of the
        /// grid match nothing and leave the selection as it was.
        /// </summary>
        private void SetSelectAreaFromXY(int posMode, int xpos, int ypos)
        {
            for (int i = 0; i < rowMax + 1; i++)
            {
                for (int j = 0; j < columnMax + 1; j++)
                {
                    int ii = i - 1;
                    int jj = j - 1;


                    if (i == 0)
                    {
                        if (j >= 1)
                        {
                        }

                    }
                    else // 一般セル部
                    {
                        if (j == 0)
                        {
                        }
                        else
                        {
                            // ------	------	------	------	------	------	------	------	------	------	------	

                            int x1, y1, x2, y2;

                            // 描画位置の決定
                            x1 = DRAW_SPACE + rowHeaderWidth + GetColumnPos(jj);
                            // The bounds are inclusive and end 2 pixels short of the next cell,
                            // matching the drawn rectangle.
                            x2 = x1 + (columnWidth[jj] - DRAW_SPACE);
                            y1 = DRAW_SPACE + columnHeaderHeight + GetRowPos(ii);
                            y2 = y1 + (rowHeight[ii] - DRAW_SPACE);

                            if ((x1 <= xpos && xpos <= x2) && (y1 <= ypos && ypos <= y2))
                            {
                                if (posMode == 0)
                                {
                                    // Stored indexes are absolute, so the selection stays on the
                                    // same data when the view scrolls.
                                    selectX1 = columnStart + jj;
                                    selectY1 = rowStart + ii;
                                }
                                else
                                {
                                    selectX2 = columnStart + jj;
                                    selectY2 = rowStart + ii;
                                }

                            }
                        }

                    }//else 一般セル部
                       // ------	------	------	------	------	------	------	------	------	------	------	
                }//for (int j = 0; j < columnMax+1; j++)
            }//for (int i = 0; i < rowMax+1; i++)

        }


        // ------	------	------	------	------	------	------	------	------	------	------	


        /// -----	-----	-----	-----	-----	-----	-----	 再描画
        public void ReDraw()
        {
            // Only schedules a repaint; the drawing happens later in the Paint handler.
            pictureBox1.Invalidate();
        }

        // ------	------	------	------	------	------	------	------	------	------	------	


        /// -----	-----	-----	-----	-----	-----	-----	
        public void InitialCellData(int colnum, int rownum)
        {
            // Replaces all arrays with fresh ones of the new size, so all earlier text is lost and
            // the cells start as null. The method then refits the view and resets both scroll bars
            // to the top-left. The selection and columnTextAlignNum are left unchanged.
            columnDataMax = colnum;
            rowDataMax = rownum;
            columnStart = 0;

            columnWidth = new int[columnDataMax];
            columnAlignment = new TextAlignment[columnDataMax];
            int cx = 0;
            for (int i = 0; i < columnDataMax; i++)
            {
                columnWidth[i] = CELL_WD_DEF;
                cx += columnWidth[i];
                columnAlignment[i] = TextAlignment.Center;
            }

            rowStart = 0;
            rowHeight = new int[rowDataMax];
            cx = 0;
            for (int i = 0; i < rowDataMax; i++)
            {
                rowHeight[i] = CELL_HT_DEF;
                cx += rowHeight[i];
            }

            cellData = new string[columnDataMax, rowDataMax];

            ResizeSheet();

            InitialHScroll();
            InitialVScroll();
            pictureBox1.Invalidate();

        }//public void InitialCellData()

        /// -----	-----	-----	-----	-----	-----	-----	
        public void ClearAllCellData()
        {
            // Sets every cell to an empty string without repainting; a ReDraw call is needed to
            // show the change.
            for (int j = 0; j < rowDataMax; j++)
            {
                for (int i = 0; i < columnDataMax; i++)
                {
                    cellData[i, j] = "";
                }
            }

        }//public void ClearAllCellData()

        /// -----	-----	-----	-----	-----	-----	-----	
        public void SetCellData(int col, int row, string value)
        {
            // Indexes are absolute [column, row]; a value outside the current grid makes the array
            // access throw IndexOutOfRangeException.
            cellData[col, row] = value;

        }//public void SetCellData(int col, int row, string value)

        /// -----	-----	-----	-----	-----	-----	-----	
        public string GetCellData(int col, int row)
        {
            // Returns null for a cell that no loader or setter has filled since the last
            // InitialCellData.
            return cellData[col, row];

        }//public string GetCellData(int col, int row)

        /// -----	-----	-----	-----	-----	-----	-----	
        public bool LoadTextFile(string fname, enumTextFileDelimiter delimiter, int topSkipNum, int leftSkipNum)
        {
            // Every loaded cell is drawn centered, because no header rows are marked.
            columnTextAlignNum = -1;

            int i,j;
            string linestring;
            int columnnum;
            int columnnummax;
            int rownum;

            // A wait form is shown, and DoEvents lets it paint before the file reading blocks the
            // UI thread.
            fmShowWait objWait = new fmShowWait();
            objWait.Show();
            System.Windows.Forms.Application.DoEvents();

            try
            {
                // The file is read twice. The first pass only measures the row count and the
                // widest line so the grid can be allocated, and the second pass copies the fields
                // into it.
                for (j = 0; j < 2; j++)
                {
                    // The file is decoded as Shift_JIS.
                    using (StreamReader reader = new StreamReader(fname, System.Text.Encoding.GetEncoding("Shift_JIS")))
                    {

                        for (i = 0; i < topSkipNum; i++)
                        {
                            linestring = reader.ReadLine();
                            // A file with fewer lines than topSkipNum ends the load with false and
                            // leaves the grid as it was.
                            if (linestring == null)
                            {
                                objWait.Close();
                                return false;
                            }
                        }//for (i = 0; i < topSkipNum; i++)

                        rownum = 0;
                        columnnummax = 0;
                        while ((linestring = reader.ReadLine()) != null)
                        {
                            // Each line is split by the shared helper, and its fields are then
                            // read from MyCsBase.StringField. For example, with leftSkipNum 1 the
                            // line "a,b,c" gives 2 columns holding b and c. A line with fewer
                            // fields than leftSkipNum gives a negative count and copies nothing.
                            MyCsBase.GetFieldFromStringLine(linestring, ((int)delimiter));
                            columnnum = MyCsBase.StringField.Length - leftSkipNum;
                            if (columnnummax < columnnum)
                            {
                                columnnummax = columnnum;
                            }
                            if (j == 1)
                            {
                                for (i = 0; i < columnnum; i++)
                                {
                                    // Row numbers count from the first line after the skipped top
                                    // lines, so that line becomes row 0. Shorter lines leave their
                                    // trailing cells null.
                                    cellData[i, rownum] = MyCsBase.StringField[leftSkipNum + i];
                                }
                            }
                            rownum++;

                        }//while ((linestring = reader.ReadLine()) != null)

                    }//using (StreamReader reader = ...)

                    if (j == 0)
                    {
                        // Allocating after the first pass sizes the grid to exactly rownum rows by
                        // columnnummax columns. A file with no lines after the skip gives an empty
                        // grid.
                        InitialCellData(columnnummax, rownum);
                    }
                    else
                    {
                        ResizeSheet();

                        InitialHScroll();
                        InitialVScroll();
                        
                        pictureBox1.Invalidate();
                    }

                }

                objWait.Close();

  
                return true;

            }
            catch (Exception ee)
            {
                // Any exception from opening, decoding or copying closes the wait form, shows the
                // exception message and returns false.
                objWait.Close();

                MessageBox.Show(ee.Message);
                return false;
            }


        }//public bool LoadTextFile(string fname)

        /// -----	-----	-----	-----	-----	-----	-----	
        public bool LoadMsrDataList()
        {



            bool b;

            // The environment-power model gets the layout with a date-time column, and every other
            // model value uses the standard layout.
            switch (clsComBase.ModelNumber)
            {
                case (int)clsComBase.enumModelNumber.StandardModel:
                case (int)clsComBase.enumModelNumber.Model2CHA:
                case (int)clsComBase.enumModelNumber.Model2CHB:
                case (int)clsComBase.enumModelNumber.Model2CHC:
                case (int)clsComBase.enumModelNumber.ModelPipeMonitoring:
                    b = LoadMsrDataListStandard();
                    break;
                case (int)clsComBase.enumModelNumber.ModelEnvPower:
                    b = LoadMsrDataListEnv();
                    break;
                default:
                    b = LoadMsrDataListStandard();
                    break;
            }


            return b;

        }//public bool LoadMsrDataList()

        /// -----	-----	-----	-----	-----	-----	-----	
        public bool LoadMsrDataListStandard()
        {

            int i,j;
            fmShowWait objWait = new fmShowWait();
            objWait.Show();
            System.Windows.Forms.Application.DoEvents();

            int maxcolnum;
            int maxrownum;

            // Column 0 holds the time or frequency axis, followed by one column per channel. The
            // two extra rows hold the channel names and units above the DataNum samples.
            maxcolnum = MsrChannel.GDataChannel[gChannelNo].ChannelNum +1;
            maxrownum = MsrChannel.GDataChannel[gChannelNo].DataNum + 1 + 1;

            InitialCellData(maxcolnum, maxrownum);

            // Rows 0 and 1 (names and units) stay centered, and every sample row is right-aligned.
            columnTextAlignNum = 2;
            for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum + 1; i++)
            {
                columnAlignment[i] = TextAlignment.Right;
            }


            j = 0;
            // CgType 0 labels the axis as elapsed time in seconds, and any other value labels it
            // as frequency in Hz.
            if (MsrChannel.GDataChannel[gChannelNo].CgType == 0)
            {
                cellData[0, j] = "elapsed time";
                for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum; i++)
                {
                    cellData[1 + i, j] = MsrChannel.DataChannel[gChannelNo, i].Name;
                }

            }
            else
            {
                cellData[0, j] = "frequency";
                for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum; i++)
                {
                    cellData[1 + i, j] = MsrChannel.DataChannel[gChannelNo, i].Name;
                }
            }
            

            j = 1;
            if (MsrChannel.GDataChannel[gChannelNo].CgType == 0)
            {
                cellData[0, j] = "sec";
                for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum; i++)
                {
                    cellData[1 + i, j] = MsrChannel.DataChannel[gChannelNo, i].UnitName;
                }
            }
            else
            {
                cellData[0, j] = "Hz";
                for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum; i++)
                {
                    cellData[1 + i, j] = MsrChannel.DataChannel[gChannelNo, i].UnitName;
                }
            }

            for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].DataNum; i++)
            {
                j = 2 + i;

                // The axis value is Interval times the sample index. For example, Interval 0.5 at
                // i = 3 gives "1.500000".
                cellData[0, j] = (MsrChannel.GDataChannel[gChannelNo].Interval * (float)(i)).ToString("#####0.000000");

                for (int k = 0; k < MsrChannel.GDataChannel[gChannelNo].ChannelNum; k++)
                {
                    // A channel with fewer samples than the group's DataNum leaves its later cells
                    // unset.
                    if (i < MsrChannel.DataChannel[gChannelNo, k].DataNum)
                    {
                        cellData[1 + k, j] = MsrChannel.DataChannel[gChannelNo, k].DataDbl[i].ToString("#####0.000000");

                    }

                }
            }


            objWait.Close();

            // The sheet is refitted and scrolled back to the top-left after the fill, the same
            // tail sequence the other loaders use.
            ResizeSheet();

            InitialHScroll();
            InitialVScroll();

            pictureBox1.Invalidate();

            return true;


        }//public bool LoadMsrDataListStandard()

        /// -----	-----	-----	-----	-----	-----	-----	
        public bool LoadMsrDataListEnv()
        {

            int i, j;
            fmShowWait objWait = new fmShowWait();
            objWait.Show();
            System.Windows.Forms.Application.DoEvents();

            int maxcolnum;
            int maxrownum;

            // Compared with the standard layout this adds one column: column 0 is the wall-clock
            // time, column 1 the elapsed seconds, and the channels start at column 2.
            maxcolnum = MsrChannel.GDataChannel[gChannelNo].ChannelNum + 1 + 1;
            maxrownum = MsrChannel.GDataChannel[gChannelNo].DataNum + 1 + 1;

            InitialCellData(maxcolnum, maxrownum);

            columnTextAlignNum = 2;
            for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum + 1 + 1; i++)
            {
                columnAlignment[i] = TextAlignment.Right;
            }


            j = 0;

            cellData[0, j] = "Date time";
            cellData[1, j] = "Elapsed time";
            for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum; i++)
            {
                cellData[1 + 1 + i, j] = MsrChannel.DataChannel[gChannelNo, i].Name;
            }



            j = 1;
            // The date-time column has no unit, so its unit cell is an empty string.
            cellData[0, j] = "";
            cellData[1, j] = "sec";
            for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].ChannelNum; i++)
            {
                cellData[1 + 1 + i, j] = MsrChannel.DataChannel[gChannelNo, i].UnitName;
            }


            for (i = 0; i < MsrChannel.GDataChannel[gChannelNo].DataNum; i++)
            {
                j = 2 + i;

                // Each row's time is StartTime plus i times Interval seconds. For example, with
                // Interval 60 and i = 2 the row reads 120 seconds after the start, and the elapsed
                // column shows "120", rounded to a whole number by the format.
                DateTime dt0 = MsrChannel.GDataChannel[gChannelNo].StartTime;

                double elapsedsec = (double)(i * MsrChannel.GDataChannel[gChannelNo].Interval);

                dt0 = dt0.AddSeconds(elapsedsec);

                cellData[0, j] = dt0.ToString("yyyy/MM/dd HH:mm:ss");

                cellData[1, j] = ((double)(i * MsrChannel.GDataChannel[gChannelNo].Interval)).ToString("########0");


                for (int k = 0; k < MsrChannel.GDataChannel[gChannelNo].ChannelNum; k++)
                {
                    if (i < MsrChannel.DataChannel[gChannelNo, k].DataNum)
                    {
                        // Values are formatted by the shared helper using the channel's own
                        // decimal-point setting, not the fixed six decimals of the standard
                        // layout.
                        cellData[1 + 1 + k, j] = MyCsBase.FloatToStrByDigits(MsrChannel.DataChannel[gChannelNo, k].DataDbl[i], MsrChannel.DataChannel[gChannelNo, k].DecmalPoint);

                    }

                }
            }


            objWait.Close();

            ResizeSheet();

            InitialHScroll();
            InitialVScroll();

            pictureBox1.Invalidate();

            return true;


        }//public bool LoadMsrDataListEnv()



        /// <summary>
        /// 使われているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only on an explicit Dispose call, not from the
            // finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// ------	------	------	------	------	------	------	------	------	------	------	
        /// <summary> 
        /// デザイナ サポート:必要なメソッド
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(535, 406);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(515, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(20, 406);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 386);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(515, 20);
            this.hScrollBar1.TabIndex = 2;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(14, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(98, 19);
            this.textBox1.TabIndex = 3;
            this.textBox1.Visible = false;
            // 
            // SheetCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SheetCtrl";
            this.Size = new System.Drawing.Size(535, 406);
            this.Load += new System.EventHandler(this.SheetCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }//public class SheetCtrl : UserControl
}//namespace Labdaq7
