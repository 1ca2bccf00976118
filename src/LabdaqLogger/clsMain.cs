/*
 * Configures the application for one model by writing fixed values into shared static settings:
 * title and version text, model number 4, multi-board sync mode, startup file names, panel colors
 * and a title header flag forced off.
 */
using Labdaq7;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Media;

namespace LabdaqLogger
{
    class clsMain
    {
        /// <summary>
        /// Takes no input and has no branches, so each call yields the same configuration; the
        /// later assignments to a field replace the earlier ones.
        /// </summary>
        public static void SelectModel()
        {
            clsComBase.APP_TITLE = "PC計測システム LabdaqLoggerT724";
            clsComBase.APP_NAME = "LabdaqLoggerT724";
            clsComBase.APP_VER = "Ver1.1.11 -2023/08/13";
            clsComBase.ModelNumber = 4;
           
            TlDevice.BoardConfig.SyncMode = DaqControl.enumSyncMode.Multi;

            clsComBase.APP_TITLE = "PC計測システム LabdaqLoggerT724";
            clsComBase.APP_NAME = "LabdaqLoggerT724";
            clsComBase.APP_VER = "Ver1.1.13 -2023/09/26";
            clsComBase.ModelNumber = 4;
            TlDevice.BoardConfig.SyncMode = DaqControl.enumSyncMode.Multi;

            // Only bare file names are set here, with no directory part.
            clsComBase.MSR_STARTUP_FNAME = "LaBDAQ6Startup.lbd";
            clsComBase.MSR_STARTUP_FNAME2 = "LogdasStartup2.lbd";
            clsComBase.GPANEL_STARTUP_FNAME = "LogdasStartup3.lbd";
            clsComBase.GPANEL_STARTUP_FNAME2 = "LogdasStartup4.lbd";
            // Colors are fixed here rather than read from the stored configuration.
            clsComBase.TitlePanelBackColor = Color.PaleTurquoise;
            clsComBase.MsrContorlPanelBackColor = Color.SkyBlue;
            // バージョン情報ヘッダー表示OFF設定
            clsComBase.ComBaseConfig.TitleHeaderOn = false; // 強制的にOFF

        }
    }
}
