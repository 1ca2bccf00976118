/*
 * Fills the shared graph-panel tables for one panel of one dataset. The layout is chosen from the
 * dataset's DataType and, for DataType 11, also from the dataset handle, the panel index and
 * clsComBase.ModelNumberSub. Where a branch sets a panel grid, it writes GraphCom.GPanelConfig[gp]
 * (columns, rows, window count, message box flag). It then styles a range of
 * GraphCom.GraphConfig[gp, i] entries and binds each to channel numbers, units and bottom-axis
 * settings. Units and interval settings are copied from MsrChannel under the dataset's channel
 * group handle, so that channel data must be filled before this runs. Nothing is returned; the
 * only results are writes to these static tables.
 */
using Labdaq7;

using System.Windows.Forms;
using System.Drawing;
namespace Labdaq7
{
    partial class clsComBase
    {
        /// <summary>
        /// Writes the layout for panel gpIndex of dataset dsHandle. Both values are used directly
        /// as array indexes, so they must be valid for clsDataset.Datasets and for the first
        /// dimension of GraphCom's tables. DataType 0, DataType values with no case, and unmatched
        /// inner cases write nothing, so the tables keep whatever they already held.
        /// </summary>
        public static void SetupGpanelConfigCustomModel03(int dsHandle, int gpIndex)
        {
            // The group handle selects the row of MsrChannel.DataChannel and
            // MsrChannel.GDataChannel from which every branch below reads units and interval
            // settings.
            int ChannelGroupHandle = Labdaq7.clsDataset.Datasets[dsHandle].ChannelGroupHandle;
            // gp and gpIndex hold the same value; gp indexes the tables, while gpIndex drives the
            // inner switch under DataType 11.
            int gp = gpIndex;
            int i, j, k;
            int chnum;
            // chnum is the number of GraphConfig entries styled by the shared loops, and it is the
            // legend channel count in the Scan branch. Changing it changes how many entries each
            // loop touches, so it must stay within the second dimension of GraphConfig and of
            // DataChannel.
            chnum = 64;

            // DataType picks the layout family. Cases 7, 8 and 10 write identical values; case 9
            // differs from them in its window count and its bottom-axis unit source.
            switch (clsDataset.Datasets[dsHandle].DataType)
            {
                // DataType 0 writes nothing and leaves the panel as it was.
                case 0:
                    break;
                case 1:
                    // One column by eight rows with 32 windows; each entry is bound to the single
                    // channel with its own index.
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 8;
                    GraphCom.GPanelConfig[gp].WinNum = 32;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                    // For i from 0 to 63, each entry gets the same margins and background, one
                    // legend channel equal to i, a blue line, and the unit and unit symbol of
                    // channel i in the group. For example, entry 5 shows channel 5 in channel 5's
                    // unit.
                    for (i = 0; i < chnum; i++)
                    {
                        GraphCom.GraphConfig[gp, i].LegendSpace = 190;
                        GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gp, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, i].Unit;
                        GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, i].UnitSymbol;
                    }


                    break;
                // DataTypes 2 to 6 share one layout: a 1 by 4 grid with 96 windows, bound one
                // channel per entry as in case 1, but with a narrower legend of 140.
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 4;
                    GraphCom.GPanelConfig[gp].WinNum = 96;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;


                    // Same per-entry binding as case 1 over entries 0 to 63: entry i shows channel
                    // i in channel i's unit.
                    for (i = 0; i < chnum; i++)
                    {
                        GraphCom.GraphConfig[gp, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gp, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, i].Unit;
                        GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, i].UnitSymbol;
                    }

                    break;

                // Single-window layout; of the 64 styled entries, only entry 0 is given a channel.
                case 7:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 1;
                    GraphCom.GPanelConfig[gp].WinNum = 1;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                    // All 64 entries are styled even though one window is shown, so every entry
                    // carries the same margins and background.
                    for (i = 0; i < chnum; i++)
                    {
                        GraphCom.GraphConfig[gp, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                    }


                    // Entry 0 shows channel 0 alone. Draw slots 1 and 2 also get colors, but
                    // LgYChannelNum is 1, so only slot 0 is bound to a channel here.
                    i = 0;
                    GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, 0].UnitSymbol;
                    // The bottom axis uses unit number 4 with the symbol returned by
                    // MsrUnit.GetDefaultSymbolNo(0, 4), a linear base of 0, a step of 1 and 2
                    // drawn digits.
                    GraphCom.GraphConfig[gp, i].BgUnit = 4;
                    GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;
                    break;

                // Two windows stacked in one column: entry 0 is bound to channel 0 and entry 1 to
                // channel 1.
                case 9:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 2;
                    GraphCom.GPanelConfig[gp].WinNum = 2;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;


                    for (i = 0; i < chnum; i++)
                    {
                        GraphCom.GraphConfig[gp, i].LegendSpace = 180;
                        GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                    }

                    // Unlike cases 7, 8 and 10, the bottom-axis unit and symbol come from the
                    // group's interval settings in GDataChannel rather than the fixed unit 4.
                    i = 0;
                    GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gp, i].BgUnit = MsrChannel.GDataChannel[ChannelGroupHandle].IntervalUnit;
                    GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrChannel.GDataChannel[ChannelGroupHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;

                    // Entry 1 repeats entry 0's settings but binds channel 1 and reads channel 1's
                    // unit and symbol.
                    i = 1;
                    GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, i].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, 1].Unit;
                    GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, 1].UnitSymbol;
                    GraphCom.GraphConfig[gp, i].BgUnit = MsrChannel.GDataChannel[ChannelGroupHandle].IntervalUnit;
                    GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrChannel.GDataChannel[ChannelGroupHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;
                    break;

                // Case 8 writes exactly the same values as case 7.
                case 8:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 1;
                    GraphCom.GPanelConfig[gp].WinNum = 1;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                    for (i = 0; i < chnum; i++)
                    {
                        GraphCom.GraphConfig[gp, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                    }

                    // Entry 0 alone is bound to channel 0, with the same fixed bottom-axis unit 4
                    // as case 7.
                    i = 0;
                    GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gp, i].BgUnit = 4;
                    GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;



                    break;

                // Case 10 also repeats case 7's values, so a change to one of cases 7, 8 or 10
                // must be copied to the others to keep them alike.
                case 10:
                    GraphCom.GPanelConfig[gp].XNum = 1;
                    GraphCom.GPanelConfig[gp].YNum = 1;
                    GraphCom.GPanelConfig[gp].WinNum = 1;
                    GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                    for (i = 0; i < chnum; i++)
                    {
                        GraphCom.GraphConfig[gp, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                    }

                    i = 0;
                    GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gp, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gp, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, 0].Unit;
                    GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gp, i].BgUnit = 4;
                    GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;



                    break;


                // DataType 11 picks the layout by dataset handle, then by panel index, then by
                // ModelNumberSub.
                case 11:


                    // Only dataset handle 0 has per-panel layouts; every other handle takes the
                    // default branch below.
                    switch (dsHandle)
                    {
                        case 0: // Counter

                            // The panel index selects Transient (0), histogram (1), Scan (2) or
                            // DIO (3); any other index writes nothing.
                            switch (gpIndex)
                            {
                                case 0: //Transient



                                    // Sub-model 0 groups four channels per window across 8
                                    // windows, and sub-model 1 gives each of 64 windows one
                                    // channel. Any other ModelNumberSub value leaves this panel
                                    // unchanged.
                                    if (clsComBase.ModelNumberSub == 0)
                                    {
                                        GraphCom.GPanelConfig[gp].XNum = 1;
                                        GraphCom.GPanelConfig[gp].YNum = 4;
                                        GraphCom.GPanelConfig[gp].WinNum = 8;
                                        GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                                        for (i = 0; i < chnum; i++)
                                        {
                                            // In this sub-model, every one of the 64 entries gets
                                            // 5 horizontal divisions.
                                            GraphCom.GraphConfig[gp, i].XDivNum = 5;
                                            GraphCom.GraphConfig[gp, i].LegendSpace = 180;
                                            GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                                            GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                                        }

                                        // j = i * 4, so entry 0 shows channels 0 to 3 and entry 7
                                        // shows channels 28 to 31, and the 8 windows together
                                        // cover channels 0 to 31. The legend unit is read from
                                        // channel j, the first of each group of four, so all four
                                        // channels in a window share that unit.
                                        for (i = 0; i < 8; i++)
                                        {
                                            j = i * 4;
                                            GraphCom.GraphConfig[gp, i].LgYChannelNum = 4;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[0] = j + 0;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[1] = j + 1;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[2] = j + 2;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[3] = j + 3;
                                            // The four draw slots are colored blue, red, green and
                                            // brown, in the same order as LgYChannel slots 0 to 3.
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[1].LineColor = Color.Red;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[2].LineColor = Color.Green;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[3].LineColor = Color.Brown;
                                            GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, j].Unit;
                                            GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, j].UnitSymbol;
                                            GraphCom.GraphConfig[gp, i].BgUnit = 4;
                                            GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                                            GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                                            GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                                            GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;
                                        }


                                    }
                                    else if (clsComBase.ModelNumberSub == 1)
                                    {
                                        // A 1 by 8 grid with 64 windows and 10 horizontal
                                        // divisions per entry.
                                        GraphCom.GPanelConfig[gp].XNum = 1;
                                        GraphCom.GPanelConfig[gp].YNum = 8;
                                        GraphCom.GPanelConfig[gp].WinNum = 64;
                                        GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                                        for (i = 0; i < chnum; i++)
                                        {
                                            GraphCom.GraphConfig[gp, i].XDivNum = 10;
                                            GraphCom.GraphConfig[gp, i].LegendSpace = 180;
                                            GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                                            GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                                        }

                                        // Each entry i shows channel i, but all 64 entries read
                                        // their unit and symbol from channel 0, unlike case 1,
                                        // which reads channel i's own unit.
                                        for (i = 0; i < 64; i++)
                                        {
                                            GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[0] = i;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                                            GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, 0].Unit;
                                            GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, 0].UnitSymbol;
                                            GraphCom.GraphConfig[gp, i].BgUnit = 4;
                                            GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                                            GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                                            GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                                            GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;
                                        }



                                    }


                                    break;
                                case 1: //histgram

                                    // Sub-model 0 of the histogram panel mirrors Transient
                                    // sub-model 0, except for a left margin of 40.
                                    if (clsComBase.ModelNumberSub == 0)
                                    {
                                        GraphCom.GPanelConfig[gp].XNum = 1;
                                        GraphCom.GPanelConfig[gp].YNum = 4;
                                        GraphCom.GPanelConfig[gp].WinNum = 8;
                                        GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                                        for (i = 0; i < chnum; i++)
                                        {
                                            GraphCom.GraphConfig[gp, i].XDivNum = 5;
                                            GraphCom.GraphConfig[gp, i].LegendSpace = 180;
                                            GraphCom.GraphConfig[gp, i].LeftSpace = 40;
                                            GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                                        }

                                        for (i = 0; i < 8; i++)
                                        {
                                            // j starts at 32, so entry 0 shows channels 32 to 35
                                            // and entry 7 shows channels 60 to 63. This covers
                                            // channels 32 to 63, while Transient sub-model 0
                                            // covers 0 to 31.
                                            j = 32 + i * 4;
                                            GraphCom.GraphConfig[gp, i].LgYChannelNum = 4;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[0] = j + 0;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[1] = j + 1;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[2] = j + 2;
                                            GraphCom.GraphConfig[gp, i].LgYChannel[3] = j + 3;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[1].LineColor = Color.Red;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[2].LineColor = Color.Green;
                                            GraphCom.GraphConfig[gp, i].LChannnelDraw[3].LineColor = Color.Brown;
                                            GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, j].Unit;
                                            GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, j].UnitSymbol;
                                            GraphCom.GraphConfig[gp, i].BgUnit = 4;
                                            GraphCom.GraphConfig[gp, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, 4);
                                            GraphCom.GraphConfig[gp, i].BgLinearBaseValue = 0;
                                            GraphCom.GraphConfig[gp, i].BgLinearDivValue = 1;
                                            GraphCom.GraphConfig[gp, i].BgLineaDrawDigits = 2;
                                        }
                                    }
                                    else if (clsComBase.ModelNumberSub == 1)
                                    {
                                        // Sub-model 1 turns entry 0 into a digital value display
                                        // of all 64 channels. GPanelConfig is not written here, so
                                        // the grid keeps the values it held before.
                                        GraphCom.GraphConfig[gp, 0].DigitalValueOn = 1;
                                        GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerSize = 12;
                                        GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineSize = 18;
                                        GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                        GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineColor = Color.LightGoldenrodYellow;
                                        GraphCom.GraphConfig[gp, 0].BackColor = clsComBase.ComBaseConfig.DigitalCtrlBackColor;


                                        // Two horizontal divisions, and 64 legend channels bound
                                        // to entry 0.
                                        GraphCom.GraphConfig[gp, 0].XDivNum = 2;
                                        GraphCom.GraphConfig[gp, 0].LgYChannelNum = 64;

                                        // Slot i holds channel i, so LgYChannel needs room for at
                                        // least 64 slots.
                                        for (i = 0; i < 64; i++)
                                        {
                                            GraphCom.GraphConfig[gp, 0].LgYChannel[i] = i;
                                        }
                                    }
                                    break;
                                case 2: //Scan
                                    // The Scan panel always uses the same digital display as
                                    // histogram sub-model 1, whatever the ModelNumberSub value,
                                    // and it also leaves GPanelConfig untouched.
                                    GraphCom.GraphConfig[gp, 0].DigitalValueOn = 1;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerSize = 12;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineSize = 18;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineColor = Color.LightGoldenrodYellow;
                                    GraphCom.GraphConfig[gp, 0].BackColor = clsComBase.ComBaseConfig.DigitalCtrlBackColor;


                                    GraphCom.GraphConfig[gp, 0].XDivNum = 2;
                                    // LgYChannelNum comes from chnum while the loop below uses a
                                    // literal 64; both equal 64, so they agree only while chnum
                                    // stays 64.
                                    GraphCom.GraphConfig[gp, 0].LgYChannelNum = chnum;

                                    for (i = 0; i < 64; i++)
                                    {
                                        GraphCom.GraphConfig[gp, 0].LgYChannel[i] = i;
                                    }


                                    break;
                                case 3: //DIO

                                    // The DIO panel uses the same digital styling on entry 0, but
                                    // sets no XDivNum, so that entry keeps its earlier division
                                    // count.
                                    GraphCom.GraphConfig[gp, 0].DigitalValueOn = 1;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerSize = 12;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineSize = 18;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                    GraphCom.GraphConfig[gp, 0].LChannnelDraw[0].LineColor = Color.LightGoldenrodYellow;
                                    GraphCom.GraphConfig[gp, 0].BackColor = clsComBase.ComBaseConfig.DigitalCtrlBackColor;


                                    // Thirty-two legend slots hold channels 32 to 63: slot 0 holds
                                    // channel 32 and slot 31 holds channel 63.
                                    GraphCom.GraphConfig[gp, 0].LgYChannelNum = 32;

                                    for (i = 0; i < 32; i++)
                                    {
                                        GraphCom.GraphConfig[gp, 0].LgYChannel[i] = 32 + i;
                                    }
                                    break;

                            }
                            break;
                        // Under DataType 11, datasets other than handle 0 get the case 1 grid (1
                        // by 8, 32 windows) with one channel per entry and a legend of 140.
                        default:
                            GraphCom.GPanelConfig[gp].XNum = 1;
                            GraphCom.GPanelConfig[gp].YNum = 8;
                            GraphCom.GPanelConfig[gp].WinNum = 32;
                            GraphCom.GPanelConfig[gp].MessageBoxOn = true;

                            // The loop bound is the group's ChannelNum rather than chnum, so the
                            // number of bound entries follows the group. That count must fit
                            // within GraphConfig's second dimension and within DataChannel.
                            for (i = 0; i < Labdaq7.MsrChannel.GDataChannel[ChannelGroupHandle].ChannelNum; i++)
                            {
                                GraphCom.GraphConfig[gp, i].LegendSpace = 140;
                                GraphCom.GraphConfig[gp, i].LeftSpace = 50;
                                GraphCom.GraphConfig[gp, i].BackColor = Color.Snow;
                                GraphCom.GraphConfig[gp, i].LgYChannelNum = 1;
                                GraphCom.GraphConfig[gp, i].LgYChannel[0] = i;
                                GraphCom.GraphConfig[gp, i].LChannnelDraw[0].LineColor = Color.Blue;
                                GraphCom.GraphConfig[gp, i].LgUnit = MsrChannel.DataChannel[ChannelGroupHandle, i].Unit;
                                GraphCom.GraphConfig[gp, i].LgUnitSymbol = MsrChannel.DataChannel[ChannelGroupHandle, i].UnitSymbol;
                            }
                            break;
                    }

                    // Ends DataType 11; every inner branch has already written its settings before
                    // reaching here.
                    break;

            };

        }


    }
}
