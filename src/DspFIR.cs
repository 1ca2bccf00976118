/*
 * Designs and runs a linear-phase FIR filter from windowed sinc taps, with a comb filter as a
 * separate mode. Each property setter stores its value and reruns FilterSetup, which clamps the
 * parameters, derives either the tap count or the transition width from the ripple and attenuation
 * targets, fills HsArray for the filter type, applies a window and records the delay in samples.
 * Filtering then reads HsArray and HsArrayDim, or NCombDelay for the comb. It runs either over a
 * whole array (BuffFiltering), which starts each call from zero history, or one sample at a time
 * (ThruFiltering), which keeps history in RingArray until BeginThruFiltering clears it.
 * FilterCharacter runs an FFT over the current taps to produce 256-point attenuation, phase or
 * group delay curves.
 */
using System;
using System.Windows.Forms;

namespace Labdaq7
{
    internal class DspFir
    {
        /// <summary>
        /// Capacity of the tap, history and ring arrays. The ring wraps at this size, validation
        /// resets any dimension at or above it to 63, and automatic sizing caps the tap count at
        /// it.
        /// </summary>
        private const int FIRHsArrayDimMax = 125;

        private const double FIRFilterFreqSampling = 1000.0;
        private const double FIRFilterFreqLowCutOff = 1.0;
        private const double FIRFilterFreqCutOff = 40.0;
        /// <summary>
        /// Also the floor for ripple: validation raises smaller values to 6 dB, and
        /// CalcFilterConfigParameter never uses less.
        /// </summary>
        private const int FIRFilterDbBandRipple = 6;
        private const int FIRFilterDbAttenation = 26;
        private const int FIRFilterHsArrayDim = 63;
        /// <summary>
        /// Normalised widths are fractions of the cut-off frequency: CalcFilterConfigParameter
        /// multiplies them by FrqCutOff to get a width in Hz.
        /// </summary>
        private const double FIRFilterNrmlBandWidth = 0.06;
        private const double FIRFilterNrmlElimWidth = 0.51;

        /// <summary>
        /// Number of points in each characteristic curve, which is half of the 512-point FFT used
        /// by FilterCharacter.
        /// </summary>
        private const int CHAR_ARRAYMAX = 256;

        /// <summary>
        /// Result of the last FilterSetup. Every filtering method returns it, and they filter only
        /// when it is true.
        /// </summary>
        private bool FSetupDone;
        private bool FEnabled;
        private bool AutoCalcHsDim;

        private DspCommon.TFilterType FIRFilterType;

        private double FrqSampling;
        private double FrqCutOff;
        private int DbBandRipple;
        private int DbAttenation;
        private double NrmlBandWidth;
        private double NrmlElimWidth;
        private int DbKsrAlpha;
        /// <summary>
        /// Delay through the filter in samples: half the comb delay, or (taps - 1) / 2 for the sinc
        /// filters.
        /// </summary>
        private double NSamplingDelay;
        /// <summary>
        /// Comb delay in samples, truncated from FrqSampling / FrqCutOff. For example, 1000 / 40
        /// gives 25.
        /// </summary>
        private int NCombDelay;
        private int HsArrayDim;
        private DspCommon.THsWindowType HsWindowType;

        /// <summary>
        /// Write position in RingArray. RingLoPtr and RingHiPtr are its wrap limits, set to 0 and
        /// FIRHsArrayDimMax by BeginThruFiltering.
        /// </summary>
        private int RingIdxPtr;
        private int RingLoPtr;
        private int RingHiPtr;

        /// <summary>
        /// Filter taps. Only the first HsArrayDim entries belong to the current design, and the
        /// filtering code relies on them being symmetric.
        /// </summary>
        public double[] HsArray = new double[125];
        /// <summary>
        /// Row 0 supplies samples before the start of the input array: BuffSample maps index -1 to
        /// column 124, -2 to column 123, and so on.
        /// </summary>
        private double[,] BuffArray = new double[2, 125];
        /// <summary>
        /// Last FIRHsArrayDimMax input samples for streaming mode. The slots stay zero until
        /// samples arrive, so early outputs see zero history.
        /// </summary>
        private double[] RingArray = new double[125];
        private double[] TFCharArray = new double[256];

        public bool IsReady => FSetupDone;

        public bool Enabled
        {
            get => FEnabled;
            set => FEnabled = value;
        }

        public bool AutoDimension
        {
            get => AutoCalcHsDim;
            set => AutoCalcHsDim = value;
        }

        /// <summary>
        /// Each setter below ignores an unchanged value. Otherwise it rebuilds the taps at once,
        /// and because FilterSetup clamps parameters, a getter can return something other than what
        /// was set. For example, a cut-off of 600 at 1000 Hz sampling reads back as 500.
        /// </summary>
        public DspCommon.TFilterType FilterType
        {
            get => FIRFilterType;
            set
            {
                if (value != FIRFilterType)
                {
                    FIRFilterType = value;
                    FSetupDone = FilterSetup();
                }
            }
        }

        public double FreqSampling
        {
            get => FrqSampling;
            set
            {
                if (value != FrqSampling)
                {
                    FrqSampling = value;
                    FSetupDone = FilterSetup();
                }
            }
        }

        public double FreqCutOff
        {
            get => FrqCutOff;
            set
            {
                if (value != FrqCutOff)
                {
                    FrqCutOff = value;
                    FSetupDone = FilterSetup();
                }
            }
        }

        public int FilterDim
        {
            get => HsArrayDim;
            set
            {
                if (value != HsArrayDim)
                {
                    HsArrayDim = value;
                    FSetupDone = FilterSetup();
                }
            }
        }

        public int BandRipple
        {
            get => DbBandRipple;
            set
            {
                if (value != DbBandRipple)
                {
                    DbBandRipple = value;
                    FSetupDone = FilterSetup();
                }
            }
        }

        public int Attenation
        {
            get => DbAttenation;
            set
            {
                if (value != DbAttenation)
                {
                    DbAttenation = value;
                    FSetupDone = FilterSetup();
                }
            }
        }

        /// <summary>
        /// Only the band-pass and band-reject designs use the band width, so for other filter types
        /// the value is stored and the taps are left as they are.
        /// </summary>
        public double BandWidth
        {
            get => NrmlBandWidth;
            set
            {
                if (value != NrmlBandWidth)
                {
                    NrmlBandWidth = value;
                    switch (FIRFilterType)
                    {
                        case DspCommon.TFilterType.ftBPF:
                        case DspCommon.TFilterType.ftBRF:
                            FSetupDone = FilterSetup();
                            break;

                        default:
                            return;
                    }
                }
            }
        }

        public double ElimWidth
        {
            get => NrmlElimWidth;
            set
            {
                if (value != NrmlElimWidth)
                {
                    NrmlElimWidth = value;
                    FSetupDone = FilterSetup();
                }
            }
        }

        /// <summary>
        /// Values outside the listed window types are ignored and leave the current window in
        /// place.
        /// </summary>
        public DspCommon.THsWindowType WindowType
        {
            get => HsWindowType;
            set
            {
                switch (value)
                {
                    case DspCommon.THsWindowType.hwNone:
                    case DspCommon.THsWindowType.hwHamming:
                    case DspCommon.THsWindowType.hwHanning:
                    case DspCommon.THsWindowType.hwBlackman:
                    case DspCommon.THsWindowType.hwBartlett:
                    case DspCommon.THsWindowType.hwKaiser:
                        if (value != HsWindowType)
                        {
                            HsWindowType = value;
                            FSetupDone = FilterSetup();
                        }
                        break;

                    default:
                        return;
                }
            }
        }

        public double SamplingDelay => NSamplingDelay;

        /// <summary>
        /// The ring is cleared first so streaming starts from zero history. The first FilterSetup
        /// then builds the default design: pass-through type, 1000 Hz sampling, 40 Hz cut-off, 63
        /// taps.
        /// </summary>
        public DspFir()
        {
            this.FEnabled = true;
            BeginThruFiltering();
            AutoCalcHsDim = false;
            FIRFilterType = DspCommon.TFilterType.ftPDF;
            FrqSampling = FIRFilterFreqSampling;
            FrqCutOff = FIRFilterFreqCutOff;
            HsArrayDim = FIRFilterHsArrayDim;
            DbBandRipple = FIRFilterDbBandRipple;
            DbAttenation = FIRFilterDbAttenation;
            NrmlBandWidth = FIRFilterNrmlBandWidth;
            if (AutoCalcHsDim)
                NrmlElimWidth = FIRFilterNrmlElimWidth;
            else
                NrmlElimWidth = FIRFilterNrmlElimWidth;
            HsWindowType = DspCommon.THsWindowType.hwNone;
            FSetupDone = FilterSetup();
        }

        /// <summary>
        /// Clamps the stored parameters in place. Sampling and tap count fall back to defaults when
        /// out of range, and cut-off goes to 1 Hz when not positive or to Fs/2 when at or above
        /// Nyquist. Ripple is made positive and raised to at least 6 dB, so -3 becomes 3 and then
        /// 6. A band width outside (0, ElimWidth) becomes half of ElimWidth, so 0.6 against 0.51
        /// becomes 0.255.
        /// </summary>
        public void ValidateFilterConfigParameter()
        {
            double FreqMax;

            if (FrqSampling <= 0.0)
                FrqSampling = FIRFilterFreqSampling;
            FreqMax = FrqSampling / 2.0;

            if (FrqCutOff <= 0.0)
                FrqCutOff = FIRFilterFreqLowCutOff;
            if (FrqCutOff >= FreqMax)
                FrqCutOff = FreqMax;

            DbBandRipple = Math.Abs(DbBandRipple);
            if (DbBandRipple < FIRFilterDbBandRipple)
                DbBandRipple = FIRFilterDbBandRipple;

            DbAttenation = Math.Abs(DbAttenation);

            NrmlElimWidth = Math.Abs(NrmlElimWidth);
            if (NrmlBandWidth <= 0.0)
                NrmlBandWidth = NrmlElimWidth / 2.0;
            if (NrmlBandWidth >= NrmlElimWidth)
                NrmlBandWidth = NrmlElimWidth / 2.0;

            if (HsArrayDim <= 0)
                HsArrayDim = FIRFilterHsArrayDim;
            if (HsArrayDim >= FIRHsArrayDimMax)
                HsArrayDim = FIRFilterHsArrayDim;
        }

        /// <summary>
        /// Converts the ripple and attenuation targets into Kaiser's length factor D, using the
        /// smaller of the passband and stopband deviations. With the defaults, 6 dB gives a
        /// deviation of 0.171 and 26 dB gives 0.0501, so A is 26 and D is (26 - 7.95) / 14.36,
        /// about 1.257. Automatic mode turns D into a tap count. Otherwise D and the fixed tap
        /// count set the transition width, so in manual mode a value set through ElimWidth is
        /// replaced.
        /// </summary>
        public void CalcFilterConfigParameter()
        {
            int WrkInt;
            double NrmlWidth, WrkNrml, MinRipple, WrkRipple, WrkAttenation;

            MinRipple = (double)Math.Abs(FIRFilterDbBandRipple) / 20.0;
            WrkRipple = (double)Math.Abs(DbBandRipple) / 20.0;
            WrkAttenation = (double)Math.Abs(DbAttenation) / 20.0;
            if (WrkRipple < MinRipple)
                WrkRipple = MinRipple;
            // Half the ripple in dB/20 gives 10^x, which is turned into the linear passband
            // deviation (p - 1) / (p + 1).
            WrkRipple = WrkRipple / 2.0;
            double PowRipple = Math.Pow(10.0, WrkRipple);
            double Delta, NrmlMember;
            double DeltaRipple = (PowRipple - 1.0) / (PowRipple + 1.0);
            double DeltaAttenation = Math.Pow(10.0, -(double)WrkAttenation);
            if (DeltaRipple < DeltaAttenation)
                Delta = DeltaRipple;
            else
                Delta = DeltaAttenation;
            NrmlMember = -20.0 * Math.Log10(Delta);
            double NrmlMemberToDenom;
            // At or below 21 dB the fixed factor 0.9222 is used instead of Kaiser's formula.
            if (NrmlMember > 21.0)
                NrmlMemberToDenom = (NrmlMember - 7.95) / 14.36;
            else
                NrmlMemberToDenom = 0.9222;
            if (AutoCalcHsDim)
            {
                switch (FIRFilterType)
                {
                    case DspCommon.TFilterType.ftBPF:
                    case DspCommon.TFilterType.ftBRF:
                        NrmlWidth = (NrmlElimWidth - NrmlBandWidth) * FrqCutOff;
                        break;

                    default:
                        NrmlWidth = NrmlElimWidth * FrqCutOff;
                        break;
                }
                // Taps ≈ D · Fs / width + 1, forced odd and capped at the array size. With the
                // defaults, width = 0.51 × 40 = 20.4 Hz, so 1.257 × 1000 / 20.4 + 1 ≈ 62.6
                // truncates to 62, which becomes 63.
                WrkInt = (int)Math.Truncate(NrmlMemberToDenom * FrqSampling / NrmlWidth + 1.0);
                if (WrkInt % 2 == 0)
                    WrkInt++;
                if (WrkInt > FIRHsArrayDimMax)
                    WrkInt = FIRHsArrayDimMax;
                HsArrayDim = WrkInt;
            }
            else
            {
                // Transition width in Hz for the fixed tap count. With the defaults this is 1.257
                // × 1000 / 63 ≈ 19.95 Hz, so ElimWidth becomes 19.95 / 40 ≈ 0.499 for the non-band
                // types.
                WrkNrml = NrmlMemberToDenom * FrqSampling / (double)HsArrayDim;
                switch (FIRFilterType)
                {
                    case DspCommon.TFilterType.ftBPF:
                    case DspCommon.TFilterType.ftBRF:
                        NrmlElimWidth = WrkNrml / FrqCutOff + NrmlBandWidth;
                        break;

                    default:
                        NrmlElimWidth = WrkNrml / FrqCutOff;
                        break;
                }
                ValidateFilterConfigParameter();
            }
        }

        /// <summary>
        /// Validation has to run before the width and tap count are derived, because both read the
        /// clamped values. Afterwards the band edges sit half a transition width either side of the
        /// cut-off: with fc = 40 and ElimWidth ≈ 0.499, Fn ≈ 30.0 Hz and FreqHigh ≈ 50.0 Hz.
        /// Low-pass uses the upper edge and high-pass the lower one, and the comb notches at the
        /// cut-off itself. The return value is always true as written.
        /// </summary>
        public bool FilterSetup()
        {
            double Fmax, Fn;
            double FreqHigh;
            bool FilterSetup;

            ValidateFilterConfigParameter();
            CalcFilterConfigParameter();

            FilterSetup = true;

            Fmax = FrqCutOff;
            Fn = (2.0 - NrmlElimWidth) * FrqCutOff / 2.0;
            FreqHigh = (1.0 + (1.0 + NrmlElimWidth)) * FrqCutOff / 2.0;

            // The lower edge is never allowed below 1 Hz.
            if (Fn < 1.0)
                Fn = 1.0;

            switch (FIRFilterType)
            {
                case DspCommon.TFilterType.ftPDF:
                    CalcHsPDF(HsArrayDim);
                    break;

                case DspCommon.TFilterType.ftLPF:
                    CalcHsLPF(HsArrayDim, FrqSampling, FreqHigh);
                    break;

                case DspCommon.TFilterType.ftHPF:
                    CalcHsHPF(HsArrayDim, FrqSampling, Fn);
                    break;

                case DspCommon.TFilterType.ftBPF:
                    CalcHsBPF(HsArrayDim, FrqSampling, Fn, FreqHigh);
                    break;

                case DspCommon.TFilterType.ftBRF:
                    CalcHsBRF(HsArrayDim, FrqSampling, Fn, FreqHigh);
                    break;

                case DspCommon.TFilterType.ftCMB:
                    CalcHsCMB(HsArrayDim, FrqSampling, Fmax);
                    break;
            }

            // DbKsrAlpha is set from the attenuation just before windowing.
            DbKsrAlpha = DbAttenation;
            AdjustHsWindow(HsWindowType, HsArrayDim);

            // The delay follows the design: 25 comb samples give 12.5, and 63 taps give 31.
            switch (FIRFilterType)
            {
                case DspCommon.TFilterType.ftCMB:
                    NSamplingDelay = (double)NCombDelay / 2.0;
                    break;

                default:
                    NSamplingDelay = (double)(HsArrayDim - 1) / 2.0;
                    break;
            }
            return FilterSetup;
        }

        /// <summary>
        /// Samples sin(πk)/(πk) around the centre. For an odd tap count every k is a nonzero
        /// integer except the centre, so the taps are zero up to rounding and the centre is 1. The
        /// filter then passes input through delayed by (HsDim - 1) / 2.
        /// </summary>
        public bool CalcHsPDF(int HsDim)
        {
            int idx;
            double Arg;
            for (idx = 0; idx < HsDim; idx++)
            {
                Arg = (double)idx - ((double)HsDim - 1.0) / 2.0;
                if (Arg != 0.0)
                {
                    double r = Math.PI * Arg;
                    HsArray[idx] = Math.Sin(r) / r;
                }
                else
                    HsArray[idx] = 1.0;
            }
            return true;
        }

        /// <summary>
        /// Ideal low-pass impulse response: the normalised cut-off 2·fc/fs times sinc of that
        /// fraction of the offset. With fc ≈ 50 and fs = 1000 the centre tap is about 0.1. Offset 0
        /// is handled separately to avoid 0/0.
        /// </summary>
        public bool CalcHsLPF(int HsDim, double FSampling, double FCutOff)
        {
            int idx;
            double Arg;
            double MulFreq;

            MulFreq = 2.0 * FCutOff / FSampling;

            for (idx = 0; idx < HsDim; idx++)
            {
                Arg = (double)idx - ((double)HsDim - 1.0) / 2.0;
                if (Arg != 0.0)
                {
                    double r = Math.PI * Arg * MulFreq;
                    HsArray[idx] = MulFreq * (Math.Sin(r) / r);
                }
                else
                    HsArray[idx] = MulFreq;
            }
            return true;
        }

        /// <summary>
        /// Spectral inversion: an all-pass sinc minus the low-pass response at the same cut-off, so
        /// the centre tap is 1 - 2·fc/fs.
        /// </summary>
        public bool CalcHsHPF(int HsDim, double FSampling, double FCutOff)
        {
            int idx;
            double Arg, Wrk;
            double MulFreq;
            MulFreq = 2.0 * FCutOff / FSampling;

            for (idx = 0; idx < HsDim; idx++)
            {
                Arg = (double)idx - ((double)HsDim - 1.0) / 2.0;
                if (Arg != 0.0)
                {
                    Wrk = Math.PI * Arg;
                    HsArray[idx] = Math.Sin(Wrk) / Wrk - MulFreq * (Math.Sin(Wrk * MulFreq) / (Wrk * MulFreq));
                }
                else
                    HsArray[idx] = 1.0 - MulFreq;
            }
            return true;
        }

        /// <summary>
        /// Difference of two low-pass responses, at the upper and at the lower edge, which passes
        /// only the band between them.
        /// </summary>
        public bool CalcHsBPF(int HsDim, double FSampling, double FCutOffLow, double FCutOffHigh)
        {
            int idx;
            double Arg, Wrk;
            double LowFreq, HighFreq;

            LowFreq = 2.0 * FCutOffLow / FSampling;
            HighFreq = 2.0 * FCutOffHigh / FSampling;

            for (idx = 0; idx < HsDim; idx++)
            {
                Arg = (double)idx - ((double)HsDim - 1.0) / 2.0;
                if (Arg != 0.0)
                {
                    Wrk = Math.PI * Arg;
                    double WrkLow = Wrk * LowFreq;
                    double WrkHigh = Wrk * HighFreq;
                    HsArray[idx] = HighFreq * (Math.Sin(WrkHigh) / WrkHigh) - LowFreq * (Math.Sin(WrkLow) / WrkLow);
                }
                else
                    HsArray[idx] = HighFreq - LowFreq;
            }
            return true;
        }

        /// <summary>
        /// All-pass minus the band-pass response, which removes only the band between the two
        /// edges.
        /// </summary>
        public bool CalcHsBRF(int HsDim, double FSampling, double FCutOffLow, double FCutOffHigh)
        {
            int idx;
            double Arg, Wrk;
            double LowFreq, HighFreq;

            LowFreq = 2.0 * FCutOffLow / FSampling;
            HighFreq = 2.0 * FCutOffHigh / FSampling;

            for (idx = 0; idx < HsDim; idx++)
            {
                Arg = (double)idx - ((double)HsDim - 1.0) / 2.0;
                if (Arg != 0.0)
                {
                    Wrk = Math.PI * Arg;
                    double WrkLow = Wrk * LowFreq;
                    double WrkHigh = Wrk * HighFreq;
                    HsArray[idx] = Math.Sin(Wrk) / Wrk - HighFreq * (Math.Sin(WrkHigh) / WrkHigh) + LowFreq * (Math.Sin(WrkLow) / WrkLow);
                }
                else
                    HsArray[idx] = 1.0 - HighFreq + LowFreq;
            }
            return true;
        }

        /// <summary>
        /// The comb uses no taps. It subtracts the sample NCombDelay steps back, which puts zeros
        /// at multiples of Fs / NCombDelay. All 125 taps are cleared so FilterCharacter and the
        /// window see no leftover design.
        /// </summary>
        public bool CalcHsCMB(int HsDim, double FSampling, double FNotch)
        {
            int idx;

            for (idx = 0; idx < FIRHsArrayDimMax; idx++)
                HsArray[idx] = 0.0;
            this.NCombDelay = (int)Math.Truncate(FSampling / FNotch);

            return true;
        }

        /// <summary>
        /// Multiplies the taps in place by a window over indices 0..HsDimension-1, using angle step
        /// 2π/(N-1). Dimensions of 0 or 1 are left alone, as are hwNone and hwKaiser.
        /// </summary>
        public bool AdjustHsWindow(DspCommon.THsWindowType WindowType, int HsDimension)
        {
            int Idx;
            double ArrayPi;
            int LastIdx;
            double Size;

            LastIdx = HsDimension - 1;
            if (LastIdx > 0)
            {
                ArrayPi = Math.PI * 2.0 / (double)LastIdx;
                switch (WindowType)
                {
                    case DspCommon.THsWindowType.hwHamming:
                        for (Idx = 0; Idx <= LastIdx; Idx++)
                            HsArray[Idx] *= 0.54 - 0.46 * Math.Cos(ArrayPi * (double)Idx);
                        break;

                    case DspCommon.THsWindowType.hwHanning:
                        for (Idx = 0; Idx <= LastIdx; Idx++)
                            HsArray[Idx] *= 0.5 - 0.5 * Math.Cos(ArrayPi * (double)Idx);
                        break;

                    case DspCommon.THsWindowType.hwBlackman:
                        for (Idx = 0; Idx <= LastIdx; Idx++)
                            HsArray[Idx] *= 0.42 - 0.5 * Math.Cos(ArrayPi * (double)Idx) + 0.08 * Math.Cos(2.0 * ArrayPi * (double)Idx);
                        break;

                    case DspCommon.THsWindowType.hwBartlett:
                        for (Idx = 0; Idx <= LastIdx; Idx++)
                        {
                            // Integer halves make a triangle that peaks at the centre. For 63
                            // taps, LastIdx is 62, index 31 gets factor 2·31/62 = 1 and both ends
                            // get 0.
                            Size = (double)(LastIdx / 2 - Math.Abs(LastIdx / 2 - Idx));
                            HsArray[Idx] = HsArray[Idx] * 2.0 * Size / (double)LastIdx;
                        }
                        break;

                    case DspCommon.THsWindowType.hwKaiser:
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// The comb takes the difference path and every other type takes the folded symmetric
        /// convolution. OutArray must hold at least ArgCnt entries.
        /// </summary>
        public bool BuffFiltering(double[] InArray, ref double[] OutArray, int ArgCnt)
        {
            if (FIRFilterType == DspCommon.TFilterType.ftCMB)
                return OddSymBuffFiltering(InArray, ref OutArray, ArgCnt);
            else
                return EvnSymBuffFiltering(InArray, ref OutArray, ArgCnt);
        }

        /// <summary>
        /// Stateless per call: outputs before NCombDelay use zero history, so they are just half
        /// the input, and later outputs are half the difference with the sample NCombDelay back.
        /// When disabled it returns the setup flag without writing OutArray. Any exception, such as
        /// arrays shorter than ArgCnt, gives false.
        /// </summary>
        public bool OddSymBuffFiltering(double[] InArray, ref double[] OutArray, int ArgCnt)
        {
            int Idx, LastIdx;
            bool Ok;

            Ok = FSetupDone;

            if (!FEnabled) return Ok;

            if (Ok)
                try
                {
                    if (FIRFilterType == DspCommon.TFilterType.ftCMB)
                    {
                        if (NCombDelay <= ArgCnt)
                            LastIdx = NCombDelay;
                        else
                            LastIdx = ArgCnt;

                        for (Idx = 0; Idx < LastIdx; Idx++)
                            OutArray[Idx] = 0.5 * InArray[Idx];

                        for (Idx = LastIdx; Idx < ArgCnt; Idx++)
                            OutArray[Idx] = 0.5 * (InArray[Idx] - InArray[Idx - NCombDelay]);
                    }
                }
                catch
                {
                    Ok = false;
                }

            return Ok;
        }

        /// <summary>
        /// Folded convolution for symmetric taps: out[n] = Σ h[k]·(x[n-LastIdx+k] + x[n-k]) for k
        /// up to HsDim/2 - 1, plus the middle tap for odd lengths, which halves the
        /// multiplications. For 63 taps that is 31 pairs plus h[31]. Samples before index 0 come
        /// from zeroed history, so every call starts fresh.
        /// </summary>
        public bool EvnSymBuffFiltering(double[] InArray, ref double[] OutArray, int ArgCnt)
        {
            int Idx, LastIdx;
            double WrkCnt, WrkCnt1;
            bool FirstZero;
            int n, nfwd, nbwd;
            int BuffPtr;
            bool Ok;

            Ok = FSetupDone;

            if (!FEnabled) return Ok;

            if (Ok)
            {
                try
                {
                    LastIdx = this.HsArrayDim - 1;
                    if ((this.HsArrayDim & 0x1) == 0x1)
                        FirstZero = true;
                    else
                        FirstZero = false;
                    // Integer division gives the last pair index: 30 for both 63 and 62 taps.
                    WrkCnt = this.HsArrayDim / 2 - 1;
                    // Zeroes columns 125 - LastIdx to 124, the history slots BuffSample reads for
                    // indices -LastIdx..-1.
                    for (Idx = 0; Idx < LastIdx; Idx++)
                        BuffArray[0, FIRHsArrayDimMax - LastIdx + Idx] = 0.0;
                    if (this.HsArrayDim < ArgCnt)
                        n = this.HsArrayDim;
                    else
                        n = ArgCnt;
                    for (Idx = 0; Idx < n; Idx++)
                        BuffArray[1, Idx] = InArray[Idx];

                    // BuffPtr advances with n, so the backward index always starts at the current
                    // sample.
                    BuffPtr = 0;
                    for (n = 0; n < ArgCnt; n++)
                    {
                        OutArray[n] = 0.0;
                        // At n == LastIdx the oldest index is 0, so every read is inside InArray
                        // and can index it directly.
                        if (n == LastIdx)
                        {
                            nbwd = BuffPtr;
                            nfwd = nbwd - LastIdx;
                            for (WrkCnt1 = 0.0; WrkCnt1 <= WrkCnt; WrkCnt1++)
                            {
                                OutArray[n] = OutArray[n] + HsArray[(int)WrkCnt1] * (InArray[nfwd] + InArray[nbwd]);
                                nfwd++;
                                nbwd--;
                            }
                            if (FirstZero)
                                OutArray[n] = OutArray[n] + HsArray[(int)(WrkCnt + 1.0)] * InArray[nfwd];
                        }
                        else
                        {
                            nbwd = BuffPtr;
                            nfwd = nbwd - LastIdx;
                            for (WrkCnt1 = 0.0; WrkCnt1 <= WrkCnt; WrkCnt1++)
                            {
                                OutArray[n] = OutArray[n] + HsArray[(int)WrkCnt1] * (BuffSample(InArray, nfwd) + BuffSample(InArray, nbwd));
                                nfwd++;
                                nbwd--;
                            }
                            if (FirstZero)
                                OutArray[n] = OutArray[n] + HsArray[(int)(WrkCnt + 1.0)] * BuffSample(InArray, nfwd);
                        }
                        BuffPtr++;
                    }
                }
                catch
                {
                    Ok = false;
                }
            }

            return Ok;
        }

        /// <summary>
        /// Negative indices reach back into the zeroed history in row 0, counting from its end.
        /// </summary>
        private double BuffSample(double[] InArray, int Idx)
        {
            return Idx >= 0 ? InArray[Idx] : BuffArray[0, FIRHsArrayDimMax + Idx];
        }

        /// <summary>
        /// Call this before streaming a new signal. Parameter changes do not clear the ring, so old
        /// samples would otherwise mix into the new design.
        /// </summary>
        public bool BeginThruFiltering()
        {
            int Idx;

            for (Idx = 0; Idx < FIRHsArrayDimMax; Idx++)
                RingArray[Idx] = 0.0;
            RingIdxPtr = 0;
            RingLoPtr = 0;
            RingHiPtr = 0;

            RingHiPtr = RingLoPtr + FIRHsArrayDimMax;

            return true;
        }

        public bool ThruFiltering(double InData, ref double OutData)
        {
            if (FIRFilterType == DspCommon.TFilterType.ftCMB)
                return OddSymThruFiltering(InData, ref OutData);
            else
                return EvnSymThruFiltering(InData, ref OutData);
        }

        /// <summary>
        /// Writes the sample into the ring, then reads the one NCombDelay back and wraps below
        /// RingLoPtr by adding the ring size. With a delay of 25 and the write at 10, it reads slot
        /// 110. A delay above 125 outputs only half the input.
        /// </summary>
        public bool OddSymThruFiltering(double InData, ref double OutData)
        {
            int n, nfwd;
            bool Ok;
            Ok = FSetupDone;

            if (!FEnabled) return Ok;

            if (Ok)
            {
                RingArray[RingIdxPtr] = InData;
                if (FIRFilterType == DspCommon.TFilterType.ftCMB)
                {
                    n = RingIdxPtr;
                    nfwd = n - NCombDelay;
                    if (nfwd < RingLoPtr)
                        nfwd += FIRHsArrayDimMax;
                    OutData = 0.5 * RingArray[n];
                    if (NCombDelay <= FIRHsArrayDimMax)
                        OutData = 0.5 * (RingArray[n] - RingArray[nfwd]);
                }

                RingIdxPtr++;
                if (RingHiPtr <= RingIdxPtr)
                    RingIdxPtr = 0;
            }

            return Ok;
        }

        /// <summary>
        /// Streaming form of the folded convolution: nbwd walks back from the newest sample and
        /// nfwd forward from the one HsArrayDim - 1 back, and both wrap at the ring limits. For 63
        /// taps with the write at 5, nfwd starts at -57 + 125 = 68, nbwd wraps from 0 to 124, and
        /// both meet at slot 99 for the middle tap.
        /// </summary>
        public bool EvnSymThruFiltering(double InData, ref double OutData)
        {
            int BackIdx;
            bool FirstZero;
            int n, nfwd, nbwd;

            bool Ok;

            Ok = FSetupDone;

            if (!FEnabled) return Ok;

            if (Ok)
            {
                if ((HsArrayDim & 0x1) == 0x1)
                    FirstZero = true;
                else
                    FirstZero = false;
                BackIdx = HsArrayDim / 2 - 1;
                RingArray[RingIdxPtr] = InData;
                OutData = 0.0;

                nbwd = RingIdxPtr;
                nfwd = nbwd - (HsArrayDim - 1);
                if (nfwd < RingLoPtr)
                    nfwd += FIRHsArrayDimMax;

                for (n = 0; n <= BackIdx; n++)
                {
                    OutData = OutData + HsArray[n] * (RingArray[nfwd] + RingArray[nbwd]);
                    nfwd++;
                    if (RingHiPtr <= nfwd)
                        nfwd = RingLoPtr;

                    // The backward walk wraps before decrementing, so slot 0 is followed by 124.
                    if (RingLoPtr >= nbwd)
                        nbwd = RingHiPtr;
                    nbwd--;
                }
                if (FirstZero)
                    OutData = OutData + HsArray[BackIdx + 1] * RingArray[nfwd];

                RingIdxPtr++;
                if (RingHiPtr <= RingIdxPtr)
                    RingIdxPtr = RingLoPtr;
            }

            return Ok;
        }

        /// <summary>
        /// Places the impulse response (taps, or +0.5 at 0 and -0.5 at the comb delay) into 512
        /// zero-padded points, transforms it, and fills DataArray's 256 points from the real and
        /// imaginary results. Bin k lies at k·Fs/512, about 1.95 Hz apart at 1000 Hz. DataArray
        /// must hold at least 256 entries.
        /// </summary>
        public bool FilterCharacter(DspCommon.TFCharType FCharType, ref double[] DataArray)
        {
            double[] WorkArray = new double[512];
            double[] ImagArray = new double[512];
            int FFTDim;
            int n;

            for (n = 0; n < CHAR_ARRAYMAX; n++)
                DataArray[n] = 0.0;

            FFTDim = 512;
            if (FIRFilterType == DspCommon.TFilterType.ftCMB)
            {
                WorkArray[0] = 0.5;
                WorkArray[NCombDelay % FFTDim] -= 0.5;
            }
            else
                for (n = 0; n < HsArrayDim; n++)
                    WorkArray[n] = HsArray[n];

            Dspfft.Nfft(ref WorkArray, ref ImagArray, FFTDim);

            switch (FCharType)
            {
                case DspCommon.TFCharType.fcAttenation:
                    CalcAttenation(WorkArray, ImagArray, ref DataArray);
                    break;

                case DspCommon.TFCharType.fcPhaseShift:
                    CalcPhaseShift(WorkArray, ImagArray, ref DataArray);
                    break;

                case DspCommon.TFCharType.fcGroupDelay:
                    CalcPhaseShift(WorkArray, ImagArray, ref DataArray);
                    // Group delay is derived from the unwrapped phase, so the phase is computed
                    // into DataArray first and then differenced in place.
                    CalcGroupDelay(FFTDim, ref DataArray);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Magnitude in dB per bin, floored at 1e-8 (-160 dB) so a zero bin gives no log of zero. A
        /// magnitude of 0.1 gives -20 dB.
        /// </summary>
        public void CalcAttenation(double[] FFTReArray, double[] FFTImArray, ref double[] AttnArray)
        {
            int Idx;
            double WorkPower = 1E-08;
            for (Idx = 0; Idx < CHAR_ARRAYMAX; Idx++)
            {
                AttnArray[Idx] = Math.Sqrt(Math.Pow(FFTReArray[Idx], 2.0) + Math.Pow(FFTImArray[Idx], 2.0));
                if (AttnArray[Idx] < WorkPower) AttnArray[Idx] = WorkPower;
                AttnArray[Idx] = 20.0 * Math.Log10(AttnArray[Idx]);
            }
        }

        /// <summary>
        /// Accumulates phase from bin 0 at zero. Each bin-to-bin step is folded by adding or
        /// subtracting π, up to twice, into [-π/2, π/2], so sign flips between bins do not appear
        /// as jumps.
        /// </summary>
        public void CalcPhaseShift(double[] FFTReArray, double[] FFTImArray, ref double[] PhaseArray)
        {
            int Idx;
            double BeforeArctg;
            double OffsArgument, WorkArgument;

            if (FFTReArray[0] == 0.0)
                OffsArgument = -Math.PI / 2.0;
            else
                OffsArgument = 0.0;
            PhaseArray[0] = 0.0;
            for (Idx = 1; Idx < CHAR_ARRAYMAX; Idx++)
            {
                BeforeArctg = OffsArgument;
                OffsArgument = Math.Atan2(FFTImArray[Idx], FFTReArray[Idx]);
                WorkArgument = OffsArgument - BeforeArctg;
                WorkArgument = WorkArgument <= Math.PI / 2.0 ? WorkArgument : WorkArgument - Math.PI;
                WorkArgument = WorkArgument <= (Math.PI / 2.0) ? WorkArgument : WorkArgument - Math.PI;
                WorkArgument = WorkArgument >= -Math.PI / 2.0 ? WorkArgument : WorkArgument + Math.PI;
                WorkArgument = WorkArgument >= -Math.PI / 2.0 ? WorkArgument : WorkArgument + Math.PI;
                PhaseArray[Idx] = PhaseArray[Idx - 1] + WorkArgument;
            }
        }

        /// <summary>
        /// Backward difference of phase scaled by (Sampling / 2) / π, which turns radians per bin
        /// of 2π/Sampling into samples. A linear phase falling 31·2π/512 per bin gives 31, matching
        /// a 63-tap delay. The last point repeats the 254-to-255 difference because no bin follows
        /// it.
        /// </summary>
        public void CalcGroupDelay(int Sampling, ref double[] DelayArray)
        {
            int Idx;
            double WorkDecr = 0.0;
            for (Idx = 0; Idx < CHAR_ARRAYMAX - 1; Idx++)
            {
                WorkDecr = DelayArray[Idx];
                DelayArray[Idx] = WorkDecr - DelayArray[Idx + 1];
                DelayArray[Idx] = (double)(DelayArray[Idx] * ((int)Sampling / 2) / Math.PI);
            }
            Idx = CHAR_ARRAYMAX - 1;
            DelayArray[Idx] = WorkDecr - DelayArray[Idx];
            DelayArray[Idx] = (double)(DelayArray[Idx] * ((int)Sampling / 2) / Math.PI);
        }
    }
}
