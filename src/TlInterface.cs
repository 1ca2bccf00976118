/*
 * Loads up to six A/D board driver DLLs at run time and exposes their exported functions as static
 * delegate fields, so the program starts and runs even when some drivers are not installed.
 * LoadLib clears the DllEnabled flags, then tries each library in turn: on success it resolves
 * every export by name with GetProcAddress, wraps each address in a typed delegate with
 * Marshal.GetDelegateForFunctionPointer, and only then sets that library's flag. FreeLib reads the
 * same flags to decide which module handles to release. LoadLib must run before any delegate is
 * used, and once FreeLib has released a module, the delegates bound into it point into code that
 * may no longer be loaded.
 */
using System;
using System.Runtime.InteropServices;

namespace Labdaq7
{
    /// <summary>
    /// All members are static, so the loaded handles, the enabled flags and the bound delegates
    /// form one process-wide state shared by every caller.
    /// </summary>
    internal class TlInterface
    {
        /// <summary>
        /// One flag per driver slot, written only by LoadLib: index 0 and 1 both belong to the
        /// first library, and indexes 2 to 6 each belong to one of the other five libraries.
        /// Entries 7 to 31 are never set by the shown code and stay false. A flag is true only
        /// after every export of its library has been bound, so a true flag means the matching
        /// delegate fields are assigned.
        /// </summary>
        public static bool[] DllEnabled = new bool[32];

        // ドライバ戻り値: 正常終了
        public const short DRV_SUCCESS = 0;
        // ボード種別 (TlDevice.BT_* と同じ値)
        public const int BOARD_TYPE_TUSBADA = TlDevice.BT_1612ADSM, BOARD_TYPE_TUSBADM = TlDevice.BT_0412ADSM, BOARD_TYPE_TUSBADM2 = TlDevice.BT_0212ADM2,
            BOARD_TYPE_TUSBAD16 = TlDevice.BT_0216ADMZ, BOARD_TYPE_TUSBADMH = TlDevice.BT_0216ADMH, BOARD_TYPE_TUSBK02 = TlDevice.BT_02ADZ, BOARD_TYPE_TUSBAD24 = TlDevice.BT_0224ADM;

        // delegates
        public struct structOverFlowBuff { public byte data1; public byte data2; }
        /// <summary>
        /// Both structs use the default sequential layout of C# structs, so the fields reach the
        /// native side in declaration order: two bytes for the overflow pair and two 32-bit
        /// unsigned values for the length pair. Reordering or retyping a field changes the memory
        /// the driver writes into.
        /// </summary>
        public struct structDataLen { public uint data1; public uint data2; }

        /// <summary>
        /// None of these delegate types carries an UnmanagedFunctionPointer attribute, so the
        /// platform's default unmanaged calling convention is used when the exports are called
        /// through them. The TUSB0216AD family identifies the board by a short id and returns a
        /// short status that callers can compare with DRV_SUCCESS.
        /// </summary>
        public delegate short TTUSB0216AD_AdClk_Set(short id, int ClkTime, byte Sel);

        /// <summary>
        /// Data is a raw pointer, so the caller must pin or otherwise fix the int buffer for the
        /// whole call and make it large enough for what the driver writes; DataLen is passed by
        /// reference, so its value after the call may differ from the one passed in.
        /// </summary>
        public unsafe delegate short TTUSB0216AD_Ad_Data(short id, byte Ch, int* Data, ref int DataLen);

        public delegate short TTUSB0216AD_Ad_Single(short id, ref int Data);

        /// <summary>
        /// All three arguments after id are passed by reference, so the driver fills the status
        /// byte and both structs in place; the caller supplies the storage and reads the results
        /// after the call returns.
        /// </summary>
        public delegate short TTUSB0216AD_Ad_Status(short id, ref byte Status, ref structOverFlowBuff OverFlow, ref structDataLen DataLen);

        public delegate short TTUSB0216AD_Chk(short id);

        public delegate short TTUSB0216AD_DIO_Chk(short id, ref byte Data);

        public delegate short TTUSB0216AD_DIO_In(short id, ref byte Data);

        public delegate short TTUSB0216AD_DIO_Out(short id, byte Data);

        public delegate short TTUSB0216AD_Device_Close(short id);

        public delegate short TTUSB0216AD_Device_Open(short id);

        /// <summary>
        /// Type1 and Type2 are read back through references, which pairs this check with Input_Set
        /// on the next delegate, where the same two values are passed by value.
        /// </summary>
        public delegate short TTUSB0216AD_Input_Check(short id, ref byte Type1, ref byte Type2);

        public delegate short TTUSB0216AD_Input_Set(short id, byte Type1, byte Type2);

        public delegate short TTUSB0216AD_Level_Set(short id, int Level, short Hys);

        public delegate void TTUSB0216AD_Load();

        public delegate short TTUSB0216AD_Start(short id, byte Ch, int PreLen, byte TrgType, byte TrgCh);

        public delegate short TTUSB0216AD_Stop(short id);

        public delegate short TTUSB0216AD_Trigger(short id);

        public delegate void TTUSB0216AD_Unload();

        /// <summary>
        /// The TUSB0224ADM family differs from the others: it identifies a board by a serial number
        /// string instead of a short id and returns a 32-bit unsigned status. With no attribute
        /// changing it, the string is marshaled by default as a null-terminated ANSI string.
        /// </summary>
        public delegate uint TTUSB0224ADM_Ad_Input(string SerialNumber, byte Ch, byte Sens, byte Couple, byte Gain);

        /// <summary>
        /// The three settings are out parameters, so no input value is needed and the driver alone
        /// supplies them.
        /// </summary>
        public delegate uint TTUSB0224ADM_Ad_InputChk(string SerialNumber, byte Ch, out byte Sens, out byte Couple, out byte Gain);

        public delegate uint TTUSB0224ADM_Ad_IntClock(string SerialNumber, byte Sel, uint ClkDiv, byte Filter);

        /// <summary>
        /// No length argument is passed, so the caller-allocated array must already be at least as
        /// long as whatever the driver writes; the [Out] attribute makes the driver's writes
        /// visible in the managed array after the call.
        /// </summary>
        public delegate uint TTUSB0224ADM_Ad_Sample(string SerialNumber, [Out] int[] Data); // Use an int[] array as the memory interacts

        /// <summary>
        /// Two caller-allocated arrays of different element types receive results in one call: 4
        /// bytes per element for Offset and 8 bytes per element for Lsbv.
        /// </summary>
        public delegate uint TTUSB0224ADM_Calib_Val(string SerialNumber, byte Ch, [Out] int[] Offset, [Out] double[] Lsbv); // Use an int[] array as the memory interacts

        public delegate uint TTUSB0224ADM_Connect(string SerialNumber);

        public delegate uint TTUSB0224ADM_Dio_In(string SerialNumber, out byte InData);

        public delegate uint TTUSB0224ADM_Dio_Out(string SerialNumber, byte OutData);

        public delegate uint TTUSB0224ADM_DisConnect(string SerialNumber);

        /// <summary>
        /// Unlike Ad_Sample, this call carries a length by reference alongside the array, so the
        /// count after the call may differ from the one passed in.
        /// </summary>
        public delegate uint TTUSB0224ADM_Smpl_Data(string SerialNumber, byte Ch, [Out] int[] Data, ref uint DataLen); //  Use an int[] array as the memory interacts

        public delegate uint TTUSB0224ADM_Smpl_SoftTrigger(string SerialNumber);

        public delegate uint TTUSB0224ADM_Smpl_Start(string SerialNumber, uint PreTrgLen, byte SampleChSel);

        /// <summary>
        /// Status and DataLen are out parameters filled by the driver for the channel given in Ch.
        /// </summary>
        public delegate uint TTUSB0224ADM_Smpl_Status(string SerialNumber, byte Ch, out byte Status, out uint DataLen);

        public delegate uint TTUSB0224ADM_Smpl_Stop(string SerialNumber);

        public delegate uint TTUSB0224ADM_Smpl_TrgLevel(string SerialNumber, byte Select, byte AinSel, int Level1, int Level2);

        public delegate uint TTUSB0224ADM_SyncAdj(string SerialNumber, byte Com);

        public delegate uint TTUSB0224ADM_SyncMode(string SerialNumber, byte Mode);

        /// <summary>
        /// The TUSBK02AD family goes back to a short id and short status; its single reading comes
        /// back through an unsigned 16-bit reference rather than the int used by TUSB0216AD.
        /// </summary>
        public delegate short TTUSBK02AD_Ad_Single(short id, byte Ch, ref ushort Dat);

        public delegate short TTUSBK02AD_Ad_Start(short id, byte Ch, byte TrgCh, int Clk);

        public delegate short TTUSBK02AD_Ad_Stop(short id);

        public delegate short TTUSBK02AD_Chk(short id);

        public delegate short TTUSBK02AD_DIO_Dir(short id, byte b, byte dir);

        public delegate short TTUSBK02AD_DIO_In(short id, ref byte data);

        public delegate short TTUSBK02AD_DIO_Out(short id, byte b, byte data);

        public delegate short TTUSBK02AD_DIO_Status(short id, ref byte data);

        public delegate short TTUSBK02AD_Device_Close(short id);

        public delegate short TTUSBK02AD_Device_Open(short id);

        /// <summary>
        /// This delegate and IntClk below take only a clock value and no board id, so they can be
        /// called without an open device and return a double computed by the driver.
        /// </summary>
        public delegate double TTUSBK02AD_ExtTimer(int Clk);

        public delegate short TTUSBK02AD_ExtTimer_Set(short id, int Clk);

        /// <summary>
        /// Two separate short buffers are written in one call, so both must be pinned and sized for
        /// the driver's output before the call; Leng is passed by reference and may change.
        /// </summary>
        public unsafe delegate short TTUSBK02AD_Get_Data(short id, short* dat1, short* dat2, ref int Leng);

        /// <summary>
        /// Status and Leng come back by reference; a caller polling for data would read Leng here
        /// before sizing the buffers for Get_Data.
        /// </summary>
        public delegate short TTUSBK02AD_Get_Status(short id, ref byte Status, ref int Leng);

        public delegate double TTUSBK02AD_IntClk(int Clk);

        public delegate void TTUSBK02AD_Load();

        public delegate short TTUSBK02AD_SoftTrigger(short id);

        /// <summary>
        /// Level and Hys are shorts here, while TUSB0216AD_Level_Set takes an int level, so values
        /// cannot be shared between families without checking their range.
        /// </summary>
        public delegate short TTUSBK02AD_Trigger_Set(short id, byte TrgType, short Level, short Hys, int PreLen);

        public delegate void TTUSBK02AD_Unload();

        /// <summary>
        /// The Tusbadm2 and Tusbadmh families have matching function names, but several signatures
        /// differ, so delegates and buffers for one must not be reused for the other.
        /// </summary>
        public delegate short TTusbadm2_Adc_Start(short id, int CycLen, int PreLen, byte TrgSel, byte Mode, byte Ch1Only);

        public delegate short TTusbadm2_Adc_Stop(short id);

        public delegate short TTusbadm2_CheckInputType(short id, ref byte Type1, ref byte Type2);

        public delegate short TTusbadm2_Chk(short id);

        /// <summary>
        /// Clock selection for this family takes a short divider, while the Tusbadmh version takes
        /// three bytes with different names.
        /// </summary>
        public delegate short TTusbadm2_Clock_Select(short id, byte InExt, byte Inv, short Divi);

        /// <summary>
        /// Data is a pointer to 16-bit elements, whereas Tusbadmh_Data_Get writes 32-bit elements;
        /// a buffer sized for this call is only half the bytes the Tusbadmh call would need for the
        /// same element count.
        /// </summary>
        public unsafe delegate short TTusbadm2_Data_Get(short id, byte ch, short* Data, ref int Leng);

        public delegate short TTusbadm2_Device_Close(short id);

        public delegate short TTusbadm2_Device_Open(short id);

        public delegate short TTusbadm2_Dio_Read(short id, ref byte Data);

        public delegate short TTusbadm2_Dio_Write(short id, byte Data);

        public delegate short TTusbadm2_InputType(short id, byte Type1, byte Type2);

        /// <summary>
        /// Four values come back by reference in one call, two lengths and two rates, giving the
        /// caller a snapshot of both pairs at once.
        /// </summary>
        public delegate short TTusbadm2_Length(short id, ref int Len1, ref int Len2, ref int Rate1, ref int Rate2);

        public delegate void TTusbadm2_Load();

        /// <summary>
        /// Status and OvfSt are both written by the driver through references.
        /// </summary>
        public delegate short TTusbadm2_Status_Get(short id, ref byte Status, ref byte OvfSt);

        /// <summary>
        /// Both levels are shorts here, while Tusbadmh_ThLevel_Set takes ints.
        /// </summary>
        public delegate short TTusbadm2_ThLevel_Set(short id, short ThLevel, short NLevel);

        public delegate short TTusbadm2_Trigger(short id);

        public delegate void TTusbadm2_Unload();

        public delegate short TTusbadmh_Adc_Start(short id, int CycLen, int PreLen, byte TrgSel, byte Mode, byte Ch1Only);

        public delegate short TTusbadmh_Adc_Stop(short id);

        public delegate short TTusbadmh_CheckInputType(short id, ref byte Type1, ref byte Type2);

        public delegate short TTusbadmh_Chk(short id);

        public delegate short TTusbadmh_Clock_Select(short id, byte ClkSe, byte Divx, byte Ave);

        /// <summary>
        /// 32-bit element pointer: the caller must pin an int buffer, not a short buffer, for this
        /// family.
        /// </summary>
        public unsafe delegate short TTusbadmh_Data_Get(short id, byte ch, int* Data, ref int Leng);

        public delegate short TTusbadmh_Device_Close(short id);

        public delegate short TTusbadmh_Device_Open(short id);

        public delegate short TTusbadmh_Dio_Read(short id, ref byte Data);

        public delegate short TTusbadmh_Dio_Write(short id, byte Data);

        public delegate short TTusbadmh_InputType(short id, byte Type1, byte Type2);

        public delegate short TTusbadmh_Length(short id, ref int Len1, ref int Len2, ref int Rate1, ref int Rate2);

        public delegate void TTusbadmh_Load();

        public delegate short TTusbadmh_Status_Get(short id, ref byte Status, ref byte OvfSt);

        /// <summary>
        /// Both thresholds are ints, which gives this family a wider range than the short-based
        /// Tusbadm2 version.
        /// </summary>
        public delegate short TTusbadmh_ThLevel_Set(short id, int ThLevel, int NLevel);

        public delegate short TTusbadmh_Trigger(short id);

        public delegate void TTusbadmh_Unload();

        public delegate short TTusbadsms_Device_Close(short id);

        public delegate short TTusbadsms_Device_Open(short id);

        public delegate short TTusbadsms_Memory_Clear(short id);

        /// <summary>
        /// Data points to 16-bit elements and leng is passed by reference, so the caller pins a
        /// short buffer and reads the updated length afterwards.
        /// </summary>
        public unsafe delegate short TTusbadsms_Memory_Read(short id, short* Data, ref int leng);

        public delegate short TTusbadsms_Pio_Read(short id, ref byte dat);

        public delegate short TTusbadsms_Pio_Write(short id, byte dat);

        /// <summary>
        /// The settings struct is defined in TlDevice and passed by reference, so the native side
        /// receives its address; its field layout must match what the driver expects.
        /// </summary>
        public delegate short TTusbadsms_Sample_Start(short id, ref TlDevice.structTadsms_setting smplset);

        public delegate short TTusbadsms_Sampling_Stop(short id);

        public delegate short TTusbadsms_Sampling_Trigger(short id);

        public delegate short TTusbadsms_Single_Sample(short id, byte ch, byte range, ref short dat);

        /// <summary>
        /// Three values come back by reference: a status byte, an overflow byte and a length.
        /// </summary>
        public delegate short TTusbadsms_Status_Read(short id, ref byte status, ref byte ovf, ref int leng);

        /// <summary>
        /// Each name is passed to LoadLibrary without a path, so Windows resolves it with its
        /// normal DLL search order; each constant pairs with one ptrLib field and one group of
        /// delegate fields.
        /// </summary>
        private const string DllName1 = "TUSADSMS.DLL";

        private const string DllName2 = "TUSBADM2.DLL";

        private const string DllName3 = "TUSB16AD.DLL";

        private const string DllName4 = "TUSBADMH.DLL";

        private const string DllName5 = "TUSK02AD.DLL";

        /// <summary>
        /// The file name differs from its function prefix only for some libraries: for example the
        /// TUSB16AD library supplies the TUSB0216AD functions and TUSK02AD supplies TUSBK02AD.
        /// </summary>
        private const string DllName6 = "TUSB0224ADM.DLL";

        /// <summary>
        /// Delegates bound from the first library; like every delegate field here they stay null
        /// until LoadLib succeeds in loading their library.
        /// </summary>
        public static TTusbadsms_Device_Open Tusbadsms_Device_Open;

        public static TTusbadsms_Device_Close Tusbadsms_Device_Close;

        public static TTusbadsms_Pio_Write Tusbadsms_Pio_Write;

        public static TTusbadsms_Pio_Read Tusbadsms_Pio_Read;

        public static TTusbadsms_Single_Sample Tusbadsms_Single_Sample;

        public static TTusbadsms_Sample_Start Tusbadsms_Sample_Start;

        public static TTusbadsms_Status_Read Tusbadsms_Status_Read;

        public static TTusbadsms_Memory_Read Tusbadsms_Memory_Read;

        public static TTusbadsms_Sampling_Stop Tusbadsms_Sampling_Stop;

        public static TTusbadsms_Memory_Clear Tusbadsms_Memory_Clear;

        public static TTusbadsms_Sampling_Trigger Tusbadsms_Sampling_Trigger;

        /// <summary>
        /// Delegates bound from the second library; LoadLib sets DllEnabled[2] once all of them are
        /// assigned.
        /// </summary>
        public static TTusbadm2_Load Tusbadm2_Load;

        public static TTusbadm2_Unload Tusbadm2_Unload;

        public static TTusbadm2_Chk Tusbadm2_Chk;

        public static TTusbadm2_Device_Open Tusbadm2_Device_Open;

        public static TTusbadm2_Device_Close Tusbadm2_Device_Close;

        public static TTusbadm2_Dio_Read Tusbadm2_Dio_Read;

        public static TTusbadm2_Dio_Write Tusbadm2_Dio_Write;

        public static TTusbadm2_Adc_Start Tusbadm2_Adc_Start;

        public static TTusbadm2_Adc_Stop Tusbadm2_Adc_Stop;

        public static TTusbadm2_Status_Get Tusbadm2_Status_Get;

        public static TTusbadm2_Length Tusbadm2_Length;

        public static TTusbadm2_Data_Get Tusbadm2_Data_Get;

        public static TTusbadm2_Clock_Select Tusbadm2_Clock_Select;

        public static TTusbadm2_ThLevel_Set Tusbadm2_ThLevel_Set;

        public static TTusbadm2_InputType Tusbadm2_InputType;

        public static TTusbadm2_CheckInputType Tusbadm2_CheckInputType;

        public static TTusbadm2_Trigger Tusbadm2_Trigger;

        /// <summary>
        /// Delegates bound from the third library, guarded by DllEnabled[3].
        /// </summary>
        public static TTUSB0216AD_DIO_In TUSB0216AD_DIO_In;

        public static TTUSB0216AD_DIO_Out TUSB0216AD_DIO_Out;

        public static TTUSB0216AD_DIO_Chk TUSB0216AD_DIO_Chk;

        public static TTUSB0216AD_Ad_Single TUSB0216AD_Ad_Single;

        public static TTUSB0216AD_Start TUSB0216AD_Start;

        public static TTUSB0216AD_Stop TUSB0216AD_Stop;

        public static TTUSB0216AD_Ad_Status TUSB0216AD_Ad_Status;

        public static TTUSB0216AD_Ad_Data TUSB0216AD_Ad_Data;

        public static TTUSB0216AD_AdClk_Set TUSB0216AD_AdClk_Set;

        public static TTUSB0216AD_Level_Set TUSB0216AD_Level_Set;

        public static TTUSB0216AD_Input_Set TUSB0216AD_Input_Set;

        public static TTUSB0216AD_Trigger TUSB0216AD_Trigger;

        public static TTUSB0216AD_Input_Check TUSB0216AD_Input_Check;

        public static TTUSB0216AD_Chk TUSB0216AD_Chk;

        public static TTUSB0216AD_Load TUSB0216AD_Load;

        public static TTUSB0216AD_Unload TUSB0216AD_Unload;

        public static TTUSB0216AD_Device_Open TUSB0216AD_Device_Open;

        public static TTUSB0216AD_Device_Close TUSB0216AD_Device_Close;

        /// <summary>
        /// Delegates bound from the fourth library, guarded by DllEnabled[4].
        /// </summary>
        public static TTusbadmh_Load Tusbadmh_Load;

        public static TTusbadmh_Unload Tusbadmh_Unload;

        public static TTusbadmh_Chk Tusbadmh_Chk;

        public static TTusbadmh_Device_Open Tusbadmh_Device_Open;

        public static TTusbadmh_Device_Close Tusbadmh_Device_Close;

        public static TTusbadmh_Dio_Read Tusbadmh_Dio_Read;

        public static TTusbadmh_Dio_Write Tusbadmh_Dio_Write;

        public static TTusbadmh_Adc_Start Tusbadmh_Adc_Start;

        public static TTusbadmh_Adc_Stop Tusbadmh_Adc_Stop;

        public static TTusbadmh_Status_Get Tusbadmh_Status_Get;

        public static TTusbadmh_Length Tusbadmh_Length;

        public static TTusbadmh_Data_Get Tusbadmh_Data_Get;

        public static TTusbadmh_Clock_Select Tusbadmh_Clock_Select;

        public static TTusbadmh_ThLevel_Set Tusbadmh_ThLevel_Set;

        public static TTusbadmh_InputType Tusbadmh_InputType;

        public static TTusbadmh_CheckInputType Tusbadmh_CheckInputType;

        public static TTusbadmh_Trigger Tusbadmh_Trigger;

        /// <summary>
        /// Delegates bound from the fifth library, guarded by DllEnabled[5].
        /// </summary>
        public static TTUSBK02AD_Ad_Single TUSBK02AD_Ad_Single;

        public static TTUSBK02AD_Ad_Start TUSBK02AD_Ad_Start;

        public static TTUSBK02AD_Ad_Stop TUSBK02AD_Ad_Stop;

        public static TTUSBK02AD_DIO_Dir TUSBK02AD_DIO_Dir;

        public static TTUSBK02AD_DIO_In TUSBK02AD_DIO_In;

        public static TTUSBK02AD_DIO_Out TUSBK02AD_DIO_Out;

        public static TTUSBK02AD_DIO_Status TUSBK02AD_DIO_Status;

        public static TTUSBK02AD_ExtTimer TUSBK02AD_ExtTimer;

        public static TTUSBK02AD_ExtTimer_Set TUSBK02AD_ExtTimer_Set;

        public static TTUSBK02AD_Get_Data TUSBK02AD_Get_Data;

        public static TTUSBK02AD_Get_Status TUSBK02AD_Get_Status;

        public static TTUSBK02AD_IntClk TUSBK02AD_IntClk;

        public static TTUSBK02AD_Trigger_Set TUSBK02AD_Trigger_Set;

        public static TTUSBK02AD_SoftTrigger TUSBK02AD_SoftTrigger;

        public static TTUSBK02AD_Chk TUSBK02AD_Chk;

        public static TTUSBK02AD_Load TUSBK02AD_Load;

        public static TTUSBK02AD_Unload TUSBK02AD_Unload;

        public static TTUSBK02AD_Device_Open TUSBK02AD_Device_Open;

        public static TTUSBK02AD_Device_Close TUSBK02AD_Device_Close;

        /// <summary>
        /// Delegates bound from the sixth library, guarded by DllEnabled[6].
        /// </summary>
        public static TTUSB0224ADM_Connect TUSB0224ADM_Connect;

        public static TTUSB0224ADM_DisConnect TUSB0224ADM_DisConnect;

        public static TTUSB0224ADM_Calib_Val TUSB0224ADM_Calib_Val;

        public static TTUSB0224ADM_Dio_In TUSB0224ADM_Dio_In;

        public static TTUSB0224ADM_Dio_Out TUSB0224ADM_Dio_Out;

        public static TTUSB0224ADM_SyncMode TUSB0224ADM_SyncMode;

        public static TTUSB0224ADM_SyncAdj TUSB0224ADM_SyncAdj;

        public static TTUSB0224ADM_Ad_Sample TUSB0224ADM_Ad_Sample;

        public static TTUSB0224ADM_Ad_IntClock TUSB0224ADM_Ad_IntClock;

        public static TTUSB0224ADM_Ad_Input TUSB0224ADM_Ad_Input;

        public static TTUSB0224ADM_Ad_InputChk TUSB0224ADM_Ad_InputChk;

        public static TTUSB0224ADM_Smpl_TrgLevel TUSB0224ADM_Smpl_TrgLevel;

        public static TTUSB0224ADM_Smpl_Start TUSB0224ADM_Smpl_Start;

        public static TTUSB0224ADM_Smpl_Stop TUSB0224ADM_Smpl_Stop;

        public static TTUSB0224ADM_Smpl_Status TUSB0224ADM_Smpl_Status;

        public static TTUSB0224ADM_Smpl_Data TUSB0224ADM_Smpl_Data;

        public static TTUSB0224ADM_Smpl_SoftTrigger TUSB0224ADM_Smpl_SoftTrigger;

        /// <summary>
        /// Module handles returned by LoadLibrary, one per library; IntPtr.Zero means the load
        /// failed, and FreeLib passes a handle back to FreeLibrary only when the matching flag is
        /// true.
        /// </summary>
        private static IntPtr ptrLib1;

        private static IntPtr ptrLib2;

        private static IntPtr ptrLib3;

        private static IntPtr ptrLib4;

        private static IntPtr ptrLib5;

        private static IntPtr ptrLib6;

        /// <summary>
        /// With no CharSet given, the file name is marshaled as ANSI and the runtime can resolve
        /// the ANSI export of LoadLibrary; the call returns IntPtr.Zero when the library cannot be
        /// found or loaded.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Looks up an export by its exact name in a loaded module and returns its address, or
        /// IntPtr.Zero if the module has no such export.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        /// <summary>
        /// Decrements the module's load count; Windows unloads the module when that count reaches
        /// zero.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern bool FreeLibrary(IntPtr hLibModule);

        //メソッド：使用可能なDLLのメソッドをポインタ経由で呼び出し準備-------------------
        public static void LoadLib()
        {
            // Every flag is cleared first so that each call recomputes availability from scratch;
            // without this, a flag from an earlier call would survive even if its library now
            // fails to load.
            for (int i=0; i < 32; i++)
            {
                DllEnabled[i] = false;
            }
            // One scratch variable is reused for every lookup; each address is consumed by the
            // very next line, before the variable is overwritten.
            IntPtr ptrFunction;
            // Each library is tried independently, so a missing file only leaves its own flag
            // false and the remaining libraries are still attempted.
            ptrLib1 = LoadLibrary(DllName1);
            // Only a nonzero handle leads to binding; if the load fails, this block is skipped and
            // neither flag for this library is set.
            if (ptrLib1 != IntPtr.Zero)
            {
                // Each export is found by its exact name, which must match the spelling inside the
                // DLL, including case.
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Device_Open");
                // The non-generic GetDelegateForFunctionPointer returns a plain Delegate, so a
                // cast to the matching delegate type is needed; the typeof argument and the cast
                // must name the same type, or the cast fails at run time.
                Tusbadsms_Device_Open = (TTusbadsms_Device_Open)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Device_Open));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Device_Close");
                Tusbadsms_Device_Close = (TTusbadsms_Device_Close)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Device_Close));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Pio_Write");
                Tusbadsms_Pio_Write = (TTusbadsms_Pio_Write)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Pio_Write));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Pio_Read");
                Tusbadsms_Pio_Read = (TTusbadsms_Pio_Read)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Pio_Read));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Single_Sample");
                Tusbadsms_Single_Sample = (TTusbadsms_Single_Sample)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Single_Sample));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Sample_Start");
                Tusbadsms_Sample_Start = (TTusbadsms_Sample_Start)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Sample_Start));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Status_Read");
                Tusbadsms_Status_Read = (TTusbadsms_Status_Read)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Status_Read));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Memory_Read");
                Tusbadsms_Memory_Read = (TTusbadsms_Memory_Read)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Memory_Read));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Sampling_Stop");
                Tusbadsms_Sampling_Stop = (TTusbadsms_Sampling_Stop)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Sampling_Stop));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Memory_Clear");
                Tusbadsms_Memory_Clear = (TTusbadsms_Memory_Clear)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Memory_Clear));
                ptrFunction = GetProcAddress(ptrLib1, "Tusbadsms_Sampling_Trigger");
                Tusbadsms_Sampling_Trigger = (TTusbadsms_Sampling_Trigger)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadsms_Sampling_Trigger));
                // The flag is set only after the last binding in the block, so a true flag means
                // every delegate for this library was assigned in this call.
                DllEnabled[0] = true;
                // The first library enables two slots at once; FreeLib checks only slot 0 when
                // deciding whether to release it.
                DllEnabled[1] = true;
            }
            // Second library: same pattern as the first, finishing with DllEnabled[2].
            ptrLib2 = LoadLibrary(DllName2);
            if (ptrLib2 != IntPtr.Zero)
            {
                // Fifteen exports are bound from this library; the Load and Unload delegate types
                // declared for this family are not looked up here.
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Device_Open");
                Tusbadm2_Device_Open = (TTusbadm2_Device_Open)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Device_Open));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Device_Close");
                Tusbadm2_Device_Close = (TTusbadm2_Device_Close)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Device_Close));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Dio_Read");
                Tusbadm2_Dio_Read = (TTusbadm2_Dio_Read)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Dio_Read));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Dio_Write");
                Tusbadm2_Dio_Write = (TTusbadm2_Dio_Write)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Dio_Write));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Adc_Start");
                Tusbadm2_Adc_Start = (TTusbadm2_Adc_Start)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Adc_Start));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Adc_Stop");
                Tusbadm2_Adc_Stop = (TTusbadm2_Adc_Stop)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Adc_Stop));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Status_Get");
                Tusbadm2_Status_Get = (TTusbadm2_Status_Get)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Status_Get));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Length");
                Tusbadm2_Length = (TTusbadm2_Length)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Length));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Data_Get");
                Tusbadm2_Data_Get = (TTusbadm2_Data_Get)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Data_Get));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Clock_Select");
                Tusbadm2_Clock_Select = (TTusbadm2_Clock_Select)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Clock_Select));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_ThLevel_Set");
                Tusbadm2_ThLevel_Set = (TTusbadm2_ThLevel_Set)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_ThLevel_Set));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_InputType");
                Tusbadm2_InputType = (TTusbadm2_InputType)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_InputType));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_CheckInputType");
                Tusbadm2_CheckInputType = (TTusbadm2_CheckInputType)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_CheckInputType));
                ptrFunction = GetProcAddress(ptrLib2, "Tusbadm2_Trigger");
                Tusbadm2_Trigger = (TTusbadm2_Trigger)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadm2_Trigger));
                // Set after all fifteen Tusbadm2 delegates are bound.
                DllEnabled[2] = true;
            }
            // Third library, bound into the TUSB0216AD delegates and finishing with DllEnabled[3].
            ptrLib3 = LoadLibrary(DllName3);
            if (ptrLib3 != IntPtr.Zero)
            {
                // The TUSB0216AD exports are looked up under names that keep the TUSB0216AD
                // prefix, not the file name of the library.
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_DIO_In");
                TUSB0216AD_DIO_In = (TTUSB0216AD_DIO_In)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_DIO_In));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_DIO_Out");
                TUSB0216AD_DIO_Out = (TTUSB0216AD_DIO_Out)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_DIO_Out));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_DIO_Chk");
                TUSB0216AD_DIO_Chk = (TTUSB0216AD_DIO_Chk)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_DIO_Chk));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Ad_Single");
                TUSB0216AD_Ad_Single = (TTUSB0216AD_Ad_Single)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Ad_Single));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Start");
                TUSB0216AD_Start = (TTUSB0216AD_Start)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Start));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Stop");
                TUSB0216AD_Stop = (TTUSB0216AD_Stop)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Stop));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Ad_Status");
                TUSB0216AD_Ad_Status = (TTUSB0216AD_Ad_Status)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Ad_Status));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Ad_Data");
                TUSB0216AD_Ad_Data = (TTUSB0216AD_Ad_Data)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Ad_Data));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_AdClk_Set");
                TUSB0216AD_AdClk_Set = (TTUSB0216AD_AdClk_Set)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_AdClk_Set));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Level_Set");
                TUSB0216AD_Level_Set = (TTUSB0216AD_Level_Set)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Level_Set));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Input_Set");
                TUSB0216AD_Input_Set = (TTUSB0216AD_Input_Set)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Input_Set));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Trigger");
                TUSB0216AD_Trigger = (TTUSB0216AD_Trigger)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Trigger));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Input_Check");
                TUSB0216AD_Input_Check = (TTUSB0216AD_Input_Check)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Input_Check));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Device_Open");
                TUSB0216AD_Device_Open = (TTUSB0216AD_Device_Open)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Device_Open));
                ptrFunction = GetProcAddress(ptrLib3, "TUSB0216AD_Device_Close");
                TUSB0216AD_Device_Close = (TTUSB0216AD_Device_Close)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0216AD_Device_Close));
                // Set after all fourteen TUSB0216AD delegates in this block are bound.
                DllEnabled[3] = true;
            }
            // Fourth library, bound into the Tusbadmh delegates and finishing with DllEnabled[4].
            ptrLib4 = LoadLibrary(DllName4);
            if (ptrLib4 != IntPtr.Zero)
            {
                // The same fifteen export names as the second library, but with the Tusbadmh
                // prefix, bound into delegate types whose signatures differ in places.
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Device_Open");
                Tusbadmh_Device_Open = (TTusbadmh_Device_Open)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Device_Open));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Device_Close");
                Tusbadmh_Device_Close = (TTusbadmh_Device_Close)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Device_Close));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Dio_Read");
                Tusbadmh_Dio_Read = (TTusbadmh_Dio_Read)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Dio_Read));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Dio_Write");
                Tusbadmh_Dio_Write = (TTusbadmh_Dio_Write)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Dio_Write));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Adc_Start");
                Tusbadmh_Adc_Start = (TTusbadmh_Adc_Start)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Adc_Start));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Adc_Stop");
                Tusbadmh_Adc_Stop = (TTusbadmh_Adc_Stop)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Adc_Stop));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Status_Get");
                Tusbadmh_Status_Get = (TTusbadmh_Status_Get)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Status_Get));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Length");
                Tusbadmh_Length = (TTusbadmh_Length)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Length));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Data_Get");
                Tusbadmh_Data_Get = (TTusbadmh_Data_Get)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Data_Get));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Clock_Select");
                Tusbadmh_Clock_Select = (TTusbadmh_Clock_Select)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Clock_Select));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_ThLevel_Set");
                Tusbadmh_ThLevel_Set = (TTusbadmh_ThLevel_Set)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_ThLevel_Set));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_InputType");
                Tusbadmh_InputType = (TTusbadmh_InputType)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_InputType));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_CheckInputType");
                Tusbadmh_CheckInputType = (TTusbadmh_CheckInputType)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_CheckInputType));
                ptrFunction = GetProcAddress(ptrLib4, "Tusbadmh_Trigger");
                Tusbadmh_Trigger = (TTusbadmh_Trigger)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTusbadmh_Trigger));
                // Set after all fifteen Tusbadmh delegates are bound.
                DllEnabled[4] = true;
            }
            // Fifth library, bound into the TUSBK02AD delegates and finishing with DllEnabled[5].
            ptrLib5 = LoadLibrary(DllName5);
            if (ptrLib5 != IntPtr.Zero)
            {
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Ad_Single");
                TUSBK02AD_Ad_Single = (TTUSBK02AD_Ad_Single)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Ad_Single));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Ad_Start");
                TUSBK02AD_Ad_Start = (TTUSBK02AD_Ad_Start)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Ad_Start));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Ad_Stop");
                TUSBK02AD_Ad_Stop = (TTUSBK02AD_Ad_Stop)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Ad_Stop));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_DIO_Dir");
                TUSBK02AD_DIO_Dir = (TTUSBK02AD_DIO_Dir)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_DIO_Dir));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_DIO_In");
                TUSBK02AD_DIO_In = (TTUSBK02AD_DIO_In)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_DIO_In));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_DIO_Out");
                TUSBK02AD_DIO_Out = (TTUSBK02AD_DIO_Out)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_DIO_Out));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_DIO_Status");
                TUSBK02AD_DIO_Status = (TTUSBK02AD_DIO_Status)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_DIO_Status));
                // ExtTimer and IntClk are bound like the others even though they take no board id;
                // once this block finishes they can be called without opening a device.
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_ExtTimer");
                TUSBK02AD_ExtTimer = (TTUSBK02AD_ExtTimer)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_ExtTimer));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_ExtTimer_Set");
                TUSBK02AD_ExtTimer_Set = (TTUSBK02AD_ExtTimer_Set)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_ExtTimer_Set));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Get_Data");
                TUSBK02AD_Get_Data = (TTUSBK02AD_Get_Data)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Get_Data));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Get_Status");
                TUSBK02AD_Get_Status = (TTUSBK02AD_Get_Status)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Get_Status));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_IntClk");
                TUSBK02AD_IntClk = (TTUSBK02AD_IntClk)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_IntClk));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Trigger_Set");
                TUSBK02AD_Trigger_Set = (TTUSBK02AD_Trigger_Set)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Trigger_Set));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_SoftTrigger");
                TUSBK02AD_SoftTrigger = (TTUSBK02AD_SoftTrigger)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_SoftTrigger));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Device_Open");
                TUSBK02AD_Device_Open = (TTUSBK02AD_Device_Open)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Device_Open));
                ptrFunction = GetProcAddress(ptrLib5, "TUSBK02AD_Device_Close");
                TUSBK02AD_Device_Close = (TTUSBK02AD_Device_Close)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSBK02AD_Device_Close));
                // Set after all sixteen TUSBK02AD delegates in this block are bound.
                DllEnabled[5] = true;
            }
            // Sixth library, the serial-number-based family, finishing with DllEnabled[6].
            ptrLib6 = LoadLibrary(DllName6);
            if (ptrLib6 != IntPtr.Zero)
            {
                // Seventeen exports are bound from this library, beginning with Connect and
                // DisConnect, which take the serial number used by every other call in this
                // family.
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Connect");
                TUSB0224ADM_Connect = (TTUSB0224ADM_Connect)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Connect));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_DisConnect");
                TUSB0224ADM_DisConnect = (TTUSB0224ADM_DisConnect)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_DisConnect));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Calib_Val");
                TUSB0224ADM_Calib_Val = (TTUSB0224ADM_Calib_Val)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Calib_Val));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Dio_In");
                TUSB0224ADM_Dio_In = (TTUSB0224ADM_Dio_In)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Dio_In));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Dio_Out");
                TUSB0224ADM_Dio_Out = (TTUSB0224ADM_Dio_Out)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Dio_Out));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_SyncMode");
                TUSB0224ADM_SyncMode = (TTUSB0224ADM_SyncMode)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_SyncMode));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_SyncAdj");
                TUSB0224ADM_SyncAdj = (TTUSB0224ADM_SyncAdj)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_SyncAdj));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Ad_Sample");
                TUSB0224ADM_Ad_Sample = (TTUSB0224ADM_Ad_Sample)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Ad_Sample));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Ad_IntClock");
                TUSB0224ADM_Ad_IntClock = (TTUSB0224ADM_Ad_IntClock)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Ad_IntClock));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Ad_Input");
                TUSB0224ADM_Ad_Input = (TTUSB0224ADM_Ad_Input)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Ad_Input));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Ad_InputChk");
                TUSB0224ADM_Ad_InputChk = (TTUSB0224ADM_Ad_InputChk)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Ad_InputChk));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Smpl_TrgLevel");
                TUSB0224ADM_Smpl_TrgLevel = (TTUSB0224ADM_Smpl_TrgLevel)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Smpl_TrgLevel));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Smpl_Start");
                TUSB0224ADM_Smpl_Start = (TTUSB0224ADM_Smpl_Start)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Smpl_Start));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Smpl_Stop");
                TUSB0224ADM_Smpl_Stop = (TTUSB0224ADM_Smpl_Stop)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Smpl_Stop));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Smpl_Status");
                TUSB0224ADM_Smpl_Status = (TTUSB0224ADM_Smpl_Status)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Smpl_Status));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Smpl_Data");
                TUSB0224ADM_Smpl_Data = (TTUSB0224ADM_Smpl_Data)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Smpl_Data));
                ptrFunction = GetProcAddress(ptrLib6, "TUSB0224ADM_Smpl_SoftTrigger");
                TUSB0224ADM_Smpl_SoftTrigger = (TTUSB0224ADM_Smpl_SoftTrigger)Marshal.GetDelegateForFunctionPointer(ptrFunction, typeof(TTUSB0224ADM_Smpl_SoftTrigger));
                // Set after all seventeen TUSB0224ADM delegates are bound; this is the last flag
                // LoadLib writes.
                DllEnabled[6] = true;
            }
        }

        // メソッド
        public static void FreeLib()
        {
            // Slot 0 stands for the first library; slot 1, also set when that library loaded, is
            // not consulted, so the first library is released once.
            if (DllEnabled[0])
            {
                // Releasing the module does not clear the Tusbadsms delegate fields, so any later
                // call through them targets code that may no longer be loaded.
                FreeLibrary(ptrLib1);
            }
            // Each remaining check pairs one flag with one handle in the same order LoadLib loaded
            // them, so a library that never loaded is never passed to FreeLibrary.
            if (DllEnabled[2])
            {
                // Releases the handle obtained for the second library.
                FreeLibrary(ptrLib2);
            }
            // Slot 3 guards the third library's handle.
            if (DllEnabled[3])
            {
                // Releases the handle obtained for the third library.
                FreeLibrary(ptrLib3);
            }
            // Slot 4 guards the fourth library's handle.
            if (DllEnabled[4])
            {
                // Releases the handle obtained for the fourth library.
                FreeLibrary(ptrLib4);
            }
            // Slot 5 guards the fifth library's handle.
            if (DllEnabled[5])
            {
                // Releases the handle obtained for the fifth library.
                FreeLibrary(ptrLib5);
            }
            // Slot 6 guards the last library, the serial-number-based one.
            if (DllEnabled[6])
            {
                // The flags and handles are left as they are after this call, so DllEnabled still
                // reads true for libraries that have just been released.
                FreeLibrary(ptrLib6);
            }
        }
    }
}
