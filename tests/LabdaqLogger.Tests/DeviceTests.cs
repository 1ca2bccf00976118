using System;
using System.Threading;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    // A measurement on the device stand-in (stubs/, preloaded by test.sh) through the program's own device code.
    [Collection("static")]
    public class DeviceTests
    {
        int adCg;

        public DeviceTests()
        {
            Environment.SetEnvironmentVariable("TUSB0224ADM_SIGNAL", "2.0:5,0.5:2");
            LabdaqLogger.clsMain.SelectModel();
            MsrUnit.Initial();
            DaqControl.Initial();
            DaqControl.InitialDevice();
            clsComBase.SetupdaqControlCustom();
            clsComBase.SetTlDeviceCustom();
            GraphCom.Initial();
            clsDataset.InitialDatasets();
            for (int cg = 0; cg < MsrChannel.CHANNELGROUP_MAX; cg++)
                MsrChannel.GDataChannel[cg].Enable = false;
            DaqControl.ArOperationOn = false;
            TlDevice.BoardConfig.SampleNum = 400;
            clsDataset.CurAdDsHandle = clsDataset.CreateDataSet("AD", "", clsDataset.DSTYPE_AD, 0, 0, 0);
            adCg = clsDataset.Datasets[clsDataset.CurAdDsHandle].ChannelGroupHandle;
        }

        static DaqControl.enumMsrStatus Run(Action whileRunning)
        {
            DaqControl.SamplingStop = false;
            DaqControl.OpenDevice();
            Assert.True(DaqControl.SetupSampling());
            Assert.True(DaqControl.StartSampling());
            DaqControl.enumMsrStatus st;
            DateTime limit = DateTime.Now.AddSeconds(20);
            while ((st = DaqControl.MsrStatus()) != DaqControl.enumMsrStatus.SampleEnd
                && st != DaqControl.enumMsrStatus.SampleStop && st != DaqControl.enumMsrStatus.SampleError
                && DateTime.Now < limit)
            {
                whileRunning();
                Thread.Sleep(20);
            }
            DaqControl.CloseDevice();
            return st;
        }

        [Fact]
        public void MeasurementRecordsTheSignalAndEndsBySampleNum()
        {
            Assert.Equal(DaqControl.enumMsrStatus.SampleEnd, Run(() => { }));

            double dt = MsrChannel.GDataChannel[adCg].Interval;
            Assert.Equal(0.001, dt, 9);
            double[] amp = { 2.0, 0.5 }, freq = { 5, 2 };
            for (int ch = 0; ch < 2; ch++)
            {
                Assert.True(MsrChannel.DataChannel[adCg, ch].DataNum >= 400);
                for (int i = 0; i < 400; i++)
                {
                    double x = 0, y = 0;
                    Assert.True(MsrChannel.GetChannelData(adCg, ch, i, ref x, ref y));
                    Assert.Equal(amp[ch] * Math.Sin(2 * Math.PI * freq[ch] * i * dt), y, 4);
                }
            }
        }

        [Fact]
        public void SamplingStopEndsTheRunEarly()
        {
            TlDevice.BoardConfig.SampleNum = 60000;
            Assert.Equal(DaqControl.enumMsrStatus.SampleStop, Run(() =>
            {
                if (MsrChannel.DataChannel[adCg, 0].DataNum > 100)
                    DaqControl.SamplingStop = true;
            }));
            Assert.True(MsrChannel.DataChannel[adCg, 0].DataNum < 60000);
        }
    }
}
