/*
 * Drives LAN-connected measurement boards over TCP with a line-based text protocol, and holds the
 * shared enums, board tables and configuration structs of TlDevice. SetupSamplingLan connects each
 * board from UseBoardTop to UseBoardTop+UseBoardNum-1 if it is not yet connected, then sends it
 * the channel mask, per-channel range, interval, cycle length and ring length. Every command uses
 * the same exchange: SendCommandTcip writes the text with CR LF, RecieveCommandTcip reads until a
 * line containing OK, and WaitSendPromptTcip reads the single '>' prompt byte. StartSamplingLan
 * sends "conv begin" to each board and then starts SamplingThread, and StopSamplingLan sends "conv
 * end". The static tcpClient and networkStream arrays carry the connections between these calls,
 * so SetupSamplingLan must run before the start and stop methods.
 */
namespace Labdaq7
{
	using System;
	using System.Text;
	using System.Threading;
	using System.Net.Sockets;
	using System.Windows.Forms;

	partial class TlDevice
	{

		public enum enumMsrBaseMode
		{
			Normal
			, TriggerRepeat
		}
		public enum enumMsrMode
		{
			Single
			, Repeat
			, Interval
		}
		/// <summary>
		/// StartSamplingLan sets the overall status and every board slot to TriggerWait. A start
		/// that fails sets the overall status to SampleError.
		/// </summary>
		public enum enumMsrStatus
		{
			Idle
			, TriggerWait
			, TriggerOn
			, SampleEnd
			, SampleStop
			, SampleError
			, RepeatWait
		}
		public enum enumSamplingErrorCode
		{
			None
			, FuncError
			, OverFlowError
			, ClocError
			, ConvertError
		}
		public enum enumStartMode
		{
			Immediate
			, Trigger
			, SoftTrigger
		}
		public enum enumDeviceConnect
		{
			Usb
			, Lan
		}

		/// <summary>
		/// In the LAN path only Range is read, taken from the BoardTypeList2 entry chosen by
		/// BoardConfig.BoardType2 and indexed by MsrConfig.InputRange.
		/// </summary>
		public struct structBoardType
		{
			public string Name;
			public int ChannelMax;
			public int Resolution;
			public int RateMax;
			public int RangeMax;
			public string[] Range;
			public double[] MaxVolt;
			public double[] MinVolt;
			public int TrigTypeMax;
			public string[] TrigType;
			public int TriggerLevelMin;
			public int TriggerLevelMax;
			public int TriggerHyLevelMin;
			public int TriggerHyLevelMax;
			public int PreTriggerNumMin;
			public int PreTriggerNumMax;
			public int TotallenMin;
			public int TotallenMax;
			public int BaseTriggerNumMin;
			public int BaseTriggerNumMax;
		};




		/// <summary>
		/// Each list has 32 default-initialised slots. BoardType2 values must therefore stay within
		/// 0..31, and the chosen entry's Range array must be filled before LAN setup.
		/// </summary>
		public static structBoardType[] BoardTypeList = new structBoardType[32];
		public static structBoardType[] BoardTypeList2 = new structBoardType[32];

		/// <summary>
		/// Sixteen labels. Row i of Bt0224ClockIntDivValue holds the two values paired with label
		/// i, so both tables must keep the same order and count.
		/// </summary>
		public static string[] Bt0224ClockIntSource =
		{
			  "512kS/秒"
			, "256kS/秒"
			, "128kS/秒"
			, "64kS/秒"
			, "400kS/秒"
			, "200kS/秒"
			, "100kS/秒"
			, "50kS/秒"

			,"352.865kS/秒"
			, "176.432kS/秒"
			, "88.2162kS/秒"
			, "44.1081kS/秒"
			, "384kS/秒"
			, "192kS/秒"
			, "96kS/秒"
			, "48kS/秒"
		};
		/// <summary>
		/// Four labels, paired row by row with Bt0224ClockExtDivValue.
		/// </summary>
		public static string[] Bt0224ClockExtSource =
		{
			  "(外部/32S)/秒"
			, "(外部/64S)/秒"
			, "(外部/128S)/秒"
			, "(外部/256S)/秒"
		};
		public static int[,] Bt0224ClockIntDivValue =
		{
			  {1,162}
			, {0,162}
			, {0,162}
			, {0,162}
			, {1,127}
			, {0,127}
			, {0,127}
			, {0,127}
			, {1,111}
			, {0,111}
			, {0,111}
			, {0,111}
			, {1,121}
			, {0,121}
			, {0,121}
			, {0,121}
		};

		public static int[,] Bt0224ClockExtDivValue =
		{
			 { 0, 256}
			,{ 0, 256}
			,{ 0, 256}
			,{ 0, 256}
		};


		/// <summary>
		/// Per-board arrays are indexed by board number. The fields from BoardType2 onward are the
		/// ones the LAN path reads: IpAddress and PortNumber for connecting, ChannelLen2 for the
		/// channel count, and BoardType2 for the range lookup.
		/// </summary>
		public struct structBoardConfig
		{
			public enumDeviceConnect DeviceConnect;
			public DaqControl.enumSyncMode SyncMode;
			public int UseBoardNum;
			public int UseBoardTop;
			public int ChannelNum;
			public int SampleNum;
			public int[] BoardType;
			public short[] DeviceID;
			public string[] DeviceSerial;
			public int[] DeviceMode;
			public int[] ChannelStart;
			public int[] ChannelEnd;
			public int[] ChannelLen;
			public short[] OpenedID;
			public int[,] InputCouple;
			public int[,] InputAtt;
			public int[,] InputGain;
			public int[,,,,] CalibOffset;
			public double[,,,] CalibLsbv;

			public int[] BoardType2;
			public string[] IpAddress;
			public int[] PortNumber;
			public int[] ChannelStart2;
			public int[] ChannelEnd2;
			public int[] ChannelLen2;
			public bool[] OpenedLan;
		}

		/// <summary>
		/// Of these fields, LAN setup reads InputRange and SamplingClockSecValue.
		/// </summary>
		public struct structMsrConfig
		{	
			public enumMsrBaseMode	MsrBaseMode;
			public int				MsrBaseTriggerDataNum;
			public enumMsrMode				MsrMode;
			public int				RepeatWaitSec;
			public int				IntervalCycle;
			public enumStartMode				StartMode;
			public int				DataBufferSize;
			public int				DataReadSize;
			public int				InputRange;
			public int				InputCouple;
			public int				InputAtt;
			public int				InputGain;
			public int				SamplingClockMode;
			public int				SamplingClockSource;
			public int				SamplingClockDivider;
			public int				Ch2ClockPhase;
			public int				AverageNum;
			public int				FilterMode;
			public double			SamplingClockValue;
			public int				SamplingClockUnit;
			public double			SamplingClockSecValue;
			public int				TriggerSource;
			public int				TriggerChannel;
			public int				TriggerLevel;
			public int				TriggerHyLevel;
			public int				TriggerUpperLimit;
			public int				TriggerLowerLimit;
			public int				PreTriggerNum;
			public int				LowSpeedIntervalSec;
			public int				LowSpeedSamplingNumber;
		}

		//==========================================================================================
		// 計測ステータス
		//==========================================================================================
		public struct structMsrStatus
		{
			public enumMsrStatus status;                    // 計測ステータス
			public enumSamplingErrorCode ErrorCode;         // エラーコード
			public string ErrorMessage;                     // エラーメッセージ
			public DateTime RepeatStartTime;                // リピート機能のWait開始時間
			public int SampleCount;
			public bool PauseOn;
			/// <summary>
			/// StartSamplingLan writes indices 0 through 7 of BoardStatus and BoardDataStatus, so
			/// both arrays need at least eight elements before a LAN start.
			/// </summary>
			public enumMsrStatus[] BoardStatus;             // 計測機器のステータス
			public enumMsrStatus[] BoardDataStatus;         // 計測機器のデータ取込みステータス
			public int[] BoardSampleCount;                  // 現在のサンプル数（計測機器毎）
			public int[,] BoardChannelSampleCount;          // 現在のサンプル数（計測機器、チャネル毎）
			public int[] BoardPreTrigSampleCount;           // プレトリガータイミングまでのサンプル数（計測機器毎）
			public int[] BoardPreTrigOnCount;               // プレトリガータイミングまでのサンプル数（計測機器毎）
			public bool[] BoardPreTrigOn;                   // プレトリガータイミング
		}


		//==========================================================================================
		// Tadsms ライブラリ用構造体
		// 変更不可
		//==========================================================================================
		public struct structTadsms_setting
		{
			public byte ChLen;
			public byte ChPattern1;
			public byte ChPattern2;
			public byte ChPattern3;
			public byte ChPattern4;
			public byte ChPattern5;
			public byte ChPattern6;
			public byte ChPattern7;
			public byte ChPattern8;
			public byte ChPattern9;
			public byte ChPattern10;
			public byte ChPattern11;
			public byte ChPattern12;
			public byte ChPattern13;
			public byte ChPattern14;
			public byte ChPattern15;
			public byte ChPattern16;
			public byte ChPatternRange1;
			public byte ChPatternRange2;
			public byte ChPatternRange3;
			public byte ChPatternRange4;
			public byte ChPatternRange5;
			public byte ChPatternRange6;
			public byte ChPatternRange7;
			public byte ChPatternRange8;
			public byte ChPatternRange9;
			public byte ChPatternRange10;
			public byte ChPatternRange11;
			public byte ChPatternRange12;
			public byte ChPatternRange13;
			public byte ChPatternRange14;
			public byte ChPatternRange15;
			public byte ChPatternRange16;
			public byte TriggerType;
			public short TriggerLevel;
			public byte TriggerCh;
			public byte ClockSel;
			public int SamplingClock;
			public int PreTriggerLen;
			public int TotalLen;
		}

		//==========================================================================================
		// Lan接続用宣言
		//==========================================================================================
		private static TcpClient[] tcpClient = new TcpClient[8];      // Lan通信用クラス
		/// <summary>
		/// Both arrays are indexed by board number, so every board in the used range must have a
		/// number below 8. A null slot means the board is not connected. SetupSamplingLan fills the
		/// slot, and its SocketException handler clears it.
		/// </summary>
		private static NetworkStream[] networkStream = new NetworkStream[8]; // Lan通信のデータ通信用ストリーム

		/// <summary>
		/// LAN通信用計測機器の計測環境設定
		/// </summary>
		public static bool SetupSamplingLan()
		{
			// Stops at the first failing board and returns false. Boards before it keep the
			// settings they were already sent. Failures in RecieveCommandTcip return without a
			// message box.
			string Caption = "計測開始";
			string IpAddress;
			string SetData;
			string Range;
			int PortNumber;
			int BdNo;

			//--------------------------------
			// 計測機器が未設定の場合
			//--------------------------------
			if (BoardConfig.UseBoardNum <= 0)
			{
				MessageBox.Show("計測デバイスが設定されていません", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			//--------------------------------
			// IPアドレスチェック
			//--------------------------------
			BdNo = BoardConfig.UseBoardTop;
			// BdNo advances only after a board has fully succeeded, so inside the catch it still
			// names the board that failed.
			for (int j = 0; j < BoardConfig.UseBoardNum; j++)
			{

				try
				{
					// IPアドレス
					IpAddress = BoardConfig.IpAddress[BdNo];

					// IPアドレス形式チェック
					if (System.Net.IPAddress.TryParse(IpAddress, out System.Net.IPAddress _) == false)
					{
						MessageBox.Show("IPアドレスが不正です >" + IpAddress, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

						return false;
					}

					// Only numeric address text passes the TryParse check above, so host names are
					// rejected.
					PortNumber = BoardConfig.PortNumber[BdNo];
					if (PortNumber < 0 || PortNumber > 65535)
					{
						MessageBox.Show("ポート番号が不正です >" + PortNumber.ToString(), Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

						return false;
					}

					//--------------------------------
					// TcpClient作成
					//--------------------------------
					if (tcpClient[BdNo] == null)
					{
						// A connection is opened only for an empty slot. On later calls the
						// existing stream is reused and no opening prompt is awaited, because the
						// previous exchange already read its closing '>'.
						tcpClient[BdNo] = new TcpClient();
						// Connect raises SocketException when the board cannot be reached, and the
						// catch below handles it.
						tcpClient[BdNo].Connect(IpAddress, PortNumber);   // 新しいIPアドレスとポートで通信
						networkStream[BdNo] = tcpClient[BdNo].GetStream();
						// The 10-second timeouts make a silent device fail instead of hanging. A
						// timeout shows up as an IOException, which the helper methods report
						// as a false result.
						networkStream[BdNo].ReadTimeout = 10000;
						networkStream[BdNo].WriteTimeout = 10000;

						//-------------
						// 受信
						//-------------
						if (WaitSendPromptTcip(networkStream[BdNo]) == false)
						{
							// The board's first '>' prompt must be read before any command is sent
							// on a new connection.
							MessageBox.Show("コマンド待ち受信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}

					//--------------------
					// チャネル設定
					//--------------------
					byte ChStrings = 0;
					// Sets the lowest ChannelLen2 bits. For example, 3 channels give
					// 0x01+0x02+0x04 = 0x07, sent as "set ch 0x07". Past eight channels ChBit
					// shifts out to 0, so the mask stops at 0xFF. Zero channels give 0x00.
					byte ChBit = 0x01;
					for (int i = 0; i < BoardConfig.ChannelLen2[BdNo]; i++)
					{
						ChStrings += ChBit;
						ChBit <<= 1;
					}
					SetData = "set ch 0x" + ChStrings.ToString("X2");

					//-------------
					// 送信
					//-------------
					if (SendCommandTcip(networkStream[BdNo], SetData) == false)
					{
						MessageBox.Show("コマンド送信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (RecieveCommandTcip(networkStream[BdNo]) == false)
					{
						// RecieveCommandTcip returns false only on end of stream, a timeout or a
						// socket error.
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (WaitSendPromptTcip(networkStream[BdNo]) == false)
					{
						// The prompt byte follows the OK line. Reading it here, before the next
						// command, keeps each send/response/prompt exchange aligned.
						MessageBox.Show("コマンド待ち受信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					//------------------
					// 計測レンジ設定
					//------------------
					for (int i = 0; i < BoardConfig.ChannelLen2[BdNo]; i++)
					{
						// レンジ文字列作成
						Range = BoardTypeList2[BoardConfig.BoardType2[BdNo]].Range[MsrConfig.InputRange];

						//-------------
						// 送信
						//-------------
						SetData = "set ra ch" + i.ToString() + " " + Range;
						// Every channel from 0 to ChannelLen2-1 gets the same range text,
						// producing commands such as "set ra ch0 " followed by the Range entry.
						if (SendCommandTcip(networkStream[BdNo], SetData) == false)
						{
							MessageBox.Show("コマンド送信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						//-------------
						// 受信
						//-------------
						if (RecieveCommandTcip(networkStream[BdNo]) == false)
						{
							return false;
						}

						//-------------
						// 受信
						//-------------
						if (WaitSendPromptTcip(networkStream[BdNo]) == false)
						{
							MessageBox.Show("コマンド待ち受信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}

					//-------------------
					// サンプリング設定
					// [BTD])3オフの場合
					//-------------------
					int Us = (int)(MsrConfig.SamplingClockSecValue * 10.0);
					// Us is SamplingClockSecValue times ten, truncated, then divided evenly across
					// the channels. For example, 100.0 gives Us = 1000; with 4 channels that
					// becomes "set interval 250", and with 3 channels it becomes 333, dropping the
					// remainder. ChannelLen2 must be nonzero, because DivideByZeroException is not
					// caught by the SocketException handler.
					int UsBunriki = Us / BoardConfig.ChannelLen2[BdNo];
					SetData = "set interval " + UsBunriki.ToString();

					//-------------
					// 送信
					//-------------
					if (SendCommandTcip(networkStream[BdNo], SetData) == false)
					{
						MessageBox.Show("コマンド送信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (RecieveCommandTcip(networkStream[BdNo]) == false)
					{
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (WaitSendPromptTcip(networkStream[BdNo]) == false)
					{
						MessageBox.Show("コマンド待ち受信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					//-------------------
					// サンプリング設定
					// [BTD])3オンの場合
					//-------------------
					double Sec2 = MsrConfig.SamplingClockSecValue * 10.0;
					// Uses the same scaled value but does not divide it by the channel count, so
					// 100.0 gives "set cyclelen 1000". Both interval and cyclelen are always sent.
					SetData = "set cyclelen " + ((int)Sec2).ToString();

					//-------------
					// 送信
					//-------------
					if (SendCommandTcip(networkStream[BdNo], SetData) == false)
					{
						MessageBox.Show("コマンド送信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (RecieveCommandTcip(networkStream[BdNo]) == false)
					{
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (WaitSendPromptTcip(networkStream[BdNo]) == false)
					{
						MessageBox.Show("コマンド待ち受信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					//--------------------
					// リングレングス
					//--------------------
					SetData = "set re " + BoardConfig.SampleNum.ToString();

					//-------------
					// 送信
					//-------------
					if (SendCommandTcip(networkStream[BdNo], SetData) == false)
					{
						MessageBox.Show("コマンド送信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (RecieveCommandTcip(networkStream[BdNo]) == false)
					{
						return false;
					}

					//-------------
					// 受信
					//-------------
					if (WaitSendPromptTcip(networkStream[BdNo]) == false)
					{
						MessageBox.Show("コマンド待ち受信エラー", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					BdNo++;
				}
				catch (SocketException SN)
				{
					// Only SocketException is handled here. The helpers turn stream errors into
					// false results, and any other exception passes to the caller.
					MessageBox.Show("計測開始エラー >" + SN.Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

					// The failed board's stream and client are closed and cleared from the
					// arrays, so the next call connects again.
					if (networkStream[BdNo] != null)
					{
						networkStream[BdNo].Close();
						networkStream[BdNo] = null;
					}
					if (tcpClient[BdNo] != null)
					{
						tcpClient[BdNo].Close();
						tcpClient[BdNo] = null;
					}

					return false;
				}
			}

			// Returns true only when every board in the range connected and acknowledged all of
			// its setting commands.
			return true;
		}

		/// <summary>
		/// TCIPプロンプト受信
		/// </summary>
		public static bool WaitSendPromptTcip(NetworkStream nstream)
		{
			byte[] ReadBuffer = new byte[TlDevice.BD_CHANNEL_MAX];

			try
			{
				// Reads exactly one byte and returns true only if it is '>'; any other byte is
				// consumed and lost. At end of stream Read returns 0, the buffer stays zeroed, its
				// first character is not '>', and the result is false.
				int lenr = nstream.Read(ReadBuffer, 0, 1);

				string ResponseData = Encoding.ASCII.GetString(ReadBuffer);
				if (ResponseData.Substring(0, 1) == ">")
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (System.Net.Sockets.SocketException)
			{
				return false;
			}
			catch (System.IO.IOException)
			{
				return false;
			}
		}


		/// <summary>
		/// TCIPプロンプト受信
		/// </summary>
		public static bool WaitSendPromptTcip2(NetworkStream nstream)
		{
			byte[] ReadBuffer = new byte[TlDevice.BD_CHANNEL_MAX];

			try
			{
				// Discards bytes until a '>' arrives, so any text still queued ahead of the prompt
				// is skipped. Returns false if the stream ends first; a read timeout ends the wait
				// through IOException.
				while (true)
				{
					int lenr = nstream.Read(ReadBuffer, 0, 1);
					if (lenr == 0) return false;

					string ResponseData = Encoding.ASCII.GetString(ReadBuffer);
					if (ResponseData.Substring(0, 1) == ">")
					{
						break;
					}
				}

				return true;
			}
			catch (System.Net.Sockets.SocketException)
			{
				return false;
			}
			catch (System.IO.IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// TCIPコマンド送信
		/// </summary>
		public static bool SendCommandTcip(NetworkStream nstream, string command)
		{
			int i;
			// SendBytes holds BD_CHANNEL_MAX bytes, so a command may be at most BD_CHANNEL_MAX-2
			// ASCII bytes. A longer command throws IndexOutOfRangeException, which neither catch
			// handles. Encoding.ASCII replaces non-ASCII characters with '?'.
			Byte[] SendBytes = new byte[BD_CHANNEL_MAX];

			//--------------------
			// 文字列作成
			//--------------------
			try
			{
				Byte[] WriteBuffer = Encoding.ASCII.GetBytes(command);

				for (i = 0; i < WriteBuffer.Length; i++)
				{
					SendBytes[i] = WriteBuffer[i];
				}

				SendBytes[WriteBuffer.Length] = 0x0D;	// CarriageReturn		(CR)
				SendBytes[WriteBuffer.Length + 1] = 0x0A;	// Line Feed			(LF)
				// Writes the command bytes followed by CR LF. For example, "set re 1000" goes out
				// as 13 bytes.
				nstream.Write(SendBytes, 0, WriteBuffer.Length + 2);

				return true;
			}
			catch (System.Net.Sockets.SocketException)
			{
				return false;
			}
			catch (System.IO.IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// TCIPレスポンス受信
		/// </summary>
		public static bool RecieveCommandTcip(NetworkStream nstream)
		{
			Byte[] ReadBuffer = new byte[BD_CHANNEL_MAX];

			try 
			{
				// RecBuf collects text byte by byte and drops CR. At each LF, text containing "OK"
				// ends the read with true, and text containing "Empty" is cleared. Any other text
				// is kept, so later lines append to it and OK is still found. Example:
				// "Empty\r\nOK\r\n" clears after the first line and returns on the second. The
				// trailing '>' is left for WaitSendPromptTcip.
				string RecBuf = "";
				while (true)
				{
					int lenr = nstream.Read(ReadBuffer, 0, 1);
					if (lenr == 0) return false;
					string RecData = Encoding.ASCII.GetString(ReadBuffer);
					string Rec = RecData.Substring(0, 1);

					if (Rec == "\n")
					{
						if (RecBuf.IndexOf("OK") >= 0) break;  // OKを受け取ったら戻る
						else if(RecBuf.IndexOf("Empty") >= 0) RecBuf = "";
					}
					else if (Rec == "\r")
					{
						continue;
					}
					else
					{
						RecBuf += Rec;
					}
				}

				return true;
			}
			catch (System.Net.Sockets.SocketException)
			{
				return false;
			}
			catch (System.IO.IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// 受信バッファクリア
		/// </summary>
		public static bool ClearReadBufferTcip(NetworkStream nstream)
		{
			Byte[] ReadBuffer = new byte[BD_CHANNEL_MAX];

			try
			{
				// Always covers channels 0 to 7, regardless of ChannelLen2. For each channel it
				// sends "convert read chN" and discards the reply. The read ends at a '>' byte, or
				// at a line containing "Empty", after which the following prompt is read and its
				// result ignored. Any other line is dropped at its LF.
				for (int i = 0; i < 8; i++)
				{
					string SetData = "convert read ch" + i.ToString();

					// A send failure returns false without a message. Only exceptions raised while
					// reading show one.
					if (SendCommandTcip(nstream, SetData) == false)
					{
						return false;
					}

					string RecBuf = "";
					while (true)
					{
						int lenr = nstream.Read(ReadBuffer, 0, 1);
						if (lenr == 0) return false;
						string RecData = Encoding.ASCII.GetString(ReadBuffer);
						string Rec = RecData.Substring(0, 1);

						if (Rec == ">")
						{
							break;
						}
						else if (Rec == "\n")
						{
							if (RecBuf.IndexOf("Empty") >= 0)
							{
								WaitSendPromptTcip(nstream);
								break;
							}
							else
							{
								RecBuf = "";
							}
						}
						else if (Rec == "\r") continue;
						else
						{
							RecBuf += Rec;
						}
					}
				}
				return true;
			}
			catch (System.Net.Sockets.SocketException sex)
			{
				MessageBox.Show("計測機器、受信バッファクリアエラー >" + sex.Message);
				return false;
			}
			catch (System.IO.IOException iex)
			{
				MessageBox.Show("計測機器、受信バッファクリアエラー >" + iex.Message);
				return false;
			}
		}

		/// <summary>
		/// LAN通信の計測開始
		/// </summary>
		public static bool StartSamplingLan()
		{
			//---------------------------------------
			// 計測結果、計測状態のクリア
			//---------------------------------------
			ClearMsrStatus();

			//---------------------------------------
			// 計測開始
			//---------------------------------------
			MsrStatus.status = enumMsrStatus.TriggerWait;
			// All eight slots are set, not only the boards in use.
			for (int i = 0; i < 8; i++)
			{
				MsrStatus.BoardStatus[i] = enumMsrStatus.TriggerWait;
				MsrStatus.BoardDataStatus[i] = enumMsrStatus.TriggerWait;
			}

			DaqControl.SamplingStop = false;
			DaqControl.SamplingPause = false;

			//------------------------
			// サンプリングスレッド
			//------------------------
			SamplingThread = new Thread(new ThreadStart(SamplingProc));

			//----------------
			// 計測開始
			//----------------
			int BdNo = BoardConfig.UseBoardTop;
			// SamplingThread is created above but started only after every board in the range has
			// answered "conv begin" with OK and a prompt. The first failure breaks out of the
			// loop.
			bool Error = false;
			for (int i = 0; i < BoardConfig.UseBoardNum; i++)
			{
				//-------------
				// 送信
				//-------------
				String SetData = "conv begin";
				if (SendCommandTcip(networkStream[BdNo], SetData) == false)
				{
					Error = true;
					break;
				}

				//-------------
				// 受信
				//-------------
				if (RecieveCommandTcip(networkStream[BdNo]) == false)
				{
					Error = true;
					break;
				}

				//-------------
				// 受信
				//-------------
				if (WaitSendPromptTcip(networkStream[BdNo]) == false)
				{
					Error = true;
					break;
				}

				if (Error == true) break;

				//-------------
				// 機器No.変更
				//-------------
				BdNo++;
			}

			//--------------------
			// 停止
			//--------------------
			if (Error == true)
			{
				// Sends "conv end" to every board in the range, including those that never
				// received "conv begin".
				StopSamplingLan();

				MsrStatus.status = enumMsrStatus.SampleError;

				return false;
			}
			else
			{
				try
				{
					// If Start throws, false is returned and MsrStatus keeps the TriggerWait
					// values set above.
					SamplingThread.Start();
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// LAN通信の計測停止
		/// </summary>
		public static void StopSamplingLan()
		{
			// Results are ignored, so each board in the range gets "conv end" even if an earlier
			// board failed. WaitSendPromptTcip2 skips any bytes queued ahead of the prompt.
			int BdNo = BoardConfig.UseBoardTop;
			for (int i = 0; i < BoardConfig.UseBoardNum; i++)
			{
				//-------------
				// 送信
				//-------------
				String SetData = "conv end";
				SendCommandTcip(networkStream[BdNo], SetData);

				//-------------
				// 受信
				//-------------
				WaitSendPromptTcip2(networkStream[BdNo]);

				BdNo++;
			}
		}


		public static int LowHighSpeedMeasureMode = 0;
	}
}
