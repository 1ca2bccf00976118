/*
 * Polls each configured USB acquisition board in turn, reads the A/D samples its driver has
 * buffered, and passes them scan by scan to SaveOneScanToChannelData. GetSamplingDataUsb walks a
 * board index from BoardConfig.UseBoardTop across BoardConfig.UseBoardNum boards and picks a
 * driver-specific branch by BoardConfig.BoardType. Each branch first reads the board's status. It
 * then either drains the buffer until SaveOneScanToChannelData returns true, the buffer is empty
 * or a call fails, or it handles the trigger state and does at most one block read once the board
 * is TriggerOn. Failures are written into MsrStatus.status, ErrorCode and ErrorMessage, and the
 * method stops as soon as MsrStatus.status is SampleError. UpdateBoardStatus runs only after the
 * last configured board has been read.
 */
using System;

namespace Labdaq7
{
    partial class TlDevice
    {


        /// <summary>
        /// USB計測解析
        /// </summary>
        public static unsafe void GetSamplingDataUsb()
        {

            // pmnBrdIdx is the absolute board index used to look up every BoardConfig and
            // MsrStatus array, while i only counts passes. For example, UseBoardTop = 2 and
            // UseBoardNum = 3 visit boards 2, 3 and 4, and the "last board" test used below
            // evaluates 2 + 3 - 1 = 4. The index is advanced at the bottom of each pass, after the
            // switch.
            int pmnBrdIdx = BoardConfig.UseBoardTop;
            // Boards are handled strictly one after another in index order. A failure on one board
            // stops the loop, so boards after it are not read in that call, while earlier boards
            // have already stored their data.
            for (int i = 0; i < BoardConfig.UseBoardNum; i++)
            {
                // ドライバーがインストールされていないとき
                if (TlInterface.DllEnabled[BoardConfig.BoardType[pmnBrdIdx]] == false)
                {
                    // The driver check happens per board inside the loop, so boards earlier in the
                    // range may already have been read when this return fires. ErrorCode is None
                    // here because no driver function was called and therefore there is no return
                    // code to report.
                    MsrStatus.status = enumMsrStatus.SampleError;
                    MsrStatus.ErrorCode = enumSamplingErrorCode.None;
                    MsrStatus.ErrorMessage = "デバイスのドライバーがインストールされていません";
                    return;
                }

                // These locals are redeclared for each board pass and shared by all branches.
                // Several of them act as ref or out counts that are sent to a driver call and then
                // hold what the driver reports back, so their meaning changes from call to call.
                short lonRetCode;
                uint lonRetCodeBt0224;
                string strRetMssage;
                // The serial number is read for every board but is used only by the TUSB0224ADM
                // calls, which address the device by this string instead of by
                // BoardConfig.DeviceID.
                string strDevSerial = BoardConfig.DeviceSerial[pmnBrdIdx];
                byte bytDm;
                byte bytDs;
                int intSt;
                int intLen;
                int BtLen;
                int intBtLen;
                int intLenSum;
                bool blnBuffAct;
                byte bytCh;
                uint lonBuffLen;
                uint lonBtLen;
                uint lonLenSum;
                byte bytRet;
                int intRet;
                byte bytSmplOrxEvnt;
                byte bytRetCode;
                uint lonRet;
                //------------------------------------
                // AD変換ステータス取得
                //------------------------------------
                switch (BoardConfig.BoardType[pmnBrdIdx])
                {
                    //----------------------
                    // TUSB5521AB
                    // TUSB1210AB
                    //----------------------
                    case (int)enumDaqBoardInfo.USB5521:
                    // Both board types share one driver interface (the Tusbadsms_ functions) and
                    // one read buffer, ADBuffShort1, so they follow the same path.
                    case (int)enumDaqBoardInfo.USB1210:
                        // C# requires ref arguments to be definitely assigned before the call, so
                        // the status outputs are zeroed before Tusbadsms_Status_Read fills them.
                        bytDm = 0;
                        bytDs = 0;
                        intSt = 0;
                        // The status call fills bytDm, bytDs and intSt. Later code uses intSt as
                        // the number of samples waiting in the device buffer and the two bytes to
                        // choose between draining the buffer and handling the trigger.
                        lonRetCode = TlInterface.Tusbadsms_Status_Read(BoardConfig.DeviceID[pmnBrdIdx], ref bytDm, ref bytDs, ref intSt);
                        // Any nonzero return code counts as failure. The message combines the
                        // function name, the numeric code and the GetErrorMessage text for this
                        // board type, and the method returns before any buffer is read.
                        if (lonRetCode != 0)
                        {
                            MsrStatus.status = enumMsrStatus.SampleError;
                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                            strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                            MsrStatus.ErrorMessage = string.Format("Tusbadsms_Status_Read = {0:d}:{1:s}", lonRetCode, strRetMssage);
                            return;
                        }
                        // 計測データがある場合
                        if (bytDs == 1 || (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn && bytDm == 0))
                        {
                            // blnBuffAct records whether SaveOneScanToChannelData returned true
                            // during the drain. If the loop ends by an empty buffer or a failed
                            // call instead, the code after the loop reports a data-lost error.
                            blnBuffAct = false;
                            // Each pass re-reads the status so that intSt reflects what is left in
                            // the device after the previous block read. The loop can therefore
                            // keep reading blocks until the buffer is empty.
                            while (true)
                            {
                                bytDm = 0;
                                bytDs = 0;
                                intSt = 0;
                                // This is the same call as before the loop. Its fresh intSt
                                // replaces the count from the first read for this pass.
                                lonRetCode = TlInterface.Tusbadsms_Status_Read(BoardConfig.DeviceID[pmnBrdIdx], ref bytDm, ref bytDs, ref intSt);
                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("Tusbadsms_Status_Read = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    // break leaves only the while loop, so the code after the loop
                                    // (UpdateBoardStatus for the last board and the blnBuffAct
                                    // check) still runs after this failure.
                                    break;
                                }
                                // 前回計測したデータ分がなくなるまで
                                if (intSt <= 0)
                                {
                                    // An empty or negative count ends the drain. If no scan was
                                    // accepted by this point, blnBuffAct is still false.
                                    break;
                                }
                                // RAWデータ読み込み範囲
                                if (intSt >= MsrConfig.DataReadSize)
                                {
                                    // Caps one block read at DataReadSize samples. For example,
                                    // with 5000 samples waiting and a DataReadSize of 1000, this
                                    // pass reads 1000 and the next pass re-reads the status to see
                                    // the remaining 4000.
                                    intSt = MsrConfig.DataReadSize;
                                }
                                // intLen goes to the driver as the requested count and comes back
                                // as the count actually read. That returned value bounds the
                                // storage loop below.
                                intLen = intSt;
                                // fixed pins ADBuffShort1 so the garbage collector cannot move it
                                // while the native read writes through ptr. The pointer is valid
                                // only inside this block.
                                fixed (short* ptr = ADBuffShort1)
                                {
                                    // The driver writes up to intLen short samples into
                                    // ADBuffShort1. The buffer must therefore hold at least
                                    // DataReadSize elements for the cap above to keep the write in
                                    // range.
                                    lonRetCode = TlInterface.Tusbadsms_Memory_Read(BoardConfig.DeviceID[pmnBrdIdx], ptr, ref intLen);
                                } // unsafe
                                  // USB から RAWデータ読み出しNG
                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("Tusbadsms_Memory_Read = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    // Only the while loop is left here, so a failed memory read
                                    // still leads to the post-loop status update and blnBuffAct
                                    // check.
                                    break;
                                }
                                // RAWデータ格納
                                for (int ii = 0; ii < intLen; ii++)
                                {
                                    // 物理変換出来た場合
                                    if (SaveOneScanToChannelData(pmnBrdIdx, intSt, ii))
                                    {
                                        // SaveOneScanToChannelData is given the board index, the
                                        // requested count intSt and the scan index ii. Once it
                                        // returns true, the remaining scans of this block are not
                                        // stored and the drain ends.
                                        blnBuffAct = true;
                                        break;
                                    }
                                }
                                // Only a true result from SaveOneScanToChannelData ends the drain
                                // early. Otherwise the loop goes round again, re-reads the status
                                // and fetches the next block.
                                if (blnBuffAct)
                                {
                                    break;
                                }
                            }

                            // 最終ボードの場合、ボードのステータスを更新
                            if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                            {
                                // Runs only while handling the last board in the range. For
                                // UseBoardTop = 0 and UseBoardNum = 2 that is board 1, so
                                // UpdateBoardStatus is called once per round, after both boards
                                // were read.
                                UpdateBoardStatus();
                            }
                            // オーバーフローエラー
                            if (!(blnBuffAct))
                            {
                                // The drain finished without SaveOneScanToChannelData ever
                                // returning true. That is reported as OverFlowError with the last
                                // lonRetCode in the message, and the whole method returns.
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.OverFlowError;
                                strRetMssage = "データロスト";
                                MsrStatus.ErrorMessage = string.Format("Data Lost Error = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                return;
                            }
                            // break leaves the switch, so the trigger-wait and TriggerOn handling
                            // below is skipped for this board in this round. Control continues at
                            // the index increment and the error check.
                            break;
                        }
                        // 外部トリガ待ち波形
                        else if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerWait)
                        {
                            // 外部トリガ検出
                            if (bytDm == 2)
                            {
                                // For this board type, a bytDm of 2 while waiting always switches
                                // both BoardStatus and BoardDataStatus to TriggerOn, with no check
                                // of MsrConfig.StartMode.
                                MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                MsrStatus.BoardDataStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;

                                // The data channels' start time is stamped with the local clock at
                                // the moment the trigger is noticed here, not when the device saw
                                // it.
                                DaqControl.SetupDataChannelStartTime(System.DateTime.Now);
                            }
                        }
                        // Reached both by a board that was already TriggerOn without meeting the
                        // drain condition and by one just switched above. The switched board can
                        // therefore get its first block read in the same round.
                        if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn)
                        {
                            // intSt here is the count from the status read before the drain test.
                            // No second status read is made on this path.
                            if (intSt > 0)
                            {
                                // Same cap as in the drain. For example, 1500 waiting with a
                                // DataReadSize of 1000 reads 1000, and the rest waits for a later
                                // round.
                                if (intSt >= MsrConfig.DataReadSize)
                                {
                                    intSt = MsrConfig.DataReadSize;
                                }
                                intLen = intSt;
                                fixed (short* ptr = ADBuffShort1)
                                {
                                    // This is a single block read into ADBuffShort1. Unlike the
                                    // drain, it does not loop, so at most one block per board is
                                    // taken per round on this path.
                                    lonRetCode = TlInterface.Tusbadsms_Memory_Read(BoardConfig.DeviceID[pmnBrdIdx], ptr, ref intLen);
                                } // unsafe

                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("Tusbadsms_Memory_Read = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    // Unlike the failures inside the drain loop, this one returns
                                    // at once. Neither UpdateBoardStatus nor the error check at
                                    // the bottom of the board loop runs.
                                    return;
                                }
                                // RAWデータ格納
                                for (int ii = 0; ii < intLen; ii++)
                                {
                                    // 物理変換出来た場合
                                    if (SaveOneScanToChannelData(pmnBrdIdx, intSt, ii))
                                    {
                                        // On this path a true result only stops storing this
                                        // block. No blnBuffAct flag is kept and no data-lost error
                                        // can be raised.
                                        break;
                                    }
                                }
                                // 最終ボードの場合、ボードのステータスを更新
                                if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                {
                                    // The status update is tied to the last board having data on
                                    // this path. If that board had nothing waiting,
                                    // UpdateBoardStatus is not called in this round.
                                    UpdateBoardStatus();
                                }
                            }
                        }
                        break;

                    // TUSBADM2S
                    case (int)enumDaqBoardInfo.USBADM2S:                                    
                        // A/D ステータス取得
                        bytDm = 0;
                        // Tusbadm2_Status_Get fills only bytDm and bytDs. The sample counts come
                        // from separate Tusbadm2_Length calls below.
                        bytDs = 0;


                        // A failure here returns before any buffer or trigger handling for this
                        // board.
                        lonRetCode = TlInterface.Tusbadm2_Status_Get(BoardConfig.DeviceID[pmnBrdIdx], ref bytDm, ref bytDs);
                        // ステータス取得NG
                        if (lonRetCode != 0)
                        {
                            MsrStatus.status = enumMsrStatus.SampleError;
                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                            strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                            MsrStatus.ErrorMessage = string.Format("Tusbadm2_Status_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                            return;
                        }
                        // 計測データがある場合
                        if ((bytDs == 1 || bytDs == 3) && BoardConfig.ChannelLen[pmnBrdIdx] == 1 || bytDs != 0 && BoardConfig.ChannelLen[pmnBrdIdx] >= 2)
                        {                                
                            // The drain condition above depends on the channel count: with one
                            // channel it needs bytDs equal to 1 or 3, and with two or more any
                            // nonzero bytDs. && binds tighter than ||. For example, ChannelLen = 2
                            // with bytDs = 2 drains, while ChannelLen = 1 with bytDs = 2 does not.
                            blnBuffAct = false;
                            // Each pass calls Tusbadm2_Length again, so the counts shrink as
                            // blocks are read. The loop ends on an empty buffer, a failed call or
                            // a true result from SaveOneScanToChannelData.
                            while (true)
                            {
                                intSt = 0;
                                intBtLen = 0;
                                intLen = 0;
                                // All four outputs are zeroed because ref arguments must be
                                // definitely assigned. After the Length call only intSt and intLen
                                // are read. intBtLen is not used afterwards, and intLenSum and
                                // BtLen are set again before each data read.
                                intLenSum = 0;
                                // バッファ使用量取得
                                lonRetCode = TlInterface.Tusbadm2_Length(BoardConfig.DeviceID[pmnBrdIdx], ref intSt, ref intLen, ref intBtLen, ref intLenSum);                                
                                // バッファ使用量取得NG
                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("Tusbadm2_Length = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    // Leaving the loop on a failed length query still runs the
                                    // post-loop status update and the blnBuffAct check.
                                    break;
                                }
                                // 1CH
                                if (BoardConfig.ChannelLen[pmnBrdIdx] == 1)
                                {
                                    // With a single channel only intSt matters. intLen is reused
                                    // from here on as the number of samples to request and store.
                                    intLen = intSt;
                                    // バッファに何も無い場合
                                    if (intLen <= 0)
                                    {
                                        break;
                                    }
                                    if (intLen > MsrConfig.DataReadSize)
                                    {
                                        intLen = MsrConfig.DataReadSize;
                                    }
                                    // BtLen is a separate ref count for the driver call. The
                                    // storage loop below is bounded by intLen, the requested
                                    // count, and not by what the driver writes back into BtLen.
                                    BtLen = intLen;

                                    // bytCh selects the channel to read; 0 is the first channel
                                    // and goes into ADBuffShort1.
                                    bytCh = 0;
                                    fixed (short* ptr = ADBuffShort1)
                                    {
                                        // This is a pinned native read of up to BtLen short
                                        // samples. ADBuffShort1 must hold at least DataReadSize
                                        // elements.
                                        lonRetCode = TlInterface.Tusbadm2_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                    } // unsafe

                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadm2_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        break;
                                    }
                                    // RAWデータ格納
                                    for (int ii = 0; ii < intLen; ii++)
                                    {
                                        // On this path the count passed to
                                        // SaveOneScanToChannelData is intLen, the capped request,
                                        // not the raw count from Tusbadm2_Length.
                                        if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                        {
                                            // 物理変換出来た場合
                                            blnBuffAct = true;
                                            break;
                                        }
                                    }
                                    if (blnBuffAct)
                                    {
                                        // Only a stored scan ends the drain here. Otherwise the
                                        // next pass queries the buffer lengths again.
                                        break;
                                    }
                                }
                                // 1CH以降
                                else
                                {
                                    // Both channels must have data; if either count is 0, nothing
                                    // is read and the drain ends.
                                    if (intSt <= 0 || intLen <= 0)
                                    {
                                        break;
                                    }
                                    if (intSt > 0 && intLen > 0)
                                    {
                                        // ループ制御用のbuffLenは最少の数値を逐次代入しているので、ここで最少数値を代入
                                        if (intSt < intLen)
                                        {
                                            // Both channels are read with the smaller of the two
                                            // counts, so the two buffers hold the same number of
                                            // scans. For example, intSt = 800 and intLen = 650
                                            // read 650 samples from each channel.
                                            intLen = intSt;
                                        }
                                        else
                                        {
                                            intLen = intLen;
                                        }
                                        // バッファに何も無い場合
                                        if (intLen <= 0)
                                        {
                                            break;
                                        }
                                        // The common count is then capped. For example, 3000 and
                                        // 2500 with a DataReadSize of 1000 read 1000 per channel
                                        // this pass.
                                        if (intLen > MsrConfig.DataReadSize)
                                        {
                                            intLen = MsrConfig.DataReadSize;
                                        }

                                        // BtLen and intLenSum are separate ref counts for channels
                                        // 0 and 1, both starting at the same request. What one
                                        // call writes back cannot change the other call's request.
                                        BtLen = intLen;
                                        intLenSum = intLen;
                                        bytCh = 0;

                                        fixed (short* ptr = ADBuffShort1)
                                        {
                                            // Channel 0 goes into ADBuffShort1. If this read
                                            // fails, the break below leaves the while loop before
                                            // channel 1 is read.
                                            lonRetCode = TlInterface.Tusbadm2_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                        } // unsafe

                                        // USB から RAWデータ読み出しNG
                                        if (lonRetCode != 0)
                                        {
                                            MsrStatus.status = enumMsrStatus.SampleError;
                                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                            strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                            MsrStatus.ErrorMessage = string.Format("Tusbadm2_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                            break;
                                        }

                                        // Channel 1 is read only after channel 0 succeeded, and it
                                        // goes into ADBuffShort2, which must also hold
                                        // DataReadSize elements.
                                        bytCh = 1;
                                        fixed (short* ptr = ADBuffShort2)
                                        {
                                            lonRetCode = TlInterface.Tusbadm2_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref intLenSum);
                                        } // unsafe

                                        // USB から RAWデータ読み出しNG
                                        if (lonRetCode != 0)
                                        {
                                            MsrStatus.status = enumMsrStatus.SampleError;
                                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                            strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                            MsrStatus.ErrorMessage = string.Format("Tusbadm2_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                            break;
                                        }
                                        // RAWデータ格納
                                        for (int ii = 0; ii < intLen; ii++)
                                        {
                                            // 物理変換出来た場合
                                            if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                            {
                                                blnBuffAct = true;
                                                break;
                                            }
                                        }
                                        if (blnBuffAct)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // 最終ボードの場合、ボードのステータスを更新
                            if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                            {
                                // As in the other branches, the status update follows the drain of
                                // the last board whether the drain succeeded or not.
                                UpdateBoardStatus();
                            }
                            // オーバーフローエラー
                            if (!(blnBuffAct))
                            {
                                // The data-lost error reuses the last lonRetCode, which may be 0
                                // when the drain ended because a buffer was empty.
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.OverFlowError;
                                strRetMssage = "データロスト";
                                MsrStatus.ErrorMessage = string.Format("Data Lost Error = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                return;
                            }
                            break;
                        }
                        // 外部トリガ待ち波形
                        else if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerWait)
                        {
                            // 外部トリガ検出
                            if (bytDm == 2)
                            {
                                // ソフトトリガでない場合
                                if (MsrConfig.StartMode != enumStartMode.SoftTrigger)
                                {
                                    // With any start mode other than SoftTrigger, the trigger sets
                                    // both status arrays and stamps the channel start time.
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                    MsrStatus.BoardDataStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;

                                    DaqControl.SetupDataChannelStartTime(System.DateTime.Now);
                                }
                                // ソフトトリガの場合、データ計測モードへ
                                else
                                {
                                    // With SoftTrigger, only BoardStatus moves to TriggerOn.
                                    // BoardDataStatus and the channel start time are left
                                    // unchanged here.
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                }
                            }
                        }
                        if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn)
                        {
                            // Tusbadm2_Status_Get gives no counts, so this path queries the buffer
                            // lengths itself before any read.
                            intSt = 0;
                            intBtLen = 0;
                            intLen = 0;
                            intLenSum = 0;
                            // バッファ使用量取得
                            lonRetCode = TlInterface.Tusbadm2_Length(BoardConfig.DeviceID[pmnBrdIdx], ref intSt, ref intLen, ref intBtLen, ref intLenSum);
                            if (lonRetCode != 0)
                            {
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                MsrStatus.ErrorMessage = string.Format("Tusbadm2_Length = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                // A failed length query in this path returns immediately, skipping
                                // UpdateBoardStatus.
                                return;
                            }
                            // 1CH
                            if (BoardConfig.ChannelLen[pmnBrdIdx] == 1)
                            {
                                // In TriggerOn, the single-channel read happens only when the
                                // waiting count exceeds DataReadSize, and then exactly
                                // DataReadSize samples are read. With a DataReadSize of 1000, 1200
                                // waiting reads 1000, while 900 waiting reads nothing this round.
                                intLen = intSt;
                                if (intLen > MsrConfig.DataReadSize)
                                {
                                    intLen = MsrConfig.DataReadSize;

                                    BtLen = intLen;
                                    intLenSum = intLen;

                                    // Channel 0 is read into ADBuffShort1. The storage loop below
                                    // is bounded by the requested intLen.
                                    bytCh = 0;

                                    fixed (short* ptr = ADBuffShort1)
                                    {
                                        lonRetCode = TlInterface.Tusbadm2_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                    } // unsafe

                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadm2_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        return;
                                    }
                                    // RAWデータ格納
                                    for (int ii = 0; ii < intLen; ii++)
                                    {
                                        // 物理変換出来た場合
                                        if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                        {
                                            break;
                                        }
                                    }
                                    // 最終ボードの場合、ボードのステータスを更新
                                    if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                    {
                                        // UpdateBoardStatus here runs only when a block was
                                        // actually read on the last board.
                                        UpdateBoardStatus();
                                    }
                                }
                            }
                            // 1CH以降
                            else
                            {
                                // ループ制御用のintLenは最少の数値を逐次代入しているので、ここで最少数値を代入
                                if (intSt < intLen)
                                {
                                    // As in the drain, both channels are read with the smaller of
                                    // the two counts from Tusbadm2_Length.
                                    intLen = intSt;
                                }
                                else
                                {
                                    intLen = intLen;
                                }
                                // The same threshold applies with two channels: the common count
                                // must exceed DataReadSize, and then exactly DataReadSize samples
                                // are read from each channel. Smaller counts stay in the device
                                // for a later round.
                                if (intLen > MsrConfig.DataReadSize)
                                {
                                    intLen = MsrConfig.DataReadSize;

                                    BtLen = intLen;
                                    intLenSum = intLen;
                                    bytCh = 0;

                                    fixed (short* ptr = ADBuffShort1)
                                    {

                                        // Channel 0 is read into ADBuffShort1. A failure returns
                                        // before channel 1 is touched.
                                        lonRetCode = TlInterface.Tusbadm2_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                    } // unsafe

                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadm2_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        return;
                                    }                                    
                                    bytCh = 1;
                                    fixed (short* ptr = ADBuffShort2)
                                    {
                                        // Channel 1 is read into ADBuffShort2 using its own count,
                                        // intLenSum, which also starts at DataReadSize.
                                        lonRetCode = TlInterface.Tusbadm2_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref intLenSum);
                                    } // unsafe
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadm2_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        return;
                                    }
                                    // RAWデータ格納
                                    for (int ii = 0; ii < intLen; ii++)
                                    {
                                        // 物理変換出来た場合
                                        if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                        {
                                            break;
                                        }
                                    }
                                    // 最終ボードの場合、ボードのステータスを更新
                                    if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                    {
                                        // The last board's status update again depends on a block
                                        // having been read.
                                        UpdateBoardStatus();
                                    }
                                }
                            }
                        }
                        break;
                    // ------------
                    // TUSB0216ADM
                    // ------------
                    case (int)enumDaqBoardInfo.TUSB0216ADM:
                        // A/D ステータス取得
                        bytRet = 0;
                        // tmpBuff and tmpDataLen are TlInterface structs with data1 and data2
                        // fields. Each field is zeroed because a struct passed by ref must be
                        // fully assigned before the call.
                        TlInterface.structOverFlowBuff tmpBuff;
                        tmpBuff.data1 = 0;
                        tmpBuff.data2 = 0;
                        TlInterface.structDataLen tmpDataLen;
                        tmpDataLen.data1 = 0;
                        tmpDataLen.data2 = 0;

                        // One status call returns the status byte in bytRet, per-channel values in
                        // tmpBuff and per-channel sample counts in tmpDataLen.
                        lonRetCode = TlInterface.TUSB0216AD_Ad_Status(BoardConfig.DeviceID[pmnBrdIdx], ref bytRet, ref tmpBuff, ref tmpDataLen);     
                        if (lonRetCode != 0)
                        {
                            MsrStatus.status = enumMsrStatus.SampleError;
                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                            strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                            MsrStatus.ErrorMessage = string.Format("TUSB0216AD_Ad_Status = {0:d}:{1:s}", lonRetCode, strRetMssage);
                            return;
                        }
                        // The loop below leaves bytDs holding the value for the last configured
                        // channel: tmpBuff.data1 with one channel, and tmpBuff.data2 with two or
                        // more.
                        bytDs = 0;

                        // OverFlow原因
                        for (int InpIdx = 0; InpIdx < BoardConfig.ChannelLen[pmnBrdIdx]; InpIdx++)
                        {
                            if(InpIdx == 0)
                            {
                                bytDs = tmpBuff.data1;
                            }
                            else
                            {
                                bytDs = tmpBuff.data2;
                            }
                        }

                        // バッファに計測データがある場合
                        if (bytDs == 1 || (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn && (bytRet == 0 || bytRet == 2)))
                        {
                            // The drain starts when bytDs is 1, or when the board is already
                            // TriggerOn and bytRet is 0 or 2.
                            blnBuffAct = false;
                            // Each pass repeats the status call so that the counts in tmpDataLen
                            // reflect what remains after the previous block.
                            while (true)
                            {
                                // A/D ステータス取得
                                bytRet = 0;
                                tmpBuff.data1 = 0;
                                tmpBuff.data2 = 0;
                                tmpDataLen.data1 = 0;
                                tmpDataLen.data2 = 0;
                                // All outputs are zeroed again before the call because the same
                                // locals are reused on every pass.
                                lonRetCode = TlInterface.TUSB0216AD_Ad_Status(BoardConfig.DeviceID[pmnBrdIdx], ref bytRet, ref tmpBuff, ref tmpDataLen);
                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("TUSB0216AD_Ad_Status = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    break;
                                }
                                // 計測データ読み出し数
                                intSt = (int)tmpDataLen.data1;
                                // intSt ends as the smallest count among the configured channels.
                                // For example, data1 = 700 and data2 = 500 with two channels gives
                                // 500; with one channel it stays at data1.
                                for (int InpIdx = 0; InpIdx < BoardConfig.ChannelLen[pmnBrdIdx]; InpIdx++)
                                {
                                    if (InpIdx == 0)
                                    {
                                        intLen = (int)tmpDataLen.data1;
                                    }
                                    else
                                    {
                                        intLen = (int)tmpDataLen.data2;
                                    }
                                    if (intLen < intSt)
                                    {
                                        intSt = intLen;
                                    }
                                }
                                
                                if (intSt <= 0)
                                {
                                    // A zero minimum count, meaning at least one channel has
                                    // nothing waiting, ends the drain.
                                    break;
                                }
                                // RAWデータ読み込み範囲
                                if (intSt > MsrConfig.DataReadSize)
                                {
                                    // The cap keeps each read within DataReadSize. For example,
                                    // 2500 waiting with a DataReadSize of 1000 reads 1000 per
                                    // channel.
                                    intSt = MsrConfig.DataReadSize;
                                }
                                // intBtLen and intLenSum are the ref counts for channels 0 and 1.
                                // Both start at the common count so the two buffers get the same
                                // number of samples.
                                intBtLen = intSt;
                                intLenSum = intSt;
                                for (int InpIdx = 0; InpIdx < BoardConfig.ChannelLen[pmnBrdIdx]; InpIdx++)
                                {
                                    if(InpIdx == 0)
                                    {
                                        // This board type reads int samples. ADBuffInt1 is pinned
                                        // for channel 0 and ADBuffInt2 for channel 1, and each
                                        // must hold DataReadSize elements.
                                        fixed (int* ptr = ADBuffInt1)
                                        {
                                            lonRetCode = TlInterface.TUSB0216AD_Ad_Data(BoardConfig.DeviceID[pmnBrdIdx], 0, ptr, ref intBtLen);
                                        }
                                    }
                                    else
                                    {
                                        fixed (int* ptr = ADBuffInt2)
                                        {
                                            lonRetCode = TlInterface.TUSB0216AD_Ad_Data(BoardConfig.DeviceID[pmnBrdIdx], 1, ptr, ref intLenSum);
                                        }
                                    }
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("TUSB0216AD_Ad_Data = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        // This break leaves only the per-channel for loop. The
                                        // check right after it carries the failure out of the
                                        // while loop.
                                        break;
                                    }
                                }
                                // lonRetCode still holds the failed channel's code here, so this
                                // second break ends the drain without storing the partly read
                                // block.
                                if (lonRetCode != 0)
                                {
                                    break;
                                }

                                // Storage is bounded by intSt, the common requested count, and not
                                // by the counts the driver wrote back.
                                for (int ii = 0; ii < intSt; ii++)
                                {
                                    // RAWデータ格納
                                    if (SaveOneScanToChannelData(pmnBrdIdx, intSt, ii))
                                    {
                                        // 物理変換出来た場合
                                        blnBuffAct = true;
                                        break;
                                    }
                                }
                                if (blnBuffAct)
                                {
                                    break;
                                }
                            }
                            // 最終ボードの場合、ボードのステータスを更新
                            if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                            {
                                UpdateBoardStatus();
                            }
                            // オーバーフローエラー
                            if (!blnBuffAct)
                            {
                                // No scan was accepted before the drain ended, so the whole method
                                // returns with OverFlowError.
                                MsrStatus.status = enumMsrStatus.SampleError;
                            	MsrStatus.ErrorCode = enumSamplingErrorCode.OverFlowError;
                                strRetMssage = "データロスト";
                                MsrStatus.ErrorMessage = string.Format("Data Lost Error = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                return;
                            }
                            break;
                        }
                        // 外部トリガ待ち波形
                        else if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerWait)
                        {
                            // 外部トリガ検出
                            if (bytRet == 3)
                            {
                                // ソフトトリガでない場合
                                if (MsrConfig.StartMode != enumStartMode.SoftTrigger)
                                {
                                    // For this board type, the external trigger is signalled by
                                    // bytRet == 3 from the status call made at the top of this
                                    // case.
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                    MsrStatus.BoardDataStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;

                                    DaqControl.SetupDataChannelStartTime(System.DateTime.Now);
                                }
                                // ソフトトリガの場合、データ計測モードへ
                                else
                                {
                                    // With SoftTrigger, only BoardStatus changes. BoardDataStatus
                                    // and the start time stay untouched.
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                }
                            }
                        }
                        if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn)
                        {
                            // 計測データ読み出し数
                            intSt = (int)tmpDataLen.data1;
                            // On this path the counts come from the first status call of this
                            // case. There is no second status call, because the drain path always
                            // leaves the switch before reaching here.
                            for (int InpIdx = 0; InpIdx < BoardConfig.ChannelLen[pmnBrdIdx]; InpIdx++)
                            {
                                if (InpIdx == 0)
                                {
                                    intLen = (int)tmpDataLen.data1;
                                }
                                else
                                {
                                    intLen = (int)tmpDataLen.data2;
                                }
                                if (intLen < intSt)
                                {
                                    intSt = intLen;
                                }
                            }
                            // The read here happens only when the smallest channel count reaches
                            // DataReadSize (>=, unlike the > used for other board types), and then
                            // exactly DataReadSize samples per channel are read. For example, 1000
                            // waiting with a DataReadSize of 1000 reads 1000.
                            if (intSt >= MsrConfig.DataReadSize)
                            {
                                intSt = MsrConfig.DataReadSize;
                                
                                intBtLen = intSt;
                                intLenSum = intSt;
                                
                                for (int InpIdx = 0; InpIdx < BoardConfig.ChannelLen[pmnBrdIdx]; InpIdx++)
                                {
                                    if(InpIdx == 0)
                                    {
                                        fixed(int* ptr = ADBuffInt1)
                                        {
                                            // Channel 0 is read into ADBuffInt1 with its own ref
                                            // count, intBtLen.
                                            lonRetCode = TlInterface.TUSB0216AD_Ad_Data(BoardConfig.DeviceID[pmnBrdIdx], 0, ptr, ref intBtLen);
                                        }
                                    }
                                    else
                                    {
                                        fixed (int* ptr = ADBuffInt2)
                                        {
                                            lonRetCode = TlInterface.TUSB0216AD_Ad_Data(BoardConfig.DeviceID[pmnBrdIdx], 1, ptr, ref intLenSum);
                                        }                                            
                                    }
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("TUSB0216AD_Ad_Data = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        // A failed data read on this path returns at once, so any
                                        // scans already in the buffers are not stored.
                                        return;
                                    }
                                }
                                // RAWデータ格納
                                for (int ii = 0; ii < intSt; ii++)
                                {
                                    if (SaveOneScanToChannelData(pmnBrdIdx, intSt, ii))
                                    {
                                        // 物理変換出来た場合
                                        break;
                                    }
                                }
                                // 最終ボードの場合、ボードのステータスを更新
                                if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                {
                                    // UpdateBoardStatus runs here only when the last board had a
                                    // full block to read.
                                    UpdateBoardStatus();
                                }
                            }
                        }
                        break;
                    // TUSB0216ADMH
                    // TUSB0112ADMH
                    case (int)enumDaqBoardInfo.TUSB0216ADMH:
                        // A/D ステータス取得
                        bytDm = 0;
                        bytDs = 0;

                        // Tusbadmh_Status_Get mirrors the TUSBADM2S status call, but this family
                        // stores int samples in ADBuffInt1 and ADBuffInt2.
                        lonRetCode = TlInterface.Tusbadmh_Status_Get(BoardConfig.DeviceID[pmnBrdIdx], ref bytDm, ref bytDs);
                        // ステータス取得NG
                        if (lonRetCode != 0)
                        {
                            MsrStatus.status = enumMsrStatus.SampleError;
                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                            strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                            MsrStatus.ErrorMessage = string.Format("Tusbadmh_Status_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                            return;
                        }
                        if ((bytDs == 1 || bytDs == 3) && BoardConfig.ChannelLen[pmnBrdIdx] == 1 || bytDs != 0 && BoardConfig.ChannelLen[pmnBrdIdx] >= 2)
                        {
                            // Same drain rule as TUSBADM2S: one channel needs bytDs of 1 or 3, and
                            // two or more channels need any nonzero bytDs.
                            blnBuffAct = false;
                            while (true)
                            {
                                intSt = 0;
                                intBtLen = 0;
                                intLen = 0;
                                intLenSum = 0;
                                // バッファ使用量取得
                                lonRetCode = TlInterface.Tusbadmh_Length(BoardConfig.DeviceID[pmnBrdIdx], ref intSt, ref intLen, ref intBtLen, ref intLenSum);
                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("Tusbadmh_Length = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    break;
                                }
                                // 1CH
                                if (BoardConfig.ChannelLen[pmnBrdIdx] == 1)
                                {
                                    // With a single channel, intSt is the only count used. It
                                    // becomes the request, capped at DataReadSize.
                                    intLen = intSt;
                                    // バッファに何も無い場合
                                    if (intLen <= 0)
                                    {
                                        break;
                                    }
                                    if (intLen > MsrConfig.DataReadSize)
                                    {
                                        intLen = MsrConfig.DataReadSize;
                                    }
                                    BtLen = intLen;
                                    bytCh = 0;
                                    fixed (int* ptr = ADBuffInt1)
                                    {
                                        // Reads up to BtLen int samples from channel 0 into
                                        // ADBuffInt1.
                                        lonRetCode = TlInterface.Tusbadmh_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                    } // unsafe
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadmh_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        break;
                                    }
                                    // RAWデータ格納
                                    for (int ii = 0; ii < intLen; ii++)
                                    {
                                        // 物理変換出来た場合
                                        if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                        {
                                            blnBuffAct = true;
                                            break;
                                        }
                                    }
                                    if (blnBuffAct)
                                    {
                                        break;
                                    }
                                }
                                // 1CH以降
                                else
                                {
                                    // With two or more channels, both counts must be positive
                                    // before anything is read in this pass.
                                    if (intSt > 0 && intLen > 0)
                                    {
                                        // ループ制御用のbuffLenは最少の数値を逐次代入しているので、ここで最少数値を代入
                                        if (BoardConfig.ChannelLen[pmnBrdIdx] == 1)
                                        {
                                            intLen = intSt;
                                        }
                                        else
                                        {
                                            // The smaller of the two counts is used for both
                                            // channels. For example, 1200 and 900 read 900 from
                                            // each.
                                            if (intSt < intLen)
                                            {
                                                intLen = intSt;
                                            }
                                            else
                                            {
                                                intLen = intLen;
                                            }
                                        }
                                        // バッファに何も無い場合
                                        if (intLen <= 0)
                                        {
                                            break;
                                        }
                                        if (intLen > MsrConfig.DataReadSize)
                                        {
                                            intLen = MsrConfig.DataReadSize;
                                        }
                                        // BtLen is the ref count for channel 0 and intLenSum the
                                        // one for channel 1. Both start at the common capped
                                        // count.
                                        BtLen = intLen;
                                        intLenSum = intLen;

                                        if (BoardConfig.ChannelLen[pmnBrdIdx] == 1)
                                        {
                                            bytCh = 0;
                                            fixed (int* ptr = ADBuffInt1)
                                            {
                                                lonRetCode = TlInterface.Tusbadmh_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                            } // unsafe
                                            // USB から RAWデータ読み出しNG
                                            if (lonRetCode != 0)
                                            {
                                                MsrStatus.status = enumMsrStatus.SampleError;
                                                MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                                strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                                MsrStatus.ErrorMessage = string.Format("Tusbadmh_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            bytCh = 0;
                                            fixed (int* ptr = ADBuffInt1)
                                            {
                                                // Channel 0 goes into ADBuffInt1. A failure breaks
                                                // out of the while loop before channel 1 is read.
                                                lonRetCode = TlInterface.Tusbadmh_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                            } // unsafe
                                            // USB から RAWデータ読み出しNG
                                            if (lonRetCode != 0)
                                            {
                                                MsrStatus.status = enumMsrStatus.SampleError;
                                                MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                                strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                                MsrStatus.ErrorMessage = string.Format("Tusbadmh_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                                break;
                                            }
                                            bytCh = 1;
                                            fixed (int* ptr = ADBuffInt2)
                                            {
                                                // Channel 1 goes into ADBuffInt2 using its own
                                                // count, intLenSum.
                                                lonRetCode = TlInterface.Tusbadmh_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref intLenSum);
                                            } // unsafe
                                            // USB から RAWデータ読み出しNG
                                            if (lonRetCode != 0)
                                            {
                                                MsrStatus.status = enumMsrStatus.SampleError;
                                                MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                                strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                                MsrStatus.ErrorMessage = string.Format("Tusbadmh_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                                break;
                                            }
                                        }
                                        // RAWデータ格納
                                        for (int ii = 0; ii < intLen; ii++)
                                        {
                                            // 物理変換出来た場合
                                            if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                            {
                                                blnBuffAct = true;
                                                break;
                                            }
                                        }
                                        if (blnBuffAct)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // 最終ボードの場合、ボードのステータスを更新
                            if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                            {
                                // Runs after the drain of the last board, whether or not scans
                                // were stored.
                                UpdateBoardStatus();
                            }
                            // オーバーフローエラー
                            if (!(blnBuffAct))
                            {
                                // An unfinished drain is reported as data loss, and the method
                                // returns without reaching the index increment.
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.OverFlowError;
                                strRetMssage = "データロスト";
                                MsrStatus.ErrorMessage = string.Format("Data Lost Error = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                return;
                            }
                            break;
                        }
                        // 外部トリガ待ち波形
                        else if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerWait)
                        {
                            // 外部トリガ検出
                            if (bytDm == 2)
                            {
                                // ソフトトリガでない場合
                                if (MsrConfig.StartMode != enumStartMode.SoftTrigger)
                                {
                                    // With any start mode other than SoftTrigger, a bytDm of 2
                                    // sets both status arrays and stamps the start time.
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                    MsrStatus.BoardDataStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;

                                    DaqControl.SetupDataChannelStartTime(System.DateTime.Now);
                                }
                                // ソフトトリガの場合、データ計測モードへ
                                else
                                {
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                }
                            }
                        }
                        if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn)
                        {
                            intSt = 0;
                            intBtLen = 0;
                            intLen = 0;
                            intLenSum = 0;
                            // バッファ使用量取得
                            lonRetCode = TlInterface.Tusbadmh_Length(BoardConfig.DeviceID[pmnBrdIdx], ref intSt, ref intLen, ref intBtLen, ref intLenSum);
                            if (lonRetCode != 0)
                            {
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                MsrStatus.ErrorMessage = string.Format("Tusbadmh_Length = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                return;
                            }
                            // 1CH
                            if (BoardConfig.ChannelLen[pmnBrdIdx] == 1)
                            {
                                intLen = intSt;
                                // The single-channel read needs more than DataReadSize samples
                                // waiting, and then reads exactly DataReadSize.
                                if (intLen > MsrConfig.DataReadSize)
                                {
                                    intLen = MsrConfig.DataReadSize;

                                    BtLen = intLen;
                                    intLenSum = intLen;

                                    bytCh = 0;

                                    fixed (int* ptr = ADBuffInt1)
                                    {
                                        lonRetCode = TlInterface.Tusbadmh_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                    } // unsafe
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadmh_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        return;
                                    }
                                    // RAWデータ格納
                                    for (int ii = 0; ii < intLen; ii++)
                                    {
                                        // 物理変換出来た場合
                                        if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                        {
                                            break;
                                        }
                                    }
                                    // 最終ボードの場合、ボードのステータスを更新
                                    if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                    {
                                        UpdateBoardStatus();
                                    }
                                }
                            }
                            // 1CH以降
                            else
                            {
                                // ループ制御用のintLenは最少の数値を逐次代入しているので、ここで最少数値を代入
                                if (intSt < intLen)
                                {
                                    // The smaller of the two channel counts is used, then it must
                                    // exceed DataReadSize before one capped block per channel is
                                    // read.
                                    intLen = intSt;
                                }
                                else
                                {
                                    intLen = intLen;
                                }
                                if (intLen > MsrConfig.DataReadSize)
                                {
                                    intLen = MsrConfig.DataReadSize;

                                    BtLen = intLen;
                                    intLenSum = intLen;
                                    bytCh = 0;

                                    fixed (int* ptr = ADBuffInt1)
                                    {
                                        lonRetCode = TlInterface.Tusbadmh_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref BtLen);
                                    } // unsafe
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadmh_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        return;
                                    }
                                    bytCh = 1;
                                    fixed (int* ptr = ADBuffInt2)
                                    {
                                        // Channel 1 is read into ADBuffInt2. A failure returns
                                        // before any of the scans already read are stored.
                                        lonRetCode = TlInterface.Tusbadmh_Data_Get(BoardConfig.DeviceID[pmnBrdIdx], bytCh, ptr, ref intLenSum);
                                    } // unsafe
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCode != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                        MsrStatus.ErrorMessage = string.Format("Tusbadmh_Data_Get = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                        return;
                                    }
                                    // RAWデータ格納
                                    for (int ii = 0; ii < intLen; ii++)
                                    {
                                        // 物理変換出来た場合
                                        if (SaveOneScanToChannelData(pmnBrdIdx, intLen, ii))
                                        {
                                            break;
                                        }
                                    }
                                    // 最終ボードの場合、ボードのステータスを更新
                                    if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                    {
                                        // The status update here depends on the last board having
                                        // read a block.
                                        UpdateBoardStatus();
                                    }
                                }
                            }
                        }
                        break;

                    // TUSBK02AD
                    case (int)enumDaqBoardInfo.TUSBK02AD:
                        // A/D ステータス取得
                        bytDm = 0;
                        intSt = 0;

                        // One call returns both bytDm and the waiting sample count intSt. No
                        // separate length query is used for this board type.
                        lonRetCode = TlInterface.TUSBK02AD_Get_Status(BoardConfig.DeviceID[pmnBrdIdx], ref bytDm, ref intSt);
                        if (lonRetCode != 0)
                        {
                            MsrStatus.status = enumMsrStatus.SampleError;
                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                            strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                            MsrStatus.ErrorMessage = string.Format("TUSBK02AD_Get_Status = {0:d}:{1:s}", lonRetCode, strRetMssage);
                            return;
                        }
                        // バッファに計測データがある場合
                        if (bytDm >= 3)
                        {
                            // The drain starts when bytDm is 3 or more.
                            blnBuffAct = false;
                            // The status is not re-read inside this loop, so each pass starts from
                            // the same intSt. The loop ends when the driver returns zero samples,
                            // a call fails, or SaveOneScanToChannelData returns true.
                            while (true)
                            {
                                // 計測データが残っている間
                                if (intSt <= 0)
                                {
                                    break;
                                }
                                // RAWデータ読み込み範囲
                                if (intSt > MsrConfig.DataReadSize)
                                {
                                    // The request is capped at DataReadSize. For example, 4000
                                    // waiting with a DataReadSize of 1000 requests 1000 per pass.
                                    intSt = MsrConfig.DataReadSize;
                                }
                                intLen = intSt;
                                // Both channel buffers are pinned in one fixed statement because a
                                // single driver call fills ADBuffShort1 and ADBuffShort2 together.
                                fixed (short* ptr1 = ADBuffShort1, ptr2 = ADBuffShort2)
                                {
                                    // intLen returns the number of scans actually delivered and
                                    // bounds the storage loop.
                                    lonRetCode = TlInterface.TUSBK02AD_Get_Data(BoardConfig.DeviceID[pmnBrdIdx], ptr1, ptr2, ref intLen);
                                } // unsafe
                                // USB から RAWデータ読み出しNG
                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("TUSBK02AD_Get_Data = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    break;
                                }
                                // A zero count from the driver ends the drain even though intSt is
                                // unchanged.
                                if (intLen <= 0)
                                {
                                    break;
                                }
                                // RAWデータ格納
                                for (int ii = 0; ii < intLen; ii++)
                                {
                                    // 物理変換出来た場合
                                    if (SaveOneScanToChannelData(pmnBrdIdx, intSt, ii))
                                    {
                                        // SaveOneScanToChannelData gets intSt, the requested
                                        // count, while the loop runs over the delivered count
                                        // intLen.
                                        blnBuffAct = true;
                                        break;
                                    }
                                }
                                if (blnBuffAct)
                                {
                                    break;
                                }
                            }

                            // 最終ボードの場合、ボードのステータスを更新
                            if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                            {
                                UpdateBoardStatus();
                            }
                            // オーバーフローエラー
                            if (!(blnBuffAct))
                            {
                                // Reaching this point without a stored scan raises OverFlowError
                                // and ends the method.
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.OverFlowError;
                                strRetMssage = "データロスト";
                                MsrStatus.ErrorMessage = string.Format("Data Lost Error = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                return;
                            }
                            break;
                        }
                        // 外部トリガ待ち波形
                        else if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerWait)
                        {
                            // 外部トリガ検出
                            if (bytDm == 2)
                            {
                                // ソフトトリガでない場合
                                if (MsrConfig.StartMode != enumStartMode.SoftTrigger)
                                {
                                    // With any start mode other than SoftTrigger, a bytDm of 2
                                    // sets both status arrays and stamps the start time.
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                    MsrStatus.BoardDataStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;

                                    DaqControl.SetupDataChannelStartTime(System.DateTime.Now);
                                }
                                // ソフトトリガの場合、データ計測モードへ
                                else
                                {
                                    MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                }
                            }
                        }
                        if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn)
                        {
                            // The single read here needs more than DataReadSize samples waiting.
                            // For example, with a DataReadSize of 1000, 1500 waiting reads 1000
                            // and 800 waiting reads nothing this round.
                            if (intSt > MsrConfig.DataReadSize)
                            {
                                intSt = MsrConfig.DataReadSize;
                                intLen = intSt;
                                fixed (short* ptr1 = ADBuffShort1, ptr2 = ADBuffShort2)
                                {
                                    // One call fills both channel buffers. intLen comes back as
                                    // the delivered count.
                                    lonRetCode = TlInterface.TUSBK02AD_Get_Data(BoardConfig.DeviceID[pmnBrdIdx], ptr1, ptr2, ref intLen);
                                } // unsafe
                                // USB から RAWデータ読み出しNG
                                if (lonRetCode != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessage(BoardConfig.BoardType[pmnBrdIdx], lonRetCode);
                                    MsrStatus.ErrorMessage = string.Format("TUSBK02AD_Get_Data = {0:d}:{1:s}", lonRetCode, strRetMssage);
                                    return;
                                }
                                // RAWデータ格納
                                for (int ii = 0; ii < intLen; ii++)
                                {
                                    // 物理変換出来た場合
                                    if (SaveOneScanToChannelData(pmnBrdIdx, intSt, ii))
                                    {
                                        break;
                                    }
                                }
                                // 最終ボードの場合、ボードのステータスを更新
                                if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                {
                                    // The last board's status update depends on this block read
                                    // having happened.
                                    UpdateBoardStatus();
                                }
                            }
                        }
                        break;

                    // TUSB224ADM
                    case (int)enumDaqBoardInfo.USB0224ADM:
                        // A/D ステータス取得
                        bytRetCode = 0;
                        // This board type uses a different interface: uint return codes, the
                        // device serial string, managed int arrays and GetErrorMessageBt0224 for
                        // messages.
                        bytSmplOrxEvnt = 0;
                        intRet = 0;
                        bytDm = 0;

                        // bytDs is passed by value as the channel number (0 here). bytRetCode and
                        // lonRet are out parameters that receive the channel's status byte and
                        // sample count.
                        bytDs = 0;
                        lonRetCodeBt0224 = TlInterface.TUSB0224ADM_Smpl_Status(strDevSerial, bytDs, out bytRetCode, out lonRet);
                        // ステータス取得NG
                        if (lonRetCodeBt0224 != 0)
                        {
                            MsrStatus.status = enumMsrStatus.SampleError;
                            MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                            strRetMssage = GetErrorMessageBt0224(lonRetCodeBt0224);
                            MsrStatus.ErrorMessage = string.Format("TUSB0224ADM_Smpl_Status = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                            return;
                        }
                        // lonBuffLen starts from channel 0's count. With two or more channels it
                        // is reduced to the smaller count, so both channels can be read equally.
                        lonBuffLen = lonRet;
                        if (BoardConfig.ChannelLen[pmnBrdIdx] >= 2)
                        {
                            // ch2のステータス取得
                            bytDm = 1;
                            lonRetCodeBt0224 = TlInterface.TUSB0224ADM_Smpl_Status(strDevSerial, bytDm, out bytSmplOrxEvnt, out lonRet);
                            // ステータス取得NG
                            if (lonRetCodeBt0224 != 0)
                            {
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                strRetMssage = GetErrorMessageBt0224(lonRetCodeBt0224);
                                MsrStatus.ErrorMessage = string.Format("TUSB0224ADM_Smpl_Status = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                                return;
                            }
                            if (lonRet < lonBuffLen)
                            {
                                // For example, 1200 waiting on channel 0 and 900 on channel 1
                                // leaves lonBuffLen at 900.
                                lonBuffLen = lonRet;
                            }
                        }
                        // バッファの1ch-2ch比較結果
                        if (bytRetCode == 4 || bytSmplOrxEvnt == 4)
                        {
                            // intRet becomes 4 when either channel's status byte is 4. With one
                            // channel, bytSmplOrxEvnt stays 0, so only bytRetCode decides.
                            intRet = 4;
                        }
                        // 計測データがある場合
                        if (intRet == 4)
                        {
                            blnBuffAct = false;
                            while (true)
                            {
                                // lonBuffLen is not refreshed inside this loop, so each pass
                                // requests from the same starting count. The loop ends on zero, a
                                // failure or a stored scan.
                                lonBtLen = lonBuffLen;
                                lonLenSum = lonBuffLen;
                                if (lonBtLen == 0)
                                {
                                    break;
                                }
                                if (lonBtLen > (uint)MsrConfig.DataReadSize)
                                {
                                    // The request is capped at DataReadSize, cast to uint to match
                                    // the driver's count type.
                                    lonBtLen = (uint)MsrConfig.DataReadSize;
                                }
                                // ADデータバッファ格納用
                                ADBuffBt0224_1 = new int[lonBtLen];                                
                                // The channel 0 buffer is reallocated on every pass with exactly
                                // lonBtLen entries and passed as a managed array, so no pinning is
                                // needed here. bytDm selects channel 0.
                                bytDm = 0;

                                // lonBtLen is passed by ref and is updated with the count the
                                // driver returned. That value sizes channel 1's buffer and bounds
                                // the storage loop.
                                lonRetCodeBt0224 = TlInterface.TUSB0224ADM_Smpl_Data(strDevSerial, bytDm, ADBuffBt0224_1, ref lonBtLen);
                                // USB から RAWデータ読み出しNG
                                if (lonRetCodeBt0224 != 0)
                                {
                                    MsrStatus.status = enumMsrStatus.SampleError;
                                    MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                    strRetMssage = GetErrorMessageBt0224(lonRetCodeBt0224);
                                    MsrStatus.ErrorMessage = string.Format("TUSB0224ADM_Smpl_Data = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                                    break;
                                }
                                if (BoardConfig.ChannelLen[pmnBrdIdx] >= 2)
                                {
                                    // ADデータバッファ格納用
                                    ADBuffBt0224_2 = new int[lonBtLen];
                                    // Channel 1's buffer is sized from channel 0's returned count,
                                    // and bytDm now selects channel 1.
                                    bytDm = 1;
                                    // Channel 1 uses its own length variable, set from the
                                    // channel 0 read length.
                                    lonLenSum = lonBtLen;
                                    lonRetCodeBt0224 = TlInterface.TUSB0224ADM_Smpl_Data(strDevSerial, bytDm, ADBuffBt0224_2, ref lonLenSum);
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCodeBt0224 != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessageBt0224(lonRetCodeBt0224);
                                        MsrStatus.ErrorMessage = string.Format("TUSB0224ADM_Smpl_Data = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                                        break;
                                    }
                                }
                                // RAWデータ格納
                                for (int ii = 0; ii < (int)lonBtLen; ii++)
                                {
                                    // 物理変換出来た場合
                                    if (SaveOneScanToChannelData(pmnBrdIdx, (int)lonBtLen, ii))
                                    {
                                        // A stored scan sets blnBuffAct and ends the drain.
                                        // Otherwise the loop repeats with the same starting count.
                                        blnBuffAct = true;
                                        break;
                                    }
                                }
                                if (blnBuffAct)
                                {
                                    break;
                                }
                            }
                            // 最終ボードの場合、ボードのステータスを更新
                            if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                            {
                                UpdateBoardStatus();
                            }
                            // オーバーフローエラー
                            if (!(blnBuffAct))
                            {
                                MsrStatus.status = enumMsrStatus.SampleError;
                                MsrStatus.ErrorCode = enumSamplingErrorCode.OverFlowError;
                                strRetMssage = "データロスト";
                                // The data-lost message reports lonRetCodeBt0224, the uint code of
                                // this interface, rather than lonRetCode.
                                MsrStatus.ErrorMessage = string.Format("Data Lost Error = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                                return;
                            }
                            break;
                        }
                        // 外部トリガ待ち波形
                        else if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerWait)
                        {
                            // 外部トリガ検出
                            if (bytRetCode == 3)
                            {
                                // For this board type, a bytRetCode of 3 while waiting always
                                // switches both status arrays, with no MsrConfig.StartMode check.
                                MsrStatus.BoardStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;
                                MsrStatus.BoardDataStatus[pmnBrdIdx] = TlDevice.enumMsrStatus.TriggerOn;

                                DaqControl.SetupDataChannelStartTime(System.DateTime.Now);
                            }
                        }
                        if (MsrStatus.BoardStatus[pmnBrdIdx] == enumMsrStatus.TriggerOn)
                        {
                            // On this path the read happens only when lonBuffLen is at least
                            // DataReadSize, and the whole lonBuffLen is requested without a cap.
                            // For example, 1500 waiting with a DataReadSize of 1000 allocates and
                            // requests 1500.
                            lonBtLen = lonBuffLen;
                            lonLenSum = lonBuffLen;
                            if (lonBtLen >= (uint)MsrConfig.DataReadSize)
                            {
                                if (BoardConfig.ChannelLen[pmnBrdIdx] == 1)
                                {
                                    // ADデータバッファ格納用
                                    ADBuffBt0224_1 = new int[lonBtLen];
                                    bytDm = 0;                                    
                                    lonRetCodeBt0224 = TlInterface.TUSB0224ADM_Smpl_Data(strDevSerial, bytDm, ADBuffBt0224_1, ref lonBtLen);
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCodeBt0224 != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessageBt0224(lonRetCodeBt0224);
                                        MsrStatus.ErrorMessage = string.Format("TUSB0224ADM_Smpl_Data = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                                        return;
                                    }
                                }
                                else
                                {
                                    // ADデータバッファ格納用
                                    ADBuffBt0224_1 = new int[lonBtLen];
                                    bytDm = 0;                                    
                                    // Channel 0 is read first. A failure returns before channel
                                    // 1's buffer is allocated.
                                    lonRetCodeBt0224 = TlInterface.TUSB0224ADM_Smpl_Data(strDevSerial, bytDm, ADBuffBt0224_1, ref lonBtLen);
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCodeBt0224 != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessageBt0224(lonRetCodeBt0224);
                                        MsrStatus.ErrorMessage = string.Format("TUSB0224ADM_Smpl_Data = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                                        return;
                                    }

                                    // ADデータバッファ格納用
                                    ADBuffBt0224_2 = new int[lonBtLen];
                                    bytDm = 1;
                                    // Channel 1 requests lonLenSum, which still holds lonBuffLen,
                                    // rather than the count channel 0 returned.
                                    lonRetCodeBt0224 = TlInterface.TUSB0224ADM_Smpl_Data(strDevSerial, bytDm, ADBuffBt0224_2, ref lonLenSum);
                                    // USB から RAWデータ読み出しNG
                                    if (lonRetCodeBt0224 != 0)
                                    {
                                        MsrStatus.status = enumMsrStatus.SampleError;
                                        MsrStatus.ErrorCode = enumSamplingErrorCode.FuncError;
                                        strRetMssage = GetErrorMessageBt0224(lonRetCodeBt0224);
                                        MsrStatus.ErrorMessage = string.Format("TUSB0224ADM_Smpl_Data = {0:d}:{1:s}", lonRetCodeBt0224, strRetMssage);
                                        return;
                                    }
                                }

                                // RAWデータ格納
                                for (int ii = 0; ii < (int)lonBtLen; ii++)
                                {
                                    // 物理変換出来た場合
                                    if (SaveOneScanToChannelData(pmnBrdIdx, (int)lonBtLen, ii))
                                    {
                                        break;
                                    }
                                }
                                // 最終ボードの場合、ボードのステータスを更新
                                if (pmnBrdIdx == BoardConfig.UseBoardTop + BoardConfig.UseBoardNum - 1)
                                {
                                    // UpdateBoardStatus here depends on the last board having read
                                    // a block.
                                    UpdateBoardStatus();
                                }
                            }
                        }
                        break;
                }

                // The index is advanced before the error check, so a board whose branch ended with
                // break still moves the loop to the next board.
                pmnBrdIdx++;

                // エラー有りの場合
                if (MsrStatus.status == enumMsrStatus.SampleError)
                {
                    // Branches that report an error with break rather than return still end the
                    // whole method here, so later boards are not read in this call.
                    return;
                }

            }//--- for(int i=0; i<BoardConfig.UseBoardNum; ++i)

        }//--- public static unsafe void GetSamplingDataUsb()

    }
}
