/*
 * Fills the shared panel and per-graph settings tables in GraphCom for two custom models, choosing
 * a layout from the data type of a dataset. It also picks the model-specific loader for the
 * startup configuration file. Each setup method first looks up the dataset's channel group handle.
 * It then writes panel counts into GPanelConfig and legend, margin, colour, channel and axis
 * settings into GraphConfig rows for the panel index it was given. Channel units and unit symbols
 * are copied from MsrChannel, so the channel group must already be filled in before either setup
 * method runs. Nothing is reset first, so any GraphConfig field a branch does not write keeps its
 * earlier value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Labdaq7
{
    //=============================共通クラス
    partial class clsComBase
    {
        /// <summary>
        /// Sets up panel gpIndex for model 05 from the data type of dataset dsHandle. dsHandle also
        /// decides which digital layout is used, and gpIndex decides which monitor panel is built,
        /// so both must be valid indices into the Datasets and GraphCom tables. An out-of-range
        /// value raises IndexOutOfRangeException at the first table access. Data types with no
        /// case, DATATYPE_DGTLG and the ACQLOG dataset return without writing any setting.
        /// </summary>
        public static void SetupGpanelConfigCustomModel05(int dsHandle, int gpIndex)
        {
            // The channel group handle links this dataset to its rows in MsrChannel.DataChannel
            // and GDataChannel. Every unit, symbol, interval and channel-count lookup below goes
            // through it.
            int cgHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;
            // The panel index is used unchanged as the first index into both GPanelConfig and
            // GraphConfig, so panel 0 and panel 1 of the monitor are simply rows 0 and 1 of those
            // tables.
            int gpHandle = gpIndex;

            int l;
            int i;
            // Bounds the per-graph loops, so GraphConfig must have at least 64 entries in its
            // second dimension. The raw and averaged branches also read DataChannel rows 0 to 63,
            // so the channel group must have that many slots or those branches throw
            // IndexOutOfRangeException.
            int m = 64;//描画定数

            // The data type chooses the layout. Several types share one branch by falling through
            // stacked case labels, and each branch ends with break before the next type starts.
            switch (clsDataset.Datasets[dsHandle].DataType)
            {
                // Raw data gets one graph per channel: every one of the 64 graph rows is bound to
                // the channel with the same index. For example, graph 5 draws channel 5 and shows
                // channel 5's unit and symbol in its legend.
                case clsDataset.DATATYPE_RAW:
                    // The panel is one column by eight rows with WinNum 32. The averaged types use
                    // 4 rows with WinNum 96 instead.
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 8;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 32;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        // A legend space of 190 is the widest used in this method; the other
                        // branches use 140 or 180.
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 190;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                        // A channel count of 1 with slot 0 set to i makes each graph draw exactly
                        // one channel, drawn in blue.
                        GraphCom.GraphConfig[gpHandle, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gpHandle, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gpHandle, i].LChannnelDraw[0].LineColor = Color.Blue;
                        // The legend unit and symbol are copied from the matching channel at call
                        // time. A later change to the channel's unit shows up only if this setup
                        // runs again.
                        GraphCom.GraphConfig[gpHandle, i].LgUnit
                                        = MsrChannel.DataChannel[cgHandle, i].Unit;
                        GraphCom.GraphConfig[gpHandle, i].LgUnitSymbol
                                        = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                    }
                    break;

                // The averaged, added and multi types share one layout: a 1 by 4 panel with WinNum
                // 96. Each graph gets the same one-channel-per-graph binding as raw data, but with
                // legend space 140.
                case clsDataset.DATATYPE_AVE:
                case clsDataset.DATATYPE_AVEADD:
                case clsDataset.DATATYPE_MLT:
                case clsDataset.DATATYPE_MLL:
                case clsDataset.DATATYPE_MLLAVE:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 4;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 96;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gpHandle, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gpHandle, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gpHandle, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gpHandle, i].LgUnit
                                        = MsrChannel.DataChannel[cgHandle, i].Unit;
                        GraphCom.GraphConfig[gpHandle, i].LgUnitSymbol
                                        = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                    }
                    break;

                // The absolute type uses a single-graph panel. The loop sets legend space, margin
                // and background on all 64 rows, but only graph 0 gets a channel binding and axis
                // settings, so rows 1 to 63 keep whatever channel settings they held before.
                case clsDataset.DATATYPE_ABS:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 1;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 1;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }
                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    // Line colours are set for draw slots 0 to 2 while the legend holds one
                    // channel, so only slot 0 matches a bound channel here.
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // The x-axis unit is fixed to the base time unit, with its default symbol
                    // taken from MsrUnit. The TTF branch instead takes the axis unit from the
                    // channel group's interval.
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrUnit.UNIT_TIME;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                    // The linear axis uses base value 0.00 and division value 1.00, with labels
                    // drawn to 2 digits. The same three values are written in every branch that
                    // sets axis values.
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // The TTF type uses two stacked graphs (YNum 2, WinNum 2). Graph 0 draws channel 0
                // and graph 1 draws channel 1, each with its own unit in the legend.
                case clsDataset.DATATYPE_TTF:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 2;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 2;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        // A legend space of 180 is used here, wider than the 140 of the other
                        // single-channel time-axis branches.
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 180;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }

                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    // The axis unit and symbol come from the channel group's interval settings, so
                    // the axis follows the acquisition interval unit rather than a fixed time
                    // unit.
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;

                    // The second graph repeats the first but is bound to channel 1. The channel
                    // group must therefore have at least two DataChannel entries, because this
                    // branch reads index 1 directly.
                    l = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 1].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 1].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // TTA is set up exactly like the absolute type in this method: a single graph
                // bound to channel 0 on a fixed time axis.
                case clsDataset.DATATYPE_TTA:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 1;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 1;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }
                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrUnit.UNIT_TIME;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // FA repeats the same single-graph, channel 0, fixed time-axis setup as the
                // absolute and TTA types.
                case clsDataset.DATATYPE_FA:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 1;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 1;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }
                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrUnit.UNIT_TIME;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // For digital data, the layout depends first on which dataset is being shown and
                // then, for the monitor dataset, on which panel is being built.
                case clsDataset.DATATYPE_DGTL:
                    switch (dsHandle)
                    {
                        // The monitor dataset is built on two panels. Index 0 gets the grid of
                        // per-channel graphs, and index 1 gets one graph with DigitalValueOn set
                        // that lists several channels. Any other gpIndex falls out of the inner
                        // switch with nothing written.
                        case clsDataset.DATASET_ACQMON:
                            switch (gpIndex)
                            {
                                case 0:
                                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                                    GraphCom.GPanelConfig[gpHandle].YNum = 4;
                                    GraphCom.GPanelConfig[gpHandle].WinNum = 96;
                                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                                    for (i = 0; i < m; i++)
                                    {
                                        // XDivNum 10 is written on all 64 rows of this panel,
                                        // while panel 1 sets it to 1 on its single graph.
                                        GraphCom.GraphConfig[gpHandle, i].XDivNum = 10;
                                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 180;
                                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                                    }

                                    // Only the first 8 graphs are bound: graph l draws channel l
                                    // on a fixed time axis. Rows 8 to 63 keep their earlier
                                    // bindings.
                                    for (l = 0; l < 8; l++)
                                    {
                                        GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                                        GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = l;
                                        GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Indigo;
                                        GraphCom.GraphConfig[gpHandle, l].LgUnit
                                                        = MsrChannel.DataChannel[cgHandle, l].Unit;
                                        GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                                        = MsrChannel.DataChannel[cgHandle, l].UnitSymbol;
                                        GraphCom.GraphConfig[gpHandle, l].BgUnit
                                                        = MsrUnit.UNIT_TIME;
                                        GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                                        = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                                        GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                                        GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                                        GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                                    }
                                    break;

                                // Panel 1 writes only graph 0 and never touches GPanelConfig, so
                                // this panel's counts and message box flag stay whatever was set
                                // before.
                                case 1:
                                    GraphCom.GraphConfig[gpHandle, 0].DigitalValueOn = 1;
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].MarkerSize = 12;
                                    // Line size 18 and marker size 12 are set on draw slot 0
                                    // together with white markers, and are not set anywhere else
                                    // in this method.
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].LineSize = 18;
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].LineColor = Color.LightGoldenrodYellow;
                                    // The background comes from
                                    // ComBaseConfig.DigitalCtrlBackColor, not the fixed Snow used
                                    // by every other branch.
                                    GraphCom.GraphConfig[gpHandle, 0].BackColor = ComBaseConfig.DigitalCtrlBackColor;
                                    GraphCom.GraphConfig[gpHandle, 0].XDivNum = 1;
                                    // Graph 0 lists 8 channels, 0 to 7, so this one graph covers
                                    // the same channels that panel 0 spreads over eight graphs.
                                    GraphCom.GraphConfig[gpHandle, 0].LgYChannelNum = 8;
                                    for (i = 0; i < 8; i++) GraphCom.GraphConfig[gpHandle, 0].LgYChannel[i] = i;
                                break;
                        }
                            break;

                        // For the log dataset with digital data, nothing is written and the panel
                        // keeps its previous settings.
                        case clsDataset.DATASET_ACQLOG:
                            break;

                        // Other datasets get a 1 by 8 panel with WinNum 32 and one blue graph per
                        // channel. Here the loop runs to the group's ChannelNum instead of 64; for
                        // example, ChannelNum 12 configures rows 0 to 11 only. A ChannelNum larger
                        // than either table's second dimension throws.
                        default:
                            GraphCom.GPanelConfig[gpHandle].XNum = 1;
                            GraphCom.GPanelConfig[gpHandle].YNum = 8;
                            GraphCom.GPanelConfig[gpHandle].WinNum = 32;
                            GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                            for (i = 0; i < MsrChannel.GDataChannel[cgHandle].ChannelNum; i++)
                            {
                                GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                                GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                                GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                                GraphCom.GraphConfig[gpHandle, i].LgYChannelNum = 1;
                                GraphCom.GraphConfig[gpHandle, i].LgYChannel[0] = i;
                                GraphCom.GraphConfig[gpHandle, i].LChannnelDraw[0].LineColor = Color.Blue;
                                GraphCom.GraphConfig[gpHandle, i].LgUnit
                                                = MsrChannel.DataChannel[cgHandle, i].Unit;
                                GraphCom.GraphConfig[gpHandle, i].LgUnitSymbol
                                                = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                            }
                            break;
                    }
                    break;

                // DATATYPE_DGTLG, like any unlisted type under default, leaves every setting
                // unchanged.
                case clsDataset.DATATYPE_DGTLG:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Sets up panel gpIndex for model 07 with the same dispatch and preconditions as the model
        /// 05 method. The averaged types and the digital monitor get legend space 200. The digital
        /// monitor binds 9 channels instead of 8, and its graphs also get date-time axis settings
        /// and a line size of 2.
        /// </summary>
        public static void SetupGpanelConfigCustomModel07(int dsHandle, int gpIndex)
        {
            // The channel group handle of the dataset is used for all unit, interval and
            // channel-count lookups, as in the model 05 method.
            int cgHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;
            int gpHandle = gpIndex;

            int l;
            int i;
            // Bounds the per-graph loops. GraphConfig, and for the raw and averaged branches
            // DataChannel as well, must have at least 64 entries in their second dimension.
            int m = 64;//描画定数

            // Each data type selects one branch. A type with no case reaches default and writes
            // nothing.
            switch (clsDataset.Datasets[dsHandle].DataType)
            {
                // The raw layout is identical to model 05: a 1 by 8 panel with WinNum 32, legend
                // space 190 and graph i bound to channel i.
                case clsDataset.DATATYPE_RAW:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 8;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 32;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 190;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gpHandle, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gpHandle, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gpHandle, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gpHandle, i].LgUnit
                                        = MsrChannel.DataChannel[cgHandle, i].Unit;
                        GraphCom.GraphConfig[gpHandle, i].LgUnitSymbol
                                        = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                    }
                    break;

                // The averaged, added and multi types share one 1 by 4 panel with WinNum 96. They
                // differ from model 05 only in the wider legend space of 200.
                case clsDataset.DATATYPE_AVE:
                case clsDataset.DATATYPE_AVEADD:
                case clsDataset.DATATYPE_MLT:
                case clsDataset.DATATYPE_MLL:
                case clsDataset.DATATYPE_MLLAVE:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 4;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 96;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 200;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                        GraphCom.GraphConfig[gpHandle, i].LgYChannelNum = 1;
                        GraphCom.GraphConfig[gpHandle, i].LgYChannel[0] = i;
                        GraphCom.GraphConfig[gpHandle, i].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[gpHandle, i].LgUnit
                                        = MsrChannel.DataChannel[cgHandle, i].Unit;
                        GraphCom.GraphConfig[gpHandle, i].LgUnitSymbol
                                        = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                    }
                    break;

                // The absolute type uses a single graph bound to channel 0 on a fixed time axis.
                // Appearance is written on all 64 rows, but the channel binding is written on row
                // 0 only.
                case clsDataset.DATATYPE_ABS:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 1;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 1;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }
                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrUnit.UNIT_TIME;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // TTF splits channels 0 and 1 onto two stacked graphs, each with the channel
                // group's interval unit on its axis, the same as model 05.
                case clsDataset.DATATYPE_TTF:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 2;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 2;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 180;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }

                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;

                    // The second graph is bound to channel 1, so DataChannel must have an entry at
                    // index 1 for this group.
                    l = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 1].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 1].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrChannel.GDataChannel[cgHandle].IntervalUnit;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrChannel.GDataChannel[cgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // TTA repeats the absolute-type single-graph setup with the fixed base time unit.
                case clsDataset.DATATYPE_TTA:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 1;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 1;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }
                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrUnit.UNIT_TIME;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // FA uses the same single-graph, channel 0, time-axis setup as the absolute and
                // TTA types.
                case clsDataset.DATATYPE_FA:
                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                    GraphCom.GPanelConfig[gpHandle].YNum = 1;
                    GraphCom.GPanelConfig[gpHandle].WinNum = 1;
                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                    for (i = 0; i < m; i++)
                    {
                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                    }
                    l = 0;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                    GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[gpHandle, l].LgUnit
                                    = MsrChannel.DataChannel[cgHandle, 0].Unit;
                    GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                    = MsrChannel.DataChannel[cgHandle, 0].UnitSymbol;
                    GraphCom.GraphConfig[gpHandle, l].BgUnit
                                    = MsrUnit.UNIT_TIME;
                    GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                    = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                    GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                    GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                    break;

                // Digital data is laid out per dataset. Only the monitor dataset and the catch-all
                // default write settings; the log dataset writes none.
                case clsDataset.DATATYPE_DGTL:
                    switch (dsHandle)
                    {
                        case clsDataset.DATASET_ACQMON:
                            // Panel 0 gets the per-channel grid and panel 1 the single graph with
                            // DigitalValueOn set. Other panel indices write nothing.
                            switch (gpIndex)
                            {
                                case 0:
                                    GraphCom.GPanelConfig[gpHandle].XNum = 1;
                                    GraphCom.GPanelConfig[gpHandle].YNum = 4;
                                    GraphCom.GPanelConfig[gpHandle].WinNum = 96;
                                    GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                                    for (i = 0; i < m; i++)
                                    {
                                        // XDivNum 10 and legend space 200 are applied to all 64
                                        // rows, so rows that get no channel binding still change
                                        // their look.
                                        GraphCom.GraphConfig[gpHandle, i].XDivNum = 10;
                                        GraphCom.GraphConfig[gpHandle, i].LegendSpace = 200;
                                        GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                                        GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                                    }

                                    // The first 9 graphs are bound, graph l to channel l, one more
                                    // than in model 05. This reads DataChannel rows 0 to 8.
                                    for (l = 0; l < 9; l++)
                                    {
                                        GraphCom.GraphConfig[gpHandle, l].LgYChannelNum = 1;
                                        GraphCom.GraphConfig[gpHandle, l].LgYChannel[0] = l;
                                        GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineColor = Color.Indigo;
                                        // Line size 2 is written only on the monitor grid graphs.
                                        // The model 05 version leaves line size at its previous
                                        // value there.
                                        GraphCom.GraphConfig[gpHandle, l].LChannnelDraw[0].LineSize = 2;
                                        GraphCom.GraphConfig[gpHandle, l].LgUnit
                                                        = MsrChannel.DataChannel[cgHandle, l].Unit;
                                        GraphCom.GraphConfig[gpHandle, l].LgUnitSymbol
                                                        = MsrChannel.DataChannel[cgHandle, l].UnitSymbol;
                                        // The grid type is set to DateTime with Linear mode on
                                        // each of these graphs. The other branches leave BgType
                                        // and BgMode untouched.
                                        GraphCom.GraphConfig[gpHandle, l].BgType
                                                        = GraphDef.enumGridType.DateTime;
                                        GraphCom.GraphConfig[gpHandle, l].BgUnit
                                                        = MsrUnit.UNIT_TIME;
                                        GraphCom.GraphConfig[gpHandle, l].BgUnitSymbol
                                                        = MsrUnit.GetDefaultSymbolNo(MsrUnit.UNITTYPE_BASE, MsrUnit.UNIT_TIME);
                                        GraphCom.GraphConfig[gpHandle, l].BgMode
                                                        = GraphDef.enumGridMode.Linear;
                                        GraphCom.GraphConfig[gpHandle, l].BgLinearBaseValue = 0.00;
                                        GraphCom.GraphConfig[gpHandle, l].BgLinearDivValue = 1.00;
                                        GraphCom.GraphConfig[gpHandle, l].BgLineaDrawDigits = 2;
                                        // BgDateTimeDiv 3 is written together with the DateTime
                                        // grid type, and no other branch sets it.
                                        GraphCom.GraphConfig[gpHandle, l].BgDateTimeDiv = 3;
                                    }
                                    break;

                                // Panel 1 again touches only graph 0 and leaves the GPanelConfig
                                // counts as they were.
                                case 1:
                                    GraphCom.GraphConfig[gpHandle, 0].DigitalValueOn = 1;
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].MarkerSize = 12;
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].LineSize = 18;
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                    GraphCom.GraphConfig[gpHandle, 0].LChannnelDraw[0].LineColor = Color.LightGoldenrodYellow;
                                    GraphCom.GraphConfig[gpHandle, 0].BackColor = ComBaseConfig.DigitalCtrlBackColor;
                                    GraphCom.GraphConfig[gpHandle, 0].XDivNum = 1;
                                    // Graph 0 lists 9 channels, 0 to 8, so it matches the nine
                                    // graphs bound on panel 0.
                                    GraphCom.GraphConfig[gpHandle, 0].LgYChannelNum = 9;
                                    for (i = 0; i < 9; i++) GraphCom.GraphConfig[gpHandle, 0].LgYChannel[i] = i;
                                    break;
                             }
                            break;

                        case clsDataset.DATASET_ACQLOG:
                            break;

                        // The fallback for other datasets sizes its loop by the group's
                        // ChannelNum, exactly as in model 05.
                        default:
                            GraphCom.GPanelConfig[gpHandle].XNum = 1;
                            GraphCom.GPanelConfig[gpHandle].YNum = 8;
                            GraphCom.GPanelConfig[gpHandle].WinNum = 32;
                            GraphCom.GPanelConfig[gpHandle].MessageBoxOn = true;
                            for (i = 0; i < MsrChannel.GDataChannel[cgHandle].ChannelNum; i++)
                            {
                                GraphCom.GraphConfig[gpHandle, i].LegendSpace = 140;
                                GraphCom.GraphConfig[gpHandle, i].LeftSpace = 50;
                                GraphCom.GraphConfig[gpHandle, i].BackColor = Color.Snow;
                                GraphCom.GraphConfig[gpHandle, i].LgYChannelNum = 1;
                                GraphCom.GraphConfig[gpHandle, i].LgYChannel[0] = i;
                                GraphCom.GraphConfig[gpHandle, i].LChannnelDraw[0].LineColor = Color.Blue;
                                GraphCom.GraphConfig[gpHandle, i].LgUnit
                                                = MsrChannel.DataChannel[cgHandle, i].Unit;
                                GraphCom.GraphConfig[gpHandle, i].LgUnitSymbol
                                                = MsrChannel.DataChannel[cgHandle, i].UnitSymbol;
                            }
                            break;
                    }
                    break;

                // DATATYPE_DGTLG writes nothing, just like the default branch.
                case clsDataset.DATATYPE_DGTLG:
                    break;

                default:
                    break;
            }
        }
        //---------------------------------------------設定関係
        public static bool LoadFileAllConfigInit(out string fname)
        {
            // fn receives the name chosen by the selected loader. Every branch passes it as an out
            // argument, so it is definitely assigned before it is copied to fname.
            string fn;
            // r is never reassigned, so the method returns true whenever it returns normally,
            // whatever the loader did.
            bool r = true;

            // ModelNumber selects which model-specific loader reads the initial configuration.
            switch (ModelNumber)
            {
                case clsComMenu.MODEL_MODEL01:
                    LoadFileAllConfigInitModel01(out fn);
                    break;

                case clsComMenu.MODEL_MODEL02:
                    LoadFileAllConfigInitModel02(out fn);
                    break;

                case clsComMenu.MODEL_MODEL03:
                    LoadFileAllConfigInitModel03(out fn);
                    break;

                case clsComMenu.MODEL_MODEL04:
                    LoadFileAllConfigInitModel04(out fn);
                    break;

                case clsComMenu.MODEL_CUSTOM05:
                    LoadFileAllConfigInitModel05(out fn);
                    break;

                case clsComMenu.MODEL_CUSTOM06:
                    LoadFileAllConfigInitModel06(out fn);
                    break;

                case clsComMenu.MODEL_CUSTOM07:
                    LoadFileAllConfigInitModel06(out fn);
                    break;

                // An unknown model number falls back to the model 01 loader, so fname is still
                // set.
                default:
                    LoadFileAllConfigInitModel01(out fn);
                    break;
            }

            fname = fn;
            return r;
        }
    }
}
