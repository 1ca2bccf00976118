/*
 * Fills the shared graph-panel layout tables for one panel of a dataset, picking a preset from the
 * dataset's data file kind. The method looks up the dataset's channel group handle, then writes
 * the panel's grid size, window count and message box flag into GraphCom.GPanelConfig. It also
 * writes each window slot's legend space, margin, colors, plotted channel and axis units into
 * GraphCom.GraphConfig, copying units from the MsrChannel tables for that group. Nothing is
 * returned and every effect lands in those static arrays, so the group's channel units must
 * already be filled in before this runs. A data kind with no matching case leaves the tables
 * untouched.
 */
using System.Windows.Forms;
using System.Drawing.Printing;

using System.Drawing;
using System.Drawing.Text;

namespace Labdaq7
{
#pragma warning disable 0414

    //////////////////////////////////////////////////////////////////
    //    Labdaq common functions
    //////////////////////////////////////////////////////////////////
    static partial class clsComBase
    {
        /// <summary>
        /// gpIndex is the first index into both GPanelConfig and GraphConfig, and dsHandle indexes
        /// clsDataset.Datasets. Most presets loop over 64 window slots, so GraphConfig needs at
        /// least 64 entries in its second dimension for this panel. The one-channel-per-window
        /// presets also read 64 channels of the group from MsrChannel.DataChannel.
        /// </summary>
        public static void SetupGpanelConfigCustomModel04(int dsHandle, int gpIndex)
        {
            // Every unit lookup below goes through this handle, so the units shown are those of
            // the dataset's channel group, not of the dataset index itself.
            int cgHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;
            // The loops run over this fixed count, not over WinNum. For example, Dwarf7K declares
            // a single window, yet slots 1 to 63 still receive legend space, left margin and back
            // color.
            int chNum = 64;
            // gpN is only an alias used for indexing; the oscilloscope branch still switches on
            // gpIndex itself.
            int gpN = gpIndex;

            int i;

            switch (clsDataset.Datasets[dsHandle].DataType)
            {
                // GPIB N preset: a 1 by 8 grid with WinNum 32, where slot i plots channel i alone
                // in blue and takes that channel's unit and symbol. For example, slot 5 plots
                // channel 5 with channel 5's unit.
                case DataFileKind.GpibN: // GPIB N text
                    GraphCom.GPanelConfig[gpN].XNum = 1;
                    GraphCom.GPanelConfig[gpN].YNum = 8;
                    GraphCom.GPanelConfig[gpN].WinNum = 32;
                    GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                    for (i = 0; i < chNum; i++)
                    {
                        // The legend area is 190 here, wider than the 140 used by most other
                        // presets.
                        GraphCom.GraphConfig[gpN, i].LegendSpace = 190;
                        GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                        // This is a one-to-one mapping of window slot to channel, paired with
                        // LgYChannelNum 1 just above, so each window lists one channel.
                        GraphCom.GraphConfig[gpN, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, i].Unit;
                        GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                    }
                    break;
                // All five MORT N variants share one preset through case fall-through: a 1 by 4
                // grid with WinNum 96. Slots 0 to 63 get the same one-channel-per-window mapping
                // as GPIB N, but with a 140 legend area.
                case DataFileKind.MortN: // MORT N text
                case DataFileKind.MortN2:
                case DataFileKind.MortN3:
                case DataFileKind.MortN4:
                case DataFileKind.MortN5:
                    GraphCom.GPanelConfig[gpN].XNum = 1;
                    GraphCom.GPanelConfig[gpN].YNum = 4;
                    GraphCom.GPanelConfig[gpN].WinNum = 96;
                    GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                    for (i = 0; i < chNum; i++)
                    {
                        GraphCom.GraphConfig[gpN, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gpN, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, i].Unit;
                        GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                    }
                    break;

                // DWARF7K preset: one window. The loop below sets common appearance on every slot,
                // then only slot 0 gets a channel and axis setup.
                case DataFileKind.Dwarf7K: // DWARF7K
                    GraphCom.GPanelConfig[gpN].XNum = 1;
                    GraphCom.GPanelConfig[gpN].YNum = 1;
                    GraphCom.GPanelConfig[gpN].WinNum = 1;
                    GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                    for (i = 0; i < chNum; i++)
                    {
                        GraphCom.GraphConfig[gpN, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                    }

                    //--- Graph window X1
                    i = 0;
                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                    // LgYChannelNum is 1, so only draw entry 0 matches a listed channel; entries 1
                    // and 2 get red and green as well.
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // The bottom axis is fixed to seconds, and its symbol is the default symbol
                    // for seconds within the time unit group, not a symbol taken from the channel
                    // data.
                    GraphCom.GraphConfig[gpN, i].BgUnit = MsrUnit.s;
                    GraphCom.GraphConfig[gpN, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(MsrUnitGroup.Time, MsrUnit.s);
                    // These three bottom-axis values are 0 as base, 1 as division value and 2
                    // digits. The same triple is repeated for every configured window in this
                    // method.
                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;

                    break;

                // MSD9K preset: two stacked windows, slot 0 for channel 0 and slot 1 for channel
                // 1.
                case DataFileKind.Msd9K: // MSD9K signal, group
                    GraphCom.GPanelConfig[gpN].XNum = 1;
                    GraphCom.GPanelConfig[gpN].YNum = 2;
                    GraphCom.GPanelConfig[gpN].WinNum = 2;
                    GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                    for (i = 0; i < chNum; i++)
                    {
                        GraphCom.GraphConfig[gpN, i].LegendSpace = 180;
                        GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                    }

                    //--- Graph window X1
                    i = 0;
                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // Unlike the fixed-seconds presets, the bottom axis here takes the group's
                    // interval unit and symbol from GDataChannel, so it follows whatever interval
                    // unit the channel group carries.
                    GraphCom.GraphConfig[gpN, i].BgUnit = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gpN, i].BgUnitSymbol = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;

                    //--- Graph window X2
                    i = 1;
                    // The second window repeats the first window's setup, shifted to channel 1 and
                    // its units.
                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 1].Unit;
                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 1].UnitSymbol;
                    GraphCom.GraphConfig[gpN, i].BgUnit = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gpN, i].BgUnitSymbol = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;
                    break;

                // DIGEST U140 preset: the same single-window setup as DWARF7K, with channel 0
                // against a seconds axis.
                case DataFileKind.DigestU140: // DIGEST U140
                    GraphCom.GPanelConfig[gpN].XNum = 1;
                    GraphCom.GPanelConfig[gpN].YNum = 1;
                    GraphCom.GPanelConfig[gpN].WinNum = 1;
                    GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                    for (i = 0; i < chNum; i++)
                    {
                        GraphCom.GraphConfig[gpN, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                    }

                    //--- Graph window X1
                    i = 0;
                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpN, i].BgUnit = MsrUnit.s;
                    GraphCom.GraphConfig[gpN, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(MsrUnitGroup.Time, MsrUnit.s);
                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;
                    break;

                // Rapid-Scan AD2 preset: again the same single-window, channel 0, seconds-axis
                // setup as DWARF7K.
                case DataFileKind.RapidScanAD2: // Rapid-Scan AD2
                    GraphCom.GPanelConfig[gpN].XNum = 1;
                    GraphCom.GPanelConfig[gpN].YNum = 1;
                    GraphCom.GPanelConfig[gpN].WinNum = 1;
                    GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                    for (i = 0; i < chNum; i++)
                    {
                        GraphCom.GraphConfig[gpN, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                    }

                    //--- Graph window X1
                    i = 0;
                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpN, i].BgUnit = MsrUnit.s;
                    GraphCom.GraphConfig[gpN, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(MsrUnitGroup.Time, MsrUnit.s);
                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;
                    break;

                // For oscilloscope data, the layout depends on which dataset and which panel is
                // being set up. Dataset 0 with panel 0 gets a time monitor, dataset 0 with panel 1
                // gets a digital indicator, and any other dataset gets a 32-window grid.
                case DataFileKind.HpOscillo: // For Oscillosocope
                    switch (dsHandle)
                    {
                        case 0:
                            // A gpIndex other than 0 or 1 matches no case here, so dataset 0's
                            // other panels are left unchanged.
                            switch (gpIndex)
                            {
                                // Time monitor: four stacked windows where slot k plots channel k
                                // for k from 0 to 3, each in blue with its own channel's unit.
                                case 0: // Time monitor
                                    GraphCom.GPanelConfig[gpN].XNum = 1;
                                    GraphCom.GPanelConfig[gpN].YNum = 4;
                                    GraphCom.GPanelConfig[gpN].WinNum = 4;
                                    GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                                    for (i = 0; i < chNum; i++)
                                    {
                                        GraphCom.GraphConfig[gpN, i].LegendSpace = 140;
                                        GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                                        GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                                    }

                                    //--- Graph window X1
                                    i = 0;
                                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 0;
                                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                                    // The left axis labels get 7 digits here, while the bottom
                                    // axis keeps 2.
                                    GraphCom.GraphConfig[gpN, i].LgLineaDrawDigits = 7;
                                    GraphCom.GraphConfig[gpN, i].BgUnit = MsrUnit.s;
                                    GraphCom.GraphConfig[gpN, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(MsrUnitGroup.Time, MsrUnit.s);
                                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;

                                    //--- Graph window X2
                                    i = 1;
                                    // Windows 2 and 4 set no BgUnit or BgUnitSymbol, so their
                                    // bottom-axis unit keeps whatever value those fields already
                                    // held. Windows 1 and 3 are set to seconds.
                                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 1;
                                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 1].Unit;
                                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 1].UnitSymbol;
                                    GraphCom.GraphConfig[gpN, i].LgLineaDrawDigits = 7;
                                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;

                                    //--- Graph window X3
                                    i = 2;
                                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 2;
                                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 2].Unit;
                                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 2].UnitSymbol;
                                    GraphCom.GraphConfig[gpN, i].LgLineaDrawDigits = 7;
                                    GraphCom.GraphConfig[gpN, i].BgUnit = MsrUnit.s;
                                    GraphCom.GraphConfig[gpN, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(MsrUnitGroup.Time, MsrUnit.s);
                                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;

                                    //--- Graph window X4
                                    i = 3;
                                    GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gpN, i].LgYChannel[0] = 3;
                                    GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, 3].Unit;
                                    GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 3].UnitSymbol;
                                    GraphCom.GraphConfig[gpN, i].LgLineaDrawDigits = 7;
                                    GraphCom.GraphConfig[gpN, i].BgLinearBaseValue = 0;
                                    GraphCom.GraphConfig[gpN, i].BgLinearDivValue = 1;
                                    GraphCom.GraphConfig[gpN, i].BgLineaDrawDigits = 2;
                                    break;

                                // Indicator panel: no GPanelConfig values are written, and only
                                // window slot 0 is changed. It shows digital values for channels 0
                                // to 3 with large markers and lines over the configured digital
                                // control background.
                                case 1:// Indicator
                                    GraphCom.GraphConfig[gpN, 0].DigitalValueOn = 1;
                                    GraphCom.GraphConfig[gpN, 0].LChannnelDraw[0].MarkerSize = 12;
                                    GraphCom.GraphConfig[gpN, 0].LChannnelDraw[0].LineSize = 18;
                                    GraphCom.GraphConfig[gpN, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                    GraphCom.GraphConfig[gpN, 0].LChannnelDraw[0].LineColor = Color.LightGoldenrodYellow;
                                    GraphCom.GraphConfig[gpN, 0].BackColor = ComBaseConfig.DigitalCtrlBackColor;
                                    // A single X division suits a value display rather than a time
                                    // trace.
                                    GraphCom.GraphConfig[gpN, 0].XDivNum = 1;
                                    GraphCom.GraphConfig[gpN, 0].LgYChannelNum = 4;
                                    // This fills the four entries counted by LgYChannelNum 4,
                                    // mapping entry i to channel i.
                                    for (i = 0; i < 4; i++)
                                    {
                                        GraphCom.GraphConfig[gpN, 0].LgYChannel[i] = i;
                                    }

                                    break;
                            }
                            break;

                        // Dataset 1 and every other dataset index share this preset: a 1 by 8 grid
                        // with WinNum 32 and one channel per slot, as in GPIB N but with a 140
                        // legend area.
                        case 1:
                        default:
                            GraphCom.GPanelConfig[gpN].XNum = 1;
                            GraphCom.GPanelConfig[gpN].YNum = 8;
                            GraphCom.GPanelConfig[gpN].WinNum = 32;
                            GraphCom.GPanelConfig[gpN].MessageBoxOn = true;
                            for (i = 0; i < chNum; i++)
                            {
                                GraphCom.GraphConfig[gpN, i].LegendSpace = 140;
                                GraphCom.GraphConfig[gpN, i].LeftSpace = 50;
                                GraphCom.GraphConfig[gpN, i].BackColor = Color.Snow;
                                GraphCom.GraphConfig[gpN, i].LgYChannelNum = 1;
                                GraphCom.GraphConfig[gpN, i].LgYChannel[0] = i;
                                GraphCom.GraphConfig[gpN, i].LChannnelDraw[0].LineColor = Color.Blue;
                                GraphCom.GraphConfig[gpN, i].LgUnit = MsrChannel.DataChannel[cgHandle, i].Unit;
                                GraphCom.GraphConfig[gpN, i].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                            }
                            break;
                    }

                    break;
            }
        }
        #pragma warning restore 0414
    }
}
