/*
 * Prepares fixed acquisition settings for one device setup, and swaps the main window's graph
 * panel layout in and out for each instrument model. SetTlDeviceCustomModel06 fills
 * TlDevice.BoardConfig and TlDevice.MsrConfig with shared defaults, then picks clock, input and
 * trigger values by the board type in slot 0. ChangeDatasetMainWindowView routes on ModelNumber to
 * a per-model method that copies dataset 0's current panel counts and rectangles into its Buff
 * fields, then writes a fixed layout. BackupDatasetMainWindowView routes the same way to methods
 * that copy the Buff fields back into the live fields. A restore therefore returns the earlier
 * layout only if a Change call ran first.
 */
using System;
using System.Windows.Forms; 

namespace Labdaq7
{
	partial class clsComBase
	{
// === TlDevice Start ===
// *** SetTlDeviceCustomModel06 ***
		public static void SetTlDeviceCustomModel06()
		{
			// The board type in slot 0 picks the switch branch below and is the index into
			// BoardTypeList for the trigger minimums. It must be a valid index into that list
			// before the trigger lines run.
			int BoardNo = TlDevice.BoardConfig.BoardType[0]; 

			// The channel count, the end channel and the length of block 0 all use the same
			// maximum, so block 0 covers every channel from 0 up to TOTAL_SUB_PANEL_MAX.
			TlDevice.BoardConfig.ChannelNum = TOTAL_SUB_PANEL_MAX;
			TlDevice.BoardConfig.ChannelStart[0] = 0;
			TlDevice.BoardConfig.ChannelEnd[0] = TOTAL_SUB_PANEL_MAX;
			TlDevice.BoardConfig.ChannelLen[0] = TOTAL_SUB_PANEL_MAX;
			// The sample count, the base trigger data count and the buffer size are all set to
			// 10000, so one full acquisition fills the buffer exactly.
			TlDevice.BoardConfig.SampleNum = 10000;

			// These settings apply to every board type and no case below changes them: normal base
			// mode, a single measurement, immediate start, a 5 second repeat wait and an interval
			// cycle of 6.
			TlDevice.MsrConfig.MsrBaseMode = TlDevice.enumMsrBaseMode.Normal;
			TlDevice.MsrConfig.MsrBaseTriggerDataNum = 10000;
			TlDevice.MsrConfig.MsrMode = TlDevice.enumMsrMode.Single;
			TlDevice.MsrConfig.RepeatWaitSec = 5;
			TlDevice.MsrConfig.IntervalCycle = 6;
			TlDevice.MsrConfig.StartMode = TlDevice.enumStartMode.Immediate;

			// The read size is a hundredth of the buffer size: 10000 / 100 = 100 reads would cover
			// the whole buffer.
			TlDevice.MsrConfig.DataBufferSize = 10000;
			TlDevice.MsrConfig.DataReadSize = 100;

			// These defaults apply before the switch. Board type 6 later replaces InputRange with
			// 4, sets TriggerLevel and TriggerHyLevel to 0, and so overrides the per-board
			// minimums read here.
			TlDevice.MsrConfig.InputRange = 0;
			// Starts the trigger level, hysteresis and pretrigger count at the lowest values
			// allowed for this board type.
			TlDevice.MsrConfig.TriggerLevel = TlDevice.BoardTypeList[BoardNo].TriggerLevelMin;
			TlDevice.MsrConfig.TriggerHyLevel  = TlDevice.BoardTypeList[BoardNo].TriggerHyLevelMin;
			TlDevice.MsrConfig.PreTriggerNum = TlDevice.BoardTypeList[BoardNo].PreTriggerNumMin;

			// A board type with no matching case keeps only the shared settings above, and its
			// clock fields keep whatever values they held before.
			switch(BoardNo) {
				case 0: //DPO7104
					TlDevice.MsrConfig.SamplingClockMode = 0; //Internal
					TlDevice.MsrConfig.SamplingClockSource = 0; //CH1
					TlDevice.MsrConfig.SamplingClockDivider = 1000;
					TlDevice.MsrConfig.Ch2ClockPhase = 0; //0Deg
					TlDevice.MsrConfig.AverageNum = 0; //Off

		 			// In each oscilloscope case, SamplingClockSecValue must equal
		 			// SamplingClockValue in the chosen unit, where unit 1 is ms and unit 0 is us.
		 			// Here 1 ms gives 0.001 s. A change to one of the three fields needs the other
		 			// two updated to match.
		 			TlDevice.MsrConfig.SamplingClockValue = 1;
					TlDevice.MsrConfig.SamplingClockUnit = 1; //ms
					TlDevice.MsrConfig.SamplingClockSecValue = 0.001;
					break;
				case 1: //DPO7254
					TlDevice.MsrConfig.SamplingClockMode = 0; //Internal
					TlDevice.MsrConfig.SamplingClockSource = 0; //CH1
					TlDevice.MsrConfig.SamplingClockDivider = 1000;
					TlDevice.MsrConfig.Ch2ClockPhase = 0; //0Deg
					TlDevice.MsrConfig.AverageNum = 0; //Off

		 			TlDevice.MsrConfig.SamplingClockValue = 1;
					TlDevice.MsrConfig.SamplingClockUnit = 1; //ms
					TlDevice.MsrConfig.SamplingClockSecValue = 0.001;
					break;
				case 2: //DPO7000C
					TlDevice.MsrConfig.SamplingClockMode = 0; //Internal
					TlDevice.MsrConfig.SamplingClockSource = 0; //CH1
					// This board uses a divider of 5000 rather than 1000, and it sets a 100 us
					// period: 100 x 0.000001 = 0.0001 s.
					TlDevice.MsrConfig.SamplingClockDivider = 5000;
					TlDevice.MsrConfig.Ch2ClockPhase = 0; //0Deg
					TlDevice.MsrConfig.AverageNum = 0; //Off

		 			TlDevice.MsrConfig.SamplingClockValue = 100;
					TlDevice.MsrConfig.SamplingClockUnit = 0; //us
					TlDevice.MsrConfig.SamplingClockSecValue = 0.0001;
					break;
				case 3: //DPO70000D
					TlDevice.MsrConfig.SamplingClockMode = 0; //Internal
					TlDevice.MsrConfig.SamplingClockSource = 0; //CH1
					// The divider grows to 50000 here, yet the period stays at 1 ms = 0.001 s, as
					// in cases 0 and 1.
					TlDevice.MsrConfig.SamplingClockDivider = 50000;
					TlDevice.MsrConfig.Ch2ClockPhase = 0; //0Deg
					TlDevice.MsrConfig.AverageNum = 0; //Off

		 			TlDevice.MsrConfig.SamplingClockValue = 1;
					TlDevice.MsrConfig.SamplingClockUnit = 1; //ms
					TlDevice.MsrConfig.SamplingClockSecValue = 0.001;
					break;
				case 4: //DPO70000SX
					TlDevice.MsrConfig.SamplingClockMode = 0; //Internal
					TlDevice.MsrConfig.SamplingClockSource = 0; //CH1
					// Here the divider is only 8 and the period is the shortest in the switch:
					// 0.04 us = 0.04 x 0.000001 = 0.00000004 s.
					TlDevice.MsrConfig.SamplingClockDivider = 8;
					TlDevice.MsrConfig.Ch2ClockPhase = 0; //0Deg
					TlDevice.MsrConfig.AverageNum = 0; //Off

		 			TlDevice.MsrConfig.SamplingClockValue = 0.04;
					TlDevice.MsrConfig.SamplingClockUnit = 0; //us
					TlDevice.MsrConfig.SamplingClockSecValue = 0.00000004;
					break;
				case 5: //MSO70000DX
					TlDevice.MsrConfig.SamplingClockMode = 0; //Internal
					TlDevice.MsrConfig.SamplingClockSource = 0; //CH1
					// The largest divider in the switch, 1000000, is paired with the same 1 ms
					// period as cases 0, 1 and 3.
					TlDevice.MsrConfig.SamplingClockDivider = 1000000;
					TlDevice.MsrConfig.Ch2ClockPhase = 0; //0Deg
					TlDevice.MsrConfig.AverageNum = 0; //Off

		 			TlDevice.MsrConfig.SamplingClockValue = 1;
					TlDevice.MsrConfig.SamplingClockUnit = 1; //ms
					TlDevice.MsrConfig.SamplingClockSecValue = 0.001;
					break;
				case 6: //M8020
					// Board type 6 sets the range first because the next call derives the
					// attenuation and gain from it. A change to the range value must stay ahead of
					// that call.
					TlDevice.MsrConfig.InputRange = 4;
					TlDevice.MsrConfig.InputCouple = 0;
					TlDevice.MsrConfig.FilterMode = 0;
					int InputAtt, InputGain;
					// Turns range 4 into separate attenuation and gain settings through TlDevice
					// and stores them in MsrConfig.
					TlDevice.GetInputAttGainFromRange(TlDevice.MsrConfig.InputRange, out InputAtt, out InputGain);
					TlDevice.MsrConfig.InputAtt = InputAtt;
					TlDevice.MsrConfig.InputGain = InputGain;
					TlDevice.MsrConfig.SamplingClockMode = 0; //Internal
					double SampFreqHz;
					int SampClockSource, SampClockDivider;
					// Asks TlDevice for the supported sampling setting closest to the requested
					// value of 1000. It returns the actual frequency in Hz plus the clock source
					// and divider that produce it, so nothing here hard-codes a divider for this
					// board.
					TlDevice.GetClosestSampFreqBt0224(1000, out SampFreqHz, out SampClockSource, out SampClockDivider);

					// The period comes from the frequency actually returned, not from the
					// requested one. For example, a returned 1000 Hz gives 1/1000 = 0.001 s.
					// SamplingClockValue and SamplingClockUnit are not set in this case.
					TlDevice.MsrConfig.SamplingClockSecValue = 1/SampFreqHz;
					TlDevice.MsrConfig.SamplingClockSource = SampClockSource;
					TlDevice.MsrConfig.SamplingClockDivider = SampClockDivider;

					// Clears the trigger source, channel, level, hysteresis and both limits to 0,
					// replacing the per-board minimums set before the switch.
					TlDevice.MsrConfig.TriggerSource = 0;
					TlDevice.MsrConfig.TriggerChannel = 0;
					TlDevice.MsrConfig.TriggerLevel = 0;
					TlDevice.MsrConfig.TriggerHyLevel = 0;
					TlDevice.MsrConfig.TriggerUpperLimit = 0;
					TlDevice.MsrConfig.TriggerLowerLimit = 0;

					break;
			}
		}

// *** ChangeDatasetMainWindowView ***
		public static void ChangeDatasetMainWindowView(int dsHandle)
		{
			// Routes to the layout method for the current instrument model. Each model method
			// shown handles only dataset handle 0; any other handle leaves the layout and its
			// buffer unchanged.
			switch(ModelNumber) {
				// Model 1 is also the fallback, so a ModelNumber outside 1 to 7 gets the two-panel
				// layout of model 1.
				case 1: default: ChangeDatasetMainWindowViewModel01(dsHandle); break;
				case 2: ChangeDatasetMainWindowViewModel02(dsHandle); break;
				case 3: ChangeDatasetMainWindowViewModel03(dsHandle); break;
				case 4: ChangeDatasetMainWindowViewModel04(dsHandle); break;
				case 5: ChangeDatasetMainWindowViewModel05(dsHandle); break;
				case 6: ChangeDatasetMainWindowViewModel06(dsHandle); break;
				case 7: ChangeDatasetMainWindowViewModel07(dsHandle); break;
			}
		}

// === TlDevice === 
		public static void ChangeDatasetMainWindowViewModel01(int dsHandle)
		{
			// Only dataset 0 has a layout for this model; other handles fall through the switch
			// with no change.
			switch(dsHandle) {
				case 0: //Panel1
					// Saves the live panel counts and rectangles into the Buff fields before they
					// are overwritten, so the restore method can put them back. A second call
					// before a restore would replace this saved copy with the fixed layout written
					// below.
					clsDataset.Datasets[dsHandle].BuffGPanelNum = clsDataset.Datasets[dsHandle].GPanelNum;
					clsDataset.Datasets[dsHandle].BuffGPanelNum2 = clsDataset.Datasets[dsHandle].GPanelNum2;
					// Copies only as many entries as the saved count, so Buff slots at or past
					// that count keep older values. Each count must not exceed the length of its
					// arrays.
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop[i] = clsDataset.Datasets[dsHandle].GPanelTop[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft[i] = clsDataset.Datasets[dsHandle].GPanelLeft[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth[i] = clsDataset.Datasets[dsHandle].GPanelWidth[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight[i] = clsDataset.Datasets[dsHandle].GPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop2[i] = clsDataset.Datasets[dsHandle].GPanelTop2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i] = clsDataset.Datasets[dsHandle].GPanelLeft2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i] = clsDataset.Datasets[dsHandle].GPanelWidth2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i] = clsDataset.Datasets[dsHandle].GPanelHeight2[i];
					}
					// Two main panels side by side with no secondary panel. The first spans left 0
					// and width 50; the second starts at left 50 = 0 + 50, so together they cover
					// 0 to 100 across and 0 to 100 down.
					clsDataset.Datasets[dsHandle].GPanelNum = 2;
					clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
					clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth[0] = 50;
					clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelTop[1] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft[1] = 50;
					clsDataset.Datasets[dsHandle].GPanelWidth[1] = 50;
					clsDataset.Datasets[dsHandle].GPanelHeight[1] = 100;
					// Secondary panel 0 is zeroed even though GPanelNum2 is 0, so no stale
					// rectangle remains in that slot.
					clsDataset.Datasets[dsHandle].GPanelTop2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelHeight2[0] = 0;
					break;
			}
		}

// === HP-Agilent34970A  ===
		public static void ChangeDatasetMainWindowViewModel02(int dsHandle)
		{
			// Saves the current layout into the Buff fields in the same way as model 1, then sets
			// a single main panel covering the full 100 by 100 area with no secondary panel.
			switch(dsHandle) {
				case 0: //Panel1
					clsDataset.Datasets[dsHandle].BuffGPanelNum = clsDataset.Datasets[dsHandle].GPanelNum;
					clsDataset.Datasets[dsHandle].BuffGPanelNum2 = clsDataset.Datasets[dsHandle].GPanelNum2;
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop[i] = clsDataset.Datasets[dsHandle].GPanelTop[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft[i] = clsDataset.Datasets[dsHandle].GPanelLeft[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth[i] = clsDataset.Datasets[dsHandle].GPanelWidth[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight[i] = clsDataset.Datasets[dsHandle].GPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop2[i] = clsDataset.Datasets[dsHandle].GPanelTop2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i] = clsDataset.Datasets[dsHandle].GPanelLeft2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i] = clsDataset.Datasets[dsHandle].GPanelWidth2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i] = clsDataset.Datasets[dsHandle].GPanelHeight2[i];
					}
					// One panel at left 0 and top 0 with width and height 100 fills the whole area
					// that model 1 splits into two halves.
					clsDataset.Datasets[dsHandle].GPanelNum = 1;
					clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
					clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelTop2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelHeight2[0] = 0;
					break;
			}
		}

// === CBI ELECTRONICS SCD-5000B  ===
		public static void ChangeDatasetMainWindowViewModel04(int dsHandle)
		{
			// Follows the same save-then-overwrite steps as model 2 and ends with the same single
			// full-area panel on dataset 0.
			switch(dsHandle) {
				case 0: //Panel1
					clsDataset.Datasets[dsHandle].BuffGPanelNum = clsDataset.Datasets[dsHandle].GPanelNum;
					clsDataset.Datasets[dsHandle].BuffGPanelNum2 = clsDataset.Datasets[dsHandle].GPanelNum2;
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop[i] = clsDataset.Datasets[dsHandle].GPanelTop[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft[i] = clsDataset.Datasets[dsHandle].GPanelLeft[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth[i] = clsDataset.Datasets[dsHandle].GPanelWidth[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight[i] = clsDataset.Datasets[dsHandle].GPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop2[i] = clsDataset.Datasets[dsHandle].GPanelTop2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i] = clsDataset.Datasets[dsHandle].GPanelLeft2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i] = clsDataset.Datasets[dsHandle].GPanelWidth2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i] = clsDataset.Datasets[dsHandle].GPanelHeight2[i];
					}
					clsDataset.Datasets[dsHandle].GPanelNum = 1;
					clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
					clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelTop2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelHeight2[0] = 0;
					break;
			}
		}

// === M8020  ===
		public static void ChangeDatasetMainWindowViewModel06(int dsHandle)
		{
			// Saves and overwrites dataset 0's layout exactly as models 2 and 4 do: one full 100
			// by 100 panel and a zeroed secondary panel.
			switch(dsHandle) {
				case 0: //Panel1
					clsDataset.Datasets[dsHandle].BuffGPanelNum = clsDataset.Datasets[dsHandle].GPanelNum;
					clsDataset.Datasets[dsHandle].BuffGPanelNum2 = clsDataset.Datasets[dsHandle].GPanelNum2;
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop[i] = clsDataset.Datasets[dsHandle].GPanelTop[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft[i] = clsDataset.Datasets[dsHandle].GPanelLeft[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth[i] = clsDataset.Datasets[dsHandle].GPanelWidth[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight[i] = clsDataset.Datasets[dsHandle].GPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop2[i] = clsDataset.Datasets[dsHandle].GPanelTop2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i] = clsDataset.Datasets[dsHandle].GPanelLeft2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i] = clsDataset.Datasets[dsHandle].GPanelWidth2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i] = clsDataset.Datasets[dsHandle].GPanelHeight2[i];
					}
					clsDataset.Datasets[dsHandle].GPanelNum = 1;
					clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
					clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelTop2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelHeight2[0] = 0;
					break;
			}
		}

// === CTM-05/USB  ===
		public static void ChangeDatasetMainWindowViewModel03(int dsHandle)
		{
			// The layout depends on ModelNumberSub as well as on the model. The save into the Buff
			// fields happens whatever the sub-model is.
			switch(dsHandle) {
				case 0: //Panel1
					clsDataset.Datasets[dsHandle].BuffGPanelNum = clsDataset.Datasets[dsHandle].GPanelNum;
					clsDataset.Datasets[dsHandle].BuffGPanelNum2 = clsDataset.Datasets[dsHandle].GPanelNum2;
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop[i] = clsDataset.Datasets[dsHandle].GPanelTop[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft[i] = clsDataset.Datasets[dsHandle].GPanelLeft[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth[i] = clsDataset.Datasets[dsHandle].GPanelWidth[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight[i] = clsDataset.Datasets[dsHandle].GPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop2[i] = clsDataset.Datasets[dsHandle].GPanelTop2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i] = clsDataset.Datasets[dsHandle].GPanelLeft2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i] = clsDataset.Datasets[dsHandle].GPanelWidth2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i] = clsDataset.Datasets[dsHandle].GPanelHeight2[i];
					}
					// Sub-model 0 gets the same two half-width panels and zeroed secondary panel
					// as model 1.
					if (ModelNumberSub == 0) {
						clsDataset.Datasets[dsHandle].GPanelNum = 2;
						clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
						clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
						clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
						clsDataset.Datasets[dsHandle].GPanelWidth[0] = 50;
						clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
						clsDataset.Datasets[dsHandle].GPanelTop[1] = 0;
						clsDataset.Datasets[dsHandle].GPanelLeft[1] = 50;
						clsDataset.Datasets[dsHandle].GPanelWidth[1] = 50;
						clsDataset.Datasets[dsHandle].GPanelHeight[1] = 100;
						clsDataset.Datasets[dsHandle].GPanelTop2[0] = 0;
						clsDataset.Datasets[dsHandle].GPanelLeft2[0] = 0;
						clsDataset.Datasets[dsHandle].GPanelWidth2[0] = 0;
						clsDataset.Datasets[dsHandle].GPanelHeight2[0] = 0;
					} else if (ModelNumberSub == 1) {
						// Sub-model 1 gets one full panel but leaves secondary slot 0 as it was.
						// Any other sub-model value keeps the live layout unchanged after the
						// save.
						clsDataset.Datasets[dsHandle].GPanelNum = 1;
						clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
						clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
						clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
						clsDataset.Datasets[dsHandle].GPanelWidth[0] = 100;
						clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
					}
					break;
			}
		}

// === OVP-V8, OVP-V10, WE2461A-STD-1  ===
		public static void ChangeDatasetMainWindowViewModel05(int dsHandle)
		{
			// Saves dataset 0's layout, then writes the single full-area panel with a zeroed
			// secondary panel, the same as models 2, 4 and 6.
			switch(dsHandle) {
				case 0: //Panel1
					clsDataset.Datasets[dsHandle].BuffGPanelNum = clsDataset.Datasets[dsHandle].GPanelNum;
					clsDataset.Datasets[dsHandle].BuffGPanelNum2 = clsDataset.Datasets[dsHandle].GPanelNum2;
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop[i] = clsDataset.Datasets[dsHandle].GPanelTop[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft[i] = clsDataset.Datasets[dsHandle].GPanelLeft[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth[i] = clsDataset.Datasets[dsHandle].GPanelWidth[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight[i] = clsDataset.Datasets[dsHandle].GPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop2[i] = clsDataset.Datasets[dsHandle].GPanelTop2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i] = clsDataset.Datasets[dsHandle].GPanelLeft2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i] = clsDataset.Datasets[dsHandle].GPanelWidth2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i] = clsDataset.Datasets[dsHandle].GPanelHeight2[i];
					}
					clsDataset.Datasets[dsHandle].GPanelNum = 1;
					clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
					clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelTop2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelHeight2[0] = 0;
					break;
			}
		}

// === GWINSTEK GDM-8261A ===
		public static void ChangeDatasetMainWindowViewModel07(int dsHandle)
		{
			// Saves and overwrites the layout in the same way as model 5, ending with one 100 by
			// 100 panel and no secondary panel.
			switch(dsHandle) {
				case 0: //Panel1
					clsDataset.Datasets[dsHandle].BuffGPanelNum = clsDataset.Datasets[dsHandle].GPanelNum;
					clsDataset.Datasets[dsHandle].BuffGPanelNum2 = clsDataset.Datasets[dsHandle].GPanelNum2;
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop[i] = clsDataset.Datasets[dsHandle].GPanelTop[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft[i] = clsDataset.Datasets[dsHandle].GPanelLeft[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth[i] = clsDataset.Datasets[dsHandle].GPanelWidth[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight[i] = clsDataset.Datasets[dsHandle].GPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].BuffGPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].BuffGPanelTop2[i] = clsDataset.Datasets[dsHandle].GPanelTop2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i] = clsDataset.Datasets[dsHandle].GPanelLeft2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i] = clsDataset.Datasets[dsHandle].GPanelWidth2[i];
						clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i] = clsDataset.Datasets[dsHandle].GPanelHeight2[i];
					}
					clsDataset.Datasets[dsHandle].GPanelNum = 1;
					clsDataset.Datasets[dsHandle].GPanelNum2 = 0;
					clsDataset.Datasets[dsHandle].GPanelTop[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelHeight[0] = 100;
					clsDataset.Datasets[dsHandle].GPanelTop2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelLeft2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelWidth2[0] = 0;
					clsDataset.Datasets[dsHandle].GPanelHeight2[0] = 0;
					break;
			}
		}

// *** TlDevice ***
		public static void BackupDatasetMainWindowView(int dsHandle)
		{
			// Uses the same ModelNumber routing as ChangeDatasetMainWindowView, so the restore
			// runs for the same model whose layout was saved, as long as ModelNumber has not
			// changed between the two calls.
			switch(ModelNumber) {
				// Unknown model numbers fall back to model 1 here too, matching the fallback in
				// the change router.
				case 1: default: BackupDatasetMainWindowViewModel01(dsHandle); break;
				case 2: BackupDatasetMainWindowViewModel02(dsHandle); break;
				case 3: BackupDatasetMainWindowViewModel03(dsHandle); break;
				case 4: BackupDatasetMainWindowViewModel04(dsHandle); break;
				case 5: BackupDatasetMainWindowViewModel05(dsHandle); break;
				case 6: BackupDatasetMainWindowViewModel06(dsHandle); break;
				case 7: BackupDatasetMainWindowViewModel07(dsHandle); break;
			}
		}

// === TlDevice === 
		public static void BackupDatasetMainWindowViewModel01(int dsHandle)
		{
			// The method name says backup, but it copies in the opposite direction to the change
			// method: from the Buff fields back into the live layout. It only does so for dataset
			// handle 0.
			switch(dsHandle) {

				case 0: //Panel1
					// The counts are restored first because the loops below use the restored
					// counts as their bounds. If the change method never ran, the Buff fields
					// carry whatever values they had before.
					clsDataset.Datasets[dsHandle].GPanelNum = clsDataset.Datasets[dsHandle].BuffGPanelNum;
					clsDataset.Datasets[dsHandle].GPanelNum2 = clsDataset.Datasets[dsHandle].BuffGPanelNum2;
					// Only the first GPanelNum entries are copied back. Live slots above the
					// restored count keep the values the fixed layout wrote, such as the second
					// half-width panel.
					for(int i=0; i < clsDataset.Datasets[dsHandle].GPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].GPanelTop[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop[i];
						clsDataset.Datasets[dsHandle].GPanelLeft[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft[i];
						clsDataset.Datasets[dsHandle].GPanelWidth[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth[i];
						clsDataset.Datasets[dsHandle].GPanelHeight[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight[i];
					}
					// A restored secondary count of 0 skips this loop, so the zeroed secondary
					// rectangle stays in slot 0.
					for(int i=0; i < clsDataset.Datasets[dsHandle].GPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].GPanelTop2[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop2[i];
						clsDataset.Datasets[dsHandle].GPanelLeft2[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i];
						clsDataset.Datasets[dsHandle].GPanelWidth2[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i];
						clsDataset.Datasets[dsHandle].GPanelHeight2[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i];
					}
					break;
			}
		}

// === HP-Agilent34970A  ===
		public static void BackupDatasetMainWindowViewModel02(int dsHandle)
		{
			// Restores dataset 0's layout from the Buff fields in the same way as the model 1
			// restore.
			switch(dsHandle) {

				case 0: //Panel1
					// The restored counts again bound the copy loops. After model 2's change set
					// one panel, restoring a saved count of 2, for example, brings back both saved
					// rectangles.
					clsDataset.Datasets[dsHandle].GPanelNum = clsDataset.Datasets[dsHandle].BuffGPanelNum;
					clsDataset.Datasets[dsHandle].GPanelNum2 = clsDataset.Datasets[dsHandle].BuffGPanelNum2;
					for(int i=0; i < clsDataset.Datasets[dsHandle].GPanelNum; i++)
					{
						clsDataset.Datasets[dsHandle].GPanelTop[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop[i];
						clsDataset.Datasets[dsHandle].GPanelLeft[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft[i];
						clsDataset.Datasets[dsHandle].GPanelWidth[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth[i];
						clsDataset.Datasets[dsHandle].GPanelHeight[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight[i];
					}
					for(int i=0; i < clsDataset.Datasets[dsHandle].GPanelNum2; i++)
					{
						clsDataset.Datasets[dsHandle].GPanelTop2[i] = clsDataset.Datasets[dsHandle].BuffGPanelTop2[i];
						clsDataset.Datasets[dsHandle].GPanelLeft2[i] = clsDataset.Datasets[dsHandle].BuffGPanelLeft2[i];
						clsDataset.Datasets[dsHandle].GPanelWidth2[i] = clsDataset.Datasets[dsHandle].BuffGPanelWidth2[i];
						clsDataset.Datasets[dsHandle].GPanelHeight2[i] = clsDataset.Datasets[dsHandle].BuffGPanelHeight2[i];
					}
					break;
			}
		}
// === TlDevice End ===
	}
}
