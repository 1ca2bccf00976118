/*
 * Generates one test waveform and appends it, sample by sample, to measurement channels.
 * CreateSignal reads the shared FuncGenConfig and fills a buffer of SignalDuration × SamplingFreq
 * samples using the generator chosen by SignalType. Apart from the impulse and step cases, each
 * generator first checks the frequencies with IsValidGenPara. The buffer comes out roughly in
 * -1..1, and CreateSignal maps it linearly onto MinAmplitude..MaxAmplitude. The target is either
 * the OutCg/OutChannel/OutChannelNum fields (D/A output) or the last channel of the current
 * function-generator dataset's group. Initial must run before CreateSignal, and the constructor
 * does this, because it fills both the defaults and the type-name table.
 */
using System;

namespace Labdaq7
{
    class FuncGen
    {
        //Constant Definition
        public const int SIGNAL_TYPE_MAX = 13;
        /// <summary>
        /// Largest allowed ratio of generated frequency to sampling frequency (the Nyquist limit);
        /// the chirp generator also derives its frequency cap from it.
        /// </summary>
        public const double SysGenSamplingRatio = 0.5;
        /// <summary>
        /// Peak value of the normalized generator output, before CreateSignal rescales it to the
        /// configured amplitude range.
        /// </summary>
        public const double SysGenAmplitude = 1.0;
        /// <summary>
        /// Amplitude factor the exponential window aims for at the end of the buffer in the damped
        /// AM signal (type 7).
        /// </summary>
        public const double SysExponential = 0.01;
        public const int SysPseudoRandomSeed = 12345678;

        //struct stFuncGenConfig
        public struct stFuncGenConfig
        {
            public string OutputDsTitle;
            /// <summary>
            /// Chooses which bounds check CreateSignal applies to the target channel index when not
            /// doing D/A output: 0 rejects an empty group, nonzero rejects index 96 or above.
            /// </summary>
            public int OutputOverWrite;

            public string SignalName;
            public string SignalUnit;
            public double SignalDuration;
            public double SamplingFreq;
            /// <summary>
            /// Index into the switch in CreateSignal; a value outside 0..12 falls through to the
            /// sine generator.
            /// </summary>
            public int SignalType;
            public double SignalBaseFreq;
            /// <summary>
            /// Read only by the amplitude-modulated sine (type 5), where it must not exceed a
            /// quarter of SignalBaseFreq.
            /// </summary>
            public double SignalModulateFreq;
            /// <summary>
            /// Normalized +1 maps to MaxAmplitude and -1 to MinAmplitude; with the defaults 10 and
            /// -10, a sample s becomes 10·s.
            /// </summary>
            public double MaxAmplitude;
            public double MinAmplitude;
        };

        //変数定義
        public FuncGen.stFuncGenConfig FuncGenConfig;
        /// <summary>
        /// OutCg, OutChannel and OutChannelNum are read only when CreateSignal is called with
        /// DaOutOn true.
        /// </summary>
        public int OutCg;
        public int OutChannel;
        /// <summary>
        /// Count of consecutive channels, starting at OutChannel, that each receive a copy of every
        /// sample.
        /// </summary>
        public int OutChannelNum;
        /// <summary>
        /// Display names indexed by signal type, filled in Initial in the same order as the cases
        /// in CreateSignal.
        /// </summary>
        public string[] SignalTypeName = new string[SIGNAL_TYPE_MAX];

        //コンストラクタ
        public FuncGen()
        {
            OutCg = 0;
            OutChannel = 0;
            OutChannelNum = 0;
            // Initial runs here so that FuncGenConfig and SignalTypeName are populated before any
            // generator is used.
            Initial();
        }

        //動作パラメータを初期化する
        public void Initial()
        {
            FuncGenConfig.OutputDsTitle = "Signal Gen";
            FuncGenConfig.OutputOverWrite = 0;

            FuncGenConfig.SignalName = "SignalX";
            FuncGenConfig.SignalUnit = "Volt";
            FuncGenConfig.SignalDuration = 10.0;
            FuncGenConfig.SamplingFreq = 1000.0;
            FuncGenConfig.SignalType = 0;
            FuncGenConfig.SignalBaseFreq = 10.0;
            FuncGenConfig.SignalModulateFreq = 2.0;
            FuncGenConfig.MaxAmplitude = 10.0;
            FuncGenConfig.MinAmplitude = -10.0;

            SignalTypeName[0] = "正弦波";
            SignalTypeName[1] = "高調波歪正弦波";
            SignalTypeName[2] = "矩形波";
            SignalTypeName[3] = "三角波";
            SignalTypeName[4] = "鋸波";
            SignalTypeName[5] = "振幅変調波(正弦振幅)";
            SignalTypeName[6] = "振幅変調波(単調減少)";
            SignalTypeName[7] = "振幅変調波(振幅減衰)";
            SignalTypeName[8] = "インパルス信号";
            SignalTypeName[9] = "ステップ信号";
            SignalTypeName[10] = "ガウス(正規)分布雑音";
            SignalTypeName[11] = "一様分布雑音";
            SignalTypeName[12] = "掃引波";
        }

        //最大値を返す
        public int GetSignalTypeMax()
        {
            return SIGNAL_TYPE_MAX;
        }

        //DDDLの作成を行う
        public Boolean CreateSignal(Boolean DaOutOn)
        {
            int i, N;
            int k, LoopCnt;
            double SignalXFreq = FuncGenConfig.SignalBaseFreq;
            double SignalMFreq = FuncGenConfig.SignalModulateFreq;
            double SamplingHz = FuncGenConfig.SamplingFreq;
            // The product is truncated; the defaults give 10.0 s × 1000 Hz = 10000 samples, and a
            // result of zero makes every generator return false.
            N = (int)(FuncGenConfig.SignalDuration * SamplingHz);
            double dx, dm, dt;
            bool Status;

            dx = N * SignalXFreq / SamplingHz;
            k = (int)Math.Truncate(dx);


            //作成する
            Double[] SrcDat = new double[N];
            Double maxValue = 0, minValue = 0;
            // Each generator fills SrcDat in place and returns false for invalid frequencies or a
            // non-positive length.
            switch (FuncGenConfig.SignalType)
            {
                case 0: //Sine
                    Status = GenerateSineWave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 1: //Sine2nd
                    Status = GenerateSine2Wave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 2: //Square
                    Status = GenerateSquareWave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 3: //Triangle
                    Status = GenerateTriangleWave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 4: //Sawtooth
                    Status = GenerateSawtoothWave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 5: //Am-sine 振幅:有限区間の正弦波形
                    Status = GenerateAMWave(SignalMFreq, SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 6: //Am-mono 振幅:Linear Decreasing
                    Status = GenerateAM2Wave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 7: //Am-damp
                    Status = GenerateAM3Wave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                case 8: // Impulse
                    Status = GenerateImpulseWave(ref SrcDat, N);
                    break;
                case 9: // Step
                    Status = GenerateStepWave(ref SrcDat, N);
                    break;
                case 10: // Gaussian
                    Status = GenerateGaussianNoise(ref SrcDat, N);
                    break;
                case 11: // Uniform
                    Status = GenerateUniformNoise(ref SrcDat, N);
                    break;
                case 12: // Chirp
                    Status = GenerateChirpWave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
                default:
                    Status = GenerateSineWave(SignalXFreq, SamplingHz, ref SrcDat, N);
                    break;
            }



            //追加するチャネルを決める
            int OutCgIndex,OutChannelIndex,OutChannelNumber;
            // For D/A output the caller-set fields are used directly, with no bounds check here.
            if (DaOutOn)
            {
                OutCgIndex = OutCg;
                OutChannelIndex = OutChannel;
                OutChannelNumber = OutChannelNum;
            }
            else
            {
                OutChannelNumber = 1;
                // Otherwise output goes to the channel group of the dataset selected by
                // CurFuncGenDsHandle, as a single channel.
                OutCgIndex = Labdaq7.clsDataset.Datasets[clsDataset.CurFuncGenDsHandle].ChannelGroupHandle;
                if (FuncGenConfig.OutputOverWrite == 0)
                {
                    // Targets the group's last existing channel; an empty group gives -1 and the
                    // method fails before anything is appended.
                    OutChannelIndex = Labdaq7.MsrChannel.GDataChannel[OutCgIndex].ChannelNum - 1;
                    if (OutChannelIndex < 0)
                    {
                        return false;
                    }
                }
                else
                {
                    OutChannelIndex = Labdaq7.MsrChannel.GDataChannel[OutCgIndex].ChannelNum - 1;
                    // Computes the same last-channel index, but rejects it at 96 or above instead
                    // of below zero.
                    if (OutChannelIndex >= 96)
                    {
                        return false;
                    }
                }
            }

            //Linear Conversion
            dm = FuncGenConfig.MaxAmplitude - FuncGenConfig.MinAmplitude;
            dt = FuncGenConfig.MaxAmplitude + FuncGenConfig.MinAmplitude;
            // Nothing is appended when the generator's Status is false.
            if (!Status)
            {
                return false;
            }
            // Appends in sample-major order: each scaled sample goes to every target channel
            // before the next sample is taken.
            for (i = 0; i < N; i++)
            {
                dx = ((SrcDat[i] * (dm / 2.0)) + (dt / 2.0));
                for (LoopCnt = 0; LoopCnt < OutChannelNumber; LoopCnt++)
                {
                    Labdaq7.MsrChannel.AppendChannelData(OutCgIndex, (OutChannelIndex + LoopCnt), dx, 0, 0);
                }
            } //for (i = 0; i < N; i++)

            return true;

        }

        //有効なパラメータ設定の確認 Generate/Sampling <= 1/2
        public Boolean IsValidGenPara(double FGenerate, double FSampling)
        {
            // Fails on a negative generated frequency or a non-positive sampling frequency; zero
            // generated frequency passes.
            Boolean Status = true;
            double Ratio = (double)0;

            Ratio = (double)0;
            if (FGenerate < 0)
            {
                Status = false;
            }
            if (FSampling <= 0)
            {
                Status = false;
            }
            if (Status == true)
            {
                Ratio = FGenerate / FSampling;
            }
            // Ratio stays 0 when the inputs were rejected, so this test only matters for valid
            // inputs: 10/1000 = 0.01 passes, while 600/1000 = 0.6 fails; a NaN ratio also fails
            // because of the negated comparison.
            if (!(Ratio <= FuncGen.SysGenSamplingRatio))
            {
                Status = false;
            }
            return Status;
        }

        /// <summary>
        /// Produces normally distributed values by the Box–Muller method on top of System.Random.
        /// </summary>
        public class RandomBoxMuller
        {
            private Random random;

            public RandomBoxMuller()
            {
                // Seeds from Environment.TickCount, so two instances created within the same tick
                // produce the same sequence.
                random = new Random(Environment.TickCount);
            }

            public RandomBoxMuller(int seed)
            {
                random = new Random(seed);
            }

            // 正規分布（ボックスミュラー法）に従う乱数を出力する
            public double next(double mu = 0.0, double sigma = 1.0, bool getCos = true)
            {
                if (getCos)
                {
                    double u1 = 0.0;
                    while ((u1 = random.NextDouble()) == 0.0) ;     // logが∞にならないように
                    double u2 = random.NextDouble();
                    double result = Math.Sqrt(-2 * Math.Log(u1)) * Math.Cos(2 * Math.PI * u2);
                    result = result * sigma + mu;  // 「mu,sigma)に従う乱数に変換
                    return result;
                }
                else
                {
                    double u1 = 0.0;
                    while ((u1 = random.NextDouble()) == 0.0) ;     // logが∞にならないように
                    double u2 = random.NextDouble();
                    double result = Math.Sqrt(-2 * Math.Log(u1)) * Math.Sin(2 * Math.PI * u2);
                    result = result * sigma + mu;  // 「mu,sigma)に従う乱数に変換
                    return result;
                }

            }
        }





        //正弦波の発生　周波数:FGenerate,サンプリング周波数:FSampling，長さ:ArgCnt 正弦区間:n/Fs,n=0,1,----,ArgCnt
        public Boolean GenerateSineWave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            int i;
            double x;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    x = (2.0 * (double)Math.PI * (double)i) / FSampling;
                    DataArray[i] = FuncGen.SysGenAmplitude * (double)Math.Sin(FGenerate * x);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //高調波成分を持つ正弦関数　
        public Boolean GenerateSine2Wave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            int i;
            double x;
            double w = FGenerate;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    x = (2.0 * Math.PI * (double)i) / FSampling;
                    DataArray[i] = 0.57 * (double)(Math.Sin(w * x) + Math.Sin((2.0 * w) * x));
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //矩形波 f(x)=±A
        public Boolean GenerateSquareWave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            int i, Direction;
            double x;
            int k;
            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    x = (double)i * 2.0 * FGenerate / FSampling;
                    k = (int)(Math.Floor(x));
                    // Maps an even k to +1 and an odd k to -1 (1 - 2·(k & 1)).
                    Direction = 1 - ((k & 0x00000001) << 1);
                    DataArray[i] = Direction * FuncGen.SysGenAmplitude;
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        //三角波の生成
        public Boolean GenerateTriangleWave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            int i;
            int Direction;
            long R;
            long Rat, SmpRat, Half;
            double dSmpRat;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                SmpRat = (int)Math.Round(FSampling * 1000.0);
                Rat = (int)Math.Round(FGenerate * 1000.0);
                dSmpRat = (double)(SmpRat);
                Half = SmpRat / 2;
                for (i = 0; i < ArgCnt; i++)
                {
                    // Bit 2 of the half-period count flips the slope every two half-periods. With
                    // 10 Hz at 1000 Hz (SmpRat 1000000, Rat 10000, Half 500000), samples 0, 25, 50
                    // and 75 give 0, 1, 0 and -1, so the wave starts at zero and rises.
                    Direction = (int)(1 - ((i * 2 * Rat + Half) / Half & 2));
                    R = (i * 2 * Rat + Half) % SmpRat;

                    DataArray[i] = (double)Direction * ((R * 2 / dSmpRat) - 1.0);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //鋸波の発生
        public Boolean GenerateSawtoothWave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            long i;
            long R;
            long Rat, SmpRat, Half;
            double dSmpRat;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                Rat = (int)Math.Round(FGenerate * 1000.0);
                SmpRat = (int)Math.Round(FSampling * 1000.0);
                dSmpRat = (double)(SmpRat);
                Half = SmpRat / 2;
                for (i = 0; i < ArgCnt; i++)
                {
                    // The Half offset starts the ramp at 0. With 10 Hz at 1000 Hz, i = 49 gives R
                    // = 990000, i.e. 0.98, and i = 50 wraps R to 0, i.e. -1.
                    R = (i * Rat + Half) % SmpRat;
                    DataArray[i] = ((2 * R / dSmpRat) - 1.0);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //Am:Sin 振幅:有限区間の正弦波形
        public Boolean GenerateAMWave(double FModulate, double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            int i;
            double x, y;
            double SifFreq;
            double GenFreq;
            double Offset;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (IsValidGenPara(FModulate, FSampling) == false)
            {
                return false;
            }

            // The modulation must be at most a quarter of the carrier; the defaults of 2 Hz
            // against 10 Hz pass, since 2 ≤ 2.5.
            if (FModulate > (0.25 * FGenerate))
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                SifFreq = FModulate;
                GenFreq = FGenerate;

                Offset = 0.5;
                for (i = 0; i < ArgCnt; i++)
                {
                    x = (2.0 * (double)Math.PI * (double)i) / FSampling;
                    DataArray[i] = (double)(Math.Sin(GenFreq * x));
                    y = (double)FuncGen.SysGenAmplitude * (Offset + (double)((1.0 - Offset) * (Math.Sin(SifFreq * x - (double)(Math.PI / 2.0)))));
                    DataArray[i] = DataArray[i] * y;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //Am:Mono 振幅:単調減少
        public Boolean GenerateAM2Wave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            int i;
            double x;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    x = (2.0 * (double)Math.PI * (double)i) / FSampling;
                    DataArray[i] = (double)(Math.Sin(FGenerate * x));
                    // The factor runs from (N−1)/N down to 0; for N = 4 it is 3/4, 2/4, 1/4 and 0.
                    DataArray[i] = DataArray[i] * (ArgCnt - 1 - i) / ArgCnt;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //Am:Damp 振幅:指数減衰
        public Boolean GenerateAM3Wave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            int i;
            double x;
            double Exp;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return false;
            }

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    x = (2.0 * (double)Math.PI * (double)i) / FSampling;
                    DataArray[i] = (double)(Math.Sin(FGenerate * x));
                }
                Exp = FuncGen.SysExponential;
                ExponentialWindow(Exp, ref DataArray, ArgCnt);
                return true;
            }
            else
            {
                return false;
            }
        }

        //インパルス関数の発生
        public Boolean GenerateImpulseWave(ref double[] DataArray, int ArgCnt)
        {
            int i;

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    DataArray[i] = 0;
                }
                DataArray[0] = 1.0;
                return true;
            }
            else
            {
                return false;
            }
        }

        //ステップ関数の発生
        public Boolean GenerateStepWave(ref double[] DataArray, int ArgCnt)
        {
            int i;

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    DataArray[i] = 1.0;
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        //ガウスの雑音の発生
        public Boolean GenerateGaussianNoise(ref double[] DataArray, int ArgCnt)
        {
            int i;
            // A new instance is created on each call, seeded from the tick count.
            RandomBoxMuller r = new RandomBoxMuller();

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    do
                    {
                        DataArray[i] = FuncGen.SysGenAmplitude * r.next(0.0, (1.0 / 3.4), true);
                    } while (Math.Abs(DataArray[i]) > FuncGen.SysGenAmplitude);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        //一様乱数の雑音の発生
        public Boolean GenerateUniformNoise(ref double[] DataArray, int ArgCnt)
        {
            int i;
            var random = new Random();

            if (ArgCnt > 0)
            {
                for (i = 0; i < ArgCnt; i++)
                {
                    // Next(20000) gives 0..19999, so samples run from -1.0 to 0.9999 in steps of
                    // 0.0001.
                    DataArray[i] = FuncGen.SysGenAmplitude * ((double)random.Next(20000) / 10000.0 - 1.0);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //掃引波の発生

        public Boolean GenerateChirpWave(double FGenerate, double FSampling, ref double[] DataArray, int ArgCnt)
        {
            Boolean Status = false;
            int i;
            double R;
            double x;
            double y;
            double Phase;
            const int LOOPMAX = 1000;

            if (IsValidGenPara(FGenerate, FSampling) == false)
            {
                return Status;
            }

            if (ArgCnt > 0)
            {
                // The cap is FSampling·0.5/5, i.e. a tenth of the sampling rate; a higher
                // FGenerate is lowered to it.
                R = (FSampling * FuncGen.SysGenSamplingRatio / 5.0);
                if (FGenerate > R)
                {
                    FGenerate = R;
                }
                y = R / (double)(LOOPMAX);
                // y cancels out, so x = FGenerate·i/ArgCnt. With 10 Hz at 1000 Hz over 10000
                // samples, R = 100, then y = 0.1, then R = 0.01, and x climbs from 0 toward 10.
                R = FGenerate / (y * ArgCnt);
                for (i = 0; i < ArgCnt; i++)
                {
                    x = y * R * i;
                    Phase = (2.0 * (double)Math.PI * (double)i) / FSampling;
                    DataArray[i] = FuncGen.SysGenAmplitude * (double)Math.Sin(x * Phase);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        //指数窓に乗せる
        public Boolean ExponentialWindow(double Attn, ref double[] DataArray, int ArgCnt)
        {
            if (ArgCnt > 0)
            {
                int i;
                double dat;
                double Ratio;
                dat = (double)1.0;
                Ratio = Math.Pow(Attn, (1.0 / ArgCnt));
                for (i = 0; i < ArgCnt; i++)
                {
                    DataArray[i] = DataArray[i] * dat;
                    dat *= Ratio;
                }

                return true;
            }
            else
            {
                return false;
            }
        }


    } //class FuncGen
} //namespace Labdaq7
