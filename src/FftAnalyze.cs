using System;
using System.Windows.Forms;


namespace Labdaq7
{
    /// <summary>
    /// FFT analysis of one channel into a frequency channel group. The input is windowed and
    /// transformed with Dspfft; the output holds the bins below the Nyquist frequency.
    /// </summary>
    class FftAnalyze
    {
        public struct TFftAnalyzeConfig
        {
            public int DataNum;             //FFT点数 (2のべき乗に切り下げ)
            public int WindowFunc;          //DspCommon.TWindowFunction

            public int InputDsHandle;
            public int InputChannel;
            public string OutputDsTitle;
            public int OutputOverWrite;
        }

        public static TFftAnalyzeConfig FftAnalyzeConfig;

        static FftAnalyze()
        {
            InitialFftAnalyze();
        }

        public static int InitialFftAnalyze()
        {
            FftAnalyzeConfig.DataNum = 8192;
            FftAnalyzeConfig.WindowFunc = (int)DspCommon.TWindowFunction.wfHamming;
            FftAnalyzeConfig.InputDsHandle = 0;
            FftAnalyzeConfig.InputChannel = 0;
            FftAnalyzeConfig.OutputDsTitle = "FFT";
            FftAnalyzeConfig.OutputOverWrite = 0;
            return 0;
        }

        /// <summary>
        /// The number of points transformed for an input of dataNum samples: the largest power of
        /// two not above DataNum or the input, as Dspfft.Nfft rounds. 0 for fewer than 2 samples.
        /// </summary>
        public static int GetFftSize(int dataNum)
        {
            int n = Math.Min(dataNum, FftAnalyzeConfig.DataNum);
            if (n < 2)
                return 0;
            return 1 << (int)Math.Truncate(Math.Log(n, 2));
        }

        /// <summary>
        /// Appends the RMS amplitude spectrum of the input channel to the output channel and sets
        /// the output group's Interval to the bin width in Hz (1 / (size * input interval)).
        /// </summary>
        public static bool FftChannelGroup(int inputCgHandle, int inputChannel, int outputCgHandle, int outputChannel)
        {
            int i, size;
            double hkei = 1.0;
            double wkx = 0;

            size = GetFftSize(MsrChannel.DataChannel[inputCgHandle, inputChannel].DataNum);
            if (size <= 0)
            {
                MessageBox.Show("対象チャンネルにデータがありません");
                return false;
            }

            MsrChannel.DataChannel[outputCgHandle, outputChannel].Name = "FFT-CH" + inputChannel.ToString();
            MsrChannel.DataChannel[outputCgHandle, outputChannel].Comment = MsrChannel.DataChannel[inputCgHandle, inputChannel].Comment;
            MsrChannel.DataChannel[outputCgHandle, outputChannel].DecmalPoint = MsrChannel.DataChannel[inputCgHandle, inputChannel].DecmalPoint;

            double[] re = new double[size];
            double[] im = new double[size];
            double[] spct = new double[size];
            for (i = 0; i < size; i++)
            {
                MsrChannel.GetChannelData(inputCgHandle, inputChannel, i, ref wkx, ref re[i]);
            }

            Dspfft.GetWindowFunctionData((DspCommon.TWindowFunction)FftAnalyzeConfig.WindowFunc, size, ref re, ref hkei);
            Dspfft.Nfft(ref re, ref im, size);
            Dspfft.AmpRmsSpectrum(re, im, ref spct, size);

            MsrChannel.GDataChannel[outputCgHandle].Interval = 1.0 / (size * MsrChannel.GDataChannel[inputCgHandle].Interval);
            for (i = 0; i < size / 2; i++)
            {
                MsrChannel.AppendChannelData(outputCgHandle, outputChannel, spct[i] * hkei, 0, 0);
            }
            return true;
        }
    }
}
