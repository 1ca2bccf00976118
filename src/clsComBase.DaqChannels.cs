/*
 * Holds model-specific setup, chosen by the shared ModelNumber. InitialDaqChannelCustom,
 * ChangelDaqChannelCustom and SetupGpanelConfigCustom each switch on ModelNumber and call a
 * per-model routine, and they send any unlisted number to model 01. The initializers for models
 * 01, 02, 04 and 06 write channel counts, names, units, display ranges and decimal places into the
 * static TlDevice, DaqControl and MsrFile settings. Model 01 also stores arithmetic-channel
 * formula strings. The five BackupDatasetMainWindowViewModelNN methods share one body, which
 * copies buffered panel counts and geometry into the live panel arrays of dataset 0.
 */
namespace Labdaq7
{
    partial class clsComBase
    {
        /// <summary>
        /// Copies the BuffGPanel* values into the live GPanel* fields of
        /// clsDataset.Datasets[dsHandle]. Although it takes a handle, it acts only when dsHandle is
        /// 0. For any other value it returns without changing anything.
        /// </summary>
        public static void BackupDatasetMainWindowViewModel04(int dsHandle)
        {
            //  メイン画面の大パネルサイジングのバックアップ
            int i, ii;
            ii = dsHandle;
            if (ii == 0)
            {
                if (ii == 0)
                {
                    // The counts are copied before the loops, so each loop runs to the buffered
                    // count. For example, BuffGPanelNum = 3 and BuffGPanelNum2 = 0 copies entries
                    // 0 to 2 of the first set and nothing of the second. Live entries past the new
                    // count keep their old values.
                    clsDataset.Datasets[dsHandle].GPanelNum = clsDataset.Datasets[dsHandle].BuffGPanelNum;
                    clsDataset.Datasets[dsHandle].GPanelNum2 = clsDataset.Datasets[dsHandle].BuffGPanelNum2;
                    // Each live GPanel array must be at least as long as the buffered count. An
                    // index past its end throws partway through, after the counts have already
                    // been replaced.
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight[i];
                    }
                    // The second panel set is handled like the first, but its loop is bounded by
                    // GPanelNum2 instead of GPanelNum.
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum2; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop2[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop2[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft2[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth2[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight2[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i];
                    }
                }
            }
        }
        /// <summary>
        /// Same body as BackupDatasetMainWindowViewModel04. Only dataset 0 is touched: counts are
        /// copied first, then each panel set is copied up to its new count.
        /// </summary>
        public static void BackupDatasetMainWindowViewModel06(int dsHandle)
        {
            //  メイン画面の大パネルサイジングのバックアップ
            int i, ii;
            ii = dsHandle;
            if (ii == 0)
            {
                if (ii == 0)
                {
                    clsDataset.Datasets[dsHandle].GPanelNum = clsDataset.Datasets[dsHandle].BuffGPanelNum;
                    clsDataset.Datasets[dsHandle].GPanelNum2 = clsDataset.Datasets[dsHandle].BuffGPanelNum2;
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight[i];
                    }
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum2; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop2[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop2[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft2[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth2[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight2[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i];
                    }
                }
            }
        }
        /// <summary>
        /// Same copy as the other BackupDatasetMainWindowViewModelNN methods. Any handle other than
        /// 0 leaves the dataset unchanged.
        /// </summary>
        public static void BackupDatasetMainWindowViewModel03(int dsHandle)
        {
            //  メイン画面の大パネルサイジングのバックアップ
            int i, ii;
            ii = dsHandle;
            if (ii == 0)
            {
                if (ii == 0)
                {
                    clsDataset.Datasets[dsHandle].GPanelNum = clsDataset.Datasets[dsHandle].BuffGPanelNum;
                    clsDataset.Datasets[dsHandle].GPanelNum2 = clsDataset.Datasets[dsHandle].BuffGPanelNum2;
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight[i];
                    }
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum2; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop2[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop2[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft2[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth2[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight2[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i];
                    }
                }
            }
        }
        /// <summary>
        /// Identical to BackupDatasetMainWindowViewModel04. The same array-length precondition
        /// holds for both panel sets.
        /// </summary>
        public static void BackupDatasetMainWindowViewModel05(int dsHandle)
        {
            //  メイン画面の大パネルサイジングのバックアップ
            int i, ii;
            ii = dsHandle;
            if (ii == 0)
            {
                if (ii == 0)
                {
                    clsDataset.Datasets[dsHandle].GPanelNum = clsDataset.Datasets[dsHandle].BuffGPanelNum;
                    clsDataset.Datasets[dsHandle].GPanelNum2 = clsDataset.Datasets[dsHandle].BuffGPanelNum2;
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight[i];
                    }
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum2; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop2[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop2[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft2[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth2[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight2[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i];
                    }
                }
            }
        }
        /// <summary>
        /// Identical to BackupDatasetMainWindowViewModel04. Buffered counts are copied into dataset
        /// 0 before its panel geometry.
        /// </summary>
        public static void BackupDatasetMainWindowViewModel07(int dsHandle)
        {
            //  メイン画面の大パネルサイジングのバックアップ
            int i, ii;
            ii = dsHandle;
            if (ii == 0)
            {
                if (ii == 0)
                {
                    clsDataset.Datasets[dsHandle].GPanelNum = clsDataset.Datasets[dsHandle].BuffGPanelNum;
                    clsDataset.Datasets[dsHandle].GPanelNum2 = clsDataset.Datasets[dsHandle].BuffGPanelNum2;
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight[i];
                    }
                    for (i = 0; i < clsDataset.Datasets[dsHandle].GPanelNum2; i++)
                    {
                        clsDataset.Datasets[dsHandle].GPanelTop2[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop2[i];
                        clsDataset.Datasets[dsHandle].GPanelLeft2[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i];
                        clsDataset.Datasets[dsHandle].GPanelWidth2[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i];
                        clsDataset.Datasets[dsHandle].GPanelHeight2[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i];
                    }
                }
            }
        }
        public static void InitialDaqChannelCustom()
        {
            // Runs the channel initializer for the current ModelNumber. Numbers outside 1 to 7,
            // such as 0 or 8, fall back to the 9-channel layout of model 01.
            switch (ModelNumber)
            {
                case 1:
                    InitialDaqChannelCustomModel01();
                    break;
                case 2:
                    InitialDaqChannelCustomModel02();
                    break;
                case 3:
                    InitialDaqChannelCustomModel03();
                    break;
                case 4:
                    InitialDaqChannelCustomModel04();
                    break;
                case 5:
                    InitialDaqChannelCustomModel05();
                    break;
                case 6:
                    InitialDaqChannelCustomModel06();
                    break;
                case 7:
                    InitialDaqChannelCustomModel07();
                    break;
                default:
                    InitialDaqChannelCustomModel01();
                    break;
            }
        }
        public static void InitialDaqChannelCustomModel01()
        {
            int i;
            // Nine digitizer inputs occupy indices 0 to 8. The names and the defaults loop below
            // cover exactly these nine slots.
            TlDevice.BoardConfig.ChannelNum = 9;
            //  デジタイザチャンネル・チャンネル単位・表示データのMax・Min
            i = 00;
            DaqControl.DefChannelName[i] = "CH00 6分力計-VFX";
            i = 01;
            DaqControl.DefChannelName[i] = "CH01 6分力計-VFY";
            i = 02;
            DaqControl.DefChannelName[i] = "CH02 6分力計-VFZ";
            i = 03;
            DaqControl.DefChannelName[i] = "CH03 6分力計-VMX";
            i = 04;
            DaqControl.DefChannelName[i] = "CH04 6分力計-VMY";
            i = 05;
            DaqControl.DefChannelName[i] = "CH05 6分力計-VMY";
            i = 06;
            DaqControl.DefChannelName[i] = "CH06 差圧計";
            i = 07;
            DaqControl.DefChannelName[i] = "CH07 温度計";
            i = 08;
            DaqControl.DefChannelName[i] = "CH08 大気圧計";
            // Gives all nine inputs the same raw-voltage defaults: unit Volt, display range -1000
            // to 1000, and 3 decimal places.
            for (i = 0; i < 9; i++)
            {
                DaqControl.DefChannelUnit[i] = "Volt";
                DaqControl.DefChannelDataMax[i] = 1000.0;
                DaqControl.DefChannelDataMin[i] = -1000.0;
                DaqControl.DefChannelDecmalPoint[i] = 3;
            }
            //  演算チャンネル・チャンネル単位・表示データのMax・Min
            i = 09;
            // Arithmetic channels share the index space with the inputs. Their names therefore
            // start at slot 9, directly after the last digitizer channel, 8.
            DaqControl.ArOperationName[i] = "AP00 Fx";
            DaqControl.ArOperationUnit[i] = "N";
            i = 10;
            DaqControl.ArOperationName[i] = "AP01 Fy";
            DaqControl.ArOperationUnit[i] = "N";
            i = 11;
            DaqControl.ArOperationName[i] = "AP02 Fz";
            DaqControl.ArOperationUnit[i] = "N";
            i = 12;
            DaqControl.ArOperationName[i] = "AP03 Mx";
            DaqControl.ArOperationUnit[i] = "N.m";
            i = 13;
            DaqControl.ArOperationName[i] = "AP04 My";
            DaqControl.ArOperationUnit[i] = "N.m";
            i = 14;
            DaqControl.ArOperationName[i] = "AP05 Mz";
            DaqControl.ArOperationUnit[i] = "N";
            i = 15;
            DaqControl.ArOperationName[i] = "AP06 動圧";
            DaqControl.ArOperationUnit[i] = "Pa";
            i = 16;
            DaqControl.ArOperationName[i] = "AP07 温度計";
            DaqControl.ArOperationUnit[i] = "deg.C";
            i = 17;
            DaqControl.ArOperationName[i] = "AP08 大気圧";
            DaqControl.ArOperationUnit[i] = "hPa";
            i = 18;
            DaqControl.ArOperationName[i] = "AP09 大気密度";
            DaqControl.ArOperationUnit[i] = "kg/m3";
            i = 19;
            DaqControl.ArOperationName[i] = "AP10 流速";
            DaqControl.ArOperationUnit[i] = "m/s";
            i = 20;
            DaqControl.ArOperationName[i] = "AP11 3軸抗力合成値";
            DaqControl.ArOperationUnit[i] = "N";
            i = 21;
            DaqControl.ArOperationName[i] = "AP12 X軸抗力係数Cd_x";
            DaqControl.ArOperationUnit[i] = "-";
            i = 22;
            DaqControl.ArOperationName[i] = "AP13 Y軸抗力係数Cd_y";
            DaqControl.ArOperationUnit[i] = "-";
            i = 23;
            DaqControl.ArOperationName[i] = "AP14 Z軸抗力係数Cd_z";
            DaqControl.ArOperationUnit[i] = "-";
            i = 24;
            DaqControl.ArOperationName[i] = "AP15 X軸ﾓｰﾒﾝﾄ係数Cm_x";
            DaqControl.ArOperationUnit[i] = "-";
            i = 25;
            DaqControl.ArOperationName[i] = "AP16 Y軸ﾓｰﾒﾝﾄ係数Cm_y";
            DaqControl.ArOperationUnit[i] = "-";
            i = 26;
            DaqControl.ArOperationName[i] = "AP17 Z軸ﾓｰﾒﾝﾄ係数Cm_z";
            DaqControl.ArOperationUnit[i] = "-";
            // Sets range and precision defaults for all 18 arithmetic slots, 9 to 26. This
            // includes slots beyond the formulas assigned below.
            for (i = 09; i < 27; i++)
            {
                DaqControl.ArOperationDataMax[i] = 1000.0;
                DaqControl.ArOperationDataMin[i] = -1000.0;
                DaqControl.ArOperationDecmalPoint[i] = 3;
            }
            //  演算チャンネルの設定
            DaqControl.ArOperationOn = false;
            // The twelve formula strings below fill slots 9 to 20, the same count as
            // ArOperationChannelNum. They are stored while ArOperationOn stays false.
            DaqControl.ArOperationChannelNum = 12;
            // Each of ch9 to ch14 is a weighted sum of the six inputs ch0 to ch5, with one row of
            // coefficients per output. A 0.000000 weight drops that input, so ch13 ignores ch5 and
            // ch14 ignores ch4. With every input at 1.0, ch9 = 0.1+0.2+0.3+0.4+0.5+0.6 = 2.1.
            DaqControl.ArOperation[9] = "ch9  = 0.100000*ch0 + 0.200000*ch1 + 0.300000*ch2 + 0.400000*ch3 + 0.500000*ch4 + 0.600000*ch5";
            DaqControl.ArOperation[10] = "ch10 = 0.200000*ch0 + 0.300000*ch1 + 0.400000*ch2 + 0.500000*ch3 + 0.600000*ch4 + 0.700000*ch5";
            DaqControl.ArOperation[11] = "ch11 = 0.300000*ch0 + 0.400000*ch1 + 0.500000*ch2 + 0.600000*ch3 + 0.700000*ch4 + 0.800000*ch5";
            DaqControl.ArOperation[12] = "ch12 = 0.400000*ch0 + 0.500000*ch1 + 0.600000*ch2 + 0.700000*ch3 + 0.800000*ch4 + 0.900000*ch5";
            DaqControl.ArOperation[13] = "ch13 = 0.500000*ch0 + 0.600000*ch1 + 0.700000*ch2 + 0.800000*ch3 + 0.900000*ch4 + 0.000000*ch5";
            DaqControl.ArOperation[14] = "ch14 = 0.600000*ch0 + 0.700000*ch1 + 0.800000*ch2 + 0.900000*ch3 + 0.000000*ch4 + 0.100000*ch5";
            // Linear scalings of the single inputs ch6, ch7 and ch8. For example, ch6 = 1.0 gives
            // ch15 = 2.0*1.0 + 1.5 = 3.5.
            DaqControl.ArOperation[15] = "ch15 = 2.0*ch6 + 1.5";
            DaqControl.ArOperation[16] = "ch16 = 3.0*ch7 + 2.5";
            DaqControl.ArOperation[17] = "ch17 = 4.0*ch8 + 3.5";
            // Air density from temperature ch16 and pressure ch17: 1.293 scaled by 1/(1 + 0.00367*T)
            // and by pressure over 101.325. At ch16 = 20 and ch17 = 101.325 this gives 1.293 /
            // 1.0734 ≈ 1.205.
            DaqControl.ArOperation[18] = "ch18 = (1.293/(1.0 + 0.00367*ch16))*(ch17/101.325)";
            // Computes Sqrt(2*ch15/density), writing the ch18 density inline as its reciprocal
            // instead of reading ch18. For ch15 = 100, ch16 = 20 and ch17 = 101.325, the second
            // root is Sqrt(2*1.0734/1.293) ≈ 1.2886, which gives 10 × 1.2886 ≈ 12.89.
            DaqControl.ArOperation[19] = "ch19 = Sqrt(ch15)*Sqrt(2*101.325*(1 + 0.00367*ch16)/(1.293*ch17))";
            // Takes the magnitude of the three force channels ch9 to ch11. For values 3, 4 and 12
            // it gives Sqrt(9 + 16 + 144) = 13. Every formula here reads only channels with lower
            // indices than the one it defines.
            DaqControl.ArOperation[20] = "ch20 = Sqrt(Pow2(ch9) + Pow2(ch10) + Pow2(ch11))";
            // Marks 21 channels for text saving: the 9 inputs plus the 12 formula channels,
            // indices 0 to 20. Slots 21 to 26 are not set here.
            for (int i2 = 0; i2 < 21; i2++)
            {
                MsrFile.SaveTextConfig.ChannelOn[i2] = true;
            }

        }
        public static void InitialDaqChannelCustomModel02()
        {
            int i;
            // Sixteen inputs, named CH00 to CH15 below, with no arithmetic channels.
            TlDevice.BoardConfig.ChannelNum = 16;
            //  デジタイザチャンネル・チャンネル単位・表示データのMax・Min
            i = 00;
            DaqControl.DefChannelName[i] = "CH00";
            i = 01;
            DaqControl.DefChannelName[i] = "CH01";
            i = 02;
            DaqControl.DefChannelName[i] = "CH02";
            i = 03;
            DaqControl.DefChannelName[i] = "CH03";
            i = 04;
            DaqControl.DefChannelName[i] = "CH04";
            i = 05;
            DaqControl.DefChannelName[i] = "CH05";
            i = 06;
            DaqControl.DefChannelName[i] = "CH06";
            i = 07;
            DaqControl.DefChannelName[i] = "CH07";
            i = 08;
            DaqControl.DefChannelName[i] = "CH08";
            i = 09;
            DaqControl.DefChannelName[i] = "CH09";
            i = 10;
            DaqControl.DefChannelName[i] = "CH10";
            i = 11;
            DaqControl.DefChannelName[i] = "CH11";
            i = 12;
            DaqControl.DefChannelName[i] = "CH12";
            i = 13;
            DaqControl.DefChannelName[i] = "CH13";
            i = 14;
            DaqControl.DefChannelName[i] = "CH14";
            i = 15;
            DaqControl.DefChannelName[i] = "CH15";
            // This loop is bounded by TOTAL_SUB_PANEL_MAX rather than ChannelNum. It therefore
            // writes every slot up to that constant, whatever the active channel count.
            for (i = 0; i < TOTAL_SUB_PANEL_MAX; i++)
            {
                DaqControl.DefChannelUnit[i] = "Volt";
                DaqControl.DefChannelDataMax[i] = 1000.0;
                DaqControl.DefChannelDataMin[i] = -1000.0;
                DaqControl.DefChannelDecmalPoint[i] = 3;
            }
            //  演算チャンネルの設定なし
            DaqControl.ArOperationOn = false;
        }
        public static void InitialDaqChannelCustomModel04()
        {
            int i;
            // Only four inputs are active, yet names are written for all sixteen slots. The first
            // four names split the inputs into two units, UNIT0 and UNIT1, with two channels each.
            TlDevice.BoardConfig.ChannelNum = 04;
            //  デジタイザチャンネル・チャンネル単位・表示データのMax・Min
            i = 00;
            DaqControl.DefChannelName[i] = "UNIT0-CH00";
            i = 01;
            DaqControl.DefChannelName[i] = "UNIT0-CH01";
            i = 02;
            DaqControl.DefChannelName[i] = "UNIT1-CH00";
            i = 03;
            DaqControl.DefChannelName[i] = "UNIT1-CH01";
            i = 04;
            DaqControl.DefChannelName[i] = "CH04";
            i = 05;
            DaqControl.DefChannelName[i] = "CH05";
            i = 06;
            DaqControl.DefChannelName[i] = "CH06";
            i = 07;
            DaqControl.DefChannelName[i] = "CH07";
            i = 08;
            DaqControl.DefChannelName[i] = "CH08";
            i = 09;
            DaqControl.DefChannelName[i] = "CH09";
            i = 10;
            DaqControl.DefChannelName[i] = "CH10";
            i = 11;
            DaqControl.DefChannelName[i] = "CH11";
            i = 12;
            DaqControl.DefChannelName[i] = "CH12";
            i = 13;
            DaqControl.DefChannelName[i] = "CH13";
            i = 14;
            DaqControl.DefChannelName[i] = "CH14";
            i = 15;
            DaqControl.DefChannelName[i] = "CH15";
            for (i = 0; i < TOTAL_SUB_PANEL_MAX; i++)
            {
                DaqControl.DefChannelUnit[i] = "Volt";
                DaqControl.DefChannelDataMax[i] = 1000.0;
                DaqControl.DefChannelDataMin[i] = -1000.0;
                // Unlike the other initializers, this one shows values with 8 decimal places.
                DaqControl.DefChannelDecmalPoint[i] = 8;
            }
            //  演算チャンネルの設定なし
            DaqControl.ArOperationOn = false;
        }
        public static void InitialDaqChannelCustomModel06()
        {
            int i;
            // The channel count follows TOTAL_SUB_PANEL_MAX. The sixteen ADIN names below cover
            // indices 0 to 15.
            TlDevice.BoardConfig.ChannelNum = TOTAL_SUB_PANEL_MAX;
            //  デジタイザチャンネル・チャンネル単位・表示データのMax・Min
            i = 00;
            DaqControl.DefChannelName[i] = "ADIN-CH00";
            i = 01;
            DaqControl.DefChannelName[i] = "ADIN-CH01";
            i = 02;
            DaqControl.DefChannelName[i] = "ADIN-CH02";
            i = 03;
            DaqControl.DefChannelName[i] = "ADIN-CH03";
            i = 04;
            DaqControl.DefChannelName[i] = "ADIN-CH04";
            i = 05;
            DaqControl.DefChannelName[i] = "ADIN-CH05";
            i = 06;
            DaqControl.DefChannelName[i] = "ADIN-CH06";
            i = 07;
            DaqControl.DefChannelName[i] = "ADIN-CH07";
            i = 08;
            DaqControl.DefChannelName[i] = "ADIN-CH08";
            i = 09;
            DaqControl.DefChannelName[i] = "ADIN-CH09";
            i = 10;
            DaqControl.DefChannelName[i] = "ADIN-CH10";
            i = 11;
            DaqControl.DefChannelName[i] = "ADIN-CH11";
            i = 12;
            DaqControl.DefChannelName[i] = "ADIN-CH12";
            i = 13;
            DaqControl.DefChannelName[i] = "ADIN-CH13";
            i = 14;
            DaqControl.DefChannelName[i] = "ADIN-CH14";
            i = 15;
            DaqControl.DefChannelName[i] = "ADIN-CH15";
            for (i = 0; i < TOTAL_SUB_PANEL_MAX; i++)
            {
                DaqControl.DefChannelUnit[i] = "Volt";
                DaqControl.DefChannelDataMax[i] = 1000.0;
                DaqControl.DefChannelDataMin[i] = -1000.0;
                DaqControl.DefChannelDecmalPoint[i] = 3;
            }
            //  演算チャンネルの設定なし
            DaqControl.ArOperationOn = false;
        }
        /// <summary>
        /// The initializers for models 03, 05 and 07 have empty bodies. Choosing one of those
        /// models leaves DaqControl and TlDevice settings as they were.
        /// </summary>
        public static void InitialDaqChannelCustomModel03()
        {
        }
        public static void InitialDaqChannelCustomModel05()
        {
        }
        public static void InitialDaqChannelCustomModel07()
        {
        }
        public static void ChangelDaqChannelCustom()
        {
            // Dispatches by ModelNumber like InitialDaqChannelCustom, with the same fallback to
            // model 01. Every ChangeDaqChannelCustomModelNN target has an empty body, so this call
            // changes no state.
            switch (ModelNumber)
            {
                case 1:
                    ChangeDaqChannelCustomModel01();
                    break;
                case 2:
                    ChangeDaqChannelCustomModel02();
                    break;
                case 4:
                    ChangeDaqChannelCustomModel04();
                    break;
                case 6:
                    ChangeDaqChannelCustomModel06();
                    break;
                case 3:
                    ChangeDaqChannelCustomModel03();
                    break;
                case 5:
                    ChangeDaqChannelCustomModel05();
                    break;
                case 7:
                    ChangeDaqChannelCustomModel07();
                    break;
                default:
                    ChangeDaqChannelCustomModel01();
                    break;
            }

        }
        public static void ChangeDaqChannelCustomModel01()
        {
        }
        public static void ChangeDaqChannelCustomModel02()
        {
        }
        public static void ChangeDaqChannelCustomModel04()
        {
        }
        public static void ChangeDaqChannelCustomModel06()
        {
        }
        public static void ChangeDaqChannelCustomModel03()
        {
        }
        public static void ChangeDaqChannelCustomModel05()
        {
        }
        public static void ChangeDaqChannelCustomModel07()
        {
        }
        //  サブパネルの配置変更
        public static void SetupGpanelConfigCustom(int dsHandle, int gpIndex)
        {
            // Passes dsHandle and gpIndex unchanged to the per-model panel layout routine. Model
            // numbers outside 1 to 7 use the model 01 layout.
            switch (ModelNumber)
            {
                case 1:
                    SetupGpanelConfigCustomModel01(dsHandle, gpIndex);
                    break;
                case 2:
                    SetupGpanelConfigCustomModel02(dsHandle, gpIndex);
                    break;
                case 4:
                    SetupGpanelConfigCustomModel04(dsHandle, gpIndex);
                    break;
                case 6:
                    SetupGpanelConfigCustomModel06(dsHandle, gpIndex);
                    break;
                case 3:
                    SetupGpanelConfigCustomModel03(dsHandle, gpIndex);
                    break;
                case 5:
                    SetupGpanelConfigCustomModel05(dsHandle, gpIndex);
                    break;
                case 7:
                    SetupGpanelConfigCustomModel07(dsHandle, gpIndex);
                    break;
                default:
                    SetupGpanelConfigCustomModel01(dsHandle, gpIndex);
                    break;
            }
        }
    }
}
