/*
 * Builds the static board-type tables, the shared configuration and status records, and the load
 * and release of the native library for a sampling device layer. Initial must run first. It fills
 * BoardTypeList with seven board types at indices 0–6 and BoardTypeList2 with two types at indices
 * 0–1, sizes every per-board array in BoardConfig and MsrConfig's companion MsrStatus to eight
 * slots, applies measurement defaults, and loads the library. ClearMsrStatus later resets
 * MsrStatus in place and depends on the arrays Initial created. Terminate releases the library
 * Initial loaded. All state is static, so every caller shares one configuration.
 */
using System;
using System.Threading;

namespace Labdaq7
{
	internal partial class TlDevice
	{
		/// <summary>
		/// Initial sizes and loops over BoardTypeList and BoardTypeList2 with the literal 32 rather
		/// than this constant, so changing this value alone does not resize either table.
		/// </summary>
		public const int BD_TYPE_MAX = 32;

		/// <summary>
		/// The Range, MaxVolt and MinVolt arrays get 32 slots through a literal. The largest
		/// RangeMax set in Initial is 14, so most slots only hold filler.
		/// </summary>
		public const int BD_RANGE_MAX = 32;

		/// <summary>
		/// Each TrigType array also gets 32 slots through a literal. The largest TrigTypeMax is 9,
		/// for index 5.
		/// </summary>
		public const int BD_TRIGTYPE_MAX = 32;

		/// <summary>
		/// This matches the eight slots Initial gives every per-board array in BoardConfig and
		/// MsrStatus. Those arrays are also allocated with the literal 8.
		/// </summary>
		public const int INSTALL_BD_MAX = 8;

		public const int BD_CHANNEL_MAX = 1024;

		/// <summary>
		/// This equals ChannelMax for both BoardTypeList2 entries. It also equals the second
		/// dimension of MsrStatus.BoardChannelSampleCount.
		/// </summary>
		public const int LAN_CHANNEL_MAX = 8;

		/// <summary>
		/// The BT_* values 0–6 are direct indices into BoardTypeList. Initial fills exactly these
		/// seven entries.
		/// </summary>
		public const int BT_1612ADSM = 0;

		public const int BT_0412ADSM = 1;

		public const int BT_0212ADM2 = 2;

		public const int BT_0216ADMZ = 3;

		public const int BT_0216ADMH = 4;

		public const int BT_02ADZ = 5;

		public const int BT_0224ADM = 6;

		// BT_* の別名 (ボード種別インデックス)
		public enum Btype { DAQ2213usb = BT_1612ADSM, DAQ2214usb = BT_0412ADSM, DAQ2502usb = BT_0212ADM2, DAQ2504usb = BT_0216ADMZ, DAQ2502lan = BT_0216ADMH, DAQ2502fadc = BT_02ADZ, DAQ2224adc = BT_0224ADM }
		/// <summary>
		/// Both enums map onto the same 0–6 values, so casting either one to int gives the
		/// BoardTypeList index. For example, Btype.DAQ2502lan and enumDaqBoardInfo.TUSB0216ADMH
		/// both equal 4.
		/// </summary>
		public enum enumDaqBoardInfo { USB5521 = BT_1612ADSM, USB1210 = BT_0412ADSM, USBADM2S = BT_0212ADM2, TUSB0216ADM = BT_0216ADMZ, TUSB0216ADMH = BT_0216ADMH, TUSBK02AD = BT_02ADZ, USB0224ADM = BT_0224ADM }
		// TUSB-0224ADM のレンジ (BoardTypeList[BT_0224ADM].Range の順) と平均回数 (2^n)
		public enum enumRange0224 { Range200mVpp, Range1or2V, Range4V, Range10V, Range20V }
		/// <summary>
		/// The members run from 0 to 8. For example, AVR_NUM3 gives 2^3 = 8 averaged samples, and
		/// AVR_NUM8 gives 256.
		/// </summary>
		public enum Bt0224avrNum { AVR_NUM0, AVR_NUM1, AVR_NUM2, AVR_NUM3, AVR_NUM4, AVR_NUM5, AVR_NUM6, AVR_NUM7, AVR_NUM8 }

		/// <summary>
		/// This equals PreTriggerNumMax and TotallenMax for indices 0 and 1 in Initial.
		/// </summary>
		public const int BT_1612_MAXBUFF = 10000000;

		/// <summary>
		/// 2097152 is 2 × 1048576, which is twice the PreTriggerNumMax that Initial sets for
		/// indices 2, 4 and 5.
		/// </summary>
		public const int BT_0212_MAXBUFF = 2097152;

		/// <summary>
		/// 262144 is one above the PreTriggerNumMax of 262143 set for index 3.
		/// </summary>
		public const int BT_0216Z_MAXBUFF = 262144;

		public const int BT_0216H_MAXBUFF = 2097152;

		public const int BT_02_MAXBUFF = 2097152;

		public const int WIN_MODE = 64;

		/// <summary>
		/// Every caller shares this record. Its arrays are null until Initial allocates them, so
		/// indexing any of them earlier throws NullReferenceException.
		/// </summary>
		public static TlDevice.structBoardConfig BoardConfig;

		/// <summary>
		/// Initial assigns each default field by field, then passes the record through
		/// SetDefaultMsrConfig.
		/// </summary>
		public static TlDevice.structMsrConfig MsrConfig;

		/// <summary>
		/// The per-board arrays are allocated only at the end of Initial. ClearMsrStatus resets
		/// them without reallocating.
		/// </summary>
		public static TlDevice.structMsrStatus MsrStatus;

		/// <summary>
		/// Initial does not allocate any of the six sample buffers declared here.
		/// </summary>
		private static short[] ADBuffShort1;

		private static short[] ADBuffShort2;

		private static int[] ADBuffInt1;

		private static int[] ADBuffInt2;

		private static int[] ADBuffBt0224_1;

		private static int[] ADBuffBt0224_2;

		private static DateTime SoftTrigOnDt;

		private static Thread SamplingThread;

		private static DateTime StartDatetime;

		private static DateTime PreDatetime;

		/// <summary>
		/// Runs in a fixed order: type tables, BoardConfig, MsrConfig with SetDefaultMsrConfig,
		/// MsrStatus arrays, then the library load. It returns true whenever it reaches the end, so
		/// a failure shows up only as an exception. Each call reallocates every array, which
		/// discards any configuration or counters a previous call left.
		/// </summary>
		public static bool Initial()
		{
			// The first pass creates the four per-entry arrays. It must come before the second
			// pass, which writes into them.
			for (int i = 0; i < 32; i++)
			{
				TlDevice.BoardTypeList[i].Range = new string[32];
				TlDevice.BoardTypeList[i].MaxVolt = new double[32];
				TlDevice.BoardTypeList[i].MinVolt = new double[32];
				TlDevice.BoardTypeList[i].TrigType = new string[32];
			}
			// Resets all 32 entries. Entries 7–31 end with an empty Name and zero limits, but
			// every Range and TrigType slot still holds "±10V". Their RangeMax and TrigTypeMax of
			// 0 say that none of those slots is in use.
			for (int i = 0; i < 32; i++)
			{
				TlDevice.BoardTypeList[i].Name = "";
				TlDevice.BoardTypeList[i].ChannelMax = 0;
				TlDevice.BoardTypeList[i].Resolution = 0;
				TlDevice.BoardTypeList[i].RateMax = 0;
				TlDevice.BoardTypeList[i].RangeMax = 0;
				for (int j = 0; j < 32; j++)
				{
					TlDevice.BoardTypeList[i].Range[j] = "±10V";
					TlDevice.BoardTypeList[i].MaxVolt[j] = 10.0;
					TlDevice.BoardTypeList[i].MinVolt[j] = -10.0;
				}
				TlDevice.BoardTypeList[i].TrigTypeMax = 0;
				for (int j = 0; j < 32; j++)
				{
					// TrigType is filled with the same range label as a placeholder. Only the
					// first TrigTypeMax slots of indices 0–6 get real trigger labels below.
					TlDevice.BoardTypeList[i].TrigType[j] = "±10V";
				}
				TlDevice.BoardTypeList[i].TriggerLevelMin = 0;
				TlDevice.BoardTypeList[i].TriggerLevelMax = 0;
				TlDevice.BoardTypeList[i].TriggerHyLevelMin = 0;
				TlDevice.BoardTypeList[i].TriggerHyLevelMax = 0;
				TlDevice.BoardTypeList[i].PreTriggerNumMin = 0;
				TlDevice.BoardTypeList[i].PreTriggerNumMax = 0;
				TlDevice.BoardTypeList[i].TotallenMin = 0;
				TlDevice.BoardTypeList[i].TotallenMax = 0;
				TlDevice.BoardTypeList[i].BaseTriggerNumMin = 0;
				TlDevice.BoardTypeList[i].BaseTriggerNumMax = 0;
			}
			// Each name goes to the index given by the matching BT_* constant.
			TlDevice.BoardTypeList[0].Name = "TUSB-1612ADSM-SZ";
			TlDevice.BoardTypeList[1].Name = "TUSB-0412ADSM-SZ";
			TlDevice.BoardTypeList[2].Name = "TUSB-0212ADM2Z";
			TlDevice.BoardTypeList[3].Name = "TUSB-0216ADMZ";
			TlDevice.BoardTypeList[4].Name = "TUSB-0216ADMH";
			TlDevice.BoardTypeList[5].Name = "TUSB-K02ADZ/K02ADVZ";
			TlDevice.BoardTypeList[6].Name = "TUSB-0224ADM";
			TlDevice.BoardTypeList[0].ChannelMax = 16;
			TlDevice.BoardTypeList[1].ChannelMax = 4;
			TlDevice.BoardTypeList[2].ChannelMax = 2;
			TlDevice.BoardTypeList[3].ChannelMax = 2;
			TlDevice.BoardTypeList[4].ChannelMax = 2;
			TlDevice.BoardTypeList[5].ChannelMax = 2;
			TlDevice.BoardTypeList[6].ChannelMax = 2;
			TlDevice.BoardTypeList[0].Resolution = 12;
			TlDevice.BoardTypeList[1].Resolution = 12;
			TlDevice.BoardTypeList[2].Resolution = 12;
			TlDevice.BoardTypeList[3].Resolution = 16;
			TlDevice.BoardTypeList[4].Resolution = 16;
			TlDevice.BoardTypeList[5].Resolution = 12;
			TlDevice.BoardTypeList[6].Resolution = 24;
			TlDevice.BoardTypeList[0].RateMax = 100;
			TlDevice.BoardTypeList[1].RateMax = 100;
			TlDevice.BoardTypeList[2].RateMax = 50000;
			TlDevice.BoardTypeList[3].RateMax = 100;
			TlDevice.BoardTypeList[4].RateMax = 25000;
			TlDevice.BoardTypeList[5].RateMax = 20;
			TlDevice.BoardTypeList[6].RateMax = 256;
			// Indices 0 and 1 share one 14-entry table. Slots 0–6 are bipolar, from ±10V down to
			// ±0.1V, and slots 7–13 repeat those spans as unipolar ranges. Slot k+7 has the
			// MaxVolt of slot k with MinVolt 0; for example, slot 3 is ±1V and slot 10 is 0–1V.
			for (int i = 0; i < 2; i++)
			{
				TlDevice.BoardTypeList[i].RangeMax = 14;
				TlDevice.BoardTypeList[i].Range[0] = "±10V";
				TlDevice.BoardTypeList[i].MaxVolt[0] = 10.0;
				TlDevice.BoardTypeList[i].MinVolt[0] = -10.0;
				TlDevice.BoardTypeList[i].Range[1] = "±5V";
				TlDevice.BoardTypeList[i].MaxVolt[1] = 5.0;
				TlDevice.BoardTypeList[i].MinVolt[1] = -5.0;
				TlDevice.BoardTypeList[i].Range[2] = "±2.5V";
				TlDevice.BoardTypeList[i].MaxVolt[2] = 2.5;
				TlDevice.BoardTypeList[i].MinVolt[2] = -2.5;
				TlDevice.BoardTypeList[i].Range[3] = "±1V";
				TlDevice.BoardTypeList[i].MaxVolt[3] = 1.0;
				TlDevice.BoardTypeList[i].MinVolt[3] = -1.0;
				TlDevice.BoardTypeList[i].Range[4] = "±0.5V";
				TlDevice.BoardTypeList[i].MaxVolt[4] = 0.5;
				TlDevice.BoardTypeList[i].MinVolt[4] = -0.5;
				TlDevice.BoardTypeList[i].Range[5] = "±0.25V";
				TlDevice.BoardTypeList[i].MaxVolt[5] = 0.25;
				TlDevice.BoardTypeList[i].MinVolt[5] = -0.25;
				TlDevice.BoardTypeList[i].Range[6] = "±0.1V";
				TlDevice.BoardTypeList[i].MaxVolt[6] = 0.1;
				TlDevice.BoardTypeList[i].MinVolt[6] = -0.1;
				TlDevice.BoardTypeList[i].Range[7] = "0-10V";
				TlDevice.BoardTypeList[i].MaxVolt[7] = 10.0;
				TlDevice.BoardTypeList[i].MinVolt[7] = 0.0;
				TlDevice.BoardTypeList[i].Range[8] = "0-5V";
				TlDevice.BoardTypeList[i].MaxVolt[8] = 5.0;
				TlDevice.BoardTypeList[i].MinVolt[8] = 0.0;
				TlDevice.BoardTypeList[i].Range[9] = "0-2.5V";
				TlDevice.BoardTypeList[i].MaxVolt[9] = 2.5;
				TlDevice.BoardTypeList[i].MinVolt[9] = 0.0;
				TlDevice.BoardTypeList[i].Range[10] = "0-1V";
				TlDevice.BoardTypeList[i].MaxVolt[10] = 1.0;
				TlDevice.BoardTypeList[i].MinVolt[10] = 0.0;
				TlDevice.BoardTypeList[i].Range[11] = "0-0.5V";
				TlDevice.BoardTypeList[i].MaxVolt[11] = 0.5;
				TlDevice.BoardTypeList[i].MinVolt[11] = 0.0;
				TlDevice.BoardTypeList[i].Range[12] = "0-0.25V";
				TlDevice.BoardTypeList[i].MaxVolt[12] = 0.25;
				TlDevice.BoardTypeList[i].MinVolt[12] = 0.0;
				TlDevice.BoardTypeList[i].Range[13] = "0-0.1V";
				TlDevice.BoardTypeList[i].MaxVolt[13] = 0.1;
				TlDevice.BoardTypeList[i].MinVolt[13] = 0.0;
			}
			// Indices 2 and 4 get identical two-range tables. With RangeMax 2, Range[2] onward
			// keeps the ±10V filler.
			TlDevice.BoardTypeList[2].RangeMax = 2;
			TlDevice.BoardTypeList[2].Range[0] = "±1V";
			TlDevice.BoardTypeList[2].MaxVolt[0] = 1.0;
			TlDevice.BoardTypeList[2].MinVolt[0] = -1.0;
			TlDevice.BoardTypeList[2].Range[1] = "0-2V";
			TlDevice.BoardTypeList[2].MaxVolt[1] = 2.0;
			TlDevice.BoardTypeList[2].MinVolt[1] = 0.0;
			// Index 3 has seven ranges: four bipolar down to ±1.25V and three unipolar down to
			// 0–2.5V. There is no unipolar counterpart to ±1.25V, so slot k+4 pairs with slot k
			// only for k = 0 to 2.
			TlDevice.BoardTypeList[3].RangeMax = 7;
			TlDevice.BoardTypeList[3].Range[0] = "±10V";
			TlDevice.BoardTypeList[3].MaxVolt[0] = 10.0;
			TlDevice.BoardTypeList[3].MinVolt[0] = -10.0;
			TlDevice.BoardTypeList[3].Range[1] = "±5V";
			TlDevice.BoardTypeList[3].MaxVolt[1] = 5.0;
			TlDevice.BoardTypeList[3].MinVolt[1] = -5.0;
			TlDevice.BoardTypeList[3].Range[2] = "±2.5V";
			TlDevice.BoardTypeList[3].MaxVolt[2] = 2.5;
			TlDevice.BoardTypeList[3].MinVolt[2] = -2.5;
			TlDevice.BoardTypeList[3].Range[3] = "±1.25V";
			TlDevice.BoardTypeList[3].MaxVolt[3] = 1.25;
			TlDevice.BoardTypeList[3].MinVolt[3] = -1.25;
			TlDevice.BoardTypeList[3].Range[4] = "0-10V";
			TlDevice.BoardTypeList[3].MaxVolt[4] = 10.0;
			TlDevice.BoardTypeList[3].MinVolt[4] = 0.0;
			TlDevice.BoardTypeList[3].Range[5] = "0-5V";
			TlDevice.BoardTypeList[3].MaxVolt[5] = 5.0;
			TlDevice.BoardTypeList[3].MinVolt[5] = 0.0;
			TlDevice.BoardTypeList[3].Range[6] = "0-2.5V";
			TlDevice.BoardTypeList[3].MaxVolt[6] = 2.5;
			TlDevice.BoardTypeList[3].MinVolt[6] = 0.0;
			TlDevice.BoardTypeList[4].RangeMax = 2;
			TlDevice.BoardTypeList[4].Range[0] = "±1V";
			TlDevice.BoardTypeList[4].MaxVolt[0] = 1.0;
			TlDevice.BoardTypeList[4].MinVolt[0] = -1.0;
			TlDevice.BoardTypeList[4].Range[1] = "0-2V";
			TlDevice.BoardTypeList[4].MaxVolt[1] = 2.0;
			TlDevice.BoardTypeList[4].MinVolt[1] = 0.0;
			// Only Range[0] is valid for index 5. Range[1] through Range[31] still read "±10V"
			// from the filler pass.
			TlDevice.BoardTypeList[5].RangeMax = 1;
			TlDevice.BoardTypeList[5].Range[0] = "±2.5V";
			TlDevice.BoardTypeList[5].MaxVolt[0] = 2.5;
			TlDevice.BoardTypeList[5].MinVolt[0] = -2.5;
			// The five slots line up with enumRange0224. For example, (int)enumRange0224.Range10V
			// is 4, which selects the ±10V entry here.
			TlDevice.BoardTypeList[6].RangeMax = 5;
			TlDevice.BoardTypeList[6].Range[0] = "±0.1V";
			TlDevice.BoardTypeList[6].MaxVolt[0] = 0.1;
			TlDevice.BoardTypeList[6].MinVolt[0] = -0.1;
			TlDevice.BoardTypeList[6].Range[1] = "±0.33V";
			TlDevice.BoardTypeList[6].MaxVolt[1] = 0.33;
			TlDevice.BoardTypeList[6].MinVolt[1] = -0.33;
			TlDevice.BoardTypeList[6].Range[2] = "±1V";
			TlDevice.BoardTypeList[6].MaxVolt[2] = 1.0;
			TlDevice.BoardTypeList[6].MinVolt[2] = -1.0;
			TlDevice.BoardTypeList[6].Range[3] = "±3.3V";
			TlDevice.BoardTypeList[6].MaxVolt[3] = 3.3;
			TlDevice.BoardTypeList[6].MinVolt[3] = -3.3;
			TlDevice.BoardTypeList[6].Range[4] = "±10V";
			TlDevice.BoardTypeList[6].MaxVolt[4] = 10.0;
			TlDevice.BoardTypeList[6].MinVolt[4] = -10.0;
			// TrigTypeMax counts the labels written right after it. Indices 0 and 1 receive the
			// same six labels and the same trigger limits. 4095 is 2^12 − 1, in line with the
			// 12-bit Resolution of both.
			TlDevice.BoardTypeList[0].TrigTypeMax = 6;
			TlDevice.BoardTypeList[0].TrigType[0] = "外部デジタル入力立ち上り";
			TlDevice.BoardTypeList[0].TrigType[1] = "外部デジタル入力立ち下り";
			TlDevice.BoardTypeList[0].TrigType[2] = "指定チャンネルエッジ立ち上り";
			TlDevice.BoardTypeList[0].TrigType[3] = "指定チャンネルエッジ立ち下り";
			TlDevice.BoardTypeList[0].TrigType[4] = "指定チャンネルレベル立ち上り";
			TlDevice.BoardTypeList[0].TrigType[5] = "指定チャンネルレベル立ち下り";
			TlDevice.BoardTypeList[0].TriggerLevelMin = 1;
			TlDevice.BoardTypeList[0].TriggerLevelMax = 4095;
			TlDevice.BoardTypeList[0].TriggerHyLevelMin = 0;
			TlDevice.BoardTypeList[0].TriggerHyLevelMax = 0;
			TlDevice.BoardTypeList[0].PreTriggerNumMin = 0;
			TlDevice.BoardTypeList[0].PreTriggerNumMax = 10000000;
			// Only indices 0 and 1 get a nonzero Totallen range, 1 to 10000000. Every other type
			// leaves TotallenMin and TotallenMax at 0.
			TlDevice.BoardTypeList[0].TotallenMin = 1;
			TlDevice.BoardTypeList[0].TotallenMax = 10000000;
			TlDevice.BoardTypeList[0].BaseTriggerNumMin = 0;
			TlDevice.BoardTypeList[0].BaseTriggerNumMax = 0;
			TlDevice.BoardTypeList[1].TrigTypeMax = 6;
			TlDevice.BoardTypeList[1].TrigType[0] = "外部デジタル入力立ち上り";
			TlDevice.BoardTypeList[1].TrigType[1] = "外部デジタル入力立ち下り";
			TlDevice.BoardTypeList[1].TrigType[2] = "指定チャンネルエッジ立ち上り";
			TlDevice.BoardTypeList[1].TrigType[3] = "指定チャンネルエッジ立ち下り";
			TlDevice.BoardTypeList[1].TrigType[4] = "指定チャンネルレベル立ち上り";
			TlDevice.BoardTypeList[1].TrigType[5] = "指定チャンネルレベル立ち下り";
			TlDevice.BoardTypeList[1].TriggerLevelMin = 1;
			TlDevice.BoardTypeList[1].TriggerLevelMax = 4095;
			TlDevice.BoardTypeList[1].TriggerHyLevelMin = 0;
			TlDevice.BoardTypeList[1].TriggerHyLevelMax = 0;
			TlDevice.BoardTypeList[1].PreTriggerNumMin = 0;
			TlDevice.BoardTypeList[1].PreTriggerNumMax = 10000000;
			TlDevice.BoardTypeList[1].TotallenMin = 1;
			TlDevice.BoardTypeList[1].TotallenMax = 10000000;
			TlDevice.BoardTypeList[1].BaseTriggerNumMin = 0;
			TlDevice.BoardTypeList[1].BaseTriggerNumMax = 0;
			TlDevice.BoardTypeList[2].TrigTypeMax = 3;
			TlDevice.BoardTypeList[2].TrigType[0] = "外部トリガ入力(TTLレベル)";
			TlDevice.BoardTypeList[2].TrigType[1] = "CH1入力立ち上がり(レベル指定)";
			TlDevice.BoardTypeList[2].TrigType[2] = "CH1入力立ち下がり(レベル指定)";
			TlDevice.BoardTypeList[2].TriggerLevelMin = 1;
			// The level maximum here is 4094, one below the 4095 used for indices 0, 1 and 5, even
			// though all four have Resolution 12.
			TlDevice.BoardTypeList[2].TriggerLevelMax = 4094;
			TlDevice.BoardTypeList[2].TriggerHyLevelMin = 0;
			TlDevice.BoardTypeList[2].TriggerHyLevelMax = 205;
			TlDevice.BoardTypeList[2].PreTriggerNumMin = 0;
			TlDevice.BoardTypeList[2].PreTriggerNumMax = 1048576;
			TlDevice.BoardTypeList[2].TotallenMin = 0;
			TlDevice.BoardTypeList[2].TotallenMax = 0;
			// Only indices 2 and 4 get a nonzero BaseTriggerNum range, 1 to 1048576.
			TlDevice.BoardTypeList[2].BaseTriggerNumMin = 1;
			TlDevice.BoardTypeList[2].BaseTriggerNumMax = 1048576;
			TlDevice.BoardTypeList[3].TrigTypeMax = 3;
			TlDevice.BoardTypeList[3].TrigType[0] = "外部デジタル入力";
			TlDevice.BoardTypeList[3].TrigType[1] = "指定アナログチャネル立上り";
			TlDevice.BoardTypeList[3].TrigType[2] = "指定アナログチャネル立下り";
			TlDevice.BoardTypeList[3].TriggerLevelMin = 1;
			// Indices 3 and 4, both with Resolution 16, share the level range 1 to 65534, which is
			// 2^16 − 2. Their hysteresis maxima differ: 660 here and 3277 for index 4.
			TlDevice.BoardTypeList[3].TriggerLevelMax = 65534;
			TlDevice.BoardTypeList[3].TriggerHyLevelMin = 0;
			TlDevice.BoardTypeList[3].TriggerHyLevelMax = 660;
			TlDevice.BoardTypeList[3].PreTriggerNumMin = 0;
			TlDevice.BoardTypeList[3].PreTriggerNumMax = 262143;
			TlDevice.BoardTypeList[3].TotallenMin = 0;
			TlDevice.BoardTypeList[3].TotallenMax = 0;
			TlDevice.BoardTypeList[3].BaseTriggerNumMin = 0;
			TlDevice.BoardTypeList[3].BaseTriggerNumMax = 0;
			TlDevice.BoardTypeList[4].TrigTypeMax = 3;
			TlDevice.BoardTypeList[4].TrigType[0] = "外部トリガ入力(TTLレベル)";
			TlDevice.BoardTypeList[4].TrigType[1] = "CH1入力立ち上がり(レベル指定)";
			TlDevice.BoardTypeList[4].TrigType[2] = "CH1入力立ち下がり(レベル指定)";
			TlDevice.BoardTypeList[4].TriggerLevelMin = 1;
			TlDevice.BoardTypeList[4].TriggerLevelMax = 65534;
			TlDevice.BoardTypeList[4].TriggerHyLevelMin = 0;
			TlDevice.BoardTypeList[4].TriggerHyLevelMax = 3277;
			TlDevice.BoardTypeList[4].PreTriggerNumMin = 0;
			TlDevice.BoardTypeList[4].PreTriggerNumMax = 1048576;
			TlDevice.BoardTypeList[4].TotallenMin = 0;
			TlDevice.BoardTypeList[4].TotallenMax = 0;
			TlDevice.BoardTypeList[4].BaseTriggerNumMin = 1;
			TlDevice.BoardTypeList[4].BaseTriggerNumMax = 1048576;
			// Index 5 has the most trigger labels (nine). It is the only type whose
			// TriggerLevelMin is 0 rather than 1.
			TlDevice.BoardTypeList[5].TrigTypeMax = 9;
			TlDevice.BoardTypeList[5].TrigType[0] = "外部立ち上り";
			TlDevice.BoardTypeList[5].TrigType[1] = "外部立ち下り";
			TlDevice.BoardTypeList[5].TrigType[2] = "外部立ち上り立ち下り";
			TlDevice.BoardTypeList[5].TrigType[3] = "アナログ立ち上り";
			TlDevice.BoardTypeList[5].TrigType[4] = "アナログ立ち下り";
			TlDevice.BoardTypeList[5].TrigType[5] = "アナログレベル以上";
			TlDevice.BoardTypeList[5].TrigType[6] = "アナログレベル以下";
			TlDevice.BoardTypeList[5].TrigType[7] = "アナログ絶対値レベル内";
			TlDevice.BoardTypeList[5].TrigType[8] = "アナログ絶対値レベル外";
			TlDevice.BoardTypeList[5].TriggerLevelMin = 0;
			TlDevice.BoardTypeList[5].TriggerLevelMax = 4095;
			TlDevice.BoardTypeList[5].TriggerHyLevelMin = 0;
			TlDevice.BoardTypeList[5].TriggerHyLevelMax = 41;
			TlDevice.BoardTypeList[5].PreTriggerNumMin = 0;
			TlDevice.BoardTypeList[5].PreTriggerNumMax = 1048576;
			TlDevice.BoardTypeList[5].TotallenMin = 0;
			TlDevice.BoardTypeList[5].TotallenMax = 0;
			TlDevice.BoardTypeList[5].BaseTriggerNumMin = 0;
			TlDevice.BoardTypeList[5].BaseTriggerNumMax = 0;
			TlDevice.BoardTypeList[6].TrigTypeMax = 6;
			TlDevice.BoardTypeList[6].TrigType[0] = "アナログ信号立上り";
			TlDevice.BoardTypeList[6].TrigType[1] = "アナログ信号立下り";
			TlDevice.BoardTypeList[6].TrigType[2] = "アナログ信号指定範囲内";
			TlDevice.BoardTypeList[6].TrigType[3] = "アナログ信号指定範囲外";
			TlDevice.BoardTypeList[6].TrigType[4] = "デジタル立上り";
			TlDevice.BoardTypeList[6].TrigType[5] = "デジタル立下り";
			// The bounds are −2^23 and 2^23 − 1, the signed span of the 24-bit Resolution of index
			// 6. Hysteresis uses the same signed span, while every other type has a hysteresis
			// minimum of 0.
			TlDevice.BoardTypeList[6].TriggerLevelMin = -8388608;
			TlDevice.BoardTypeList[6].TriggerLevelMax = 8388607;
			TlDevice.BoardTypeList[6].TriggerHyLevelMin = -8388608;
			TlDevice.BoardTypeList[6].TriggerHyLevelMax = 8388607;
			TlDevice.BoardTypeList[6].PreTriggerNumMin = 0;
			TlDevice.BoardTypeList[6].PreTriggerNumMax = 1048576;
			TlDevice.BoardTypeList[6].TotallenMin = 0;
			TlDevice.BoardTypeList[6].TotallenMax = 0;
			TlDevice.BoardTypeList[6].BaseTriggerNumMin = 0;
			TlDevice.BoardTypeList[6].BaseTriggerNumMax = 0;
			// BoardTypeList2 goes through the same allocate-then-reset passes as BoardTypeList.
			// Allocation must come first for the same reason.
			for (int i = 0; i < 32; i++)
			{
				TlDevice.BoardTypeList2[i].Range = new string[32];
				TlDevice.BoardTypeList2[i].MaxVolt = new double[32];
				TlDevice.BoardTypeList2[i].MinVolt = new double[32];
				TlDevice.BoardTypeList2[i].TrigType = new string[32];
			}
			for (int i = 0; i < 32; i++)
			{
				TlDevice.BoardTypeList2[i].Name = "";
				TlDevice.BoardTypeList2[i].ChannelMax = 0;
				TlDevice.BoardTypeList2[i].Resolution = 0;
				TlDevice.BoardTypeList2[i].RateMax = 0;
				TlDevice.BoardTypeList2[i].RangeMax = 0;
				for (int j = 0; j < 32; j++)
				{
					TlDevice.BoardTypeList2[i].Range[j] = "±10V";
					TlDevice.BoardTypeList2[i].MaxVolt[j] = 10.0;
					TlDevice.BoardTypeList2[i].MinVolt[j] = -10.0;
				}
				TlDevice.BoardTypeList2[i].TrigTypeMax = 0;
				for (int j = 0; j < 32; j++)
				{
					TlDevice.BoardTypeList2[i].TrigType[j] = "±10V";
				}
				TlDevice.BoardTypeList2[i].TriggerLevelMin = 0;
				TlDevice.BoardTypeList2[i].TriggerLevelMax = 0;
				TlDevice.BoardTypeList2[i].TriggerHyLevelMin = 0;
				TlDevice.BoardTypeList2[i].TriggerHyLevelMax = 0;
				TlDevice.BoardTypeList2[i].PreTriggerNumMin = 0;
				TlDevice.BoardTypeList2[i].PreTriggerNumMax = 0;
				TlDevice.BoardTypeList2[i].TotallenMin = 0;
				TlDevice.BoardTypeList2[i].TotallenMax = 0;
				TlDevice.BoardTypeList2[i].BaseTriggerNumMin = 0;
				TlDevice.BoardTypeList2[i].BaseTriggerNumMax = 0;
			}
			// Only entries 0 and 1 of the second table are filled. Their Resolution, RateMax and
			// TrigTypeMax stay 0, and their TrigType slots hold only the filler.
			TlDevice.BoardTypeList2[0].Name = "TLAN-08VMA";
			TlDevice.BoardTypeList2[1].Name = "TLAN-08VMD";
			TlDevice.BoardTypeList2[0].ChannelMax = 8;
			TlDevice.BoardTypeList2[1].ChannelMax = 8;
			// Both entries of the second table have four unipolar ranges with MinVolt 0. They are
			// listed by rising span, from 1V to 10V, whereas the BoardTypeList tables list spans
			// in falling order.
			TlDevice.BoardTypeList2[0].RangeMax = 4;
			TlDevice.BoardTypeList2[0].Range[0] = "1V";
			TlDevice.BoardTypeList2[0].MaxVolt[0] = 1.0;
			TlDevice.BoardTypeList2[0].MinVolt[0] = 0.0;
			TlDevice.BoardTypeList2[0].Range[1] = "2.5V";
			TlDevice.BoardTypeList2[0].MaxVolt[1] = 2.5;
			TlDevice.BoardTypeList2[0].MinVolt[1] = 0.0;
			TlDevice.BoardTypeList2[0].Range[2] = "5V";
			TlDevice.BoardTypeList2[0].MaxVolt[2] = 5.0;
			TlDevice.BoardTypeList2[0].MinVolt[2] = 0.0;
			TlDevice.BoardTypeList2[0].Range[3] = "10V";
			TlDevice.BoardTypeList2[0].MaxVolt[3] = 10.0;
			TlDevice.BoardTypeList2[0].MinVolt[3] = 0.0;
			TlDevice.BoardTypeList2[1].RangeMax = 4;
			TlDevice.BoardTypeList2[1].Range[0] = "1V";
			TlDevice.BoardTypeList2[1].MaxVolt[0] = 1.0;
			TlDevice.BoardTypeList2[1].MinVolt[0] = 0.0;
			TlDevice.BoardTypeList2[1].Range[1] = "2.5V";
			TlDevice.BoardTypeList2[1].MaxVolt[1] = 2.5;
			TlDevice.BoardTypeList2[1].MinVolt[1] = 0.0;
			TlDevice.BoardTypeList2[1].Range[2] = "5V";
			TlDevice.BoardTypeList2[1].MaxVolt[2] = 5.0;
			TlDevice.BoardTypeList2[1].MinVolt[2] = 0.0;
			TlDevice.BoardTypeList2[1].Range[3] = "10V";
			TlDevice.BoardTypeList2[1].MaxVolt[3] = 10.0;
			TlDevice.BoardTypeList2[1].MinVolt[3] = 0.0;
			TlDevice.BoardConfig.DeviceConnect = TlDevice.enumDeviceConnect.Usb;
			TlDevice.BoardConfig.SyncMode = DaqControl.enumSyncMode.Normal;
			// Every per-board array has eight slots. CalibOffset is five-dimensional and CalibLsbv
			// four-dimensional, and the loops below clear them per slot.
			TlDevice.BoardConfig.BoardType = new int[8];
			TlDevice.BoardConfig.DeviceID = new short[8];
			TlDevice.BoardConfig.DeviceSerial = new string[8];
			TlDevice.BoardConfig.DeviceMode = new int[8];
			TlDevice.BoardConfig.ChannelStart = new int[8];
			TlDevice.BoardConfig.ChannelEnd = new int[8];
			TlDevice.BoardConfig.ChannelLen = new int[8];
			TlDevice.BoardConfig.OpenedID = new short[8];
			TlDevice.BoardConfig.InputCouple = new int[8, 2];
			TlDevice.BoardConfig.InputAtt = new int[8, 2];
			TlDevice.BoardConfig.InputGain = new int[8, 2];
			TlDevice.BoardConfig.CalibOffset = new int[8, 2, 2, 2, 3];
			TlDevice.BoardConfig.CalibLsbv = new double[8, 2, 2, 3];
			TlDevice.BoardConfig.BoardType2 = new int[8];
			TlDevice.BoardConfig.IpAddress = new string[8];
			TlDevice.BoardConfig.PortNumber = new int[8];
			TlDevice.BoardConfig.ChannelStart2 = new int[8];
			TlDevice.BoardConfig.ChannelEnd2 = new int[8];
			TlDevice.BoardConfig.ChannelLen2 = new int[8];
			TlDevice.BoardConfig.OpenedLan = new bool[8];
			// ChannelNum and SampleNum are zeroed here and overwritten with 16 and 1000 after the
			// slot loops. UseBoardTop is set to 0 both here and again below.
			TlDevice.BoardConfig.UseBoardNum = 0;
			TlDevice.BoardConfig.UseBoardTop = 0;
			TlDevice.BoardConfig.ChannelNum = 0;
			TlDevice.BoardConfig.SampleNum = 0;
			// BoardType, DeviceID and OpenedID start at −1, outside the 0–6 range of BT_* indices,
			// so an untouched slot never reads as board type 0.
			for (int i = 0; i < 8; i++)
			{
				TlDevice.BoardConfig.BoardType[i] = -1;
				TlDevice.BoardConfig.DeviceID[i] = -1;
				TlDevice.BoardConfig.ChannelStart[i] = 0;
				TlDevice.BoardConfig.ChannelEnd[i] = 0;
				TlDevice.BoardConfig.ChannelLen[i] = 0;
				TlDevice.BoardConfig.OpenedID[i] = -1;
				TlDevice.BoardConfig.DeviceSerial[i] = "";
				TlDevice.BoardConfig.DeviceMode[i] = 0;
				for (int j = 0; j < 2; j++)
				{
					TlDevice.BoardConfig.InputCouple[i, j] = 0;
					TlDevice.BoardConfig.InputAtt[i, j] = 0;
					TlDevice.BoardConfig.InputGain[i, j] = 0;
					for (int k = 0; k < 2; k++)
					{
						for (int l = 0; l < 2; l++)
						{
							for (int m = 0; m < 3; m++)
							{
								TlDevice.BoardConfig.CalibOffset[i, j, k, l, m] = 0;
							}
							TlDevice.BoardConfig.CalibLsbv[i, j, k, l] = 0.0;
						}
					}
				}
			}
			// The second set of slots is reset separately. BoardType2 starts at −1, and OpenedLan
			// starts at false for all eight slots.
			for (int i = 0; i < 8; i++)
			{
				TlDevice.BoardConfig.BoardType2[i] = -1;
				TlDevice.BoardConfig.IpAddress[i] = "";
				TlDevice.BoardConfig.PortNumber[i] = 0;
				TlDevice.BoardConfig.ChannelStart2[i] = 0;
				TlDevice.BoardConfig.ChannelEnd2[i] = 0;
				TlDevice.BoardConfig.ChannelLen2[i] = 0;
				TlDevice.BoardConfig.OpenedLan[i] = false;
			}
			// Only slot 0 gets a channel span. ChannelEnd equals ChannelStart + ChannelLen (0 + 16
			// = 16), and 16 is the ChannelMax of index 0. The second set follows the same rule
			// with 0 + 8 = 8, which equals LAN_CHANNEL_MAX. All other slots keep 0, 0, 0.
			TlDevice.BoardConfig.UseBoardTop = 0;
			TlDevice.BoardConfig.ChannelNum = 16;
			TlDevice.BoardConfig.SampleNum = 1000;
			TlDevice.BoardConfig.ChannelStart[0] = 0;
			TlDevice.BoardConfig.ChannelEnd[0] = 16;
			TlDevice.BoardConfig.ChannelLen[0] = 16;
			TlDevice.BoardConfig.ChannelStart2[0] = 0;
			TlDevice.BoardConfig.ChannelEnd2[0] = 8;
			TlDevice.BoardConfig.ChannelLen2[0] = 8;
			TlDevice.MsrConfig.MsrBaseMode = TlDevice.enumMsrBaseMode.Normal;
			TlDevice.MsrConfig.MsrBaseTriggerDataNum = 1000;
			TlDevice.MsrConfig.MsrMode = TlDevice.enumMsrMode.Single;
			TlDevice.MsrConfig.RepeatWaitSec = 5;
			TlDevice.MsrConfig.IntervalCycle = 6;
			TlDevice.MsrConfig.StartMode = TlDevice.enumStartMode.Immediate;
			TlDevice.MsrConfig.DataBufferSize = 1000;
			TlDevice.MsrConfig.DataReadSize = 10;
			TlDevice.MsrConfig.InputRange = 0;
			TlDevice.MsrConfig.InputCouple = 0;
			TlDevice.MsrConfig.InputAtt = 0;
			TlDevice.MsrConfig.InputGain = 0;
			TlDevice.MsrConfig.SamplingClockMode = 0;
			TlDevice.MsrConfig.SamplingClockSource = 0;
			TlDevice.MsrConfig.SamplingClockDivider = 1000;
			TlDevice.MsrConfig.Ch2ClockPhase = 0;
			TlDevice.MsrConfig.AverageNum = 0;
			TlDevice.MsrConfig.FilterMode = 0;
			TlDevice.MsrConfig.SamplingClockValue = 1.0;
			TlDevice.MsrConfig.SamplingClockUnit = 1;
			TlDevice.MsrConfig.SamplingClockSecValue = 0.001;
			TlDevice.MsrConfig.TriggerSource = 0;
			TlDevice.MsrConfig.TriggerChannel = 0;
			TlDevice.MsrConfig.TriggerLevel = 0;
			TlDevice.MsrConfig.TriggerHyLevel = 0;
			TlDevice.MsrConfig.TriggerUpperLimit = 0;
			TlDevice.MsrConfig.TriggerLowerLimit = 0;
			TlDevice.MsrConfig.PreTriggerNum = 0;
			TlDevice.MsrConfig.LowSpeedIntervalSec = 10;
			TlDevice.MsrConfig.LowSpeedSamplingNumber = 6;
			// This runs after every MsrConfig assignment above and after UseBoardTop is fixed at
			// 0. Any field it writes replaces the value set here, and it is handed board slot 0.
			TlDevice.SetDefaultMsrConfig(TlDevice.BoardConfig.UseBoardTop);
			// These arrays are created only here; ClearMsrStatus indexes them without allocating.
			// BoardChannelSampleCount is 8×8, so its channel dimension follows LAN_CHANNEL_MAX and
			// not BD_CHANNEL_MAX. Initial leaves the scalar status fields at their defaults.
			TlDevice.MsrStatus.BoardStatus = new TlDevice.enumMsrStatus[8];
			TlDevice.MsrStatus.BoardDataStatus = new TlDevice.enumMsrStatus[8];
			TlDevice.MsrStatus.BoardSampleCount = new int[8];
			TlDevice.MsrStatus.BoardChannelSampleCount = new int[8, 8];
			TlDevice.MsrStatus.BoardPreTrigSampleCount = new int[8];
			TlDevice.MsrStatus.BoardPreTrigOnCount = new int[8];
			TlDevice.MsrStatus.BoardPreTrigOn = new bool[8];
			// The library is loaded last, after all tables and defaults are in place. Terminate's
			// FreeLib is the matching release.
			TlInterface.LoadLib();
			return true;
		}

		/// <summary>
		/// Releases only the library Initial loaded. The static tables, BoardConfig, MsrConfig and
		/// MsrStatus stay as they are.
		/// </summary>
		public static void Terminate()
		{
			TlInterface.FreeLib();
		}

		/// <summary>
		/// Resets the overall status, error fields, sample count and pause flag, then every
		/// per-board entry, in place. It needs Initial to have run first, or the first BoardStatus
		/// write throws NullReferenceException. The nested loop clears 8 × 8 = 64 channel counters.
		/// </summary>
		public static void ClearMsrStatus()
		{
			TlDevice.MsrStatus.status = TlDevice.enumMsrStatus.Idle;
			TlDevice.MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.None;
			TlDevice.MsrStatus.ErrorMessage = "";
			TlDevice.MsrStatus.SampleCount = 0;
			TlDevice.MsrStatus.PauseOn = false;
			for (int i = 0; i < 8; i++)
			{
				TlDevice.MsrStatus.BoardStatus[i] = TlDevice.enumMsrStatus.Idle;
				TlDevice.MsrStatus.BoardDataStatus[i] = TlDevice.enumMsrStatus.Idle;
				TlDevice.MsrStatus.BoardSampleCount[i] = 0;
				for (int j = 0; j < 8; j++)
				{
					TlDevice.MsrStatus.BoardChannelSampleCount[i, j] = 0;
				}
				TlDevice.MsrStatus.BoardPreTrigSampleCount[i] = 0;
				TlDevice.MsrStatus.BoardPreTrigOnCount[i] = 0;
				TlDevice.MsrStatus.BoardPreTrigOn[i] = false;
			}
		}
	}
}
