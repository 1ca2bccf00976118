/*
 * Fills the shared graph-panel tables in GraphCom for one panel index, choosing a layout from the
 * DataType of the dataset named by dsHandle. Each branch writes the panel's grid and window count
 * into GraphCom.GPanelConfig. It then writes margins, background, plotted channel and axis units
 * for each graph slot into that panel's row of GraphCom.GraphConfig, taking the units from the
 * MsrChannel tables of the dataset's channel group. Nothing is returned, so later code sees the
 * result only through those static tables. A DataType value that no case matches leaves both
 * tables untouched.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Labdaq7
{
    internal partial class clsComBase
    {
        /// <summary>
        /// dsHandle indexes clsDataset.Datasets, and gpIndex is used directly as the first index
        /// into both GraphCom tables, so both must be in range of those arrays. The method
        /// overwrites only the fields it names; any other field of the panel or its graphs keeps
        /// the value it held before the call.
        /// </summary>
        public static void SetupGpanelConfigCustomModel02(int dsHandle, int gpIndex)
        {
          // Graph Panel Configuration : Model = 02 (Custom=02への対応
          //--------------------------
            int chgHandle;
            // e is only a copy of gpIndex and serves as the panel row in every GraphCom access
            // below.
            int e;
            // k walks graph slots or channel numbers in the loops. ua picks the single graph slot
            // being filled in the branches that configure only the first one or two graphs.
            int k, ua, l;
            // m is the number of graph slots each loop visits (0 to 63). GraphConfig's second
            // dimension must therefore hold at least 64 entries. In the branches that read
            // per-slot units, the DataChannel channel dimension must hold at least 64 entries too.
            int m = 64;

            // The channel group handle selects the row of MsrChannel.DataChannel and GDataChannel
            // from which every unit and symbol below is copied.
            chgHandle = clsDataset.Datasets[dsHandle].ChannelGroupHandle;

            e = gpIndex;

            // Each case value chooses one fixed layout. There is no default branch, so DataType 0
            // or 12, for example, returns with the existing panel configuration unchanged.
            switch (clsDataset.Datasets[dsHandle].DataType)
            {
                // Type 1 lays out one column of 8 rows with a window count of 32 and gives each of
                // the 64 slots its own channel.
                case 1:
                    // タイプ＝＝輝度分布
                    GraphCom.GPanelConfig[e].XNum = 1;
                    GraphCom.GPanelConfig[e].YNum = 8;
                    GraphCom.GPanelConfig[e].WinNum = 32;
                    // Every branch except panel 1 of type 11 turns this flag on.
                    GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                    // Slot k plots channel k alone in blue, so graph and channel numbers stay
                    // paired. For example, slot 5 shows channel 5 and takes channel 5's unit and
                    // symbol for its left axis. The 190 legend width here is wider than the 140
                    // used by most other types.
                    for (k = 0; k <= m - 1; k++)
                    {
                        GraphCom.GraphConfig[e, k].LegendSpace = 190;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LgYChannelNum = 1;
                        GraphCom.GraphConfig[e,k].LgYChannel[0] = k;
                        GraphCom.GraphConfig[e,k].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[e, k].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, k].Unit;
                        GraphCom.GraphConfig[e, k].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, k].UnitSymbol;
                    }
                    
                    break;
                // Types 2 through 6 share one branch. It uses the same slot-to-channel pairing as
                // type 1, but with 4 rows, a window count of 96 and a 140 legend width.
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    // タイプ＝＝リスト
                    GraphCom.GPanelConfig[e].XNum = 1;
                    GraphCom.GPanelConfig[e].YNum = 4;
                    GraphCom.GPanelConfig[e].WinNum = 96;
                    GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                    for (k = 0; k <= m - 1; k++)
                    {
                        GraphCom.GraphConfig[e, k].LegendSpace = 140;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LgYChannelNum = 1;
                        GraphCom.GraphConfig[e, k].LgYChannel[0] = k;
                        GraphCom.GraphConfig[e, k].LChannnelDraw[0].LineColor = Color.Blue;
                        GraphCom.GraphConfig[e, k].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, k].Unit;
                        GraphCom.GraphConfig[e, k].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, k].UnitSymbol;
                    }
                    
                    break;
                // Type 7 uses a single 1 by 1 window. The loop sets only margins and background
                // for all 64 slots, and slot 0 alone is then bound to channel 0.
                case 7:
                    // タイプ＝＝スカラ
                    GraphCom.GPanelConfig[e].XNum = 1;
                    GraphCom.GPanelConfig[e].YNum = 1;
                    GraphCom.GPanelConfig[e].WinNum = 1;
                    GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                    for (k = 0; k <= m - 1; k++)
                    {
                        GraphCom.GraphConfig[e, k].LegendSpace = 140;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                    }
                    ua = 0;
                    GraphCom.GraphConfig[e, ua].LgYChannelNum = 1;
                    GraphCom.GraphConfig[e, ua].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[0].LineColor = Color.Blue;
                    // Colors for draw entries 1 and 2 are preset even though only one Y channel is
                    // listed, so raising LgYChannelNum later finds red and green already assigned.
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[e, ua].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].Unit;
                    GraphCom.GraphConfig[e, ua].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].UnitSymbol;
                    // The bottom axis uses unit number 4 with the default symbol that
                    // MsrUnit.GetDefaultSymbolNo(0, 4) returns. It has a linear scale starting at
                    // 0.0 with a step of 1.0, drawn with 2 digits.
                    GraphCom.GraphConfig[e, ua].BgUnit = 4;
                    GraphCom.GraphConfig[e, ua].BgUnitSymbol = Labdaq7.MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[e, ua].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[e, ua].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[e, ua].BgLineaDrawDigits = 2;
                    
                    break;
                // Type 9 places two windows in one column with a 180 legend width. Slot 0 shows
                // channel 0 and slot 1 shows channel 1.
                case 9:
                    // タイプ＝＝２次元配列
                    GraphCom.GPanelConfig[e].XNum = 1;
                    GraphCom.GPanelConfig[e].YNum = 2;
                    GraphCom.GPanelConfig[e].WinNum = 2;
                    GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                    for (k = 0; k <= m - 1; k++)
                    {
                        GraphCom.GraphConfig[e, k].LegendSpace = 180;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                    }
                    ua = 0;
                    GraphCom.GraphConfig[e, ua].LgYChannelNum = 1;
                    GraphCom.GraphConfig[e, ua].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[e, ua].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].Unit;
                    GraphCom.GraphConfig[e, ua].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].UnitSymbol;
                    // Unlike types 7, 8 and 10, the bottom axis unit and symbol come from the
                    // channel group's interval fields in GDataChannel rather than the fixed unit
                    // 4. Both graphs therefore share the group's interval unit.
                    GraphCom.GraphConfig[e, ua].BgUnit = Labdaq7.MsrChannel.GDataChannel[chgHandle].IntervalUnit;
                    GraphCom.GraphConfig[e, ua].BgUnitSymbol = Labdaq7.MsrChannel.GDataChannel[chgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[e, ua].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[e, ua].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[e, ua].BgLineaDrawDigits = 2;
                    // Slot 1 repeats slot 0's settings with channel 1 as its data source and unit
                    // source.
                    ua = 1;
                    GraphCom.GraphConfig[e, ua].LgYChannelNum = 1;
                    GraphCom.GraphConfig[e, ua].LgYChannel[0] = 1;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[e, ua].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, 1].Unit;
                    GraphCom.GraphConfig[e, ua].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, 1].UnitSymbol;
                    GraphCom.GraphConfig[e, ua].BgUnit = Labdaq7.MsrChannel.GDataChannel[chgHandle].IntervalUnit;
                    GraphCom.GraphConfig[e, ua].BgUnitSymbol = Labdaq7.MsrChannel.GDataChannel[chgHandle].IntervalSymbol;
                    GraphCom.GraphConfig[e, ua].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[e, ua].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[e, ua].BgLineaDrawDigits = 2;
                    
                    break;
                // Types 8 and 10 set exactly the same fields and values as type 7: one window,
                // slot 0 bound to channel 0, three preset colors and the fixed unit-4 bottom axis.
                case 8:
                    // 高レートMCA(制御チャンネル２数値表示＋輝度分布)
                    GraphCom.GPanelConfig[e].XNum = 1;
                    GraphCom.GPanelConfig[e].YNum = 1;
                    GraphCom.GPanelConfig[e].WinNum = 1;
                    GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                    for (k = 0; k <= m - 1; k++)
                    {
                        GraphCom.GraphConfig[e, k].LegendSpace = 140;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                    }
                    
                    ua = 0;
                    GraphCom.GraphConfig[e, ua].LgYChannelNum = 1;
                    GraphCom.GraphConfig[e, ua].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[e, ua].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].Unit;
                    GraphCom.GraphConfig[e, ua].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].UnitSymbol;
                    //一次元ヒストグラム
                    GraphCom.GraphConfig[e, ua].BgUnit = 4;
                    GraphCom.GraphConfig[e, ua].BgUnitSymbol = Labdaq7.MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[e, ua].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[e, ua].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[e, ua].BgLineaDrawDigits = 2;
                    
                    break;
                // Identical to the type 8 branch above.
                case 10:
                    // 低レートMCA(輝度分布)
                    GraphCom.GPanelConfig[e].XNum = 1;
                    GraphCom.GPanelConfig[e].YNum = 1;
                    GraphCom.GPanelConfig[e].WinNum = 1;
                    GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                    for (k = 0; k <= m - 1; k++)
                    {
                        GraphCom.GraphConfig[e, k].LegendSpace = 140;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                        GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                    }
                    
                    ua = 0;
                    GraphCom.GraphConfig[e, ua].LgYChannelNum = 1;
                    GraphCom.GraphConfig[e, ua].LgYChannel[0] = 0;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[0].LineColor = Color.Blue;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[1].LineColor = Color.Red;
                    GraphCom.GraphConfig[e, ua].LChannnelDraw[2].LineColor = Color.Green;
                    GraphCom.GraphConfig[e, ua].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].Unit;
                    GraphCom.GraphConfig[e, ua].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].UnitSymbol;
                    //一次元ヒストグラム
                    GraphCom.GraphConfig[e, ua].BgUnit = 4;
                    GraphCom.GraphConfig[e, ua].BgUnitSymbol = Labdaq7.MsrUnit.GetDefaultSymbolNo(0, 4);
                    GraphCom.GraphConfig[e, ua].BgLinearBaseValue = 0.0;
                    GraphCom.GraphConfig[e, ua].BgLinearDivValue = 1.0;
                    GraphCom.GraphConfig[e, ua].BgLineaDrawDigits = 2;
                    
                    break;
                // Type 11 splits on the dataset. Dataset handle 0 is configured per panel index,
                // while every other dataset handle gets the 8-row, per-channel layout of the else
                // branch.
                case 11:
                    if (dsHandle == 0)
                    {
                        // Only GPANEL_NO0 and GPANEL_NO1 are handled; any other gpIndex for
                        // dataset 0 leaves the panel unchanged.
                        switch (gpIndex)
                        {
                            // Panel 0 gets two stacked windows: slot 0 for channel 0 and slot 1
                            // for channel 1, each with one blue line and the fixed unit-4 bottom
                            // axis. Unlike type 9, no red or green colors are preset.
                            case (int) eGpanelIndex.GPANEL_NO0:
                                // パルスハイトグラフ
                                GraphCom.GPanelConfig[e].XNum = 1;
                                GraphCom.GPanelConfig[e].YNum = 2;
                                GraphCom.GPanelConfig[e].WinNum = 2;
                                GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                                for (k = 0; k <= m - 1; k++)
                                {
                                    GraphCom.GraphConfig[e, k].LegendSpace = 140;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                                    GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                                    GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                                }

                                ua = 0;
                                GraphCom.GraphConfig[e, ua].LgYChannelNum = 1;
                                GraphCom.GraphConfig[e, ua].LgYChannel[0] = 0;
                                GraphCom.GraphConfig[e, ua].LChannnelDraw[0].LineColor = Color.Blue;
                                GraphCom.GraphConfig[e, ua].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].Unit;
                                GraphCom.GraphConfig[e, ua].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, 0].UnitSymbol;
                                GraphCom.GraphConfig[e, ua].BgUnit = 4;
                                GraphCom.GraphConfig[e, ua].BgUnitSymbol = Labdaq7.MsrUnit.GetDefaultSymbolNo(0, 4);
                                GraphCom.GraphConfig[e, ua].BgLinearBaseValue = 0.0;
                                GraphCom.GraphConfig[e, ua].BgLinearDivValue = 1.0;
                                GraphCom.GraphConfig[e, ua].BgLineaDrawDigits = 2;
                                ua = 1;
                                GraphCom.GraphConfig[e, ua].LgYChannelNum = 1;
                                GraphCom.GraphConfig[e, ua].LgYChannel[0] = 1;
                                GraphCom.GraphConfig[e, ua].LChannnelDraw[0].LineColor = Color.Blue;
                                GraphCom.GraphConfig[e, ua].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, 1].Unit;
                                GraphCom.GraphConfig[e, ua].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, 1].UnitSymbol;
                                GraphCom.GraphConfig[e, ua].BgUnit = 4;
                                GraphCom.GraphConfig[e, ua].BgUnitSymbol = Labdaq7.MsrUnit.GetDefaultSymbolNo(0, 4);
                                GraphCom.GraphConfig[e, ua].BgLinearBaseValue = 0.0;
                                GraphCom.GraphConfig[e, ua].BgLinearDivValue = 1.0;
                                GraphCom.GraphConfig[e, ua].BgLineaDrawDigits = 2;
                                break;
                            // Panel 1 touches only graph slot 0. It does not set the panel's grid,
                            // window count, message box flag or the other slots' margins, so those
                            // keep their earlier values. The slot is switched to a digital value
                            // display with a single X division, and its background comes from
                            // ComBaseConfig.DigitalCtrlBackColor instead of Snow.
                            case (int) eGpanelIndex.GPANEL_NO1:
                                // コインシデンス1 カウント表示
                                // コインシデンス1 カウント表示 / 2007/02/19
                                GraphCom.GraphConfig[e, 0].DigitalValueOn = 1;
                                GraphCom.GraphConfig[e, 0].LChannnelDraw[0].MarkerSize = 12;
                                GraphCom.GraphConfig[e, 0].LChannnelDraw[0].LineSize = 18;
                                GraphCom.GraphConfig[e, 0].LChannnelDraw[0].MarkerColor = Color.White;
                                GraphCom.GraphConfig[e, 0].LChannnelDraw[0].LineColor = Color.LightGoldenrodYellow;
                                GraphCom.GraphConfig[e, 0].BackColor = clsComBase.ComBaseConfig.DigitalCtrlBackColor;
                                GraphCom.GraphConfig[e, 0].XDivNum = 1;
                                // Two Y channels, 0 and 1, are listed for the one slot. Only draw
                                // entry 0 receives the marker and line styling set above.
                                GraphCom.GraphConfig[e, 0].LgYChannelNum = 2;
                                for (k = 0; k <= 2 - 1; k++)
                                {
                                    GraphCom.GraphConfig[e, 0].LgYChannel[k] = k;
                                }

                                break;
                        }
                    }
                    else
                    {
                        // タイプ＝＝TimeDifference以外のMarevent
                        GraphCom.GPanelConfig[e].XNum = 1;
                        GraphCom.GPanelConfig[e].YNum = 8;
                        GraphCom.GPanelConfig[e].WinNum = 32;
                        GraphCom.GPanelConfig[e].MessageBoxOn = true;       // MessageBox の有効化 / 2008/10/27
                        // Same per-slot pairing as type 1, with a 140 legend width. Slot k reads
                        // channel k's unit for every k from 0 to 63, so the group's channel
                        // dimension must cover all 64.
                        for (k = 0; k <= m - 1; k++)
                        {
                            GraphCom.GraphConfig[e, k].LegendSpace = 140;     // GraphCom.GraphConfig(*).LegendSpace を先に設定するように変更
                            GraphCom.GraphConfig[e, k].LeftSpace = 50;            // GraphCom.GraphConfig(*).LeftSpace を先に設定するように変更
                            GraphCom.GraphConfig[e, k].BackColor = Color.Snow;    // GraphCom.GraphConfig(*).BackColor を先に設定するように変更
                            GraphCom.GraphConfig[e, k].LgYChannelNum = 1;
                            GraphCom.GraphConfig[e, k].LgYChannel[0] = k;
                            GraphCom.GraphConfig[e, k].LChannnelDraw[0].LineColor = Color.Blue;
                            GraphCom.GraphConfig[e, k].LgUnit = Labdaq7.MsrChannel.DataChannel[chgHandle, k].Unit;
                            GraphCom.GraphConfig[e, k].LgUnitSymbol = Labdaq7.MsrChannel.DataChannel[chgHandle, k].UnitSymbol;
                        }
                    }

                    // No common step follows the switch, so each branch's writes are the whole
                    // effect of the call.
                    break;
            }
        }
    }
}
