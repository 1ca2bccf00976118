/*
 * Holds shared static settings for a lab filter tool and drives two filter objects per family.
 * CheckFirFilter and CheckIirFilter check user settings and report derived values such as the
 * order, while ExeFirFilter and ExeIirFilter run the filter one sample at a time. InitialLabFilter
 * must run first: it sizes the buffers, creates the four filter objects and fills FirConf and
 * IirConf with defaults. SetConfig* checks and stores one setting, StartLabFilter copies a stored
 * setting into an execution filter, and FilteringLabFilter then filters one sample at a time.
 * GetResponseLabFilter and GetCoeffsLabFilter build on that path to return a dB response or
 * coefficients, and the ChannelGroup methods filter or integrate whole measured channels.
 */
using System;
using System.Windows.Forms;


namespace Labdaq7
{
    /// <summary>
    /// Every member is static, so all callers share one MainConfig, one set of stored filter
    /// settings and one running filter.
    /// </summary>
    class DspFiler
    {
        /// <summary>
        /// Global analysis settings. DataNum is the FFT length, ValidDataNum its one-sided bin
        /// count N/2+1, and FreqDf the bin spacing SamplingFreq/DataNum; SetMainConfigDataNum and
        /// SetMainConfigSamplingFreq keep the three in step. For example, 1000 Hz and 8192 points
        /// give 4097 bins about 0.122 Hz apart.
        /// </summary>
        public struct TMainConfig
        {
            public double SamplingFreq;
            public double FreqDf;
            public int DataNum;
            public int ValidDataNum;
            /// <summary>
            /// Holds a DspCommon.TWindowFunction value as an int; both spectrum methods compare it
            /// against each enum member cast to int.
            /// </summary>
            public int WindowFunc;
            /// <summary>
            /// CreateInputWave multiplies this by 1000 before passing it to the chirp generator, so
            /// the default 0.09 becomes 90.
            /// </summary>
            public double CharpStartFreq;

            /// <summary>
            /// InitialLabFilter sets these to 0. They are separate from the static CurFilterMode
            /// and CurFilterType fields further down.
            /// </summary>
            public int CurFilterMode;
            public int CurFilterType;

            public int InputDsHandle;
            public int InputChannel;
            public string OutputDsTitle;
            public int OutputOverWrite;
        }

        /// <summary>
        /// One FIR setting for each FirConf slot, indexed by FIR_TYPE_* value. The *Norm fields are
        /// frequencies divided by BaseFreq. For low and high pass, ElimWidthNorm is
        /// ElimWidthFreq/BaseFreq. For band filters, BandWidthNorm is (BandWidthFreq/2)/BaseFreq
        /// and ElimWidthNorm is (BandWidthFreq/2 + ElimWidthFreq)/BaseFreq.
        /// </summary>
        public struct TFirFilterConfig
        {
            /// <summary>
            /// InitialFirConfig sets this to the slot's FIR_TYPE_* value, and GetFirFilterDimension
            /// switches on it.
            /// </summary>
            public int FilterType;
            public double BaseFreq;
            public double BandWidthFreq;
            public double BandWidthNorm;
            public int Attenuation;
            /// <summary>
            /// With FLT_DIM_OFF the check filter derives Dimension from Attenuation and the
            /// elimination width. With FLT_DIM_ON, Dimension is taken as given, and
            /// SetConfigFirFilter limits it to odd values from 1 to 125.
            /// </summary>
            public int DimensionMode;
            public int Dimension;
            public double ElimWidthFreq;
            public double ElimWidthNorm;
        }
        /// <summary>
        /// One IIR setting for each IirConf slot, indexed by IIR_TYPE_* value. FilterShape and
        /// FilterConnect hold FLT_SHAPE_* and FLT_CON_* values, and the norm fields use the same
        /// ratios as TFirFilterConfig.
        /// </summary>
        public struct TIirFilterConfig
        {
            /// <summary>
            /// IIR_TYPE_* value of the slot; GetIirFilterDimension switches on it.
            /// </summary>
            public int FilterType;
            public int FilterShape;
            public int FilterConnect;

            public double BaseFreq;
            /// <summary>
            /// Passed to the IIR filter objects as BandRipple; the default is 1.
            /// </summary>
            public int Ripple;
            public int DimensionMode;
            /// <summary>
            /// In manual order mode, SetConfigIirFilter allows 1 to 30 for low and high pass, but
            /// only even values from 2 to 30 for band types.
            /// </summary>
            public int Dimension;

            public double BandWidthFreq;
            public double BandWidthNorm;
            public int Attenuation;
            public double ElimWidthFreq;
            public double ElimWidthNorm;
        }

        /// <summary>
        /// IntegralMode selects the branch in IntegralChannelGroup. Mode 0 is one running sum, mode
        /// 1 is one running sum with a different scale, and mode 2 is two running sums in a row.
        /// Any other value produces no output.
        /// </summary>
        public struct TIntegralConfig
        {
            public int IntegralMode;

            public int InputDsHandle;
            public int InputChannel;
            public string OutputDsTitle;
            public int OutputOverWrite;
        }

        public const int FLTCMP_NUM_MAX = 100;

        /// <summary>
        /// Filter family passed as FilterMode to StartLabFilter and to the response and coefficient
        /// getters. Any value other than FLT_CONFIG_FIR takes the IIR path there.
        /// </summary>
        public const int FLT_CONFIG_FIR = 0;
        public const int FLT_CONFIG_IIR = 1;

        /// <summary>
        /// FLT_TYPE_FLPF to FLT_TYPE_FCMB are the FilterType values for SetConfigFirFilter. They
        /// equal the FIR_TYPE_* values, which lets the band case index FirConf with FilterType
        /// directly.
        /// </summary>
        public const int FLT_TYPE_FLPF = 0;
        public const int FLT_TYPE_FHPF = 1;
        public const int FLT_TYPE_FBPF = 2;
        public const int FLT_TYPE_FBRF = 3;
        public const int FLT_TYPE_FCMB = 4;
        public const int FLT_TYPE_ILPF = 5;
        public const int FLT_TYPE_IHPF = 6;
        public const int FLT_TYPE_IBPF = 7;
        public const int FLT_TYPE_IBRF = 8;
        public const int FLT_TYPE_NONE = 9;

        //フィルタ形式 FIR
        public const int FIR_TYPE_LPF = 0;
        public const int FIR_TYPE_HPF = 1;
        public const int FIR_TYPE_BPF = 2;
        public const int FIR_TYPE_BRF = 3;
        public const int FIR_TYPE_CMB = 4;

        //フィルタ形式 IIR
        public const int IIR_TYPE_LPF = 0;
        public const int IIR_TYPE_HPF = 1;
        public const int IIR_TYPE_BPF = 2;
        public const int IIR_TYPE_BRF = 3;

        /// <summary>
        /// Values for the DimensionMode fields: OFF derives the order and ON uses the given
        /// Dimension. Both SetConfig methods reject any other value.
        /// </summary>
        public const int FLT_DIM_OFF = 0;
        public const int FLT_DIM_ON = 1;

        /// <summary>
        /// Cast directly to DspIir.TFilterShape, so these numbers must keep that enum's order.
        /// SetConfigIirFilter accepts only 0 to 2.
        /// </summary>
        public const int FLT_SHAPE_BATER = 0;
        public const int FLT_SHAPE_CHEBI = 1;
        public const int FLT_SHAPE_RCHEBI = 2;

        /// <summary>
        /// Cast directly to DspCommon.TFilterConfig; SetConfigIirFilter accepts only 0 and 1.
        /// </summary>
        public const int FLT_CON_B2D = 0;
        public const int FLT_CON_B2P = 1;

        /// <summary>
        /// SetMainConfigDataNum tries FFT_NUM_MAX lengths, starting at FFT_NUM_START and doubling
        /// each time. The accepted lengths are therefore 128, 256 and so on up to 32768.
        /// </summary>
        public const int FFT_NUM_MAX = 9;
        public const int FFT_NUM_START = 128;
        public const int FFT_NUM_END = 65536;

        /// <summary>
        /// Every method shares this. Change SamplingFreq and DataNum only through the two
        /// SetMainConfig methods, so that FreqDf and ValidDataNum follow them.
        /// </summary>
        public static TMainConfig MainConfig;

        /// <summary>
        /// The check filters only receive settings and report derived values such as FilterDim. The
        /// execution filters are configured by StartLabFilter and do the per-sample work. Because
        /// they are separate objects, a SetConfig call leaves a running execution filter untouched
        /// until StartLabFilter is called again.
        /// </summary>
        public static DspFir CheckFirFilter;
        public static DspIir CheckIirFilter;
        public static DspFir ExeFirFilter;
        public static DspIir ExeIirFilter;

        //FIRフィルタ設定データ
        public static TFirFilterConfig[] FirConf = new TFirFilterConfig[5];
        //IIRフィルタ設定データ
        public static TIirFilterConfig[] IirConf = new TIirFilterConfig[4];

        /// <summary>
        /// Five test waves, each DataNum long: slot 0 is the impulse, 1 the step and 2 the chirp.
        /// Slots 3 and 4 keep the zeros from allocation. CreateFilterResponseBuff sizes and
        /// replaces these arrays.
        /// </summary>
        public static double[][] InputWave = new double[5][];
        public static double[][] OutputWave = new double[5][];
        /// <summary>
        /// Spectra of InputWave and OutputWave, floored at 1e-8 so that GetSpectrumResponse never
        /// divides by zero or takes the log of zero.
        /// </summary>
        public static double[][] InputSpct = new double[5][];
        public static double[][] OutputSpct = new double[5][];
        /// <summary>
        /// Response in dB per bin, computed from slot 0 only. GetResponseLabFilter copies out its
        /// first DataNum/2+1 values.
        /// </summary>
        public static double[] ResponseAmp;
        /// <summary>
        /// Scratch arrays reused by both spectrum methods and overwritten for every wave.
        /// </summary>
        public static double[] FftReal;
        public static double[] FftImage;

        public static int CurFilterMode = 0;
        public static int CurFilterType = 0;

        /// <summary>
        /// In this file, only IntegralMode is read, by IntegralChannelGroup; the other fields get
        /// defaults in InitialLabFilter.
        /// </summary>
        public static TIntegralConfig IntegralConfig;

        /// <summary>
        /// 0 when ExeFirFilter was started, 1 for ExeIirFilter, and -1 before any start.
        /// FilteringLabFilter dispatches on this value.
        /// </summary>
        public static int CurStartedFilter;
        /// <summary>
        /// Read by FilteringChannelGroup, where SelectFilterMode 0 means IIR and any other value
        /// means FIR. This is the reverse of FLT_CONFIG_FIR being 0.
        /// </summary>
        public static int SelectFilterMode;
        public static int SelectIirType;
        public static int SelectFirType;

        /// <summary>
        /// Must run before any other method, because it creates the filter objects that
        /// GetFirFilterDimension, GetIirFilterDimension and both SetConfig methods use. Always
        /// returns 0.
        /// </summary>
        public static int InitialLabFilter()
        {
            int ret = -1;

            // DataNum is set before the sampling rate. SetMainConfigDataNum computes FreqDf from
            // the still-zero rate. SetMainConfigSamplingFreq then sees DataNum 8192 as non-zero
            // and sets FreqDf to 1000/8192, about 0.122.
            SetMainConfigDataNum(8192);
            SetMainConfigSamplingFreq(1000);
            // The Hamming window and the chirp value 0.09 are the defaults the response spectra
            // start with.
            MainConfig.WindowFunc = (int)DspCommon.TWindowFunction.wfHamming;
            MainConfig.CharpStartFreq = 0.09;
            MainConfig.CurFilterMode = 0;
            MainConfig.CurFilterType = 0;
            MainConfig.InputDsHandle = 0;
            MainConfig.InputChannel = 0;
            MainConfig.OutputDsTitle = "Filter";
            MainConfig.OutputOverWrite = 0;

            IntegralConfig.IntegralMode = 0;
            IntegralConfig.InputDsHandle = 0;
            IntegralConfig.InputChannel = 0;
            IntegralConfig.OutputDsTitle = "Integral";
            IntegralConfig.OutputOverWrite = 0;

            // The check filters must exist before the Initial*Config calls below, because those
            // compute default orders through GetFirFilterDimension and GetIirFilterDimension.
            CheckFirFilter = new DspFir();
            CheckIirFilter = new DspIir();
            ExeFirFilter = new DspFir();
            ExeIirFilter = new DspIir();

            // Each default is built at the 1000 Hz rate set above. For example, low pass gets a 20
            // Hz cutoff with a 10 Hz elimination width, and the band filters are centred at 50 Hz.
            InitialFirConfig(ref FirConf[0], MainConfig.SamplingFreq, FIR_TYPE_LPF);
            InitialFirConfig(ref FirConf[1], MainConfig.SamplingFreq, FIR_TYPE_HPF);
            InitialFirConfig(ref FirConf[2], MainConfig.SamplingFreq, FIR_TYPE_BPF);
            InitialFirConfig(ref FirConf[3], MainConfig.SamplingFreq, FIR_TYPE_BRF);
            InitialFirConfig(ref FirConf[4], MainConfig.SamplingFreq, FIR_TYPE_CMB);
            InitialIirConfig(ref IirConf[0], MainConfig.SamplingFreq, IIR_TYPE_LPF);
            InitialIirConfig(ref IirConf[1], MainConfig.SamplingFreq, IIR_TYPE_HPF);
            InitialIirConfig(ref IirConf[2], MainConfig.SamplingFreq, IIR_TYPE_BPF);
            InitialIirConfig(ref IirConf[3], MainConfig.SamplingFreq, IIR_TYPE_BRF);

            // Allocates every work buffer at DataNum 8192.
            CreateFilterResponseBuff();

            // No filter is running yet, so FilteringLabFilter returns -1 until StartLabFilter is
            // called.
            CurStartedFilter = -1;

            ret = 0;
            return ret;
        }

        /// <summary>
        /// Drops the four filter objects and the buffers. Until InitialLabFilter runs again, the
        /// SetConfig, Start and response methods throw NullReferenceException.
        /// </summary>
        public static int TerminateLabFilter()
        {
            int ret = -1;

            CheckFirFilter = null;
            CheckIirFilter = null;
            ExeFirFilter = null;
            ExeIirFilter = null;

            FreeFilterResponseBuff();

            ret = 0;
            return ret;
        }

        /// <summary>
        /// Changes the rate, FFT length, window and chirp value. Returns 0 with OK, or -1 with a
        /// reason. Checks run in order and stop at the first failure, but earlier steps are not
        /// undone: a valid rate with an invalid fftnum leaves the new rate stored. WindowFunc and
        /// CharpStartFreq are stored without checks, and stored filter settings are not rechecked
        /// against the new rate.
        /// </summary>
        public static int SetParamsLabFilter(double SampFreq,int fftnum,int WindowFunc,double CharpStartFreq,ref string retstatus)
        {
            int ret = -1;
            retstatus = "";

            // Catches zero and negative rates, which SetMainConfigSamplingFreq itself would
            // accept.
            if (SampFreq <= 0)
            {
                retstatus = "Sampling Freq Error";
                return ret;
            }

            // Returns false only while DataNum is 0.
            if (SetMainConfigSamplingFreq(SampFreq) == false)
            {
                retstatus = "Sampling Freq Error";
                return ret;
            }

            // Accepts only powers of two from 128 to 32768: 1000 fails and 1024 passes.
            if (SetMainConfigDataNum(fftnum) == false)
            {
                retstatus = "Fft DataNum Error";
                return ret;
            }


            MainConfig.WindowFunc = WindowFunc;
            MainConfig.CharpStartFreq = CharpStartFreq;

            ret = 0;
            retstatus = "OK";
            return ret;
        }

        /// <summary>
        /// Reads back the values SetParamsLabFilter stored. Always returns 0 with OK.
        /// </summary>
        public static int GetParamsLabFilter(ref double SampFreq,ref int fftnum,ref int WindowFunc,ref double CharpStartFreq,ref string retstatus)
        {
            int ret = -1;
            retstatus = "";

            SampFreq = MainConfig.SamplingFreq;
            fftnum = MainConfig.DataNum;
            WindowFunc = MainConfig.WindowFunc;
            CharpStartFreq = MainConfig.CharpStartFreq;

            ret = 0;
            retstatus = "OK";
            return ret;
        }

        /// <summary>
        /// Checks one FIR setting and stores it in the FirConf slot for FilterType (FLT_TYPE_FLPF
        /// to FLT_TYPE_FCMB). It then feeds the setting to CheckFirFilter and copies back the check
        /// filter's cutoff, attenuation, order and normalised widths, so GetConfigFirFilter reports
        /// derived values such as the automatic order. A FilterType outside 0 to 4 matches no case,
        /// stores nothing and still returns 0 with OK. On the first failed check it returns -1 with
        /// a reason and leaves the slot unchanged.
        /// </summary>
        public static int SetConfigFirFilter(int FilterType, double BaseFreq,
            double BandWidthFreq, int Attenuation, int DimensionMode, int Dimension,
            double ElimWidthFreq, ref string retstatus)
        {
            int ret = -1;
            retstatus = "";

            // For every type, the comb filter included, the cutoff must lie strictly between 0 and
            // half the sampling rate; at 1000 Hz that means below 500 Hz.
            if (BaseFreq <= 0)
            {
                retstatus = "CutOff Freq > 0 Error";
                return ret;
            }
            else if (BaseFreq >= MainConfig.SamplingFreq / 2.0)
            {
                retstatus = "CutOff Over SampFreq/2 Error";
                return ret;
            }
            // wk1 carries the normalised elimination width for low and high pass, and the
            // normalised band width for band types. wk2 carries the band filters' normalised
            // elimination width.
            double wk1 = 0;
            double wk2 = 0;

            switch (FilterType)
            {
                case FLT_TYPE_FLPF:
                    // FIR requires Attenuation in both order modes. The IIR path checks it only
                    // when the order is derived.
                    if (Attenuation <= 0)
                    {
                        retstatus = "Attenuation Error";
                        return ret;
                    }
                    if (DimensionMode == FLT_DIM_OFF)
                    {
                        // Low pass only requires a positive ratio: 10 Hz at a 20 Hz cutoff gives
                        // 0.5, and ratios of 1 or more also pass, unlike high pass.
                        if (GetLPNorm(BaseFreq, ElimWidthFreq, ref wk1) == false)
                        {
                            retstatus = "ElimWidthFreq Error";
                            return ret;
                        }
                    }
                    else if (DimensionMode == FLT_DIM_ON)
                    {
                        // A manual order must be odd and from 1 to 125: 7 passes, while 8 and 127
                        // fail. In this mode wk1 stays 0 and is stored as ElimWidthNorm until the
                        // read-back below.
                        if ((Dimension % 2 == 1 && 1 <= Dimension) == false || Dimension > 125)
                        {
                            retstatus = "Dimension Error";
                            return ret;
                        }
                    }
                    else
                    {
                        retstatus = "Dimension Mode Error";
                        return ret;
                    }

                    // These are stored only after every check has passed, so a rejected call
                    // leaves slot 0 as it was.
                    FirConf[0].BaseFreq = BaseFreq;
                    FirConf[0].Attenuation = Attenuation;
                    FirConf[0].DimensionMode = DimensionMode;
                    FirConf[0].Dimension = Dimension;
                    FirConf[0].ElimWidthFreq = ElimWidthFreq;
                    FirConf[0].ElimWidthNorm = wk1;

                    // In automatic mode the check filter gets attenuation and elimination width.
                    // In manual mode it gets attenuation and the order instead.
                    CheckFirFilter.FilterType = DspCommon.TFilterType.ftLPF;
                    CheckFirFilter.FreqSampling = MainConfig.SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirConf[0].BaseFreq;
                    if (FirConf[0].DimensionMode == FLT_DIM_OFF)
                    {
                        CheckFirFilter.AutoDimension = true;
                        CheckFirFilter.Attenation = FirConf[0].Attenuation;
                        CheckFirFilter.ElimWidth = FirConf[0].ElimWidthNorm;
                    }
                    else
                    {
                        CheckFirFilter.AutoDimension = false;
                        CheckFirFilter.Attenation = FirConf[0].Attenuation;
                        CheckFirFilter.FilterDim = FirConf[0].Dimension;
                    }

                    // The read-back overwrites the stored values with the check filter's. In
                    // automatic mode, Dimension becomes the derived order.
                    FirConf[0].BaseFreq = CheckFirFilter.FreqCutOff;
                    FirConf[0].Attenuation = CheckFirFilter.Attenation;
                    FirConf[0].Dimension = CheckFirFilter.FilterDim;
                    FirConf[0].ElimWidthNorm = CheckFirFilter.ElimWidth;


                    break;
                case FLT_TYPE_FHPF:
                    if (Attenuation <= 0)
                    {
                        retstatus = "Attenuation Error";
                        return ret;
                    }
                    if (DimensionMode == FLT_DIM_OFF)
                    {
                        // High pass needs the ratio strictly between 0 and 1. A 10 Hz elimination
                        // at a 20 Hz cutoff gives 0.5 and passes; 20 Hz at 20 Hz fails.
                        if (GetHPNorm(BaseFreq, ElimWidthFreq, ref wk1) == false)
                        {
                            retstatus = "ElimWidthFreq Error";
                            return ret;
                        }
                    }
                    else if (DimensionMode == FLT_DIM_ON)
                    {
                        // Same odd 1 to 125 rule as low pass.
                        if ((Dimension % 2 == 1 && 1 <= Dimension) == false || Dimension > 125)
                        {
                            retstatus = "Dimension Error";
                            return ret;
                        }
                    }
                    else
                    {
                        retstatus = "Dimension Mode Error";
                        return ret;
                    }

                    FirConf[1].BaseFreq = BaseFreq;
                    FirConf[1].Attenuation = Attenuation;
                    FirConf[1].DimensionMode = DimensionMode;
                    FirConf[1].Dimension = Dimension;
                    FirConf[1].ElimWidthFreq = ElimWidthFreq;
                    FirConf[1].ElimWidthNorm = wk1;

                    CheckFirFilter.FilterType = DspCommon.TFilterType.ftHPF;
                    CheckFirFilter.FreqSampling = MainConfig.SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirConf[1].BaseFreq;
                    if (FirConf[1].DimensionMode == FLT_DIM_OFF)
                    {
                        CheckFirFilter.AutoDimension = true;
                        CheckFirFilter.Attenation = FirConf[1].Attenuation;
                        CheckFirFilter.ElimWidth = FirConf[1].ElimWidthNorm;
                    }
                    else
                    {
                        CheckFirFilter.AutoDimension = false;
                        CheckFirFilter.Attenation = FirConf[1].Attenuation;
                        CheckFirFilter.FilterDim = FirConf[1].Dimension;
                    }

                    // Same read-back as low pass, into slot 1.
                    FirConf[1].BaseFreq = CheckFirFilter.FreqCutOff;
                    FirConf[1].Attenuation = CheckFirFilter.Attenation;
                    FirConf[1].Dimension = CheckFirFilter.FilterDim;
                    FirConf[1].ElimWidthNorm = CheckFirFilter.ElimWidth;

                    break;
                case FLT_TYPE_FBPF:
                case FLT_TYPE_FBRF:
                    if (Attenuation <= 0)
                    {
                        retstatus = "Attenuation Error";
                        return ret;
                    }
                    // In both order modes, half the band width over the centre must lie in (0, 1).
                    // A 20 Hz band around 50 Hz gives 0.2; a 100 Hz band around 50 Hz gives 1 and
                    // fails.
                    wk1 = (BandWidthFreq / 2.0) / BaseFreq;
                    if (wk1 <= 0 || wk1 >= 1)
                    {
                        retstatus = "BandWidthFreq Error";
                        return ret;
                    }
                    if (DimensionMode == FLT_DIM_OFF)
                    {
                        // In automatic mode the outer edge, half band plus elimination width, must
                        // also stay below the centre. (10 + 10) / 50 = 0.4 passes; (10 + 45) / 50
                        // = 1.1 fails.
                        wk1 = ((BandWidthFreq / 2.0) + ElimWidthFreq) / BaseFreq;
                        if (wk1 <= 0 || wk1 >= 1)
                        {
                            retstatus = "ElimWidthFreq Error";
                            return ret;
                        }
                    }
                    else if (DimensionMode == FLT_DIM_ON)
                    {
                        if ((Dimension % 2 == 1 && 1 <= Dimension) == false || Dimension > 125)
                        {
                            retstatus = "Dimension Error";
                            return ret;
                        }
                    }
                    else
                    {
                        retstatus = "Dimension Mode Error";
                        return ret;
                    }

                    // FLT_TYPE_FBPF and FLT_TYPE_FBRF are 2 and 3, matching the FirConf slots for
                    // band pass and band stop.
                    FirConf[FilterType].BaseFreq = BaseFreq;
                    FirConf[FilterType].BandWidthFreq = BandWidthFreq;
                    FirConf[FilterType].Attenuation = Attenuation;
                    FirConf[FilterType].DimensionMode = DimensionMode;
                    FirConf[FilterType].Dimension = Dimension;
                    FirConf[FilterType].ElimWidthFreq = ElimWidthFreq;
                    // In automatic order mode the same ratios were validated above. When the order
                    // is manual, an out-of-range ElimWidthFreq makes it return 0 for both
                    // normalised widths, so the band ratio checked above is taken again.
                    if (GetBANDNorm(BaseFreq, BandWidthFreq, ElimWidthFreq, ref wk1, ref wk2) == false)
                    {
                        wk1 = (BandWidthFreq / 2.0) / BaseFreq;
                    }
                    FirConf[FilterType].BandWidthNorm = wk1;
                    FirConf[FilterType].ElimWidthNorm = wk2;

                    // The two band types differ only in the filter type given to the check filter.
                    if (FilterType == FLT_TYPE_FBPF)
                    {
                        CheckFirFilter.FilterType = DspCommon.TFilterType.ftBPF;
                    }
                    else
                    {
                        CheckFirFilter.FilterType = DspCommon.TFilterType.ftBRF;
                    }
                    CheckFirFilter.FreqSampling = MainConfig.SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirConf[FilterType].BaseFreq;
                    // The check filter gets the band width in both modes, but the elimination
                    // width only in automatic mode.
                    if (FirConf[FilterType].DimensionMode == FLT_DIM_OFF)
                    {
                        CheckFirFilter.AutoDimension = true;
                        CheckFirFilter.Attenation = FirConf[FilterType].Attenuation;
                        CheckFirFilter.ElimWidth = FirConf[FilterType].ElimWidthNorm;
                        CheckFirFilter.BandWidth = FirConf[FilterType].BandWidthNorm;
                    }
                    else
                    {
                        CheckFirFilter.AutoDimension = false;
                        CheckFirFilter.Attenation = FirConf[FilterType].Attenuation;
                        CheckFirFilter.BandWidth = FirConf[FilterType].BandWidthNorm;
                        CheckFirFilter.FilterDim = FirConf[FilterType].Dimension;
                    }

                    FirConf[FilterType].BaseFreq = CheckFirFilter.FreqCutOff;
                    FirConf[FilterType].Attenuation = CheckFirFilter.Attenation;
                    FirConf[FilterType].Dimension = CheckFirFilter.FilterDim;
                    FirConf[FilterType].ElimWidthNorm = CheckFirFilter.ElimWidth;
                    FirConf[FilterType].BandWidthNorm = CheckFirFilter.BandWidth;

                    break;
                case FLT_TYPE_FCMB:
                    // The comb filter takes only the cutoff. Attenuation, order mode and widths
                    // are neither checked nor stored, and its order comes from the check filter.
                    FirConf[4].BaseFreq = BaseFreq;

                    CheckFirFilter.FilterType = DspCommon.TFilterType.ftCMB;
                    CheckFirFilter.FreqSampling = MainConfig.SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirConf[4].BaseFreq;

                    // The check filter's cutoff and order replace the stored ones, as for the
                    // other types.
                    FirConf[4].BaseFreq = CheckFirFilter.FreqCutOff;
                    FirConf[4].Dimension = CheckFirFilter.FilterDim;

                    break;
            }

            ret = 0;
            retstatus = "OK";
            return ret;
        }

        /// <summary>
        /// IIR counterpart of SetConfigFirFilter. It checks shape, connection and cutoff for every
        /// type, then the type-specific fields, stores the result in the IirConf slot for
        /// FilterType (IIR_TYPE_LPF to IIR_TYPE_BRF, 0 to 3), and reads back the check filter's
        /// cutoff, ripple, order, attenuation and widths. Ripple is taken as given. A FilterType
        /// outside 0 to 3 stores nothing and still returns 0 with OK.
        /// </summary>
        public static int SetConfigIirFilter(int FilterType, int FilterShape,
            int FilterConnect, double BaseFreq, int Ripple, int DimensionMode, int Dimension,
            int Attenuation, double ElimWidthFreq, double BandWidthFreq, ref string retstatus)
        {
            int ret = -1;
            retstatus = "";

            // Range checks against the FLT_SHAPE_* and FLT_CON_* limits, so the later casts to
            // DspIir.TFilterShape and DspCommon.TFilterConfig receive one of the listed values.
            if (FilterShape < FLT_SHAPE_BATER || FLT_SHAPE_RCHEBI < FilterShape)
            {
                retstatus = "FilterShape Error";
                return ret;
            }

            if (FilterConnect < FLT_CON_B2D || FLT_CON_B2P < FilterConnect)
            {
                retstatus = "FilterConnect Error";
                return ret;
            }

            if (BaseFreq <= 0)
            {
                retstatus = "CutOff Freq > 0 Error";
                return ret;
            }
            else if (BaseFreq >= MainConfig.SamplingFreq / 2.0)
            {
                retstatus = "CutOff Over SampFreq/2 Error";
                return ret;
            }
            double wk1 = 0;
            double wk2 = 0;

            switch (FilterType)
            {
                case IIR_TYPE_LPF:
                    // Attenuation and elimination width are needed only when the order is derived;
                    // a manual order skips both checks.
                    if (DimensionMode == FLT_DIM_OFF)
                    {
                        if (Attenuation <= 0)
                        {
                            retstatus = "Attenuation Error";
                            return ret;
                        }
                        if (GetLPNorm(BaseFreq, ElimWidthFreq, ref wk1) == false)
                        {
                            retstatus = "ElimWidthFreq Error";
                            return ret;
                        }
                    }
                    else if (DimensionMode == FLT_DIM_ON)
                    {
                        // A manual IIR order for low and high pass runs from 1 to 30, odd or even.
                        if (1 > Dimension || Dimension > 30)
                        {
                            retstatus = "Dimension Error";
                            return ret;
                        }
                    }
                    else
                    {
                        retstatus = "Dimension Mode Error";
                        return ret;
                    }

                    // Stored only after all checks pass, so a rejected call leaves slot 0 as it
                    // was.
                    IirConf[0].FilterShape = FilterShape;
                    IirConf[0].FilterConnect = FilterConnect;
                    IirConf[0].BaseFreq = BaseFreq;
                    IirConf[0].Ripple = Ripple;
                    IirConf[0].DimensionMode = DimensionMode;
                    IirConf[0].Dimension = Dimension;
                    IirConf[0].Attenuation = Attenuation;
                    IirConf[0].ElimWidthFreq = ElimWidthFreq;
                    IirConf[0].ElimWidthNorm = wk1;

                    // The check filter gets connection and shape along with the frequencies.
                    // FilterDimPreferred false lets it derive the order from attenuation and
                    // elimination width. True uses Dimension, and attenuation is not passed at
                    // all.
                    CheckIirFilter.FilterType = DspCommon.TFilterType.ftLPF;
                    CheckIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirConf[0].FilterConnect;
                    CheckIirFilter.FilterShape = (DspIir.TFilterShape)IirConf[0].FilterShape;
                    CheckIirFilter.FreqSampling = MainConfig.SamplingFreq;
                    CheckIirFilter.FreqCutOff = IirConf[0].BaseFreq;
                    CheckIirFilter.BandRipple = IirConf[0].Ripple;
                    if (IirConf[0].DimensionMode == FLT_DIM_OFF)
                    {
                        CheckIirFilter.FilterDimPreferred = false;
                        CheckIirFilter.Attenation = IirConf[0].Attenuation;
                        CheckIirFilter.ElimWidth = IirConf[0].ElimWidthNorm;
                    }
                    else
                    {
                        CheckIirFilter.FilterDimPreferred = true;
                        CheckIirFilter.FilterDim = IirConf[0].Dimension;
                    }

                    // Read-back works as in the FIR path: Attenuation and ElimWidthNorm come from
                    // the check filter even in manual mode.
                    IirConf[0].BaseFreq = CheckIirFilter.FreqCutOff;
                    IirConf[0].Ripple = CheckIirFilter.BandRipple;
                    IirConf[0].Dimension = CheckIirFilter.FilterDim;
                    IirConf[0].Attenuation = CheckIirFilter.Attenation;
                    IirConf[0].ElimWidthNorm = CheckIirFilter.ElimWidth;

                    break;
                case IIR_TYPE_HPF:
                    if (DimensionMode == FLT_DIM_OFF)
                    {
                        if (Attenuation <= 0)
                        {
                            retstatus = "Attenuation Error";
                            return ret;
                        }
                        // Same strict (0, 1) ratio rule as the FIR high pass.
                        if (GetHPNorm(BaseFreq, ElimWidthFreq, ref wk1) == false)
                        {
                            retstatus = "ElimWidthFreq Error";
                            return ret;
                        }
                    }
                    else if (DimensionMode == FLT_DIM_ON)
                    {
                        if (1 > Dimension || Dimension > 30)
                        {
                            retstatus = "Dimension Error";
                            return ret;
                        }
                    }
                    else
                    {
                        retstatus = "Dimension Mode Error";
                        return ret;
                    }

                    IirConf[1].FilterShape = FilterShape;
                    IirConf[1].FilterConnect = FilterConnect;
                    IirConf[1].BaseFreq = BaseFreq;
                    IirConf[1].Ripple = Ripple;
                    IirConf[1].DimensionMode = DimensionMode;
                    IirConf[1].Dimension = Dimension;
                    IirConf[1].Attenuation = Attenuation;
                    IirConf[1].ElimWidthFreq = ElimWidthFreq;
                    IirConf[1].ElimWidthNorm = wk1;

                    CheckIirFilter.FilterType = DspCommon.TFilterType.ftHPF;
                    CheckIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirConf[1].FilterConnect;
                    CheckIirFilter.FilterShape = (DspIir.TFilterShape)IirConf[1].FilterShape;
                    CheckIirFilter.FreqSampling = MainConfig.SamplingFreq;
                    CheckIirFilter.FreqCutOff = IirConf[1].BaseFreq;
                    CheckIirFilter.BandRipple = IirConf[1].Ripple;
                    if (IirConf[1].DimensionMode == FLT_DIM_OFF)
                    {
                        CheckIirFilter.FilterDimPreferred = false;
                        CheckIirFilter.Attenation = IirConf[1].Attenuation;
                        CheckIirFilter.ElimWidth = IirConf[1].ElimWidthNorm;
                    }
                    else
                    {
                        CheckIirFilter.FilterDimPreferred = true;
                        CheckIirFilter.FilterDim = IirConf[1].Dimension;
                    }

                    IirConf[1].BaseFreq = CheckIirFilter.FreqCutOff;
                    IirConf[1].Ripple = CheckIirFilter.BandRipple;
                    IirConf[1].Dimension = CheckIirFilter.FilterDim;
                    IirConf[1].Attenuation = CheckIirFilter.Attenation;
                    IirConf[1].ElimWidthNorm = CheckIirFilter.ElimWidth;
                    break;

                case IIR_TYPE_BPF:
                case IIR_TYPE_BRF:
                    if (DimensionMode == FLT_DIM_OFF)
                    {
                        if (Attenuation <= 0)
                        {
                            retstatus = "Attenuation Error";
                            return ret;
                        }
                        // In automatic mode GetBANDNorm requires both band ratios to lie in (0,
                        // 1). wk1 gets the band ratio and wk2 the outer ratio.
                        if (GetBANDNorm(BaseFreq, BandWidthFreq, ElimWidthFreq, ref wk1, ref wk2) == false)
                        {
                            retstatus = "ElimWidthFreq or BandWidthFreq Error";
                            return ret;
                        }
                    }
                    else if (DimensionMode == FLT_DIM_ON)
                    {
                        // A manual band order must be even and from 2 to 30. Only the band ratio
                        // is computed here: 20 Hz around 50 Hz gives 0.2. wk2 stays 0 and is
                        // stored as ElimWidthNorm.
                        if ((Dimension % 2 == 0 && 2 <= Dimension) == false || Dimension > 30)
                        {
                            retstatus = "Dimension Error";
                            return ret;
                        }
                        wk1 = (BandWidthFreq / 2.0) / BaseFreq;
                    }
                    else
                    {
                        retstatus = "Dimension Mode Error";
                        return ret;
                    }

                    IirConf[FilterType].FilterShape = FilterShape;
                    IirConf[FilterType].FilterConnect = FilterConnect;
                    IirConf[FilterType].BaseFreq = BaseFreq;
                    IirConf[FilterType].Ripple = Ripple;
                    IirConf[FilterType].DimensionMode = DimensionMode;
                    IirConf[FilterType].Dimension = Dimension;
                    IirConf[FilterType].Attenuation = Attenuation;
                    IirConf[FilterType].ElimWidthFreq = ElimWidthFreq;
                    // Here wk2 holds the elimination ratio and wk1 the band ratio, unlike the low
                    // and high pass cases, where wk1 was the elimination ratio.
                    IirConf[FilterType].ElimWidthNorm = wk2;
                    IirConf[FilterType].BandWidthFreq = BandWidthFreq;
                    IirConf[FilterType].BandWidthNorm = wk1;

                    if (FilterType == IIR_TYPE_BPF)
                    {
                        CheckIirFilter.FilterType = DspCommon.TFilterType.ftBPF;
                    }
                    else
                    {
                        CheckIirFilter.FilterType = DspCommon.TFilterType.ftBRF;
                    }
                    CheckIirFilter.FilterShape = (DspIir.TFilterShape)IirConf[FilterType].FilterShape;
                    CheckIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirConf[FilterType].FilterConnect;
                    CheckIirFilter.FreqSampling = MainConfig.SamplingFreq;
                    CheckIirFilter.FreqCutOff = IirConf[FilterType].BaseFreq;
                    CheckIirFilter.BandRipple = IirConf[FilterType].Ripple;
                    // The check filter gets the band width in both modes; attenuation and
                    // elimination width go only in automatic mode.
                    if (IirConf[FilterType].DimensionMode == FLT_DIM_OFF)
                    {
                        CheckIirFilter.FilterDimPreferred = false;
                        CheckIirFilter.Attenation = IirConf[FilterType].Attenuation;
                        CheckIirFilter.ElimWidth = IirConf[FilterType].ElimWidthNorm;
                        CheckIirFilter.BandWidth = IirConf[FilterType].BandWidthNorm;
                    }
                    else
                    {
                        CheckIirFilter.FilterDimPreferred = true;
                        CheckIirFilter.FilterDim = IirConf[FilterType].Dimension;
                        CheckIirFilter.BandWidth = IirConf[FilterType].BandWidthNorm;
                    }

                    IirConf[FilterType].BaseFreq = CheckIirFilter.FreqCutOff;
                    IirConf[FilterType].Ripple = CheckIirFilter.BandRipple;
                    IirConf[FilterType].Dimension = CheckIirFilter.FilterDim;
                    IirConf[FilterType].Attenuation = CheckIirFilter.Attenation;
                    IirConf[FilterType].ElimWidthNorm = CheckIirFilter.ElimWidth;
                    IirConf[FilterType].BandWidthNorm = CheckIirFilter.BandWidth;

                    break;
            }

            ret = 0;
            retstatus = "OK";
            return ret;
        }

        /// <summary>
        /// Copies one FirConf slot out, as last stored by InitialFirConfig or SetConfigFirFilter,
        /// read-back values included. FilterType indexes the array directly, so values outside 0 to
        /// 4 throw IndexOutOfRangeException. Otherwise it returns 0.
        /// </summary>
        public static int GetConfigFirFilter(int FilterType, ref double BaseFreq,
            ref double BandWidthFreq, ref double BandWidthNorm, ref int Attenuation, ref int DimensionMode, ref int Dimension,
            ref double ElimWidthFreq, ref double ElimWidthNorm, ref string retstatus)
        {
            BaseFreq = FirConf[FilterType].BaseFreq;
            BandWidthFreq = FirConf[FilterType].BandWidthFreq;
            BandWidthNorm = FirConf[FilterType].BandWidthNorm;
            Attenuation = FirConf[FilterType].Attenuation;
            DimensionMode = FirConf[FilterType].DimensionMode;
            Dimension = FirConf[FilterType].Dimension;
            ElimWidthFreq = FirConf[FilterType].ElimWidthFreq;
            ElimWidthNorm = FirConf[FilterType].ElimWidthNorm;

            int ret = 0;
            retstatus = "OK"; return ret;
        }

        /// <summary>
        /// Copies one IirConf slot out, including the values read back from the check filter.
        /// FilterType indexes directly, so values outside 0 to 3 throw IndexOutOfRangeException.
        /// Otherwise it returns 0.
        /// </summary>
        public static int GetConfigIirFilter(int FilterType, ref int FilterShape,
            ref int FilterConnect, ref double BaseFreq, ref int Ripple, ref int DimensionMode, ref int Dimension, ref int Attenuation,
            ref double ElimWidthFreq, ref double ElimWidthNorm, ref double BandWidthFreq, ref double BandWidthNorm, ref string retstatus)
        {
            FilterShape = IirConf[FilterType].FilterShape;
            FilterConnect = IirConf[FilterType].FilterConnect;
            BaseFreq = IirConf[FilterType].BaseFreq;
            Ripple = IirConf[FilterType].Ripple;
            DimensionMode = IirConf[FilterType].DimensionMode;
            Dimension = IirConf[FilterType].Dimension;
            Attenuation = IirConf[FilterType].Attenuation;
            ElimWidthFreq = IirConf[FilterType].ElimWidthFreq;
            ElimWidthNorm = IirConf[FilterType].ElimWidthNorm;
            BandWidthFreq = IirConf[FilterType].BandWidthFreq;
            BandWidthNorm = IirConf[FilterType].BandWidthNorm;

            int ret = 0;
            retstatus = "OK"; return ret;
        }

        /// <summary>
        /// Copies the stored setting for FilterType into an execution filter, starts it, and
        /// records which family is running for FilteringLabFilter. FLT_CONFIG_FIR picks FirConf and
        /// ExeFirFilter; any other FilterMode picks IirConf and ExeIirFilter, which needs
        /// FilterType 0 to 3. No checks happen here; it relies on the SetConfig methods having
        /// checked the slot. Always returns 0.
        /// </summary>
        public static int StartLabFilter(int FilterMode, int FilterType)
        {
            if (FilterMode == FLT_CONFIG_FIR)
            {
                //FIRフィルタ
                switch (FilterType)
                {
                    case FIR_TYPE_LPF:
                        ExeFirFilter.FilterType = DspCommon.TFilterType.ftLPF;
                        break;
                    case FIR_TYPE_HPF:
                        ExeFirFilter.FilterType = DspCommon.TFilterType.ftHPF;
                        break;
                    case FIR_TYPE_BPF:
                        ExeFirFilter.FilterType = DspCommon.TFilterType.ftBPF;
                        break;
                    case FIR_TYPE_BRF:
                        ExeFirFilter.FilterType = DspCommon.TFilterType.ftBRF;
                        break;
                    case FIR_TYPE_CMB:
                        ExeFirFilter.FilterType = DspCommon.TFilterType.ftCMB;
                        break;
                }

                // The comb filter needs only the rate and cutoff.
                if (FilterType == FIR_TYPE_CMB)
                {
                    ExeFirFilter.FreqSampling = MainConfig.SamplingFreq;
                    ExeFirFilter.FreqCutOff = FirConf[FilterType].BaseFreq;
                }
                else
                {
                    // The order mode maps onto AutoDimension. Attenuation and elimination width
                    // below are passed in both modes, and in automatic mode the filter derives the
                    // order from them.
                    if (FirConf[FilterType].DimensionMode == FLT_DIM_OFF)
                    {
                        ExeFirFilter.AutoDimension = true;
                    }
                    else
                    {
                        ExeFirFilter.AutoDimension = false;
                        ExeFirFilter.FilterDim = FirConf[FilterType].Dimension;
                    }
                    ExeFirFilter.FreqSampling = MainConfig.SamplingFreq;
                    ExeFirFilter.FreqCutOff = FirConf[FilterType].BaseFreq;
                    ExeFirFilter.Attenation = FirConf[FilterType].Attenuation;
                    ExeFirFilter.ElimWidth = FirConf[FilterType].ElimWidthNorm;
                    // Band width is passed only for FIR_TYPE_BPF and FIR_TYPE_BRF.
                    if (FilterType == FIR_TYPE_BPF || FilterType == FIR_TYPE_BRF)
                    {
                        ExeFirFilter.BandWidth = FirConf[FilterType].BandWidthNorm;
                    }
                }

                // Started only after every property above is assigned, so the run uses this
                // configuration.
                ExeFirFilter.BeginThruFiltering();

                // From here on, FilteringLabFilter sends samples to ExeFirFilter.
                CurStartedFilter = 0;
            }
            else
            {
                //IIRフィルタ
                switch (FilterType)
                {
                    case IIR_TYPE_LPF:
                        ExeIirFilter.FilterType = DspCommon.TFilterType.ftLPF;
                        break;
                    case IIR_TYPE_HPF:
                        ExeIirFilter.FilterType = DspCommon.TFilterType.ftHPF;
                        break;
                    case IIR_TYPE_BPF:
                        ExeIirFilter.FilterType = DspCommon.TFilterType.ftBPF;
                        break;
                    case IIR_TYPE_BRF:
                        ExeIirFilter.FilterType = DspCommon.TFilterType.ftBRF;
                        break;
                }

                // Connection and shape are cast from the stored ints, whose ranges
                // SetConfigIirFilter checked.
                ExeIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirConf[FilterType].FilterConnect;
                ExeIirFilter.FilterShape = (DspIir.TFilterShape)IirConf[FilterType].FilterShape;

                // FilterDimPreferred true uses the stored Dimension; false lets the filter derive
                // the order. Attenuation and elimination width are passed in both cases.
                if (IirConf[FilterType].DimensionMode == FLT_DIM_OFF)
                {
                    ExeIirFilter.FilterDimPreferred = false;
                }
                else
                {
                    ExeIirFilter.FilterDimPreferred = true;
                    ExeIirFilter.FilterDim = IirConf[FilterType].Dimension;
                }
                ExeIirFilter.FreqSampling = MainConfig.SamplingFreq;
                ExeIirFilter.FreqCutOff = IirConf[FilterType].BaseFreq;
                ExeIirFilter.BandRipple = IirConf[FilterType].Ripple;
                ExeIirFilter.Attenation = IirConf[FilterType].Attenuation;
                ExeIirFilter.ElimWidth = IirConf[FilterType].ElimWidthNorm;
                // IIR_TYPE_BPF and IIR_TYPE_BRF are 2 and 3, so this test selects the band types.
                if (FilterType >= IIR_TYPE_BPF)
                {
                    ExeIirFilter.BandWidth = IirConf[FilterType].BandWidthNorm;
                }

                ExeIirFilter.BeginThruFiltering();

                // From here on, FilteringLabFilter sends samples to ExeIirFilter.
                CurStartedFilter = 1;
            }

            int ret = 0; return ret;
        }

        /// <summary>
        /// Passes one sample through whichever filter StartLabFilter last started and writes the
        /// result to outputdata. Returns 0, or -1 with outputdata untouched when no filter has been
        /// started (CurStartedFilter -1).
        /// </summary>
        public static int FilteringLabFilter(double inputdata, ref double outputdata)
        {
            int ret = -1;

            if (CurStartedFilter == 0)
            {
                ExeFirFilter.ThruFiltering(inputdata, ref outputdata);
            }
            else if (CurStartedFilter == 1)
            {
                ExeIirFilter.ThruFiltering(inputdata, ref outputdata);
            }
            else
            {
                return ret;
            }

            ret = 0;
            return ret;
        }

        /// <summary>
        /// Measures the response of a stored setting. It runs each of the five test waves through
        /// the filter, takes windowed spectra of inputs and outputs, and writes the dB ratio of the
        /// impulse spectra to resdata. resdata must hold at least DataNum/2+1 doubles, e.g. 4097
        /// for 8192 points, and datanum is set to that count. If a sample fails, it returns
        /// FilteringLabFilter's error before writing anything.
        /// </summary>
        unsafe public static int GetResponseLabFilter(int FilterMode, int FilterType, ref int datanum, double* resdata)
        {
            int ret = -1;
            // Reallocates every buffer at the current DataNum, so a changed FFT length takes
            // effect here; old waves and spectra are discarded.
            CreateFilterResponseBuff();
            // Fills slots 0 to 2; slots 3 and 4 remain the zeros of the new arrays. Its return
            // value is not checked.
            CreateInputWave();

            for (int i1 = 0; i1 < 5; i1++)
            {
                // StartLabFilter is called again before each wave, so each wave's run begins with
                // a fresh BeginThruFiltering call.
                ret = StartLabFilter(FilterMode, FilterType);
                for (int i2 = 0; i2 < MainConfig.DataNum; i2++)
                {
                    // The output goes straight into OutputWave[i1][i2] through the ref argument.
                    ret = FilteringLabFilter(InputWave[i1][i2], ref OutputWave[i1][i2]);
                    if (ret != 0)
                    {
                        return ret;
                    }
                }
            }

            // Both spectra must be complete before GetSpectrumResponse divides one by the other.
            GetSpectrumInputWave();
            GetSpectrumOutputWave();
            GetSpectrumResponse();

            double* pWork = resdata;
            // Only the one-sided bins 0 to DataNum/2 are copied: 4097 of the 8192 computed for an
            // 8192-point FFT.
            for (int i = 0; i < (MainConfig.DataNum / 2) + 1; i++)
            {
                *pWork = ResponseAmp[i];
                pWork++;
            }

            datanum = (MainConfig.DataNum / 2) + 1;

            ret = 0;
            return ret;
        }

        /// <summary>
        /// Starts the chosen setting on the execution filter and copies its coefficients into the
        /// caller's buffers, setting datanum to the count written. For FIR, only coa0 is used; it
        /// receives FilterDim taps from HsArray. For IIR, each of the six buffers receives one
        /// value per section of HsTransArray. Nothing checks the size of the buffers.
        /// </summary>
        unsafe public static int GetCoeffsLabFilter(int FilterMode, int FilterType, ref int datanum,
            double* coa0, double* coa1, double* coa2, double* cob0, double* cob1, double* cob2)
        {
            int ret = 0;
            ret = StartLabFilter(FilterMode, FilterType);
            datanum = 0;

            if (FilterMode == FLT_CONFIG_FIR)
            {
                double* pdst = coa0;
                // An order of 31 writes 31 values and sets datanum to 31.
                for (int i = 0; i < ExeFirFilter.FilterDim; i++)
                {
                    *pdst = ExeFirFilter.HsArray[i];
                    pdst++;
                    datanum++;
                }
            }
            else
            {
                double* pda0 = coa0;
                double* pda1 = coa1;
                double* pda2 = coa2;
                double* pdb0 = cob0;
                double* pdb1 = cob1;
                double* pdb2 = cob2;
                int step = 1;
                int idx = 0;
                // The section count follows from the order: an odd order gives one first section,
                // then one per remaining pair. So order 5 gives 3 sections, order 4 gives 2, and
                // datanum ends as ceil(order/2).
                int ndim = ExeIirFilter.FilterDim;
                // The odd-order section is written first, from index 0, and ndim drops by one so
                // the loop below sees an even count.
                if (ndim % 2 == 1)
                {
                    *pda0 = ExeIirFilter.HsTransArray[idx].a0;
                    *pda1 = ExeIirFilter.HsTransArray[idx].a1;
                    *pda2 = ExeIirFilter.HsTransArray[idx].a2;
                    *pdb0 = ExeIirFilter.HsTransArray[idx].b0;
                    *pdb1 = ExeIirFilter.HsTransArray[idx].b1;
                    *pdb2 = ExeIirFilter.HsTransArray[idx].b2;
                    pda0++;
                    pda1++;
                    pda2++;
                    pdb0++;
                    pdb1++;
                    pdb2++;
                    datanum++;
                    ndim -= 1;
                    idx += 1;
                }
                // step runs 1, 3, 5 and so on, giving ndim/2 iterations, each copying the next
                // section.
                while (step < ndim)
                {
                    *pda0 = ExeIirFilter.HsTransArray[idx].a0;
                    *pda1 = ExeIirFilter.HsTransArray[idx].a1;
                    *pda2 = ExeIirFilter.HsTransArray[idx].a2;
                    *pdb0 = ExeIirFilter.HsTransArray[idx].b0;
                    *pdb1 = ExeIirFilter.HsTransArray[idx].b1;
                    *pdb2 = ExeIirFilter.HsTransArray[idx].b2;
                    pda0++;
                    pda1++;
                    pda2++;
                    pdb0++;
                    pdb1++;
                    pdb2++;
                    datanum++;
                    idx += 1;
                    step += 2;
                }
            }

            // ret is StartLabFilter's result, which is always 0.
            return ret;
        }

        /// <summary>
        /// Accepts only one of the FFT lengths tried below, then updates ValidDataNum and FreqDf
        /// from it. An unchanged value returns true at once without recomputing. A rejected value
        /// changes nothing and returns false. Buffers are not resized here;
        /// CreateFilterResponseBuff does that.
        /// </summary>
        public static bool SetMainConfigDataNum(int value)
        {
            bool blRc;

            if (value == MainConfig.DataNum)
            {
                blRc = true;
                return blRc;
            }

            blRc = false;

            // Walks 128, 256, 512 and onward, doubling FFT_NUM_MAX times, so 32768 is the largest
            // length matched. For example, 4096 is found at index 5.
            int ndata = FFT_NUM_START;
            int nIndex = -1;
            for (int i = 0; i < FFT_NUM_MAX; i++)
            {
                if (ndata == value)
                {
                    nIndex = i;
                    break;
                }
                ndata *= 2;
            }

            if (nIndex == -1)
            {
                return blRc;
            }

            // Stored only after a match, so a rejected value leaves DataNum as it was.
            MainConfig.DataNum = value;
            // 8192 gives 4097 bins; at 1000 Hz, FreqDf is 1000/8192, about 0.122 Hz.
            MainConfig.ValidDataNum = (value / 2) + 1;
            MainConfig.FreqDf = MainConfig.SamplingFreq / MainConfig.DataNum;

            blRc = true;
            return blRc;
        }

        /// <summary>
        /// Stores the new rate even when it then returns false. False means only that DataNum is
        /// still 0, so FreqDf was not computed, which avoids a division by zero. An unchanged rate
        /// returns true at once. The sign is not checked here.
        /// </summary>
        public static bool SetMainConfigSamplingFreq(double value)
        {
            bool blRc;

            if (value == MainConfig.SamplingFreq)
            {
                blRc = true;
                return blRc;
            }

            MainConfig.SamplingFreq = value;
            if (MainConfig.DataNum == 0)
            {
                blRc = false;
                return blRc;
            }

            // 2000 Hz at 4096 points gives about 0.488 Hz.
            MainConfig.FreqDf = MainConfig.SamplingFreq / MainConfig.DataNum;

            blRc = true;
            return blRc;
        }

        /// <summary>
        /// Fills one FIR slot with defaults scaled to SamplingFreq, then asks the check filter for
        /// the automatic order. Low and high pass use cutoff SamplingFreq/50 with an elimination
        /// width of half that. Band filters use centre SamplingFreq/20 with fixed 20 Hz band and 10
        /// Hz elimination widths. FIR_TYPE_CMB matches no case, so only FilterType is written.
        /// Needs CheckFirFilter to exist.
        /// </summary>
        public static void InitialFirConfig(ref TFirFilterConfig FirConf, double SamplingFreq, int firtype)
        {
            FirConf.FilterType = firtype;
            switch (firtype)
            {
                case FIR_TYPE_LPF:
                    FirConf.FilterType = firtype;
                    // At 1000 Hz this gives a 20 Hz cutoff, a 10 Hz elimination width and a ratio
                    // of 0.5.
                    FirConf.BaseFreq = (SamplingFreq / 50.0);
                    FirConf.BandWidthFreq = 0.0;
                    FirConf.BandWidthNorm = 0.0;
                    FirConf.Attenuation = 24;
                    FirConf.DimensionMode = FLT_DIM_OFF;
                    FirConf.Dimension = 0;
                    FirConf.ElimWidthFreq = (SamplingFreq / 50.0) / 2.0;
                    double wk = 0;
                    // If the ratio is rejected, ElimWidthNorm keeps its previous value rather than
                    // being reset.
                    if (GetLPNorm(FirConf.BaseFreq, FirConf.ElimWidthFreq, ref wk) == true)
                    {
                        FirConf.ElimWidthNorm = wk;
                    }
                    // Computed last, after every field the check filter reads is in place.
                    FirConf.Dimension = GetFirFilterDimension(SamplingFreq, FirConf);
                    break;
                case FIR_TYPE_HPF:
                    FirConf.FilterType = firtype;
                    FirConf.BaseFreq = (SamplingFreq / 50.0);
                    FirConf.BandWidthFreq = 0.0;
                    FirConf.BandWidthNorm = 0.0;
                    FirConf.Attenuation = 24;
                    FirConf.DimensionMode = FLT_DIM_OFF;
                    FirConf.Dimension = 0;
                    FirConf.ElimWidthFreq = (SamplingFreq / 50.0) / 2.0;
                    wk = 0;
                    if (GetHPNorm(FirConf.BaseFreq, FirConf.ElimWidthFreq, ref wk) == true)
                    {
                        FirConf.ElimWidthNorm = wk;
                    }
                    FirConf.Dimension = GetFirFilterDimension(SamplingFreq, FirConf);
                    break;
                case FIR_TYPE_BPF:
                case FIR_TYPE_BRF:
                    FirConf.FilterType = firtype;
                    // At 1000 Hz the centre is 50 Hz, the band ratio 10/50 = 0.2 and the
                    // elimination ratio (10 + 10)/50 = 0.4. The widths do not scale with the rate.
                    // At 400 Hz the centre is 20 Hz and the outer ratio (10 + 10)/20 = 1 is
                    // rejected, leaving both norms 0.
                    FirConf.BaseFreq = (SamplingFreq / 20.0);
                    FirConf.BandWidthFreq = 20.0;
                    FirConf.ElimWidthFreq = 10.0;
                    wk = 0;
                    double wk1 = 0;
                    // The return value is ignored; on failure both norms come back as 0 and are
                    // stored that way.
                    GetBANDNorm(FirConf.BaseFreq, FirConf.BandWidthFreq, FirConf.ElimWidthFreq, ref wk, ref wk1);
                    FirConf.BandWidthNorm = wk;
                    FirConf.Attenuation = 24;
                    FirConf.DimensionMode = FLT_DIM_OFF;
                    FirConf.Dimension = 0;
                    FirConf.ElimWidthNorm = wk1;
                    FirConf.Dimension = GetFirFilterDimension(SamplingFreq, FirConf);
                    break;
            }
            return;
        }

        /// <summary>
        /// IIR version of InitialFirConfig with the same frequencies, plus shape FLT_SHAPE_BATER,
        /// connection FLT_CON_B2D and ripple 1. Here the norm helpers' outputs are stored whether
        /// they succeed or not, so a rejected ratio becomes 0. Needs CheckIirFilter to exist.
        /// </summary>
        public static void InitialIirConfig(ref TIirFilterConfig IirConf, double SamplingFreq, int Iirtype)
        {
            IirConf.FilterType = Iirtype;
            switch (Iirtype)
            {
                case IIR_TYPE_LPF:
                    IirConf.FilterShape = FLT_SHAPE_BATER;
                    IirConf.FilterConnect = FLT_CON_B2D;
                    IirConf.FilterType = Iirtype;
                    IirConf.BaseFreq = (SamplingFreq / 50.0);
                    IirConf.Ripple = 1;
                    IirConf.DimensionMode = FLT_DIM_OFF;
                    IirConf.Dimension = 0;
                    IirConf.BandWidthFreq = 0.0;
                    IirConf.BandWidthNorm = 0.0;
                    IirConf.Attenuation = 24;
                    IirConf.ElimWidthFreq = (SamplingFreq / 50.0) / 2.0;
                    double wk = 0;
                    GetLPNorm(IirConf.BaseFreq, IirConf.ElimWidthFreq, ref wk);
                    IirConf.ElimWidthNorm = wk;
                    // Computed last, after every field that GetIirFilterDimension passes to the
                    // check filter is set.
                    IirConf.Dimension = GetIirFilterDimension(SamplingFreq, IirConf);
                    break;
                case IIR_TYPE_HPF:
                    IirConf.FilterShape = FLT_SHAPE_BATER;
                    IirConf.FilterConnect = FLT_CON_B2D;
                    IirConf.FilterType = Iirtype;
                    IirConf.BaseFreq = (SamplingFreq / 50.0);
                    IirConf.Ripple = 1;
                    IirConf.DimensionMode = FLT_DIM_OFF;
                    IirConf.Dimension = 0;
                    IirConf.BandWidthFreq = 0.0;
                    IirConf.BandWidthNorm = 0.0;
                    IirConf.Attenuation = 24;
                    IirConf.ElimWidthFreq = (SamplingFreq / 50.0) / 2.0;
                    wk = 0;
                    GetHPNorm(IirConf.BaseFreq, IirConf.ElimWidthFreq, ref wk);
                    IirConf.ElimWidthNorm = wk;
                    IirConf.Dimension = GetIirFilterDimension(SamplingFreq, IirConf);
                    break;
                case IIR_TYPE_BPF:
                case IIR_TYPE_BRF:
                    IirConf.FilterShape = FLT_SHAPE_BATER;
                    IirConf.FilterConnect = FLT_CON_B2D;
                    IirConf.FilterType = Iirtype;
                    IirConf.BaseFreq = (SamplingFreq / 20.0);
                    IirConf.Ripple = 1;
                    IirConf.DimensionMode = FLT_DIM_OFF;
                    IirConf.Dimension = 0;
                    IirConf.BandWidthFreq = 20.0;
                    IirConf.ElimWidthFreq = 10.0;
                    wk = 0;
                    double wk1 = 0;
                    // Same default band and widths as the FIR band slots, including the fixed 20
                    // Hz and 10 Hz widths.
                    GetBANDNorm(IirConf.BaseFreq, IirConf.BandWidthFreq, IirConf.ElimWidthFreq, ref wk, ref wk1);
                    IirConf.BandWidthNorm = wk;
                    IirConf.Attenuation = 24;
                    IirConf.ElimWidthNorm = wk1;
                    IirConf.Dimension = GetIirFilterDimension(SamplingFreq, IirConf);
                    break;
            }
            return;
        }

        /// <summary>
        /// Computes ElimWidthFreq/BaseFreq for low pass and accepts any positive result: 10/20 =
        /// 0.5 passes, and so does 30/20 = 1.5. The output is set to 0 first, so it is 0 whenever
        /// false is returned, including for BaseFreq 0 or a negative width.
        /// </summary>
        public static bool GetLPNorm(double BaseFreq, double ElimWidthFreq, ref double ElimWidthNorm)
        {
            bool blRc = false;
            ElimWidthNorm = 0;

            if (BaseFreq == 0)
            {
                return blRc;
            }

            double wk1 = ElimWidthFreq / BaseFreq;
            if (wk1 <= 0)
            {
                return blRc;
            }

            ElimWidthNorm = wk1;

            blRc = true;
            return blRc;
        }

        /// <summary>
        /// Same ratio as GetLPNorm, but it must lie strictly between 0 and 1: 10/20 = 0.5 passes
        /// and 20/20 = 1 fails. The output is 0 on failure.
        /// </summary>
        public static bool GetHPNorm(double BaseFreq, double ElimWidthFreq, ref double ElimWidthNorm)
        {
            bool blRc = false;
            ElimWidthNorm = 0;

            if (BaseFreq == 0)
            {
                return blRc;
            }

            double wk1 = ElimWidthFreq / BaseFreq;
            if (wk1 <= 0)
            {
                return blRc;
            }
            else if (wk1 >= 1)
            {
                return blRc;
            }

            ElimWidthNorm = wk1;

            blRc = true;
            return blRc;
        }

        /// <summary>
        /// Computes the band ratio (BandWidthFreq/2)/BaseFreq and the outer ratio (BandWidthFreq/2
        /// + ElimWidthFreq)/BaseFreq; both must lie strictly in (0, 1). Base 50, band 20 and
        /// elimination 10 give 0.2 and 0.4. Both outputs are 0 on any failure, even when only the
        /// second ratio fails.
        /// </summary>
        public static bool GetBANDNorm(double BaseFreq, double BandWidthFreq, double ElimWidthFreq, ref double BandWidthNorm, ref double ElimWidthNorm)
        {
            bool blRc = false;
            BandWidthNorm = 0;
            ElimWidthNorm = 0;

            if (BaseFreq == 0)
            {
                return blRc;
            }

            double wk1 = (BandWidthFreq / 2.0) / BaseFreq;
            if (wk1 <= 0)
            {
                return blRc;
            }
            else if (wk1 >= 1)
            {
                return blRc;
            }
            // Checked only after the band ratio passes. With a positive ElimWidthFreq this ratio
            // is larger than the band ratio.
            double wk2 = ((BandWidthFreq / 2.0) + ElimWidthFreq) / BaseFreq;
            if (wk2 <= 0)
            {
                return blRc;
            }
            else if (wk2 >= 1)
            {
                return blRc;
            }

            BandWidthNorm = wk1;
            ElimWidthNorm = wk2;
            blRc = true;
            return blRc;
        }

        /// <summary>
        /// Puts CheckFirFilter into automatic order mode with the given setting and returns the
        /// order it reports. FIR_TYPE_CMB and unknown types return 0. CheckFirFilter is left
        /// holding this configuration. FirCon is a struct passed by value, so nothing here changes
        /// FirConf.
        /// </summary>
        public static int GetFirFilterDimension(double SamplingFreq, TFirFilterConfig FirCon)
        {
            int ndim = 0;
            switch (FirCon.FilterType)
            {
                case FIR_TYPE_LPF:
                    // Automatic mode is forced whatever the slot's DimensionMode, since the caller
                    // wants the derived order.
                    CheckFirFilter.AutoDimension = true;
                    CheckFirFilter.FilterType = DspCommon.TFilterType.ftLPF;
                    CheckFirFilter.FreqSampling = SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirCon.BaseFreq;
                    CheckFirFilter.Attenation = FirCon.Attenuation;
                    CheckFirFilter.ElimWidth = FirCon.ElimWidthNorm;
                    ndim = CheckFirFilter.FilterDim;
                    break;

                case FIR_TYPE_HPF:
                    CheckFirFilter.AutoDimension = true;
                    CheckFirFilter.FilterType = DspCommon.TFilterType.ftHPF;
                    CheckFirFilter.FreqSampling = SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirCon.BaseFreq;
                    CheckFirFilter.Attenation = FirCon.Attenuation;
                    CheckFirFilter.ElimWidth = FirCon.ElimWidthNorm;
                    ndim = CheckFirFilter.FilterDim;
                    break;

                case FIR_TYPE_BPF:
                    CheckFirFilter.AutoDimension = true;
                    CheckFirFilter.FilterType = DspCommon.TFilterType.ftBPF;
                    CheckFirFilter.FreqSampling = SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirCon.BaseFreq;
                    CheckFirFilter.Attenation = FirCon.Attenuation;
                    CheckFirFilter.ElimWidth = FirCon.ElimWidthNorm;
                    CheckFirFilter.BandWidth = FirCon.BandWidthNorm;
                    ndim = CheckFirFilter.FilterDim;
                    break;
                case FIR_TYPE_BRF:
                    CheckFirFilter.AutoDimension = true;
                    CheckFirFilter.FilterType = DspCommon.TFilterType.ftBRF;
                    CheckFirFilter.FreqSampling = SamplingFreq;
                    CheckFirFilter.FreqCutOff = FirCon.BaseFreq;
                    CheckFirFilter.Attenation = FirCon.Attenuation;
                    CheckFirFilter.ElimWidth = FirCon.ElimWidthNorm;
                    CheckFirFilter.BandWidth = FirCon.BandWidthNorm;
                    ndim = CheckFirFilter.FilterDim;
                    break;
                // The comb case leaves ndim at 0 without touching the check filter.
                case FIR_TYPE_CMB:
                    break;
            }
            return ndim;
        }
        /// <summary>
        /// Same as GetFirFilterDimension, using CheckIirFilter. The default label shares the low
        /// pass branch, so an unknown FilterType is treated as low pass. Band types also pass
        /// BandWidthNorm.
        /// </summary>
        public static int GetIirFilterDimension(double SamplingFreq, TIirFilterConfig IirCon)
        {
            switch (IirCon.FilterType)
            {
                case IIR_TYPE_LPF:
                default:
                    CheckIirFilter.FilterDimPreferred = false;
                    CheckIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirCon.FilterConnect;
                    CheckIirFilter.FilterShape = (DspIir.TFilterShape)IirCon.FilterShape;
                    CheckIirFilter.FilterType = DspCommon.TFilterType.ftLPF;
                    CheckIirFilter.FreqSampling = SamplingFreq;
                    CheckIirFilter.FreqCutOff = IirCon.BaseFreq;
                    CheckIirFilter.BandRipple = IirCon.Ripple;
                    CheckIirFilter.Attenation = IirCon.Attenuation;
                    CheckIirFilter.ElimWidth = IirCon.ElimWidthNorm;
                    return CheckIirFilter.FilterDim;

                case IIR_TYPE_HPF:
                    CheckIirFilter.FilterDimPreferred = false;
                    CheckIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirCon.FilterConnect;
                    CheckIirFilter.FilterShape = (DspIir.TFilterShape)IirCon.FilterShape;
                    CheckIirFilter.FilterType = DspCommon.TFilterType.ftHPF;
                    CheckIirFilter.FreqSampling = SamplingFreq;
                    CheckIirFilter.FreqCutOff = IirCon.BaseFreq;
                    CheckIirFilter.BandRipple = IirCon.Ripple;
                    CheckIirFilter.Attenation = IirCon.Attenuation;
                    CheckIirFilter.ElimWidth = IirCon.ElimWidthNorm;
                    return CheckIirFilter.FilterDim;

                case IIR_TYPE_BPF:
                    CheckIirFilter.FilterDimPreferred = false;
                    CheckIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirCon.FilterConnect;
                    CheckIirFilter.FilterShape = (DspIir.TFilterShape)IirCon.FilterShape;
                    CheckIirFilter.FilterType = DspCommon.TFilterType.ftBPF;
                    CheckIirFilter.FreqSampling = SamplingFreq;
                    CheckIirFilter.FreqCutOff = IirCon.BaseFreq;
                    CheckIirFilter.BandRipple = IirCon.Ripple;
                    CheckIirFilter.Attenation = IirCon.Attenuation;
                    CheckIirFilter.ElimWidth = IirCon.ElimWidthNorm;
                    CheckIirFilter.BandWidth = IirCon.BandWidthNorm;
                    return CheckIirFilter.FilterDim;

                case IIR_TYPE_BRF:
                    CheckIirFilter.FilterDimPreferred = false;
                    CheckIirFilter.FilterConfig = (DspCommon.TFilterConfig)IirCon.FilterConnect;
                    CheckIirFilter.FilterShape = (DspIir.TFilterShape)IirCon.FilterShape;
                    CheckIirFilter.FilterType = DspCommon.TFilterType.ftBRF;
                    CheckIirFilter.FreqSampling = SamplingFreq;
                    CheckIirFilter.FreqCutOff = IirCon.BaseFreq;
                    CheckIirFilter.BandRipple = IirCon.Ripple;
                    CheckIirFilter.Attenation = IirCon.Attenuation;
                    CheckIirFilter.ElimWidth = IirCon.ElimWidthNorm;
                    CheckIirFilter.BandWidth = IirCon.BandWidthNorm;
                    return CheckIirFilter.FilterDim;
            }
        }

        /// <summary>
        /// Allocates fresh zero-filled arrays of DataNum for every wave, spectrum and FFT scratch
        /// buffer, replacing the earlier ones. All are DataNum long, although only DataNum/2+1
        /// response bins are returned.
        /// </summary>
        public static void CreateFilterResponseBuff()
        {
            for (int i = 0; i < 5; i++)
            {
                InputWave[i] = new double[MainConfig.DataNum];
                OutputWave[i] = new double[MainConfig.DataNum];
                InputSpct[i] = new double[MainConfig.DataNum];
                OutputSpct[i] = new double[MainConfig.DataNum];
            }
            ResponseAmp = new double[MainConfig.DataNum];
            FftReal = new double[MainConfig.DataNum];
            FftImage = new double[MainConfig.DataNum];
        }

        /// <summary>
        /// Releases the references; any use before CreateFilterResponseBuff runs again throws
        /// NullReferenceException.
        /// </summary>
        public static void FreeFilterResponseBuff()
        {
            for (int i = 0; i < 5; i++)
            {
                InputWave[i] = null;
                OutputWave[i] = null;
                InputSpct[i] = null;
                OutputSpct[i] = null;
            }
            ResponseAmp = null;
            FftReal = null;
            FftImage = null;
        }

        /// <summary>
        /// Generates the impulse, step and chirp test inputs into slots 0, 1 and 2 through
        /// clsDataset.CurFuncGen. Only the chirp call's result is returned, because the first two
        /// results are overwritten.
        /// </summary>
        public static bool CreateInputWave()
        {
            bool blrc = false;
            blrc = clsDataset.CurFuncGen.GenerateImpulseWave(ref InputWave[0], MainConfig.DataNum);
            blrc = clsDataset.CurFuncGen.GenerateStepWave(ref InputWave[1], MainConfig.DataNum);
            // CharpStartFreq is multiplied by 1000 before it is passed on, so the default 0.09
            // gives 90.
            double gentarget = MainConfig.CharpStartFreq * 1000;
            blrc = clsDataset.CurFuncGen.GenerateChirpWave(gentarget, MainConfig.SamplingFreq, ref InputWave[2], MainConfig.DataNum);
            return blrc;
        }

        /// <summary>
        /// For each of the five input waves: copy into FftReal with a zero imaginary part, apply
        /// the window chosen by MainConfig.WindowFunc, run Dspfft.Nfft, take the amplitude
        /// spectrum, then scale and floor it. Always returns true.
        /// </summary>
        public static bool GetSpectrumInputWave()
        {
            int i1, i2;
            double scaling_factor;
            bool blrc = false;

            scaling_factor = 0.0;

            for (i1 = 0; i1 < 5; i1++)
            {
                for (i2 = 0; i2 < MainConfig.DataNum; i2++)
                {
                    // Copied into the scratch arrays so that windowing and the FFT, which take
                    // them by ref, leave InputWave unchanged.
                    FftReal[i2] = InputWave[i1][i2];
                    FftImage[i2] = 0.0;
                }

                // If WindowFunc matches no case, the samples stay unwindowed and scaling_factor
                // keeps its value from the previous wave. On the first wave that value is 0.0,
                // which pushes the whole spectrum down to the floor below.
                switch (MainConfig.WindowFunc)
                {
                    case (int)DspCommon.TWindowFunction.wfForce:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfForce, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfTaper:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfTaper, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfTriangle:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfTriangle, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfHamming:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfHamming, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfHanning:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfHanning, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfBlackman:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfBlackman, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfBmHarris:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfBmHarris, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfRosenfield:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfRosenfield, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                }

                // Nfft writes its result back through the ref arrays, which AmpRmsSpectrum then
                // reads.
                Dspfft.Nfft(ref FftReal, ref FftImage, MainConfig.DataNum);
                Dspfft.AmpRmsSpectrum(FftReal, FftImage, ref InputSpct[i1], MainConfig.DataNum);
                for (i2 = 0; i2 < MainConfig.DataNum; i2++)
                {
                    // The 1e-8 floor keeps the later division and Log10 finite. An output at the
                    // floor against an input of 1 gives 20 x log10(1e-8) = -160 dB.
                    InputSpct[i1][i2] = InputSpct[i1][i2] * scaling_factor;
                    if (InputSpct[i1][i2] < 1.0E-08)
                    {
                        InputSpct[i1][i2] = 1.0E-08;
                    }
                }
            }
            blrc = true;
            return blrc;
        }
        /// <summary>
        /// Same steps as GetSpectrumInputWave, applied to OutputWave and written into OutputSpct.
        /// It uses the same window setting, so both spectra get the same treatment before they are
        /// divided.
        /// </summary>
        public static bool GetSpectrumOutputWave()
        {
            int i1, i2;
            double scaling_factor;
            bool blrc = false;

            scaling_factor = 0.0;

            for (i1 = 0; i1 < 5; i1++)
            {
                for (i2 = 0; i2 < MainConfig.DataNum; i2++)
                {
                    FftReal[i2] = OutputWave[i1][i2];
                    FftImage[i2] = 0.0;
                }

                switch (MainConfig.WindowFunc)
                {
                    case (int)DspCommon.TWindowFunction.wfForce:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfForce, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfTaper:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfTaper, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfTriangle:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfTriangle, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfHamming:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfHamming, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfHanning:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfHanning, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfBlackman:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfBlackman, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfBmHarris:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfBmHarris, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                    case (int)DspCommon.TWindowFunction.wfRosenfield:
                        Dspfft.GetWindowFunctionData(DspCommon.TWindowFunction.wfRosenfield, MainConfig.DataNum, ref FftReal, ref scaling_factor);
                        break;
                }

                Dspfft.Nfft(ref FftReal, ref FftImage, MainConfig.DataNum);
                Dspfft.AmpRmsSpectrum(FftReal, FftImage, ref OutputSpct[i1], MainConfig.DataNum);
                for (i2 = 0; i2 < MainConfig.DataNum; i2++)
                {
                    OutputSpct[i1][i2] = OutputSpct[i1][i2] * scaling_factor;
                    if (OutputSpct[i1][i2] < 1.0E-08)
                    {
                        OutputSpct[i1][i2] = 1.0E-08;
                    }
                }
            }
            blrc = true;
            return blrc;
        }

        /// <summary>
        /// Converts the ratio of output to input spectrum into dB for the impulse wave only (slot
        /// 0), over all DataNum bins. A ratio of 0.1 gives -20 dB and a ratio of 1 gives 0 dB.
        /// </summary>
        public static bool GetSpectrumResponse()
        {
            int i1;
            bool blrc = false;

            for (i1 = 0; i1 < MainConfig.DataNum; i1++)
            {
                ResponseAmp[i1] = 20.0 * Math.Log10(OutputSpct[0][i1] / InputSpct[0][i1]);
            }
            blrc = true;
            return blrc;
        }

        /// <summary>
        /// Filters one measured channel into another, using the setting chosen by SelectFilterMode
        /// and SelectIirType or SelectFirType, and appends one output value per input sample. Shows
        /// a message box and returns false when the input group's DataNum is 0 or less. Otherwise
        /// returns true, whatever the filter calls return.
        /// </summary>
        public static bool FilteringChannelGroup(int inputCgHandle, int inputChannel, int outputCgHandle, int outputChannel)
        {
            int i, nDataNumber;

            // The count is the group's DataNum, read once and used for the input channel's reads.
            nDataNumber = MsrChannel.GDataChannel[inputCgHandle].DataNum;
            if (nDataNumber <= 0)
            {
                MessageBox.Show("対象チャンネルにデータがありません");
                return false;
            }

            // The name is fixed text plus the input channel number, so input channel 3 gives
            // Filter-CH3. Comment and decimal places are copied from the input channel.
            MsrChannel.DataChannel[outputCgHandle, outputChannel].Name = "Filter-CH" + inputChannel.ToString();
            MsrChannel.DataChannel[outputCgHandle, outputChannel].Comment = MsrChannel.DataChannel[inputCgHandle, inputChannel].Comment;
            MsrChannel.DataChannel[outputCgHandle, outputChannel].DecmalPoint = MsrChannel.DataChannel[inputCgHandle, inputChannel].DecmalPoint;

            double wkout, wkfreq, wkin;
            // SelectFilterMode 0 runs the IIR setting; any other value runs the FIR one.
            if (SelectFilterMode == 0)
            {
                // This reconfigures the execution filter and CurStartedFilter, so any filter
                // started earlier for FilteringLabFilter is replaced.
                DspFiler.StartLabFilter(DspFiler.FLT_CONFIG_IIR, SelectIirType);

                for (i = 0; i < nDataNumber; i++)
                {
                    wkfreq = 0;
                    wkin = 0;
                    wkout = 0;
                    // wkfreq is read but not used; only the sample value wkin is filtered.
                    MsrChannel.GetChannelData(inputCgHandle, inputChannel, i, ref wkfreq, ref wkin);
                    DspFiler.FilteringLabFilter(wkin, ref wkout);
                    // Values are appended in input order, so the output channel receives
                    // nDataNumber filtered values.
                    MsrChannel.AppendChannelData(outputCgHandle, outputChannel, wkout, 0, 0);
                }
            }
            else
            {
                DspFiler.StartLabFilter(DspFiler.FLT_CONFIG_FIR, SelectFirType);

                for (i = 0; i < nDataNumber; i++)
                {
                    wkfreq = 0;
                    wkin = 0;
                    wkout = 0;
                    MsrChannel.GetChannelData(inputCgHandle, inputChannel, i, ref wkfreq, ref wkin);
                    DspFiler.FilteringLabFilter(wkin, ref wkout);
                    MsrChannel.AppendChannelData(outputCgHandle, outputChannel, wkout, 0, 0);
                }
            }

            return true;
        }

        /// <summary>
        /// Turns one channel into its running sum times a constant scale chosen by
        /// IntegralConfig.IntegralMode, a rectangle-rule sum with step Interval. Mode 2 applies two
        /// running sums in a row. Returns false with a message box when the group has no data, and
        /// true otherwise. A mode other than 0 to 2 also returns true and writes nothing.
        /// </summary>
        public static bool IntegralChannelGroup(int inputCgHandle, int inputChannel, int outputCgHandle, int outputChannel)
        {
            int i, nDataNumber;

            nDataNumber = MsrChannel.GDataChannel[inputCgHandle].DataNum;
            if (nDataNumber <= 0)
            {
                MessageBox.Show("対象チャンネルにデータがありません");
                return false;
            }

            double wkdata, wkfreq, wkin, wkout, wksum;
            // Sample interval of the input group; every scale below is proportional to it.
            double sampling = MsrChannel.GDataChannel[inputCgHandle].Interval;
            switch (IntegralConfig.IntegralMode)
            {
                case 0:
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].Name = "速度-CH" + inputChannel.ToString();
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].Comment = "";
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].DecmalPoint = 3;

                    // Scale is 100 times the interval. With interval 0.001 the scale is 0.1, so
                    // inputs 1, 1, 1 give 0.1, 0.2, 0.3.
                    wkdata = 100.0 * sampling;
                    wksum = 0;
                    for (i = 0; i < nDataNumber; i++)
                    {
                        wkfreq = 0;
                        wkin = 0;
                        MsrChannel.GetChannelData(inputCgHandle, inputChannel, i, ref wkfreq, ref wkin);

                        // wksum accumulates over the whole channel from 0, so the first output is
                        // the first sample times the scale.
                        wksum += wkin;
                        MsrChannel.AppendChannelData(outputCgHandle, outputChannel, (wksum * wkdata), 0, 0);
                    }
                    break;
                case 1:
                    // Modes 1 and 2 use the same name label.
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].Name = "変位-CH" + inputChannel.ToString();
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].Comment = "";
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].DecmalPoint = 3;

                    // Scale is 10 x interval x 1000. With interval 0.001 the scale is 10, so
                    // inputs 1, 1, 1 give 10, 20, 30.
                    wkdata = 10.0 * sampling * 1000.0;
                    wksum = 0;
                    for (i = 0; i < nDataNumber; i++)
                    {
                        wkfreq = 0;
                        wkin = 0;
                        MsrChannel.GetChannelData(inputCgHandle, inputChannel, i, ref wkfreq, ref wkin);

                        wksum += wkin;
                        MsrChannel.AppendChannelData(outputCgHandle, outputChannel, (wksum * wkdata), 0, 0);
                    }
                    break;
                case 2:
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].Name = "変位-CH" + inputChannel.ToString();
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].Comment = "";
                    MsrChannel.DataChannel[outputCgHandle, outputChannel].DecmalPoint = 3;

                    // The first pass keeps its result in wkbuf so the second pass can sum it; only
                    // the second pass appends output.
                    double[] wkbuf = new double[nDataNumber];
                    // The first pass uses the mode 0 scale; wkout is reused as the scale variable.
                    wkout = 100.0 * sampling;
                    wksum = 0;
                    for (i = 0; i < nDataNumber; i++)
                    {
                        wkfreq = 0;
                        wkin = 0;
                        MsrChannel.GetChannelData(inputCgHandle, inputChannel, i, ref wkfreq, ref wkin);

                        wksum += wkin;
                        wkbuf[i] = (wksum * wkout);
                    }

                    // The second pass sums the first pass's results with the mode 1 scale. With
                    // interval 0.001 and inputs 1, 1, 1, the first pass gives 0.1, 0.2, 0.3 and
                    // the output is 1, 3, 6.
                    wkout = 10.0 * sampling * 1000.0;
                    wksum = 0;
                    for (i = 0; i < nDataNumber; i++)
                    {
                        wkfreq = 0;
                        wkin = wkbuf[i];
                        wksum += wkin;
                        MsrChannel.AppendChannelData(outputCgHandle, outputChannel, (wksum * wkout), 0, 0);
                    }

                    break;
            }

            return true;
        }

    }
}
