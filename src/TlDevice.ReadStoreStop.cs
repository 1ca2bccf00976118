/*
 * Acquires samples from the USB and LAN measurement boards, turns them into scaled channel values
 * and reports measurement progress as text. Every acquisition path appends to the channel group of
 * the current AD dataset through MsrChannel.AppendChannelData. Each path keeps per-board counters
 * in MsrStatus.BoardSampleCount and sets MsrStatus.SampleCount to the smallest of them, so overall
 * progress follows the slowest board. Board types 0–6 choose the driver calls, buffers and
 * error-message tables. Failures are recorded in MsrStatus.status, ErrorCode and ErrorMessage
 * rather than thrown, and callers read them back through the status-string methods.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Labdaq7
{
	internal partial class TlDevice
	{
		/// <summary>
		/// Takes at most one low-speed USB sample per call and polls every used board in turn; only
		/// board types 0, 1 and 3 read anything. The first call (SampleCount 0) always samples and
		/// sets the start time. Later calls sample only once the time elapsed since StartDatetime
		/// reaches SampleCount × LowSpeedIntervalSec. For example, with a 5 s interval and
		/// SampleCount 3, sampling resumes once 15 s have passed.
		/// </summary>
		public static void GetSamplingDataUsbLow()
		{
			//判定時間
			DateTime nowDatetime;
			TimeSpan cmpTimeSpan;
			bool judgFunc;

			judgFunc = false;
			// SampleCount 0 marks the first call of a run, so the time stamps are reset here and
			// the sample is taken at once.
			if(MsrStatus.SampleCount == 0)
			{
				judgFunc = true;
				PreDatetime = DateTime.Now;
				StartDatetime = PreDatetime;
			}
			else
			{
				nowDatetime = DateTime.Now;
				// The elapsed-time check runs only when the current wall-clock second differs from
				// the second stored in PreDatetime, which is set on the first sample only.
				if(nowDatetime.Second != PreDatetime.Second)
				{
					//差
					cmpTimeSpan = nowDatetime - StartDatetime;
					// The target is scheduled from StartDatetime, not from the last sample, so
					// late calls do not push later samples back.
					if(cmpTimeSpan.TotalSeconds >= (double)MsrStatus.SampleCount * MsrConfig.LowSpeedIntervalSec)
					{
						judgFunc = true;
					}
				}
			}

			if(!judgFunc)
			{
				//何もしない
				return;
			}

			int bnum;
			int i;
			int cnt;
			int j;
			int k;
			short num;
			short sampleValue;
			string str;
			byte b;
			byte c;
			byte d;
			byte e;
			// Holds one raw reading per channel index for the type 0/1 path; 96 entries is the
			// most this path can fill.
			short[] f = new short[96];
			int[] adData = new int[2];
			double num1;
			// bnum is the absolute board index; it starts at UseBoardTop and goes up by one per
			// pass of the loop below.
			bnum = BoardConfig.UseBoardTop;
			// The target channel group comes from the current AD dataset and is looked up once per
			// call.
			int u = clsDataset.CurAdDsHandle;
			int tempDataChVal = clsDataset.Datasets[u].ChannelGroupHandle;

			for (i = 0; i < BoardConfig.UseBoardNum; i++)
			{
				// A board whose driver is not loaded ends the whole call with SampleError before
				// any later board is polled.
				if (!TlInterface.DllEnabled[BoardConfig.BoardType[bnum]])
				{
					MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
					MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.None;
					MsrStatus.ErrorMessage = "デバイスのドライバーがインストールされていません";
					return;
				}
				else
				{
					int bt = BoardConfig.BoardType[bnum];
					switch (bt)
					{
						case 0:
						case 1:
							{
								c = 1;
								// The digital output is set to 1 around the single-sample reads
								// and back to 0 afterwards; each edge is separated from the reads
								// by a 50 ms sleep.
								TlInterface.Tusbadsms_Pio_Write(BoardConfig.DeviceID[bnum], c);
								Thread.Sleep(50);
								// Reads every configured channel index with the same input range;
								// a nonzero return records the error and stops reading further
								// channels of this board.
								for (cnt = 0; cnt < BoardConfig.ChannelNum; cnt++)
								{
									b = (byte)MsrConfig.InputRange;
									sampleValue = 0;
									num = TlInterface.Tusbadsms_Single_Sample(BoardConfig.DeviceID[bnum], (byte)cnt, b, ref sampleValue);
									f[cnt] = sampleValue;
									if (num != 0)
									{
										MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
										MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.FuncError;
										str = TlDevice.GetErrorMessage(BoardConfig.BoardType[bnum], num);
										MsrStatus.ErrorMessage = string.Format("Tusbadsms_Memory_Read = {0:d}:{1:s}", num, str);
										break;
									}
								}
								Thread.Sleep(50);
								c = 0;
								TlInterface.Tusbadsms_Pio_Write(BoardConfig.DeviceID[bnum], c);
								// The first successful sample of a board waiting for trigger moves
								// it to TriggerOn and stamps the data channels with the current
								// start time.
								if (MsrStatus.BoardStatus[bnum] == TlDevice.enumMsrStatus.TriggerWait)
								{
									MsrStatus.BoardStatus[bnum] = TlDevice.enumMsrStatus.TriggerOn;
									MsrStatus.BoardDataStatus[bnum] = TlDevice.enumMsrStatus.TriggerOn;
									DaqControl.SetupDataChannelStartTime(DateTime.Now);
								}
								if (MsrStatus.BoardStatus[bnum] == TlDevice.enumMsrStatus.TriggerOn)
								{
									// Once the board holds LowSpeedSamplingNumber samples, no more
									// values are appended for it, but the status update below
									// still runs.
									if (MsrStatus.BoardSampleCount[bnum] < MsrConfig.LowSpeedSamplingNumber)
									{
										cnt = 0;
										// Only channels in [ChannelStart, ChannelEnd) belong to
										// this board. cnt packs their readings from index 0
										// upward, one entry per channel in range.
										for (k = 0; k < BoardConfig.ChannelNum; k++)
										{
											if (BoardConfig.ChannelStart[bnum] <= k && k < BoardConfig.ChannelEnd[bnum])
											{
												// The raw short is cast to uint before conversion,
												// so the board-specific conversion receives the raw
												// bit pattern.
												num1 = TlDevice.ConvertCurBinToVolt(bnum, (uint)f[cnt]);
												if (DaqControl.MsrToolChannel[k].ScalingOn)
												{
													num1 = DaqControl.GetScalingValue(k, num1);
												}
												// Scaling, when enabled for the channel, is applied
												// before the value is stored; the last two arguments
												// are passed as zero.
												MsrChannel.AppendChannelData(tempDataChVal, k, num1, 0, 0);
												cnt = cnt + 1;
											}
										}
										MsrStatus.BoardSampleCount[bnum] = MsrStatus.BoardSampleCount[bnum] + 1;
										// Only after the last used board does SampleCount become
										// the minimum per-board count; for example, counts 10, 9,
										// 10 give SampleCount 9.
										if (bnum == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
										{
											j = BoardConfig.UseBoardTop;
											k = MsrStatus.BoardSampleCount[BoardConfig.UseBoardTop];
											for (i = 0; i < BoardConfig.UseBoardNum; i++)
											{
												if (k > MsrStatus.BoardSampleCount[j])
												{
													k = MsrStatus.BoardSampleCount[j];
												}
												j++;
											}
											MsrStatus.SampleCount = k;
										}
									}
									// The board-status refresh runs once per call, on the last
									// used board, after every board's counter has been updated.
									if (bnum == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
									{
										TlDevice.UpdateBoardStatus();
									}
								}
								break;
							}
						// Type 3 sets both input-range parameters from the same InputRange value,
						// then takes one reading into adData[0] with the output pulsed to 1 around
						// it.
						case 3:
							{
								d = (byte)MsrConfig.InputRange;
								e = (byte)MsrConfig.InputRange;
								// If the range setup fails, the error is recorded and no reading
								// is taken for this board.
								num = TlInterface.TUSB0216AD_Input_Set(BoardConfig.DeviceID[bnum], d, e);
								if (num == 0)
								{
									c = 1;
									TlInterface.TUSB0216AD_DIO_Out(BoardConfig.DeviceID[bnum], c);
									Thread.Sleep(50);
									// A nonzero result from the single read records a function
									// error, and the output is left at 1 because the reset below
									// is skipped.
									num = TlInterface.TUSB0216AD_Ad_Single(BoardConfig.DeviceID[bnum], ref adData[0]);
									if (num != 0)
									{
										MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
										MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.FuncError;
										str = TlDevice.GetErrorMessage(BoardConfig.BoardType[bnum], num);
										MsrStatus.ErrorMessage = string.Format("TUSB0216AD_Ad_Single = {0:d}:{1:s}", num, str);
										break;
									}
									else
									{
										Thread.Sleep(50);
										c = 0;
										TlInterface.TUSB0216AD_DIO_Out(BoardConfig.DeviceID[bnum], c);
										// Applies the same trigger promotion, append and
										// minimum-count steps as the type 0/1 path, using adData
										// as the reading source.
										if (MsrStatus.BoardStatus[bnum] == TlDevice.enumMsrStatus.TriggerWait)
										{
											MsrStatus.BoardStatus[bnum] = TlDevice.enumMsrStatus.TriggerOn;
											MsrStatus.BoardDataStatus[bnum] = TlDevice.enumMsrStatus.TriggerOn;
											DaqControl.SetupDataChannelStartTime(DateTime.Now);
										}
										if (MsrStatus.BoardStatus[bnum] == TlDevice.enumMsrStatus.TriggerOn)
										{
											if (MsrStatus.BoardSampleCount[bnum] < MsrConfig.LowSpeedSamplingNumber)
											{
												cnt = 0;
												for (k = 0; k < BoardConfig.ChannelNum; k++)
												{
													if (BoardConfig.ChannelStart[bnum] <= k && k < BoardConfig.ChannelEnd[bnum])
													{
														num1 = TlDevice.ConvertCurBinToVolt(bnum, (uint)adData[cnt]);
														if (DaqControl.MsrToolChannel[k].ScalingOn)
														{
															num1 = DaqControl.GetScalingValue(k, num1);
														}
														MsrChannel.AppendChannelData(tempDataChVal, k, num1, 0, 0);
														cnt = cnt + 1;
													}
												}
												MsrStatus.BoardSampleCount[bnum] = MsrStatus.BoardSampleCount[bnum] + 1;
												if (bnum == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
												{
													j = BoardConfig.UseBoardTop;
													k = MsrStatus.BoardSampleCount[BoardConfig.UseBoardTop];
													for (i = 0; i < BoardConfig.UseBoardNum; i++)
													{
														if (k > MsrStatus.BoardSampleCount[j])
														{
															k = MsrStatus.BoardSampleCount[j];
														}
														j++;
													}
													MsrStatus.SampleCount = k;
												}
											}
											if (bnum == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
											{
												TlDevice.UpdateBoardStatus();
											}
										}
										break;
									}
								}
								else
								{
									MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
									MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.FuncError;
									str = TlDevice.GetErrorMessage(BoardConfig.BoardType[bnum], num);
									MsrStatus.ErrorMessage = string.Format("TUSB0216AD_Input_Set = {0:d}:{1:s}", num, str);
									break;
								}
							}
						// Board types 2, 4, 5 and 6 take no readings in low-speed USB mode; only
						// their board index advances.
						case 2:
							{
								break;
							}
						case 4:
							{
								break;
							}
						case 5:
							{
								break;
							}
						case 6:
							{
								break;
							}
					}
					// The board index advances before the error check so that the loop and the
					// counter stay in step when no error occurs.
					bnum++;
					// Any error recorded while handling this board stops the loop, so later boards
					// are not polled on this call.
					if (MsrStatus.status == TlDevice.enumMsrStatus.SampleError)
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Polls each used LAN board one channel at a time with a text command and parses the reply
		/// lines up to a '&gt;' prompt. Every numeric line is appended as one sample. Per-channel
		/// counts then become per-board counts, and those become SampleCount. Socket and I/O
		/// failures turn into SampleError instead of escaping.
		/// </summary>
		public static void GetSamplingDataLan()
		{
			int bnum;
			int i;
			int j;
			int num1;

			// Read fills only the first byte of this buffer; the rest of the array stays at zero.
			byte[] numArray = new byte[BD_CHANNEL_MAX];
			string str;
			int ad = clsDataset.CurAdDsHandle;
			int tempDataChVal = clsDataset.Datasets[ad].ChannelGroupHandle;

			bnum = BoardConfig.UseBoardTop;
			try
			{
				bnum = BoardConfig.UseBoardTop;
				for (i = 0; i < BoardConfig.UseBoardNum; i++)
				{
					// ChannelLen2 gives how many channels this board reports; j is the channel
					// number within the board.
					for (j = 0; j < BoardConfig.ChannelLen2[bnum]; j++)
					{
						string str1 = "convert read ch" + j.ToString();
						// A failed send records the error and leaves this board's channel loop;
						// the following boards are still queried.
						if (!TlDevice.SendCommandTcip(TlDevice.networkStream[bnum], str1))
						{
							MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
							MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.FuncError;
							MsrStatus.ErrorMessage = "計測機器、データリード送信エラー";
							break;
						}
						str = "";
						// Reads one byte at a time, so a reply is taken apart byte by byte until
						// the prompt.
						while(true)
						{
							// A read of zero bytes means the remote side closed the stream;
							// EndOfStreamException derives from IOException, so the catch below
							// records it.
							if (TlDevice.networkStream[bnum].Read(numArray, 0, 1) == 0)
							{
								throw new EndOfStreamException();
							}
							// Only the first decoded character is used. ASCII decoding maps any
							// byte above 127 to '?'.
							string str2 = Encoding.ASCII.GetString(numArray);
							string str3 = str2.Substring(0, 1);
							// The '>' prompt ends the reply for this channel.
							if (str3 == ">")
							{
								break;
							}
							else if (str3 == "\n")
							{
								// A line containing "Empty" is skipped without an error; the reply
								// then continues to the next line.
								if (str.IndexOf("Empty") < 0)
								{
									// Lines that arrive after the channel already holds SampleNum
									// samples are discarded.
									if (MsrStatus.BoardChannelSampleCount[bnum, j] < BoardConfig.SampleNum)
									{
										// Parsing uses the current culture's number format, and
										// the parsed value is both the stored reading and the
										// input to scaling.
										if ((double.TryParse(str, out double num)))
										{
											// Any parsed value marks the board's data as
											// triggered; the overall status is promoted further
											// below.
											MsrStatus.BoardDataStatus[bnum] = TlDevice.enumMsrStatus.TriggerOn;
											// The channel index in the dataset is the board's
											// ChannelStart2 offset plus the channel number within
											// the board; for example, ChannelStart2 = 8 and j = 2
											// give channel 10.
											num1 = BoardConfig.ChannelStart2[bnum] + j;
											if (DaqControl.MsrToolChannel[num1].ScalingOn)
											{
												num = DaqControl.GetScalingValue(num1, num);
											}
											MsrChannel.AppendChannelData(tempDataChVal, num1, num, 0, 0);
											MsrStatus.BoardChannelSampleCount[bnum, j]++;
										}
										else
										{
											// A line that cannot be parsed records a conversion
											// error.
											MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
											MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.FuncError;
											MsrStatus.ErrorMessage = "計測機器、計測データ変換エラー";
											// The rest of the reply is read up to the '>'
											// prompt before this break leaves the read loop.
											while (TlDevice.networkStream[bnum].Read(numArray, 0, 1) > 0 && numArray[0] != (byte)'>')
											{
											}
											break;
										}
									}
								}
								// Clears the line buffer after each '\n', whether or not the line
								// was stored.
								str = "";
							}
							else if (str3 == "\r")
							{
								// Carriage returns are dropped, so both "\r\n" and "\n" line
								// endings work.
								continue;
							}
							else
							{
								// Every other character extends the current line.
								str = str + str3;
							}
						}
					}
					// The board's count is the smallest of its channel counts; for example,
					// channels at 5, 4, 5 give 4.
					num1 = MsrStatus.BoardChannelSampleCount[bnum, 0];
					for (j = 0; j < BoardConfig.ChannelLen2[bnum]; j++)
					{
						if (num1 > MsrStatus.BoardChannelSampleCount[bnum, j])
						{
							num1 = MsrStatus.BoardChannelSampleCount[bnum, j];
						}
					}
					MsrStatus.BoardSampleCount[bnum] = num1;
					bnum++;
				}
				// SampleCount becomes the minimum over all used boards, so overall progress
				// follows the slowest board.
				bnum = BoardConfig.UseBoardTop;
				num1 = MsrStatus.BoardSampleCount[bnum];
				for (i = 0; i < BoardConfig.UseBoardNum; i++)
				{
					if (num1 > MsrStatus.BoardSampleCount[bnum])
					{
						num1 = MsrStatus.BoardSampleCount[bnum];
					}
					bnum++;
				}
				MsrStatus.SampleCount = num1;
				// The overall status moves from TriggerWait to TriggerOn only once no used board
				// still reports TriggerWait in its data status.
				if (MsrStatus.status == TlDevice.enumMsrStatus.TriggerWait)
				{
					bnum = BoardConfig.UseBoardTop;
					bool flag = true;
					for (i = 0; i < BoardConfig.UseBoardNum; i++)
					{
						if (MsrStatus.BoardDataStatus[bnum] == TlDevice.enumMsrStatus.TriggerWait)
						{
							flag = false;
						}
						bnum++;
					}
					if (flag)
					{
						MsrStatus.status = TlDevice.enumMsrStatus.TriggerOn;
					}
				}
			}
			catch (SocketException socketException)
			{
				// Socket failures are stored as a function error, with the exception text kept as
				// the message.
				MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
				MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.FuncError;
				MsrStatus.ErrorMessage = socketException.Message;
			}
			catch (IOException ioException)
			{
				// I/O failures, including the end-of-stream case above, are stored the same way.
				MsrStatus.status = TlDevice.enumMsrStatus.SampleError;
				MsrStatus.ErrorCode = TlDevice.enumSamplingErrorCode.FuncError;
				MsrStatus.ErrorMessage = ioException.Message;
			}
		}

		/// <summary>
		/// Stores one buffered scan for board bindex unless that board already holds SampleNum
		/// samples. It returns true when the scan was not stored, meaning the board is full, and
		/// false after storing.
		/// </summary>
		public static bool SaveOneScanToChannelData(int bindex, int buffoffset, int buffcnt)
		{
			bool flag;
			int num;
			int i;
			int j;
			flag = true;
			// The limit is checked before storing, so a board never goes past SampleNum.
			if (MsrStatus.BoardSampleCount[bindex] < BoardConfig.SampleNum)
			{
				TlDevice.SaveToChannelData(bindex, buffoffset, buffcnt);
				MsrStatus.BoardSampleCount[bindex] = MsrStatus.BoardSampleCount[bindex] + 1;
				flag = false;
				// The overall minimum is refreshed only when the last used board stores a scan;
				// for example, counts 7 and 6 give SampleCount 6.
				if (bindex == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
				{
					num = BoardConfig.UseBoardTop;
					i = MsrStatus.BoardSampleCount[BoardConfig.UseBoardTop];
					for (j = 0; j < BoardConfig.UseBoardNum; j++)
					{
						if (i > MsrStatus.BoardSampleCount[num])
						{
							i = MsrStatus.BoardSampleCount[num];
						}
						num++;
					}
					MsrStatus.SampleCount = i;
				}
			}
			return flag;
		}

		/// <summary>
		/// Converts one scan of board bindex from the driver buffers into scaled channel values and
		/// appends them. buffcnt is the scan position. buffoffset is the per-channel stride, and
		/// only the type 0/1 interleaved buffer uses it.
		/// </summary>
		public static void SaveToChannelData(int bindex, int buffoffset, int buffcnt)
		{
			//ここからサンプリングデータのチャンネルへの格納処理が入ってる
			int num;
			int i;
			int j;
			double num1;
			int ad = clsDataset.CurAdDsHandle;
			int tempDataChVal = clsDataset.Datasets[ad].ChannelGroupHandle;

			// i counts the channels of this board that have been stored so far, and j remembers
			// the last dataset channel written.
			i = 0;
			j = 0;
			for (num = 0; num < BoardConfig.ChannelNum; num++)
			{
				// Only dataset channels inside the board's [ChannelStart, ChannelEnd) range are
				// read from its buffers.
				if (BoardConfig.ChannelStart[bindex] <= num && num < BoardConfig.ChannelEnd[bindex])
				{
					// A board type not listed below leaves the value at zero, and that zero is
					// still scaled and appended.
					num1 = 0;
					int bt = BoardConfig.BoardType[bindex];
					switch (bt)
					{
						case 0:
						case 1:
							// Types 0 and 1 keep channel blocks in one buffer; for example,
							// buffoffset 1000, i = 2 and buffcnt 5 read index 2005.
							num1 = TlDevice.ConvertCurBinToVolt(bindex, (uint)TlDevice.ADBuffShort1[buffoffset * i + buffcnt]);
							break;
						// Types 2 and 5 read the board's first channel from ADBuffShort1 and every
						// later channel from ADBuffShort2, both at buffcnt.
						case 2:
						case 5:
							if (i != 0)
							{
								num1 = TlDevice.ConvertCurBinToVolt(bindex, (uint)TlDevice.ADBuffShort2[buffcnt]);
							}
							else
							{
								num1 = TlDevice.ConvertCurBinToVolt(bindex, (uint)TlDevice.ADBuffShort1[buffcnt]);
							}
							break;
						// Types 3 and 4 follow the same first-channel/other-channel split, using
						// the int buffers.
						case 3:
						case 4:
							if (i != 0)
							{
								num1 = TlDevice.ConvertCurBinToVolt(bindex, (uint)TlDevice.ADBuffInt2[buffcnt]);
							}
							else
							{
								num1 = TlDevice.ConvertCurBinToVolt(bindex, (uint)TlDevice.ADBuffInt1[buffcnt]);
							}
							break;
						// Type 6 has its own conversion, which also takes the channel position i.
						case 6:
							if (i != 0)
							{
								num1 = TlDevice.ConvertCurBinToVoltBt0224(bindex, i, TlDevice.ADBuffBt0224_2[buffcnt]);
							}
							else
							{
								num1 = TlDevice.ConvertCurBinToVoltBt0224(bindex, i, TlDevice.ADBuffBt0224_1[buffcnt]);
							}
							break;
					}
					// Scaling is applied per dataset channel only when that channel has it turned
					// on.
					if (DaqControl.MsrToolChannel[num].ScalingOn)
					{
						num1 = DaqControl.GetScalingValue(num, num1);
					}
					MsrChannel.AppendChannelData(tempDataChVal, num, num1, 0, 0);
					// After the loop, j holds the last channel written, and its DataNum tells the
					// index of the newest sample.
					j = num;
					i++;
				}
			}
			// When enabled, arithmetic operations are recalculated for the newest sample index,
			// DataNum − 1. If the board has no channels in range, j stays 0.
			if (DaqControl.ArOperationOn)
			{
				clsArOperation2.CalcAllOperation(tempDataChVal, MsrChannel.DataChannel[tempDataChVal, j].DataNum - 1);
			}
		}

		/// <summary>
		/// Sets SampleCount to the minimum per-board sample count over the used boards. When the
		/// overall status is TriggerWait and no board's data status is still TriggerWait, it
		/// promotes the overall status to TriggerOn.
		/// </summary>
		public static void UpdateBoardStatus()
		{
			int j1;
			int i;
			int j;

			j1 = BoardConfig.UseBoardTop;
			j = MsrStatus.BoardSampleCount[BoardConfig.UseBoardTop];
			for (i = 0; i < BoardConfig.UseBoardNum; i++)
			{
				if (j > MsrStatus.BoardSampleCount[j1])
				{
					j = MsrStatus.BoardSampleCount[j1];
				}
				j1++;
			}
			MsrStatus.SampleCount = j;
			if (MsrStatus.status == TlDevice.enumMsrStatus.TriggerWait)
			{
				j1 = BoardConfig.UseBoardTop;
				bool flag = true;
				for (i = 0; i < BoardConfig.UseBoardNum; i++)
				{
					if (MsrStatus.BoardDataStatus[j1] == TlDevice.enumMsrStatus.TriggerWait)
					{
						flag = false;
					}
					j1++;
				}
				if (flag)
				{
					MsrStatus.status = TlDevice.enumMsrStatus.TriggerOn;
				}
			}
		}

		/// <summary>
		/// Routes the stop request to the USB or the LAN stop routine according to how the device
		/// is connected.
		/// </summary>
		public static void StopSampling()
		{
			if (TlDevice.BoardConfig.DeviceConnect == TlDevice.enumDeviceConnect.Usb)
			{
				TlDevice.StopSamplingUsb();
			}
			else
			{
				TlDevice.StopSamplingLan();
			}
		}

		/// <summary>
		/// Sends the stop call that matches each used board's type, skipping boards whose driver is
		/// not loaded.
		/// </summary>
		public static void StopSamplingUsb()
		{
			// With LowHighSpeedMeasureMode equal to 1, no stop call is sent to any board.
			if (TlDevice.LowHighSpeedMeasureMode == 1)
			{
				return;
			}

			short mshort2;
			uint mint1;
			int j1;
			int i;

			j1 = TlDevice.BoardConfig.UseBoardTop;
			for (i = 0; i < TlDevice.BoardConfig.UseBoardNum; i++)
			{
				if (TlInterface.DllEnabled[TlDevice.BoardConfig.BoardType[j1]])
				{
					int bt = TlDevice.BoardConfig.BoardType[j1];
					switch (bt)
					{
						case 0:
							mshort2 = TlInterface.Tusbadsms_Sampling_Stop(TlDevice.BoardConfig.DeviceID[j1]);
							break;
						case 1:
							mshort2 = TlInterface.Tusbadsms_Sampling_Stop(TlDevice.BoardConfig.DeviceID[j1]);
							break;
						case 2:
							mshort2 = TlInterface.Tusbadm2_Adc_Stop(TlDevice.BoardConfig.DeviceID[j1]);
							break;
						case 3:
							mshort2 = TlInterface.TUSB0216AD_Stop(TlDevice.BoardConfig.DeviceID[j1]);
							break;
						case 4:
							mshort2 = TlInterface.Tusbadmh_Adc_Stop(TlDevice.BoardConfig.DeviceID[j1]);
							break;
						case 5:
							mshort2 = TlInterface.TUSBK02AD_Ad_Stop(TlDevice.BoardConfig.DeviceID[j1]);
							break;
						case 6:
							// Type 6 is stopped by its serial number rather than its device ID,
							// and its result type is uint.
							mint1 = TlInterface.TUSB0224ADM_Smpl_Stop(TlDevice.BoardConfig.DeviceSerial[j1]);
							break;
					}
				}
				j1++;
			}
		}

		/// <summary>
		/// Maps a driver return code to a message, using the table for board type btype. Types 0
		/// and 1 share one table, and so do types 2 and 4; types 3 and 5 list fewer codes.
		/// </summary>
		public static string GetErrorMessage(int btype, short errorcode)
		{
			string str;
			// This default is returned for any code missing from the type's table and for any
			// board type outside 0–5.
			str = "不明なエラーです";
			switch (btype)
			{
				case 0:
					{
						switch (errorcode)
						{
							case 0:
								{
									str = "正常終了";
									break;
								}
							case 1:
								{
									str = "ID番号が不正です";
									break;
								}
							case 2:
								{
									str = "ドライバがインストールされていません";
									break;
								}
							case 3:
								{
									str = "このデバイスはすでにオープンされています";
									break;
								}
							case 4:
								{
									str = "デバイスがオープンできません";
									break;
								}
							case 5:
								{
									str = "デバイスの接続台数が多すぎます";
									break;
								}
							case 6:
								{
									str = "デバイスが見つかりません";
									break;
								}
							case 7:
								{
									str = "このデバイスはオープンされていません";
									break;
								}
							case 8:
								{
									str = "引数が不正です";
									break;
								}
							case 9:
								{
									str = "USBの通信エラーです";
									break;
								}
							case 10:
								{
									str = "メモリ領域が確保できません";
									break;
								}
							case 11:
								{
									str = "連続取り込み動作中です";
									break;
								}
							case 12:
								{
									str = "連続取り込み済みデータはありません";
									break;
								}
							case 99:
								{
									str = "その他のエラーです";
									break;
								}
						}
						break;
					}
				case 1:
					{
						switch (errorcode)
						{
							case 0:
								{
									str = "正常終了";
									break;
								}
							case 1:
								{
									str = "ID番号が不正です";
									break;
								}
							case 2:
								{
									str = "ドライバがインストールされていません";
									break;
								}
							case 3:
								{
									str = "このデバイスはすでにオープンされています";
									break;
								}
							case 4:
								{
									str = "デバイスがオープンできません";
									break;
								}
							case 5:
								{
									str = "デバイスの接続台数が多すぎます";
									break;
								}
							case 6:
								{
									str = "デバイスが見つかりません";
									break;
								}
							case 7:
								{
									str = "このデバイスはオープンされていません";
									break;
								}
							case 8:
								{
									str = "引数が不正です";
									break;
								}
							case 9:
								{
									str = "USBの通信エラーです";
									break;
								}
							case 10:
								{
									str = "メモリ領域が確保できません";
									break;
								}
							case 11:
								{
									str = "連続取り込み動作中です";
									break;
								}
							case 12:
								{
									str = "連続取り込み済みデータはありません";
									break;
								}
							case 99:
								{
									str = "その他のエラーです";
									break;
								}
						}
						break;
					}
				case 2:
					{
						switch (errorcode)
						{
							case 0:
								{
									str = "正常に終了しました";
									break;
								}
							case 1:
								{
									str = "ID番号が正しくありません";
									break;
								}
							case 2:
								{
									str = "ドライバが初期化されていません";
									break;
								}
							case 4:
								{
									str = "接続されている台数が多すぎます";
									break;
								}
							case 5:
								{
									str = "オープンできませんでした";
									break;
								}
							case 6:
								{
									str = "デバイスが見つかりませんでした";
									break;
								}
							case 7:
								{
									str = "指定のデバイスはオープンされていません";
									break;
								}
							case 8:
								{
									str = "パラメータエラー";
									break;
								}
							case 9:
								{
									str = "USB通信エラー";
									break;
								}
							case 10:
								{
									str = "メモリ領域が確保できません";
									break;
								}
							case 11:
								{
									str = "連続取込動作中です";
									break;
								}
							case 12:
								{
									str = "連続取り込みデータはありません";
									break;
								}
							case 13:
								{
									str = "開始されていません";
									break;
								}
							case 14:
								{
									str = "メモリオーバーフロー";
									break;
								}
							case 15:
								{
									str = "データ並びエラー";
									break;
								}
						}
						break;
					}
				case 3:
					{
						switch (errorcode)
						{
							case 0:
								{
									str = "正常に終了しました";
									break;
								}
							case 2:
								{
									str = "ドライバが初期化されていません";
									break;
								}
							case 6:
								{
									str = "デバイスが見つかりませんでした";
									break;
								}
							case 8:
								{
									str = "パラメータエラー";
									break;
								}
							case 9:
								{
									str = "USB通信エラー";
									break;
								}
							case 11:
								{
									str = "連続取り込み動作中です";
									break;
								}
						}
						break;
					}
				case 4:
					{
						switch (errorcode)
						{
							case 0:
								{
									str = "正常に終了しました";
									break;
								}
							case 1:
								{
									str = "ID番号が正しくありません";
									break;
								}
							case 2:
								{
									str = "ドライバが初期化されていません";
									break;
								}
							case 4:
								{
									str = "接続されている台数が多すぎます";
									break;
								}
							case 5:
								{
									str = "オープンできませんでした";
									break;
								}
							case 6:
								{
									str = "デバイスが見つかりませんでした";
									break;
								}
							case 7:
								{
									str = "指定のデバイスはオープンされていません";
									break;
								}
							case 8:
								{
									str = "パラメータエラー";
									break;
								}
							case 9:
								{
									str = "USB通信エラー";
									break;
								}
							case 10:
								{
									str = "メモリ領域が確保できません";
									break;
								}
							case 11:
								{
									str = "連続取込動作中です";
									break;
								}
							case 12:
								{
									str = "連続取り込みデータはありません";
									break;
								}
							case 13:
								{
									str = "開始されていません";
									break;
								}
							case 14:
								{
									str = "メモリオーバーフロー";
									break;
								}
							case 15:
								{
									str = "データ並びエラー";
									break;
								}
						}
						break;
					}
				case 5:
					{
						switch (errorcode)
						{
							case 0:
								{
									str = "正常に終了しました";
									break;
								}
							case 2:
								{
									str = "ドライバが初期化されていません";
									break;
								}
							case 6:
								{
									str = "デバイスが見つかりませんでした";
									break;
								}
							case 8:
								{
									str = "パラメータエラー";
									break;
								}
							case 9:
								{
									str = "USB通信エラー";
									break;
								}
							case 11:
								{
									str = "連続取込動作中です";
									break;
								}
							case 13:
								{
									str = "開始されていません";
									break;
								}
							case 14:
								{
									str = "メモリオーバーフロー";
									break;
								}
							case 15:
								{
									str = "データ並びエラー";
									break;
								}
						}
						break;
					}
			}
			return str;
		}

		/// <summary>
		/// Maps a type 6 driver return code to its message; codes 0–8 are listed and any other code
		/// gives the unknown-error text.
		/// </summary>
		public static string GetErrorMessageBt0224(uint errorcode)
		{
			string str;
			str = "不明なエラーです";
			switch (errorcode)
			{
				case 0:
					{
						str = "正常終了しました";
						break;
					}
				case 1:
					{
						str = "引数が不正です";
						break;
					}
				case 2:
					{
						str = "接続されていません";
						break;
					}
				case 3:
					{
						str = "接続されている台数が多すぎます";
						break;
					}
				case 4:
					{
						str = "デバイスがみつかりません";
						break;
					}
				case 5:
					{
						str = "デバイスは接続されていません";
						break;
					}
				case 6:
					{
						str = "USB通信エラーです";
						break;
					}
				case 7:
					{
						str = "デバイスは接続されています";
						break;
					}
				case 8:
					{
						str = "サンプリング動作中です";
						break;
					}
				default:
					{
						str = "不明なエラーです";
						break;
					}
			}
			return str;
		}

		/// <summary>
		/// Builds the status-bar text for the current measurement state. Every state except
		/// RepeatWait shows elapsed and total time, computed as samples × SamplingClockSecValue,
		/// followed by (SampleCount/SampleNum).
		/// </summary>
		public static string GetMsrStatusString()
		{
			string str;
			double samplingValue; //経過サンプリング時間（秒）
			double maxSamplingTime; //最大サンプリング時間（秒）
			// This is the time per sample in seconds; for example, 0.01 s with SampleCount 250 and
			// SampleNum 1000 gives "2.500sec/10.000sec(250/1000)".
			double l = TlDevice.MsrConfig.SamplingClockSecValue;
			switch (TlDevice.MsrStatus.status)
			{
				case TlDevice.enumMsrStatus.Idle:
					{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * l;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * l;
						// The format "######0.000" always prints at least one integer digit and
						// exactly three decimals.
						str = "計測待機中です " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, TlDevice.BoardConfig.SampleNum);
						break;
					}
				// RepeatWait shows the repeat start time and the current time, both without
				// milliseconds, instead of sample counts.
				case TlDevice.enumMsrStatus.RepeatWait:
					{
						str = "リピート計測待機中 " + MyCsBase.GetDateTimeStringNoMsec(TlDevice.MsrStatus.RepeatStartTime) + " < " + MyCsBase.GetDateTimeStringNoMsec(DateTime.Now);
						break;
					}
				case TlDevice.enumMsrStatus.TriggerWait:
					{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * l;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * l;
						str = "計測トリガ待ちです " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, TlDevice.BoardConfig.SampleNum);
						break;
					}
				case TlDevice.enumMsrStatus.TriggerOn:
					{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * l;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * l;
						str = "計測トリガオン、計測中です " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, TlDevice.BoardConfig.SampleNum);
						break;
					}
				case TlDevice.enumMsrStatus.SampleEnd:
					{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * l;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * l;
						str = "計測正常終了しました " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, TlDevice.BoardConfig.SampleNum);
						break;
					}
				case TlDevice.enumMsrStatus.SampleError:
					{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * l;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * l;
						str = "計測エラーで中断しました " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, TlDevice.BoardConfig.SampleNum);
						// Only the error state adds the stored error message, after " >>".
						str = str + string.Format(" >>{0:s}", TlDevice.MsrStatus.ErrorMessage);
						break;
					}
				case TlDevice.enumMsrStatus.SampleStop:
					{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * l;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * l;
						str = "計測、ストップにより中断しました " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, TlDevice.BoardConfig.SampleNum);
						break;
					}
				default:
					{
						str = "計測状態は不明です";
						break;
					}
			}
			return str;
		}

		/// <summary>
		/// Builds the same status text as GetMsrStatusString for low-speed runs. The count shown in
		/// brackets is measured against LowSpeedSamplingNumber, while both times are still computed
		/// from SampleNum.
		/// </summary>
		public static string GetMsrStatusStringLow()
		{
			string str;

			//最大サンプリング数
			int lowSpeedSamplingNumber = TlDevice.MsrConfig.LowSpeedSamplingNumber;
			//1サンプリングの時間
			//littleSamplingTime (秒)
			double littleSamplingTime = TlDevice.MsrConfig.SamplingClockSecValue;

			double samplingValue;
			double maxSamplingTime;

			// This switch has no RepeatWait case, so that state falls to the default unknown-state
			// text.
			switch (TlDevice.MsrStatus.status)
			{
				case TlDevice.enumMsrStatus.Idle:
				{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * littleSamplingTime; //経過サンプリング時間（秒）
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * littleSamplingTime; //最大サンプリング時間（秒）
						str = "計測待機中です " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						// For example, SampleCount 12 with LowSpeedSamplingNumber 100 appends
						// "(12/100)".
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, lowSpeedSamplingNumber);
						break;
				}
				case TlDevice.enumMsrStatus.TriggerWait:
				{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * littleSamplingTime;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * littleSamplingTime;
						str = "計測トリガ待ちです " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, lowSpeedSamplingNumber);
						break;
				}
				case TlDevice.enumMsrStatus.TriggerOn:
				{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * littleSamplingTime;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * littleSamplingTime;
						str = "計測トリガオン、計測中です " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, lowSpeedSamplingNumber);
						break;
				}
				case TlDevice.enumMsrStatus.SampleEnd:
				{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * littleSamplingTime;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * littleSamplingTime;
						str = "計測正常終了しました " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, lowSpeedSamplingNumber);
						break;
				}
				case TlDevice.enumMsrStatus.SampleError:
				{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * littleSamplingTime;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * littleSamplingTime;
						str = "計測エラーで中断しました " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, lowSpeedSamplingNumber);
						str = str + string.Format(" >>{0:s}", TlDevice.MsrStatus.ErrorMessage);
						break;
				}
				case TlDevice.enumMsrStatus.SampleStop:
				{
						samplingValue = (double)TlDevice.MsrStatus.SampleCount * littleSamplingTime;
						maxSamplingTime = (double)TlDevice.BoardConfig.SampleNum * littleSamplingTime;
						str = "計測、ストップにより中断しました " + samplingValue.ToString("######0.000") + "sec/" + maxSamplingTime.ToString("######0.000") + "sec";
						str = str + string.Format("({0:d}/{1:d})", TlDevice.MsrStatus.SampleCount, lowSpeedSamplingNumber);
						break;
				}
				default:
				{
						str = "計測状態は不明です";
						break;
				}
			}
			return str;
		}
	}
}
