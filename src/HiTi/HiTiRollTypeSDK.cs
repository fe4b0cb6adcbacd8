/*
 * Declares the constants, native entry points and job-property struct for the HTRTApi.dll
 * roll-type printer library, plus one helper that applies job settings. Callers fill
 * HITI_JOB_PROPERTY_RT with paper-type and flag codes and pass it, with a PrinterSettings, to
 * ChangePrinterSettings. That helper takes a DEVMODE copy from the PrinterSettings, lets
 * HITI_ApplyJobSettingW work on it, and writes it back. Status is read separately through
 * HITI_CheckPrinterStatusW and matched against the HITI_DS_ codes. Every member is static, so
 * calls share no state.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace HiTi
{
    /// <summary>
    /// Every constant, import and helper here is static, so the class is used without creating an
    /// instance.
    /// </summary>
    public class HiTiRollTypeSDK
    {
        // MSG
        public const int WM_HITI_PRINTER        = 0x5555;

        /// <summary>
        /// MSG_ values are small, non-contiguous integers, so compare them with equality only.
        /// </summary>
        public const int MSG_JOB_BEGIN          = 1;
        public const int MSG_PRINT_ONE_PAGE     = 3;
        public const int MSG_PRINT_ONE_COPY     = 4;
        public const int MSG_JOB_END            = 6;

        public const int MSG_DEVICE_STATUS      = 7;

        public const int MSG_JOB_CANCELED       = 12;
        public const int MSG_JOB_PRINTED        = 24;

        // PRINTER STATUS
        /// <summary>
        /// Status codes come in several encodings. Some are bit-style values such as 0x00080000,
        /// some are grouped hex values such as 0x0003xxxx, and some are small integers. Compare
        /// each code with ==, not as a bit mask, because values like 0x00000005 and 0x00000006
        /// overlap in their bits.
        /// </summary>
        public const uint HITI_DS_BUSY          = 0x00080000;
        public const uint HITI_DS_OFFLINE       = 0x00000080;
        public const uint HITI_DS_PRINTING      = 0x00000002;
        public const uint HITI_DS_PROCESSING_DATA = 0x00000005;
        public const uint HITI_DS_SENDING_DATA = 0x00000006;
        public const uint HITI_DS_COVER_OPEN    = 0x00050001;
        public const uint HITI_DS_COVER_OPEN2   = 0x00050101;
        public const uint HITI_DS_PAPER_OUT     = 0x00008000;
        public const uint HITI_DS_PAPER_LOW     = 0x00008001;
        public const uint HITI_DS_PAPER_JAM     = 0x00030000;
        public const uint HITI_DS_PAPER_TYPE_MISMATCH = 0x000100FE;
        public const uint HITI_DS_PAPER_TRAY_MISMATCH = 0x00008010;
        public const uint HITI_DS_TRAY_MISSING = 0x00008008;
        public const uint HITI_DS_RIBBON_MISSING = 0x00080004;
        public const uint HITI_DS_OUT_OF_RIBBON = 0x00080103;
        public const uint HITI_DS_RIBBON_TYPE_MISMATCH = 0x00080200;
        public const uint HITI_DS_RIBBON_ERROR = 0x000802FE;
        public const uint HITI_DS_SRAM_ERROR    = 0x00030001;
        public const uint HITI_DS_SDRAM_ERROR   = 0x00030101;
        public const uint HITI_DS_ADC_ERROR     = 0x00030201;
        public const uint HITI_DS_NVRAM_ERROR   = 0x00030301;
        public const uint HITI_DS_FW_CHECKSUM_ERROR = 0x00030302;
        public const uint HITI_DS_DSP_CHECKSUM_ERROR = 0x00030402;
        public const uint HITI_DS_HEAT_PARAMETER_INCOMPATIBLE = 0x000304FE;
        public const uint HITI_DS_CAM_PLATEN_ERROR = 0x00030501;
        public const uint HITI_DS_ADF_ERROR = 0x00030601;
        public const uint HITI_DS_WRITE_FAIL    = 31;
        public const uint HITI_DS_READ_FAIL     = 47;

        /// <summary>
        /// Each jam suffix is the low hex digits of a value in the 0x500 range. For example, 4A
        /// gives 0x54A = 1354 and 01 gives 0x501 = 1281.
        /// </summary>
        public const uint HITI_DS_PAPER_JAM_01  = 1281;
        public const uint HITI_DS_PAPER_JAM_02  = 1282;
        public const uint HITI_DS_PAPER_JAM_03  = 1283;
        public const uint HITI_DS_PAPER_JAM_04  = 1284;
        public const uint HITI_DS_PAPER_JAM_05  = 1285;
        public const uint HITI_DS_PAPER_JAM_11  = 1297;
        public const uint HITI_DS_PAPER_JAM_12  = 1298;
        public const uint HITI_DS_PAPER_JAM_13  = 1299;
        public const uint HITI_DS_PAPER_JAM_14  = 1300;
        public const uint HITI_DS_PAPER_JAM_15  = 1301;
        public const uint HITI_DS_PAPER_JAM_16  = 1302;
        public const uint HITI_DS_PAPER_JAM_21  = 1313;
        public const uint HITI_DS_PAPER_JAM_22  = 1314;

        public const uint HITI_DS_PAPER_JAM_40  = 1344;
        public const uint HITI_DS_PAPER_JAM_41  = 1345;
        public const uint HITI_DS_PAPER_JAM_42  = 1346;
        public const uint HITI_DS_PAPER_JAM_43  = 1347;
        public const uint HITI_DS_PAPER_JAM_44  = 1348;
        public const uint HITI_DS_PAPER_JAM_45  = 1349;
        public const uint HITI_DS_PAPER_JAM_46  = 1350;
        public const uint HITI_DS_PAPER_JAM_47  = 1351;
        public const uint HITI_DS_PAPER_JAM_48  = 1352;
        public const uint HITI_DS_PAPER_JAM_49  = 1353;
        public const uint HITI_DS_PAPER_JAM_4A  = 1354;
        public const uint HITI_DS_PAPER_JAM_4D  = 1357;
        public const uint HITI_DS_PAPER_JAM_4E  = 1358;
        public const uint HITI_DS_PAPER_JAM_4F  = 1359;
        public const uint HITI_DS_PAPER_JAM_61  = 1377;
        public const uint HITI_DS_PAPER_JAM_62  = 1378;
        public const uint HITI_DS_PAPER_JAM_64  = 1380;

        /// <summary>
        /// These values share the 0x600 range with HITI_DS_0600_PAPER_MISMATCH (1536). COVER_OPEN3
        /// is 1537 = 0x601.
        /// </summary>
        public const uint HITI_DS_COVER_OPEN3   = 1537;
        public const uint HITI_DS_INCORRECT_RIBBON = 1538;
        public const uint HITI_DS_NO_RIBBON     = 1539;
        public const uint HITI_DS_UNMATCH_RIBBON= 1540;
        public const uint HITI_DS_UNMATCH_PAPER = 1541;
        public const uint HITI_DS_PAPER_EMPTY   = 1542;
        public const uint HITI_DS_NO_PAPER      = 1544;
        public const uint HITI_DS_TAKE_OUT_PAPER= 1545;
        public const uint HITI_DS_COVER_OPEN_ERROR = 1546;

        /// <summary>
        /// The four digits in each name are the value in hex. For example, 512 + 3 = 515 = 0x203,
        /// and 5376 = 0x1500.
        /// </summary>
        public const uint HITI_DS_0100_COVER_OPEN     = 256;
        public const uint HITI_DS_0101_COVER_OPEN_FAIL= (256 + 1);
        public const uint HITI_DS_0200_IC_CHIP_MISSING= 512;
        public const uint HITI_DS_0201_RIBBON_MISSING = (512 + 1);
        public const uint HITI_DS_0202_RIBBON_MISMATCH= (512 + 2);
        public const uint HITI_DS_0203_SECURITY_CHECK_FAIL= (512 + 3);
        public const uint HITI_DS_0204_RIBBON_MISMATCH= (512 + 4);
        public const uint HITI_DS_0205_RIBBON_MISMATCH= (512 + 5);
        public const uint HITI_DS_0300_RIBBON_OUT     = 768;
        public const uint HITI_DS_0301_RIBBON_OUT     = (768 + 1);
        public const uint HITI_DS_0302_PRINTING_FAIL  = (768 + 2);
        public const uint HITI_DS_0400_PAPER_OUT      = 1024;
        public const uint HITI_DS_0401_PAPER_OUT      = (1024 + 1);
        public const uint HITI_DS_0402_PAPER_NOT_READY= (1024 + 2);
        public const uint HITI_DS_0500_PAPER_JAM      = 1280;
        /// <summary>
        /// This equals HITI_DS_PAPER_JAM_01 (1281), and 0502 to 0504 equal JAM_02 to JAM_04. Two
        /// equal constants cannot both be case labels in one switch.
        /// </summary>
        public const uint HITI_DS_0501_PAPER_JAM      = (1280 + 1);
        public const uint HITI_DS_0502_PAPER_JAM      = (1280 + 2);
        public const uint HITI_DS_0503_PAPER_JAM      = (1280 + 3);
        public const uint HITI_DS_0504_PAPER_JAM      = (1280 + 4);
        public const uint HITI_DS_0600_PAPER_MISMATCH = 1536;
        public const uint HITI_DS_0700_CAM_ERROR_01   = 1792;
        public const uint HITI_DS_0800_CAM_ERROR_02   = 2048;
        public const uint HITI_DS_0900_NVRAM_ERROR    = 2304;
        public const uint HITI_DS_1000_IC_CHIP_ERROR  = 4096;
        public const uint HITI_DS_1200_ADC_ERROR      = 4608;
        public const uint HITI_DS_1300_FW_CHECK_ERROR = 4864;
        public const uint HITI_DS_1500_CUTTER_ERROR   = 5376;

        // PaperType
        /// <summary>
        /// Paper type codes for dwPaperType. These are distinct codes, not bit flags, and they are
        /// not in size order.
        /// </summary>
        public const uint HITI_PAPER_TYPE_4X6_PHOTO     = 0x00000000;
        public const uint HITI_PAPER_TYPE_6X8_PHOTO     = 0x00000006;
        public const uint HITI_PAPER_TYPE_6X9_PHOTO     = 0x0000000c;
        public const uint HITI_PAPER_TYPE_6X9_SPLIT_2UP = 0x0000000e;
        public const uint HITI_PAPER_TYPE_5X7_PHOTO     = 0x00000004;
        public const uint HITI_PAPER_TYPE_4X6_SPLIT_2UP = 0x00000011;
        public const uint HITI_PAPER_TYPE_5X7_SPLIT_2UP = 0x00000013;
        public const uint HITI_PAPER_TYPE_4X6_SPLIT_3UP = 0x00000015;

        /// <summary>
        /// Ribbon codes use a separate numbering from paper codes. The 4X6 ribbon is 1, but the 4X6
        /// paper type is 0.
        /// </summary>
        public const uint HITI_RIBBON_TYPE_4X6          = 0x00000001;
        public const uint HITI_RIBBON_TYPE_5X7          = 0x00000002;
        public const uint HITI_RIBBON_TYPE_6X9          = 0x00000003;
        public const uint HITI_RIBBON_TYPE_6X8          = 0x00000004;

        // Flag
        /// <summary>
        /// Flags for dwFlags. These are single bits and can be combined with |.
        /// </summary>
        public const uint HITI_FLAG_NOT_SHOW_ERROR_MSG_DLG  = 0x00000001;
        /// <summary>
        /// Flags combine by OR. For example, NOT_SHOW_ERROR_MSG_DLG | WAIT_MSG_DONE gives 0x3.
        /// </summary>
        public const uint HITI_FLAG_WAIT_MSG_DONE           = 0x00000002;
        public const uint HITI_FLAG_NOT_SHOW_CLEAN_MSG      = 0x00000100;

        // Command
        /// <summary>
        /// Command codes for HITI_DoCommandW.
        /// </summary>
        public const uint HITI_COMMAND_RESET_PRINTER        = 100;
        /// <summary>
        /// Command codes run consecutively from 100 to 103, one value per command.
        /// </summary>
        public const uint HITI_COMMAND_LOCK_PRINTER         = 101;
        public const uint HITI_COMMAND_UNLOCK_PRINTER       = 102;
        public const uint HITI_COMMAND_CUT_PAPER            = 103;

        // Device Info
        /// <summary>
        /// Info type codes for the dwInfoType argument of HITI_GetDeviceInfoW.
        /// </summary>
        public const uint HITI_DEVINFO_MFG_SERIAL       = 1;
        public const uint HITI_DEVINFO_MODEL_NAME       = 2;
        public const uint HITI_DEVINFO_FIRMWARE_VERSION = 3;
        public const uint HITI_DEVINFO_RIBBON_INFO      = 4;
        public const uint HITI_DEVINFO_PRINT_COUNT      = 5;
        public const uint HITI_DEVINFO_CUTTER_COUNT     = 6;

        // Windows API
        [DllImport("kernel32.dll", EntryPoint = "GlobalLock")]
        private static extern IntPtr GlobalLock(IntPtr hMem);
        /// <summary>
        /// GlobalLock and GlobalUnlock calls pair up on the same handle. The lock yields the
        /// pointer that HITI_ApplyJobSettingW receives.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalUnlock")]
        private static extern bool GlobalUnlock(IntPtr hMem);
        /// <summary>
        /// GlobalFree releases the handle from GetHdevmode. Calling it before SetHdevmode would
        /// leave nothing valid to copy back.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GlobalFree")]
        private static extern IntPtr GlobalFree(IntPtr hMem);

        // HiTi rolltype C++ API
        [DllImport("HTRTApi.dll", CharSet = CharSet.Unicode)]
        public static extern uint HITI_ApplyJobSettingW(string szPrinterName,
                                                        IntPtr hDC,
                                                        IntPtr lpInDevMode,
                                                        ref HITI_JOB_PROPERTY_RT lpInJobProp);

        /// <summary>
        /// The status is written into lpdwStatus through the reference, and the uint return value
        /// is a separate result code.
        /// </summary>
        [DllImport("HTRTApi.dll", CharSet = CharSet.Unicode)]
        public static extern uint HITI_CheckPrinterStatusW( string szPrinterName,
                                                            ref uint lpdwStatus);

        /// <summary>
        /// lpdwDataLen is passed by reference, so the native side can both read the buffer size and
        /// write back a length. lpInfoData receives the raw bytes for the info type.
        /// </summary>
        [DllImport("HTRTApi.dll", CharSet = CharSet.Unicode)]
        public static extern uint HITI_GetDeviceInfoW( string szPrinterName,
                                                        uint dwInfoType,
                                                        byte[] lpInfoData,
                                                        ref uint lpdwDataLen);

        /// <summary>
        /// Takes one HITI_COMMAND_ code. The printer is named by string, like the other W
        /// functions, which marshal strings as UTF-16.
        /// </summary>
        [DllImport("HTRTApi.dll", CharSet = CharSet.Unicode)]
        public static extern uint HITI_DoCommandW(string szPrinterName,
                                                        uint dwCommand);

        // Rolltype JOB PROPERTY
        public struct HITI_JOB_PROPERTY_RT
        {
            /// <summary>
            /// Field order and types must stay as declared. The struct has the default sequential
            /// layout and goes to native code by reference, and the IntPtr fields are 4 or 8 bytes
            /// depending on process bitness.
            /// </summary>
            public uint dwSize;
            public IntPtr hParentWnd;
            public IntPtr pReserved1;
            /// <summary>
            /// Holds one HITI_PAPER_TYPE_ code, not a combination.
            /// </summary>
            public uint dwPaperType;
            public uint dwPrintMode;
            public short shOrientation;
            public short shCopies;
            /// <summary>
            /// Holds HITI_FLAG_ bits combined with OR.
            /// </summary>
            public uint dwFlags;
            public IntPtr pReserved2;
            public IntPtr pReserved3;
            public uint dwIndex;
            public IntPtr pReserved4;
            public uint dwApplyMatte;
            public IntPtr lReserved1;
            public IntPtr pReserved5;
            public IntPtr pReserved6;
        }

        // 保存 job property 及相關 method
        public static uint ChangePrinterSettings(PrinterSettings printerSettings,
                                                ref HITI_JOB_PROPERTY_RT JobProp)
        {
            // The printer name from the settings is what identifies the device to the native
            // library.
            string name = printerSettings.PrinterName;
            uint iResult = 0;

            // GetHdevmode returns a new global-memory handle holding a copy of the settings'
            // DEVMODE. This method owns that copy and frees it below.
            IntPtr hdevmode = printerSettings.GetHdevmode();
            IntPtr pdevmode = GlobalLock(hdevmode);

            // hDC is passed as zero, so the native call works only from the name, the DEVMODE
            // pointer and JobProp. JobProp is passed by reference and may come back changed.
            iResult = HITI_ApplyJobSettingW(name, IntPtr.Zero,
                                                pdevmode, ref JobProp);
            // The lock taken above is released before the block is copied back and freed.
            GlobalUnlock(hdevmode);
            // SetHdevmode copies the DEVMODE, possibly edited by the native call, back into
            // printerSettings. This must run while the handle is still allocated.
            printerSettings.SetHdevmode(hdevmode);
            GlobalFree(hdevmode);

            // The native result is returned unchanged. The copy-back and free above run whatever
            // value it has.
            return iResult;
        }

    }
}
