/*
 * Opens and closes the range of acquisition boards chosen in BoardConfig, and picks the sampling
 * setup for the connection type. OpenDevice and CloseDevice both walk UseBoardNum boards starting
 * at UseBoardTop. For each board they switch on BoardType to the matching TlInterface open or
 * close delegate and record the state in OpenedID. Over LAN both return at once without touching
 * any board. When the sync mode is not Normal, only type-6 boards are connected or disconnected.
 * After a type-6 board connects, GetBoardParamsBt0224 copies its per-channel input settings and
 * calibration values into BoardConfig.
 */
using System.Windows.Forms;

namespace Labdaq7
{
	internal partial class TlDevice
	{
		//
		//  Bt−0224Iのパラメーター取り込み
		//
		private static bool GetBoardParamsBt0224(int bindex)
		{
			// Reads channels 0 and 1 of the board at bindex, addressed by its DeviceSerial, in two
			// passes: first attenuation, coupling and gain, then calibration offsets and LSB
			// voltages. The first non-zero driver result shows a message box and returns false.
			// Values already stored for earlier channels or passes stay in BoardConfig.
			string errText;
			string message;
			uint result;
			byte gain;
			byte att;
			byte couple;
			byte ch;
			// TUSB0224ADM_Calib_Val fills nine offsets and six LSB values for each channel. Both
			// arrays are reused from one channel to the next.
			int[] offsets = new int[9];
			double[] lsbv = new double[6];
			string caption = "ボード設定取り込み";
			ch = 0;
			while (ch < 2) {
				result = TlInterface.TUSB0224ADM_Ad_InputChk.Invoke(BoardConfig.DeviceSerial[bindex], ch, out att, out couple, out gain);
				if (result != 0) {
					errText = GetErrorMessageBt0224(result);
					message = string.Format("TUSB0224ADM_Ad_InputChk = {0:d}:{1:s}", result, errText);
					MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				BoardConfig.InputCouple[bindex, (int)ch] = couple;
				BoardConfig.InputAtt[bindex, (int)ch] = att;
				BoardConfig.InputGain[bindex, (int)ch] = gain;
				ch++;
			}
			ch = 0;
			while (ch < 2) {
				result = TlInterface.TUSB0224ADM_Calib_Val.Invoke(BoardConfig.DeviceSerial[bindex], ch, offsets, lsbv);
				if (result != 0) {
					errText = GetErrorMessageBt0224(result);
					message = string.Format("TUSB0224ADM_Calib_Val = {0:d}:{1:s}", result, errText);
					MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				// The nine offsets fill a [2,2,3] block for this channel: entries 0–2 go to
				// [0,0,*], 3–5 to [0,1,*], and 6–8 to both [1,0,*] and [1,1,*]. For example,
				// offsets[7] is written to [1,0,1] and also to [1,1,1].
				BoardConfig.CalibOffset[bindex, (int)ch, 0, 0, 0] = offsets[0];
				BoardConfig.CalibOffset[bindex, (int)ch, 0, 0, 1] = offsets[1];
				BoardConfig.CalibOffset[bindex, (int)ch, 0, 0, 2] = offsets[2];
				BoardConfig.CalibOffset[bindex, (int)ch, 0, 1, 0] = offsets[3];
				BoardConfig.CalibOffset[bindex, (int)ch, 0, 1, 1] = offsets[4];
				BoardConfig.CalibOffset[bindex, (int)ch, 0, 1, 2] = offsets[5];
				BoardConfig.CalibOffset[bindex, (int)ch, 1, 0, 0] = offsets[6];
				BoardConfig.CalibOffset[bindex, (int)ch, 1, 0, 1] = offsets[7];
				BoardConfig.CalibOffset[bindex, (int)ch, 1, 0, 2] = offsets[8];
				BoardConfig.CalibOffset[bindex, (int)ch, 1, 1, 0] = offsets[6];
				BoardConfig.CalibOffset[bindex, (int)ch, 1, 1, 1] = offsets[7];
				BoardConfig.CalibOffset[bindex, (int)ch, 1, 1, 2] = offsets[8];
				// The six LSB values fill a [2,3] block: entries 0–2 go to [0,*] and entries 3–5
				// go to [1,*].
				BoardConfig.CalibLsbv[bindex, (int)ch, 0, 0] = lsbv[0];
				BoardConfig.CalibLsbv[bindex, (int)ch, 0, 1] = lsbv[1];
				BoardConfig.CalibLsbv[bindex, (int)ch, 0, 2] = lsbv[2];
				BoardConfig.CalibLsbv[bindex, (int)ch, 1, 0] = lsbv[3];
				BoardConfig.CalibLsbv[bindex, (int)ch, 1, 1] = lsbv[4];
				BoardConfig.CalibLsbv[bindex, (int)ch, 1, 2] = lsbv[5];
				ch++;
			}
			return true;
		}

		//
		//  デバイスのオープン
		//
		public static bool OpenDevice()
		{
			// Over a LAN connection nothing is opened here, and the call reports success.
			if (BoardConfig.DeviceConnect == TlDevice.enumDeviceConnect.Lan)
				return true;

			short result;
			uint connResult;
			string errText;
			string message;
			int count;
			int index;
			string caption = "デバイスオープン";
				if (BoardConfig.SyncMode == DaqControl.enumSyncMode.Normal)
				{
					// Boards form a contiguous range from UseBoardTop to UseBoardTop + UseBoardNum
					// − 1. For example, a top of 2 and a count of 3 visit boards 2, 3 and 4.
					index = BoardConfig.UseBoardTop;
					count = 0;
					while (count < BoardConfig.UseBoardNum)
					{
						// DllEnabled is indexed by board type. If any board in the range lacks a
						// driver, the open returns false at that board, and boards earlier in the
						// loop remain open.
						if (!TlInterface.DllEnabled[(int)BoardConfig.BoardType[index]])
						{
							message = "デバイスのドライバーがインストールされていません";
							MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return false;
						}
						switch (BoardConfig.BoardType[index])
						{
							// Types 0 and 1 share one open call. Each of types 0–5 opens by
							// DeviceID and, on success, copies that ID into OpenedID.
							case 0:
							case 1:
								result = TlInterface.Tusbadsms_Device_Open.Invoke(BoardConfig.DeviceID[index]);
								if (result != 0)
								{
									errText = TlDevice.GetErrorMessage((int)BoardConfig.BoardType[index], result);
									message = string.Format("Tusbadsms_Device_Open = {0:d}:{1:s}", (object)result, (object)errText);
									MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return false;
								}
								BoardConfig.OpenedID[index] = BoardConfig.DeviceID[index];
								break;
							case 2:
								result = TlInterface.Tusbadm2_Device_Open.Invoke(BoardConfig.DeviceID[index]);
								if (result != 0)
								{
									errText = TlDevice.GetErrorMessage((int)BoardConfig.BoardType[index], result);
									message = string.Format("Tusbadm2_Device_Open = {0:d}:{1:s}", (object)result, (object)errText);
									MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return false;
								}
								BoardConfig.OpenedID[index] = BoardConfig.DeviceID[index];
								break;
							case 3:
								result = TlInterface.TUSB0216AD_Device_Open.Invoke(BoardConfig.DeviceID[index]);
								if (result != 0)
								{
									errText = TlDevice.GetErrorMessage((int)BoardConfig.BoardType[index], result);
									message = string.Format("TUSB0216AD_Device_Open = {0:d}:{1:s}", (object)result, (object)errText);
									MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return false;
								}
								BoardConfig.OpenedID[index] = BoardConfig.DeviceID[index];
								break;
							case 4:
								result = TlInterface.Tusbadmh_Device_Open.Invoke(BoardConfig.DeviceID[index]);
								if (result != 0)
								{
									errText = TlDevice.GetErrorMessage((int)BoardConfig.BoardType[index], result);
									message = string.Format("Tusbadmh_Device_Open = {0:d}:{1:s}", (object)result, (object)errText);
									MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return false;
								}
								BoardConfig.OpenedID[index] = BoardConfig.DeviceID[index];
								break;
							case 5:
								result = TlInterface.TUSBK02AD_Device_Open.Invoke(BoardConfig.DeviceID[index]);
								if (result != 0)
								{
									errText = TlDevice.GetErrorMessage((int)BoardConfig.BoardType[index], result);
									message = string.Format("TUSBK02AD_Device_Open = {0:d}:{1:s}", (object)result, (object)errText);
									MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return false;
								}
								BoardConfig.OpenedID[index] = BoardConfig.DeviceID[index];
								break;
							case 6:
								// Type 6 connects by DeviceSerial rather than DeviceID. It then
								// loads the board's input and calibration parameters and stores
								// its own board index in OpenedID instead of a device ID. Any type
								// not listed in the switch is passed over without error.
								connResult = TlInterface.TUSB0224ADM_Connect.Invoke(BoardConfig.DeviceSerial[index]);
								if (connResult != 0U)
								{
									errText = TlDevice.GetErrorMessageBt0224(connResult);
									message = string.Format("TUSB0224ADM_Connect = {0:d}:{1:s}", (object)connResult, (object)errText);
									MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return false;
								}
								TlDevice.GetBoardParamsBt0224(index);
								BoardConfig.OpenedID[index] = (short)index;
								break;
						}
						index++;
						count++;
					}
				}
				else
				{
					// In any sync mode other than Normal, every board in the range is still
					// checked for an installed driver, but only type-6 boards are connected.
					index = BoardConfig.UseBoardTop;
					count = 0;
					while (count < BoardConfig.UseBoardNum)
					{
						if (!TlInterface.DllEnabled[(int)BoardConfig.BoardType[index]])
						{
							message = "デバイスのドライバーがインストールされていません";
							MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return false;
						}
						switch (BoardConfig.BoardType[index])
						{
							case 6:
								connResult = TlInterface.TUSB0224ADM_Connect.Invoke(BoardConfig.DeviceSerial[index]);
								if (connResult != 0U)
								{
									errText = TlDevice.GetErrorMessageBt0224(connResult);
									message = string.Format("TUSB0224ADM_Connect = {0:d}:{1:s}", (object)connResult, (object)errText);
									MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return false;
								}
								TlDevice.GetBoardParamsBt0224(index);
								BoardConfig.OpenedID[index] = (short)index;
								break;
						}
						index++;
						count++;
					}
				}
				return true;
		}


		//
		//  デバイスのクローズ
		//
		public static void CloseDevice()
		{
			// The close status goes into result or connResult and nothing reads it. The loop moves
			// on to the next board whatever the driver returns.
			short result;
			uint connResult;
			int count;
			int index;

			if (BoardConfig.DeviceConnect == TlDevice.enumDeviceConnect.Lan)
				return;

			if (BoardConfig.SyncMode == DaqControl.enumSyncMode.Normal)
			{
				index = BoardConfig.UseBoardTop;
				count = 0;
				while (count < BoardConfig.UseBoardNum)
				{
					// Boards with a negative type are skipped. A board whose driver is not enabled
					// ends the whole loop through break, so the boards after it in the range are
					// not closed.
					if ((int)BoardConfig.BoardType[index] >= 0)
					{
						if (!TlInterface.DllEnabled[(int)BoardConfig.BoardType[index]])
							break;
						switch (BoardConfig.BoardType[index])
						{
							case 0:
							case 1:
								result = TlInterface.Tusbadsms_Device_Close.Invoke(BoardConfig.DeviceID[index]);
								// Setting OpenedID to -1 marks the board as closed, for every type
								// handled here.
								BoardConfig.OpenedID[index] = (short)-1;
								break;
							case 2:
								result = TlInterface.Tusbadm2_Device_Close.Invoke(BoardConfig.DeviceID[index]);
								BoardConfig.OpenedID[index] = (short)-1;
								break;
							case 3:
								result = TlInterface.TUSB0216AD_Device_Close.Invoke(BoardConfig.DeviceID[index]);
								BoardConfig.OpenedID[index] = (short)-1;
								break;
							case 4:
								result = TlInterface.Tusbadmh_Device_Close.Invoke(BoardConfig.DeviceID[index]);
								BoardConfig.OpenedID[index] = (short)-1;
								break;
							case 5:
								result = TlInterface.TUSBK02AD_Device_Close.Invoke(BoardConfig.DeviceID[index]);
								BoardConfig.OpenedID[index] = (short)-1;
								break;
							case 6:
								connResult = TlInterface.TUSB0224ADM_DisConnect.Invoke(BoardConfig.DeviceSerial[index]);
								BoardConfig.OpenedID[index] = (short)-1;
								break;
						}
					}
					index++;
					count++;
				}
			}
			else
			{
				// This branch matches the non-Normal branch of OpenDevice: only type-6 boards are
				// disconnected, by their DeviceSerial.
				index = BoardConfig.UseBoardTop;
				count = 0;
				while (count < BoardConfig.UseBoardNum)
				{
					if ((int)BoardConfig.BoardType[index] >= 0)
					{
						if (!TlInterface.DllEnabled[(int)BoardConfig.BoardType[index]])
							break;
						if (BoardConfig.BoardType[index] == 6)
						{
							connResult = TlInterface.TUSB0224ADM_DisConnect.Invoke(BoardConfig.DeviceSerial[index]);
							BoardConfig.OpenedID[index] = (short)-1;
						}
					}
					index++;
					count++;
				}
			}
		}
		//
		//  サンプリング設定
		//
		public static bool SetupSampling()
		{
			// Usb goes to the USB setup, and any other connection value falls through to the LAN
			// setup. The result of the chosen routine is returned unchanged.
			if(BoardConfig.DeviceConnect== TlDevice.enumDeviceConnect.Usb)
				return TlDevice.SetupSamplingUsb();
			else 
				return TlDevice.SetupSamplingLan();
		}

	}
}
