using System.Drawing;

namespace Labdaq7
{
    /// <summary>
    /// Plain holder of chart panel constants and the settings struct; it defines no behaviour, so
    /// every rule below is kept by the code that fills and reads these fields.
    /// </summary>
    public class GPanelDef
    {
        public const int GPANEL_MAX = 32;   // Max number of panels for YT Meas.
        /// <summary>
        /// Default window count at start-up; must stay within GPANEL_MAX.
        /// </summary>
        public const int DEFAULT_WINNUM = 4;

        public const int MARKER_GRAPH_HT = 30;  // Height of Marker Graph in Pixels

        public enum enumDivMode
        {
            Indiv = 0,
            Common = 1,
        }
        public enum enumScrollMode
        {
            None = 0,
            Common = 1,
            Indiv = 2,
        }

        /// <summary>
        /// Being a struct, a copy handed to another method is separate, so selection changes such
        /// as CurWinNo made on that copy do not reach the caller's value.
        /// </summary>
        public  struct stGPanelConfig
        {                           // Data Sent from LDQMain thru 

            public bool Enable;     // MSC Setup parameters..
            public int WinNum;      // Number of Windows being displayed
            public int XNum;        // Number of Window along X-Axis
            public int YNum;        // Number of Window along y-Axis
            public enumScrollMode XScrollMode; // X-Axis Scroll Mode (None, Common and Individual)
            public enumScrollMode YScrollMode; // Y-Axis Scroll Mode (None, Common and Individual)
            public enumDivMode XDivMode; // X-Axis Division Mode (Indivisual and Common)
            public enumDivMode YDivMode; // Y-Axis Division Mode (Indivisual and Common)
            public bool MarkerOn;
            public int CursorSize1;         // Cursor Box Size1 in pixels
            /// <summary>
            /// The two cursor sizes and colors go in pairs: size 2 with color 2 marks the box while
            /// font resizing is active.
            /// </summary>
            public int CursorSize2;         // Cursor Box Size2 in pixels (Bigger than CursorSize1)
            public Color CursorColor1;  // Cursor Box for normal operation
            public Color CursorColor2;  // Cursor Box for Up/Down Font Resize Control
            public int StatusTextLineNum;   // Numbe of Text Lines
            public int UpdateTime; // PDS File Update Time (Sec)
            // Graphic Display Parameters
            public int MsrWinStart;    // Starting of YT Meas Win; Usuually at 1.
            public int PreCtlNo;   // Previously Selected Control No
            public int CurCtlNo;   // Current Panel Control Number
            public int CurWinNo;    // Currently Selected Window No; Titled Scale Dlg : PTR+1
            public int CurCursorNo; // Currently Selected Cursor No;  1 : Interval, 2 : Delay
            public bool CursorCatch;   // Cursor Catch
            public int gChannelNo;     // ChannelNo from 0 .. 3 : Used in ScaleDlg 
            public string PanelInfo;
            public bool MessageBoxOn;
            public int ChannelFontSize;
            public int UnitGridFontSize;
        };
    }
}
