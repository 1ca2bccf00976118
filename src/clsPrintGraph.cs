/*
 * Prints one page of a measurement graph panel with GDI+: a header row, a grid of graph cells with
 * gridlines, axis labels, legend and channel traces, and one shared x-axis scale beneath them.
 * PrintGraph is the entry point for each PrintPage event. It stores the page Graphics in the
 * static gr, switches to millimetre units and sets the margin origin (MDLeft, MDTop) that every
 * private M* helper adds to its coordinates. It then calls DrawHeader, DrawFrame, DrawData and
 * DrawGraphTimeFrame in that order. On its first call, GetGraphPageMax fixes PageXdiv (divisions
 * per page) and PageMax from the print pitch settings and the last sample, and resets PageCurrent
 * to 0. PageCurrent then offsets every x computation (sample range, plotted positions, scale
 * labels) by PageCurrent × PageXdiv divisions; all of this state is static and shared between
 * calls.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// All members are static. PrintGraph assigns gr from the page event, and that must happen
    /// before any drawing or measuring helper runs. Coordinates passed to the private M* helpers
    /// are relative to the margin origin (MDLeft, MDTop), not to the page corner.
    /// </summary>
    class clsPrintGraph
    {
        //描画エリア
        static public Graphics gr;

        /// <summary>
        /// Printable page size in millimetres, derived in PrintGraph from PrintableArea, which is
        /// in hundredths of an inch, times 0.254.
        /// </summary>
        static public float PageWidthMM, PageHeightMM;
        /// <summary>
        /// MDLeft and MDTop are the margin origin added by every M* helper. MDWidth and MDHeight
        /// are the span left after subtracting both margins; DrawHeader uses them for column widths
        /// and PrintGraph for row heights.
        /// </summary>
        static public float MDLeft, MDTop, MDWidth, MDHeight;
        /// <summary>
        /// Tick length, and the gap between a frame edge and its ticks or labels, both in
        /// millimetres; PrintGraph sets them before anything is drawn.
        /// </summary>
        static public float GRP_GRID_LEN, GRP_GRID_SP;

        static public double TotalData;
        static public float ypt1, xpt1;

        /// <summary>
        /// PrintGraph sets this to true after its first GetGraphPageMax call, and while it stays
        /// true PageMax and PageXdiv keep their values for later pages. Nothing in this class sets
        /// it back to false.
        /// </summary>
        static public bool PageInitial;
        /// <summary>
        /// GetGraphPageMax computes PageMax and PageXdiv. PageCurrent is the zero-based page index;
        /// it shifts every x range, position and label by PageCurrent × PageXdiv divisions, and the
        /// header shows it as PageCurrent + 1.
        /// </summary>
        static public int PageMax, PageCurrent, PageXdiv;

        static public System.Drawing.Brush brBack = new SolidBrush(Color.Black);
        static public Pen penBlack = new Pen(Color.Black, 1);

        /// <summary>
        /// Font sizes are in points, the Font default unit, so text keeps its size when PrintGraph
        /// switches PageUnit to millimetres. ftItem is used for header, axis and legend text, and
        /// ftItem2 for the two-line date-time scale labels.
        /// </summary>
        static public Font ftTitle = new Font("MS UI Gothic", 12, FontStyle.Regular);
        static public Font ftItem = new Font("MS UI Gothic", 9, FontStyle.Regular);
        static public Font ftItem2 = new Font("MS UI Gothic", 8, FontStyle.Regular);
        static public Font ftdata = new Font("MS UI Gothic", 9, FontStyle.Regular);
        static public Font ftsmall = new Font("MS UI Gothic", 7, FontStyle.Regular);
        static public Font ftXAXIS = new Font("MS UI Gothic", 7, FontStyle.Regular);

        /// <summary>
        /// Base line width in page units. PrintGraph overwrites it with 0.2 before drawing. Frames,
        /// gridlines and ticks use it directly, and DrawData multiplies each channel's LineSize by
        /// it.
        /// </summary>
        static public float LINE_N = 0.3f;   //グラフ線 0.3mm
       
        static public Font ftDATA = new Font("MS UI Gothic", 8, FontStyle.Regular);
        
        static public float YPT0A = 9.230769f;
        static public float YPT0B = 6.133333f;

        static public float NEN_WD1 = 7.0f;
        static public float NEN_WD2 = 1.0f / 0.25f * 5.0f;
        static public float NEN_WD3 = 15.0f;
        static public float NEN_YPT = 4.5454545f;

        static public float NEN_OFFX = 17.0f;
        static public float NEN_OFFY = 8.0f;
        static public int NEN_MAX_MONTH = 60;

        static public string[,] PrtBuff = new string[40 + 1, 9];

        static public float[] ypos = new float[20 + 1];
        static public float[] xpos = new float[20 + 1];

        static public int HEADER_SPACE = 30;
        static public int HEADER_SPACE2 = 10;
        /// <summary>
        /// Vertical offset from a cell's top edge to the first legend entry in DrawFrame.
        /// </summary>
        static public int GRAPH_SPACE = 5;

        static public float[] reXp = new float[10];
        static public float[] reXw = new float[10];
        static public float[] reYp = new float[10];
        static public float[] reYw = new float[10];
        static public float[] reXitemWd = new float[10];
        static public float[] reYitemHt = new float[10];
        static public float reCharW, reCharH, reCellW;
        static public int reCellXCnt, reCellYCnt, reCellYCnt2;

        static public float reSpace;

        /// <summary>
        /// Equals the number of entries in GraphColor (36).
        /// </summary>
        static public int GraphColorMax = 36;

        static public Color[] GraphColor = new Color[]{ Color.Coral,
                                       Color.Gold,
                                       Color.Yellow,
                                       Color.DarkGreen,
                                       Color.Cyan,
                                       Color.SlateBlue,
                                       Color.Navy,
                                       Color.Fuchsia,
                                       Color.Orchid,
                                       Color.Gray,
                                       Color.PeachPuff,
                                       Color.Khaki,
                                       Color.Ivory,
                                       Color.Lime,
                                       Color.LightCyan,
                                       Color.LightSteelBlue,
                                       Color.BlueViolet,
                                       Color.LavenderBlush,
                                       Color.Crimson,
                                       Color.Silver,
                                       Color.Tan,
                                       Color.DarkKhaki,
                                       Color.YellowGreen,
                                       Color.Aquamarine,
                                       Color.CadetBlue,
                                       Color.RoyalBlue,
                                       Color.DarkViolet,
                                       Color.Pink,
                                       Color.Plum,
                                       Color.Lavender,
                                       Color.Wheat,
                                       Color.Beige,
                                       Color.GreenYellow,
                                       Color.Teal,
                                       Color.SkyBlue,
                                       Color.Indigo};

        //内部関数
        static private void MPrint(Font ft, Brush br, float x1, float y1, string text)
        {
            // Draws text with its top-left corner at (x1, y1), measured from the margin origin.
            gr.DrawString(text, ft, br, x1 + MDLeft, y1 + MDTop);
        }
        /// <summary>
        /// DirectionVertical lays the text out top to bottom; the position is shifted by the margin
        /// origin, as in MPrint.
        /// </summary>
        static private void MPrintVertical(Font ft, Brush br, float x1, float y1, string text)
        {
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.DirectionVertical;

            gr.DrawString(text, ft, br, x1 + MDLeft, y1 + MDTop, sf);
        }
        /// <summary>
        /// Measures through gr, so the result is in the current PageUnit. After PrintGraph that
        /// unit is millimetres, the same unit every helper takes for its coordinates.
        /// </summary>
        static private float MTextWidth(Font ft, string text)
        {
            SizeF sz = new SizeF();

            sz = gr.MeasureString(text, ft);

            return sz.Width;
        }
        static private float MTextHeight(Font ft, string text)
        {
            SizeF sz = new SizeF();

            sz = gr.MeasureString(text, ft);

            return sz.Height;
        }

        /// <summary>
        /// Fills the rectangle between corners (x1, y1) and (x2, y2), then outlines it with a black
        /// LINE_N pen. Filling first keeps the outline visible. Width and height are x2 - x1 and y2
        /// - y1, so the corners are expected top-left first, then bottom-right.
        /// </summary>
        static private void MBoxf(Color col, float x1, float y1, float x2, float y2)
        {
            Brush br = new SolidBrush(col);
            Pen pen = new Pen(Color.Black, LINE_N);
            float xp, yp, xw, yh;
            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            xw = x2 - x1;
            yh = y2 - y1;
            gr.FillRectangle(br, xp, yp, xw, yh);
            gr.DrawRectangle(pen, xp, yp, xw, yh);
        }
        /// <summary>
        /// Outline only, with a colour and width chosen by the caller; DrawFrame uses it to redraw
        /// the cell border in the grid colour over the black outline MBoxf leaves.
        /// </summary>
        static private void MBox(Color col, float linewdith, float x1, float y1, float x2, float y2)
        {
            Pen pen = new Pen(col, linewdith);
            gr.DrawRectangle(pen, MDLeft + x1, MDTop + y1, x2 - x1, y2 - y1);
        }
        static private void MLine(Color col, float linewdith, float x1, float y1, float x2, float y2)
        {
            Pen pen = new Pen(col, linewdith);
            gr.DrawLine(pen, MDLeft + x1, MDTop + y1, MDLeft + x2, MDTop + y2);
        }
        /// <summary>
        /// Takes a ready-made pen so callers can set dash style and width per line, as DrawFrame
        /// does for the heavier centre gridlines.
        /// </summary>
        static private void MLinePen(Pen pen, float x1, float y1, float x2, float y2)
        {
            gr.DrawLine(pen, MDLeft + x1, MDTop + y1, MDLeft + x2, MDTop + y2);
        }
        /// <summary>
        /// Filled, outlined box with one line of text centred in it. Example: a box from (0, 0) to
        /// (30, 4) and text measured 12 × 3 put the text origin at (15 - 6, 2 - 1.5) = (9, 0.5)
        /// before the margins are added.
        /// </summary>
        static private void MBoxfPrintCT(Color col, float x1, float y1, float x2, float y2, Font ft, Color coltext, string text)
        {
            //背景矩形
            Brush br = new SolidBrush(col);
            Brush brString = new SolidBrush(coltext);
            Pen pen = new Pen(Color.Black, LINE_N);
            SizeF sz = new SizeF();

            float xp, yp, xw, yh;
            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            xw = x2 - x1;
            yh = y2 - y1;
            gr.FillRectangle(br, xp, yp, xw, yh);
            gr.DrawRectangle(pen, xp, yp, xw, yh);

            //文字表示
            sz = gr.MeasureString(text, ft);
            xp = x1 + MDLeft + (x2 - x1) / 2 - sz.Width / 2;
            yp = y1 + MDTop + (y2 - y1) / 2 - sz.Height / 2;
            gr.DrawString(text, ft, brString, xp, yp);
                       
        }
        /// <summary>
        /// Unlike the other box helpers, the box height here is the measured text height rather
        /// than y2 - y1, and the text sits at the box's top-left corner.
        /// </summary>
        static private void MBoxfPrintLeftTop(Color col, float x1, float y1, float x2, float y2, Font ft, Color coltext, string text)
        {
            //背景矩形
            Brush br = new SolidBrush(col);
            Brush brString = new SolidBrush(coltext);
            Pen pen = new Pen(Color.Black, LINE_N);
            SizeF sz = new SizeF();

            float xp, yp, xw, yh;
            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            xw = x2 - x1;
            yh = y2 - y1;

            //文字表示
            sz = gr.MeasureString(text, ft);

            //背景矩形
            gr.FillRectangle(br, xp, yp, xw, sz.Height);
            gr.DrawRectangle(pen, xp, yp, xw, sz.Height);

            //文字表示
            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            gr.DrawString(text, ft, brString, xp, yp);
        }

        /// <summary>
        /// Centres text in the given area without drawing any background or outline.
        /// </summary>
        static private void MBoxPrintCT(float x1, float y1, float x2, float y2, Font ft, Color coltext, string text)
        {
            Brush brString = new SolidBrush(coltext);
            SizeF sz = new SizeF();

            float xp, yp, xw, yh;

            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            xw = x2 - x1;
            yh = y2 - y1;

            //文字表示
            sz = gr.MeasureString(text, ft);
            xp = x1 + MDLeft + (x2 - x1) / 2 - sz.Width / 2;
            yp = y1 + MDTop + (y2 - y1) / 2 - sz.Height / 2;
            gr.DrawString(text, ft, brString, xp, yp);
        }

        /// <summary>
        /// Passing the RectangleF to DrawString lays the text out from the box's top-left corner,
        /// wraps it at the box width and clips it at the box edges; the header uses this for the
        /// title field.
        /// </summary>
        static private void MBoxfPrintRect(Color col, float x1, float y1, float x2, float y2, Font ft, Color coltext, string text)
        {
            //背景矩形
            Brush br = new SolidBrush(col);
            Brush brString = new SolidBrush(coltext);
            Pen pen = new Pen(Color.Black, LINE_N);
            SizeF sz = new SizeF();

            float xp, yp, xw, yh;
            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            xw = x2 - x1;
            yh = y2 - y1;

            // One rectangle, already shifted by the margins, serves as both the fill area and the
            // text layout area.
            RectangleF xRect = new RectangleF(xp, yp, xw, yh);

            gr.FillRectangle(br, xRect);
            gr.DrawRectangle(pen, xp, yp, xw, yh);


            //文字表示
            sz = gr.MeasureString(text, ft);
            xp = x1 + MDLeft + (x2 - x1) / 2 - sz.Width / 2;
            yp = y1 + MDTop + (y2 - y1) / 2 - sz.Height / 2;
            gr.DrawString(text, ft, brString, xRect);

        }
        /// <summary>
        /// Same as MBoxfPrintRect but without an outline; DrawFrame uses it for legend names, so
        /// stacked entries show no borders between them.
        /// </summary>
        static private void MBoxfPrintRectNoFrame(Color col, float x1, float y1, float x2, float y2, Font ft, Color coltext, string text)
        {
            //背景矩形
            Brush br = new SolidBrush(col);
            Brush brString = new SolidBrush(coltext);
            Pen pen = new Pen(Color.Black, LINE_N);
            SizeF sz = new SizeF();

            float xp, yp, xw, yh;
            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            xw = x2 - x1;
            yh = y2 - y1;

            RectangleF xRect = new RectangleF(xp, yp, xw, yh);

            gr.FillRectangle(br, xRect);

            //文字表示
            sz = gr.MeasureString(text, ft);
            xp = x1 + MDLeft + (x2 - x1) / 2 - sz.Width / 2;
            yp = y1 + MDTop + (y2 - y1) / 2 - sz.Height / 2;
            gr.DrawString(text, ft, brString, xRect);

        }

        /// <summary>
        /// Two centred lines: the bottom edge of text1 and the top edge of text2 both meet the
        /// box's vertical centre.
        /// </summary>
        static private void MBoxfPrintCT2(Color col, float x1, float y1, float x2, float y2, Font ft, Color coltext, string text1, string text2)
        {
            //背景矩形
            Brush br = new SolidBrush(col);
            Brush brString = new SolidBrush(coltext);
            Pen pen = new Pen(Color.Black, LINE_N);
            SizeF sz = new SizeF();

            float xp, yp, xw, yh;
            xp = x1 + MDLeft;
            yp = y1 + MDTop;
            xw = x2 - x1;
            yh = y2 - y1;
            gr.FillRectangle(br, xp, yp, xw, yh);
            gr.DrawRectangle(pen, xp, yp, xw, yh);

            //文字表示
            sz = gr.MeasureString(text1, ft);
            xp = x1 + MDLeft + (x2 - x1) / 2 - sz.Width / 2;
            // Subtracting the full text height, not half of it, places text1 just above the centre
            // line.
            yp = y1 + MDTop + (y2 - y1) / 2 - sz.Height ;
            gr.DrawString(text1, ft, brString, xp, yp);

            sz = gr.MeasureString(text2, ft);
            xp = x1 + MDLeft + (x2 - x1) / 2 - sz.Width / 2;
            yp = y1 + MDTop + (y2 - y1) / 2;
            gr.DrawString(text2, ft, brString, xp, yp);

        }

        /// <summary>
        /// Fills the pie, then outlines it; angles are in degrees, measured clockwise from the
        /// positive x axis as GDI+ defines them.
        /// </summary>
        static private void MPieF(Color col, Color fcol, float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            Brush br = new SolidBrush(fcol);
            Pen pen = new Pen(col, LINE_N);
            gr.FillPie(br, MDLeft + x , MDTop + y , width, height, startAngle, sweepAngle);
            gr.DrawPie(pen, MDLeft + x , MDTop + y , width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Shifts the margin-relative rectangle into page coordinates so the clip matches what the
        /// M* helpers draw. DrawData clips to its cell this way, and MResetClip lifts the clip
        /// afterwards.
        /// </summary>
        static private void MSetClip(RectangleF grRect)
        {
            RectangleF g1 = new RectangleF(grRect.Left + MDLeft, grRect.Top + MDTop, grRect.Width, grRect.Height);

            gr.SetClip(g1);
        }

        static private void MResetClip()
        {
            gr.ResetClip();
        }


        //外部関数

        static public string GetGridValueText(int gPanelNo, int grcno, int cgHandle, GraphDef.enumGridClass gridno, int index, Boolean uniton)
        {
            // Returns the label for grid line index on one axis. Linear axes give base + div ×
            // index, formatted with the axis digit count. Log axes give 10 to the power (index +
            // log base); example: LgLogBaseValue -3 and index 2 give 10^-1 = 0.1. When uniton is
            // true the axis unit symbol is appended, and an axis value outside the three handled
            // cases returns "".
            string ret;
            double fval;

            ret = "";
            switch (gridno)
            {
                case GraphDef.enumGridClass.Left:
                    if (GraphCom.GraphConfig[gPanelNo, grcno].LgMode == GraphDef.enumGridMode.Linear)
                    {
                        fval = GraphCom.GraphConfig[gPanelNo, grcno].LgLinearBaseValue + GraphCom.GraphConfig[gPanelNo, grcno].LgLinearDivValue * index;
                        ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].LgLineaDrawDigits);
                    }
                    else
                    {
                        // index is reused as the decade exponent; int is passed by value, so the
                        // change stays local.
                        index = index + GraphCom.GraphConfig[gPanelNo, grcno].LgLogBaseValue;
                        fval = Math.Pow(10, index);
                        ret = MyCsBase.FloatToLogStr((int)GraphCom.GraphConfig[gPanelNo, grcno].LgLogDrawStyle, fval);
                    }

                    if (uniton == true)
                    {
                        ret = ret + MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].LgUnit, GraphCom.GraphConfig[gPanelNo, grcno].LgUnitSymbol);
                    }
                    break;

                // The right axis mirrors the left one, using the Rg* settings.
                case GraphDef.enumGridClass.Right:
                    if (GraphCom.GraphConfig[gPanelNo, grcno].RgMode == GraphDef.enumGridMode.Linear)
                    {
                        fval = GraphCom.GraphConfig[gPanelNo, grcno].RgLinearBaseValue + GraphCom.GraphConfig[gPanelNo, grcno].RgLinearDivValue * index;
                        ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].RgLineaDrawDigits);
                    }
                    else
                    {
                        index = index + GraphCom.GraphConfig[gPanelNo, grcno].RgLogBaseValue;
                        fval = Math.Pow(10, index);
                        ret = MyCsBase.FloatToLogStr((int)GraphCom.GraphConfig[gPanelNo, grcno].RgLogDrawStyle, fval);
                    }

                    if (uniton == true)
                    {
                        ret = ret + MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].RgUnit, GraphCom.GraphConfig[gPanelNo, grcno].RgUnitSymbol);
                    }
                    break;

                // The bottom axis reads the graph's Bg* settings, while the printed page scale
                // takes its labels from GetBottomGridValueText instead.
                case GraphDef.enumGridClass.Bottom:
                    if (GraphCom.GraphConfig[gPanelNo, grcno].BgMode == GraphDef.enumGridMode.Linear)
                    {
                        fval = GraphCom.GraphConfig[gPanelNo, grcno].BgLinearBaseValue + GraphCom.GraphConfig[gPanelNo, grcno].BgLinearDivValue * index;
                        ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].BgLineaDrawDigits);
                    }
                    else
                    {
                        index = index + GraphCom.GraphConfig[gPanelNo, grcno].BgLogBaseValue;
                        fval = Math.Pow(10, index);
                        ret = MyCsBase.FloatToLogStr((int)GraphCom.GraphConfig[gPanelNo, grcno].BgLogDrawStyle, fval);
                    }

                    if (uniton == true)
                    {
                        ret = ret + MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].BgUnit, GraphCom.GraphConfig[gPanelNo, grcno].BgUnitSymbol);
                    }
                    break;
            }
            return ret;
        }

        static public string GetGridDivText(int gPanelNo, int grcno, int cgHandle, GraphDef.enumGridClass gridno)
        {
            // Builds the value-per-division caption for one axis. Left always gets one, Right only
            // when RgEnabled is true. Bottom gets value plus unit when BgType is Unit, otherwise a
            // date-time pitch name. The suffixes /divL, /divR and /div tell the axes apart.
            string ret;
            double fval;

            switch (gridno)
            {
                case GraphDef.enumGridClass.Left:
                    fval = GraphCom.GraphConfig[gPanelNo, grcno].LgLinearDivValue;
                    ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].LgLineaDrawDigits);
                    ret = ret + MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].LgUnit, GraphCom.GraphConfig[gPanelNo, grcno].LgUnitSymbol) + "/divL";
                    break;

                case GraphDef.enumGridClass.Right:
                    if (GraphCom.GraphConfig[gPanelNo, grcno].RgEnabled == true)
                    {
                        fval = GraphCom.GraphConfig[gPanelNo, grcno].RgLinearDivValue;
                        ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].RgLineaDrawDigits);
                        ret = ret + MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].RgUnit, GraphCom.GraphConfig[gPanelNo, grcno].RgUnitSymbol) + "/divR";
                    }
                    else
                    {
                        ret = "";
                    }
                    break;

                case GraphDef.enumGridClass.Bottom:
                    if (GraphCom.GraphConfig[gPanelNo, grcno].BgType == GraphDef.enumGridType.Unit)
                    {
                        fval = GraphCom.GraphConfig[gPanelNo, grcno].BgLinearDivValue;
                        ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].BgLineaDrawDigits);
                        ret = ret + MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].BgUnit, GraphCom.GraphConfig[gPanelNo, grcno].BgUnitSymbol) + "/div";
                    }
                    else
                    {
                        ret = MyCsBase.GetDateTimeDivName(GraphCom.GraphConfig[gPanelNo, grcno].BgDateTimeDiv) + "/div";
                    }
                    break;

                default:
                    ret = "";
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Draws one page for dataset dsHandle, using its first graph panel and its channel group.
        /// Cells fill a YNum × XNum grid row by row, and grcno counts them in that order, so cell k
        /// uses GraphConfig[gPanelNo, k]. PageCurrent is read here but never changed.
        /// </summary>
        static public void PrintGraph(int dsHandle, PrintPageEventArgs e)
        {
            RectangleF ma;

            float x1, y1, x2, y2, HT, ySpace;
            int ix, iy, grcno;
            RectangleF GrRect;
            float gtop;

            int gPanelNo = clsDataset.Datasets[dsHandle].GpanelHandle[0];
            int cgHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;


            // Every helper draws and measures through this shared Graphics, so it must be set
            // before DrawHeader measures text.
            gr = e.Graphics;

            gr.PageUnit = GraphicsUnit.Millimeter;

            //マージン

            ma = e.PageSettings.PrintableArea;
            // PrintableArea is multiplied by 0.254 to turn hundredths of an inch into millimetres,
            // e.g. 827 becomes 210.06 mm. In landscape the code swaps the width and height before
            // converting.
            if (e.PageSettings.Landscape == true)
            {
                PageWidthMM = ma.Height * 0.254f;
                PageHeightMM = ma.Width * 0.254f;
            }
            else
            {
                PageWidthMM = ma.Width * 0.254F;
                PageHeightMM = ma.Height * 0.254f;
            }

            // 10 mm margins on every side; for example, a 210 mm wide page leaves MDWidth at 190.
            MDLeft = 10;
            MDWidth = PageWidthMM - MDLeft * 2;
            MDTop = 10;
            MDHeight = PageHeightMM - MDTop * 2;


            // Overrides the 0.3 initial value for every line drawn on this page and on later
            // pages.
            LINE_N = 0.2f;
            GRP_GRID_LEN = 3f;   //グリッド突出 mm
            GRP_GRID_SP = 1f;    //グリッド文字　余白 mm

            //ヘッダーの表示 HT＝タイトルなどヘッダーサイズ
            HT = DrawHeader(dsHandle, false);

            //全体のサイズを HT改め
            ySpace = 15;

            // Row height for the graphs: the drawable height minus the header and the 15 mm
            // time-scale strip, split evenly over YNum rows. Example: MDHeight 277, HT 12 and two
            // rows give (277 - 12 - 15) / 2 = 125 mm.
            gtop = (MDHeight - HT - ySpace) / GraphCom.GPanelConfig[gPanelNo].YNum;

            //グラフ画面刷新
            x1 = 45;
            // x2 starts at the right margin, so the first GetGraphPageMax call sees the whole
            // width to the right of the 45 mm left strip that holds axis labels and legends.
            x2 = MDWidth;

            //1ページ当たりの data 数 設定
            if (PageInitial == false)
            {
                // Runs only on the first page; besides setting PageXdiv and PageMax it resets
                // PageCurrent to 0.
                GetGraphPageMax(cgHandle, gPanelNo, x2 - x1);
                PageInitial = true;
            }

            //x2 はもう一度計算し直し
            if (GraphCom.GraphConfig[gPanelNo, 0].BgType == GraphDef.enumGridType.Unit)
            {
                // x2 is narrowed so the plot spans exactly PageXdiv whole divisions of the
                // configured mm pitch. Example: 190 - 45 = 145 mm at a 10 mm pitch gives 14
                // divisions, so x2 = 45 + 140 = 185. Graph 0's BgType decides the x scale for all
                // cells.
                if (MsrChannel.GDataChannel[cgHandle].CgType == 0)
                {
                    x2 = x1 + PageXdiv * (float)(MsrFile.PrintConfig.TimeMmPitch);
                }
                else
                {
                    x2 = x1 + PageXdiv * (float)(MsrFile.PrintConfig.FrequencyMmPitch);
                }
            }
            else
            {
                x2 = x1 + PageXdiv * (float)(MsrFile.PrintConfig.DateTimeMmPitch);
            }

            // This second call does the drawing; the height HT from the earlier measuring call is
            // kept for the layout.
            DrawHeader(dsHandle, true);

            //グラフ描画
            grcno = 0;
            // Each column gets (x2 - x1) / XNum of the width, and DrawFrame and DrawData split
            // that width into PageXdiv divisions again.
            for (iy = 0; iy < GraphCom.GPanelConfig[gPanelNo].YNum; iy++)
            {
                for (ix = 0; ix < GraphCom.GPanelConfig[gPanelNo].XNum; ix++)
                {
                    y1 = HT + iy * gtop;
                    y2 = HT + iy * gtop + gtop;
                    GrRect = new RectangleF(x1 + ix * (x2 - x1) / GraphCom.GPanelConfig[gPanelNo].XNum, y1, (x2 - x1) / GraphCom.GPanelConfig[gPanelNo].XNum, y2 - y1);
                    // The frame and grid go first, so DrawData's traces are drawn over them.
                    DrawFrame(gPanelNo, grcno, cgHandle, GrRect);
                    DrawData(gPanelNo, grcno, cgHandle, GrRect);
                    grcno++;
                }
            }
            //x軸日付時刻グリッド
            y1 = HT + GraphCom.GPanelConfig[gPanelNo].YNum * gtop;
            // The shared x scale fills the 15 mm strip left out of gtop, below the last row; it
            // uses graph 0's settings and the full x1..x2 width.
            y2 = y1 + ySpace;
            GrRect = new RectangleF(x1, y1, x2 - x1, y2 - y1);
            DrawGraphTimeFrame(gPanelNo, 0, cgHandle, GrRect);

        }

        /// <summary>
        /// Lays out the header: a shaded key box and the title box in the first row, with the
        /// current date-time and page number right-aligned on the same row. With printOn false
        /// nothing is drawn, but the returned height is the same, so PrintGraph can size the rows
        /// before drawing.
        /// </summary>
        static public float DrawHeader(int dsHandle, Boolean printOn)
        {
            float x1, y1, x2, y2;
            string text;
            SizeF sz = new SizeF();

            float HT = 0;
            float YPKEY;
            float x, y, y0, YPOS, YKEY;
            float XpStart;
            float xp, yp, xw, yh;
            float rHt0, rWd, rHt1, rWd1, rWd2, yPos, rHtItem, rHtItemSp;
            int itemNum;

            YPKEY = 0;
            XpStart = 0;

            // Column positions are fractions of MDWidth: the key box spans 0 to 14 %, the value
            // box 15 % to 74 %.
            rWd = MDWidth * 0.14f;
            rWd1 = MDWidth * 0.15f;
            rWd2 = MDWidth * 0.59f;

            // Row pitch and box height come from the measured height of a sample string in ftItem.
            // Boxes are one text height tall and rows are 1.2 text heights apart.
            sz = gr.MeasureString("品目", ftItem);
            rHtItem = sz.Height*1.2f;
            rHtItemSp = sz.Height;

            itemNum = 0;
            text = "ファイル名";
            xp = XpStart;
            yp = YPKEY + itemNum * rHtItem;
            x2 = xp + rWd;
            y2 = YPKEY + itemNum * rHtItem + rHtItemSp;
            //左側キーのみ　ボックス色付き
            if (printOn == true)
            {
                MBoxfPrintCT(Color.OldLace, xp, yp, x2, y2, ftItem, Color.Black, text);
            }

            //右側データ
            text = MsrFile.PrintConfig.Title;
            xp = rWd1;
            yp = YPKEY + itemNum * rHtItem;
            x2 = xp + rWd2;
            y2 = YPKEY + itemNum * rHtItem + rHtItemSp;
            if (printOn == true)
            {
                // MBoxfPrintRect starts the title at the box's top-left corner and wraps or clips
                // it to the box width.
                MBoxfPrintRect(Color.White, xp, yp, x2, y2, ftItem, Color.Black, text);
            }
            // itemNum moves on, but the timestamp below keeps yp from the first row, so it shares
            // that row.
            itemNum++;

            //時刻表示
            SolidBrush br = new SolidBrush(Color.Black);

            // The page number is shown one-based; for example, PageCurrent 0 and PageMax 3 give
            // "Page:1/3".
            text = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " Page:"+ (PageCurrent + 1).ToString() + "/" + PageMax.ToString();
            sz = gr.MeasureString(text, ftItem);
            // Puts the right edge of the text on the right margin.
            xp = MDWidth - sz.Width;
            if (printOn == true)
            {
                MPrint(ftItem, br, xp, yp, text);
            }
            // Height reserved for the header: the bottom of the first row plus two more text
            // heights, three text heights in all; e.g. 4 mm text gives 12 mm.
            return y2 + rHtItemSp*2;

        }


        /// <summary>
        /// Draws one cell's background, dashed grid, y-axis labels (Graph-type cells only) and
        /// legend. Horizontal lines split the height into YDivNum parts. Vertical lines split the
        /// width into PageXdiv parts, matching DrawData and the bottom scale.
        /// </summary>
        static public void DrawFrame( int gPanelNo, int grcno, int cgHandle, RectangleF GrRect)
        {
            int n, ix;
            string text;
            Brush br0, br1, br;
            Pen pen0, pen1, pen;
            float x, y, x0, y0, x1, y1, width, height;
            float GridDivW, GridDivH;

            SizeF sz = new SizeF();


            width = GrRect.Width;
            height = GrRect.Height;

            Color gridColor = GraphCom.GraphConfig[gPanelNo, grcno].GridColor;
            Color backColor = GraphCom.GraphConfig[gPanelNo, grcno].BackColor;

            pen0 = new Pen(gridColor, LINE_N);
            pen1 = new Pen(Color.Black, LINE_N);
            br1 = new SolidBrush(gridColor);
            br0 = new SolidBrush(backColor);
            br = new SolidBrush(Color.Black);

            //backcolor
            MBoxf(backColor, GrRect.X, GrRect.Y, GrRect.X + GrRect.Width, GrRect.Y + GrRect.Height);
            // Redraws the border in the grid colour over the black outline MBoxf leaves.
            MBox(gridColor, LINE_N, GrRect.X, GrRect.Y, GrRect.X + GrRect.Width, GrRect.Y + GrRect.Height);

            //divline
            pen0.DashStyle = DashStyle.Dash;
            pen0.Width = LINE_N;
            for (n = 0; n < GraphCom.GraphConfig[gPanelNo, grcno].YDivNum; n++)
            {
                x1 = GrRect.Left;
                y1 = GrRect.Bottom - n * height / GraphCom.GraphConfig[gPanelNo, grcno].YDivNum;
                y0 = y1;
                x0 = GrRect.Right;

                if((GraphCom.GraphConfig[gPanelNo, grcno].GraphType == GraphDef.enumGraphType.Graph)
                    && (n == GraphCom.GraphConfig[gPanelNo, grcno].YDivNum/2))
                {
                    pen0.Width = LINE_N*2;
                }
                else
                {
                    pen0.Width = LINE_N;
                }
                if (n != 0)
                {
                    MLinePen(pen0, x1, y1, x0, y0);
                    pen0.Width = LINE_N;
                }
            }
            // Starts at n = 0, the left edge, and stops before the right edge; in Graph cells the
            // line at PageXdiv / 2 is drawn twice as wide.
            for (n = 0; n < PageXdiv; n++)
            {
                x0 = GrRect.Left + n * width / PageXdiv;
                y0 = GrRect.Top;
                y1 = GrRect.Bottom;

                if ((GraphCom.GraphConfig[gPanelNo, grcno].GraphType == GraphDef.enumGraphType.Graph)
                  && (n == PageXdiv / 2))
                {
                    pen0.Width = LINE_N * 2;
                }
                else
                {
                    pen0.Width = LINE_N;
                }
                MLinePen(pen0, x0, y0, x0, y1);
                // Restores the normal width so the next line starts from it.
                pen0.Width = LINE_N;

            }

            //y軸 title 
            switch (GraphCom.GraphConfig[gPanelNo, grcno].GraphType)
            {
                // Osc and Trend cells get no axis labels here.
                case GraphDef.enumGraphType.Osc:
                    break;
                    
                case GraphDef.enumGraphType.Trend:
                    break;

                case GraphDef.enumGraphType.Graph:
                    x0 = GrRect.Left;
                    // Runs YDivNum + 1 times: every grid line gets a tick, but the top value (n ==
                    // YDivNum) gets no label. x0 tracks the leftmost point drawn, so the unit text
                    // can be placed clear of both labels and ticks.
                    for (n = 0; n <= GraphCom.GraphConfig[gPanelNo, grcno].YDivNum; n++)
                    {
                        text = GetGridValueText(gPanelNo, grcno, cgHandle, GraphDef.enumGridClass.Left, n, false);
                        sz = gr.MeasureString(text, ftItem);

                        if (n < GraphCom.GraphConfig[gPanelNo, grcno].YDivNum)
                        {
                            // Puts the label's bottom edge on its grid line and its right edge one
                            // gap left of the border.
                            y = GrRect.Bottom - n * height / GraphCom.GraphConfig[gPanelNo, grcno].YDivNum - sz.Height;
                            x = GrRect.Left - sz.Width - GRP_GRID_SP;
                            MPrint(ftItem, br, x, y, text);
                            if (x < x0) x0 = x;
                        }
                        //グリッド線
                        y = GrRect.Bottom - n * height / GraphCom.GraphConfig[gPanelNo, grcno].YDivNum;
                        x1 = GrRect.Left - GRP_GRID_SP - GRP_GRID_LEN;
                        x = GrRect.Left - GRP_GRID_SP;

                        MLinePen(pen1, x1, y, x, y);
                        if (x1 < x0) x0 = x1;
                        
                    }
                    //左縦軸
                    y0 = GrRect.Top;
                    y1 = GrRect.Bottom;
                    x1 = GrRect.Left - GRP_GRID_SP;
                    x = GrRect.Left - GRP_GRID_SP;

                    // The axis line runs along the inner ends of the ticks, from the bottom to the
                    // top of the cell.
                    MLinePen(pen1, x1, y1, x, y0);

                    //単位表示
                    text = MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].LgUnit, GraphCom.GraphConfig[gPanelNo, grcno].LgUnitSymbol);
                    sz = gr.MeasureString(text, ftItem);
                    y = GrRect.Bottom - height / 2 - sz.Height / 2;
                    // The unit text ends 1 mm left of the leftmost label or tick and is centred on
                    // the cell height.
                    x = x0 - sz.Width - 1;
                    MPrint(ftItem, br, x, y, text);


                    //右
                    x0 = GrRect.Right;
                    // When enabled, the right axis mirrors the left one, except that x0 tracks the
                    // rightmost point drawn and the unit text starts at that point.
                    if (GraphCom.GraphConfig[gPanelNo, grcno].RgEnabled == true)
                    {
                        for (n = 0; n <= GraphCom.GraphConfig[gPanelNo, grcno].YDivNum; n++)
                        {
                            text = GetGridValueText(gPanelNo, grcno, cgHandle, GraphDef.enumGridClass.Right, n, false);
                            sz = gr.MeasureString(text, ftItem);

                            if (n < GraphCom.GraphConfig[gPanelNo, grcno].YDivNum)
                            {
                                y = GrRect.Bottom - n * height / GraphCom.GraphConfig[gPanelNo, grcno].YDivNum - sz.Height;
                                x = GrRect.Right + GRP_GRID_SP + 1;
                                MPrint(ftItem, br, x, y, text);
                                x+=sz.Width;
                                if (x > x0) x0 = x;
                            }
                            //グリッド線
                            y = GrRect.Bottom - n * height / GraphCom.GraphConfig[gPanelNo, grcno].YDivNum;
                            x = GrRect.Right + GRP_GRID_SP;
                            x1 = GrRect.Right + GRP_GRID_SP + GRP_GRID_LEN;

                            MLinePen(pen1, x, y, x1, y);
                            if (x1 > x0) x0 = x1;

                        }
                        //右縦軸
                        y0 = GrRect.Top;
                        y1 = GrRect.Bottom;
                        x1 = GrRect.Right + GRP_GRID_SP;
                        x = GrRect.Right + GRP_GRID_SP;

                        MLinePen(pen1, x1, y1, x, y0);

                        //単位表示
                        text = MsrUnit.GetSymbolName(cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].RgUnit, GraphCom.GraphConfig[gPanelNo, grcno].RgUnitSymbol);
                        sz = gr.MeasureString(text, ftItem);
                        y = GrRect.Bottom - height / 2 - sz.Height / 2;
                        x = x0 ;
                        MPrint(ftItem, br, x, y, text);
                    }
                    break;
                default:
                    break;
            }

            //凡例描画
            if (GraphCom.GraphConfig[gPanelNo, grcno].LegendEnable == true)
            {
                if (GraphCom.GraphConfig[gPanelNo, grcno].LegendPosMode == GraphDef.enumLegendPosMode.Inside)
                {
                    br = new SolidBrush(gridColor);
                }
                else
                {
                    br = new SolidBrush(Color.Black);
                }

                // Entries stack downward, starting GRAPH_SPACE below the cell top. x = 0 puts them
                // at the left margin, inside the 45 mm strip PrintGraph leaves to the left of the
                // plots.
                y = GrRect.Top + GRAPH_SPACE;

                for (n = 0; n < GraphCom.GraphConfig[gPanelNo, grcno].LgYChannelNum; n++)
                {
                    // LgYChannel maps legend position n to a data channel index for the name,
                    // while the line style comes from LChannnelDraw[n], indexed by position.
                    ix = GraphCom.GraphConfig[gPanelNo, grcno].LgYChannel[n];
                    text = MsrChannel.DataChannel[cgHandle, ix].Name;
                    sz = gr.MeasureString(text, ftItem);
                    x = 0;
                    
                    // Stops before an entry would reach past the cell's bottom, so a long list is
                    // cut short instead of running into the next row.
                    if ((y + sz.Height) > (GrRect.Top + GrRect.Height)) break;
                    // The name box is 27 mm wide. A 2 mm line sample follows it at mid-height of
                    // the text, in the channel's colour, width and dash style.
                    MBoxfPrintRectNoFrame(Color.White, x, y, x + 27, y + sz.Height, ftItem, Color.Black, text);
                    // LineSize is used as the pen width as it stands, whereas DrawData multiplies
                    // it by LINE_N.
                    pen = new Pen(GraphCom.GraphConfig[gPanelNo, grcno].LChannnelDraw[n].LineColor, GraphCom.GraphConfig[gPanelNo, grcno].LChannnelDraw[n].LineSize);
                    // The integer LineStyle is cast straight to the DashStyle enum value.
                    pen.DashStyle = (DashStyle)GraphCom.GraphConfig[gPanelNo, grcno].LChannnelDraw[n].LineStyle;
                    MLinePen(pen, x + 27, y + sz.Height / 2, x + 27 + 2, y + sz.Height / 2);
                    y += sz.Height;
                }
            }

        }
        /// <summary>
        /// Finds the range of sample indexes in channel datach that falls on the current page. It
        /// returns false, leaving dstart and dend unchanged, when the graph has X channels or the
        /// channel has no samples.
        /// </summary>
        static public Boolean GetDataChannelRangeByGraph(int gPanelNo, int grcno, int cgHandle, int datach, Boolean startlast, ref int dstart, ref int dend)
        {
            double div, div1, startlen, endlen;
            int start, end;

            if (GraphCom.GraphConfig[gPanelNo, grcno].BgXChannelNum > 0)
            {
                return false;
            }
            if (MsrChannel.DataChannel[cgHandle, datach].DataNum <= 0)
            {
                return false;
            }

            // div is the sample interval and div1 the print pitch per division, both passed
            // through GetDefValueFromSymbol. The page covers div1 × PageXdiv, starting at div1 ×
            // PageXdiv × PageCurrent.
            if (GraphCom.GraphConfig[gPanelNo, grcno].BgType == GraphDef.enumGridType.Unit)
            {
                if (MsrChannel.GDataChannel[cgHandle].CgType == 0)
                {
                    div = MsrUnit.GetDefValueFromSymbol(cgHandle, MsrChannel.GDataChannel[cgHandle].IntervalUnit, MsrChannel.GDataChannel[cgHandle].IntervalSymbol, MsrChannel.GDataChannel[cgHandle].Interval);
                    div1 = MsrUnit.GetDefValueFromSymbol(0, 4, MsrFile.PrintConfig.TimeUnit, MsrFile.PrintConfig.TimePitch);
                }
                else
                {
                    div = MsrUnit.GetDefValueFromSymbol(cgHandle, MsrChannel.GDataChannel[cgHandle].IntervalUnit, MsrChannel.GDataChannel[cgHandle].IntervalSymbol, MsrChannel.GDataChannel[cgHandle].Interval);
                    div1 = MsrUnit.GetDefValueFromSymbol(0, 3, MsrFile.PrintConfig.FrequencyUnit, MsrFile.PrintConfig.FrequencyPitch);
                }

                startlen = div1 * PageCurrent * PageXdiv;
                endlen = startlen + div1 * PageXdiv;

                // Floor and ceiling widen the range to whole samples at both ends. Example:
                // interval 0.001, pitch 0.1, PageXdiv 10 and page 2 give startlen 2 and endlen 3,
                // so samples 2000 to 3000.
                start = MyCsBase.ToInt(Math.Floor(startlen / div));
                end = MyCsBase.ToInt(Math.Ceiling(endlen / div));
            }
            else
            {
                div = MsrUnit.GetDefValueFromSymbol(cgHandle, MsrChannel.GDataChannel[cgHandle].IntervalUnit, MsrChannel.GDataChannel[cgHandle].IntervalSymbol, MsrChannel.GDataChannel[cgHandle].Interval);
                // The date-time pitch is taken directly in seconds, with no unit lookup.
                div1 = MsrFile.PrintConfig.DateTimePitchSec;

                startlen = div1 * PageCurrent * PageXdiv;
                endlen = startlen + div1 * PageXdiv;

                start = MyCsBase.ToInt(Math.Floor(startlen / div));
                end = MyCsBase.ToInt(Math.Ceiling(endlen / div));
            }

            // With startlast true, the incoming dstart acts as a lower bound, so the range never
            // starts before a point the caller has already reached.
            if(startlast==true)
            {
                if(start < dstart)
                {
                    start = dstart;
                }
            }
            
            // Both ends pass through GetClipDataInt with bounds 0 and DataNum - 1, the channel's
            // valid index range.
            dstart = MyCsBase.GetClipDataInt(0, start, MsrChannel.DataChannel[cgHandle, datach].DataNum - 1);
            dend = MyCsBase.GetClipDataInt(0, end, MsrChannel.DataChannel[cgHandle, datach].DataNum - 1);

            return true;
        }

        /// <summary>
        /// Turns sample dno of channel datachY into a position inside a cell the size of grt: x
        /// from the cell's left edge, y upward from its bottom edge (DrawData flips y). Positions
        /// outside the cell are not limited; DrawData's clip hides them. Returns false for a
        /// channel index outside 0..95, a channel whose DataType is None, or a value of zero or
        /// less on a log axis.
        /// </summary>
        static public Boolean GetDataChannelGraphAxis(int gPanelNo, int grcno, int cgHandle, GraphDef.enumGridClass grid, int datachY, int dno, RectangleF grt, ref float x, ref float y)
        {

            double div, div1, startlen;
            double value, baseval;
            GraphDef.enumGridMode mode;
            double width = grt.Width;
            double height = grt.Height;

            //チャンネル確認
            if ((datachY < 0) || (datachY >= 96)) return false;
            if (MsrChannel.DataChannel[cgHandle, datachY].DataType == MsrChannel.enumDataType.None) return false;

            double gXVal = 0;
            double gYVal = 0;
            MsrChannel.GetChannelData(cgHandle, datachY, dno, ref gXVal, ref gYVal);

            int unit = 0;
            int unitsym = 0;
            mode = GraphDef.enumGridMode.Linear;
            int base10;

            mode = GraphCom.GraphConfig[gPanelNo, grcno].LgMode;
            unit = GraphCom.GraphConfig[gPanelNo, grcno].LgUnit;
            unitsym = GraphCom.GraphConfig[gPanelNo, grcno].LgUnitSymbol;
            //線形時
            base10 = GraphCom.GraphConfig[gPanelNo, grcno].LgLogBaseValue;
            baseval = GraphCom.GraphConfig[gPanelNo, grcno].LgLinearBaseValue;
            div = GraphCom.GraphConfig[gPanelNo, grcno].LgLinearDivValue;
            // The full Y span is div × YDivNum from baseval. For example, base -5 with 1/div over
            // 10 divisions maps 0 to half the height. In log mode each division is one decade
            // from LgLogBaseValue.
            div1 = div * GraphCom.GraphConfig[gPanelNo, grcno].YDivNum;
            // The sample's y value goes through GetSymbolValueFromDef with the left axis unit and
            // symbol, so it is scaled against baseval and div in the same terms as the axis
            // labels.
            value = MsrUnit.GetSymbolValueFromDef(cgHandle, unit, unitsym, gYVal);
            if (mode == GraphDef.enumGridMode.Linear)
            {
                y = (float)(((value - baseval) / div1 * height));
            }
            else
            {
                // Log10 is undefined for zero or negative values, so such a sample is reported as
                // not plottable, and DrawData breaks the line there.
                if (value <= 0) return false;
                // Each division is one decade. Example: value 100, LgLogBaseValue 0, YDivNum 4 and
                // height 40 give (2 - 0) / 4 × 40 = 20, halfway up the cell.
                y = (float)((Math.Log10(value) - base10) / GraphCom.GraphConfig[gPanelNo, grcno].YDivNum * height);
            }

            if (GraphCom.GraphConfig[gPanelNo, grcno].BgType == GraphDef.enumGridType.Unit)
            {
                if (MsrChannel.GDataChannel[cgHandle].CgType == 0)
                {
                    //Time
                    mode = GraphCom.GraphConfig[gPanelNo, grcno].BgMode;
                    unit = 4;
                    unitsym = MsrFile.PrintConfig.TimeUnit;

                    startlen = MsrFile.PrintConfig.TimePitch;
                    // Page start and page span in print pitch units. With pitch 0.1, PageXdiv 10
                    // and page 2, baseval is 2 and div1 is 1, so a sample at 2.25 lands a quarter
                    // of the width from the left edge.
                    baseval = startlen * PageXdiv * PageCurrent;
                    div = MsrFile.PrintConfig.TimePitch;
                    div1 = div * PageXdiv;

                    value = MsrUnit.GetSymbolValueFromDef(cgHandle, unit, unitsym, gXVal);
                    x = (float)(((value - baseval) / div1 * width));

                }
                else
                {
                    //Frq
                    mode = GraphCom.GraphConfig[gPanelNo, grcno].BgMode;
                    unit = 3;
                    unitsym = MsrFile.PrintConfig.FrequencyUnit;
                    startlen = MsrFile.PrintConfig.FrequencyPitch;
                    baseval = startlen * PageXdiv * PageCurrent;
                    div = MsrFile.PrintConfig.FrequencyPitch;
                    div1 = div * PageXdiv;

                    value = MsrUnit.GetSymbolValueFromDef(cgHandle, unit, unitsym, gXVal);
                    x = (float)(((value - baseval)/ div1 * width));
                }
            }
            else
            {
                //DateTime
                double dataTimeSec;
                DateTime startTime = MsrChannel.GDataChannel[cgHandle].StartTime;
                DateTime baseTime;
                DateTime assign;
                TimeSpan ts;
                string dt1 = MyCsBase.GetDateTimeStringNoMsec(startTime);
                // The start time goes through the same MyCsBase string round trip as in
                // GetGraphPageMax, so page boundaries here and the page count there share one
                // origin.
                startTime = MyCsBase.GetDateTimeFromString(dt1);

                startlen = MsrFile.PrintConfig.DateTimePitchSec;
                dataTimeSec = startlen * PageXdiv * PageCurrent;
                baseTime = startTime.AddSeconds(dataTimeSec);

                MsrChannel.GetChannelXDateTime(cgHandle, dno, out assign);

                div1 = startlen * PageXdiv;

                ts = (assign - baseTime);

                // Seconds from the page start, divided by the page span in seconds. Example: pitch
                // 60 s, PageXdiv 10 and page 1 put baseTime at start + 600 s, and a sample 150 s
                // after that maps to 150 / 600, a quarter of the width.
                x = (float)((ts.TotalSeconds) / div1 * width);
            }

            return true;
        }

        /// <summary>
        /// Draws each left-axis channel of the cell as a polyline clipped to the cell. Consecutive
        /// plottable samples are joined. A sample that cannot be plotted, or a draw call that
        /// throws, breaks the line, so no segment bridges the gap.
        /// </summary>
        static public void DrawData(int gPanelNo, int grcno, int cgHandle, RectangleF GrRect)
        {
            int n, ix;
            float x0, y0, x1, y1, width, height;
            Boolean plotOn;

            Color gridColor = GraphCom.GraphConfig[gPanelNo, grcno].GridColor;
            Color backColor = GraphCom.GraphConfig[gPanelNo, grcno].BackColor;

            Pen pen0 = new Pen(gridColor, 1);
            Pen pen1 = new Pen(Color.Black, 1);
            Brush br1 = new SolidBrush(gridColor);
            Brush br0 = new SolidBrush(backColor);
            Brush br = new SolidBrush(Color.Black);
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.DirectionVertical;

            width = GrRect.Right - GrRect.Left;
            height = GrRect.Bottom - GrRect.Top;

            //クリップ
            MSetClip(GrRect);

            int dch0, dch1;

            dch0 = -1;
            dch1 = -1;

            for (n = 0; n < GraphCom.GraphConfig[gPanelNo, grcno].LgYChannelNum; n++)
            {

                //------------ 線描画 カレントch色
                pen0 = new Pen(GraphCom.GraphConfig[gPanelNo, grcno].LChannnelDraw[n].LineColor ,GraphCom.GraphConfig[gPanelNo, grcno].LChannnelDraw[n].LineSize * LINE_N);
                pen0.DashStyle = (DashStyle)GraphCom.GraphConfig[gPanelNo, grcno].LChannnelDraw[n].LineStyle;

                //データ読み込み範囲取得
                dch0 = 0;
                dch1 = 0;

                // startlast is false, so the dch0 and dch1 values set just above do not limit the
                // range.
                plotOn = GetDataChannelRangeByGraph(gPanelNo, grcno, cgHandle, GraphCom.GraphConfig[gPanelNo, grcno].LgYChannel[n], false, ref dch0, ref dch1);
                if (plotOn == false) continue;

                Boolean penUp = false;
                float xp0 = 0;
                float yp0 = 0;

                //-length /2 をいれとかないと　グラフ崩れる
                if (dch0 > 0) dch0--;

                float xp, yp;

                // Starting one sample before the page's first sample lets the first segment come
                // in from left of the cell, where the clip trims it, so the trace reaches the left
                // edge.
                for (ix = dch0; ix <= dch1; ix++)
                {
                    xp = 0;
                    yp = 0;
                    if (GetDataChannelGraphAxis(gPanelNo, grcno, cgHandle, GraphDef.enumGridClass.Left, GraphCom.GraphConfig[gPanelNo, grcno].LgYChannel[n], ix, GrRect, ref xp, ref yp))
                    {
                        // penUp true means the previous sample was plottable, so a segment is
                        // drawn from it to this one. The first plottable sample after a gap only
                        // records the start point.
                        if (penUp == true)
                        {
                            x0 = GrRect.Left + xp0;
                            // y is flipped because GetDataChannelGraphAxis measures upward from
                            // the cell bottom, while page y grows downward.
                            y0 = GrRect.Top + GrRect.Height - yp0;
                            x1 = GrRect.Left + xp;
                            y1 = GrRect.Top + GrRect.Height - yp;
                            try
                            {
                                MLinePen(pen0, x0, y0, x1, y1);
                            }
                            catch
                            {
                                // After a failed draw this sample still becomes the previous
                                // point, but penUp is false, so the next plottable sample starts a
                                // new line instead of joining it.
                                penUp = false;
                            }
                        }
                        else
                        {
                            penUp = true;
                        }
                        xp0 = xp;
                        yp0 = yp;
                    }
                    else
                    {
                        // A sample that cannot be plotted ends the current line; the next
                        // plottable one only sets a new start.
                        penUp = false;
                        continue;
                    }
                }
            }

            // Lifts the clip so the next cell's frame and the time scale can draw outside this
            // cell.
            MResetClip();
        }

        /// <summary>
        /// Value at bottom tick index on the current page: pitch × (PageXdiv × PageCurrent +
        /// index). Example: pitch 0.5, PageXdiv 20, page 1 and index 3 give 10 + 1.5 = 11.5. CgType
        /// selects the time or frequency pitch, and the unit comes from the print settings.
        /// </summary>
        static public string GetBottomGridValueText(int gPanelNo, int grcno, int cgHandle, int index, Boolean uniton)
        {
            string ret;
            double fval;

            if (MsrChannel.GDataChannel[cgHandle].CgType == 0)
            {
                fval = MsrFile.PrintConfig.TimePitch;
                fval = fval * PageXdiv * PageCurrent + fval * index;
                ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].BgLineaDrawDigits);

                if (uniton == true)
                {
                    ret += MsrUnit.GetSymbolName(0, 4, MsrFile.PrintConfig.TimeUnit);
                }
            }
            else
            {
                fval = MsrFile.PrintConfig.FrequencyPitch;
                fval = fval * PageXdiv * PageCurrent + fval * index;
                ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].BgLineaDrawDigits);

                if (uniton == true)
                {
                    ret += MsrUnit.GetSymbolName(0, 3, MsrFile.PrintConfig.FrequencyUnit);
                }
            }
            return ret;
        }

        /// <summary>
        /// Date and time at bottom tick index: start time plus DateTimePitchSec × (PageXdiv ×
        /// PageCurrent + index) seconds. Example: 60 s pitch, PageXdiv 10, page 1 and index 2 give
        /// 720 s after the start. The result is split into a date line and a time line for the
        /// two-row scale.
        /// </summary>
        static public void GetBottomGridDateTimeText(int cgHandle, int index, out string text1, out string text2)
        {
            DateTime startTime = MsrChannel.GDataChannel[cgHandle].StartTime;
            DateTime ddt;
            double dataTimeSec;

            dataTimeSec = MsrFile.PrintConfig.DateTimePitchSec;
            dataTimeSec = dataTimeSec * PageXdiv * PageCurrent + dataTimeSec * index;
            ddt = startTime.AddSeconds(dataTimeSec);

            text1 = ddt.ToString("yyyy/MM/dd");
            text2 = ddt.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Caption text: the print pitch with its unit and "/div", chosen by CgType the same way as
        /// in GetBottomGridValueText.
        /// </summary>
        static public string GetBottomGridDivText(int gPanelNo, int grcno, int cgHandle)
        {

            string ret;
            double fval;

            if (MsrChannel.GDataChannel[cgHandle].CgType == 0)
            {
                fval = MsrFile.PrintConfig.TimePitch;
                ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].BgLineaDrawDigits);
                ret = ret + MsrUnit.GetSymbolName(0, 4, MsrFile.PrintConfig.TimeUnit) + "/div";
            }
            else
            {
                fval = MsrFile.PrintConfig.FrequencyPitch;
                ret = MyCsBase.GetFloatString(fval, GraphCom.GraphConfig[gPanelNo, grcno].BgLineaDrawDigits);
                ret = ret + MsrUnit.GetSymbolName(0, 3, MsrFile.PrintConfig.FrequencyUnit) + "/div";
            }
            return ret;
        }


        /// <summary>
        /// Draws the shared x scale below the cells: a baseline, PageXdiv + 1 evenly spaced ticks
        /// over GrRect, a label centred under each tick, and an axis caption centred below the
        /// labels.
        /// </summary>
        static public void DrawGraphTimeFrame(int gPanelNo, int grcno, int cgHandle, RectangleF GrRect)
        {
            int n;
            string text, text1, text2;
            Brush br0, br1, br;
            Pen pen0, pen1;
            float x1, y1, x0, y0;

            float width, height;
            SizeF sz = new SizeF();
            SizeF sz1 = new SizeF();
            SizeF sz2 = new SizeF();

            width = GrRect.Right - GrRect.Left;
            height = GrRect.Bottom - GrRect.Top;

            Color gridColor = GraphCom.GraphConfig[gPanelNo, grcno].GridColor;
            Color backColor = Color.White;

            
            pen0 = new Pen(gridColor, LINE_N);
            pen1 = new Pen(Color.Black, LINE_N);
            br1 = new SolidBrush(gridColor);
            br0 = new SolidBrush(backColor);
            br = new SolidBrush(Color.Black);

            // 日付グリッド
            y1 = GrRect.Top + GRP_GRID_SP;
            x1 = GrRect.Left;
            x0 = GrRect.Right;

            // The baseline sits one gap below the top of the strip.
            MLinePen(pen1, x1, y1, x0, y1);

            if (GraphCom.GraphConfig[gPanelNo, grcno].BgType == GraphDef.enumGridType.Unit)
            {

                // Ticks and labels run from 0 to PageXdiv inclusive, so both ends of the span are
                // labelled; e.g. 140 mm of width with 14 divisions puts a tick every 10 mm.
                for (n = 0; n <= PageXdiv; n++)
                {
                    //数値

                    text = GetBottomGridValueText(gPanelNo, grcno, cgHandle, n, false);
                    sz = gr.MeasureString(text, ftItem);
                    if (n == PageXdiv)
                    {
                        // Labels start 1 mm below the tick ends and are centred on the tick's x.
                        y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + 1;
                        x1 = GrRect.Left + n * width / PageXdiv - sz.Width / 2;
                        MPrint(ftItem, br, x1, y1, text);
                    }
                    else
                    {
                        y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + 1;
                        x1 = GrRect.Left + n * width / PageXdiv - sz.Width / 2;
                        MPrint(ftItem, br, x1, y1, text);
                    }

                    y1 = GrRect.Top + GRP_GRID_SP;
                    x1 = GrRect.Left + n * width / PageXdiv;
                    y0 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN;
                    MLinePen(pen1, x1, y1, x1, y0);
                }

                //単位表示
                text = MsrUnit.GetSymbolName(0, GraphCom.GraphConfig[gPanelNo, grcno].BgUnit, GraphCom.GraphConfig[gPanelNo, grcno].BgUnitSymbol);
                // The caption reads as graph 0's bottom-axis unit symbol followed by the print
                // pitch per division in parentheses.
                text += "(" + GetBottomGridDivText(gPanelNo, grcno, cgHandle) + ")";

                sz = gr.MeasureString(text, ftItem);
                x1 = GrRect.Left + width / 2 - sz.Width / 2;
                // The caption's top sits one text height plus 3 mm below the tick ends, which
                // clears the label row starting 1 mm below them.
                y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + sz.Height + 3;
                MPrint(ftItem, br, x1, y1, text);
            }
            else
            {
                //日付表示

                for (n = 0; n <= PageXdiv; n++)
                {
                    //数値
                    GetBottomGridDateTimeText(cgHandle, n, out text1, out text2);
                    // Date-time labels use the smaller ftItem2, with the date stacked over the
                    // time under each tick.
                    sz1 = gr.MeasureString(text1, ftItem2);
                    sz2 = gr.MeasureString(text2, ftItem2);

                    if (n == PageXdiv)
                    {
                        y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + 1;
                        x1 = GrRect.Left + n * width / PageXdiv - sz1.Width / 2;
                        MPrint(ftItem2, br, x1, y1, text1);

                        y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + 1 + sz1.Height;
                        x1 = GrRect.Left + n * width / PageXdiv - sz2.Width / 2;
                        MPrint(ftItem2, br, x1, y1, text2);
                    }
                    else
                    {
                        y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + 1;
                        x1 = GrRect.Left + n * width / PageXdiv - sz1.Width / 2;
                        MPrint(ftItem2, br, x1, y1, text1);

                        y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + 1 + sz1.Height;
                        x1 = GrRect.Left + n * width / PageXdiv - sz2.Width / 2;
                        MPrint(ftItem2, br, x1, y1, text2);
                    }

                    y1 = GrRect.Top + GRP_GRID_SP;
                    x1 = GrRect.Left + n * width / PageXdiv;
                    y0 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN;
                    MLinePen(pen1, x1, y1, x1, y0);
                }

                //単位表示
                text = "Datetime(" + MyCsBase.GetDateTimeDivName(MsrFile.PrintConfig.DateTimePitchIndex) + ")";
                sz = gr.MeasureString(text, ftItem);
                x1 = GrRect.Left + width / 2 - sz.Width / 2;
                // sz1 and sz2 still hold the sizes from the last tick, so the caption clears both
                // label lines.
                y1 = GrRect.Top + GRP_GRID_SP + GRP_GRID_LEN + sz1.Height + sz2.Height + 3;
                MPrint(ftItem, br, x1, y1, text);
            }
        }

        /// <summary>
        /// Fixes the page layout for a print job. PageXdiv is the number of whole mm pitches that
        /// fit in grwd. PageMax is the number of pages of PageXdiv divisions needed to cover
        /// channel 0 from zero (or from the start time) to its last sample. PageCurrent is reset to
        /// 0.
        /// </summary>
        static public void GetGraphPageMax(int cgHandle , int gPanelNo, float grwd)
        {
            int xpt;

            double fval;
            double div;
            int dno;
            int mpdiv;
            double st, ed;
            double val, val2;


            //1ページあたり
            if (GraphCom.GraphConfig[gPanelNo, 0].BgType == GraphDef.enumGridType.Unit)
            {
                if (MsrChannel.GDataChannel[cgHandle].CgType == 0)
                {
                    // Example: grwd 145 with TimeMmPitch 10 gives floor(14.5) = 14 divisions.
                    fval = Math.Floor(grwd / (double)(MsrFile.PrintConfig.TimeMmPitch));
                    xpt = (int)fval;
                }
                else
                {
                    fval = Math.Floor(grwd / (double)(MsrFile.PrintConfig.FrequencyMmPitch));
                    xpt = (int)fval;
                }

                dno = MsrChannel.DataChannel[cgHandle, 0].DataNum - 1;

                val = 0;
                val2 = 0;
                MsrChannel.GetChannelData(cgHandle, 0, dno, ref val, ref val2);
                st = 0;
                // The span runs from 0 to the last sample's x value rounded up, e.g. 9.3 becomes
                // 10.
                ed = Math.Ceiling(val);


                //PageMax算出
                if (MsrChannel.GDataChannel[cgHandle].CgType == 0)
                {
                    div = MsrUnit.GetDefValueFromSymbol(0, 4, MsrFile.PrintConfig.TimeUnit, MsrFile.PrintConfig.TimePitch);
                    // Example: span 10, pitch 0.1 and 14 divisions give ceil(10 / 1.4) = 8 pages.
                    mpdiv = (int)Math.Ceiling((ed - st) / (div * xpt));
                }
                else
                {
                    div = MsrUnit.GetDefValueFromSymbol(0, 3, MsrFile.PrintConfig.FrequencyUnit, MsrFile.PrintConfig.FrequencyPitch);
                    mpdiv = (int)Math.Ceiling((ed - st) / (div * xpt));
                }

                PageMax = mpdiv;
                PageCurrent = 0;

                PageXdiv = xpt; //x全体div数
            }
            else
            {
                fval = Math.Floor(grwd / (double)(MsrFile.PrintConfig.DateTimeMmPitch));
                xpt = (int)fval;

                div = MsrFile.PrintConfig.DateTimePitchSec;

                dno = MsrChannel.DataChannel[cgHandle, 0].DataNum - 1;

                DateTime st2, ed2;

                MsrChannel.GetChannelXDateTime(cgHandle, dno, out ed2);
                st2 = MsrChannel.GDataChannel[cgHandle].StartTime;
                string dt1 = MyCsBase.GetDateTimeStringNoMsec(st2);
                // Normalizes the start time the same way GetDataChannelGraphAxis does, so both use
                // one page origin.
                st2 = MyCsBase.GetDateTimeFromString(dt1);

                //PageMax算出
                mpdiv = (int)Math.Ceiling( (ed2 - st2).TotalSeconds / (div * xpt));

                PageMax = mpdiv;
                PageCurrent = 0;

                PageXdiv = xpt; //x全体div数
            }
        }
    }
}
