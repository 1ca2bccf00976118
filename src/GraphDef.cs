using System;
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    /// <summary>
    /// Plain holder of the graph enums, settings structs, event delegates and event arguments; it
    /// defines no behaviour, so every rule below is kept by the code that fills and reads these
    /// fields.
    /// </summary>
    public class GraphDef
    {
        public enum enumGraphType
        {
            Osc = 0,
            Trend = 1,
            Graph = 2,
        }
        public enum enumGraphDrawMode
        {
            Full = 0,       // 軸設定から描画範囲を求め直す
            Dynamic = 1,    // 前回描画値を使う
        }
        public enum enumGraphDrawStyle
        {
            LineOnly = 0,
        }
        public enum enumGridClass
        {
            Left = 0,
            Right = 1,
            Bottom = 2,
        }
        public enum enumGridMode
        {
            Linear = 0,
            Log = 1,
        }
        /// <summary>
        /// Unit must stay 0: the grid code takes (int)BgType and treats 0 as the unit axis and
        /// anything else as date-time.
        /// </summary>
        public enum enumGridType
        {
            Unit = 0,
            DateTime = 1,
        }
        public enum enumLegendPosMode
        {
            Inside = 0,
            Outside = 1,
        }
        /// <summary>
        /// Cast straight to System.Drawing.Drawing2D.DashStyle for the pens, so the values follow it.
        /// </summary>
        public enum enumLineStyle
        {
            Solid = 0,
        }
        /// <summary>
        /// (int) is passed as logmode to MyCsBase.FloatToLogStr, where 1 means plain decimal, so Exp
        /// must not be 1.
        /// </summary>
        public enum enumLogDrawStyle
        {
            Exp = 0,
        }
        public enum enumMarkerType
        {
            Rectangle = 0,
        }
        public enum enumZoomMode
        {
            In = 0,
            Out = 1,
        }

        /// <summary>
        /// Draw settings of one channel. In the digital panel channel 0 is reused: MarkerSize and
        /// MarkerColor for name/unit, LineSize and LineColor for the value.
        /// </summary>
        public struct stChannelDraw
        {
            public enumGraphDrawStyle Style;
            public Color LineColor;
            public int LineSize;
            public enumLineStyle LineStyle;
            public enumMarkerType MarkerType;
            public Color MarkerColor;
            public int MarkerSize;
            public int LastDispPos;     // 前回描画位置
        };

        /// <summary>
        /// Being a struct, GraphCom.GraphConfig[,] holds the values and GraphCtrl.grcon is a copy.
        /// The arrays are null until GraphCom.InitialGraphConfig allocates them with 64 elements.
        /// </summary>
        public struct stGraphConfig
        {
            public int MsrWinType;          // 計測ウインドウタイプ
            public enumGraphType GraphType;
            public string Title;
            public bool TitleEnabled;
            public bool LegendEnable;
            public enumLegendPosMode LegendPosMode;
            public int LegendSpace;
            public int DigitalValueOn;      // 0:OFF 1:ON
            public int DigitalValueSpace;
            public bool LissajousOn;
            public int LissajousSpace;
            public int LissajousChannelX;
            public int LissajousChannelY;
            public int TopSpace;
            public int BottomSpace;
            public int LeftSpace;
            public int RightSpace;
            public Color BackColor;
            public Color GridColor;
            public int YDivNum;
            public int XDivNum;
            // Y軸 Left
            public int LgUnit;
            public int LgUnitSymbol;
            public enumGridMode LgMode;
            public double LgLinearBaseValue;
            public double LgLinearDivValue;
            public int LgLineaDrawDigits;
            public int LgLogBaseValue;      // MIN値
            public enumLogDrawStyle LgLogDrawStyle;
            public int LgYChannelNum;
            public int[] LgYChannel;
            public stChannelDraw[] LChannnelDraw;
            // Y軸 Right
            public bool RgEnabled;
            public int RgUnit;
            public int RgUnitSymbol;
            public enumGridMode RgMode;
            public double RgLinearBaseValue;
            public double RgLinearDivValue;
            public int RgLineaDrawDigits;
            public int RgLogBaseValue;      // MIN値
            public enumLogDrawStyle RgLogDrawStyle;
            public int RgYChannelNum;
            public int[] RgYChannel;
            public stChannelDraw[] RChannnelDraw;
            // X軸 Bottom
            public enumGridType BgType;
            public int BgUnit;
            public int BgUnitSymbol;
            public enumGridMode BgMode;
            public double BgLinearBaseValue;
            public double BgLinearDivValue;
            public int BgLineaDrawDigits;
            public DateTime BgDateTimeBaseValue;
            public int BgDateTimeDiv;
            public int BgDateTimeMode;
            public int BgLogBaseValue;      // MIN値
            public enumLogDrawStyle BgLogDrawStyle;
            public int BgXChannelNum;
            public int[] BgXChannel;        // X軸チャンネル
            // 計算変数領域
            public double YLDataMax;
            public double YLDataMin;
            public double YLDataLinearStart;
            public double YLDataLinearMid;
            public int YLDataLogStart;
            public int YLDataDivWidth;
            public int YLDataDivPos;
            public double YRDataMax;
            public double YRDataMin;
            public double YRDataLinearStart;
            public double YRDataLinearMid;
            public int YRDataLogStart;
            public int YRDataDivWidth;
            public int YRDataDivPos;
            public double XDataMax;
            public double XDataMin;
            public DateTime XDateTimeMax;
            public DateTime XDateTimeMin;
            public double XDataLinearStart;
            public double XDataLinearMid;
            public DateTime XDataDateTimeStart;
            public DateTime XDataDateTimeMid;
            public int XDataLogStart;
            public int XDataDivWidth;
            public int XDataDivPos;
            // カーソル用スクロールバー
            public int CursorMax;
            public int CursorPosition1;
            public int CursorPosition2;
        };

        /// <summary>
        /// Mouse areas of the graph picture. A struct, so its Rectangle fields can be passed by ref.
        /// </summary>
        public struct stPictureMouseArea
        {
            public Rectangle Title;
            public Rectangle Setting1;
            public Rectangle Setting2;
            public Rectangle Setting3;
            public Rectangle Setting4;
            public Rectangle Setting5;
            public Rectangle Setting6;
            public Rectangle Setting7;
            public int ChannelNum;
            public Rectangle[] ChannelName;
            public Rectangle GridLeft;
            public Rectangle GridRight;
            public Rectangle GridTop;
            public Rectangle GridBottom;
            public Rectangle DivLeft;
            public Rectangle DivRight;
            public Rectangle DivBottom;
        };

        // イベント
        public delegate void TitleClickHandler(object sender, TitleClickArgs e);
        public delegate void CursorMoveHandler(object sender, CursorMoveArgs e);
        public delegate void TimeZoomInClickHandler(object sender, EventArgs e);
        public delegate void TimeZoomOutClickHandler(object sender, EventArgs e);
        public delegate void TimeScrollOnClickHandler(object sender, EventArgs e);
        public delegate void TimeScrollOffClickHandler(object sender, EventArgs e);
        public delegate void GPanel2Menu1ClickHandler(object sender, GPanel2Menu1ClickArgs e);

        // タイトルクリック
        public class TitleClickArgs : EventArgs
        {
            public EventArgs OriginalArgs;
            public int CtrlNo;      // コントロール番号

            public TitleClickArgs(EventArgs e, int ctrlno)
            {
                OriginalArgs = e;
                CtrlNo = ctrlno;
            }
        }

        // カーソル移動
        public class CursorMoveArgs : EventArgs
        {
            public MouseEventArgs MouseArgs;
            public int CtrlNo;      // コントロール番号

            public CursorMoveArgs(MouseEventArgs e, int ctrlno)
            {
                MouseArgs = e;
                CtrlNo = ctrlno;
            }
        }

        // 別ウインドウにする
        public class GPanel2Menu1ClickArgs : EventArgs
        {
            public EventArgs OriginalArgs;
            public int DsHandle;
            public int GPanelNo;
            public int GraphNo;
            public int ChannelNo;

            public GPanel2Menu1ClickArgs(EventArgs e, int dshandle, int gpanelno, int graphno, int channelno)
            {
                OriginalArgs = e;
                DsHandle = dshandle;
                GPanelNo = gpanelno;
                GraphNo = graphno;
                ChannelNo = channelno;
            }
        }
    }
}
