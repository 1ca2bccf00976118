//-----------------------------------------------------------------
// Window function + FFT 구현 모듈 (2005/11/29)
//-----------------------------------------------------------------
// (1) High Speed Fourier transform(FFT) 및 Inverse High Speed Fourier
// transform(IFFT) 구현
// (2) 주파수 특성해석
//-----------------------------------------------------------------
using System;

namespace Labdaq7 {
    /// <summary>
    /// Spectrum, phase, FFT and window routines on split real/imaginary arrays. Array sizes are
    /// never checked, so every buffer must hold at least DataNum elements, or 2^Degree for the FFT.
    /// </summary>
    class Dspfft {
        /// <summary>
        /// Fraction of the record tapered at each end by TaperWindow; 0.1 of 1000 samples gives 100
        /// samples per edge.
        /// </summary>
        const double SysTaperRegion	= 0.1;
        public enum TXFormType 	{xfNormal, xfInverse};

        public static bool AmpPeakSpectrum(double[] ArrayReal, double[] ArrayImgn, ref double[] DataArray, int DataNum) {
            if (DataNum <= 0) return false;
            
            for (int i=0; i<DataNum; i++) {
                double Value = Math.Pow(ArrayReal[i], 2) + Math.Pow(ArrayImgn[i], 2);
                // Single-sided peak scaling: a cosine of amplitude A fills two bins of N*A/2 each,
                // so one bin times 2/N gives back A. The same factor is applied to every bin,
                // including DC.
                DataArray[i] = Math.Sqrt(Value) * (2.0/DataNum);
            }
            return true;
        }
        public static bool AmpRmsSpectrum(double[] ArrayReal, double[] ArrayImgn, ref double[] DataArray, int DataNum) {
            if (DataNum <= 0) return false;
            
            for (int i=0; i<DataNum; i++) {
                double Value = Math.Pow(ArrayReal[i], 2) + Math.Pow(ArrayImgn[i], 2);
                // RMS equals peak divided by sqrt 2; a 1.0 peak sine reads about 0.707.
                DataArray[i] = Math.Sqrt(Value)*(2.0/DataNum) / Math.Sqrt(2);
            }
            return true;
        }
        public static bool PowerSpectrum(double[] ArrayReal, double[] ArrayImgn, ref double[] DataArray, int DataNum) {
            if (DataNum <= 0) return false;
            
            for (int i=0; i<DataNum; i++) {
                // Unscaled |X|^2, unlike the amplitude spectra, which are divided by N.
                DataArray[i] = Math.Pow(ArrayReal[i], 2) + Math.Pow(ArrayImgn[i], 2);
            }
            return true;
        }
        public static bool PhaseSpectrum(double[] ArrayReal, double[] ArrayImgn, ref double[] DataArray, int DataNum) {
            if (DataNum <= 0) return false;
                
            for (int i=0; i<DataNum; i++) {
                // Atan2 returns radians in (-pi, pi]; the result at 0+0i is 0.
                DataArray[i] = Math.Atan2(ArrayImgn[i], ArrayReal[i]);
            }
            return true;
        }

        //
        // 위상 보상(UnwrapPhaseSpectrum)
        // 지수형태를 벡터형태로 전환하면(변환 보정을 하게 되면) 최초값의 변화가 심해진다.
        // 이를 제거하기 위한 알고리즘 (파일명 : unwrap.c)
        //
        // Input  : DataArray     - 위상 스펙트럼 (변수값)
        //             DataNum  - 주파수 갯수
        // Output : DataArray 변수값이 위상 보정된다.
        // returns
        //    True - On recieving the unerwrapped phase data successfully.
        //    False - if top data is null.
        public static bool UnwrapPhaseSpectrum(ref double[] DataArray, int DataNum) {
            // Needs at least two points because element 1 seeds element 0.
            if (DataNum <= 1) return false;

            int i;
            double Value1, Value2, Value3;

            Value3 = DataArray[1];
            // Element 0 is replaced by element 1 snapped down to a multiple of pi/2. E.g. v = 1.0:
            // (1/pi + 1.25)*2 = 3.137, truncated to 3, minus 2 gives 1, times pi/2 = 1.571.
            Value2 = Math.Truncate((Value3/Math.PI+1.25)*2) - 2;
            Value2 = Value2 * Math.PI/2;
            
            DataArray[0]=Value2;
            for (i=1; i<DataNum; i++) {
                // Value1 is the previous raw (wrapped) phase, except at i = 1, where it is the
                // snapped seed; differences are taken between raw values.
                Value1 = Value2;
                Value2 = DataArray[i];
                Value3 = Value2 - Value1;
                // The jump is brought back by subtracting or adding pi, not 2pi, so steps are
                // folded modulo pi. The checks run in sequence, so one step can be shifted twice.
                if (Value3 > Math.PI/2) Value3 -= Math.PI;
                if (Value3 > Math.PI/2) Value3 -= Math.PI;
                if (Value3 < -Math.PI/2) Value3 += Math.PI;
                if (Value3 < -Math.PI/2) Value3 += Math.PI;
                // Accumulated on the already unwrapped previous output, so the result is a running
                // sum of folded steps.
                DataArray[i] = DataArray[i-1] + Value3;
            }
            return true;
        }

        //
        // 교차스펙트럼(Cross Spectrum)
        // Inputs
        // - arReal1, arImgn1 : first array (실수부, 허수부)
        // - arReal2, arImgn2 : second array (실수부, 허수부)
        // - DataNum - 배열 갯수    
        // Outputs
        // - ArayReal, ArrayImgn - 배열 (실수부, 허수부)
        // returns
        //    True - On recieving the cross power spectrum successfully.
        //    False - otherwise.
        public static bool CrossSpectrum(double[] ArrayReal1, double[] ArrayImgn1, 
                                 double[] ArrayReal2, double[] ArrayImgn2, 
                                 ref double[] ArrayReal, ref double[] ArrayImgn, int DataNum) {
            // The result is conj(X1)*X2 per bin. Output arrays must not be the same objects as
            // X2's arrays, since they are written before X2 is read.
            if (DataNum <= 0) return false;
            
            int i = 0;
            for(; i<DataNum; i++) {
                ArrayReal[i] = ArrayReal1[i];
                // Output first holds conj(X1); input 1 itself is not modified.
                ArrayImgn[i] = -ArrayImgn1[i];
            }
            i=0;
            for(; i<DataNum; i++) {
                // The real part is kept in a temporary because the next line still needs the old
                // ArrayReal[i].
                double Value = ArrayReal[i]*ArrayReal2[i] - ArrayImgn[i]*ArrayImgn2[i];
                ArrayImgn[i] = ArrayReal[i]*ArrayImgn2[i] + ArrayReal2[i]*ArrayImgn[i];
                ArrayReal[i] = Value;
            }
            return true;
        }

        //
        // 전달함수(Transfer Function)
        // Inputs
        // - arReal1, arImgn1 : first array (실수부, 허수부)
        // - arReal2, arImgn2 : second array (실수부, 허수부)
        // - DataNum 배열 갯수
        // Outputs
        // - ArayReal, ArrayImgn 전달함수 값(실수, 허수)
        // returns
        //    True - On recieving the transfer values successfully.
        //    False - if top data is null.
        public static bool TransferFunction(double[] ArrayReal1, double[] ArrayImgn1, 
                                    double[] ArrayReal2, double[] ArrayImgn2, 
                                    ref double[] ArrayReal, ref double[] ArrayImgn, int DataNum) {
            int i;
            // Allocated before the count check, so a negative DataNum throws here instead of
            // returning false.
            double[] Value = new double[DataNum];
            
            if(DataNum <= 0) return false;
            if (!CrossSpectrum(ArrayReal1, ArrayImgn1, ArrayReal2, ArrayImgn2, ref ArrayReal, ref ArrayImgn, DataNum))
                return false;
            // |X1|^2 per bin; dividing conj(X1)*X2 by it gives X2/X1.
            if (!PowerSpectrum(ArrayReal1, ArrayImgn1, ref Value, DataNum))
                return false;
                                    
            for(i=0; i<DataNum; i++) {
                // Bins where X1 is exactly zero keep the raw cross spectrum rather than dividing.
                if (Value[i] != 0) {
                    ArrayReal[i] = ArrayReal[i]/Value[i];
                    ArrayImgn[i] = ArrayImgn[i]/Value[i];
                }
            }
            return true;
        }

        //
        // 고속 푸리에변환(Forward Fast Fourier Transform)
        // Input
        // - DataNum: 입력 데이타 갯수
        // Input/Outputs  
        // - ArrayReal, ArrayImgn: 입/출력  (실수부, 허수부)
        // returns
        //  변환 후 데이터 갯수 (s)
        //  0 if something is wrong
        public static int Nfft(ref double[] ArrayReal, ref double[] ArrayImgn, int DataNum) {
            int i;
            int Size = 0;
            
            if (DataNum < 2) return Size;
            
            // Uses the largest power of two not above DataNum; e.g. 1000 transforms 512 points and
            // the tail is left unchanged.
            i = (int)Math.Truncate(Math.Log(DataNum, 2));
            FastFourier(TXFormType.xfNormal, i, ref ArrayReal, ref ArrayImgn);
            // Returns the number of points transformed, always a power of two, so callers should
            // use this and not DataNum.
            Size = 1 << i;
            
            return Size;
        }
        //
        // 고속 푸리에변환(Inverse Fast Fourier Transform)
        // Input
        // - DataNum: 입력 데이타 갯수
        // Input/Outputs  
        // - ArrayReal, ArrayImgn: 입/출력  (실수부, 허수부)
        // returns
        //  변환 후 데이터 갯수 (s)
        //  0 if something is wrong
        public static int Ifft(ref double[] ArrayReal, ref double[] ArrayImgn, int DataNum) {
            int i;
            int Size = 0;
            
            if (DataNum < 2) return Size;
            
            i = (int)Math.Truncate(Math.Log(DataNum, 2));
            // Same power-of-two rounding as Nfft; scaling by 1/N is done inside FastFourier.
            FastFourier(TXFormType.xfInverse, i, ref ArrayReal, ref ArrayImgn);
            Size = 1 << i;
            
            return Size;
        }

        //
        // 고속 푸리에변환 (Fast Fourier Transform)
        // Inputs
        // - XFormType : 변환타입 (FFT, IFFT)
        // - Degree       : FFT의 dB
        // Input/Outputs
        // - ArrayReal, ArrayImgn 실수부, 허수부
        public static void FastFourier(TXFormType xFormType, int Degree, ref double[] ArrayReal, ref double[] ArrayImgn) {
            // In-place radix-2 decimation-in-time FFT over the first 2^Degree elements. Forward
            // uses exp(-i...) and no scaling; inverse uses exp(+i...) and 1/N, so a round trip
            // gives back the input.
            int i, n;
            int NumOfPoints;
            int M, L, Pwr, Idx;
            double Value1, Value2;
            
            // Degree 0 (a single point) is left unchanged, since the transform of one point is
            // itself.
            if (Degree <= 0) return;

            NumOfPoints = 1 << Degree;
            
            //
            // 비트반전 처리
            //
            for (i=0; i<NumOfPoints; i++) {
                M = 0;
                n = 1; 
                while (n <= Degree) {
                    M = M << 1;
                    L = 1 << (n - 1);
                    // Builds M as the bit-reversal of i over Degree bits; for Degree 3, i=1 (001)
                    // gives M=4 (100).
                    if ((i & L) == L) M = M | 0x01;
                    n++;
                }
                // Swapping only when i < M exchanges each pair once; a second swap would undo the
                // first.
                if (i < M) {
                    Value1 = ArrayReal[i];
                    Value2 = ArrayImgn[i];
                    ArrayReal[i] = ArrayReal[M];
                    ArrayImgn[i] = ArrayImgn[M];
                    ArrayReal[M] = Value1;
                    ArrayImgn[M] = Value2;
                }
            }
            
            //
            // 변환 모드 설정
            // FFT: 일반적인 FFT수행, IFFT:IFFT수행
            //
            double Sign, First, Second, Tmp, SinVar;
            if (xFormType == TXFormType.xfInverse) Sign = 1;
            else Sign = -1;

            // Stage n merges sub-transforms of length M = 2^(n-1) into length L = 2M.
            n = 1;              // DFT length
            while (n <= Degree) {
                M = 1 << (n - 1);
                L = M << 1;
                First   = 1.0;
                Second = 0.0;
                // Twiddle step exp(sign*i*pi/M); the factor is advanced by rotation instead of a
                // fresh cos/sin per index.
                Tmp     = Math.Cos(Math.PI/M);
                SinVar = Math.Sin(Sign*Math.PI/M);
                
                for (i=0; i<M; i++) {
                    Pwr = i;
                    while (Pwr < NumOfPoints) {
                        Idx = Pwr + M;
                        // Twiddle times the odd element, then butterfly: even +/- product.
                        Value1 = First*ArrayReal[Idx] - Second*ArrayImgn[Idx];
                        Value2 = Second*ArrayReal[Idx] + First*ArrayImgn[Idx];
                        ArrayReal[Idx] = ArrayReal[Pwr] - Value1;
                        ArrayImgn[Idx] = ArrayImgn[Pwr] - Value2;
                        ArrayReal[Pwr] = ArrayReal[Pwr] + Value1;
                        ArrayImgn[Pwr] = ArrayImgn[Pwr] + Value2;
                        Pwr = Pwr + L;
                    }
                    // Rotates the twiddle by one step for the next i; rounding error builds up
                    // over M steps.
                    Value1 = Tmp*First - SinVar*Second;
                    Value2 = SinVar*First + Tmp*Second;
                    First = Value1; 
                    Second = Value2;
                }
                n++;
            }
            
            //
            // Multiply the result by 1/N if the transform mode is the IFFT
            //
            if (xFormType == TXFormType.xfInverse) {
                // 1/N scaling on the inverse only.
                for (i=0; i<NumOfPoints; i++) {
                    ArrayReal[i] = ArrayReal[i] / NumOfPoints; 
                    ArrayImgn[i] = ArrayImgn[i] / NumOfPoints;
                }
            }
        }

        //
        // 윈도우 함수의 데이터 갯수로 각 계수의 합을 나눈값(양슨한값)을 취하여 알고리즘화
        // output - hKei   : com. factor
        //    retrun True : when operation is completed.
        //    result  : None 
        public static bool GetWindowFunctionData(DspCommon.TWindowFunction wf, int DataNum, ref double[] Data, ref double hkei) {
            // hk1 stays all ones (a rectangular window), so hkei = N / sum(window): the gain
            // correction for amplitude lost to windowing.
            double[] hk1 = new double[DataNum];
            double[] hk2 = new double[DataNum];
            
            bool result = false;
            
            // to prevent any error
            hkei = 1;
            
            // A Data array shorter than DataNum throws inside the window routines and is caught,
            // giving false.
            try {
                // Initialization
                for (int i=0; i<DataNum; i++) {
                    hk1[i] = 1;
                    hk2[i] = 1;
                }
                
                // to decide to do what/
                switch (wf) {
                    // Data is left unchanged and hk2 stays all ones, so hkei comes out 1.
                    case DspCommon.TWindowFunction.wfForce:
                        hkei = 1;
                        break;
                    case DspCommon.TWindowFunction.wfTaper:
                        // The same window is applied once to the caller's Data and once to the
                        // all-ones hk2, whose sum gives the correction.
                        if (TaperWindow(DataNum, ref Data) == -1) return result;
                        if (TaperWindow(DataNum, ref hk2) == -1) return result;
                        break;
                    case DspCommon.TWindowFunction.wfTriangle:
                        if (TriangleWindow(DataNum, ref Data) == -1) return result;
                        if (TriangleWindow(DataNum, ref hk2) == -1) return result;
                        break;
                    case DspCommon.TWindowFunction.wfHamming:
                        if (HammingWindow(DataNum, ref Data) == -1) return result;
                        if (HammingWindow(DataNum, ref hk2) == -1) return result;
                        break;
                    case DspCommon.TWindowFunction.wfHanning:
                        if (HanningWindow(DataNum, ref Data) == -1) return result;
                        if (HanningWindow(DataNum, ref hk2) == -1) return result;
                        break;
                    case DspCommon.TWindowFunction.wfBlackman:
                        if (BlackmanWindow(DataNum, ref Data) == -1) return result;
                        if (BlackmanWindow(DataNum, ref hk2)== -1) return result;
                        break;
                    case DspCommon.TWindowFunction.wfBmHarris:
                        if (BmHarrisWindow(DataNum, ref Data) == -1) return result;
                        if (BmHarrisWindow(DataNum, ref hk2) == -1) return result;
                        break;
                    case DspCommon.TWindowFunction.wfRosenfield:
                        if (RosenfieldWindow(DataNum, ref Data) == -1) return result;
                        if (RosenfieldWindow(DataNum, ref hk2) == -1) return result;
                        break;
                }
                
                // Com. factor를 구하는 루틴
                double Value1, Value2;
                Value1 = 0; 
                Value2 = 0;
                for (int i=0; i<DataNum; i++) {
                    Value1 += hk1[i];
                    Value2 += hk2[i];
                }
            
                // E.g. Hanning with N=1000: the window sum is about 499.5, so hkei is about 2.0.
                // With DataNum 0 this is 0/0, NaN, and still returns true.
                hkei = Value1 / Value2;
            
                result = true;
                return result;
            } catch {
                return result;
            }
        }
        
        public static int RectangularWindow(int DataNum, ref double[] DataBuff) {
            return 0;
        }
        public static int ForceWindow(int DataNum, int SIdx, int EIdx, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            if (SIdx < 0) return -1;						// 배열의 시작인덱스값이 음수인 경우
            // Checks that 0 <= SIdx and EIdx < DataNum; samples outside [SIdx, EIdx] are zeroed
            // and those inside are unchanged.
            if (EIdx >= DataNum) return -1;					// 배열의 마지막 인덱스값이 배열 길이보다 큰값인경우
            
            for (int i=0; i<SIdx; i++)  	DataBuff[i] = 0;	// 배열시작전 데이터를 0으로 채움
            for (int i=EIdx+1; i<DataNum; i++) DataBuff[i] = 0;	// 배열 마지막 다음~배열끝까지 데이터를 0으로 채움
            
            return 0;
        }
        public static int TaperWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            // Taper length per edge; below 10 samples this is 0 and no tapering happens.
            int NaRegion = (int)Math.Truncate(SysTaperRegion*DataNum);// 윈도우 처리영역(10%는 Taper로 처리됨) - Nx (모듈내 전역변수참조)
            int NaReg1 = NaRegion - 1;						// 인덱스는 0부터 시작이므로 (Nx - 1)의 값으로 계산
            // With a 1-sample region NaReg1 would be 0 and Factor infinite; clamping keeps the
            // divisor positive.
            if (NaReg1 <= 0) NaReg1 = 1;					// 계산처리중 - Nx가 0인경우 분모가 0이되어 에러발생하므로 
            // NaReg1을 강제로 1로 맞추어줌
            
            double Factor = Math.PI/(2*NaReg1);				// (Angular freq. * time)을 Nx에서 정의 (Angular frequency는 여기서 없음)
            
            for (int i=0; i<NaRegion; i++) {				// Rising edge
                // Ramps from sin 0 = 0 up to sin(pi/2) = 1 at index NaRegion-1.
                DataBuff[i] = DataBuff[i] * Math.Sin(Factor*i);
            }
            
            for (int i=DataNum-NaRegion; i<DataNum; i++) {					// Falling edge
                // Mirror of the rising edge: cos goes from 1 down to 0 at the last sample.
                DataBuff[i] = DataBuff[i] * Math.Cos(Factor*(i-(DataNum-NaRegion)));
            }
            
            return 0;
        }
        public static int TriangleWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            for (int i=0; i<DataNum; i++) {
                // DataNum/2 is integer division, so for odd N the peak sits at floor(N/2); e.g.
                // N=4 gives weights 0, 0.5, 1, 0.5.
                double Value = DataNum/2 - Math.Abs(DataNum/2 - i);
                DataBuff[i] = DataBuff[i] * 2 * Value / DataNum;
            }
            
            return 0;
        }
        public static int HammingWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            int N1 = DataNum - 1;							// N1 = 배열길이 - 1
            // Guards N=1 against division by zero; a single sample then gets weight 0.54 - 0.46 =
            // 0.08.
            if(N1 <= 0) N1 = 1;								// N1이 0 이하일 경우 N1 = 1로 설정.
            
            double Factor = 2.0*Math.PI/N1;					// 하밍윈도우계수
            for(int i=0; i<DataNum; i++){
                // Symmetric form using N-1: both end samples get 0.08 and the center gets 1.0.
                DataBuff[i] = DataBuff[i] * (0.54 - 0.46*Math.Cos(Factor*i));
            }
            return 0;
        }
        public static int HanningWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            int N1 = DataNum - 1;							// N1 = 배열길이 - 1
            if (N1 <= 0) N1 = 1;							// N1이 0 이하일 경우 N1 = 1로 설정.
            
            double Factor = 2.0*Math.PI/N1;					// 하닝윈도우계수
            
            for (int i=0; i<DataNum; i++) {	
                // Both ends are exactly 0 and the center is 1.
                DataBuff[i] = DataBuff[i] * (0.5 - 0.5*Math.Cos(Factor*i));
            }
            
            return 0;
        }
        public static int BlackmanWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            int N1 = DataNum - 1;							// N1 = 배열길이 - 1
            if (N1 <= 0) N1 = 1;							// N1이 0 이하일 경우 N1 = 1로 설정.
            
            double Factor = 2.0*Math.PI/N1;					// 블랙크만윈도우계수
            
            for (int i=0; i<DataNum; i++){	
                // End values are 0.42 - 0.5 + 0.08 = 0.
                DataBuff[i] = DataBuff[i] * (0.42 - 0.5*Math.Cos(Factor*i) + 0.08*Math.Cos(2.0*Factor*i));
            }
            
            return 0;
        }
        public static int BmHarrisWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            int N1 = DataNum - 1;							// N1 = 배열길이 - 1
            if(N1 <= 0) N1 = 1;								// N1이 0 이하일 경우 N1 = 1로 설정.
            
            double Factor = 2.0*Math.PI/N1;					// Blackman-Harris윈도우계수
            
            for(int i=0; i<DataNum; i++) {
                // Four-term coefficients; the ends are about 6e-5 rather than 0.
                DataBuff[i] = DataBuff[i] * 
                (0.35875 - 0.48829*Math.Cos(Factor*i) + 0.14128*Math.Cos(2.0*Factor*i) - 0.01168*Math.Cos(3.0*Factor*i));
            }
            
            return 0;
        }
        public static int RosenfieldWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            int N1 = DataNum - 1;							// N1 = 배열길이 - 1
            if (N1 <= 0) N1 = 1;							// N1이 0 이하일 경우 N1 = 1로 설정.
            
            double Factor = 2.0*Math.PI/N1;					// Rosenfield윈도우계수
            
            for (int i=0; i<DataNum; i++) {
                // The ends are (0.762 - 1 + 0.238)/2 = 0 and the center is (0.762 + 1 + 0.238)/2 =
                // 1.
                DataBuff[i] = DataBuff[i] * (0.762 - Math.Cos(Factor*i) + 0.238*Math.Cos(2.0*Factor*i))/2.0;
            }
            
            return 0;
        }        
        public static int FlatTopWindow(int DataNum, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            int N1 = DataNum - 1;							// N1 = 배열길이 - 1
            if(N1 <= 0) N1 = 1;								// N1이 0 이하일 경우 N1 = 1로 설정.
            
            double Factor = 2.0*Math.PI/N1;					// FlatTop윈도우계수
            
            for(int i=0; i<DataNum; i++) {
                // The center weight is 1 + 1.93 + 1.29 + 0.388 + 0.032 = 4.64, so this window is
                // not normalized to a peak of 1.
                DataBuff[i] = DataBuff[i] * (1 - 1.93*Math.Cos(Factor*i) + 1.29*Math.Cos(2.0*Factor*i) - 0.388*Math.Cos(3.0*Factor*i) + 0.032*Math.Cos(4.0*Factor*i));
            }
            
            return 0;
        }
        public static int KaiserWindow(int DataNum, int KsrAlpha, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            int N1 = DataNum - 1;							// N1 = 배열길이 - 1
            if(N1 <= 0) N1 = 1;								// N1이 0 이하일 경우 N1 = 1로 설정.
            
            for (int i=0; i<DataNum; i++) {
                DataBuff[i] = DataBuff[i] * Kaiser(KsrAlpha, i, N1);
            }
            
            return 0;
        }
        public static int ExponentialWindow(int DataNum, double Attn, ref double[] DataBuff) {
            if (DataNum <= 0) return -1;					// Data가 zero인 경우 오류로 처리
            
            double Value = 1;
            // Per-sample factor such that the running product reaches Attn after N steps. The last
            // sample gets Attn^((N-1)/N); e.g. Attn 0.1, N 10 gives a last weight of about 0.126.
            double Value1 = Math.Pow(Attn, 1.0/DataNum);
            
            for (int i=0; i<DataNum; i++) {
                DataBuff[i] = DataBuff[i] * Value;
                Value = Value * Value1;
            }
            
            return 0;
        }
        //
        // Kaiser윈도우
        //
        public static double Kaiser(int KsAlpha, int KsIdx, int KsDim) {
            // A (the Kaiser beta) is 0 for KsAlpha <= 21, which makes every weight 1
            // (rectangular).
            double A = 0;
            double Kaiser = 1;
            
            if (KsDim > 0) {
                A = 0;
                if ((KsAlpha > 21) && (KsAlpha <= 50)) {
                    A = KsAlpha - 21;
                    A = 0.5842*Math.Pow(A, 0.4) + 0.07886*A;
                }
                if (KsAlpha > 50) {
                    A = 0.1102*(KsAlpha - 8.7);
                }
                // Ratio of I0 values: 1 at the center, I0(0)/I0(A) at the ends. KsIdx must stay
                // within 0..KsDim or the square root gives NaN.
                Kaiser = SolvoviaBessel(A*Math.Sqrt(1-Math.Pow(2.0*KsIdx/KsDim-1, 2))) / SolvoviaBessel(A);
            }
            
            return Kaiser;
        }

        public static double Factorial(int X) {
            // Returns double so that values up to 25! stay finite; a negative argument recurses
            // without end.
            if (X == 0) return 1;
            else return X*Factorial(X-1);
        }
        /// <summary>
        /// Modified Bessel function I0 as a 25-term power series sum of (x^2/4)^k / (k!)^2,
        /// accurate for the moderate arguments used by Kaiser.
        /// </summary>
        public static double SolvoviaBessel(double X) {
            int i;
            double Value = 1;
            if (X == 0) return Value;
            
            X = 0.25*Math.Pow(X, 2);
            
            for (i=1; i<=25; i++) {
                Value += Math.Pow(X, i)/Math.Pow(Factorial(i), 2);
            }
            return Value;
        }
    }
}
