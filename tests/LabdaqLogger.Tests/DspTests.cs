using System;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    [Collection("static")]
    public class DspTests
    {
        public DspTests()
        {
            MsrUnit.Initial();
            clsDataset.InitialDatasets();
            GraphCom.Initial();
            for (int cg = 0; cg < MsrChannel.CHANNELGROUP_MAX; cg++)
                MsrChannel.GDataChannel[cg].Enable = false;
        }

        [Fact]
        public void FirLowPassPassesLowToneAndDampsHighTone()
        {
            // a 2 Hz sine plus a 200 Hz sine, 4 s at 1 kHz
            clsDataset.CurFuncGen.Initial();
            clsDataset.CurFuncGen.FuncGenConfig.SignalBaseFreq = 2.0;
            clsDataset.CurFuncGen.FuncGenConfig.SamplingFreq = 1000.0;
            clsDataset.CurFuncGen.FuncGenConfig.SignalDuration = 4.0;
            clsDataset.CurFuncGen.FuncGenConfig.MaxAmplitude = 1.0;
            clsDataset.CurFuncGen.FuncGenConfig.MinAmplitude = -1.0;
            int src = clsDataset.CreateDataSet("Signal Gen", "", clsDataset.DSTYPE_FUNCGEN, 0, 1, 0);
            int inCg = clsDataset.Datasets[src].ChannelGroupHandle;
            for (int i = 0; i < 4000; i++)
                MsrChannel.DataChannel[inCg, 0].DataDbl[i] += Math.Sin(2 * Math.PI * 200.0 * i / 1000.0);

            // the filter job with the FIR LPF of InitialLabFilter: fs/50 cut-off, 24 dB, automatic order
            DspFiler.InitialLabFilter();
            DspFiler.SelectFilterMode = 1;
            DspFiler.SelectFirType = DspFiler.FIR_TYPE_LPF;
            DspFiler.MainConfig.InputDsHandle = src;
            DspFiler.MainConfig.InputChannel = 0;
            int ds = clsDataset.CreateDataSet("Filter", "", clsDataset.DSTYPE_FILTER, 0, 1, 0);
            DspFiler.SelectFilterMode = 0;      // back to the IIR of the program's start

            // after the settling: the 2 Hz tone stays whole, and the output moves little from
            // sample to sample, as the 200 Hz tone would move it by up to 1.2
            double[] y = MsrChannel.DataChannel[clsDataset.Datasets[ds].ChannelGroupHandle, 0].DataDbl;
            double peak = 0, step = 0;
            for (int i = 2000; i < 4000; i++)
            {
                peak = Math.Max(peak, Math.Abs(y[i]));
                step = Math.Max(step, Math.Abs(y[i] - y[i - 1]));
            }
            Assert.InRange(peak, 0.8, 1.2);
            Assert.True(step < 0.1, step.ToString());
        }

        [Fact]
        public void IirDesign_ChebyshevOrderFollowsItsSpec_BandFiltersKeepTheirOrderAndWidth()
        {
            string st = "";
            DspFiler.InitialLabFilter();
            DspFiler.SetMainConfigSamplingFreq(1000.0);

            // Chebyshev LPF 20 Hz, 1 dB ripple, 24 dB at 30 Hz: acosh(31.1) / acosh(1.51) = 4.2
            Assert.Equal(0, DspFiler.SetConfigIirFilter(DspFiler.IIR_TYPE_LPF, DspFiler.FLT_SHAPE_CHEBI, DspFiler.FLT_CON_B2D, 20.0, 1, DspFiler.FLT_DIM_OFF, 0, 24, 10.0, 0.0, ref st));
            Assert.Equal(5, DspFiler.IirConf[DspFiler.IIR_TYPE_LPF].Dimension);

            // Butterworth BPF 50 Hz, 20 Hz wide, 18 dB 20 Hz beyond: a prototype of order 3
            Assert.Equal(0, DspFiler.SetConfigIirFilter(DspFiler.IIR_TYPE_BPF, DspFiler.FLT_SHAPE_BATER, DspFiler.FLT_CON_B2D, 50.0, 1, DspFiler.FLT_DIM_OFF, 0, 18, 20.0, 20.0, ref st));
            Assert.Equal(6, DspFiler.IirConf[DspFiler.IIR_TYPE_BPF].Dimension);

            // a 30 Hz wide band with a set order keeps its half width 15 / 50
            Assert.Equal(0, DspFiler.SetConfigIirFilter(DspFiler.IIR_TYPE_BPF, DspFiler.FLT_SHAPE_BATER, DspFiler.FLT_CON_B2D, 50.0, 1, DspFiler.FLT_DIM_ON, 4, 24, 10.0, 30.0, ref st));
            Assert.Equal(4, DspFiler.IirConf[DspFiler.IIR_TYPE_BPF].Dimension);
            Assert.Equal(0.3, DspFiler.IirConf[DspFiler.IIR_TYPE_BPF].BandWidthNorm, 9);
        }
    }
}
