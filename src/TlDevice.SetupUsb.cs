/*
 * Configures the USB-connected measurement boards before sampling by passing the settings held in
 * MsrConfig to each board through the TlInterface driver calls, and for some board types it also
 * allocates the sample buffers. SetupSamplingUsb walks BoardConfig.UseBoardNum consecutive board
 * indices starting at BoardConfig.UseBoardTop. For each board it picks the driver calls by board
 * type, and it stops at the first failing call with an error dialog and a false result. In normal
 * mode each supported type is configured on its own. In synchronised mode only TUSBAD24 boards are
 * configured, and their SyncAdj calls follow a fixed order across the sub boards and the master.
 * StartSampling first calls StopSampling and then hands off to the USB or LAN start routine chosen
 * by the connection type and LowHighSpeedMeasureMode.
 */
using System;
using System.Windows.Forms;

namespace Labdaq7
{
    partial class TlDevice
     
    {
        /// <summary>
        /// Returns true when every used board accepted its settings, and false after showing one
        /// error dialog. Settings already sent to earlier boards are not undone when a later call
        /// fails, so a false result can leave boards partly configured. The board range runs from
        /// BoardConfig.UseBoardTop to UseBoardTop + UseBoardNum - 1, so those boards must sit at
        /// consecutive indices in the BoardConfig arrays.
        /// </summary>
        public static bool SetupSamplingUsb()
        {
            // Every error dialog shown by this method uses this title.
            string strTitle = "計測開始";

            // With no boards in use there is nothing to configure, so a count of zero or less is
            // rejected before any device is opened.
            if (BoardConfig.UseBoardNum<=0)
            {
                MessageBox.Show("計測デバイスが設定されていません", strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string strMsg;

            // Each driver call takes its arguments in byte, short or int widths, so the MsrConfig
            // values are narrowed by the casts below to fit those parameters.
            byte bSamplingClockMode;
            byte bSamplingClockSource;
            byte bSamplingClockDivider;
            short sSamplingClockDivider;
            byte bTrigger1Source;
            byte bTrigger1Channel;
            int iTriggerCount;
            byte bInputRange;
            byte bAverageNum;
            short sTriggerLevel;
            short sTriggerHyLevel;

            int iTriggerLevel;
            int iTriggerHyLevel;

            byte bBoard;
            byte bChannel;
            byte bBtSyncMode;
            byte bCountUpClock;

            int iBoard;
            int iMaxChannelLen;
            short sRtn;
            uint uiRtn;

            string strBoardSerial;

            //同期動作モードかどうかで初期化方法が異なる
            if (BoardConfig.SyncMode == DaqControl.enumSyncMode.Normal)
            {//マスタボードのみをオープンして通常通り初期化
                // Only the first used board's open state is checked here; when its OpenedID is -1,
                // OpenDevice is called, and the other boards' OpenedID entries are not read.
                iBoard = BoardConfig.UseBoardTop;
                if (BoardConfig.OpenedID[iBoard] == -1)
                {
                    OpenDevice();
                }

                // ii only counts boards, while iBoard indexes the BoardConfig arrays and is
                // advanced at the end of each pass. For example, UseBoardTop 2 and UseBoardNum 3
                // configure indices 2, 3 and 4.
                for (int ii = 0; ii < BoardConfig.UseBoardNum; ii++)
                {
                    // DllEnabled is indexed by board type, so a board whose driver library is
                    // flagged as unavailable stops the whole setup before any call is made for
                    // that board.
                    if (TlInterface.DllEnabled[BoardConfig.BoardType[iBoard]] == false)
                    {
                        strMsg = "デバイスのドライバーがインストールされていません";
                        MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // The serial is read for every board but is passed only to the TUSB0224ADM
                    // calls, which address a board by serial string; the other types use
                    // BoardConfig.DeviceID.
                    strBoardSerial = BoardConfig.DeviceSerial[iBoard];
                    switch (BoardConfig.BoardType[iBoard])
                    {
                        // TUSBADA and TUSBADM boards get no per-board settings here; for these
                        // types this method only sizes ADBuffShort1 after the loop.
                        case TlInterface.BOARD_TYPE_TUSBADA:
                        case TlInterface.BOARD_TYPE_TUSBADM:
                            break;

                        case TlInterface.BOARD_TYPE_TUSBADM2:
                            // Any nonzero InputRange is sent as 1, so the channel and range
                            // arguments are always equal: 0 gives (0, 0) and 3 gives (1, 1).
                            if (MsrConfig.InputRange == 0)
                            {
                                bChannel = 0;
                                bInputRange = 0;
                            }
                            else
                            {
                                bChannel = 1;
                                bInputRange = 1;
                            }
                            // The input type goes first, and a failure here returns before the
                            // clock and threshold calls are made.
                            sRtn = TlInterface.Tusbadm2_InputType(BoardConfig.DeviceID[iBoard], bChannel, bInputRange);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                // Failures from the drivers that return a short are described by
                                // GetErrorMessage, which takes the board type and the code. The
                                // TUSB0224ADM calls instead treat any nonzero uint as a failure
                                // and use GetErrorMessageBt0224.
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("Tusbadm2_InputType = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // SamplingClockMode is reduced to 0 or 1 before the clock call.
                            if (MsrConfig.SamplingClockMode == 0)
                            {
                                bSamplingClockMode = 0;
                            }
                            else
                            {
                                bSamplingClockMode = 1;
                            }

                            // Ch2ClockPhase is also reduced to 0 or 1, and it is passed in the
                            // channel argument of the clock call.
                            if (MsrConfig.Ch2ClockPhase == 0)
                            {
                                bChannel = 0;
                            }
                            else
                            {
                                bChannel = 1;
                            }

                            // This driver gets the divider narrowed to short, while the TUSB0216AD
                            // call below takes MsrConfig.SamplingClockDivider without a cast.
                            sSamplingClockDivider = (short)MsrConfig.SamplingClockDivider;
                            sRtn = TlInterface.Tusbadm2_Clock_Select(BoardConfig.DeviceID[iBoard], bSamplingClockMode, bChannel, sSamplingClockDivider);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("Tusbadm2_Clock_Select = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // Both trigger thresholds are narrowed to short for
                            // Tusbadm2_ThLevel_Set.
                            sTriggerLevel = (short)MsrConfig.TriggerLevel;
                            sTriggerHyLevel = (short)MsrConfig.TriggerHyLevel;
                            sRtn = TlInterface.Tusbadm2_ThLevel_Set(BoardConfig.DeviceID[iBoard], sTriggerLevel, sTriggerHyLevel);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("Tusbadm2_ThLevel_Set = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            break;

                        // The order for this type is clock, then trigger level, then input. Each
                        // step returns on failure, so a rejected clock setting leaves the level
                        // and input settings unsent.
                        case TlInterface.BOARD_TYPE_TUSBAD16:
                            if (MsrConfig.SamplingClockMode == 0)
                            {
                                bSamplingClockMode = 0;
                            }
                            else
                            {
                                bSamplingClockMode = 1;
                            }

                            sRtn = TlInterface.TUSB0216AD_AdClk_Set(BoardConfig.DeviceID[iBoard], MsrConfig.SamplingClockDivider, bSamplingClockMode);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("TUSB0216AD_AdClk_Set = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            // Only the hysteresis is narrowed to short here; TriggerLevel is
                            // passed as MsrConfig holds it.
                            sTriggerHyLevel = (short)MsrConfig.TriggerHyLevel;
                            sRtn = TlInterface.TUSB0216AD_Level_Set(BoardConfig.DeviceID[iBoard], MsrConfig.TriggerLevel, sTriggerHyLevel);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("TUSB0216AD_Level_Set = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            // Unlike the TUSBADM2 and TUSBADMH cases, InputRange is passed through
                            // unchanged for both arguments, so InputRange 2 sends channel 2 and
                            // range 2.
                            bChannel = (byte)MsrConfig.InputRange;
                            bInputRange = (byte)MsrConfig.InputRange;
                            sRtn = TlInterface.TUSB0216AD_Input_Set(BoardConfig.DeviceID[iBoard], bChannel, bInputRange);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("TUSB0216AD_Input_Set = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            break;

                        // This uses the same input-type mapping as TUSBADM2: 0 gives (0, 0), and
                        // any other value gives (1, 1).
                        case TlInterface.BOARD_TYPE_TUSBADMH:
                            if (MsrConfig.InputRange == 0)
                            {
                                bChannel = 0;
                                bInputRange = 0;
                            }
                            else
                            {
                                bChannel = 1;
                                bInputRange = 1;
                            }
                            sRtn = TlInterface.Tusbadmh_InputType(BoardConfig.DeviceID[iBoard], bChannel, bInputRange);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("Tusbadmh_InputType = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // Clock mode 0 sends the configured source. Any other mode sends the
                            // fixed source value 5 and ignores SamplingClockSource.
                            if (MsrConfig.SamplingClockMode == 0)
                            {
                                bSamplingClockSource = (byte)MsrConfig.SamplingClockSource;
                            }
                            else
                            {
                                bSamplingClockSource = 5;
                            }
                            // This driver takes the divider minus one, so a configured divider of
                            // 10 is sent as 9.
                            bSamplingClockDivider = (byte)(MsrConfig.SamplingClockDivider - 1);
                            // AverageNum is narrowed to byte and sent in the same call as the
                            // clock settings.
                            bAverageNum = (byte)MsrConfig.AverageNum;
                            sRtn = TlInterface.Tusbadmh_Clock_Select(BoardConfig.DeviceID[iBoard], bSamplingClockSource, bSamplingClockDivider, bAverageNum);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("Tusbadmh_Clock_Select = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // This driver receives the trigger levels without narrowing.
                            sRtn = TlInterface.Tusbadmh_ThLevel_Set(BoardConfig.DeviceID[iBoard], MsrConfig.TriggerLevel, MsrConfig.TriggerHyLevel);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("Tusbadmh_ThLevel_Set = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            break;

                        case TlInterface.BOARD_TYPE_TUSBK02:
                            // Immediate and soft-trigger starts send trigger source 0 with no
                            // pre-trigger count. Otherwise the source is offset by one, so
                            // TriggerSource 0 is sent as 1, and PreTriggerNum is used as the
                            // count.
                            if (MsrConfig.StartMode == enumStartMode.Immediate || MsrConfig.StartMode == enumStartMode.SoftTrigger)
                            {
                                bTrigger1Source = 0;
                                iTriggerCount = 0;
                            }
                            else
                            {
                                bTrigger1Source = (byte)(1 + MsrConfig.TriggerSource);
                                iTriggerCount = MsrConfig.PreTriggerNum;
                            }
                            // The levels are narrowed to short and sent whichever start mode was
                            // chosen, including when the source is 0.
                            sTriggerLevel = (short)MsrConfig.TriggerLevel;
                            sTriggerHyLevel = (short)MsrConfig.TriggerHyLevel;
                            // The trigger setup is the only per-board call made for TUSBK02
                            // boards.
                            sRtn = TlInterface.TUSBK02AD_Trigger_Set(BoardConfig.DeviceID[iBoard], bTrigger1Source, sTriggerLevel, sTriggerHyLevel, iTriggerCount);
                            if (sRtn != TlInterface.DRV_SUCCESS)
                            {
                                string strSubMsg = GetErrorMessage(BoardConfig.BoardType[iBoard], sRtn);
                                strMsg = string.Format("TUSBK02AD_Trigger_Set = {0:d}:{1:s}", sRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            break;

                        // The normal branch sends sync mode 0; the synchronised branch sends 1 or
                        // 2 instead, depending on the board's position.
                        case TlInterface.BOARD_TYPE_TUSBAD24:
                            bBtSyncMode = 0;
                            uiRtn = TlInterface.TUSB0224ADM_SyncMode(strBoardSerial, bBtSyncMode);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_SyncMode = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // Clock mode 0 sends SamplingClockSource unchanged, and any other mode
                            // adds 16, so source 3 is sent as 19.
                            if (MsrConfig.SamplingClockMode == 0)
                            {
                                bSamplingClockSource = (byte)MsrConfig.SamplingClockSource;
                            }
                            else
                            {
                                bSamplingClockSource = (byte)(MsrConfig.SamplingClockSource + 16);
                            }
                            bSamplingClockDivider = (byte)MsrConfig.SamplingClockDivider;
                            // The filter mode is sent in one call together with the clock source
                            // and divider.
                            byte bFilterMode = (byte)MsrConfig.FilterMode;
                            uiRtn = TlInterface.TUSB0224ADM_Ad_IntClock(strBoardSerial, bSamplingClockSource, bSamplingClockDivider, bFilterMode);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Ad_IntClock = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // The same attenuation, coupling and gain are applied first to the
                            // Main Board target (0) and then to the Sub Board target (1); a
                            // failure on the first skips the second.
                            byte bInAtt = (byte)MsrConfig.InputAtt;
                            byte bInCouple = (byte)MsrConfig.InputCouple;
                            byte bInGain = (byte)MsrConfig.InputGain;
                            bBoard = 0;//Main Board
                            uiRtn = TlInterface.TUSB0224ADM_Ad_Input(strBoardSerial, bBoard, bInAtt, bInCouple, bInGain);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Ad_Input = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            bBoard = 1;//Sub Board
                            uiRtn = TlInterface.TUSB0224ADM_Ad_Input(strBoardSerial, bBoard, bInAtt, bInCouple, bInGain);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Ad_Input = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // Only the Immediate start mode forces source 6; SoftTrigger and the
                            // other start modes send MsrConfig.TriggerSource as it is.
                            if (MsrConfig.StartMode == enumStartMode.Immediate)
                            {
                                bTrigger1Source = 6;
                            }
                            else
                            {
                                bTrigger1Source = (byte)MsrConfig.TriggerSource;
                            }
                            bTrigger1Channel = (byte)MsrConfig.TriggerChannel;
                            // Which pair of values is sent depends on the source. Sources 0 and 1
                            // use TriggerLevel and TriggerHyLevel, sources 2 and 3 use
                            // TriggerUpperLimit and TriggerLowerLimit, and any other source,
                            // including the forced 6, sends 0 and 0. For example, source 2 with
                            // limits 1000 and -1000 sends 1000 as the level and -1000 as the
                            // hysteresis argument.
                            switch (bTrigger1Source)
                            {
                                case 0:
                                case 1:
                                    iTriggerLevel = MsrConfig.TriggerLevel;
                                    iTriggerHyLevel = MsrConfig.TriggerHyLevel;
                                    break;

                                case 2:
                                case 3:
                                    iTriggerLevel = MsrConfig.TriggerUpperLimit;
                                    iTriggerHyLevel = MsrConfig.TriggerLowerLimit;
                                    break;

                                default:
                                    iTriggerLevel = 0;
                                    iTriggerHyLevel = 0;
                                    break;
                            }

                            uiRtn = TlInterface.TUSB0224ADM_Smpl_TrgLevel(strBoardSerial, bTrigger1Source, bTrigger1Channel, iTriggerLevel, iTriggerHyLevel);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Smpl_TrgLevel = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // In normal mode each TUSBAD24 board gets SyncAdj value 2 right after
                            // its trigger setup. The synchronised branch instead spreads the
                            // values 1, 2 and 0 over separate passes.
                            bCountUpClock = 2;
                            uiRtn = TlInterface.TUSB0224ADM_SyncAdj(strBoardSerial, bCountUpClock);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_SyncAdj = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            // Any failure inside GetBoardParamsBt0224 is passed on as false, and
                            // no dialog is shown at this point.
                            if (GetBoardParamsBt0224(iBoard) == false)
                            {
                                return false;
                            }
                            break;
                    }
                    // iBoard is advanced for every board, including types that have no case above,
                    // so the index stays in step with ii.
                    iBoard++;
                }

                // The buffers are sized by the first used board's type only, and the types of the
                // other boards are not read. TUSBAD24, and any type without a case here, leave the
                // ADBuff arrays as they were.
                iBoard = BoardConfig.UseBoardTop;
                switch (BoardConfig.BoardType[iBoard])
                {
                    case TlInterface.BOARD_TYPE_TUSBADA:
                    case TlInterface.BOARD_TYPE_TUSBADM:
                        iBoard = BoardConfig.UseBoardTop;
                        // The buffer holds DataReadSize samples for each channel of the board with
                        // the most channels. For example, DataReadSize 1000 with channel counts 4
                        // and 8 gives 8000 shorts.
                        iMaxChannelLen = BoardConfig.ChannelLen[BoardConfig.UseBoardTop];
                        for (int ii = 0; ii < BoardConfig.UseBoardNum; ii++)
                        {
                            if (iMaxChannelLen < BoardConfig.ChannelLen[iBoard])
                            {
                                iMaxChannelLen = BoardConfig.ChannelLen[iBoard];
                            }
                            iBoard++;
                        }
                        // ADBuffShort2 and the int buffers are not allocated for these types.
                        ADBuffShort1 = new short[MsrConfig.DataReadSize * iMaxChannelLen];
                        break;

                    case TlInterface.BOARD_TYPE_TUSBADM2:
                    case TlInterface.BOARD_TYPE_TUSBK02:
                        // These types get two short buffers of DataReadSize elements each, not
                        // scaled by the channel count.
                        ADBuffShort1 = new short[MsrConfig.DataReadSize];
                        ADBuffShort2 = new short[MsrConfig.DataReadSize];
                        break;

                    case TlInterface.BOARD_TYPE_TUSBAD16:
                    case TlInterface.BOARD_TYPE_TUSBADMH:
                        // These types get two int buffers of DataReadSize elements each.
                        ADBuffInt1 = new int[MsrConfig.DataReadSize];
                        ADBuffInt2 = new int[MsrConfig.DataReadSize];
                        break;
                }

            }
            else
            {
                //Masterボード
                iBoard = BoardConfig.UseBoardTop;
                // As in the normal branch, only the first used board's open state is checked
                // before OpenDevice is called.
                if (BoardConfig.OpenedID[iBoard] == -1)
                {
                    OpenDevice();
                }

                //ボードの初期化
                for (int ii = 0; ii < BoardConfig.UseBoardNum; ii++)
                {
                    // The driver check runs for every board in this pass, but only TUSBAD24 boards
                    // are configured below; boards of any other type pass through with no call.
                    if (TlInterface.DllEnabled[BoardConfig.BoardType[iBoard]] == false)
                    {
                        strMsg = "デバイスのドライバーがインストールされていません";
                        MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    strBoardSerial = BoardConfig.DeviceSerial[iBoard];

                    switch (BoardConfig.BoardType[iBoard])
                    {
                        case TlInterface.BOARD_TYPE_TUSBAD24:
                            //最初のボードかどうか
                            if (ii==0)
                            {
                                //最初のボードなら、Start/Sync Bが出力
                                bBtSyncMode = 1;
                            }
                            else
                            {
                                //Start/Sync Bが入力になる
                                bBtSyncMode = 2;
                            }
                            // ii == 0 marks the master, so the first used board gets sync mode 1
                            // and every later board gets 2.
                            uiRtn = TlInterface.TUSB0224ADM_SyncMode(strBoardSerial, bBtSyncMode);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_SyncMode = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // The clock, input and trigger settings from here up to the trigger
                            // call match the normal-mode TUSBAD24 case, so a change to one should
                            // be made in the other too.
                            if (MsrConfig.SamplingClockMode == 0)
                            {
                                bSamplingClockSource = (byte)MsrConfig.SamplingClockSource;
                            }
                            else
                            {
                                bSamplingClockSource = (byte)(MsrConfig.SamplingClockSource + 16);
                            }
                            bSamplingClockDivider = (byte)MsrConfig.SamplingClockDivider;
                            byte bFilterMode = (byte)MsrConfig.FilterMode;
                            uiRtn = TlInterface.TUSB0224ADM_Ad_IntClock(strBoardSerial, bSamplingClockSource, bSamplingClockDivider, bFilterMode);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Ad_IntClock = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            byte bInAtt = (byte)MsrConfig.InputAtt;
                            byte bInCouple = (byte)MsrConfig.InputCouple;
                            byte bInGain = (byte)MsrConfig.InputGain;
                            bBoard = 0;//Main Board
                            uiRtn = TlInterface.TUSB0224ADM_Ad_Input(strBoardSerial, bBoard, bInAtt, bInCouple, bInGain);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Ad_Input = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            bBoard = 1;//Sub Board
                            uiRtn = TlInterface.TUSB0224ADM_Ad_Input(strBoardSerial, bBoard, bInAtt, bInCouple, bInGain);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Ad_Input = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }

                            // The source and level selection is the same as in the normal branch:
                            // Immediate sends 6 with zero levels, and sources 2 and 3 send the
                            // upper and lower limits.
                            if (MsrConfig.StartMode == enumStartMode.Immediate)
                            {
                                bTrigger1Source = 6;
                            }
                            else
                            {
                                bTrigger1Source = (byte)MsrConfig.TriggerSource;
                            }
                            bTrigger1Channel = (byte)MsrConfig.TriggerChannel;
                            switch (bTrigger1Source)
                            {
                                case 0:
                                case 1:
                                    iTriggerLevel = MsrConfig.TriggerLevel;
                                    iTriggerHyLevel = MsrConfig.TriggerHyLevel;
                                    break;

                                case 2:
                                case 3:
                                    iTriggerLevel = MsrConfig.TriggerUpperLimit;
                                    iTriggerHyLevel = MsrConfig.TriggerLowerLimit;
                                    break;

                                default:
                                    iTriggerLevel = 0;
                                    iTriggerHyLevel = 0;
                                    break;
                            }

                            uiRtn = TlInterface.TUSB0224ADM_Smpl_TrgLevel(strBoardSerial, bTrigger1Source, bTrigger1Channel, iTriggerLevel, iTriggerHyLevel);
                            if (uiRtn != 0)
                            {
                                string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                strMsg = string.Format("TUSB0224ADM_Smpl_TrgLevel = {0:d}:{1:s}", uiRtn, strSubMsg);
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            // This pass makes no SyncAdj call; those values are sent in the three
                            // passes below, after every board has its clock, input and trigger
                            // settings.
                            if (GetBoardParamsBt0224(iBoard) == false)
                            {
                                return false;
                            }
                            break;
                    }
                    iBoard++;
                }

                //Sub ボードの同期パラメータを設定
                iBoard = BoardConfig.UseBoardTop;
                // The open check on the first board is repeated, so OpenDevice is called again
                // only if OpenedID is still -1.
                if (BoardConfig.OpenedID[iBoard] == -1)
                {
                    OpenDevice();
                }

                for (int ii = 0; ii < BoardConfig.UseBoardNum; ii++)
                {
                    strBoardSerial = BoardConfig.DeviceSerial[iBoard];

                    // ii is 0 only for the board at UseBoardTop, so the master is left out of this
                    // pass and the driver check is repeated only for sub boards.
                    if (ii > 0)
                    {
                        //マスタボードではない
                        if (TlInterface.DllEnabled[BoardConfig.BoardType[iBoard]] == false)
                        {
                            strMsg = "デバイスのドライバーがインストールされていません";
                            MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        switch (BoardConfig.BoardType[iBoard])
                        {
                            case TlInterface.BOARD_TYPE_TUSBAD24:
                                // In the first SyncAdj pass every TUSBAD24 sub board gets value 1
                                // before the master gets anything.
                                bCountUpClock = 1;
                                uiRtn = TlInterface.TUSB0224ADM_SyncAdj(strBoardSerial, bCountUpClock);
                                if (uiRtn != 0)
                                {
                                    string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                    strMsg = string.Format("TUSB0224ADM_SyncAdj = {0:d}:{1:s}", uiRtn, strSubMsg);
                                    MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                                break;
                        }
                    }
                    iBoard++;
                }

                //マスタボードの同期パラメータを設定
                iBoard = BoardConfig.UseBoardTop;
                // In the second SyncAdj pass the master gets value 2, but only after all sub
                // boards have received 1; a master that is not a TUSBAD24 gets no call.
                strBoardSerial = BoardConfig.DeviceSerial[iBoard];

                switch (BoardConfig.BoardType[iBoard])
                {
                    case TlInterface.BOARD_TYPE_TUSBAD24:
                        bCountUpClock = 2;
                        uiRtn = TlInterface.TUSB0224ADM_SyncAdj(strBoardSerial, bCountUpClock);
                        if (uiRtn != 0)
                        {
                            string strSubMsg = GetErrorMessageBt0224(uiRtn);
                            strMsg = string.Format("TUSB0224ADM_SyncAdj = {0:d}:{1:s}", uiRtn, strSubMsg);
                            MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        break;
                }

                // In the third SyncAdj pass each TUSBAD24 sub board gets value 0 after the
                // master's 2, which completes the 1, 2, 0 order across the boards.
                iBoard = BoardConfig.UseBoardTop;
                for (int ii = 0; ii < BoardConfig.UseBoardNum; ii++)
                {
                    strBoardSerial = BoardConfig.DeviceSerial[iBoard];

                    if (ii > 0)
                    {
                        switch (BoardConfig.BoardType[iBoard])
                        {
                            case TlInterface.BOARD_TYPE_TUSBAD24:
                                bCountUpClock = 0;
                                uiRtn = TlInterface.TUSB0224ADM_SyncAdj(strBoardSerial, bCountUpClock);
                                if (uiRtn != 0)
                                {
                                    string strSubMsg = GetErrorMessageBt0224(uiRtn);
                                    strMsg = string.Format("TUSB0224ADM_SyncAdj = {0:d}:{1:s}", uiRtn, strSubMsg);
                                    MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                                break;
                        }
                    }
                    iBoard++;
                }
            }
            // This is reached only when every driver call in the chosen branch succeeded; the
            // synchronised branch allocates no ADBuff arrays.
            return true;
        }

        /// <summary>
        /// Starts acquisition, and returns whatever the chosen start routine returns.
        /// </summary>
        public static bool StartSampling()
        {
            // StopSampling is called unconditionally, before any start routine runs.
            StopSampling();

            // Any connection type other than Usb is handled as LAN.
            if (BoardConfig.DeviceConnect == enumDeviceConnect.Usb)
            {
                //USB で接続
                if (LowHighSpeedMeasureMode == 0)
                {
                    // LowHighSpeedMeasureMode 0 selects StartSamplingUsb, and any other value
                    // selects StartSamplingUsbLow.
                    return StartSamplingUsb();
                }
                else
                {
                    return StartSamplingUsbLow();
                }
            }
            else
            {
                //LAN で接続
                return StartSamplingLan();
            }
        }
    }
}
