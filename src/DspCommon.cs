/*
 * Does complex arithmetic on numbers kept as separate real and imaginary parts, one value at a
 * time or element by element over parallel arrays, and declares enums for filter and window
 * choices. The array methods loop over the first ArgCnt indexes and call the scalar methods. Add,
 * subtract, multiply and divide write back into the first array pair in place, while magnitude and
 * power fill a separate output array. The array methods return false when ArgCnt is zero or
 * negative, and the scalar methods return true in every case. SysMinimumValue is the lower limit
 * on a divisor's squared magnitude in ComplexDiv.
 */
using System;

namespace Labdaq7 {
    class DspCommon {
        /// <summary>
        /// ComplexDiv divides by at least this. A divisor of 0+0i makes both numerators zero as
        /// well, so the quotient comes out as 0+0i rather than NaN.
        /// </summary>
        public const double SysMinimumValue    = 0.00000001;
        
        public enum TFilterType{
            ftLPF                           = 0,
            ftHPF                           = 1,
            ftBPF                           = 2,
            ftBRF                           = 3,
            ftCMB                           = 4,
            ftPDF                           = 5
        } // TFilterType
        
        public enum TFilterConfig{
            fcBiquad2D          = 0,
            fcBiquad2P          = 1
        } // TFilterConfig
        
        public enum TFCharType{
            fcAttenation        = 0,
            fcPhaseShift        = 1,
            fcGroupDelay        = 2
        } // TFCharType

        /// <summary>
        /// These two window lists differ in members and order, so an integer from one does not map
        /// onto the other: hwHamming is 1 but wfHamming is 3.
        /// </summary>
        public enum THsWindowType {
            hwNone, hwHamming, hwHanning, hwBlackman, hwBartlett, 
            hwKaiser, hwBmHarris, hwRosenfield, hwTaper, hwForce, hwExponential};
        public enum TWindowFunction {
            wfForce, wfTaper, wfTriangle, 
            wfHamming, wfHanning, wfBlackman, 
            wfBmHarris, wfRosenfield};

        //
        // 복소수(1차원 배열형식)를 넘겨받아서 그와 연관된 연산을 수행하는 함수들
        // ArrayReal - 실수부
        // ArrayImgn - 허수부
        // ArgCnt - 배열의 갯수
        public static bool ComplexArrayAdd(ref double[] ArrayReal1, ref double[] ArrayImgn1, 
                                    ref double[] ArrayReal2, ref double[] ArrayImgn2, int ArgCnt) {
            // ArgCnt must not exceed the length of any array passed in, or the indexing throws
            // IndexOutOfRangeException.
            if (ArgCnt <= 0) return false;
            
            for (int i=0; i<ArgCnt; i++) {
                // The operands are passed by value before the results are written through ref, so
                // writing into the same first-array element does not disturb the inputs. The
                // second array pair is left unchanged.
                ComplexAdd(ArrayReal1[i], ArrayImgn1[i], ArrayReal2[i], ArrayImgn2[i], ref ArrayReal1[i], ref ArrayImgn1[i]);
            }
            return true;
        }
        public static bool ComplexArraySub(ref double[] ArrayReal1, ref double[] ArrayImgn1, 
                                    ref double[] ArrayReal2, ref double[] ArrayImgn2, int ArgCnt) {
            if (ArgCnt <= 0) return false;
            
            for (int i=0; i<ArgCnt; i++) {
                ComplexSub(ArrayReal1[i], ArrayImgn1[i], ArrayReal2[i], ArrayImgn2[i], ref ArrayReal1[i], ref ArrayImgn1[i]);
            }
            return true;
        }
        public static bool ComplexArrayMul(ref double[] ArrayReal1, ref double[] ArrayImgn1, 
                                    ref double[] ArrayReal2, ref double[] ArrayImgn2, int ArgCnt) {
            if (ArgCnt <= 0) return false;
            for (int i=0; i<ArgCnt; i++) {
                ComplexMul(ArrayReal1[i], ArrayImgn1[i], ArrayReal2[i], ArrayImgn2[i], ref ArrayReal1[i], ref ArrayImgn1[i]);
            }
            return true;
        }
        public static bool ComplexArrayDiv(ref double[] ArrayReal1, ref double[] ArrayImgn1, 
                                    ref double[] ArrayReal2, ref double[] ArrayImgn2, int ArgCnt) {
            if (ArgCnt <= 0) return false;
            
            for (int i=0; i<ArgCnt; i++) {
                ComplexDiv(ArrayReal1[i], ArrayImgn1[i], ArrayReal2[i], ArrayImgn2[i], ref ArrayReal1[i], ref ArrayImgn1[i]);
            }
            return true;
        }
        public static bool ComplexArrayCnj(ref double[] ArrayReal, ref double[] ArrayImgn, int ArgCnt) {
            if (ArgCnt <= 0) return false;
            
            for (int i=0; i<ArgCnt; i++) {
                ArrayImgn[i] = -ArrayImgn[i];
            }
            return true;
        }
        /// <summary>
        /// The input arrays are only read, and the magnitudes go into DataArray, which needs at
        /// least ArgCnt elements.
        /// </summary>
        public static bool ComplexArrayAbs(ref double[] ArrayReal, ref double[] ArrayImgn, ref double[] DataArray, int ArgCnt) {
            if (ArgCnt <= 0) return false;
                
            for (int i=0; i<ArgCnt; i++) {
                ComplexAbs(ArrayReal[i], ArrayImgn[i], ref DataArray[i]);
            }
            return true;
        }
        public static bool ComplexArrayPwr(ref double[] ArrayReal, ref double[] ArrayImgn, ref double[] DataArray, int ArgCnt) {
            if (ArgCnt <= 0) return false;
            
            for (int i=0; i<ArgCnt; i++) {
                ComplexPwr(ArrayReal[i], ArrayImgn[i], ref DataArray[i]);
            }
            return true;
        }
        //
        // 복소수끼리의 연산을 수행하는 함수들
        // Re? - 실수부
        // Im? - 허수부
        public static bool ComplexAdd(double Re1, double Im1, double Re2, double Im2, ref double Re, ref double Im) {
            Re = Re1 + Re2;	Im = Im1 + Im2;
            return true;
        }
        public static bool ComplexSub(double Re1, double Im1, double Re2, double Im2, ref double Re, ref double Im) {
            Re = Re1 - Re2;	Im = Im1 - Im2;
            return true;
        }
        public static bool ComplexMul(double Re1, double Im1, double Re2, double Im2, ref double Re, ref double Im) {
            // This is the product (a+bi)(c+di) = (ac-bd) + (ad+bc)i. For example, (1+2i)(3+4i)
            // gives 3-8 = -5 and 4+6 = 10, so the result is -5+10i.
            Re = Re1*Re2 - Im1*Im2;
            Im = Re1*Im2 + Re2*Im1;
            return true;
        }
        public static bool ComplexDiv(double Re1, double Im1, double Re2, double Im2, ref double Re, ref double Im) {
            // This is the divisor's squared magnitude. Multiplying by the conjugate of the divisor
            // turns the division into a division by this real number.
            double dMaxValue = Re2*Re2 + Im2*Im2;
            if (dMaxValue < SysMinimumValue) dMaxValue = SysMinimumValue;
            
            // Worked example: (-5+10i)/(3+4i) has a divisor of 25, so Re = (-15+40)/25 = 1 and Im
            // = (30+20)/25 = 2, which gives 1+2i.
            Re = (Re1*Re2 + Im1*Im2) / dMaxValue;
            Im = (Re2*Im1 - Re1*Im2) / dMaxValue;
            return true;
        }
        public static bool ComplexCnj(ref double Re, ref double Im) {
            // This parses as Im = -Im, which negates the imaginary part in place.
            Im =- Im;
            return true;
        }
        public static bool ComplexAbs(double Re, double Im, ref double Value) {
            // This is the magnitude. For 3+4i, it gives 5, while ComplexPwr below gives the
            // squared magnitude 25 without taking the square root.
            Value = Math.Sqrt(Re*Re + Im*Im);	 
            return true;
        }
        public static bool ComplexPwr(double Re, double Im, ref double Value) {
            Value = (Re*Re + Im*Im);	
            return true;
        }
    }
}
