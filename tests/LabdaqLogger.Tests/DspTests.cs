using System;
using Labdaq7;
using Xunit;

namespace LabdaqLogger.Tests
{
    public class DspTests
    {
        const double Fs = 1000.0;

        // Steady-state peak of the filter's output for a unit sine of the given frequency.
        static double PeakOut(Func<double, double> filter, double freq)
        {
            double peak = 0;
            for (int i = 0; i < 4000; i++)
            {
                double y = filter(Math.Sin(2 * Math.PI * freq * i / Fs));
                if (i >= 2000)
                    peak = Math.Max(peak, Math.Abs(y));
            }
            return peak;
        }

        // A 2 Hz tone passes, a 200 Hz tone is damped below a tenth.
        static void AssertLowPass(Func<Func<double, double>> newFilter)
        {
            Assert.InRange(PeakOut(newFilter(), 2.0), 0.8, 1.2);
            Assert.True(PeakOut(newFilter(), 200.0) < 0.1);
        }

        [Fact]
        public void FirLowPassPassesLowToneAndDampsHighTone()
        {
            // As DspFiler.InitialFirConfig/StartLabFilter set the LPF up: fs/50 cut-off, 24 dB, automatic order.
            Func<DspFir> make = () =>
            {
                var f = new DspFir();
                f.FilterType = DspCommon.TFilterType.ftLPF;
                f.AutoDimension = true;
                f.FreqSampling = Fs;
                f.FreqCutOff = Fs / 50.0;
                f.Attenation = 24;
                f.ElimWidth = 0.5;
                f.BeginThruFiltering();
                return f;
            };
            AssertLowPass(() => { var f = make(); return x => { double y = 0; f.ThruFiltering(x, ref y); return y; }; });
        }

        [Fact]
        public void IirButterworthLowPassPassesLowToneAndDampsHighTone()
        {
            Func<DspIir> make = () =>
            {
                var f = new DspIir();
                f.FilterType = DspCommon.TFilterType.ftLPF;
                f.FilterConfig = DspCommon.TFilterConfig.fcBiquad2D;
                f.FilterShape = DspIir.TFilterShape.fsButterworth;
                f.FilterDimPreferred = false;
                f.FreqSampling = Fs;
                f.FreqCutOff = Fs / 50.0;
                f.BandRipple = 1;
                f.Attenation = 24;
                f.ElimWidth = 0.5;
                f.BeginThruFiltering();
                return f;
            };
            AssertLowPass(() => { var f = make(); return x => { double y = 0; f.ThruFiltering(x, ref y); return y; }; });
        }

        [Fact]
        public void FftSpectrumOfSinePeaksInItsBin()
        {
            const int n = 1024;
            var re = new double[n];
            var im = new double[n];
            for (int i = 0; i < n; i++)
                re[i] = 2.0 * Math.Sin(2 * Math.PI * 50 * i / (double)n);
            int size = Dspfft.Nfft(ref re, ref im, 1000 + 24);
            Assert.Equal(n, size);
            var amp = new double[n];
            Dspfft.AmpPeakSpectrum(re, im, ref amp, n);
            int best = 0;
            for (int i = 1; i < n / 2; i++)
                if (amp[i] > amp[best])
                    best = i;
            Assert.Equal(50, best);
        }

        [Fact]
        public void BinaryBufferReadsBackWhatWasWritten()
        {
            var when = new DateTime(2023, 9, 26, 12, 34, 56);
            MyCsBase.StartSaveByte();
            MyCsBase.StringToBinary("計測ch1");
            MyCsBase.IntToBinary(-12345);
            MyCsBase.DoubleToBinary(3.25e-3);
            MyCsBase.BoolToBinary(true);
            MyCsBase.DateTimeToBinary(when);
            MyCsBase.StartLoadByte();
            Assert.Equal("計測ch1", MyCsBase.StringFromBinary());
            Assert.Equal(-12345, MyCsBase.IntFromBinary());
            Assert.Equal(3.25e-3, MyCsBase.DoubleFromBinary());
            Assert.True(MyCsBase.BoolFromBinary());
            Assert.Equal(when, MyCsBase.DateTimeFromBinary());
            Assert.Equal(MyCsBase.SaveByteCount, MyCsBase.LoadByteCount);
        }
    }
}
