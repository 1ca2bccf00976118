/*
 * Fills the shared graph panel and graph settings in GraphCom for one dataset, with the layout
 * chosen by that dataset's DataType. The method reads the dataset's channel group handle and uses
 * it to copy the unit and unit symbol of each plotted channel from MsrChannel into the legend
 * fields. It writes GPanelConfig[gpIndex] for the grid and window counts. It writes
 * GraphConfig[gpIndex, n] for margins, colours, the channel list and the bottom axis unit. Values
 * it does not assign keep whatever they held before, so it overwrites and never resets.
 */
using System.Drawing;

namespace Labdaq7
{
    internal partial class clsComBase
    {

        /// <summary>
        /// dsHandle indexes clsDataset.Datasets and gpIndex indexes both GraphCom arrays. Each
        /// needs a valid entry, or the first array access throws before any setting is written. The
        /// call has no return value; all results land in the static GraphCom arrays, so the caller
        /// reads them from there afterwards.
        /// </summary>
        public static void SetupGpanelConfigCustomModel01(int dsHandle, int gpIndex)
        {
            // The channel group handle selects the row of MsrChannel.DataChannel and
            // MsrChannel.GDataChannel that holds this dataset's channels. Every unit and symbol
            // copied below comes from that row.
            int ghandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;
            // The panel index is used directly as the first index of GPanelConfig and GraphConfig,
            // with no range check.
            int gIndex = gpIndex;
            int i;

            // Number of graph entries each full loop touches. GraphConfig must hold at least 64
            // graphs per panel and DataChannel at least 64 channels per group for the loops that
            // index both with i.
            int chMax = 64;

            // The data type picks one of the fixed layouts below. The digital rate history type
            // then branches further on the dataset and panel numbers.
            switch (clsDataset.Datasets[dsHandle].DataType)
            {
                // For a data type with no case here, the method returns before writing anything,
                // so the panel keeps its earlier settings.
                default:
                    return;

                // One graph per channel: graph i draws channel i alone, in a 1 by 8 grid with 32
                // windows.
                case DataType.normal:
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 8;
                    GraphCom.GPanelConfig[gIndex].WinNum = 32;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;
                    // The loop sets all 64 graph entries even though WinNum is 32, so entries past
                    // the window count are filled as well.
                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 190;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                        // Worked case: when i is 5, graph 5 lists one channel, channel 5, draws it
                        // in blue, and takes its legend unit and symbol from channel 5 of the
                        // group.
                        GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                        // The legend unit follows the channel's own unit, so a change to channel
                        // units takes effect only after this setup runs again.
                        GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, i].Unit;
                        GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, i].UnitSymbol;
                    }
                    break;

                // Same one-channel-per-graph mapping as the normal type, but with a 1 by 4 grid,
                // 96 windows and a narrower legend of 140.
                case DataType.line:
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 4;
                    GraphCom.GPanelConfig[gIndex].WinNum = 96;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;
                    // The loop still stops at 64 entries, so it covers only the first 64 of the 96
                    // windows set just above.
                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, i].Unit;
                        GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, i].UnitSymbol;
                    }
                    break;

                // A single window whose only graph, graph 0, draws channel 0 against a time axis.
                case (DataType.cycle):
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 1;
                    GraphCom.GPanelConfig[gIndex].WinNum = 1;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;
                    // Margins and background are applied to all 64 entries, but only graph 0 has
                    // its channel list set below. Graphs 1 to 63 keep their previous channel
                    // settings.
                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                    }
                    // i is reused as a fixed graph index here, not as a loop counter.
                    i = 0;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    // Draw slots 1 and 2 receive red and green even though the channel count stays
                    // 1, so only slot 0's blue applies to the listed channel.
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 0].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 0].UnitSymbol;
                    // The bottom axis unit is the time unit cast to a byte, not a value read from
                    // the channel group.
                    GraphCom.GraphConfig[gIndex, i].BgUnit = (byte)MsrUnit.Unit.time;
                    // The default symbol number for the time unit is looked up with a first
                    // argument of 0.
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, (int)MsrUnit.Unit.time);
                    // Base 0, division 1 and 2 digits set the bottom axis's linear scale and the
                    // decimals it draws.
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    break;

                // Two windows stacked in a 1 by 2 grid: graph 0 draws channel 0 and graph 1 draws
                // channel 1, with a wider legend of 180.
                case DataType.tpa:
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 2;
                    GraphCom.GPanelConfig[gIndex].WinNum = 2;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;

                    // All 64 entries get the shared margins first, so graphs 0 and 1 can then
                    // overwrite only their channel and axis fields.
                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 180;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                    }

                    // Graph 0 uses channel 0 for both its plotted data and its legend unit.
                    i = 0;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 0].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 0].UnitSymbol;
                    // Unlike the single-window types, the bottom axis unit and symbol come from
                    // the group's interval settings in GDataChannel rather than the fixed time
                    // unit.
                    GraphCom.GraphConfig[gIndex, i].BgUnit = MsrChannel.GDataChannel[ghandle].IntervalUnit;
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrChannel.GDataChannel[ghandle].IntervalSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    // Graph 1 repeats graph 0's settings but for channel 1, using the same
                    // interval unit on its bottom axis.
                    i = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 1].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 1].UnitSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgUnit = MsrChannel.GDataChannel[ghandle].IntervalUnit;
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrChannel.GDataChannel[ghandle].IntervalSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    break;

                // Same layout as the cycle type: one window, graph 0 drawing channel 0 against the
                // fixed time unit with its default symbol.
                case DataType.npdf:
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 1;
                    GraphCom.GPanelConfig[gIndex].WinNum = 1;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;
                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                    }
                    i = 0;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 0].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgUnit = (byte)MsrUnit.Unit.time;
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, (int)MsrUnit.Unit.time);
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    break;

                // Same two-window layout as the tpa type: graphs 0 and 1 draw channels 0 and 1,
                // each with a legend of 180 and the group's interval unit on the bottom axis.
                case DataType.npdfdd:
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 2;
                    GraphCom.GPanelConfig[gIndex].WinNum = 2;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;

                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 180;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                    }

                    // First window: channel 0 with its own legend unit.
                    i = 0;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 0].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgUnit = MsrChannel.GDataChannel[ghandle].IntervalUnit;
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrChannel.GDataChannel[ghandle].IntervalSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    // Second window: channel 1, with the same axis scale of base 0, division 1 and
                    // 2 digits.
                    i = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 1].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 1].UnitSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgUnit = MsrChannel.GDataChannel[ghandle].IntervalUnit;
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrChannel.GDataChannel[ghandle].IntervalSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    break;

                // One window in which graph 0 draws channel 0 on a time axis, the same settings as
                // the cycle and npdf types.
                case DataType.ghc:
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 1;
                    GraphCom.GPanelConfig[gIndex].WinNum = 1;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;
                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                    }
                    i = 0;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 0].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgUnit = (byte)MsrUnit.Unit.time;
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, (int)MsrUnit.Unit.time);
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    break;

                // Also one window with graph 0 drawing channel 0 on a time axis. The only
                // difference from the cycle case is the data type that selects it.
                case DataType.totalCount:
                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                    GraphCom.GPanelConfig[gIndex].YNum = 1;
                    GraphCom.GPanelConfig[gIndex].WinNum = 1;
                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;
                    for (i = 0; i < chMax; i++)
                    {
                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                    }
                    i = 0;
                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 0].Unit;
                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gIndex, i].BgUnit = (byte)MsrUnit.Unit.time;
                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, (int)MsrUnit.Unit.time);
                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                    break;

                // This type's layout depends on which dataset and which panel are being set up,
                // not only on the data type.
                case DataType.digitalFileReaderD2DrateHistory:


                    // Dataset 0 gets hand-picked channel groups per panel. Any other dataset falls
                    // back to one channel per graph.
                    switch (dsHandle)
                    {
                        case 0:

                            // Only panels 0, 1 and 2 of dataset 0 are handled. Any other panel
                            // index ends up writing nothing.
                            switch (gpIndex)
                            {
                                // Panel 0 uses a 1 by 2 grid with two windows, but configures
                                // graphs 0 to 4.
                                case 0:
                                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                                    GraphCom.GPanelConfig[gIndex].YNum = 2;
                                    GraphCom.GPanelConfig[gIndex].WinNum = 2;
                                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;

                                    // Shared margins for panel 0: legend 140 and left 50 on all 64
                                    // entries.
                                    for (i = 0; i < chMax; i++)
                                    {
                                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 140;
                                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                                    }

                                    // Graph 0 overlays three channels in one plot.
                                    i = 0;
                                    // With a count of 3, slots 0, 1 and 2 of LgYChannel hold
                                    // channels 9, 10 and 11. They are drawn in blue, red and green
                                    // through the matching LChannnelDraw slots.
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 3;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 9;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[1] = 10;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[2] = 11;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                                    // The legend unit and symbol come from channel 9 only, so all
                                    // three overlaid channels are labelled with the first
                                    // channel's unit.
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 9].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 9].UnitSymbol;
                                    // Only graph 0 on this panel gets the time unit and linear
                                    // scale on its bottom axis. Graph 1 keeps whatever bottom axis
                                    // values it held before.
                                    GraphCom.GraphConfig[gIndex, i].BgUnit = (byte)MsrUnit.Unit.time;
                                    GraphCom.GraphConfig[gIndex, i].BgUnitSymbol = MsrUnit.GetDefaultSymbolNo(0, (int)MsrUnit.Unit.time);
                                    GraphCom.GraphConfig[gIndex, i].BgLinearBaseValue = 0;
                                    GraphCom.GraphConfig[gIndex, i].BgLinearDivValue = 1;
                                    GraphCom.GraphConfig[gIndex, i].BgLineaDrawDigits = 2;
                                    // Graph 1 overlays channels 12, 13 and 14 with the same three
                                    // colours and the unit of channel 12.
                                    i = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 3;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 12;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[1] = 13;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[2] = 14;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 12].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 12].UnitSymbol;
                                    // Graphs 2, 3 and 4 each draw a single channel, 15, 16 and 17
                                    // in order, in blue with that channel's own unit.
                                    i = 2;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 15;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 15].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 15].UnitSymbol;
                                    // Graph 3 takes channel 16, keeping the pattern of graph n
                                    // showing channel 13 + n for n from 2 to 4.
                                    i = 3;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 16;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 16].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 16].UnitSymbol;
                                    // Graph 4 takes channel 17, the last channel assigned on this
                                    // panel.
                                    i = 4;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 17;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 17].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 17].UnitSymbol;
                                    break;
                                // Panel 1 also uses two windows, but with a legend of 180 and a
                                // left margin of 40 instead of 50.
                                case 1:
                                    GraphCom.GPanelConfig[gIndex].XNum = 1;
                                    GraphCom.GPanelConfig[gIndex].YNum = 2;
                                    GraphCom.GPanelConfig[gIndex].WinNum = 2;
                                    GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;

                                    // These margins replace the panel-0 values for every entry of
                                    // panel 1's row.
                                    for (i = 0; i < chMax; i++)
                                    {
                                        GraphCom.GraphConfig[gIndex, i].LegendSpace = 180;
                                        GraphCom.GraphConfig[gIndex, i].LeftSpace = 40;
                                        GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                                    }

                                    // Graph 0 of panel 1 draws channel 15.
                                    i = 0;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 15;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                                    // The legend unit and symbol for graph 0 are read from channel
                                    // 21, a different entry from the plotted channel 15.
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 21].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 21].UnitSymbol;
                                    // Graph 1 draws channel 20 and reads its legend unit from
                                    // channel 26.
                                    i = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 20;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[1].LineColor = Color.Red;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[2].LineColor = Color.Green;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 26].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 26].UnitSymbol;
                                    // Graphs 2 and 3 each take one channel, 18 and 19, with the
                                    // unit read from the same channel.
                                    i = 2;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 18;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 18].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 18].UnitSymbol;
                                    i = 3;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 19;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 19].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 19].UnitSymbol;
                                    // Graph 4 draws channel 20 with channel 20's unit, so channel
                                    // 20 appears on both graph 1 and graph 4 of this panel.
                                    i = 4;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                    GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = 20;
                                    GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                    GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, 20].Unit;
                                    GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, 20].UnitSymbol;
                                    break;
                                // Panel 2 changes no panel-level layout and no margins. It
                                // rewrites only graph 0 of this panel.
                                case 2:
                                    // Turns on digital value display for graph 0 and styles its
                                    // single draw slot with a marker size of 12, a line size of
                                    // 18, a white marker, a yellow line and a dark cyan
                                    // background.
                                    GraphCom.GraphConfig[gIndex, 0].DigitalValueOn = 1;
                                    GraphCom.GraphConfig[gIndex, 0].LChannnelDraw[0].MarkerSize = 12;
                                    GraphCom.GraphConfig[gIndex, 0].LChannnelDraw[0].LineSize = 18;
                                    GraphCom.GraphConfig[gIndex, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                    GraphCom.GraphConfig[gIndex, 0].LChannnelDraw[0].LineColor = Color.Yellow;
                                    GraphCom.GraphConfig[gIndex, 0].BackColor = Color.DarkCyan;
                                    // The channel count is 18, which matches the loop below that
                                    // fills slots 0 to 17.
                                    GraphCom.GraphConfig[gIndex, 0].LgYChannelNum = 18;
                                    // A single division on the X axis.
                                    GraphCom.GraphConfig[gIndex, 0].XDivNum = 1;
                                    GraphCom.GraphConfig[gIndex, 0].LgYChannelNum = 18;
                                    // Lists channels 0 through 17 in order, so LgYChannel must
                                    // have at least 18 slots. Worked case: slot 7 holds channel 7.
                                    for (i = 0; i < 18; i++)
                                    {
                                        GraphCom.GraphConfig[gIndex, 0].LgYChannel[i] = i;
                                    }
                                    break;
                            }
                            break;

                        // Any dataset other than 0 gets the same one-channel-per-graph layout as
                        // the normal type, with a 1 by 8 grid and 32 windows.
                        default:
                            GraphCom.GPanelConfig[gIndex].XNum = 1;
                            GraphCom.GPanelConfig[gIndex].YNum = 8;
                            GraphCom.GPanelConfig[gIndex].WinNum = 32;
                            GraphCom.GPanelConfig[gIndex].MessageBoxOn = true;
                            for (i = 0; i < chMax; i++)
                            {
                                // The only difference from the normal case is the legend width,
                                // 140 here instead of 190.
                                GraphCom.GraphConfig[gIndex, i].LegendSpace = 140;
                                GraphCom.GraphConfig[gIndex, i].LeftSpace = 50;
                                GraphCom.GraphConfig[gIndex, i].BackColor = Color.Snow;
                                GraphCom.GraphConfig[gIndex, i].LgYChannelNum = 1;
                                GraphCom.GraphConfig[gIndex, i].LgYChannel[0] = i;
                                GraphCom.GraphConfig[gIndex, i].LChannnelDraw[0].LineColor = Color.Blue;
                                GraphCom.GraphConfig[gIndex, i].LgUnit = MsrChannel.DataChannel[ghandle, i].Unit;
                                GraphCom.GraphConfig[gIndex, i].LgUnitSymbol = MsrChannel.DataChannel[ghandle, i].UnitSymbol;
                            }
                            break;
                    }
                    break;

                // The snc type leaves both panel and graph settings as they were.
                case DataType.snc:
                    break;
            }
            // Every handled path reaches this point with its settings already written into
            // GraphCom.
            return;
        }

    }
}
