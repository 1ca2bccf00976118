/*
 * Loads and saves the measurement startup configuration file for each numbered hardware model, and
 * holds shared static colours, flags and a configuration struct. Models 1, 2, 4 and 6 use the same
 * file, SystemFolder joined with MSR_STARTUP_FNAME, and hand it to DaqControl for reading or
 * writing. Models 3, 5 and 7 skip the file. SaveFileAllConfigInit selects the save routine from
 * ModelNumber.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;

namespace Labdaq7
{
    internal partial class clsComBase
    {
        /// <summary>
        /// Static and public, so every form reading these colours shares one value, and a change
        /// made anywhere affects later readers.
        /// </summary>
        public static Color TitlePanelBackColor = Color.PaleTurquoise;
        public static Color MsrContorlPanelBackColor = Color.SkyBlue;

        public static bool LowSpeedSupport = false;

        public static bool ListMsrChannelWindowOn = false; 

        public static void LoadFileAllConfigInitModel01(out string fname)
        {
            fname = "";
            // Custom channel setup runs before the file is read, so whatever the file loads comes
            // after it in order.
            InitialDaqChannelCustom();

            // The path is built by plain concatenation with a backslash, so SystemFolder is
            // expected without a trailing separator.
            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            DaqControl.LoadFileAllConfig(fname);
            
    }
        public static void LoadFileAllConfigInitModel02(out string fname)
        {
            fname = "";
            InitialDaqChannelCustom();

            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            DaqControl.LoadFileAllConfig(fname);

        }

        public static void LoadFileAllConfigInitModel04(out string fname)
        {
            fname = "";
            InitialDaqChannelCustom();

            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            DaqControl.LoadFileAllConfig(fname);

        }
        
        public static void LoadFileAllConfigInitModel06(out string fname)
        {
            fname = "";
            InitialDaqChannelCustom();

            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            DaqControl.LoadFileAllConfig(fname);

        }
        /// <summary>
        /// These models load no file and report an empty name, which lets callers tell a real load
        /// from a skipped one.
        /// </summary>
        public static void LoadFileAllConfigInitModel03(out string fname) { fname = ""; }
        public static void LoadFileAllConfigInitModel05(out string fname) { fname = ""; }
        public static void LoadFileAllConfigInitModel07(out string fname) { fname = ""; }
        /// <summary>
        /// Always returns true, because success is never set false; a failure inside
        /// DaqControl.SaveFileAllConfig propagates as an exception instead.
        /// </summary>
        public static bool SaveFileAllConfigInit(out string fname)
        {
            bool success = true;
            string tfname;
            switch (ModelNumber)
            {
                case 1:
                    SaveFileAllConfigInitModel01(out tfname);
                    break;
                case 2:
                    SaveFileAllConfigInitModel02(out tfname);
                    break;
                case 3:
                    SaveFileAllConfigInitModel03(out tfname);
                    break;
                case 4:
                    SaveFileAllConfigInitModel04(out tfname);
                    break;
                case 5:
                    SaveFileAllConfigInitModel05(out tfname);
                    break;
                case 6:
                    SaveFileAllConfigInitModel06(out tfname);
                    break;
                case 7:
                    SaveFileAllConfigInitModel07(out tfname);
                    break;
                // Any unlisted ModelNumber, such as 0 or 8, saves as model 1 and writes the
                // startup file.
                default:
                    SaveFileAllConfigInitModel01(out tfname);
                    break;      //Model01
            }
            // Copied through a local because each branch assigns tfname, which gives the out
            // parameter a value on every path.
            fname = tfname;
            return success;
        }
        //---------------------------------------------------------
        public static void SaveFileAllConfigInitModel01(out string fname)
        {
            fname = SystemFolder+ "\\" + MSR_STARTUP_FNAME;
            DaqControl.SaveFileAllConfig(fname);
        }   //Valid Now 
        public static void SaveFileAllConfigInitModel02(out string fname)
        {
            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            DaqControl.SaveFileAllConfig(fname);
        }   //Valid Now 
        public static void SaveFileAllConfigInitModel04(out string fname)
        {
            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            DaqControl.SaveFileAllConfig(fname);
        }   //Valid Now 
        public static void SaveFileAllConfigInitModel06(out string fname)
        {
            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            DaqControl.SaveFileAllConfig(fname);
        }   //Valid Now 
        /// <summary>
        /// Returns the startup path but writes nothing, so the caller gets a file name that this
        /// call did not create.
        /// </summary>
        public static void SaveFileAllConfigInitModel03(out string fname)
        {
            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            //Model 03 is Active_SMT_MPX_Atten : No need to Make Initial File
        }   //Not Active Now 
        public static void SaveFileAllConfigInitModel05(out string fname)
        {
            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            //Model 05 is Active_Laser4DisplayShutter : No need to Make Initial File
        }   //Not Active Now
        public static void SaveFileAllConfigInitModel07(out string fname)
        {
            fname = SystemFolder + "\\" + MSR_STARTUP_FNAME;
            //Model 07 is Active_2Cam : No need to Make Initial File
        }   //Not Active Now

        /// <summary>
        /// Value type, so assigning it copies every field, and changing the copy leaves the
        /// original unchanged.
        /// </summary>
        public struct stComBaseConfig
        {
            public bool TitleHeaderOn;
            public bool LogMessageBoxOn;
            public bool LogMessageSaveOn;
            public int LogMessageLinenum;
            public Color MainTabBackColor;
            public Color DigitalCtrlBackColor;
        }
    }
}
