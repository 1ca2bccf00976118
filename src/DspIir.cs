using System;

namespace Labdaq7
{
    class DspIir
    {
         /// <summary>
         /// The FilterDim setter clamps to these bounds, and the maximum also caps the
         /// automatically chosen order; 30 orders fill the 15 sections of HsTransArray and
         /// ComplexArray.
         /// </summary>
         public const int IIRHsArrayDimMin = 2;
        public const int IIRHsArrayDimMax = 30;
        /// <summary>
        /// CalcAttenation uses this as a magnitude floor, so its lowest reading is −160 dB.
        /// CalcFractionalCoeff treats a sum of absolute real and imaginary parts below it as zero.
        /// </summary>
        public const double SysMinimumValue = 0.00000001;

        /// <summary>
        /// The constructor loads these as defaults. ValidateFilterConfigParameter also uses them as
        /// fallbacks: a non-positive sampling rate becomes 1000 Hz, a non-positive cut-off becomes
        /// the 1 Hz low cut-off, and ripple is never allowed below 1 dB.
        /// </summary>
        public const double IIRFilterFreqSampling = 1000.0;
        public const double IIRFilterFreqLowCutOff = 1.0;
        public const double IIRFilterFreqCutOff = 40.0;
        public const int IIRFilterDbBandRipple = 1;
        public const int IIRFilterDbAttenation = 26;
        /// <summary>
        /// Widths are fractions of the cut-off, with edges at (1 ± width) × cut-off, so 0.25 around
        /// 40 Hz puts the edges at 30 and 50 Hz.
        /// </summary>
        public const double IIRFilterNrmlBandWidth = 0.25;
        public const double IIRFilterNrmlElimWidth = 0.51;
    

        // member variable 변수 선언
        private bool FSetupDone;
        /// <summary>
        /// Enabled only gates filtering. When it is false the filtering methods return at once
        /// without writing any output, while the setters still keep the design current.
        /// </summary>
        private bool FEnabled;
        private DspCommon.TFilterConfig IIRFilterConfig;
        private TFilterShape IIRFilterShape;
        private DspCommon.TFilterType IIRFilterType;
        private double FrqSampling, FrqCutOff;
    

        private int DbBandRipple, DbAttenation;
        private double NrmlBandWidth, NrmlElimWidth;
        /// <summary>
        /// When true, the order comes from FilterDim and CalcFilterConfigParameter leaves it alone.
        /// When false, the FilterDim setter ignores its value and the order is estimated from the
        /// specification on every redesign.
        /// </summary>
        private bool HsArrayDimPreferred;
        /// <summary>
        /// This is the total filter order, and for band types it is twice the prototype order. The
        /// sections in use are order/2 biquads, plus one first-order section at index 0 when the
        /// order is odd.
        /// </summary>
        private int HsArrayDimension;
        /// <summary>
        /// In the cascade form this gain is multiplied in ahead of all sections. After
        /// Convert2Dto2PConfiguration it is replaced by the constant term of the partial-fraction
        /// expansion and serves as the direct path of the parallel form.
        /// </summary>
        private double HsTransGain;

        /// <summary>
        /// For band types the getter clears the low bit so the order reads even: a stored 7 reads
        /// as 6. The setter stores its value without checks or redesign, which
        /// CalcFilterConfigParameter relies on while it computes the order.
        /// </summary>
        public int HsArrayDim
        {
            get
            {
                switch (IIRFilterType)
                {
                    case DspCommon.TFilterType.ftBPF:
                    case DspCommon.TFilterType.ftBRF:

                        return (HsArrayDimension) & ~1;

                    default:
                        break;
                }
                return HsArrayDimension;
            }
            set
            {
                HsArrayDimension = value;
            }
        }
        /// <summary>
        /// IsReady reports the result of the last FilterSetup, which returns true in every case;
        /// assigning it has no effect.
        /// </summary>
        public bool IsReady { get { return FSetupDone; } set { } }

        public bool Enabled { get { return FEnabled; } set { FEnabled = value; } }
        
        /// <summary>
        /// Each setter redesigns only when the value actually changes, and a redesign also zeroes
        /// the sample state, so assigning an equal value keeps a running stream intact.
        /// </summary>
        public DspCommon.TFilterConfig FilterConfig { get { return IIRFilterConfig; }

            // Switching between the cascade and parallel forms reruns the whole design, because
            // the parallel coefficients are derived from the cascade ones.
            set { if (value != IIRFilterConfig) { IIRFilterConfig = value;
                        FSetupDone = FilterSetup(); } } }
        public TFilterShape FilterShape { get { return IIRFilterShape; }

            set { if (value != IIRFilterShape) { IIRFilterShape = value;
                        FSetupDone = FilterSetup(); } } }
        public DspCommon.TFilterType FilterType { get { return IIRFilterType; }

            // Values outside the enum range ftLPF to ftBRF, compared by numeric order, are ignored
            // without a redesign.
            set { if ( value < DspCommon.TFilterType.ftLPF || value > DspCommon.TFilterType.ftBRF) return;
                    if (value != IIRFilterType) { IIRFilterType = value;
                        FSetupDone = FilterSetup(); } } }
        
        /// <summary>
        /// The sampling rate in Hz feeds the prewarping and the bilinear constant 2·fs; a value of
        /// zero or below is replaced by 1000 at the next redesign.
        /// </summary>
        public double FreqSampling { get { return FrqSampling; }

            set { if (value != FrqSampling) { FrqSampling = value;
                        FSetupDone = FilterSetup(); } } }
        /// <summary>
        /// The cut-off in Hz is also the reference that the band widths scale. Zero or below
        /// becomes 1 Hz, and anything at or above half the sampling rate is pinned to half the
        /// rate.
        /// </summary>
        public double FreqCutOff { get { return FrqCutOff; }
            
            set { if (value != FrqCutOff) { FrqCutOff = value;
                        FSetupDone = FilterSetup(); } } }
        
        /// <summary>
        /// Turning this off recomputes the order from the specification, replacing any value given
        /// through FilterDim.
        /// </summary>
        public bool FilterDimPreferred { get { return HsArrayDimPreferred; }
            
            set { if (value != HsArrayDimPreferred) { HsArrayDimPreferred = value;
                        FSetupDone = FilterSetup(); } } }
        /// <summary>
        /// The getter uses the same even rounding as HsArrayDim for band types, so an odd value is
        /// designed as the next lower even order. The setter does nothing unless FilterDimPreferred
        /// is already true, and it clamps to 2..30 first, so 40 becomes 30.
        /// </summary>
        public int FilterDim
        {
            get
            {
                switch (IIRFilterType)
                {
                    case DspCommon.TFilterType.ftBPF:
                    case DspCommon.TFilterType.ftBRF:

                        return ((HsArrayDimension>> 1 ) << 1);

                    default:
                        break;
                }
                return HsArrayDimension;
            }

            set {
                if (!HsArrayDimPreferred) return;
                if (value < IIRHsArrayDimMin) value = IIRHsArrayDimMin;
                if (value > IIRHsArrayDimMax) value = IIRHsArrayDimMax;
                if (value != HsArrayDimension) { HsArrayDimension = value;
                        FSetupDone = FilterSetup(); } } }
        /// <summary>
        /// Band ripple in dB, used by the Butterworth and fsNChebyshev prototypes and by the order
        /// estimate; validation raises it to at least 1 dB.
        /// </summary>
        public int BandRipple { get { return DbBandRipple; }
            
            set { if (value != DbBandRipple) { DbBandRipple = value;
                        FSetupDone = FilterSetup(); } } }
        /// <summary>
        /// Stopband attenuation in dB, used by the order estimate and by the fsIChebyshev
        /// prototype.
        /// </summary>
        public int Attenation { get { return DbAttenation; }
            
            set { if (value != DbAttenation) { DbAttenation = value;
                        FSetupDone = FilterSetup(); } } }
        
        public double BandWidth { get { return NrmlBandWidth; }
            
            set { if (value != NrmlBandWidth) { NrmlBandWidth = value;
                        // Band filters, and the inverse-Chebyshev LPF and HPF that use the width in
                        // prewarping, are redesigned right away when the bandwidth changes. For
                        // other cases the new width waits until the next redesign.
                        switch (IIRFilterType) {
                            case DspCommon.TFilterType.ftBPF:
                            case DspCommon.TFilterType.ftBRF:
                                FSetupDone = FilterSetup(); break;
                            default:
                                if (IIRFilterShape == TFilterShape.fsIChebyshev) FSetupDone = FilterSetup();
                                break; } } } }
        /// <summary>
        /// Unlike BandWidth, a change to this width redesigns for every type and shape.
        /// </summary>
        public double ElimWidth { get { return NrmlElimWidth; } set {
                if (value != NrmlElimWidth) { NrmlElimWidth = value;
                        FSetupDone = FilterSetup(); } } }
      
        /// <summary>
        /// Per-section scratch for the parallel conversion, indexed like HsTransArray: denominator
        /// roots, their multiplicity counts and residues.
        /// </summary>
        private TIIRComplex[] ComplexArray = new TIIRComplex[15];
        /// <summary>
        /// Every design step and both filters read and write this table. Its elements are structs,
        /// so entries are changed in place through the array index.
        /// </summary>
        public TIIRHsTrans[] HsTransArray = new TIIRHsTrans[15];
        /// <summary>
        /// BeginThruFiltering runs while the order is still 0, so it clears nothing. The fields are
        /// then set directly, bypassing the setters, and a single FilterSetup builds the default 40
        /// Hz Butterworth low-pass at 1000 Hz as a biquad cascade.
        /// </summary>
        public DspIir()
        {
            FEnabled = true;
            BeginThruFiltering();
        
            IIRFilterConfig = DspCommon.TFilterConfig.fcBiquad2D;
            IIRFilterShape = TFilterShape.fsButterworth;
            IIRFilterType = DspCommon.TFilterType.ftLPF;
        
            FrqSampling = IIRFilterFreqSampling;
            FrqCutOff = IIRFilterFreqCutOff;
            HsArrayDimPreferred = false;
            DbBandRipple = IIRFilterDbBandRipple;
            DbAttenation = IIRFilterDbAttenation;
            NrmlBandWidth = IIRFilterNrmlBandWidth;
            NrmlElimWidth = IIRFilterNrmlElimWidth;

            FSetupDone = FilterSetup();
        }

        /// <summary>
        /// Clamps the parameters in place and writes the backing fields, so the property getters
        /// then return the corrected values. For example, at 1000 Hz with a 400 Hz cut-off, 400 ×
        /// 1.51 = 604 reaches the 500 Hz half rate. The elimination width therefore becomes (500 −
        /// 400)/400 = 0.25, and a band width of 0.25, no longer below it, is halved to 0.125.
        /// </summary>
        public void ValidateFilterConfigParameter()
        {
            double HlfSampling;
            if (FrqSampling <= 0.0)
                FrqSampling = IIRFilterFreqSampling;
            HlfSampling = FrqSampling / 2.0;
            if (FrqCutOff <= 0.0)
                FrqCutOff = IIRFilterFreqLowCutOff;
            if (FrqCutOff >= HlfSampling)
                FrqCutOff = HlfSampling;

            // The sign is dropped first, then anything below 1 dB, including 0, is raised to 1 dB.
            DbBandRipple = Math.Abs(DbBandRipple);

            if (DbBandRipple<IIRFilterDbBandRipple)
                DbBandRipple = IIRFilterDbBandRipple;
            DbAttenation = Math.Abs(DbAttenation);
            
            NrmlElimWidth = Math.Abs(NrmlElimWidth);
            // Keeps the upper elimination edge, (1 + width) × cut-off, below or at the half rate.
            if (FrqCutOff * (1.0 + NrmlElimWidth) >= HlfSampling)
                NrmlElimWidth = (HlfSampling - FrqCutOff) / FrqCutOff;
            if (NrmlBandWidth <= 0.0)
                NrmlBandWidth = NrmlElimWidth / 2.0;
            // The band width must lie strictly inside the elimination width; otherwise it falls
            // back to half of it.
            if (NrmlBandWidth >= NrmlElimWidth)
                NrmlBandWidth = NrmlElimWidth / 2.0;
        }

        /// <summary>
        /// Estimates the order from the edges and dB specs unless the order is user-set. Every
        /// angle is π·f/fs, the half angle whose tangent the bilinear transform uses, so the
        /// estimate works on the prewarped frequency scale.
        /// </summary>
        public void CalcFilterConfigParameter()
        {
            double ArrayDim, MinBand, MaxBand, DeltaA, DeltaP, sinW;
            double WnStart, WnStop, WsStart, WsStop;
            double tanS, tan_Ws, tanS_wS, tanWc;
            double tanWL, tanWH, tanWsL, tanWsH, tanSCut, tanSElim;


            if (HsArrayDimPreferred) return;

            double PreWC = Math.PI / FrqSampling * FrqCutOff;
            switch (IIRFilterType)
            {
                // For band-reject the widths swap roles: WnStart/WnStop take the elimination width
                // and WsStart/WsStop the band width, the reverse of every other type.
                case DspCommon.TFilterType.ftBRF:

                    WnStart = Math.PI / FrqSampling * (1.0 - NrmlElimWidth) * FrqCutOff;
                    WnStop = Math.PI / FrqSampling * (1.0 + NrmlElimWidth) * FrqCutOff;
                    WsStart = Math.PI / FrqSampling * (1.0 - NrmlBandWidth) * FrqCutOff;
                    WsStop = Math.PI / FrqSampling * (1.0 + NrmlBandWidth) * FrqCutOff;
                    break;
                default:

                    WnStart = Math.PI / FrqSampling * (1.0 - NrmlBandWidth) * FrqCutOff;
                    WnStop = Math.PI / FrqSampling * (1.0 + NrmlBandWidth) * FrqCutOff;
                    WsStart = Math.PI / FrqSampling * (1.0 - NrmlElimWidth) * FrqCutOff;
                    WsStop = Math.PI / FrqSampling * (1.0 + NrmlElimWidth) * FrqCutOff;
                    break;
            }

            // tanS is the product of the tangents of the two Wn edges. tanS_wS = tanS/tan(WsStop)
            // is the tangent that mirrors WsStop geometrically about sqrt(tanS). The swap below
            // leaves the larger of that value and tan(WsStart) in tan_Ws and the smaller in
            // tanS_wS.
            tanS = Math.Tan(WnStart) * Math.Tan(WnStop);
            tan_Ws = Math.Tan(WsStart);
            tanS_wS = tanS / Math.Tan(WsStop);

            if (tan_Ws < tanS_wS )
            {
                DeltaA = tan_Ws;
                tan_Ws = tanS_wS;
                tanS_wS = DeltaA;
            }
            // sinW is the edge ratio in the tangent domain. HPF uses tan(WsStart)/tan(cut-off),
            // LPF uses tan(cut-off)/tan(WsStop), and the band types apply the band mapping to the
            // stop edge chosen by the swap.
            switch (IIRFilterType)
            {
                case DspCommon.TFilterType.ftHPF:
                    sinW = Math.Tan(WsStart) / Math.Tan(PreWC);
                    break;


                case DspCommon.TFilterType.ftBPF:
                    sinW = tan_Ws * (Math.Tan(WnStop) - Math.Tan(WnStart)) / (tanS - tan_Ws * tan_Ws);

                    break;


                case DspCommon.TFilterType.ftBRF:
                    sinW = (tanS - tanS_wS * tanS_wS) / (tanS_wS * (Math.Tan(WnStop) - Math.Tan(WnStart)));

                    break;


                case DspCommon.TFilterType.ftLPF:
                default:
                    sinW = Math.Tan(PreWC) / Math.Tan(WsStop);
                    break;
            }
            DeltaP = Math.Abs(1) / 10;
            DeltaA = Math.Abs(DbBandRipple) / 10.0;
            MinBand = Math.Abs(DbAttenation) / 10.0;
            if (DeltaA < DeltaP)
                DeltaA = DeltaP;
            // delA_delP compares ripple with attenuation as power ratios, sqrt((10^(ripple/10) −
            // 1)/(10^(atten/10) − 1)); with 1 dB and 26 dB it is about 0.0255.
            double delA_delP = Math.Sqrt((Math.Pow(10.0, DeltaA) - 1) / (Math.Pow(10.0, MinBand) - 1));
            switch (IIRFilterShape)
            {
                case TFilterShape.fsNChebyshev:
                case TFilterShape.fsIChebyshev:


                    // Chebyshev order is acosh-based, written here as log(x + sqrt(x²-1)). A NaN
                    // or non-positive result ends up as order 30 through the check below.
                    ArrayDim = Math.Log(1.0 / delA_delP + Math.Sqrt(1.0 / (delA_delP * delA_delP) - 1.0)) / Math.Log(1.0 / sinW + Math.Sqrt(1.0 / (sinW * sinW) - 1.0));
                    break;
                default:
                    // Butterworth order is log(delA_delP)/log(sinW). With the defaults,
                    // tan(π·40/1000) ≈ 0.1263 and tan(π·60.4/1000) ≈ 0.1921, so sinW ≈ 0.658 and
                    // the ratio is ≈ −1.593/−0.182 ≈ 8.76, which is stored as order 9.
                    ArrayDim = Math.Log10(delA_delP) / Math.Log10(sinW);
                    break;
            }

            // The prototype count is stored as is, and the doubling below reads the stored value
            // directly, so an odd prototype order is kept for band types.
            HsArrayDim = (int)Math.Ceiling(ArrayDim);


            switch (IIRFilterType)
            {
                case DspCommon.TFilterType.ftBPF:
                case DspCommon.TFilterType.ftBRF:


                    HsArrayDim = 2 * HsArrayDimension;
                    break;
                default:
                    break;
            }
            // The clamp reads the getter, which is already even for band types after the doubling;
            // the cap of 30 keeps the order within the 15 sections.
            if (HsArrayDim <= 0) HsArrayDim = IIRHsArrayDimMax;
            if (HsArrayDim > IIRHsArrayDimMax) HsArrayDim = IIRHsArrayDimMax;
        }

        /// <summary>
        /// Builds the analog Butterworth prototype with every pole at radius ε^(−1/n), where ε =
        /// sqrt(10^(ripple/10) − 1). At 1 rad/s the response is therefore down by the band ripple
        /// rather than by 3 dB. For 1 dB and n = 9, ε ≈ 0.509 and the radius ≈ 1.078.
        /// </summary>
        public void CalcPrimaryLPFButterworth()
        {
            int i, cnt, inc;
            double halfH, ripple, delta, angle;
            // For band types only the prototype half is built, and its biquads go to every second
            // index. FrequencyConvertBPF or FrequencyConvertBRF can then expand each one into the
            // slot pair i, i+1. With prototype order 5, the first-order section lands at index 0
            // and the biquads at 1 and 3.
            switch (IIRFilterType)
            {
                case DspCommon.TFilterType.ftBPF:
                case DspCommon.TFilterType.ftBRF:
                    halfH = HsArrayDim / 2;
                    inc = 2;
                    break;


                default:
                    halfH = HsArrayDim;
                    inc = 1;
                    break;

            }

            ripple = Math.Abs(DbBandRipple) / 10.0;
            delta = Math.Sqrt(Math.Pow(10.0, ripple) - 1);
            angle = Math.Pow(delta, -1.0 / halfH);
            delta = Math.PI / (2.0 * halfH);
            HsTransGain = 1.0;

            i = 0;
            // An odd order puts the first-order section at index 0. i then moves by one regardless
            // of inc, so the biquads start at index 1.
            if (((int)halfH) % 2 == 1)
            {
                // In the coefficient layout, a is the numerator, b the denominator and the index
                // the power of s, so this section is a0/(b1·s + b0) with unit DC gain.
                HsTransArray[i].a0 = angle;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = HsTransArray[i].a0;
                HsTransArray[i].b1 = 1.0;
                HsTransArray[i].b2 = 0.0;
                halfH--;
                i++;
            }
            // cnt runs over the odd k below n and gives pole angles kπ/(2n) from the imaginary
            // axis. b1 = 2r·sin(kπ/(2n)) is the damping of the conjugate pair with radius r; for n
            // = 4 the loop visits k = 1 and 3.
            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                HsTransArray[i].a0 = angle * angle;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = HsTransArray[i].a0;
                HsTransArray[i].b1 = 2.0 * angle * Math.Sin(delta * cnt);
                HsTransArray[i].b2 = 1.0;
                i = i + inc;
            }
        }

        /// <summary>
        /// Builds the analog Chebyshev prototype from the band ripple ε: alpha = asinh(1/ε)/n, and
        /// each pole has real part −sinh(alpha)·sin(kπ/(2n)) and imaginary part
        /// cosh(alpha)·cos(kπ/(2n)). Every section has unit DC gain. The even-order gain 1/sqrt(1 +
        /// ε²), about 0.891 for 1 dB, places DC at the bottom of the ripple, while an odd order
        /// resets it to 1.
        /// </summary>
        public void CalcPrimaryLPFNChebyshev()
        {
            int i, cnt, inc;
            double halfH, ripple, delta, alpha, beta, Wk, sinW, cosW, angle, sinhA;
            switch (IIRFilterType)
            {
                case DspCommon.TFilterType.ftBPF:
                case DspCommon.TFilterType.ftBRF:
                    halfH = HsArrayDim / 2;
                    inc = 2;
                    break;
                default:
                    halfH = HsArrayDim;
                    inc = 1;
                    break;
            }
            ripple = Math.Abs(DbBandRipple) / 10.0;
            delta = Math.Sqrt(Math.Pow(10.0, ripple) - 1);
            angle = 1.0 / delta;
            // beta = ln(x + sqrt(x² + 1)) is asinh(1/ε); for 1 dB, 1/ε ≈ 1.965 and beta ≈ 1.428.
            beta = Math.Log(angle + Math.Sqrt(angle * angle + 1.0));
            alpha = beta / halfH;
            sinhA = Math.Sinh(alpha);
            Wk = Math.PI / (2.0 * halfH);
            HsTransGain = 1.0 / Math.Sqrt(1.0 + delta * delta);

            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                HsTransGain = 1.0;
                HsTransArray[i].a0 = sinhA;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = HsTransArray[i].a0;
                HsTransArray[i].b1 = 1.0;
                HsTransArray[i].b2 = 0.0;
                halfH--;
                i++;
            }
            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                // sinW is negative, so b1 = −2·sinW is positive and the poles are in the left
                // half-plane; a0 = b0 = |pole|² keeps each section at unit DC gain.
                sinW = -Math.Sinh(alpha) * Math.Sin(Wk * cnt);
                cosW = Math.Cosh(alpha) * Math.Cos(Wk * cnt);
                HsTransArray[i].a0 = sinW * sinW + cosW * cosW;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = HsTransArray[i].a0;
                HsTransArray[i].b1 = -2.0 * sinW;
                HsTransArray[i].b2 = 1.0;
                i = i + inc;
            }
        }

        /// <summary>
        /// Builds the inverse Chebyshev prototype from the attenuation rather than the ripple, with
        /// alpha = asinh(sqrt(10^(atten/10) − 1))/n. The denominators use the reciprocals of
        /// Chebyshev-form poles, b0 = 1/|p|² and b1 = 2σ/|p|². Each biquad has zeros at
        /// ±j·sec(kπ/(2n)), which all lie above 1 rad/s.
        /// </summary>
        public void CalcPrimaryLPFIChebyshev()
        {
            int i, cnt, inc;
            double halfH, ripple, delta, angle, alpha, beta, Wk, sinW, cosW;
            switch (IIRFilterType)
            {
                case DspCommon.TFilterType.ftBPF:
                case DspCommon.TFilterType.ftBRF:
                    halfH = HsArrayDim / 2;
                    inc = 2;
                    break;


                default:
                    halfH = HsArrayDim;
                    inc = 1;
                    break;


            }
            ripple = Math.Abs(DbAttenation) / 10.0;
            angle = 1.0 / Math.Sqrt(Math.Pow(10.0, ripple) - 1);
            delta = 1.0 / angle;
            beta = Math.Log(delta + Math.Sqrt(delta * delta + 1.0));
            alpha = beta / halfH;
            delta = Math.Sinh(alpha);
            Wk = Math.PI / (2.0 * halfH);
            HsTransGain = 1.0;

            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                HsTransArray[i].a0 = 1.0 / delta;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = HsTransArray[i].a0;
                HsTransArray[i].b1 = 1.0;
                HsTransArray[i].b2 = 0.0;
                halfH--;
                i++;
            }
            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                sinW = -Math.Sinh(alpha) * Math.Sin(Wk * cnt);
                cosW = Math.Cosh(alpha) * Math.Cos(Wk * cnt);
                HsTransArray[i].a0 = Math.Pow(1.0 / Math.Cos(Wk * cnt), 2.0);
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 1.0;
                HsTransArray[i].b0 = 1.0 / (Math.Pow(sinW, 2.0) + Math.Pow(cosW, 2.0));
                HsTransArray[i].b1 = -2.0 * sinW * HsTransArray[i].b0;
                HsTransArray[i].b2 = 1.0;
                // HsTransGain ends as the product of b0/a0 over the biquads, cancelling each
                // section's DC gain a0/b0, so the overall DC gain is 1. The first-order section
                // already has a0 = b0.
                HsTransGain = HsTransGain * HsTransArray[i].b0 / HsTransArray[i].a0;
                i = i + inc;
            }
        }

        /// <summary>
        /// Returns the analog rad/s frequency that the bilinear map s = 2·fs·(1 − z⁻¹)/(1 + z⁻¹)
        /// sends exactly to FCutOff Hz. For 40 Hz at 1000 Hz this is 2000·tan(0.1257) ≈ 252.7
        /// rad/s, against 2π·40 ≈ 251.3 rad/s unwarped.
        /// </summary>
        public double PreWarping(double FCutOff, double FSampling)
        {
            double Result;
            Result = 2.0 * FSampling * Math.Tan(Math.PI * FCutOff / FSampling);
            return Result;
        }

        /// <summary>
        /// Moves the prototype from 1 rad/s to the prewarped Wffc by substituting s → s/Wffc and
        /// clearing the fraction. The s⁰ terms gain Wffc² in a biquad, or Wffc in the first-order
        /// section, the s¹ terms gain Wffc, and the s² terms stay 1. For fsIChebyshev the unit
        /// frequency is mapped to (1 + band width) × cut-off instead.
        /// </summary>
        public void FrequencyConvertLPF()
        {
            int i, cnt;
            int halfH = HsArrayDim;
            double Wffc;
            switch (IIRFilterShape)
            {
                case TFilterShape.fsIChebyshev:
                    Wffc = PreWarping((1.0 + NrmlBandWidth) * FrqCutOff, FrqSampling);
                    break;


                default:
                    Wffc = PreWarping(FrqCutOff, FrqSampling);
                    break;


            }
            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                HsTransArray[i].a0 = 1.0;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                // b0 is scaled first and a0 is then copied from it, so numerator and denominator
                // constants stay equal and the DC gain stays 1.
                HsTransArray[i].b0 = HsTransArray[i].b0 * Wffc;
                HsTransArray[i].b1 = 1.0;
                HsTransArray[i].b2 = 0.0;
                HsTransArray[i].a0 = HsTransArray[i].a0 * HsTransArray[i].b0;
                halfH--;
                i++;
            }
            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                switch (IIRFilterShape)
                {
                    case TFilterShape.fsIChebyshev:
                        HsTransArray[i].a0 = HsTransArray[i].a0 * Math.Pow(Wffc, 2.0);
                        HsTransArray[i].a1 = 0.0;
                        HsTransArray[i].a2 = 1.0;
                        HsTransArray[i].b0 = HsTransArray[i].b0 * Math.Pow(Wffc, 2.0);
                        HsTransArray[i].b1 = HsTransArray[i].b1 * Wffc;
                        HsTransArray[i].b2 = 1.0;
                        break;


                    default:

                        HsTransArray[i].a0 = 1.0;
                        HsTransArray[i].a1 = 0.0;
                        HsTransArray[i].a2 = 0.0;
                        HsTransArray[i].b0 = HsTransArray[i].b0 * (Wffc * Wffc);
                        HsTransArray[i].b1 = HsTransArray[i].b1 * Wffc;
                        HsTransArray[i].b2 = 1.0;
                        HsTransArray[i].a0 = HsTransArray[i].a0 * HsTransArray[i].b0;
                        break;
                }

                i = i + 1;
            }
        }

        /// <summary>
        /// Substitutes s → Wffc/s to turn each low-pass section into a high-pass one. p/(s + p)
        /// becomes s/(s + Wffc/p). A biquad denominator s² + b1·s + b0, divided through by b0,
        /// becomes s² + (b1·Wffc/b0)·s + Wffc²/b0, and the constant numerator b0 becomes s². For
        /// fsIChebyshev the unit frequency goes to (1 − band width) × cut-off.
        /// </summary>
        public void FrequencyConvertHPF()
        {
            int i, cnt;
            int halfH = HsArrayDim;
            double a0, b0, Wffc;
            switch (IIRFilterShape)
            {
                case TFilterShape.fsIChebyshev:
                    Wffc = PreWarping((1.0 - NrmlBandWidth) * FrqCutOff, FrqSampling);
                    break;
                default:
                    Wffc = PreWarping(FrqCutOff, FrqSampling);
                    break;
            }
            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                HsTransArray[i].a0 = 0.0;
                HsTransArray[i].a1 = 1.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = Wffc / HsTransArray[i].b0;
                HsTransArray[i].b1 = 1.0;
                HsTransArray[i].b2 = 0.0;
                halfH--;
                i++;
            }
            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                switch (IIRFilterShape)
                {
                    // The numerator s² + a0 maps to (a0/b0)·(s² + Wffc²/a0). The factor a0/b0 is
                    // applied to a0 and a2 last, and with HsTransGain = Π(b0/a0) the gain at high
                    // frequency becomes 1.
                    case TFilterShape.fsIChebyshev:
                        a0 = HsTransArray[i].a0;
                        b0 = HsTransArray[i].b0;
                        HsTransArray[i].a0 = Wffc * Wffc / a0;
                        HsTransArray[i].a1 = 0.0;
                        HsTransArray[i].a2 = 1.0;
                        HsTransArray[i].b0 = Wffc * Wffc / b0;
                        HsTransArray[i].b1 = HsTransArray[i].b1 * Wffc / b0;
                        HsTransArray[i].b2 = 1.0;
                        HsTransArray[i].a0 = HsTransArray[i].a0 * a0 / b0;
                        HsTransArray[i].a2 = HsTransArray[i].a2 * a0 / b0;
                        break;
                    default:

                        b0 = HsTransArray[i].b0;
                        HsTransArray[i].a0 = 0.0;
                        HsTransArray[i].a1 = 0.0;
                        HsTransArray[i].a2 = 1.0;
                        HsTransArray[i].b0 = Wffc * Wffc / b0;
                        HsTransArray[i].b1 = HsTransArray[i].b1 * Wffc / b0;
                        HsTransArray[i].b2 = 1.0;
                        break;
                }


                i = i + 1;
            }
        }

        /// <summary>
        /// Maps low-pass to band-pass with s → (s² + W0²)/(B·s), where W0 = WcPara is the geometric
        /// centre sqrt(Wffmin·Wffmax) and B = Bf the prewarped width. fsIChebyshev takes its edges
        /// from the elimination width, the other shapes from the band width. For example, 40 Hz ±
        /// 25% at 1000 Hz prewarps 30 and 50 Hz to ≈189.1 and 316.8 rad/s, so W0 ≈ 244.7 and B ≈
        /// 127.7.
        /// </summary>
        public void FrequencyConvertBPF()
        {
            int i, cnt, N;
            double WcPara, Wt, Wt_, RC, IC, MC, MD, SA, SB, ARVal, BRVal, REC, Wx, G0, INa, INb;
            double Wfmin, Wfmax, Wffmin, Wffmax, Bf;

            int halfH = HsArrayDim / 2;
            switch (IIRFilterShape)
            {
                case TFilterShape.fsIChebyshev:
                    Wffmin = PreWarping((1.0 - NrmlElimWidth) * FrqCutOff, FrqSampling);
                    Wffmax = PreWarping((1.0 + NrmlElimWidth) * FrqCutOff, FrqSampling);
                    break;
                default:
                    Wffmin = PreWarping((1.0 - NrmlBandWidth) * FrqCutOff, FrqSampling);
                    Wffmax = PreWarping((1.0 + NrmlBandWidth) * FrqCutOff, FrqSampling);
                    break;
            }
            Bf = Wffmax - Wffmin;
            WcPara = Math.Sqrt(Wffmin * Wffmax);
            i = 0;
            if (halfH % 2 == 1)
            {
                // The first-order section p/(s + p) becomes p·B·s/(s² + p·B·s + W0²), a biquad at
                // index 0; RC holds p, read from b0.
                RC = HsTransArray[i].b0;


                HsTransArray[i].a0 = 0.0;
                HsTransArray[i].a1 = 1.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = WcPara * WcPara;
                HsTransArray[i].b1 = RC * Bf;
                HsTransArray[i].b2 = 1.0;
                HsTransArray[i].a1 = HsTransArray[i].a1 * (RC * Bf);
                halfH--;
                i++;
            }
            N = 2;
            // Each prototype biquad at index i becomes two biquads at i and i+1.
            while (i < halfH)
            {
                switch (IIRFilterShape)
                {
                    case TFilterShape.fsIChebyshev:
                        INa = HsTransArray[i].a0;
                        RC = HsTransArray[i].b1;
                        INb = HsTransArray[i].b0;
                        Wx = Bf / WcPara;
                        // With the prototype denominator s² + RC·s + INb, the pole is −RC/2 ±
                        // j·sqrt(4·INb − RC²)/2. Wx = B/W0 is the relative width, and Wt and Wt_
                        // are the pole's real and imaginary magnitudes scaled by Wx. This needs
                        // complex poles, 4·INb > RC², which holds for the prototype biquads built
                        // here.
                        Wt = RC * Wx * 0.5;
                        Wt_ = Wx * Math.Sqrt(4.0 * INb - RC * RC) * 0.5;
                        ARVal = 4.0 - Wt * Wt + Wt_ * Wt_;
                        // BRVal and MC are the imaginary and real parts of the complex square root
                        // that splits each transformed pole in two. The new pairs have σ =
                        // WcPara·(Wt ± MC)/2 and ω = WcPara·(Wt_ ± BRVal)/2, with the + sign at
                        // index i and the − sign at index i+1. This gives b1 = 2σ and b0 = σ² +
                        // ω².
                        BRVal = Math.Sqrt(ARVal * 0.5 + Math.Sqrt(ARVal * ARVal * 0.25 + Wt * Wt * Wt_ * Wt_));
                        MC = Wt * Wt_ / BRVal;
                        MD = 1.0 / (Wx * Wx);
                        SA = 2.0 / (Wx * Wx) + INa;
                        // The zeros ±j·sqrt(INa) map to two zero pairs, s² + W0²·SB/G0 and s² +
                        // W0²·G0/SB. Their constants multiply to W0⁴, so the pairs sit
                        // symmetrically about the centre on a log scale.
                        SB = (Math.Sqrt(SA + 2.0 * MD) + Math.Sqrt(SA - 2.0 * MD)) * 0.5;
                        G0 = (Math.Sqrt(SA + 2.0 * MD) - Math.Sqrt(SA - 2.0 * MD)) * 0.5;

                        HsTransArray[i].a0 = WcPara * WcPara * SB / G0;
                        HsTransArray[i].a1 = 0.0;
                        HsTransArray[i].a2 = 1.0;
                        HsTransArray[i].b0 = WcPara * WcPara * ((Wt + MC) * (Wt + MC) + (Wt_ + BRVal) * (Wt_ + BRVal)) * 0.25;
                        HsTransArray[i].b1 = WcPara * (Wt + MC);
                        HsTransArray[i].b2 = 1.0;
                        HsTransArray[i + 1].a0 = WcPara * WcPara * G0 / SB;
                        HsTransArray[i + 1].a1 = 0.0;
                        HsTransArray[i + 1].a2 = 1.0;
                        HsTransArray[i + 1].b0 = WcPara * WcPara * ((Wt - MC) * (Wt - MC) + (Wt_ - BRVal) * (Wt_ - BRVal)) * 0.25;
                        HsTransArray[i + 1].b1 = WcPara * (Wt - MC);
                        HsTransArray[i + 1].b2 = 1.0;
                        break;
                    default:

                        RC = HsTransArray[i].b1;
                        INb = HsTransArray[i].b0;
                        Wx = Bf / WcPara;
                        Wt = RC * Wx * 0.5;
                        Wt_ = Wx * Math.Sqrt(4 * INb - RC * RC) * 0.5;
                        // The poles are split exactly as in the fsIChebyshev branch above.
                        ARVal = 4.0 - Wt * Wt + Wt_ * Wt_;
                        BRVal = Math.Sqrt(ARVal * 0.5 + Math.Sqrt(ARVal * ARVal * 0.25 + Wt * Wt * Wt_ * Wt_));
                        MC = Wt * Wt_ / BRVal;
                        // The constant numerator INb becomes B²·INb·s², split evenly as G0·s over
                        // the two biquads of the pair.
                        G0 = Math.Sqrt(Bf * Bf * INb);

                        HsTransArray[i].a0 = 0.0;
                        HsTransArray[i].a1 = 1.0;
                        HsTransArray[i].a2 = 0.0;
                        HsTransArray[i].b0 = WcPara * WcPara * ((Wt + MC) * (Wt + MC) + (Wt_ + BRVal) * (Wt_ + BRVal)) * 0.25;
                        HsTransArray[i].b1 = WcPara * (Wt + MC);
                        HsTransArray[i].b2 = 1.0;
                        HsTransArray[i].a1 = HsTransArray[i].a1 * G0;
                        HsTransArray[i + 1].a0 = 0.0;
                        HsTransArray[i + 1].a1 = 1.0;
                        HsTransArray[i + 1].a2 = 0.0;
                        HsTransArray[i + 1].b0 = WcPara * WcPara * ((Wt - MC) * (Wt - MC) + (Wt_ - BRVal) * (Wt_ - BRVal)) * 0.25;
                        HsTransArray[i + 1].b1 = WcPara * (Wt - MC);
                        HsTransArray[i + 1].b2 = 1.0;
                        HsTransArray[i + 1].a1 = HsTransArray[i + 1].a1 * G0;
                        break;
                }

                // N = 2 steps over the pair just written; the prototype biquads sit at these
                // indices because they were built with inc = 2.
                i = i + N;
            }
        }

        /// <summary>
        /// Maps low-pass to band-reject with s → B·s/(s² + W0²). Each prototype biquad is first
        /// inverted as in the high-pass map, to s² + (b1/b0)·s + 1/b0, and then split into two
        /// biquads with the same pole formulas as FrequencyConvertBPF. The widths swap relative to
        /// the band-pass: fsIChebyshev uses the band width and the others use the elimination
        /// width.
        /// </summary>
        public void FrequencyConvertBRF()
        {
            int i, cnt, N;
            double WcPara, Wt, Wt_, RC, IC, MC, MD, SA, SB, ARVal, BRVal, REC, Wx, G0, INa, INb;
            double Wfmin, Wfmax, Wffmin, Wffmax, Bf;

            int halfH = HsArrayDim / 2;
            switch (IIRFilterShape)
            {
                case TFilterShape.fsIChebyshev:
                    Wffmin = PreWarping((1.0 - NrmlBandWidth) * FrqCutOff, FrqSampling);
                    Wffmax = PreWarping((1.0 + NrmlBandWidth) * FrqCutOff, FrqSampling);
                    break;
                default:
                    Wffmin = PreWarping((1.0 - NrmlElimWidth) * FrqCutOff, FrqSampling);
                    Wffmax = PreWarping((1.0 + NrmlElimWidth) * FrqCutOff, FrqSampling);
                    break;
            }
            Bf = Wffmax - Wffmin;
            WcPara = Math.Sqrt(Wffmin * Wffmax);
            i = 0;
            if (halfH % 2 == 1)
            {
                // The first-order section p/(s + p) becomes (s² + W0²)/(s² + (B/p)·s + W0²), a
                // notch at W0 with unit gain away from it.
                RC = HsTransArray[i].b0;


                HsTransArray[i].a0 = WcPara * WcPara;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 1.0;
                HsTransArray[i].b0 = WcPara * WcPara;
                HsTransArray[i].b1 = Bf / RC;
                HsTransArray[i].b2 = 1.0;
                halfH--;
                i++;
            }
            N = 2;
            while (i < halfH)
            {
                switch (IIRFilterShape)
                {
                    case TFilterShape.fsIChebyshev:
                        // INa and INb are the reciprocals of the prototype constants, so the
                        // numerator and denominator are inverted in the same way before the split.
                        INa = 1.0 / HsTransArray[i].a0;
                        RC = HsTransArray[i].b1 / HsTransArray[i].b0;
                        INb = 1.0 / HsTransArray[i].b0;
                        Wx = Bf / WcPara;
                        Wt = RC * Wx * 0.5;
                        Wt_ = Wx * Math.Sqrt(4.0 * INb - RC * RC) * 0.5;
                        ARVal = 4.0 - Wt * Wt + Wt_ * Wt_;
                        BRVal = Math.Sqrt(ARVal * 0.5 + Math.Sqrt(ARVal * ARVal * 0.25 + Wt * Wt * Wt_ * Wt_));
                        MC = Wt * Wt_ / BRVal;
                        MD = 1.0 / (Wx * Wx);
                        SA = 2.0 / (Wx * Wx) + INa;
                        SB = (Math.Sqrt(SA + 2.0 * MD) + Math.Sqrt(SA - 2.0 * MD)) * 0.5;
                        G0 = (Math.Sqrt(SA + 2.0 * MD) - Math.Sqrt(SA - 2.0 * MD)) * 0.5;
                        // REC = sqrt(INb/INa) scales the numerators of both biquads of the pair.
                        REC = Math.Sqrt(INb / INa);

                        HsTransArray[i].a0 = WcPara * WcPara * SB / G0;
                        HsTransArray[i].a1 = 0.0;
                        HsTransArray[i].a2 = 1.0;
                        HsTransArray[i].b0 = WcPara * WcPara * ((Wt + MC) * (Wt + MC) + (Wt_ + BRVal) * (Wt_ + BRVal)) * 0.25;
                        HsTransArray[i].b1 = WcPara * (Wt + MC);
                        HsTransArray[i].b2 = 1.0;
                        HsTransArray[i].a0 = HsTransArray[i].a0 * REC;
                        HsTransArray[i].a2 = HsTransArray[i].a2 * REC;
                        HsTransArray[i + 1].a0 = WcPara * WcPara * G0 / SB;
                        HsTransArray[i + 1].a1 = 0.0;
                        HsTransArray[i + 1].a2 = 1.0;
                        HsTransArray[i + 1].b0 = WcPara * WcPara * ((Wt - MC) * (Wt - MC) + (Wt_ - BRVal) * (Wt_ - BRVal)) * 0.25;
                        HsTransArray[i + 1].b1 = WcPara * (Wt - MC);
                        HsTransArray[i + 1].b2 = 1.0;
                        HsTransArray[i + 1].a0 = HsTransArray[i + 1].a0 * REC;
                        HsTransArray[i + 1].a2 = HsTransArray[i + 1].a2 * REC;
                        break;
                    default:

                        RC = HsTransArray[i].b1 / HsTransArray[i].b0;
                        INb = 1.0 / HsTransArray[i].b0;
                        Wx = Bf / WcPara;
                        Wt = RC * Wx * 0.5;
                        Wt_ = Wx * Math.Sqrt(4.0 * INb - RC * RC) * 0.5;
                        ARVal = 4.0 - Wt * Wt + Wt_ * Wt_;
                        BRVal = Math.Sqrt(ARVal * 0.5 + Math.Sqrt(ARVal * ARVal * 0.25 + Wt * Wt * Wt_ * Wt_));
                        MC = Wt * Wt_ / BRVal;

                        // Both numerators are s² + W0², so every biquad of the pair puts its zero
                        // pair at the centre frequency.
                        HsTransArray[i].a0 = WcPara * WcPara;
                        HsTransArray[i].a1 = 0.0;
                        HsTransArray[i].a2 = 1.0;
                        HsTransArray[i].b0 = WcPara * WcPara * ((Wt + MC) * (Wt + MC) + (Wt_ + BRVal) * (Wt_ + BRVal)) * 0.25;
                        HsTransArray[i].b1 = WcPara * (Wt + MC);
                        HsTransArray[i].b2 = 1.0;
                        HsTransArray[i + 1].a0 = WcPara * WcPara;
                        HsTransArray[i + 1].a1 = 0.0;
                        HsTransArray[i + 1].a2 = 1.0;
                        HsTransArray[i + 1].b0 = WcPara * WcPara * ((Wt - MC) * (Wt - MC) + (Wt_ - BRVal) * (Wt_ - BRVal)) * 0.25;
                        HsTransArray[i + 1].b1 = WcPara * (Wt - MC);
                        HsTransArray[i + 1].b2 = 1.0;
                        break;
                }




                i = i + N;
            }
        }

        /// <summary>
        /// Maps every analog section to z⁻¹ form with s = K·(1 − z⁻¹)/(1 + z⁻¹), K = 2·fs, and
        /// divides by the constant denominator term so that b0 = 1. The result is H(z) = (a0 +
        /// a1·z⁻¹ + a2·z⁻²)/(1 + b1·z⁻¹ + b2·z⁻²). It assumes the leading denominator coefficient
        /// is 1, b1 for a first-order section and b2 for a biquad, which every conversion step
        /// sets.
        /// </summary>
        public void BiLinearSZTransform()
        {
            int i;
            int halfH = HsArrayDim;
            double s = 2.0 * FrqSampling;
            double BInter, A_num, B_lin, B_con, A_sqr, A_lin, A_con;
            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                B_con = HsTransArray[i].b0;
                A_lin = HsTransArray[i].a1;
                A_con = HsTransArray[i].a0;
                // For example, at fs = 1000, p/(s + p) with p = 252.7 gives a0 = a1 = 252.7/2252.7
                // ≈ 0.112 and b1 = (252.7 − 2000)/2252.7 ≈ −0.776. The DC gain is 0.224/0.224 = 1.
                BInter = B_con + s;
                HsTransArray[i].a0 = A_con + A_lin * s;
                HsTransArray[i].a1 = A_con - A_lin * s;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = 1.0;
                HsTransArray[i].b1 = (B_con - s) / BInter;
                HsTransArray[i].b2 = 0.0;
                HsTransArray[i].a0 = HsTransArray[i].a0 / BInter;
                HsTransArray[i].a1 = HsTransArray[i].a1 / BInter;
                halfH--;
                i++;
            }

            // After the optional first-order section, the biquads are processed at consecutive
            // indices; cnt advances by 2 per biquad.
            int cnt = 1;
            while (cnt < halfH)
            {
                B_lin = HsTransArray[i].b1;
                B_con = HsTransArray[i].b0;
                A_sqr = HsTransArray[i].a2;
                A_lin = HsTransArray[i].a1;
                A_con = HsTransArray[i].a0;
                A_num = A_sqr * (s * s);
                BInter = s * s + B_lin * s + B_con;
                HsTransArray[i].a0 = A_num + A_lin * s + A_con;
                HsTransArray[i].a1 = 2.0 * (A_con - A_num);
                HsTransArray[i].a2 = A_num - A_lin * s + A_con;
                HsTransArray[i].b0 = 1.0;
                HsTransArray[i].b1 = 2.0 * (B_con - s * s) / BInter;
                HsTransArray[i].b2 = (s * s - B_lin * s + B_con) / BInter;
                HsTransArray[i].a0 = HsTransArray[i].a0 / BInter;
                HsTransArray[i].a1 = HsTransArray[i].a1 / BInter;
                HsTransArray[i].a2 = HsTransArray[i].a2 / BInter;
                i++;
                cnt = cnt + 2;
            }
        }

        /// <summary>
        /// Runs the whole design in a fixed order, with each step reading what the previous one
        /// left in HsTransArray: validate, zero all 15 sections, choose the order, build the
        /// prototype, map the frequencies, apply the bilinear transform, then optionally convert to
        /// the parallel form. Reordering the steps would hand a stage the wrong representation; for
        /// example, the bilinear step expects analog coefficients. It returns true in every case.
        /// </summary>
        public bool FilterSetup()
        {
            
            ValidateFilterConfigParameter();

            // Zeroing z1 and z2 here also restarts filtering from rest after every redesign.
            for (int i = 0; i < 15; i++)
            {
                HsTransArray[i].a0 = 0.0;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                HsTransArray[i].b0 = 0.0;
                HsTransArray[i].b1 = 0.0;
                HsTransArray[i].b2 = 0.0;
                HsTransArray[i].z1 = 0.0;
                HsTransArray[i].z2 = 0.0;
            }

            bool SetupDone = true;
            CalcFilterConfigParameter();

            switch (IIRFilterShape)
            {
                case TFilterShape.fsButterworth:

                    CalcPrimaryLPFButterworth();
                    break;


                case TFilterShape.fsNChebyshev:

                    CalcPrimaryLPFNChebyshev();
                    break;


                case TFilterShape.fsIChebyshev:

                    CalcPrimaryLPFIChebyshev();
                    break;

            }
            switch (IIRFilterType)
            {
                case DspCommon.TFilterType.ftLPF:
                    FrequencyConvertLPF();
                    break;

                case DspCommon.TFilterType.ftHPF:
                    FrequencyConvertHPF();
                    break;
                case DspCommon.TFilterType.ftBPF:
                    FrequencyConvertBPF();
                    break;
                case DspCommon.TFilterType.ftBRF:
                    FrequencyConvertBRF();
                    break;
                default:
                    break;
            }
           

            BiLinearSZTransform();
            switch (IIRFilterConfig)
            {
                case DspCommon.TFilterConfig.fcBiquad2P:
                    Convert2Dto2PConfiguration();
                    break;
                default:
                    break;
            }
 
            return SetupDone;
        }

        /// <summary>
        /// Filters ArgCnt samples from InArray into OutArray; both arrays must hold at least ArgCnt
        /// entries. The state is reset at the start of every call, so consecutive buffers are
        /// filtered independently and each starts from rest. When the filter is disabled, or the
        /// design is not ready, OutArray is left unwritten.
        /// </summary>
        public bool BuffFiltering(ref double[] InArray, ref double[] OutArray, int ArgCnt)
        {
            bool SetupDone = FSetupDone;
            if (Enabled == false) return SetupDone;

            if (SetupDone == true)
            {
                int j;

                BeginThruFiltering();

                switch (IIRFilterConfig)
                {
                    case DspCommon.TFilterConfig.fcBiquad2P:
                        for (j = 0; j < ArgCnt; j++)
                        {
                            SetupDone = Thru2PFiltering(InArray[j], ref OutArray[j]);
                            if (SetupDone == false) break;
                        }
                        break;
                    default:
                        for (j = 0; j < ArgCnt; j++)
                        {
                            SetupDone = Thru2DFiltering(InArray[j], ref OutArray[j]);
                            if (SetupDone == false) break;
                        }
                        break;
                }
                
            }
            return SetupDone;
        }

        /// <summary>
        /// Zeroes the delay state of the sections used by the current order and keeps the
        /// coefficients; call it before a new stream when using ThruFiltering sample by sample.
        /// </summary>
        public bool BeginThruFiltering()
        {
            int i, cnt;
            int halfH = HsArrayDim;
            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                HsTransArray[i].z1 = 0.0;
                HsTransArray[i].z2 = 0.0;
                halfH--;
                i++;
            }
            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                HsTransArray[i].z1 = 0.0;
                HsTransArray[i].z2 = 0.0;
                i = i + 1;
            }


            bool SetupDone = true;
            return SetupDone;
        }
        /// <summary>
        /// This per-sample entry keeps state between calls. For any configuration other than the
        /// two biquad forms it returns false and leaves OutData unchanged.
        /// </summary>
        public bool ThruFiltering(double InData, ref double OutData)
        {
            bool SetupDone = false;
            switch (IIRFilterConfig)
            {
                case DspCommon.TFilterConfig.fcBiquad2D:
                    SetupDone = Thru2DFiltering(InData, ref OutData);
                    break;
                case DspCommon.TFilterConfig.fcBiquad2P:
                    SetupDone = Thru2PFiltering(InData, ref OutData);
                    break;
                default:
                    break;
            }

            return SetupDone;
        }

        /// <summary>
        /// Runs the cascade in transposed direct form II. Each section computes y = a0·x + z1, then
        /// z1 = a1·x − b1·y + z2 and z2 = a2·x − b2·y, and its y becomes the next section's x. When
        /// the filter is disabled or not ready, OutData is not written.
        /// </summary>
        public bool Thru2DFiltering(double InData, ref double OutData)
        {
            int i, cnt;
            double a;
            int halfH;

            bool SetupDone = FSetupDone;
            if (Enabled == false) return SetupDone;

            if (SetupDone == true)
            {
                halfH = HsArrayDim;
                // The gain is applied once, at the input, ahead of every section.
                OutData = InData * HsTransGain;
                i = 0;
                if (((int)halfH) % 2 == 1)
                {
                    a = OutData * HsTransArray[i].a0 + HsTransArray[i].z1;
                    HsTransArray[i].z1 = OutData * HsTransArray[i].a1 - a * HsTransArray[i].b1;
                    OutData = a;
                    halfH--;
                    i++;
                }
                for (cnt = 1; cnt < halfH; cnt = cnt + 2)
                {
                    a = OutData * HsTransArray[i].a0 + HsTransArray[i].z1;
                    HsTransArray[i].z1 = OutData * HsTransArray[i].a1 - a * HsTransArray[i].b1 + HsTransArray[i].z2;
                    HsTransArray[i].z2 = OutData * HsTransArray[i].a2 - a * HsTransArray[i].b2;
                    OutData = a;
                    i = i + 1;
                }
            }
            return SetupDone;
        }
        /// <summary>
        /// Runs the parallel form. Every section receives the raw input with the same transposed
        /// direct form II update, and the section outputs are summed onto InData·HsTransGain, the
        /// direct path.
        /// </summary>
        public bool Thru2PFiltering(double InData, ref double OutData)
        {
            int i, cnt;
            double a;
            int halfH;

            bool SetupDone = FSetupDone;
            if (Enabled == false) return SetupDone;

            if (SetupDone == true)
            {
                halfH = HsArrayDim;
                OutData = InData * HsTransGain;
                i = 0;
                if (((int)halfH) % 2 == 1)
                {
                    a = InData * HsTransArray[i].a0 + HsTransArray[i].z1;
                    HsTransArray[i].z1 = InData * HsTransArray[i].a1 - a * HsTransArray[i].b1;
                    OutData = OutData + a;
                    halfH--;
                    i++;
                }
                for (cnt = 1; cnt < halfH; cnt = cnt + 2)
                {
                    a = InData * HsTransArray[i].a0 + HsTransArray[i].z1;
                    HsTransArray[i].z1 = InData * HsTransArray[i].a1 - a * HsTransArray[i].b1 + HsTransArray[i].z2;
                    HsTransArray[i].z2 = InData * HsTransArray[i].a2 - a * HsTransArray[i].b2;
                    OutData = OutData + a;
                    i = i + 1;
                }
            }
            return SetupDone;
        }
        /// <summary>
        /// Fills the first 256 entries of DataArray, so it needs at least that length. The response
        /// is sampled at 512 points around the whole unit circle, and only the lower half, from DC
        /// up to one bin below half the rate, is used. Bin k lies at k·fs/512 Hz, about 1.95 Hz per
        /// bin at 1000 Hz. An unlisted characteristic type leaves zeros.
        /// </summary>
        public bool FilterCharacter(DspCommon.TFCharType FCharType, ref double[] DataArray)
        {
            int ii, N;
            double[] FFTReArray = new double[512];
            double[] FFTImArray = new double[512];

            for (ii = 0; ii < 256; ii++)
                DataArray[ii] = 0.0;

            N = 2 * 256;

            FreqResponse(ref FFTReArray, ref FFTImArray, N);

            switch (FCharType)
            {
                case DspCommon.TFCharType.fcAttenation:
                    CalcAttenation(ref FFTReArray, ref FFTImArray, ref DataArray);
                    break;

                case DspCommon.TFCharType.fcPhaseShift:
                    CalcPhaseShift(ref FFTReArray, ref FFTImArray, ref DataArray);
                    break;

                case DspCommon.TFCharType.fcGroupDelay:
                    CalcPhaseShift(ref FFTReArray, ref FFTImArray, ref DataArray);
                    // Group delay comes from differences of the unwrapped phase between
                    // neighbouring bins, so the phase is written into the same array first.
                    CalcGroupDelay(N, ref DataArray);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Computes the magnitude in dB as 20·log10|H|; the floor avoids the log of zero, so a bin
        /// at a transmission zero reads −160 dB.
        /// </summary>
        public void CalcAttenation(ref double[] FFTReArray, ref double[] FFTImArray, ref double[] AttnArray)
        {
            int i;
            double MinData = SysMinimumValue;

            for (i = 0; i < 256; i++)
            {
                AttnArray[i] = Math.Sqrt(Math.Pow(FFTReArray[i], 2.0) + Math.Pow(FFTImArray[i], 2.0));
                if (AttnArray[i] < MinData) AttnArray[i] = MinData;
                AttnArray[i] = 20.0 * Math.Log10(AttnArray[i]);
            }
        }

        /// <summary>
        /// Unwraps atan2 phase across the bins. The start value is bin 1 snapped to a multiple of
        /// pi/2. A jump beyond pi/2 either way is taken as a wrap and is shifted by pi, up to
        /// twice. The steps accumulate from that start, so the curve is continuous.
        /// </summary>
        public void CalcPhaseShift(ref double[] FFTReArray, ref double[] FFTImArray, ref double[] PhaseArray)
        {
            int i;
            double PrePhase, Phase, D_P;

            for (i = 0; i < 256; i++)
            {
                PhaseArray[i] = Math.Atan2(FFTImArray[i], FFTReArray[i]);
            }
            Phase = PhaseArray[1];
            // For ordinary phases this rounds 2φ/π to the nearest integer: φ = 1.0 rad gives
            // trunc(2·(0.318 + 1.25)) − 2 = 1, a start of π/2, while φ = −0.3 rad gives 0.
            D_P = Math.Truncate(2.0 * (Phase / Math.PI + 1.25)) - 2.0;
            Phase = D_P * Math.PI / 2.0;
            PhaseArray[0] = Phase;

            for (i = 1; i < 256; i++)
            {
                // PrePhase is the raw atan2 value of the previous bin, or the snapped start on the
                // first step, whereas the step is added onto the already unwrapped previous bin.
                PrePhase = Phase; Phase = PhaseArray[i];
                D_P = Phase - PrePhase;
                if (D_P > 0.5 * Math.PI)
                    D_P = D_P - Math.PI;
                if (D_P > 0.5 * Math.PI)
                    D_P = D_P - Math.PI;
                if (D_P < -0.5 * Math.PI)
                    D_P = D_P + Math.PI;
                if (D_P < -0.5 * Math.PI)
                    D_P = D_P + Math.PI;
                PhaseArray[i] = PhaseArray[i - 1] + D_P;
            }
        }

        /// <summary>
        /// Turns the unwrapped phase in DelayArray into group delay in samples, (φ[i] −
        /// φ[i+1])·Sampling/(2π), the negative phase slope over a bin width of 2π/Sampling. A pure
        /// 3-sample delay loses 3·2π/512 per bin, which gives 3. Sampling must be the point count
        /// used for the response, 512 here.
        /// </summary>
        public void CalcGroupDelay(int Sampling, ref double[] DelayArray)
        {
            int i;
            double _deltaP = 0.0f;
            for (i = 0; i < 255; i++)
            {
                _deltaP = DelayArray[i];
                DelayArray[i] = _deltaP - DelayArray[i + 1];
                DelayArray[i] = DelayArray[i] * ((double)Sampling / 2.0) / System.Math.PI;
            }
            // There is no bin 256, so the last bin repeats the bin 254 to 255 difference, using
            // the saved original φ[254] because that entry was already overwritten.
            i = 255;
            DelayArray[i] = _deltaP - DelayArray[i];
            DelayArray[i] = DelayArray[i] * ((double)Sampling / 2.0) / System.Math.PI;
        }

        /// <summary>
        /// Evaluates the design at ArgCnt evenly spaced points z = e^(jω), ω = 2π·cnt/ArgCnt, using
        /// the form that matches the configuration. Both arrays need ArgCnt entries, and any other
        /// configuration leaves them unwritten.
        /// </summary>
        public void FreqResponse(ref double[] ArrayReal, ref double[] ArrayImgn, int ArgCnt)
        {
            int cnt;
            double delta, reVal, imVal;

            delta = 2.0 * System.Math.PI / ArgCnt;
            for (cnt = 0; cnt < ArgCnt; cnt++)
            {
                reVal = System.Math.Cos(delta * (double)cnt);
                imVal = System.Math.Sin(delta * (double)cnt);
                switch (IIRFilterConfig)
                {
                    case DspCommon.TFilterConfig.fcBiquad2D:
                        Calc2DResponse(reVal, imVal, ref ArrayReal[cnt], ref ArrayImgn[cnt]);
                        break;
                    case DspCommon.TFilterConfig.fcBiquad2P:
                        Calc2PResponse(reVal, imVal, ref ArrayReal[cnt], ref ArrayImgn[cnt]);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Multiplies the section responses for the cascade. Each z⁻¹ section is multiplied through
        /// by z², or by z for a first-order one, and evaluated as (a0·z² + a1·z + a2)/(b0·z² + b1·z
        /// + b2) at the given point, with Re0 + j·Im0 = z². The product starts from HsTransGain.
        /// </summary>
        public void Calc2DResponse(double ValReal, double ValImgn, ref double ResReal, ref double ResImgn)
        {
            int i, cnt;
            double Re0, Re1, Re2, Im0, Im1, Im2, Rr1, Rr2, Ri1, Ri2;
            int halfH;

            Re0 = 0.0;
            Re1 = 0.0;
            Re2 = 0.0;
            Im0 = 0.0;
            Im1 = 0.0;
            Im2 = 0.0;
            Rr1 = 0.0;
            Rr2 = 0.0;
            Ri1 = 0.0;
            Ri2 = 0.0;
            halfH = HsArrayDim;


            DspCommon.ComplexMul(ValReal, ValImgn, ValReal, ValImgn, ref Re0, ref Im0);
            ResReal = HsTransGain;
            ResImgn = 0.0;
            i = 0;

            if (((int)halfH) % 2 == 1)
            {
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].b0, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Rr1, Ri1, HsTransArray[i].b1, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].a0, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Rr2, Ri2, HsTransArray[i].a1, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexDiv(Rr2, Ri2, Rr1, Ri1, ref Rr2, ref Ri2);
                DspCommon.ComplexMul(ResReal, ResImgn, Rr2, Ri2, ref ResReal, ref ResImgn);
                halfH--;
                i++;
            }

            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                DspCommon.ComplexMul(Re0, Im0, HsTransArray[i].b0, 0.0, ref Re1, ref Im1);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].b1, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Rr1, Ri1, HsTransArray[i].b2, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Re1, Im1, Rr1, Ri1, ref Rr1, ref Ri1);
                DspCommon.ComplexMul(Re0, Im0, HsTransArray[i].a0, 0.0, ref Re2, ref Im2);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].a1, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Rr2, Ri2, HsTransArray[i].a2, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Re2, Im2, Rr2, Ri2, ref Rr2, ref Ri2);
                DspCommon.ComplexDiv(Rr2, Ri2, Rr1, Ri1, ref Rr2, ref Ri2);
                DspCommon.ComplexMul(ResReal, ResImgn, Rr2, Ri2, ref ResReal, ref ResImgn);
                i = i + 1;
            }
        }

        /// <summary>
        /// Evaluates each section the same way as Calc2DResponse, but adds the section responses
        /// onto HsTransGain, matching the parallel filter.
        /// </summary>
        public void Calc2PResponse(double ValReal, double ValImgn, ref double ResReal, ref double ResImgn)
        {

            int i, cnt;
            double Re0, Re1, Re2, Im0, Im1, Im2, Rr1, Rr2, Ri1, Ri2;
            int halfH;

            Re0 = 0.0;
            Re1 = 0.0;
            Re2 = 0.0;
            Im0 = 0.0;
            Im1 = 0.0;
            Im2 = 0.0;
            Rr1 = 0.0;
            Rr2 = 0.0;
            Ri1 = 0.0;
            Ri2 = 0.0;
            halfH = HsArrayDim;


            DspCommon.ComplexMul(ValReal, ValImgn, ValReal, ValImgn, ref Re0, ref Im0);
            ResReal = HsTransGain;
            ResImgn = 0.0;
            i = 0;

            if (((int)halfH) % 2 == 1)
            {
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].b0, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Rr1, Ri1, HsTransArray[i].b1, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].a0, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Rr2, Ri2, HsTransArray[i].a1, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexDiv(Rr2, Ri2, Rr1, Ri1, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(ResReal, ResImgn, Rr2, Ri2, ref ResReal, ref ResImgn);
                halfH--;
                i++;
            }

            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                DspCommon.ComplexMul(Re0, Im0, HsTransArray[i].b0, 0.0, ref Re1, ref Im1);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].b1, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Rr1, Ri1, HsTransArray[i].b2, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Re1, Im1, Rr1, Ri1, ref Rr1, ref Ri1);
                DspCommon.ComplexMul(Re0, Im0, HsTransArray[i].a0, 0.0, ref Re2, ref Im2);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].a1, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Rr2, Ri2, HsTransArray[i].a2, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Re2, Im2, Rr2, Ri2, ref Rr2, ref Ri2);
                DspCommon.ComplexDiv(Rr2, Ri2, Rr1, Ri1, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(ResReal, ResImgn, Rr2, Ri2, ref ResReal, ref ResImgn);
                i = i + 1;
            }
        }
        /// <summary>
        /// Rewrites the cascade as H(x) = Coeff + Σ K/(x − r) over x = z⁻¹. The call order matters:
        /// roots, then multiplicities, then residues, which still read the cascade numerators and
        /// the cascade HsTransGain; only after that are the numerators rewritten and the gain
        /// replaced by Coeff. If the numerator degree exceeds the denominator's, nothing is
        /// changed.
        /// </summary>
        public void Convert2Dto2PConfiguration()
        {
            double Coeff = 0.0;

            if (Solve2PTransferFunction(ref Coeff) == true)
            {
                CheckMultipleRoot();
                Calculate2PTransferFunction();
                Realize2PTransferFunction();
                HsTransGain = Coeff;
            }
        }

        /// <summary>
        /// Stores each section's denominator roots in x = z⁻¹ in ComplexArray and forms Coeff, the
        /// limit of H as x grows: HsTransGain times the product of the numerators' leading
        /// coefficients over the denominators'. Deg sums the degrees in x. Equal degrees keep Coeff
        /// as the constant term, a lower numerator degree sets it to 0, and a higher one returns
        /// false.
        /// </summary>
        public bool Solve2PTransferFunction(ref double Coeff)
        {
            int i, cnt;
            int halfH;
            int DegA, DegB;

            halfH = HsArrayDim;

            DegA = DegB = 0;
            Coeff = HsTransGain;
            i = 0;

            if (((int)halfH) % 2 == 1)
            {
                Coeff = Coeff * FindEquationCoeff(HsTransArray[i].a2, HsTransArray[i].a1, HsTransArray[i].a0, ref DegA);
                Coeff = Coeff / FindEquationCoeff(HsTransArray[i].b2, HsTransArray[i].b1, HsTransArray[i].b0, ref DegB);
                CalcEquationRoot(HsTransArray[i].b2, HsTransArray[i].b1, HsTransArray[i].b0, ref ComplexArray[i].SoRe1, ref ComplexArray[i].SoIm1, ref ComplexArray[i].SoRe2, ref ComplexArray[i].SoIm2);
                halfH--;
                i++;
            }
            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                Coeff = Coeff * FindEquationCoeff(HsTransArray[i].a2, HsTransArray[i].a1, HsTransArray[i].a0, ref DegA);
                Coeff = Coeff / FindEquationCoeff(HsTransArray[i].b2, HsTransArray[i].b1, HsTransArray[i].b0, ref DegB);
                CalcEquationRoot(HsTransArray[i].b2, HsTransArray[i].b1, HsTransArray[i].b0, ref ComplexArray[i].SoRe1, ref ComplexArray[i].SoIm1, ref ComplexArray[i].SoRe2, ref ComplexArray[i].SoIm2);
                i = i + 1;
            }

            if (DegA < DegB)
                Coeff = 0.0;
            
            if (DegA <= DegB)
                return true;
            

            return false;
        }

        /// <summary>
        /// Computes a residue for each root from Solve2PTransferFunction: one for a first-order
        /// section, two for a biquad.
        /// </summary>
        public void Calculate2PTransferFunction()
        {
            int i, cnt;
            int halfH;

            halfH = HsArrayDim;

            i = 0;
            if (((int)halfH) % 2 == 1)
            {

                CalcFractionalCoeff(ComplexArray[i].SCnt1, ComplexArray[i].SoRe1, ComplexArray[i].SoIm1,
                                    ref ComplexArray[i].CoRe1, ref ComplexArray[i].CoIm1);
                halfH--;
                i++;
            }

            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {

                CalcFractionalCoeff(ComplexArray[i].SCnt1, ComplexArray[i].SoRe1, ComplexArray[i].SoIm1,
                                    ref ComplexArray[i].CoRe1, ref ComplexArray[i].CoIm1);

                CalcFractionalCoeff(ComplexArray[i].SCnt2, ComplexArray[i].SoRe2, ComplexArray[i].SoIm2,
                                    ref ComplexArray[i].CoRe2, ref ComplexArray[i].CoIm2);
                i = i + 1;
            }
        }

        /// <summary>
        /// Rebuilds real sections from the residues. For roots r1, r2 with residues K1, K2, K1/(x −
        /// r1) + K2/(x − r2) = [(K1 + K2)·x − (K1·r2 + K2·r1)]/((x − r1)(x − r2)), and the section
        /// denominator is b2·(x − r1)(x − r2). Only real parts are kept, because conjugate roots
        /// give conjugate residues. Denominators stay; numerators are replaced, and the So fields
        /// are overwritten with the products K·r.
        /// </summary>
        public void Realize2PTransferFunction()
        {
            int i, cnt;
            int halfH;

            halfH = HsArrayDim;

            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                // For a first-order section, K/(x − r) with the denominator b1·x + b0 = b1·(x − r)
                // gives the numerator K·b1.
                HsTransArray[i].a0 = ComplexArray[i].CoRe1 * HsTransArray[i].b1;
                HsTransArray[i].a1 = 0.0;
                HsTransArray[i].a2 = 0.0;
                halfH--;
                i++;
            }

            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                DspCommon.ComplexMul(ComplexArray[i].CoRe1, ComplexArray[i].CoIm1,
                                ComplexArray[i].SoRe2, ComplexArray[i].SoIm2,
                                ref ComplexArray[i].SoRe2, ref ComplexArray[i].SoIm2);
                DspCommon.ComplexMul(ComplexArray[i].CoRe2, ComplexArray[i].CoIm2,
                                ComplexArray[i].SoRe1, ComplexArray[i].SoIm1,
                                ref ComplexArray[i].SoRe1, ref ComplexArray[i].SoIm1);
                HsTransArray[i].a0 = -(ComplexArray[i].SoRe1 + ComplexArray[i].SoRe2) * HsTransArray[i].b2;
                HsTransArray[i].a1 = (ComplexArray[i].CoRe1 + ComplexArray[i].CoRe2) * HsTransArray[i].b2;
                HsTransArray[i].a2 = 0.0;
                i = i + 1;
            }
        }

        /// <summary>
        /// Computes the residue of H(x) at the root x = ValReal + j·ValImgn. It takes the product
        /// of every section's numerator over its denominator at x, times HsTransGain. In a section
        /// containing the root, the factor (x − r) is removed from the denominator, leaving b1 for
        /// a first-order section or b2·(x − other root) for a biquad. The result is divided by
        /// SolCnt, the number of equal roots found.
        /// </summary>
        public void CalcFractionalCoeff(int SolCnt, double ValReal, double ValImgn, ref double ResReal, ref double ResImgn)
        {
            int i, cnt;
            double Re0, Re1, Re2, Im0, Im1, Im2, Rr1, Rr2, Ri1, Ri2;
            int halfH;

            Re0 = 0.0;
            Re1 = 0.0;
            Re2 = 0.0;
            Im0 = 0.0;
            Im1 = 0.0;
            Im2 = 0.0;
            Rr1 = 0.0;
            Rr2 = 0.0;
            Ri1 = 0.0;
            Ri2 = 0.0;
            halfH = HsArrayDim;


            DspCommon.ComplexMul(ValReal, ValImgn, ValReal, ValImgn, ref Re0, ref Im0);
            ResReal = HsTransGain;
            ResImgn = 0.0;
            i = 0;

            if (((int)halfH) % 2 == 1)
            {
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].b1, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Rr1, Ri1, HsTransArray[i].b0, 0.0, ref Rr1, ref Ri1);

                if (System.Math.Abs(Rr1) + System.Math.Abs(Ri1) < SysMinimumValue)
                {
                    Rr1 = HsTransArray[i].b1;
                    Ri1 = 0.0;
                }
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].a1, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Rr2, Ri2, HsTransArray[i].a0, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexDiv(Rr2, Ri2, Rr1, Ri1, ref Rr2, ref Ri2);
                DspCommon.ComplexMul(ResReal, ResImgn, Rr2, Ri2, ref ResReal, ref ResImgn);
                halfH--;
                i++;
            }

            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                DspCommon.ComplexMul(Re0, Im0, HsTransArray[i].b2, 0.0, ref Re1, ref Im1);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].b1, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Rr1, Ri1, HsTransArray[i].b0, 0.0, ref Rr1, ref Ri1);
                DspCommon.ComplexAdd(Re1, Im1, Rr1, Ri1, ref Rr1, ref Ri1);
                if (System.Math.Abs(Rr1) + System.Math.Abs(Ri1) < SysMinimumValue)
                {
                    DspCommon.ComplexSub(ValReal, ValImgn, ComplexArray[i].SoRe1, ComplexArray[i].SoIm1, ref Rr1, ref Ri1);
                    if (System.Math.Abs(Rr1) + System.Math.Abs(Ri1) < SysMinimumValue)
                        DspCommon.ComplexSub(ValReal, ValImgn, ComplexArray[i].SoRe2, ComplexArray[i].SoIm2, ref Rr1, ref Ri1);

                    DspCommon.ComplexMul(Rr1, Ri1, HsTransArray[i].b2, 0.0, ref Rr1, ref Ri1);
                    // A double root within one biquad leaves nothing after the factor is removed,
                    // so the denominator is replaced by 1.
                    if (System.Math.Abs(Rr1) + System.Math.Abs(Ri1) < SysMinimumValue)
                    { Rr1 = 1.0; Ri1 = 0.0; }
                }
                DspCommon.ComplexMul(Re0, Im0, HsTransArray[i].a2, 0.0, ref Re2, ref Im2);
                DspCommon.ComplexMul(ValReal, ValImgn, HsTransArray[i].a1, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Rr2, Ri2, HsTransArray[i].a0, 0.0, ref Rr2, ref Ri2);
                DspCommon.ComplexAdd(Re2, Im2, Rr2, Ri2, ref Rr2, ref Ri2);
                DspCommon.ComplexDiv(Rr2, Ri2, Rr1, Ri1, ref Rr2, ref Ri2);
                DspCommon.ComplexMul(ResReal, ResImgn, Rr2, Ri2, ref ResReal, ref ResImgn);
                i = i + 1;
            }

            DspCommon.ComplexDiv(ResReal, ResImgn, SolCnt, 0.0, ref ResReal, ref ResImgn);
        }

        /// <summary>
        /// For each root, stores how many roots across all sections exactly equal it, counting
        /// itself; a first-order section's second count is 0.
        /// </summary>
        public void CheckMultipleRoot()
        {
            int i, cnt;
            int halfH;

            halfH = HsArrayDim;

            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                ComplexArray[i].SCnt1 = CountMultipleRoot(ComplexArray[i].SoRe1, ComplexArray[i].SoIm1);
                ComplexArray[i].SCnt2 = 0;
                halfH--;
                i++;
            }

            for (cnt = 1; cnt < halfH; cnt = cnt + 2)
            {
                ComplexArray[i].SCnt1 = CountMultipleRoot(ComplexArray[i].SoRe1, ComplexArray[i].SoIm1);
                ComplexArray[i].SCnt2 = CountMultipleRoot(ComplexArray[i].SoRe2, ComplexArray[i].SoIm2);
                i = i + 1;
            }
        }

        /// <summary>
        /// Uses exact double comparison, so roots that differ only by rounding count as distinct;
        /// for a first-order section only its single root is compared.
        /// </summary>
        public int CountMultipleRoot(double ValReal, double ValImgn)
        {
            int i;
            int RetVal, halfH;

            RetVal = 0;

            halfH = HsArrayDim;

            i = 0;
            if (((int)halfH) % 2 == 1)
            {
                if ((ValReal == ComplexArray[i].SoRe1) && (ValImgn == ComplexArray[i].SoIm1))
                    RetVal = RetVal + 1;
                halfH--;
                i++;
            }
            for (int j = 1; j < halfH; j = j + 2)
            {
                if ((ValReal == ComplexArray[i].SoRe1) && (ValImgn == ComplexArray[i].SoIm1))
                    RetVal = RetVal + 1;
                if ((ValReal == ComplexArray[i].SoRe2) && (ValImgn == ComplexArray[i].SoIm2))
                    RetVal = RetVal + 1;
                i = i + 1;
            }

            return RetVal;
        }

        /// <summary>
        /// Returns the highest-power non-zero coefficient of A·x² + B·x + C and adds that power to
        /// Deg; an all-zero polynomial returns 0 and adds no degree.
        /// </summary>
        public double FindEquationCoeff(double A, double B, double C, ref int Deg)
        {
            double RetVal;
            if (A != 0.0)
            {
                RetVal = A;
                Deg = Deg + 2;
            }
            else if (B != 0.0)
            {
                RetVal = B;
                Deg = Deg + 1;
            }
            else
            {
                RetVal = C;
            }
            return RetVal;
        }
        

        /// <summary>
        /// Finds the roots of A·x² + B·x + C. A quadratic returns 2 with complex roots as a
        /// conjugate pair, and an exactly zero discriminant gives a repeated real root. A linear
        /// polynomial returns 1. When A and B are both 0 it returns 0 with every output zero.
        /// </summary>
        public int CalcEquationRoot(double A, double B, double C, ref double Re1, ref double Im1, ref double Re2, ref double Im2)
        {
            double Deter;
            int RetVal = 0;
            Re1 = 0.0; Im1 = 0.0; Re2 = 0.0; Im2 = 0.0;


            if (A == 0.0)
            {
                if (B != 0.0)
                {
                    Re1 = -C / B;
                    RetVal = 1;
                }
            }
            else
            {
                Deter = B * B - 4.0 * A * C;
                if (Deter > 0.0)
                {
                    Re1 = (-B + System.Math.Sqrt(Deter)) / (2.0 * A);
                    Re2 = (-B - System.Math.Sqrt(Deter)) / (2.0 * A);
                    RetVal = 2;
                }
                if (Deter == 0.0)
                {
                    Re1 = -B / (2.0 * A);
                    Re2 = Re1;
                    RetVal = 2;
                }
                if (Deter < 0.0)
                {
                    Re1 = -B / (2.0 * A);
                    Re2 = Re1;
                    Im1 = System.Math.Sqrt(-Deter) / (2.0 * A);
                    Im2 = -Im1;
                    RetVal = 2;
                }
            }
            return RetVal;
        }


        /// <summary>
        /// Selects the prototype: fsButterworth has no ripple, fsNChebyshev ripples in the passband
        /// by BandRipple, and fsIChebyshev places zeros in the stopband and is set by Attenation.
        /// </summary>
        public enum TFilterShape
        { fsButterworth, fsNChebyshev, fsIChebyshev }

        /// <summary>
        /// Holds one section's parallel-conversion data: So are the denominator roots in z⁻¹, later
        /// overwritten with residue × root, Co are the residues, and SCnt counts the equal roots.
        /// </summary>
        public struct TIIRComplex
        {
            public int SCnt1, SCnt2;
            public double SoRe1, SoIm1, SoRe2, SoIm2;
            public double CoRe1, CoIm1, CoRe2, CoIm2;
        }
        
        /// <summary>
        /// Holds one section: a are the numerator and b the denominator coefficients. The index is
        /// the power of s during design and the power of z⁻¹ after the bilinear step, where b0 = 1,
        /// and z1 and z2 hold the transposed direct form II delay state.
        /// </summary>
        public struct TIIRHsTrans
        {
            public double a0, a1, a2;
            public double b0, b1, b2;
            public double z1, z2;
        }
    }
}
