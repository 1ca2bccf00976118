/*
 * Tests for channel-group statistics, cursor spans, dataset add and overwrite, panel capacity and
 * AD group setup, all against static program state. The constructor resets that state before each
 * test, and the shared "static" collection keeps these tests from running alongside others that
 * touch the same statics.
 */
using System;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    [Collection("static")]
    public class MsrChannelTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with fresh units,
        /// datasets and graph settings. Every channel group is also disabled, so
        /// GetEnableChannelGroup and CreateDataSet find free groups.
        /// </summary>
        public MsrChannelTests()
        {
            MsrUnit.Initial();
            clsDataset.InitialDatasets();
            GraphCom.Initial();
            for (int cg = 0; cg < MsrChannel.CHANNELGROUP_MAX; cg++)
                MsrChannel.GDataChannel[cg].Enable = false;
        }

        [Fact]
        public void StatisticsAreTakenBetweenTheCursorsInEitherOrder()
        {
            double[] values = { 1, 2, 3, 4, 10 };
            int cg = MsrChannel.GetEnableChannelGroup();
            MsrChannel.InitChannelGroup(cg, MsrChannel.CGTYPE_TIME, 0.01, new DateTime(2024, 1, 1, 12, 0, 0));
            MsrChannel.InitChannel(cg, 0, "ch0", "kgf", 2);
            for (int i = 0; i < values.Length; i++)
                MsrChannel.AppendChannelData(cg, 0, values[i], 0, 0);

            // The cursors are passed in reverse order, 3 then 1. The statistics still cover
            // samples 1 to 3 (values 2, 3, 4), so the 10 at index 4 is left out.
            MsrChannel.GetChannelStatisticsByText(cg, 0, 3, 1, out string d, out string max, out string avg, out string min, out string sd);

            Assert.Equal("-2.0", d);        // y(1) - y(3)
            Assert.Equal("4.0", max);
            Assert.Equal("3.0", avg);
            Assert.Equal("2.0", min);
            Assert.Equal("0.816", sd);      // population σ of 2, 3, 4
            Assert.Equal("kgf", MsrChannel.GetChannelDataSymbol(cg, 0));
        }

        [Fact]
        public void CursorSpanOnADateTimeAxisIsTheTimeBetweenTheCursors()
        {
            int cg = MsrChannel.GetEnableChannelGroup();
            MsrChannel.InitChannelGroup(cg, MsrChannel.CGTYPE_TIME, 0.001, new DateTime(2024, 1, 1, 12, 0, 0));
            GraphDef.stGraphConfig g = new GraphDef.stGraphConfig();
            // A fresh config is needed so that only BgType and the cursors differ from the
            // defaults.
            GraphCom.InitialGraphConfig(ref g);
            g.BgType = GraphDef.enumGridType.DateTime;
            string p1, p2, dx;

            g.CursorPosition1 = 25;
            g.CursorPosition2 = 1025;       // 1.025 s - 0.025 s is a hair under 1 s in doubles
            GraphCom.GetGraphCursorTimeInfo(g, cg, out p1, out p2, out dx);
            // The span is printed to three decimals, so the double just under 1 still reads
            // 1.000s.
            Assert.Equal("1.000s", dx);

            // With cursor 2 before cursor 1, the span is negative: (750 - 1000) × 0.001 s = -0.250
            // s.
            g.CursorPosition1 = 1000;
            g.CursorPosition2 = 750;
            GraphCom.GetGraphCursorTimeInfo(g, cg, out p1, out p2, out dx);
            Assert.Equal("-0.250s", dx);
        }

        [Fact]
        public void UpdateAddsAChannelOrOverwritesTheLastOne()
        {
            clsDataset.CurFuncGen.Initial();
            clsDataset.CurFuncGen.FuncGenConfig.SignalBaseFreq = 10.0;
            clsDataset.CurFuncGen.FuncGenConfig.SamplingFreq = 1000.0;
            clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = 1.0;
            clsDataset.CurFuncGen.FuncGenConfig.MaxAmplitude = 2.0;
            clsDataset.CurFuncGen.FuncGenConfig.MinAmplitude = -2.0;
            // A 1 s signal sampled at 1 kHz fills channel 0 with 1000 samples.
            int ds = clsDataset.CreateDataSet("Signal Gen", "", clsDataset.DSTYPE_FUNCGEN, 0, 1, 0);
            int cg = clsDataset.Datasets[ds].ChannelGroupHandle;

            clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = 0.5;
            clsDataset.CurFuncGen.FuncGenConfig.OutputOverWrite = clsDataset.DATA_MODE_ADD;
            // In add mode, the 0.5 s signal becomes a new channel 1 holding 500 samples.
            clsDataset.UpdateDataSet(ds, 0);
            Assert.Equal(2, MsrChannel.GDataChannel[cg].ChannelNum);
            Assert.Equal(500, MsrChannel.DataChannel[cg, 1].DataNum);
            Assert.Equal(2.0, MsrChannel.DataChannel[cg, 1].DataMax, 9);     // the range the graphs scale to, taken for the new channel too

            clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = 0.2;
            clsDataset.CurFuncGen.FuncGenConfig.OutputOverWrite = clsDataset.DATA_MODE_OVWRT;
            // In overwrite mode, the last channel is replaced with 200 samples. The channel count
            // stays at 2 and channel 0 keeps its 1000 samples.
            clsDataset.UpdateDataSet(ds, 0);
            Assert.Equal(2, MsrChannel.GDataChannel[cg].ChannelNum);
            Assert.Equal(200, MsrChannel.DataChannel[cg, 1].DataNum);
            Assert.Equal(1000, MsrChannel.DataChannel[cg, 0].DataNum);
        }

        [Fact]
        public void AdDatasetIsRefusedWhenOnlyOnePanelIsLeftForItsGraphAndReadOut()
        {
            // All panels but the last are taken, leaving one free. An AD dataset needs two panels,
            // one for its graph and one for its readout, so creation returns -1.
            for (int gp = 0; gp < clsDataset.DATASET_MAX - 1; gp++)
                GraphCom.GPanelConfig[gp].Enable = true;

            Assert.Equal(-1, clsDataset.CreateDataSet("AD", "", clsDataset.DSTYPE_AD, 0, 1, 1));
        }

        [Fact]
        public void AdGroupFollowsTheDeviceSettingsAndIsResetByCreatingItAgain()
        {
            // Two AD channels plus one arithmetic-operation channel should give a group of three.
            // The operation's name and unit sit at index 2, the slot after the AD channels.
            DaqControl.Initial();
            TlDevice.LowHighSpeedMeasureMode = 0;
            TlDevice.BoardConfig.ChannelNum = 2;
            TlDevice.BoardConfig.SampleNum = 100;
            TlDevice.MsrConfig.SamplingClockSecValue = 0.01;
            DaqControl.ArOperationOn = true;
            DaqControl.ArOperationChannelNum = 1;
            DaqControl.ArOperationName[2] = "AP00 Fx";
            DaqControl.ArOperationUnit[2] = "N";
            try
            {
                int ds = clsDataset.CreateDataSet("AD", "", clsDataset.DSTYPE_AD, 0, 1, 0);
                int cg = clsDataset.Datasets[ds].ChannelGroupHandle;

                Assert.Equal(3, MsrChannel.GDataChannel[cg].ChannelNum);
                Assert.Equal(0.01, MsrChannel.GDataChannel[cg].Interval, 12);
                Assert.Equal(100, MsrChannel.DataChannel[cg, 1].DataNumMax);
                Assert.Equal("ADIN_CH1", MsrChannel.DataChannel[cg, 1].Name);
                Assert.Equal("V", MsrChannel.GetChannelDataSymbol(cg, 1));
                Assert.Equal("N", MsrChannel.GetChannelDataSymbol(cg, 2));
                Assert.Equal(-10.0, MsrChannel.DataChannel[cg, 0].DataMin);

                MsrChannel.AppendChannelData(cg, 0, 1.0, 0, 0);
                Assert.Equal("", MsrChannel.GetChannelYDataText(cg, 0, 1, false));     // a cursor past a run that stopped early reads nothing
                // Rebuilding the group and then re-adding the operation channel clears all data
                // and restores the count of three.
                MsrChannel.CreateChannelGroupAD(cg);
                MsrChannel.AddChannelGroupArOperation(cg);
                Assert.Equal(0, MsrChannel.DataChannel[cg, 0].DataNum);
                Assert.Equal(0, MsrChannel.GDataChannel[cg].DataNum);
                Assert.Equal(3, MsrChannel.GDataChannel[cg].ChannelNum);
            }
            finally
            {
                // ArOperationOn is static, so it is reset here even when an assertion fails;
                // otherwise later tests would inherit the operation channel.
                DaqControl.ArOperationOn = false;
            }
        }
    }
}
