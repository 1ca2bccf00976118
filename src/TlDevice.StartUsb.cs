/*
 * Starts an acquisition run on the configured boards and runs the background loop that collects
 * samples until a stop request, an error or the target sample count. StartSamplingUsb resets the
 * shared MsrStatus and DaqControl state, then configures and arms each board through driver calls
 * chosen by BoardConfig.BoardType. On any driver error it calls StopSampling, sets SampleError and
 * returns false; otherwise it starts SamplingThread on SamplingProc. StartSamplingUsbLow resets
 * the same state and checks drivers, but makes no per-board start calls before starting the
 * thread. SamplingProc repeatedly calls GetSamplingData, which picks the USB high-speed, USB
 * low-speed or LAN reader from DeviceConnect and LowHighSpeedMeasureMode.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Labdaq7
{
    partial class TlDevice
    {

#region "Public Method"

#region "サンプリング開始･終了制御関数"
        //##################################################################
        //    サンプリング開始･終了制御関数
        //##################################################################

        //========================================================
        //    サンプリング開始 （USB用）
        //========================================================

        public static bool StartSamplingUsb()
        {
            int i;
            int index;
            byte deviceBt;
            string buf;
            string msg;
            string serial;
            // One dialog title is shared by every error message box in this method, whichever
            // board or driver call failed.
            string title = "計測開始エラー";
            bool err;
            byte mode = 0;
            byte trgSrc = 0;
            byte range = 0;
            short preTrgNum = 0;
            int preTrgCount = 0;
            // Board type 6 driver calls return uint codes, so they get their own variables instead
            // of the short ret used by the other board types.
            uint ret0224;
            uint ret0224Preset;
            short ret;
            // One settings structure is reused for every board in the loop. Only board types 0 and
            // 1 fill it, and they set every field each time, so values from an earlier board are
            // always overwritten before use.
            structTadsms_setting TlInfo = new structTadsms_setting();


            //------------------------------
            //    ステータスをクリア
            //------------------------------
            ClearMsrStatus();
            // The overall status and all 8 per-board slots start as TriggerWait. The loop covers
            // all 8 slots whatever UseBoardNum is, so unused slots also read TriggerWait.
            MsrStatus.status = enumMsrStatus.TriggerWait;
            for (i = 0; i < 8; i++)
            {
                MsrStatus.BoardStatus[i] = enumMsrStatus.TriggerWait;
                MsrStatus.BoardDataStatus[i] = enumMsrStatus.TriggerWait;
            }

            //------------------------------
            //    サンプリング制御フラグ初期化
            //------------------------------
            DaqControl.SamplingStop = false;
            // Both flags are cleared before the thread starts, so SamplingProc does not see a stop
            // request left over from the previous run and exit on its first pass.
            DaqControl.SamplingPause = false;

            //------------------------------
            //    サンプリングスレッド作成
            //------------------------------
            SamplingThread = new System.Threading.Thread(new System.Threading.ThreadStart(SamplingProc));

            //------------------------------
            //    計測開始
            //------------------------------
            if (BoardConfig.SyncMode == DaqControl.enumSyncMode.Normal)
            {
                // In Normal sync mode, boards are started in order from UseBoardTop. index and i
                // advance together, so index is UseBoardTop + i. For example, UseBoardTop 2 and
                // UseBoardNum 3 visit indexes 2, 3 and 4.
                index = BoardConfig.UseBoardTop;
                err = false;
                for (i = 0; i < BoardConfig.UseBoardNum; i++)
                {
                    //--------------------------------
                    //    DLLがあるかチェック
                    //--------------------------------
                    if (TlInterface.DllEnabled[BoardConfig.BoardType[index]] == false)
                    {
                        // A missing driver ends the start at once with false. This path returns
                        // directly, without calling StopSampling or changing the status from
                        // TriggerWait.
                        msg = "デバイスのドライバーがインストールされていません";
                        MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Only board type 6 uses the serial string; the other types address the board
                    // through BoardConfig.DeviceID.
                    serial = BoardConfig.DeviceSerial[index];

                    // The board type picks the driver family and its argument encoding. Types with
                    // no case here, such as 5, fall to default. They start nothing, and the loop
                    // continues with the next board.
                    switch (BoardConfig.BoardType[index])
                    {
                        // Types 0 and 1 share the Tusbadsms setting structure. ChLen comes from
                        // the board's ChannelLen, and the 16 pattern slots are fixed to channels 0
                        // to 15 in ascending order.
                        case 0:
                        case 1:
                            TlInfo.ChLen = (byte)(BoardConfig.ChannelLen[index]);
                            TlInfo.ChPattern1 = 0;
                            TlInfo.ChPattern2 = 1;
                            TlInfo.ChPattern3 = 2;
                            TlInfo.ChPattern4 = 3;
                            TlInfo.ChPattern5 = 4;
                            TlInfo.ChPattern6 = 5;
                            TlInfo.ChPattern7 = 6;
                            TlInfo.ChPattern8 = 7;
                            TlInfo.ChPattern9 = 8;
                            TlInfo.ChPattern10 = 9;
                            TlInfo.ChPattern11 = 10;
                            TlInfo.ChPattern12 = 11;
                            TlInfo.ChPattern13 = 12;
                            TlInfo.ChPattern14 = 13;
                            TlInfo.ChPattern15 = 14;
                            TlInfo.ChPattern16 = 15;
                            // Every pattern slot gets the same global InputRange; no per-channel
                            // range is taken from the configuration.
                            TlInfo.ChPatternRange1 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange2 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange3 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange4 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange5 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange6 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange7 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange8 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange9 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange10 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange11 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange12 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange13 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange14 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange15 = (byte)(MsrConfig.InputRange);
                            TlInfo.ChPatternRange16 = (byte)(MsrConfig.InputRange);

                            // Immediate and SoftTrigger both arm with TriggerType 1 and no
                            // pre-trigger, and the trigger is then fired by software below. Other
                            // modes map TriggerSource onto TriggerType starting at 2 and keep
                            // PreTriggerNum. For example, TriggerSource 1 gives TriggerType 3.
                            if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                            {
                                TlInfo.TriggerType = 1;
                                TlInfo.PreTriggerLen = 0;
                            }
                            else
                            {
                                TlInfo.TriggerType = (byte)(2 + MsrConfig.TriggerSource);
                                TlInfo.PreTriggerLen = MsrConfig.PreTriggerNum;
                            }
                            // These casts truncate without a range check, so configuration values
                            // must already fit the byte and short fields.
                            TlInfo.TriggerLevel = (short)(MsrConfig.TriggerLevel);
                            TlInfo.TriggerCh = (byte)(MsrConfig.TriggerChannel);
                            TlInfo.ClockSel = (byte)(MsrConfig.SamplingClockMode);
                            TlInfo.SamplingClock = MsrConfig.SamplingClockDivider;
                            TlInfo.TotalLen = MsrConfig.DataBufferSize;

                            // The structure is passed by ref. A return of 0 means success, and any
                            // other value is a driver error code.
                            ret = TlInterface.Tusbadsms_Sample_Start(BoardConfig.DeviceID[index], ref TlInfo);
                            if (ret != 0)
                            {
                                // The board type is passed along with the code so that the message
                                // text is looked up for the right driver family.
                                buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                msg = string.Format("Tusbadsms_Sample_Start = {0:d}:{1:s}", ret, buf);
                                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                err = true;
                                // This break leaves only the switch. The loop exits through the
                                // err check after index++.
                                break;
                            }
                            else
                            {
                                // The software trigger is sent only after a successful start and
                                // only in Immediate or SoftTrigger mode. Other start modes are
                                // left armed for a hardware trigger. If the trigger fails, err is
                                // set, and the switch ends immediately afterwards anyway.
                                if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                {
                                    ret = TlInterface.Tusbadsms_Sampling_Trigger(BoardConfig.DeviceID[index]);
                                    if (ret != 0)
                                    {
                                        buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                        msg = string.Format("Tusbadsms_Sampling_Trigger = {0:d}:{1:s}", ret, buf);
                                        MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        err = true;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                }
                            }
                            break;
                        // For type 2 in Normal base mode, trgSrc is 0. Mode is 3 with no
                        // pre-trigger for Immediate or SoftTrigger; otherwise mode takes
                        // TriggerSource and PreTriggerNum is kept. In the other base mode, trgSrc
                        // is 1, mode is TriggerSource and pre-trigger is 0.
                        case 2:
                            if (MsrConfig.MsrBaseMode == enumMsrBaseMode.Normal)
                            {
                                trgSrc = 0;

                                if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                {
                                    mode = 3;
                                    preTrgNum = (short)(0);
                                }
                                else
                                {
                                    mode = (byte)(MsrConfig.TriggerSource);
                                    preTrgNum = (short)(MsrConfig.PreTriggerNum);
                                }
                            }
                            else
                            {
                                trgSrc = 1;
                                mode = (byte)(MsrConfig.TriggerSource);
                                preTrgNum = (short)(0);
                            }

                            // For type 2, a single channel gives range 1 and more channels give 0.
                            // Type 3 maps channel count to range differently.
                            if (BoardConfig.ChannelLen[index] == 1)
                            {
                                range = 1;
                            }
                            else
                            {
                                range = 0;
                            }

                            // Type 2 takes MsrBaseTriggerDataNum as a short, so the value is cast
                            // and truncated here. Type 4 passes the same setting as an int.
                            short msrBaseTrigDataNum = (short)MsrConfig.MsrBaseTriggerDataNum;
                            ret = TlInterface.Tusbadm2_Adc_Start(BoardConfig.DeviceID[index]
                                    , msrBaseTrigDataNum
                                    , preTrgNum
                                    , mode
                                    , trgSrc
                                    , range);

                            if (ret != 0)
                            {
                                buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                msg = string.Format("Tusbadm2_Adc_Start = {0:d}:{1:s}", ret, buf);
                                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                err = true;
                                break;
                            }
                            else
                            {
                                // The software trigger is sent only in Normal base mode with
                                // Immediate or SoftTrigger start. In the other base mode, the
                                // board is never triggered from here.
                                if (MsrConfig.MsrBaseMode == enumMsrBaseMode.Normal)
                                {
                                    if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                    {
                                        ret = TlInterface.Tusbadm2_Trigger(BoardConfig.DeviceID[index]);
                                        if (ret != 0)
                                        {
                                            buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                            msg = string.Format("Tusbadm2_Trigger = {0:d}:{1:s}", ret, buf);
                                            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            err = true;
                                        }
                                        else
                                        {
                                        }
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                }
                            }
                            break;
                        // For type 3, a single channel gives range 0 and more channels give 2.
                        // This driver takes the range first, then the pre-trigger count, trigger
                        // source and trigger channel.
                        case 3:
                            if (BoardConfig.ChannelLen[index] == 1)
                            {
                                range = 0;
                            }
                            else
                            {
                                range = 2;
                            }

                            // Immediate and SoftTrigger use trgSrc 0 and no pre-trigger. Other
                            // modes offset TriggerSource by 1 and keep PreTriggerNum. For example,
                            // TriggerSource 0 gives trgSrc 1.
                            if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                            {
                                trgSrc = 0;
                                preTrgCount = 0;
                            }
                            else
                            {
                                trgSrc = (byte)(1 + MsrConfig.TriggerSource);
                                preTrgCount = MsrConfig.PreTriggerNum;
                            }
                            // TriggerChannel is passed as a byte as the last start argument.
                            deviceBt = (byte)(MsrConfig.TriggerChannel);
                            ret = TlInterface.TUSB0216AD_Start(BoardConfig.DeviceID[index]
                                    , range
                                    , preTrgCount
                                    , trgSrc
                                    , deviceBt);

                            if (ret != 0)
                            {
                                buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                msg = string.Format("TUSB0216AD_Start = {0:d}:{1:s}", ret, buf);
                                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                err = true;
                                break;
                            }
                            else
                            {
                                // As with the other types, the software trigger follows only a
                                // successful start in Immediate or SoftTrigger mode.
                                if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                {
                                    ret = TlInterface.TUSB0216AD_Trigger(BoardConfig.DeviceID[index]);
                                    if (ret != 0)
                                    {
                                        buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                        msg = string.Format("TUSB0216AD_Trigger = {0:d}:{1:s}", ret, buf);
                                        MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        err = true;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                }
                            }
                            break;
                        // Type 4 swaps the roles seen in type 2. Range comes from the base mode (0
                        // for Normal, 1 otherwise), and trgSrc comes from the channel count (1 for
                        // a single channel, 0 otherwise). Mode and pre-trigger follow the same
                        // rules as type 2.
                        case 4:
                            if (MsrConfig.MsrBaseMode == enumMsrBaseMode.Normal)
                            {
                                range = 0;

                                if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                {
                                    mode = 3;
                                    preTrgCount = 0;
                                }
                                else
                                {
                                    mode = (byte)MsrConfig.TriggerSource;
                                    preTrgCount = MsrConfig.PreTriggerNum;
                                }
                            }
                            else
                            {
                                range = 1;
                                mode = (byte)(MsrConfig.TriggerSource);
                                preTrgCount = 0;
                            }

                            if (BoardConfig.ChannelLen[index] == 1)
                            {
                                trgSrc = 1;
                            }
                            else
                            {
                                trgSrc = 0;
                            }

                            int msrBaseTrigDataNum1 = MsrConfig.MsrBaseTriggerDataNum;
                            // The argument order here is range then trgSrc, the reverse of the
                            // type 2 call, so the two must not be exchanged.
                            ret = TlInterface.Tusbadmh_Adc_Start(BoardConfig.DeviceID[index]
                                    , msrBaseTrigDataNum1
                                    , preTrgCount
                                    , mode
                                    , range
                                    , trgSrc);

                            if (ret != 0)
                            {
                                buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                msg = string.Format("Tusbadmh_Adc_Start = {0:d}:{1:s}", ret, buf);
                                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                err = true;
                                break;
                            }
                            else
                            {
                                // As with type 2, the software trigger is sent only in Normal base
                                // mode with Immediate or SoftTrigger start.
                                if (MsrConfig.MsrBaseMode == enumMsrBaseMode.Normal)
                                {
                                    if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                    {
                                        ret = TlInterface.Tusbadmh_Trigger(BoardConfig.DeviceID[index]);
                                        if (ret != 0)
                                        {
                                            buf = GetErrorMessage(BoardConfig.BoardType[index], ret);
                                            msg = string.Format("Tusbadmh_Trigger = {0:d}:{1:s}", ret, buf);
                                            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            err = true;
                                        }
                                        else
                                        {
                                        }
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                }
                            }
                            break;
                        case 6:
                            {
                                // Type 6 takes PreTriggerNum as its preset in every start mode and
                                // passes 0 as the third argument. StartMode only decides whether
                                // the soft trigger follows.
                                ret0224Preset = (uint)(MsrConfig.PreTriggerNum);

                                ret0224 = TlInterface.TUSB0224ADM_Smpl_Start(serial, ret0224Preset, 0);

                                if (ret0224 != 0)
                                {
                                    // Type 6 codes are uint and go through GetErrorMessageBt0224
                                    // instead of the board-type-based GetErrorMessage.
                                    buf = GetErrorMessageBt0224(ret0224);
                                    msg = string.Format("TUSB0224ADM_Smpl_Start = {0:d}:{1:s}", ret0224, buf);
                                    MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    err = true;
                                }
                                else
                                {
                                    if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                    {
                                        // The soft trigger is addressed by the same serial as the
                                        // start call.
                                        ret0224 = TlInterface.TUSB0224ADM_Smpl_SoftTrigger(serial);
                                        if(ret0224 != 0){
                                            buf = GetErrorMessageBt0224(ret0224);
                                            msg = string.Format("TUSB0224ADM_Smpl_SoftTrigger = {0:d}:{1:s}", ret0224, buf);
                                            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            err = true;
                                        }
                                        else
                                        { 
                                        }
                                    }
                                    else
                                    { 
                                    }

                                }
                                // This break leaves the switch; the err check after index++
                                // handles leaving the loop.
                                break;
                            }
                            // Unlisted board types start nothing and raise no error.
                            default:
                            break;
                    }
                    // index advances before the err check, so a failing board still moves the
                    // index. The break below stops the loop, so boards after the failing one are
                    // never started.
                    index++;
                    if (err == true)
                    {
                        break;
                    }
                }
                if (err == true)
                {
                    // On failure, StopSampling runs and status becomes SampleError. The method
                    // returns before SamplingThread.Start, so the thread created above is never
                    // run.
                    StopSampling();
                    MsrStatus.status = enumMsrStatus.SampleError;
                    return false;
                }
            }
            else
            {
                // In the other sync modes, the start runs in two passes. The first loop skips i =
                // 0, the top board, and starts the others; the top board is started afterwards.
                // For example, UseBoardTop 0 and UseBoardNum 3 start indexes 1 and 2 first, then
                // index 0.
                index = BoardConfig.UseBoardTop;
                err = false;

                //------------------従属ボード開始------------------------
                for (i = 0; i < BoardConfig.UseBoardNum; i++)
                {
                    serial = BoardConfig.DeviceSerial[index];
                    // The driver check applies only to boards after the top one; this method never
                    // checks the top board's driver in this mode.
                    if (i > 0)
                    {
                        //--------------------------------
                        //    DLLがあるかチェック
                        //--------------------------------
                        if (TlInterface.DllEnabled[BoardConfig.BoardType[index]] == false)
                        {
                            msg = "デバイスのドライバーがインストールされていません";
                            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // In this mode, only type 6 boards receive start and trigger calls. Boards
                        // of any other type pass the driver check and are left unstarted.
                        if (BoardConfig.BoardType[index] == 6)
                        {
                            ret0224Preset = (uint)(MsrConfig.PreTriggerNum);

                            ret0224 = TlInterface.TUSB0224ADM_Smpl_Start(serial, ret0224Preset, 0);

                            if (ret0224 != 0)
                            {
                                buf = GetErrorMessageBt0224(ret0224);
                                msg = string.Format("TUSB0224ADM_Smpl_Start = {0:d}:{1:s}", ret0224, buf);
                                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                err = true;
                            }
                            else
                            {
                                if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                                {
                                    ret0224 = TlInterface.TUSB0224ADM_Smpl_SoftTrigger(serial);
                                    if (ret0224 != 0)
                                    {
                                        buf = GetErrorMessageBt0224(ret0224);
                                        msg = string.Format("TUSB0224ADM_Smpl_SoftTrigger = {0:d}:{1:s}", ret0224, buf);
                                        MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        err = true;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                }

                            }
                        }
                        // The err check sits inside the i > 0 block because the top board does
                        // nothing in this loop.
                        if (err == true)
                        {
                            break;
                        }
                    }
                    // index is advanced for every i, including the skipped top board, so index
                    // stays equal to UseBoardTop + i.
                    index++;
                }
                // A failure in the first pass stops sampling and returns before the top board is
                // touched.
                if (err == true)
                {
                    StopSampling();
                    MsrStatus.status = enumMsrStatus.SampleError;
                    return false;
                }

                //-----------------------トップボード開始--------------------------------

                index = BoardConfig.UseBoardTop;
                // The top board's serial is read again because the loop left serial pointing at
                // the last board.
                serial = BoardConfig.DeviceSerial[index];
                // err is already false here, since a true value returned above; resetting it keeps
                // the top-board result separate.
                err = false;

                // The top board is started only when it is type 6. For any other type, nothing is
                // started for it, and the thread still starts below.
                if (BoardConfig.BoardType[index] == 6)
                {
                    ret0224Preset = (uint)(MsrConfig.PreTriggerNum);

                    ret0224 = TlInterface.TUSB0224ADM_Smpl_Start(serial, ret0224Preset, 0);

                    if (ret0224 != 0)
                    {
                        buf = GetErrorMessageBt0224(ret0224);
                        msg = string.Format("TUSB0224ADM_Smpl_Start = {0:d}:{1:s}", ret0224, buf);
                        MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        err = true;
                    }
                    else
                    {
                        if ((MsrConfig.StartMode == enumStartMode.Immediate) || (MsrConfig.StartMode == enumStartMode.SoftTrigger))
                        {
                            ret0224 = TlInterface.TUSB0224ADM_Smpl_SoftTrigger(serial);
                            if (ret0224 != 0)
                            {
                                buf = GetErrorMessageBt0224(ret0224);
                                msg = string.Format("TUSB0224ADM_Smpl_SoftTrigger = {0:d}:{1:s}", ret0224, buf);
                                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                err = true;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }

                    }
                }
                // A top-board failure stops sampling after the other boards were already started
                // in the first pass.
                if (err == true)
                {
                    StopSampling();
                    MsrStatus.status = enumMsrStatus.SampleError;
                    return false;
                }
            }


            //------------------------------
            //    サンプリングスレッド開始
            //------------------------------
            try
            {
                // The thread starts only after every board start call has succeeded, and the
                // method then returns true.
                SamplingThread.Start();
                return true;
            }
            catch (Exception Ex)
            {
                // If Start throws, false is returned and the status is left at TriggerWait, with
                // boards already started.
                return false;
            }
        }

        //========================================================
        //    サンプリング開始 （USB用 低速計測モード）
        //========================================================

        public static bool StartSamplingUsbLow()
        {

                int i;
                int index;
                string msg;
                string title = "計測開始エラー";
                bool err;

                //------------------------------
                //    ステータスをクリア
                //------------------------------
                ClearMsrStatus();
                // The status and flags are reset in the same way as in StartSamplingUsb, so
                // SamplingProc begins with a clear stop flag.
                MsrStatus.status = enumMsrStatus.TriggerWait;
                for (i = 0; i < 8; i++)
                {
                    MsrStatus.BoardStatus[i] = enumMsrStatus.TriggerWait;
                    MsrStatus.BoardDataStatus[i] = enumMsrStatus.TriggerWait;
                }

                //------------------------------
                //    サンプリング制御フラグ初期化
                //------------------------------
                DaqControl.SamplingStop = false;
                DaqControl.SamplingPause = false;

                // Boards are walked from UseBoardTop for UseBoardNum entries, as in the normal USB
                // start.
                index = BoardConfig.UseBoardTop;
                err = false;



                // This loop only checks that each board's driver is available. The board cases in
                // the switch are empty, and err is not set anywhere in the loop.
                for (i = 0; i < BoardConfig.UseBoardNum; i++)
                {
                    //--------------------------------
                    //    DLLがあるかチェック
                    //--------------------------------
                    if (TlInterface.DllEnabled[BoardConfig.BoardType[index]] == false)
                    {
                        msg = "デバイスのドライバーがインストールされていません";
                        MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // A missing driver returns false before the thread is created.
                        return false;
                    }

                    switch (BoardConfig.BoardType[index])
                    {
                        case 0:
                        case 1:
                            break;
                        case 3:
                            break;
                        case 2:
                            break;
                        case 4:
                            break;
                        case 5:
                            break;
                        case 6:
                            break;

                    }
                    // index tracks UseBoardTop + i.
                    index++;
                    if (err == true)
                    {
                        break;
                    }
                }
                if (err == true)
                {
                    StopSampling();
                    MsrStatus.status = enumMsrStatus.SampleError;
                    return false;
                }

                //------------------------------
                //    サンプリングスレッド作成
                //------------------------------
                SamplingThread = new System.Threading.Thread(new System.Threading.ThreadStart(SamplingProc));

                //------------------------------
                //    サンプリングスレッド開始
                //------------------------------
                try
                {
                    // Here the thread is created after the board loop, not before it as in
                    // StartSamplingUsb. It is started only if every driver check passed.
                    SamplingThread.Start();
                    return true;
                }
                catch (Exception Ex)
                {
                    return false;
                }
        }

        //========================================================
        //    サンプリングスレッド
        //========================================================

        public static void SamplingProc()
        {

            // Each pass runs in a fixed order: honor a stop request, read data, check for a read
            // error, then check the sample count. A stop request is therefore handled before any
            // further read.
            try
            {
                while (true)
                {
                    //------------------------------
                    //    サンプリング停止
                    //------------------------------
                    if (DaqControl.SamplingStop == true)
                    {
                        // Both connection types call StopSampling the same way, so the branch does
                        // not change the behavior.
                        if (BoardConfig.DeviceConnect == enumDeviceConnect.Lan)
                        {
                            StopSampling();
                        }
                        else
                        {
                            StopSampling();
                        }
                        // SampleStop is set after StopSampling returns, marking a user stop as
                        // distinct from a normal end or an error.
                        MsrStatus.status = enumMsrStatus.SampleStop;
                        break;
                    }

                    //------------------------------
                    //    データ取り込み
                    //------------------------------
                    GetSamplingData();
                    // GetSamplingData reports a read failure by setting status to SampleError. The
                    // loop stops sampling and exits, leaving that status in place.
                    if (MsrStatus.status == enumMsrStatus.SampleError)
                    {
                        if (BoardConfig.DeviceConnect == enumDeviceConnect.Lan)
                        {
                            StopSampling();

                        }
                        else
                        {
                            StopSampling();
                        }
                        break;
                    }

                    //------------------------------
                    //    サンプル数チェック
                    //------------------------------
                    if (LowHighSpeedMeasureMode == 0)
                    {//高速計測モードの場合
                        // High-speed mode ends once SampleCount reaches BoardConfig.SampleNum. The
                        // >= also ends the run on overshoot. For example, with SampleNum 1000, a
                        // read that brings SampleCount to 1024 ends the loop with SampleEnd.
                        if (MsrStatus.SampleCount >= BoardConfig.SampleNum)
                        {
                            StopSampling();
                            MsrStatus.status = enumMsrStatus.SampleEnd;
                            break;
                        }
                    }
                    else
                    {//低速計測モードの場合
                        // Low-speed mode compares SampleCount against
                        // MsrConfig.LowSpeedSamplingNumber instead. The same
                        // LowHighSpeedMeasureMode flag chooses the reader in GetSamplingData, so
                        // both checks follow the same mode.
                        if (MsrStatus.SampleCount >= MsrConfig.LowSpeedSamplingNumber)
                        {
                            StopSampling();
                            MsrStatus.status = enumMsrStatus.SampleEnd;
                            break;
                        }
                    }
                }

                // Every exit from the loop reaches this call on the sampling thread itself. The
                // ThreadAbortException it raises is caught below, and the runtime raises it again
                // at the end of the handler, so the thread ends.
                SamplingThread.Abort();
            }
            catch (System.Threading.ThreadAbortException Ex)
            {
                // Both branches of the handler are empty, so nothing extra happens on abort for
                // either connection type. Only ThreadAbortException is caught here; any other
                // exception from the loop leaves the thread unhandled.
                if (BoardConfig.DeviceConnect == enumDeviceConnect.Usb)
                {
                }
                else
                {
                }
            }
        }

        //========================================================
        //    サンプルデータ取り込み
        //========================================================

        public static void GetSamplingData()
        {
            // Readers are chosen on each call from the current DeviceConnect value. USB
            // connections are split further by speed mode, and any other connection value goes to
            // the LAN reader.
            if (BoardConfig.DeviceConnect == enumDeviceConnect.Usb)
            {//USB

                // A LowHighSpeedMeasureMode of 0 selects the high-speed USB reader, and any other
                // value selects the low-speed one. This matches the sample-count branch in
                // SamplingProc.
                if (LowHighSpeedMeasureMode == 0)
                {//高速計測モード
                    GetSamplingDataUsb();
                }
                else
                {//低速計測モード
                    GetSamplingDataUsbLow();
                }
            }
            else
            {//LAN
                GetSamplingDataLan();
            }
        }

#endregion
#endregion
    }
}
