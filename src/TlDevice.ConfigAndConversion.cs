/*
 * Sets default measurement settings, stores the board and measurement settings as a byte stream
 * and reads them back, and converts raw ADC codes to and from volts and clock dividers to and from
 * sampling periods and frequencies. Every member is static and works on the shared BoardConfig and
 * MsrConfig. Several conversions take the board type from
 * BoardConfig.BoardType[BoardConfig.UseBoardTop] and the range from MsrConfig.InputRange, so those
 * fields must be set before the conversions are called. ConfigToBytebuff and ConfigFromBytebuff
 * must keep the same field order and types, because the stream carries no field tags. The
 * DAQ2224adc default uses GetClosestSampFreqBt0224, which searches all clock sources and dividers
 * through GetSampFreqBt0224.
 */
using System;

namespace Labdaq7
{
    partial class TlDevice
    {
        public static void SetDefaultMsrConfig(int btype)
        {
            // The common fields are written first and the per-board clock fields in the switch
            // below. A btype that matches no case keeps whatever clock fields MsrConfig already
            // held. btype is also used as an index into BoardTypeList, so it must be a valid index
            // there.
            MsrConfig.MsrBaseMode = enumMsrBaseMode.Normal;
            MsrConfig.MsrBaseTriggerDataNum = 1000;
            MsrConfig.MsrMode = enumMsrMode.Single;
            MsrConfig.RepeatWaitSec = 0;
            MsrConfig.IntervalCycle = 6;
            MsrConfig.StartMode = enumStartMode.Immediate;

            MsrConfig.DataBufferSize = 1000;
            MsrConfig.DataReadSize = 10;
            MsrConfig.InputRange = 0;

            // Trigger defaults are the minimums from the board table. The DAQ2224adc branch later
            // overwrites them with zero.
            MsrConfig.TriggerLevel = BoardTypeList[btype].TriggerLevelMin;
            MsrConfig.TriggerHyLevel = BoardTypeList[btype].TriggerHyLevelMin;
            MsrConfig.PreTriggerNum = BoardTypeList[btype].PreTriggerNumMin;

            switch (btype)
            {
                case (int)Btype.DAQ2213usb:
                    MsrConfig.SamplingClockMode = 0;
                    MsrConfig.SamplingClockSource = 0;
                    // Divider 1000 at 1000 ns per count (GetDividerRange) gives 1,000,000 ns,
                    // which is 1 ms and agrees with SamplingClockSecValue 0.001.
                    MsrConfig.SamplingClockDivider = 1000;
                    MsrConfig.Ch2ClockPhase = 0;
                    MsrConfig.AverageNum = 0;
                    MsrConfig.SamplingClockValue = 1;
                    MsrConfig.SamplingClockUnit = 1;           // 1usec
                    MsrConfig.SamplingClockSecValue = 0.001;
                    break;
                // Same values as the DAQ2213usb case. The two boards also share their conversion
                // and divider rules in the methods below.
                case (int)Btype.DAQ2214usb:
                    MsrConfig.SamplingClockMode = 0;
                    MsrConfig.SamplingClockSource = 0;
                    MsrConfig.SamplingClockDivider = 1000;
                    MsrConfig.Ch2ClockPhase = 0;
                    MsrConfig.AverageNum = 0;
                    MsrConfig.SamplingClockValue = 1;
                    MsrConfig.SamplingClockUnit = 1;            // 1usec
                    MsrConfig.SamplingClockSecValue = 0.001;
                    break;
                case (int)Btype.DAQ2502usb:
                    MsrConfig.SamplingClockMode = 0;
                    MsrConfig.SamplingClockSource = 0;
                    // 5000 counts at 20 ns per count is 100,000 ns, which is 0.1 ms. This matches
                    // SamplingClockSecValue 0.0001 and is the largest divider GetDividerRange
                    // allows for this board.
                    MsrConfig.SamplingClockDivider = 5000;
                    MsrConfig.Ch2ClockPhase = 0;
                    MsrConfig.AverageNum = 0;                   
                    MsrConfig.SamplingClockValue = 50 * 2;
                    MsrConfig.SamplingClockUnit = 0;            // nsec
                    MsrConfig.SamplingClockSecValue = 0.0001;
                    break;
                case (int)Btype.DAQ2504usb:
                    MsrConfig.SamplingClockMode = 0;
                    MsrConfig.SamplingClockSource = 0;
                    // 50000 counts at 20 ns per count is 1 ms, which matches SamplingClockSecValue
                    // 0.001.
                    MsrConfig.SamplingClockDivider = 50000;
                    MsrConfig.Ch2ClockPhase = 0;
                    MsrConfig.AverageNum = 0;
                    MsrConfig.SamplingClockValue = 1;
                    MsrConfig.SamplingClockUnit = 1;           // 1usec
                    MsrConfig.SamplingClockSecValue = 0.001;
                    break;
                case (int)Btype.DAQ2502lan:
                    MsrConfig.SamplingClockMode = 0;
                    MsrConfig.SamplingClockSource = 0;
                    // Divider 8 at 5 ns per count (clock source 0 in GetDividerRange) is 40 ns,
                    // which is the 4E-8 seconds stored below. 8 is the smallest divider allowed
                    // for that source.
                    MsrConfig.SamplingClockDivider = 8;
                    MsrConfig.Ch2ClockPhase = 0;
                    MsrConfig.AverageNum = 0;
                    MsrConfig.SamplingClockValue = 0.04;
                    MsrConfig.SamplingClockUnit = 0;            // nsec
                    MsrConfig.SamplingClockSecValue = 4E-8;
                    break;
                case (int)Btype.DAQ2502fadc:
                    MsrConfig.SamplingClockMode = 0;
                    MsrConfig.SamplingClockSource = 0;
                    // One million counts at 1 ns per count gives 1 ms, which matches
                    // SamplingClockSecValue 0.001.
                    MsrConfig.SamplingClockDivider = 1000000;
                    MsrConfig.Ch2ClockPhase = 0;
                    MsrConfig.AverageNum = 0;
                    MsrConfig.SamplingClockValue = 1;
                    MsrConfig.SamplingClockUnit = 1;           // 1usec
                    MsrConfig.SamplingClockSecValue = 0.001;
                    break;
                case (int)Btype.DAQ2224adc:
                    MsrConfig.InputRange = 4;
                    MsrConfig.InputCouple = 0;                 // AC
                    MsrConfig.FilterMode = 0;                  // 0:OFF 1:2kHzのローパス
                    int temp_att,temp_gain;
                    // Attenuator and gain come from the same InputRange value, so the stored
                    // att/gain pair always matches the range chosen above.
                    GetInputAttGainFromRange(MsrConfig.InputRange, out temp_att, out temp_gain);
                    MsrConfig.InputAtt = temp_att;
                    MsrConfig.InputGain = temp_gain;

                    MsrConfig.SamplingClockMode = 0;          // 単一
                    double temp_sfreq;
                    int temp_src, temp_div;
                    // Requests the source and divider whose frequency is closest to 1000 Hz. The
                    // stored period is the reciprocal of the frequency actually found, not of
                    // 1000, so it describes what the clock will really produce.
                    GetClosestSampFreqBt0224(1000, out temp_sfreq,out temp_src, out temp_div);
                    MsrConfig.SamplingClockSecValue = 1 / temp_sfreq;
                    MsrConfig.SamplingClockSource = temp_src;
                    MsrConfig.SamplingClockDivider = temp_div;

                    MsrConfig.TriggerSource = 0;               // 内部信号
                    MsrConfig.TriggerChannel = 0;              // CH0
                    MsrConfig.TriggerLevel = 0;
                    MsrConfig.TriggerHyLevel = 0;
                    MsrConfig.TriggerUpperLimit = 0;
                    MsrConfig.TriggerLowerLimit = 0;
                    break;
            }
        }

        public static void SetDefaultMsrConfigLan(int btype)
        {
            // LAN defaults read no board table and depend on no btype case. Every field here is a
            // fixed value.
            MsrConfig.MsrBaseMode = enumMsrBaseMode.Normal;
            MsrConfig.MsrBaseTriggerDataNum = 1000;
            MsrConfig.MsrMode = enumMsrMode.Single;
            MsrConfig.RepeatWaitSec = 0;
            MsrConfig.IntervalCycle = 6;
            MsrConfig.StartMode = enumStartMode.Immediate;

            MsrConfig.DataBufferSize = 1000;
            MsrConfig.DataReadSize = 10;
            MsrConfig.InputRange = 3;


            MsrConfig.SamplingClockMode = 0;
            MsrConfig.SamplingClockSource = 0;
            MsrConfig.SamplingClockDivider = 0;        // 0 is free run
            MsrConfig.Ch2ClockPhase = 0;
            MsrConfig.AverageNum = 0;

            // Unit 3 is the seconds unit in GetClockInfoFromDivider's period mode. The seconds
            // field below copies this value, so both hold 20.
            MsrConfig.SamplingClockValue =  20;
            MsrConfig.SamplingClockUnit = 3;
            MsrConfig.SamplingClockSecValue = MsrConfig.SamplingClockValue;

            MsrConfig.TriggerLevel = 0;
            MsrConfig.TriggerHyLevel = 0;
            MsrConfig.PreTriggerNum = 0;
        }





        /******************************************************************
        structBoardConfig, structMsrConfigの構造体についてbyte配列化してやり取りする処理。
        主にファイルに設定記録したり、逆に設定ファイルから構造体に戻したりするのに使う。
        ******************************************************************/
        public static int ConfigToBytebuff()
        {
            // for copy boardConfig, msrConfig to buffer
            int temp = MyCsBase.SaveByteCount;
            // SaveByteCount is read before writing. Each MyCsBase call appends at that shared
            // cursor, and the method returns the difference, which is the number of bytes this
            // call added.
            MyCsBase.IntToBinary(BoardConfig.UseBoardNum);
            MyCsBase.IntToBinary(BoardConfig.UseBoardTop);
            MyCsBase.IntToBinary(BoardConfig.ChannelNum);
            MyCsBase.IntToBinary(BoardConfig.SampleNum);

            // Exactly 8 slots are always written, whatever UseBoardNum says, so each of these
            // arrays must have at least 8 elements. The reader loops the same 8 times.
            for (int i = 0; i < 8; i++)
            {
                MyCsBase.IntToBinary(BoardConfig.BoardType[i]);
                // DeviceID goes out as a short, not an int. ConfigFromBytebuff must read it with
                // ShortFromBinary at the same position or every later field shifts.
                MyCsBase.ShortToBinary(BoardConfig.DeviceID[i]);
                MyCsBase.IntToBinary(BoardConfig.ChannelStart[i]);
                MyCsBase.IntToBinary(BoardConfig.ChannelEnd[i]);
                MyCsBase.IntToBinary(BoardConfig.ChannelLen[i]);
            }

            // Enums are stored as their int value. The reader casts them back without checking
            // that the value is a defined member.
            MyCsBase.IntToBinary((int)BoardConfig.DeviceConnect);
            for (int i = 0; i < 8; i++)
            {
                MyCsBase.IntToBinary(BoardConfig.BoardType2[i]);
                // The address is the only string in the stream. Callers should use the returned
                // byte count rather than assume a fixed record size.
                MyCsBase.StringToBinary(BoardConfig.IpAddress[i]);
                MyCsBase.IntToBinary(BoardConfig.PortNumber[i]);
                MyCsBase.IntToBinary(BoardConfig.ChannelStart2[i]);
                MyCsBase.IntToBinary(BoardConfig.ChannelEnd2[i]);
                MyCsBase.IntToBinary(BoardConfig.ChannelLen2[i]);
            }

            MyCsBase.IntToBinary((int)MsrConfig.MsrBaseMode);
            MyCsBase.IntToBinary(MsrConfig.MsrBaseTriggerDataNum);
            MyCsBase.IntToBinary((int)MsrConfig.MsrMode);
            MyCsBase.IntToBinary(MsrConfig.RepeatWaitSec);
            MyCsBase.IntToBinary(MsrConfig.IntervalCycle);
            MyCsBase.IntToBinary((int)MsrConfig.StartMode);

            MyCsBase.IntToBinary(MsrConfig.DataBufferSize);
            MyCsBase.IntToBinary(MsrConfig.DataReadSize);
            MyCsBase.IntToBinary(MsrConfig.InputRange);

            MyCsBase.IntToBinary(MsrConfig.SamplingClockMode);
            MyCsBase.IntToBinary(MsrConfig.SamplingClockSource);
            MyCsBase.IntToBinary(MsrConfig.SamplingClockDivider);
            MyCsBase.IntToBinary(MsrConfig.Ch2ClockPhase);
            MyCsBase.IntToBinary(MsrConfig.AverageNum);
            // SamplingClockValue and SamplingClockSecValue are the only doubles. All other
            // measurement fields are ints. InputCouple, FilterMode, InputAtt, InputGain and the
            // trigger limits are not written, so a reload leaves them as they were.
            MyCsBase.DoubleToBinary(MsrConfig.SamplingClockValue);
            MyCsBase.IntToBinary(MsrConfig.SamplingClockUnit);
            MyCsBase.DoubleToBinary(MsrConfig.SamplingClockSecValue);

            MyCsBase.IntToBinary(MsrConfig.TriggerSource);
            MyCsBase.IntToBinary(MsrConfig.TriggerChannel);
            MyCsBase.IntToBinary(MsrConfig.TriggerLevel);
            MyCsBase.IntToBinary(MsrConfig.TriggerHyLevel);
            MyCsBase.IntToBinary(MsrConfig.PreTriggerNum);

            return (MyCsBase.SaveByteCount - temp);
        }

        public static int ConfigFromBytebuff()
        {
            // for copy buffer to boardConfig, msrConfig
            int temp = MyCsBase.LoadByteCount;
            // Reads fields in exactly the order and with the types ConfigToBytebuff writes them,
            // advancing LoadByteCount. The return value is the number of bytes consumed. A stream
            // with another layout would assign values to the wrong fields without any error.
            BoardConfig.UseBoardNum = MyCsBase.IntFromBinary();
            BoardConfig.UseBoardTop = MyCsBase.IntFromBinary();
            BoardConfig.ChannelNum = MyCsBase.IntFromBinary();
            BoardConfig.SampleNum = MyCsBase.IntFromBinary();
            for (int i = 0; i < 8; i++)
            {
                BoardConfig.BoardType[i] = MyCsBase.IntFromBinary();
                BoardConfig.DeviceID[i] = MyCsBase.ShortFromBinary();
                BoardConfig.ChannelStart[i] = MyCsBase.IntFromBinary();
                BoardConfig.ChannelEnd[i] = MyCsBase.IntFromBinary();
                BoardConfig.ChannelLen[i] = MyCsBase.IntFromBinary();
            }

            BoardConfig.DeviceConnect = (enumDeviceConnect)MyCsBase.IntFromBinary();
            for (int i = 0; i < 8; i++)
            {
                BoardConfig.BoardType2[i] = MyCsBase.IntFromBinary();
                BoardConfig.IpAddress[i] = MyCsBase.StringFromBinary();
                BoardConfig.PortNumber[i] = MyCsBase.IntFromBinary();
                BoardConfig.ChannelStart2[i] = MyCsBase.IntFromBinary();
                BoardConfig.ChannelEnd2[i] = MyCsBase.IntFromBinary();
                BoardConfig.ChannelLen2[i] = MyCsBase.IntFromBinary();
            }


            MsrConfig.MsrBaseMode = (enumMsrBaseMode)MyCsBase.IntFromBinary();
            MsrConfig.MsrBaseTriggerDataNum = MyCsBase.IntFromBinary();
            MsrConfig.MsrMode = (enumMsrMode)MyCsBase.IntFromBinary();
            MsrConfig.RepeatWaitSec = MyCsBase.IntFromBinary();
            MsrConfig.IntervalCycle = MyCsBase.IntFromBinary();
            MsrConfig.StartMode = (enumStartMode)MyCsBase.IntFromBinary();

            MsrConfig.DataBufferSize = MyCsBase.IntFromBinary();
            MsrConfig.DataReadSize = MyCsBase.IntFromBinary();
            MsrConfig.InputRange = MyCsBase.IntFromBinary();

            MsrConfig.SamplingClockMode = MyCsBase.IntFromBinary();
            MsrConfig.SamplingClockSource = MyCsBase.IntFromBinary();
            MsrConfig.SamplingClockDivider = MyCsBase.IntFromBinary();
            MsrConfig.Ch2ClockPhase = MyCsBase.IntFromBinary();
            MsrConfig.AverageNum = MyCsBase.IntFromBinary();
            MsrConfig.SamplingClockValue = MyCsBase.DoubleFromBinary();
            MsrConfig.SamplingClockUnit = MyCsBase.IntFromBinary();
            MsrConfig.SamplingClockSecValue = MyCsBase.DoubleFromBinary();

            MsrConfig.TriggerSource = MyCsBase.IntFromBinary();
            MsrConfig.TriggerChannel = MyCsBase.IntFromBinary();
            MsrConfig.TriggerLevel = MyCsBase.IntFromBinary();
            MsrConfig.TriggerHyLevel = MyCsBase.IntFromBinary();
            MsrConfig.PreTriggerNum = MyCsBase.IntFromBinary();

            return (MyCsBase.LoadByteCount - temp);
        }

        public static int GetADMaxBinary()
        {
            // Only the top board decides the maximum code. 12-bit boards give 0xfff (4095) and
            // 16-bit ones give 0xffff (65535). Any type not listed, DAQ2224adc included, falls to
            // the default of 0xffff.
            int b = BoardConfig.UseBoardTop;
            int max;
            switch (BoardConfig.BoardType[b])
            {
                case (int)Btype.DAQ2213usb: max = 0xfff; break;
                case (int)Btype.DAQ2214usb: max = 0xfff; break;
                case (int)Btype.DAQ2502usb: max = 0xfff; break;
                case (int)Btype.DAQ2504usb: max = 0xffff; break;
                case (int)Btype.DAQ2502lan: max = 0xffff; break;
                case (int)Btype.DAQ2502fadc: max = 0xfff; break;
                default: max = 0xffff; break;
            }
            return max;
        }

        public static double ConvertCurBinToVolt(int bindex, uint data)
        {
            double volt;
            // The board type comes from slot bindex, but the range is the single
            // MsrConfig.InputRange shared by all boards.
            volt = ConvertBinToVolt(BoardConfig.BoardType[bindex], MsrConfig.InputRange, data);
            return volt;
        }


        public static double ConvertBinToVolt(int btype, int range, uint data)
        {
            // volt starts at 0.0, so a board type or range that matches no case returns 0 V rather
            // than failing.
            double volt = 0.0, bin, binh;

            switch (btype)
            {
                case (int)Btype.DAQ2213usb:
                case (int)Btype.DAQ2214usb:
                    bin = data;
                    binh = 4096.0;
                    switch (range)
                    {
                        // Bipolar ranges map codes linearly as span × code / 4096 − span / 2. In
                        // range 0, code 2048 gives 0 V, code 0 gives −10 V and code 4095 gives
                        // about 9.995 V.
                        case 0: volt = 20.0 * bin / binh - 10.0; break;
                        case 1: volt = 10.0 * bin / binh - 5.0; break;
                        case 2: volt = 5.0 * bin / binh - 2.5; break;
                        case 3: volt = 2.0 * bin / binh - 1.0; break;
                        case 4: volt = 1.0 * bin / binh - 0.5; break;
                        case 5: volt = 0.5 * bin / binh - 0.25; break;
                        case 6: volt = 0.2 * bin / binh - 0.1; break;
                        // Ranges 7 to 13 are unipolar starting at 0 V. In range 7, code 2048 gives
                        // 5 V.
                        case 7: volt = 10.0 * bin / binh; break;
                        case 8: volt = 5.0 * bin / binh; break;
                        case 9: volt = 2.5 * bin / binh; break;
                        case 10: volt = 1.0 * bin / binh; break;
                        case 11: volt = 0.5 * bin / binh; break;
                        case 12: volt = 0.25 * bin / binh; break;
                        case 13: volt = 0.1 * bin / binh; break;
                    }
                    break;

                case (int)Btype.DAQ2502usb:
                    // Range 0 is ±1 V and every other range is 0 to 2 V. Codes 4096 and 8191 are
                    // pinned to the bottom and the top of the range. All other codes use the
                    // linear formula, so code 2048 gives 0 V in range 0 and 1 V otherwise.
                    if (range == 0)
                    {
                        if (data == 8191)
                        {
                            volt = 0.9995;
                        }
                        else if (data == 4096)
                        {
                            volt = -1.0;
                        }
                        else
                        {
                            volt = data / 4096.0 * 2.0 - 1.0;
                        }
                    }
                    else
                    {
                        if (data == 8191)
                        {
                            volt = 1.9995;
                        }
                        else if (data == 4096)
                        {
                            volt = 0.0;
                        }
                        else
                        {
                            volt = data / 4096.0 * 2.0;
                        }
                    }
                    break;

                case (int)Btype.DAQ2504usb:
                    bin = data;
                    // Same formulas as above with a 65536-code scale. In range 0, code 32768 gives
                    // 0 V.
                    binh = 65536.0;
                    switch (range)
                    {
                        case 0: volt = 20.0 * bin / binh - 10.0; break;
                        case 1: volt = 10.0 * bin / binh - 5.0; break;
                        case 2: volt = 5.0 * bin / binh - 2.5; break;
                        case 3: volt = 2.5 * bin / binh - 1.25; break;
                        // The unipolar ranges are accepted both as 4 to 6 and as 7 to 9, the same
                        // numbers ConvertVoltToBin accepts for this board.
                        case 4: case 7: volt = 10.0 * bin / binh; break;
                        case 5: case 8: volt = 5.0 * bin / binh; break;
                        case 6: case 9: volt = 2.5 * bin / binh; break;
                    }
                    break;

                case (int)Btype.DAQ2502lan:
                    bin = data;
                    binh = 65536.0;
                    // Range 0 is ±1 V and range 1 is 0 to 2 V over 65536 codes. Any other range
                    // leaves 0 V.
                    switch (range)
                    {
                        case 0: volt = 2.0 * bin / binh - 1.0; break;
                        case 1: volt = 2.0 * bin / binh; break;
                    }
                    break;

                case (int)Btype.DAQ2502fadc:
                    bin = data;
                    binh = 4096.0;
                    // This board ignores range and always maps 4096 codes onto ±2.5 V. Code 2048
                    // gives 0 V.
                    volt = 5.0 * bin / binh - 2.5;
                    break;
            }
            return volt;
        }

        public static uint ConvertVoltToBin(double volt)
        {
            // This is the inverse of ConvertBinToVolt, but it takes the board from UseBoardTop and
            // the range from MsrConfig.InputRange instead of from parameters. An unmatched board
            // or range leaves res at 0, so the result is code 0.
            int b = BoardConfig.UseBoardTop;
            int bin;
            double res = 0.0;
            double binh = 4096.0;

            switch (BoardConfig.BoardType[b])
            {
                case (int)Btype.DAQ2213usb:
                case (int)Btype.DAQ2214usb:
                    binh = 4096.0;
                    switch (MsrConfig.InputRange)
                    {
                        // For board types DAQ2213usb and DAQ2214usb in range 0, 0 V gives 4096 ×
                        // 10 / 20 = 2048. 10 V gives 4096, which the clamp below turns into 4095.
                        case 0: res = binh * (volt + 10.0) / 20.0; break;
                        case 1: res = binh * (volt + 5.0) / 10.0; break;
                        case 2: res = binh * (volt + 2.5) / 5.0; break;
                        case 3: res = binh * (volt + 1.0) / 2.0; break;
                        case 4: res = binh * (volt + 0.5) / 1.0; break;
                        case 5: res = binh * (volt + 0.25) / 0.5; break;
                        case 6: res = binh * (volt + 0.1) / 0.2; break;
                        case 7: res = binh * (volt) / 10.0; break;
                        case 8: res = binh * (volt) / 5.0; break;
                        case 9: res = binh * (volt) / 2.5; break;
                        case 10: res = binh * (volt) / 1.0; break;
                        case 11: res = binh * (volt) / 0.5; break;
                        case 12: res = binh * (volt) / 0.25; break;
                        case 13: res = binh * (volt) / 0.1; break;
                    }
                    break;

                case (int)Btype.DAQ2502usb:
                    binh = 4096.0;
                    if (MsrConfig.InputRange == 0)
                    {
                        // This inverse never produces the pinned codes 4096 and 8191 used by
                        // ConvertBinToVolt. In range 0, inputs from −1 V to +1 V map onto codes 0
                        // to 4095 after clamping.
                        res = binh * (volt + 1.0) / 2.0;
                    }
                    else
                    {
                        res = binh * (volt) / 2.0;
                    }
                    break;

                case (int)Btype.DAQ2504usb:
                    binh = 65536.0;
                    switch (MsrConfig.InputRange)
                    {
                        case 0: res = binh * (volt + 10.0) / 20.0; break;     // -10 ~ +10V
                        case 1: res = binh * (volt + 5.0) / 10.0; break;     // -5 ~ +5V
                        case 2: res = binh * (volt + 2.5) / 5.0; break;     // -2.5 ~ +2.5V
                        case 3: res = binh * (volt + 1.25) / 2.5; break;     // -1.25 ~ +1.25V

                        case 4: case 7: res = binh * (volt) / 10.0; break;     // 0 ~ +10V
                        case 5: case 8: res = binh * (volt) / 5.0; break;     // 0 ~ +5V
                        case 6: case 9: res = binh * (volt) / 2.5; break;     // 0 ~ +2.5V
                    }
                    break;

                case (int)Btype.DAQ2502lan:
                    binh = 65536.0;
                    if (MsrConfig.InputRange == 0)
                    {
                        res = binh * (volt + 1.0) / 2.0;
                    }
                    else
                    {
                        res = binh * (volt) / 2.0;
                    }
                    break;

                case (int)Btype.DAQ2502fadc:
                    binh = 4096.0;
                    // There is no range switch: ±2.5 V always maps onto 0 to 4096, so 0 V gives
                    // 2048.
                    res = binh * (volt + 2.5) / 5.0;
                    break;
            }

            // The cast truncates toward zero, so 2047.9 becomes 2047. The two checks then clamp
            // the result to 0 through binh − 1. For example, −12 V in range 0 gives −409.6, which
            // truncates to −409 and is clamped to 0.
            bin = (int)res;
            if (bin >= binh)
            {
                bin = (int)binh - 1;
            }
            if (bin < 0)
            {
                bin = 0;
            }
            return (uint)bin;
        }

        // bindexは増設ボードでの何番目か
        public static double ConvertBinToVoltBt0224(int bindex, int channel, int couple, int range, int data)
        {
            // The range selects two indices into the calibration tables. An unknown range takes
            // the Range20V values through the shared default label. For every listed range, vsel
            // here equals the att from GetInputAttGainFromRange and att here equals its gain, so
            // the two switches must change together.
            int vsel = 0;
            int att = 0;
            switch (range)
            {
                case (int)enumRange0224.Range20V:
                default:
                    vsel = 0;
                    att = 2;
                    break;
                case (int)enumRange0224.Range10V:
                    vsel = 0;
                    att = 1;
                    break;
                case (int)enumRange0224.Range4V:
                    vsel = 0;
                    att = 0;
                    break;
                case (int)enumRange0224.Range1or2V:
                    vsel = 1;
                    att = 1;
                    break;
                case (int)enumRange0224.Range200mVpp:
                    vsel = 1;
                    att = 0;
                    break;
            }

            double volt;
            // Volts are (code − calibrated offset) × calibrated volts per code. With offset 24 and
            // 0.001 V per code, code 1024 gives 1.0 V. The offset also depends on coupling, but
            // the LSB weight does not. All indices must lie within the table bounds.
            volt = ((data - TlDevice.BoardConfig.CalibOffset[bindex, channel, couple, vsel, att])
                 * TlDevice.BoardConfig.CalibLsbv[bindex, channel, vsel, att]);
            return volt;
        }

        public static double ConvertCurBinToVoltBt0224(int bindex, int channel, int data)
        {
            double volt;
            // Coupling and range are the current global settings, so every channel of every board
            // is converted with the same pair.
            int couple = TlDevice.MsrConfig.InputCouple;
            int range = TlDevice.MsrConfig.InputRange;
            volt = ConvertBinToVoltBt0224(bindex, channel, couple, range, data);
            return volt;
        }

        //***************************************************************
        // 採取クロックの割算関係
        //***************************************************************
        // 指定した採取クロックソース値に対しての割り算回路の最小と最大値とナノセカンド倍率を得る
        public static void GetDividerRange(int btype, int clksrc, out int min, out int max, out double nsec)
        {
            // Outputs start at zero, so an unlisted board type, or a DAQ2502lan source outside 0
            // to 4, returns min = max = nsec = 0. nsec is nanoseconds per divider count, and the
            // period is divider × nsec. clksrc only affects the DAQ2502lan case.
            min = 0;
            max = 0;
            nsec = 0;
            switch (btype)
            {
                case (int)Btype.DAQ2213usb:
                case (int)Btype.DAQ2214usb:
                    min = 10;
                    max = 0xffffff;
                    nsec = 1000;
                    break;
                case (int)Btype.DAQ2502usb:
                    min = 2;
                    // The largest divider, 5000, at 20 ns per count gives 100,000 ns, which is the
                    // 0.1 ms the existing note mentions.
                    max = 5000;      // 5000で0.1msec相当
                    nsec = 20;
                    break;
                case (int)Btype.DAQ2504usb:
                    min = 500;
                    max = 0x7fffffff;
                    nsec = 20;
                    break;
                case (int)Btype.DAQ2502lan:
                    // All five LAN sources allow dividers 8 to 200 and differ only in nanoseconds
                    // per count. With source 0, the range runs from 40 ns to 1000 ns.
                    switch (clksrc)
                    {
                        case 0:
                            min = 8;
                            max = 200;
                            nsec = 5;
                            break;
                        case 1:
                            min = 8;
                            max = 200;
                            nsec = 48828.125 / 1000;
                            break;
                        case 2:
                            min = 8;
                            max = 200;
                            nsec = 61035.15625 / 1000;
                            break;
                        case 3:
                            min = 8;
                            max = 200;
                            nsec = 78125.0 / 1000;
                            break;
                        case 4:
                            min = 8;
                            max = 200;
                            nsec = 5.2083333333333340 * 100;
                            break;
                    }
                    break;
                case (int)Btype.DAQ2502fadc:
                    min = 50000;
                    max = 1000000000;
                    nsec = 1;
                    break;


            }
        }

        // 指定した採取クロックソースと割算値に対しての採取周波数を得る
        public static bool GetSampFreqBt0224(int clockSource, int divValue, out double sampFreq)
        {
            // Each of sources 0 to 15 has a fixed base frequency. Any other source returns false
            // and leaves sampFreq at 0.
            double freq = 0.0;
            sampFreq = 0.0;
            switch (clockSource)
            {
                case 0:
                    freq = 512000.0;
                    break;
                case 1:
                    freq = 256000.0;
                    break;
                case 2:
                    freq = 128000.0;
                    break;
                case 3:
                    freq = 64000.0;
                    break;
                case 4:
                    freq = 400000.0;
                    break;
                case 5:
                    freq = 200000.0;
                    break;
                case 6:
                    freq = 100000.0;
                    break;
                case 7:
                    freq = 50000.0;
                    break;
                case 8:
                    freq = 352864.875;
                    break;
                case 9:
                    freq = 176432.4375;
                    break;
                case 10:
                    freq = 88216.218750;
                    break;
                case 11:
                    freq = 44108.109375;
                    break;
                case 12:
                    freq = 384000.0;
                    break;
                case 13:
                    freq = 192000.0;
                    break;
                case 14:
                    freq = 96000.0;
                    break;
                case 15:
                    freq = 48000.0;
                    break;
                default:
                    return false;
            }
            // The hardware divides by divider + 1, so divider 0 means no division. Source 0 with
            // divider 511 gives 512000 / 512 = 1000 Hz.
            double div = divValue + 1;
            freq = freq / div;

            sampFreq = freq;
            return true;
        }

        // 指定した周波数から最も一致度の高い採取クロックソースと割算値を得る
        public static bool GetClosestSampFreqBt0224(double sampFreq, out double closestFreq,
            out int clockSource, out int divValue)
        {
            // Searches every divider from Bt0224ClockIntDivValue[i, 0] to [i, 1] for each of the
            // 16 sources and keeps the candidate with the smallest absolute frequency difference.
            // The method always returns true. If every divider range is empty, all outputs stay 0.
            closestFreq = 0.0;
            clockSource = 0;
            divValue = 0; 
            int i, minv, maxv;

            int lcnt = 0;
            int newSrc = 0;
            int newDiv = 0;
            double newF = 0.0;

            double eqF = 0.0, difbef = 0.0;

            newSrc = 0;
            newDiv = 0;
            for (i = 0; i < 16; i++)
            {
                minv = TlDevice.Bt0224ClockIntDivValue[i, 0];
                maxv = TlDevice.Bt0224ClockIntDivValue[i, 1];

                for (int j = minv; j <= maxv; j++)
                {
                    GetSampFreqBt0224(i, j, out newF);

                    // The first candidate seeds the best match, so the comparison below never
                    // measures against the initial 0 difference.
                    if (lcnt == 0)
                    {
                        eqF = newF;
                        difbef = Math.Abs(newF - sampFreq);
                        newSrc = i;
                        newDiv = j;
                    }
                    else
                    {
                        double nowDif;
                        nowDif = Math.Abs(newF - sampFreq);
                        // The strict less-than keeps the earliest candidate on ties, which means
                        // the lower source number and then the lower divider.
                        if (nowDif < difbef)
                        {
                            eqF = newF;
                            difbef = nowDif;
                            newSrc = i;
                            newDiv = j;
                        }
                    }
                    // An exact match ends both loops at once. For a 1000 Hz request, source 0 with
                    // divider 511 stops the search there, as long as 511 lies inside source 0's
                    // range in the table.
                    if (difbef == 0) break;
                    lcnt++;
                }
                if (difbef == 0) break;
            }

            closestFreq = eqF;
            clockSource = newSrc;
            divValue = newDiv;

            return true;
        }

        // 範囲からアッテネータとゲインを得る
        public static bool GetInputAttGainFromRange(int range, out int att, out int gain)
        {
            // An unknown range takes the Range20V values through the default label. The method
            // always returns true.
            att = 0; gain = 0;
            switch (range)
            {
                case (int)enumRange0224.Range20V:
                default:
                    att = 0;
                    gain = 2;
                    break;
                case (int)enumRange0224.Range10V:
                    att = 0;
                    gain = 1;
                    break;
                case (int)enumRange0224.Range4V:
                    att = 0;
                    gain = 0;
                    break;
                case (int)enumRange0224.Range1or2V:
                    att = 1;
                    gain = 1;
                    break;
                case (int)enumRange0224.Range200mVpp:
                    att = 1;
                    gain = 0;
                    break;
            }
            return true;
        }




        //*********************
        // 採取周期
        //*********************
        // 採取周期値(sec)に最も近い採取間隔と採取周期値(sec)を得る
        public static bool GetDividerFromSamplingSec(int btype, int clksrc, double stime, out int divider, out double stimeout)
        {
            // Converts seconds to nanoseconds (× 1e9), divides by nanoseconds per count and rounds
            // to the nearest divider. If that divider lies within the hardware limits, the
            // achieved period is returned. Otherwise the method returns false, with divider
            // holding the rounded value and stimeout 0.
            int minv, maxv;
            double unit;

            clksrc = 0; // とりあえず0
            divider = 0;
            stimeout = 0.0;

            // With USB, an unlisted board type matches no case and the method returns true with
            // divider 0 and stimeout 0.
            if (BoardConfig.DeviceConnect == enumDeviceConnect.Usb)
            {
                switch (btype)
                {
                    case (int)Btype.DAQ2213usb:
                    case (int)Btype.DAQ2214usb:
                        //ハードウェアの制約
                        minv = 10;
                        maxv = 0xffffff;
                        unit = 1000.0;
                        double rdiv = stime * 1000 * 1000 * 1000 / unit;
                        // Math.Round uses banker's rounding by default, so a raw value of 2.5
                        // becomes 2 and 3.5 becomes 4.
                        divider = (int)Math.Round(rdiv);
                        if ((minv <= divider) && (divider <= maxv))
                        {
                            // For DAQ2213usb and DAQ2214usb, 0.001 s gives 1,000,000 ns / 1000 =
                            // divider 1000, and converting back yields exactly 0.001 s. 0.000005 s
                            // gives divider 5, which is below 10, so the method returns false.
                            stimeout = divider * unit / (1000.0 * 1000.0 * 1000.0);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case (int)Btype.DAQ2502usb:
                        //ハードウェアの制約
                        minv = 2;
                        maxv = 5000;
                        unit = 20.0;
                        rdiv = stime * 1000 * 1000 * 1000 / unit;
                        divider = (int)Math.Round(rdiv);
                        if ((minv <= divider) && (divider <= maxv))
                        {
                            stimeout = divider * unit / (1000.0 * 1000.0 * 1000.0);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case (int)Btype.DAQ2504usb:
                        //ハードウェアの制約
                        minv = 500;
                        // The upper limit is int.MaxValue, so any divider of at least 500 that
                        // fits in an int is accepted.
                        maxv = 0x7fffffff;
                        unit = 20.0;
                        rdiv = stime * 1000 * 1000 * 1000 / unit;
                        divider = (int)Math.Round(rdiv);
                        if ((minv <= divider) && (divider <= maxv))
                        {
                            stimeout = divider * unit / (1000.0 * 1000.0 * 1000.0);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case (int)Btype.DAQ2502lan:
                        switch (clksrc)
                        {
                            case 0:
                                minv = 8;
                                maxv = 200;
                                unit = 5;
                                break;
                            case 1:
                                minv = 8;
                                maxv = 200;
                                unit = 48828.125 / 1000;
                                break;
                            case 2:
                                minv = 8;
                                maxv = 200;
                                unit = 61035.15625 / 1000;
                                break;
                            case 3:
                                minv = 8;
                                maxv = 200;
                                unit = 78125.0 / 1000;
                                break;
                            case 4:
                                minv = 8;
                                maxv = 200;
                                unit = 5.2083333333333340 * 100;
                                break;
                            default:
                                minv = 8;
                                maxv = 200;
                                unit = 5.2083333333333340 * 100;
                                break;
                        }
                        // At 5 ns per count, 1 µs gives divider 200, which is just allowed. 2 µs
                        // gives 400, which is rejected.
                        rdiv = stime * 1000 * 1000 * 1000 / unit;
                        divider = (int)Math.Round(rdiv);
                        if ((minv <= divider) && (divider <= maxv))
                        {
                            stimeout = divider * unit / (1000.0 * 1000.0 * 1000.0);
                        }
                        else
                        {
                            return false;
                        }
                        break;

                    case (int)Btype.DAQ2502fadc:
                        minv = 50000;
                        maxv = 1000000000;
                        unit = 1.0;
                        rdiv = stime * 1000 * 1000 * 1000 / unit;
                        divider = (int)Math.Round(rdiv);
                        if ((minv <= divider) && (divider <= maxv))
                        {
                            stimeout = divider * unit / (1000.0 * 1000.0 * 1000.0);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                }
            }
            else
            {
                // Non-USB connections ignore btype and count in 100 ms steps with dividers 2 to
                // 65535. That covers periods from 0.2 s up to 6553.5 s. For example, 1.0 s gives
                // divider 10 and exactly 1.0 s back.
                minv = 2;
                maxv = 65535;
                unit = 100 * 1000 * 1000; //100msec
                double rdiv = stime * 1000 * 1000 * 1000 / unit;
                divider = (int)Math.Round(rdiv);
                if ((minv <= divider) && (divider <= maxv))
                {
                    stimeout = divider * unit / (1000.0 * 1000.0 * 1000.0);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public static void GetClockInfoFromDivider(int btype, int clksrc, int divider, int unittype, ref int unitmode, out double value, out string text)
        {
            // Computes the period in nanoseconds, then formats it either as a period (unittype 0)
            // or as a frequency (any other unittype). unitmode −1 asks for automatic unit
            // selection, and the chosen unit is written back through the ref parameter. unitmode 0
            // to 3 forces a unit.
            int minv, maxv;
            double klk;
            double freq;


            string temp = "";
            string tex = "";

            value = 0.0;
            text = "";

            if (btype == (int)Btype.DAQ2502fadc)
            {
                // For DAQ2502fadc the period comes from TlInterface when its library is enabled.
                // Otherwise the divider itself is used, which at 1 ns per count equals the period.
                // The code below treats either result as nanoseconds.
                if (TlInterface.DllEnabled[(int)Btype.DAQ2502fadc])
                {
                    klk = TlInterface.TUSBK02AD_IntClk(divider);
                }
                else
                {
                    klk = divider;
                }
            }
            else
            {
                // Every other board uses divider × nanoseconds per count. For example, DAQ2504usb
                // with divider 50000 gives 1,000,000 ns.
                GetDividerRange(btype, clksrc, out minv, out maxv, out klk);
                klk = klk * divider;
            }

            if (unittype == 0)
            {
                switch(unitmode)
                {
                    case -1:
                        // Thresholds are below 1000 ns for nsec, below 1e6 for usec, below 1e9 for
                        // msec, and seconds otherwise. A period of 100,000 ns becomes unitmode 1
                        // with value 100.
                        if (klk < 1000)
                        {
                            unitmode = 0;
                            value = klk;
                        }
                        else if (klk < (1000 * 1000))
                        {
                            unitmode = 1;
                            value = klk / 1000;
                        }
                        else if (klk < (1000 * 1000 * 1000))
                        {
                            unitmode = 2;
                            value = klk / (1000 * 1000);
                        }
                        else
                        {
                            unitmode = 3;
                            value = klk / (1000 * 1000 * 1000);
                        }
                        break;
                    // A forced unitmode outside −1 to 3 leaves value 0 and the unit suffix empty.
                    case 0: value = klk; break;
                    case 1: value = klk / 1000.0; break;
                    case 2: value = klk / (1000.0 * 1000.0); break;
                    case 3: value = klk / (1000.0 * 1000.0 * 1000.0); break;
                }

                switch(unitmode)
                {
                    case 0:
                        temp = "nsec";
                        break;
                    case 1:
                        temp = "usec";
                        break;
                    case 2:
                        temp = "msec";
                        break;
                    case 3:
                        temp = "sec";
                        break;
                }
                // The format always prints at least one integer digit and six decimals, so 0.04
                // becomes "0.040000".
                tex = String.Format("{0:###0.000000}", value);
            }
            else
            {
                // Frequency in Hz is 1e9 divided by the period in nanoseconds. A zero period, for
                // example from an unlisted board, gives infinity.
                freq = 1000 * 1000 * 1000 / klk;
                switch(unitmode)
                {
                    // In frequency mode unitmode means 0 = MHz, 1 = kHz and 2 = Hz, which differs
                    // from period mode. A period of 1,000,000 ns gives 1000 Hz and is printed as
                    // "1.000000kHz". Unitmode 3 is not handled here and yields value 0 with no
                    // suffix.
                    case -1:
                        if (freq >= 1000000)
                        {
                            unitmode = 0;
                            value = freq / (1000 * 1000);
                        }
                        else if (freq >= 1000)
                        {
                            unitmode = 1;
                            value = freq / 1000;
                        }
                        else
                        {
                            unitmode = 2;
                            value = freq;

                        }
                        break;
                    case 0: value = freq / (1000 * 1000); break;
                    case 1: value = freq / 1000; break;
                    case 2: value = freq; break;
                }

                switch (unitmode)
                {
                    case 0:
                        temp = "MHz";
                        break;
                    case 1:
                        temp = "kHz";
                        break;
                    case 2:
                        temp = "Hz";
                        break;
                }
                tex = String.Format("{0:###0.000000}", value);
            }
            // The result is the number text with the unit attached and no space, for example
            // "100.000000usec".
            text = tex + temp;
        }


        // avrindexからの変換
        public static int GetRealAvrNum(int avrindex)
        {
            // Maps the AVR_NUM0 to AVR_NUM8 indices onto powers of two from 1 to 256. Any other
            // index returns 1, which means no averaging.
            int num;
            switch (avrindex)
            {
                case (int)Bt0224avrNum.AVR_NUM0: num = 1; break;
                case (int)Bt0224avrNum.AVR_NUM1: num = 2; break;
                case (int)Bt0224avrNum.AVR_NUM2: num = 4; break;
                case (int)Bt0224avrNum.AVR_NUM3: num = 8; break;
                case (int)Bt0224avrNum.AVR_NUM4: num = 16; break;
                case (int)Bt0224avrNum.AVR_NUM5: num = 32; break;
                case (int)Bt0224avrNum.AVR_NUM6: num = 64; break;
                case (int)Bt0224avrNum.AVR_NUM7: num = 128; break;
                case (int)Bt0224avrNum.AVR_NUM8: num = 256; break;
                default: num = 1; break;
            }
            return num;
        }


        // デバイスチェンネルでのデフォルト値を得る
        public static void GetDefaultDeviceChannelInfo(int ch, out int unit, out double datamax, out double datamin)
        {
            // The channel number is ignored. Every channel gets unit 0 and a ±10.0 data range.
            unit = 0;
            datamax = 10.0;
            datamin = -10.0;
        }

    }
}
