using System;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    [Collection("static")]
    public class MsrChannelTests
    {
        public MsrChannelTests()
        {
            MsrUnit.Initial();
            clsDataset.InitialDatasets();
            GraphCom.Initial();
            for (int cg = 0; cg < MsrChannel.CHANNELGROUP_MAX; cg++)
                MsrChannel.GDataChannel[cg].Enable = false;
        }

        // A group of one channel holding the given samples, 0.01 s apart.
        static int MakeGroup(string unit, params double[] values)
        {
            int cg = MsrChannel.GetEnableChannelGroup();
            MsrChannel.InitChannelGroup(cg, MsrChannel.CGTYPE_TIME, 0.01, new DateTime(2024, 1, 1, 12, 0, 0));
            MsrChannel.InitChannel(cg, 0, "ch0", unit, 2);
            foreach (double v in values)
                MsrChannel.AppendChannelData(cg, 0, v, 0, 0);
            return cg;
        }

        [Fact]
        public void AppendedValuesReadBackAndOutOfRangeReadsGiveNothing()
        {
            int cg = MakeGroup("V", 1.0, 2.5, -3.0);

            // Past the planned length the buffer grows and DataNumMax follows.
            Assert.Equal(3, MsrChannel.DataChannel[cg, 0].DataNum);
            Assert.Equal(3, MsrChannel.DataChannel[cg, 0].DataNumMax);
            Assert.Equal(3, MsrChannel.GDataChannel[cg].DataNum);
            double x = 0, y = 0;
            Assert.True(MsrChannel.GetChannelData(cg, 0, 1, ref x, ref y));
            Assert.Equal(0.01, x, 12);
            Assert.Equal(2.5, y);
            Assert.Equal("2.5V", MsrChannel.GetChannelYDataText(cg, 0, 1, true));

            // The UI reads -1 before any sample and cursor positions past the data.
            x = 7; y = 7;
            Assert.False(MsrChannel.GetChannelData(cg, 0, -1, ref x, ref y));
            Assert.False(MsrChannel.GetChannelData(cg, 0, 3, ref x, ref y));
            Assert.Equal(7, y);
            Assert.Equal("", MsrChannel.GetChannelYDataText(cg, 0, -1, false));
            Assert.Equal("", MsrChannel.GetChannelYDataText(cg, 1, 0, false));
            MsrChannel.GetChannelStatisticsByText(cg, 0, 5, 9, out string d, out string max, out string avg, out string min, out string sd);
            Assert.Equal("", max);
            MsrChannel.GetChannelXDateTime(cg, -1, out DateTime dt);
            Assert.Equal(new DateTime(2024, 1, 1, 11, 59, 59, 990), dt);
        }

        [Fact]
        public void GroupMaxMinScansEveryChannelAndTakesTheLongestAsGroupCount()
        {
            int cg = MakeGroup("V", 1.0, 4.0, -2.0, 0.5);
            MsrChannel.InitChannel(cg, 1, "ch1", "V", 2);
            MsrChannel.AppendChannelData(cg, 1, 9.0, 0, 0);
            MsrChannel.GDataChannel[cg].DataNum = 0;

            MsrChannel.GetChannelGroupDataMaxMin(cg);

            Assert.Equal(4.0, MsrChannel.DataChannel[cg, 0].DataMax);
            Assert.Equal(-2.0, MsrChannel.DataChannel[cg, 0].DataMin);
            Assert.Equal(9.0, MsrChannel.DataChannel[cg, 1].DataMax);
            Assert.Equal(4, MsrChannel.GDataChannel[cg].DataNum);
        }

        [Fact]
        public void StatisticsAreTakenBetweenTheCursorsInEitherOrder()
        {
            int cg = MakeGroup("kgf", 1, 2, 3, 4, 10);

            MsrChannel.GetChannelStatisticsByText(cg, 0, 3, 1, out string d, out string max, out string avg, out string min, out string sd);

            Assert.Equal("-2.0", d);        // y(1) - y(3)
            Assert.Equal("4.0", max);
            Assert.Equal("3.0", avg);
            Assert.Equal("2.0", min);
            Assert.Equal("0.816", sd);      // population σ of 2, 3, 4
            Assert.Equal("kgf", MsrChannel.GetChannelDataSymbol(cg, 0));
        }

        static int CreateSine(double freq, double fs, double sec, double amp)
        {
            clsDataset.CurFuncGen.Initial();
            clsDataset.CurFuncGen.FuncGenConfig.SignalType = 0;
            clsDataset.CurFuncGen.FuncGenConfig.SignalBaseFreq = freq;
            clsDataset.CurFuncGen.FuncGenConfig.SamplingFreq = fs;
            clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = sec;
            clsDataset.CurFuncGen.FuncGenConfig.MaxAmplitude = amp;
            clsDataset.CurFuncGen.FuncGenConfig.MinAmplitude = -amp;
            return clsDataset.CreateDataSet("Signal Gen", "", clsDataset.DSTYPE_FUNCGEN, 0, 1, 0);
        }

        [Fact]
        public void FunctionGeneratorDatasetHoldsTheSignal()
        {
            int ds = CreateSine(10.0, 1000.0, 1.0, 2.0);
            int cg = clsDataset.Datasets[ds].ChannelGroupHandle;

            Assert.True(MsrChannel.GDataChannel[cg].Enable);
            Assert.Equal(1, MsrChannel.GDataChannel[cg].ChannelNum);
            Assert.Equal(0.001, MsrChannel.GDataChannel[cg].Interval, 12);
            Assert.Equal("sec", MsrUnit.GetSymbolName(cg, MsrChannel.GDataChannel[cg].IntervalUnit, MsrChannel.GDataChannel[cg].IntervalSymbol));
            Assert.Equal(1000, MsrChannel.DataChannel[cg, 0].DataNum);
            Assert.Equal(1000, MsrChannel.DataChannel[cg, 0].DataNumMax);
            Assert.Equal("SignalX", MsrChannel.DataChannel[cg, 0].Name);
            double x = 0, y = 0;
            MsrChannel.GetChannelData(cg, 0, 25, ref x, ref y);     // a quarter period of 10 Hz
            Assert.Equal(2.0, y, 9);
            Assert.Equal(2.0, MsrChannel.DataChannel[cg, 0].DataMax, 9);
            Assert.Equal(-2.0, MsrChannel.DataChannel[cg, 0].DataMin, 9);
        }

        [Fact]
        public void UpdateAddsAChannelOrOverwritesTheLastOne()
        {
            int ds = CreateSine(10.0, 1000.0, 1.0, 2.0);
            int cg = clsDataset.Datasets[ds].ChannelGroupHandle;

            clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = 0.5;
            clsDataset.CurFuncGen.FuncGenConfig.OutputOverWrite = clsDataset.DATA_MODE_ADD;
            clsDataset.UpdateDataSet(ds, 0);
            Assert.Equal(2, MsrChannel.GDataChannel[cg].ChannelNum);
            Assert.Equal(500, MsrChannel.DataChannel[cg, 1].DataNum);

            clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = 0.2;
            clsDataset.CurFuncGen.FuncGenConfig.OutputOverWrite = clsDataset.DATA_MODE_OVWRT;
            clsDataset.UpdateDataSet(ds, 0);
            Assert.Equal(2, MsrChannel.GDataChannel[cg].ChannelNum);
            Assert.Equal(200, MsrChannel.DataChannel[cg, 1].DataNum);
            Assert.Equal(1000, MsrChannel.DataChannel[cg, 0].DataNum);
        }

        [Fact]
        public void FftDatasetIsAFrequencyGroupWithThePeakInTheSignalBin()
        {
            // 64 Hz sampled at 1024 Hz for 1 s: exactly bin 64 of a 1 Hz grid.
            int src = CreateSine(64.0, 1024.0, 1.0, 1.0);
            FftAnalyze.InitialFftAnalyze();
            FftAnalyze.FftAnalyzeConfig.InputDsHandle = src;
            FftAnalyze.FftAnalyzeConfig.InputChannel = 0;

            int ds = clsDataset.CreateDataSet("FFT", "", clsDataset.DSTYPE_FFT, 0, 1, 0);
            int cg = clsDataset.Datasets[ds].ChannelGroupHandle;

            Assert.NotEqual(0, MsrChannel.GDataChannel[cg].CgType);
            Assert.Equal(MsrUnit.UT_FREQ, MsrChannel.GDataChannel[cg].IntervalUnit);
            Assert.Equal(1.0, MsrChannel.GDataChannel[cg].Interval, 12);
            Assert.Equal(512, MsrChannel.DataChannel[cg, 0].DataNum);
            Assert.Equal(512, MsrChannel.DataChannel[cg, 0].DataNumMax);
            double x = 0, rms = 0, off = 0;
            MsrChannel.GetChannelData(cg, 0, 64, ref x, ref rms);
            Assert.Equal(64.0, x, 9);
            Assert.InRange(rms, 0.70, 0.715);         // RMS of a unit sine, window gain corrected
            MsrChannel.GetChannelData(cg, 0, 200, ref x, ref off);
            Assert.True(off < 0.01);
        }

        [Fact]
        public void AdGroupFollowsTheDeviceSettingsAndIsResetByCreatingItAgain()
        {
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
                MsrChannel.CreateChannelGroupAD(cg);
                MsrChannel.AddChannelGroupArOperation(cg);
                Assert.Equal(0, MsrChannel.DataChannel[cg, 0].DataNum);
                Assert.Equal(0, MsrChannel.GDataChannel[cg].DataNum);
                Assert.Equal(3, MsrChannel.GDataChannel[cg].ChannelNum);
            }
            finally
            {
                DaqControl.ArOperationOn = false;
            }
        }
    }
}
