/*
 * Configures one graph panel's layout and per-sub-panel chart settings from the dataset's data
 * type, writing into the shared static arrays GraphCom.GPanelConfig and GraphCom.GraphConfig. The
 * dataset handle supplies both the data type that picks the case and the channel group whose
 * per-channel units are copied into the legends. Most cases first give all 64 sub-panel slots the
 * same spacing and background, then bind channels to slots. The multi-window types bind one
 * channel per slot, while the single- and two-window types bind only the first one or two slots.
 * Data type 11 branches again on the dataset handle and the panel index, and fields a case leaves
 * alone keep whatever they held before the call.
 */
using System.Windows.Forms;

namespace Labdaq7
{
    partial class clsComBase
    {
        /// <summary>
        /// Setup GPanelConfig[] depending on dataset type
        /// This function is used for user customization of graph panel setting
        /// </summary>
        public static void SetupGpanelConfigCustomModel06(int dsHandle, int gpIndex)
        {
            // The channel group handle selects the row of MsrChannel.DataChannel and GDataChannel
            // that supplies units, so every unit lookup below reads channels of this dataset's
            // group; dsHandle must be a valid index into clsDataset.Datasets.
            int cgHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;
            int gp = gpIndex;

            int ch, Y;
            // Fixed slot count for the per-slot loops: they write GraphConfig[gp, 0..63] and, in
            // cases 1 to 6 and the non-main branch of 11, read DataChannel[cgHandle, 0..63], so
            // both arrays need at least 64 entries in that dimension.
            int totalCh = 64;

            // Data types with no case here fall to the empty default and leave the panel
            // unchanged.
            switch (clsDataset.Datasets[dsHandle].DataType)
            {
                // Multi-window layout where slot ch is bound to channel ch alone, drawn in blue,
                // with the legend unit and symbol copied from that channel; for example slot 5
                // shows channel 5 in channel 5's unit. This case uses the widest legend area, 190,
                // of all branches.
                case 1:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 8;
                    GraphCom.GPanelConfig[gp].WinNum = 32;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;
                    for (ch = 0; ch < totalCh; ch++)
                    {
                        GraphCom.GraphConfig[gp, ch].LegendSpace = 190;
                        GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, ch].BackColor = System.Drawing.Color.Snow;
                        GraphCom.GraphConfig[gp, ch].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gp, ch].LgYChannel[0] = ch;
                        GraphCom.GraphConfig[gp, ch].LChannnelDraw[0].LineColor = System.Drawing.Color.Blue;
                        GraphCom.GraphConfig[gp, ch].LgUnit = MsrChannel.DataChannel[cgHandle, ch].Unit;
                        GraphCom.GraphConfig[gp, ch].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, ch].UnitSymbol;
                    }
                    break;

                // Data types 2 to 6 share one layout that differs from case 1 only in four rows
                // instead of eight, a window count of 96 and a legend area of 140.
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 4;
                    GraphCom.GPanelConfig[gp].WinNum = 96;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;
                    for (ch = 0; ch < totalCh; ch++)
                    {
                        GraphCom.GraphConfig[gp, ch].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, ch].BackColor = System.Drawing.Color.Snow;
                        GraphCom.GraphConfig[gp, ch].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gp, ch].LgYChannel[0] = ch;
                        GraphCom.GraphConfig[gp, ch].LChannnelDraw[0].LineColor = System.Drawing.Color.Blue;
                        GraphCom.GraphConfig[gp, ch].LgUnit = MsrChannel.DataChannel[cgHandle, ch].Unit;
                        GraphCom.GraphConfig[gp, ch].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, ch].UnitSymbol;
                    }
                    break;

                // Single-window layout. Spacing and background go to all 64 slots, but only slot 0
                // receives a channel binding, so the other slots keep their earlier channel
                // settings.
                case 7:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 1;
                    GraphCom.GPanelConfig[gp].WinNum = 1;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                    for (ch = 0; ch < totalCh; ch++)
                    {
                        GraphCom.GraphConfig[gp, ch].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, ch].BackColor = System.Drawing.Color.Snow;
                    }

                    Y = 0;
                    GraphCom.GraphConfig[gp, Y].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, Y].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[0].LineColor = System.Drawing.Color.Blue;
                    // Draw slots 1 and 2 get red and green while LgYChannelNum stays 1, so only
                    // the blue of draw slot 0 applies to a channel listed by this case.
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[1].LineColor = System.Drawing.Color.Red;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[2].LineColor = System.Drawing.Color.Green;
                    // Chart channel
                    GraphCom.GraphConfig[gp, Y].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, Y].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // Non-synchronous point number
                    GraphCom.GraphConfig[gp, Y].BgUnit = 4;
                    // Together with the fixed unit 4 assigned just above, slot 0's Bg axis takes
                    // that unit's default symbol from MsrUnit.GetDefaultSymbolNo(0, 4), a base of
                    // 0.0, a division of 1.0 and 2 drawn digits.
                    GraphCom.GraphConfig[gp, Y].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[gp, Y].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[gp, Y].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[gp, Y].BgLineaDrawDigits = 2;

                    break;

                // Two-window layout where slots 0 and 1 show channels 0 and 1, one each. Unlike
                // data types 7, 8 and 10, the Bg unit and symbol come from the channel group's
                // interval settings in GDataChannel, so they follow the group's configuration
                // instead of the fixed unit 4.
                case 9:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 2;
                    GraphCom.GPanelConfig[gp].WinNum = 2;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                    for (ch = 0; ch < totalCh; ch++)
                    {
                        GraphCom.GraphConfig[gp, ch].LegendSpace = 180;
                        GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, ch].BackColor = System.Drawing.Color.Snow;
                    }

                    Y = 0;
                    GraphCom.GraphConfig[gp, Y].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, Y].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[0].LineColor = System.Drawing.Color.Blue;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[1].LineColor = System.Drawing.Color.Red;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[2].LineColor = System.Drawing.Color.Green;
                    // Chart channel
                    GraphCom.GraphConfig[gp, Y].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, Y].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // Non-synchronous point number
                    GraphCom.GraphConfig[gp, Y].BgUnit = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gp, Y].BgUnitSymbol = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gp, Y].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[gp, Y].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[gp, Y].BgLineaDrawDigits = 2;
                    // Slot 1 repeats slot 0's setup with the channel index moved from 0 to 1; both
                    // slots get the same Bg unit because it is read from the group, not from the
                    // channel.
                    Y = 1;
                    GraphCom.GraphConfig[gp, Y].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, Y].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[0].LineColor = System.Drawing.Color.Blue;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[1].LineColor = System.Drawing.Color.Red;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[2].LineColor = System.Drawing.Color.Green;
                    // Chart channel
                    GraphCom.GraphConfig[gp, Y].LgUnit = MsrChannel.DataChannel[cgHandle, 1].Unit;
                    GraphCom.GraphConfig[gp, Y].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 1].UnitSymbol;
                    // Non-synchronous point number
                    GraphCom.GraphConfig[gp, Y].BgUnit = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gp, Y].BgUnitSymbol = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gp, Y].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[gp, Y].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[gp, Y].BgLineaDrawDigits = 2;
                    break;

                // Identical in every assignment to case 7, so data types 7, 8 and 10 all produce
                // the same panel.
                case 8:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 1;
                    GraphCom.GPanelConfig[gp].WinNum = 1;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;
                    for (ch = 0; ch < totalCh; ch++)
                    {
                        GraphCom.GraphConfig[gp, ch].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, ch].BackColor = System.Drawing.Color.Snow;
                    }
                    Y = 0;
                    GraphCom.GraphConfig[gp, Y].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, Y].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[0].LineColor = System.Drawing.Color.Blue;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[1].LineColor = System.Drawing.Color.Red;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[2].LineColor = System.Drawing.Color.Green;
                    // Chart channel
                    GraphCom.GraphConfig[gp, Y].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, Y].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // Non-synchronous point number
                    GraphCom.GraphConfig[gp, Y].BgUnit = 4;
                    GraphCom.GraphConfig[gp, Y].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[gp, Y].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[gp, Y].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[gp, Y].BgLineaDrawDigits = 2;
                    break;

                // Same settings again as data types 7 and 8.
                case 10:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 1;
                    GraphCom.GPanelConfig[gp].WinNum = 1;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;
                    for (ch = 0; ch < totalCh; ch++)
                    {
                        GraphCom.GraphConfig[gp, ch].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, ch].BackColor = System.Drawing.Color.Snow;
                    }
                    Y = 0;
                    GraphCom.GraphConfig[gp, Y].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, Y].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[0].LineColor = System.Drawing.Color.Blue;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[1].LineColor = System.Drawing.Color.Red;
                    GraphCom.GraphConfig[gp, Y].LChannnelDraw[2].LineColor = System.Drawing.Color.Green;
                    // Chart channel
                    GraphCom.GraphConfig[gp, Y].LgUnit = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, Y].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // Non-synchronous point number
                    GraphCom.GraphConfig[gp, Y].BgUnit = 4;
                    GraphCom.GraphConfig[gp, Y].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[gp, Y].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[gp, Y].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[gp, Y].BgLineaDrawDigits = 2;

                    break;

                // Data type 11 switches on the dataset handle itself, compared with
                // clsMeasurement.DATASET_MAIN_MEAS_ON, and then on the panel index, so the same
                // data type lays out panels differently depending on which dataset and which panel
                // are being set up.
                case 11:
                    // Customized model
                    switch (dsHandle)
                    {
                        case clsMeasurement.DATASET_MAIN_MEAS_ON:
                            // Main measuremnt
                            switch (gpIndex)
                            {
                                // Graph panel of the main measurement dataset: the window count is
                                // TOTAL_SUB_PANEL_MAX rather than a literal, and slots 0 to
                                // TOTAL_SUB_PANEL_MAX - 1 are each bound to their own channel, so
                                // that constant must not exceed the 64-slot dimension of
                                // GraphConfig nor the channel dimension of DataChannel.
                                case (int)clsMeasurement.GPanelAssignmentEnum.GPANEL_GDATA:
                                    // Grap panal
                                    GraphCom.GPanelConfig[gp].XNum = 1;
                                    GraphCom.GPanelConfig[gp].YNum = 4;
                                    GraphCom.GPanelConfig[gp].WinNum = TOTAL_SUB_PANEL_MAX;
                                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;
                                    // Styling covers all 64 slots even when TOTAL_SUB_PANEL_MAX is
                                    // smaller, so slots beyond the bound ones still share this
                                    // spacing and background.
                                    for (ch = 0; ch < totalCh; ch++)
                                    {
                                        GraphCom.GraphConfig[gp, ch].LegendSpace = 140;
                                        GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                                        GraphCom.GraphConfig[gp, ch].BackColor =
                                            System.Drawing.Color.Snow;
                                    }
                                    // Each sub panel Y shows channel Y and takes its unit from
                                    // channel Y.
                                    for (Y = 0; Y < TOTAL_SUB_PANEL_MAX; Y++)
                                    {
                                        GraphCom.GraphConfig[gp, Y].LgYChannelNum = 1;
                                        GraphCom.GraphConfig[gp, Y].LgYChannel[0] = Y;
                                        GraphCom.GraphConfig[gp, Y].LChannnelDraw[0].LineColor =
                                            System.Drawing.Color.Blue;
                                        // Chart channel
                                        GraphCom.GraphConfig[gp, Y].LgUnit = MsrChannel.DataChannel[cgHandle, Y].Unit;
                                        GraphCom.GraphConfig[gp, Y].LgUnitSymbol =
                                            MsrChannel.DataChannel[cgHandle, Y].UnitSymbol;
                                        // Non-synchronous point number
                                        GraphCom.GraphConfig[gp, Y].BgUnit = 4;
                                        // As in data types 7, 8 and 10, each bound slot's Bg axis
                                        // uses unit 4, set just above, with its default symbol,
                                        // not the group interval unit used by data type 9.
                                        GraphCom.GraphConfig[gp, Y].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                                        GraphCom.GraphConfig[gp, Y].BgLinearBaseValue = 0.0;
                                        GraphCom.GraphConfig[gp, Y].BgLinearDivValue = 1.0;
                                        GraphCom.GraphConfig[gp, Y].BgLineaDrawDigits = 2;
                                    }
                                    break;
                                // Digital value panel: only entry 0 of GraphConfig is written, and
                                // GPanelConfig's grid and window count are not set here, so they
                                // keep their prior values. That single entry lists channels 0 to
                                // TOTAL_SUB_PANEL_MAX - 1 together, which requires LgYChannel to
                                // hold at least TOTAL_SUB_PANEL_MAX items.
                                case (int)clsMeasurement.GPanelAssignmentEnum.GPANEL_DIGITAL_VALUE:
                                    // Digital value
                                    GraphCom.GraphConfig[gp, 0].DigitalValueOn = 1;
                                    // Marker and line size and the colours of draw slot 0 set the
                                    // look of this display, and the background is taken from the
                                    // shared ComBaseConfig rather than a fixed colour.
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerSize = 12;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineSize = 18;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerColor =
                                        System.Drawing.Color.White;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineColor =
                                        System.Drawing.Color.LightGoldenrodYellow;
                                    GraphCom.GraphConfig[gp, 0].BackColor = clsComBase.ComBaseConfig.DigitalCtrlBackColor;
                                    GraphCom.GraphConfig[gp, 0].XDivNum = 1;
                                    GraphCom.GraphConfig[gp, 0].LgYChannelNum = TOTAL_SUB_PANEL_MAX;
                                    for (ch = 0; ch < TOTAL_SUB_PANEL_MAX; ch++)
                                    {
                                        GraphCom.GraphConfig[gp, 0].LgYChannel[ch] = ch;
                                    }
                                    break;

                                // Any other panel index of the main dataset is left unchanged.
                                default:
                                    break;
                            }
                            break;
                        // Any other dataset under data type 11 gets case 1's eight-row, 32-window,
                        // one-channel-per-slot layout, but with a legend area of 140 instead of
                        // 190.
                        default:
                            GraphCom.GPanelConfig[gp].XNum = 1;
                            GraphCom.GPanelConfig[gp].YNum = 8;
                            GraphCom.GPanelConfig[gp].WinNum = 32;
                            GraphCom.GPanelConfig[gp].MessageBoxOn = true;
                            for (ch = 0; ch < totalCh; ch++)
                            {
                                GraphCom.GraphConfig[gp, ch].LegendSpace = 140;
                                GraphCom.GraphConfig[gp, ch].LeftSpace = 50;
                                GraphCom.GraphConfig[gp, ch].BackColor = System.Drawing.Color.Snow;
                                GraphCom.GraphConfig[gp, ch].LgYChannelNum = 1;
                                GraphCom.GraphConfig[gp, ch].LgYChannel[0] = ch;
                                GraphCom.GraphConfig[gp, ch].LChannnelDraw[0].LineColor =
                                    System.Drawing.Color.Blue;
                                GraphCom.GraphConfig[gp, ch].LgUnit = MsrChannel.DataChannel[cgHandle, ch].Unit;
                                GraphCom.GraphConfig[gp, ch].LgUnitSymbol = MsrChannel.DataChannel[cgHandle, ch].UnitSymbol;
                            }
                            break;
                    }
                    break;
                // Nothing is written for data types without a case, including 0, negatives and
                // values above 11, so the configuration already in the shared arrays stays in
                // effect.
                default:
                    break;
            }
        }
    }
}
