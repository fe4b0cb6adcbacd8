/*
 * Wraps a native printer interface for use from managed code. It holds numeric codes for messages,
 * statuses, paper, ribbons, flags, commands and device-info selectors, a kernel32 global-memory
 * binding, structs laid out for native calls, and P/Invoke entry points into EKUSB.dll. The EK
 * functions exchange data through caller-supplied byte arrays rather than through the structs
 * declared here, so a caller allocates buffers, passes them in and reads the results back out of
 * the same arrays.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Management;

namespace KD305
{
    #region KD305SDK 封装
    public class KD305SDK
    {
        #region 常量
        /// <summary>
        /// The MSG_ codes that follow are not contiguous (1, 3, 4, 6, 7, 12, 24), so handling them
        /// needs explicit comparisons rather than a range check.
        /// </summary>
        public const int WM_HITI_PRINTER = 0x5555;
        public const int MSG_JOB_BEGIN = 1;
        public const int MSG_PRINT_ONE_PAGE = 3;
        public const int MSG_PRINT_ONE_COPY = 4;
        public const int MSG_JOB_END = 6;
        public const int MSG_DEVICE_STATUS = 7;
        public const int MSG_JOB_CANCELED = 12;
        public const int MSG_JOB_PRINTED = 24;

        /// <summary>
        /// These status codes mix multi-bit values, so they must be compared for equality and not
        /// tested as bit masks: SENDING_DATA 0x06 &amp; PRINTING 0x02 is nonzero, so a mask test
        /// for printing would also match while sending data.
        /// </summary>
        public const uint HITI_DS_BUSY = 0x00080000;
        public const uint HITI_DS_OFFLINE = 0x00000080;
        public const uint HITI_DS_PRINTING = 0x00000002;
        public const uint HITI_DS_PROCESSING_DATA = 0x00000005;
        public const uint HITI_DS_SENDING_DATA = 0x00000006;
        /// <summary>
        /// Several codes here and below carry the same name (COVER_OPEN, COVER_OPEN2, COVER_OPEN3,
        /// 0100_COVER_OPEN), so a check for that condition has to accept every one of these values.
        /// </summary>
        public const uint HITI_DS_COVER_OPEN = 0x00050001;
        public const uint HITI_DS_COVER_OPEN2 = 0x00050101;
        public const uint HITI_DS_PAPER_OUT = 0x00008000;
        public const uint HITI_DS_PAPER_LOW = 0x00008001;
        public const uint HITI_DS_PAPER_JAM = 0x00030000;
        public const uint HITI_DS_PAPER_TYPE_MISMATCH = 0x000100FE;
        public const uint HITI_DS_PAPER_TRAY_MISMATCH = 0x00008010;
        public const uint HITI_DS_TRAY_MISSING = 0x00008008;

        public const uint HITI_DS_RIBBON_MISSING = 0x00080004;
        public const uint HITI_DS_OUT_OF_RIBBON = 0x00080103;
        public const uint HITI_DS_RIBBON_TYPE_MISMATCH = 0x00080200;
        public const uint HITI_DS_RIBBON_ERROR = 0x000802FE;
        public const uint HITI_DS_SRAM_ERROR = 0x00030001;
        public const uint HITI_DS_SDRAM_ERROR = 0x00030101;
        public const uint HITI_DS_ADC_ERROR = 0x00030201;
        public const uint HITI_DS_NVRAM_ERROR = 0x00030301;
        public const uint HITI_DS_FW_CHECKSUM_ERROR = 0x00030302;
        public const uint HITI_DS_DSP_CHECKSUM_ERROR = 0x00030402;
        public const uint HITI_DS_HEAT_PARAMETER_INCOMPATIBLE = 0x000304FE;
        public const uint HITI_DS_CAM_PLATEN_ERROR = 0x00030501;
        public const uint HITI_DS_ADF_ERROR = 0x00030601;

        /// <summary>
        /// Both values stay below 0x0100, so they do not collide with any of the 16-bit codes that
        /// follow.
        /// </summary>
        public const uint HITI_DS_WRITE_FAIL = 0x1F;
        public const uint HITI_DS_READ_FAIL = 0x2F;

        /// <summary>
        /// The jam codes 0x0501 to 0x0504 have the same values as HITI_DS_0501_PAPER_JAM to
        /// HITI_DS_0504_PAPER_JAM below, so a switch that uses both sets as case labels will not
        /// compile because of duplicate labels.
        /// </summary>
        public const uint HITI_DS_PAPER_JAM_01 = 0x0501;
        public const uint HITI_DS_PAPER_JAM_02 = 0x0502;
        public const uint HITI_DS_PAPER_JAM_03 = 0x0503;
        public const uint HITI_DS_PAPER_JAM_04 = 0x0504;
        public const uint HITI_DS_PAPER_JAM_05 = 0x0505;
        public const uint HITI_DS_PAPER_JAM_11 = 0x0511;
        public const uint HITI_DS_PAPER_JAM_12 = 0x0512;
        public const uint HITI_DS_PAPER_JAM_13 = 0x0513;
        public const uint HITI_DS_PAPER_JAM_14 = 0x0514;
        public const uint HITI_DS_PAPER_JAM_15 = 0x0515;
        public const uint HITI_DS_PAPER_JAM_16 = 0x0516;
        public const uint HITI_DS_PAPER_JAM_21 = 0x0521;
        public const uint HITI_DS_PAPER_JAM_22 = 0x0522;
        public const uint HITI_DS_PAPER_JAM_40 = 0x0540;
        public const uint HITI_DS_PAPER_JAM_41 = 0x0541;
        public const uint HITI_DS_PAPER_JAM_42 = 0x0542;
        public const uint HITI_DS_PAPER_JAM_43 = 0x0543;
        public const uint HITI_DS_PAPER_JAM_44 = 0x0544;
        public const uint HITI_DS_PAPER_JAM_45 = 0x0545;
        public const uint HITI_DS_PAPER_JAM_46 = 0x0546;
        public const uint HITI_DS_PAPER_JAM_47 = 0x0547;
        public const uint HITI_DS_PAPER_JAM_48 = 0x0548;
        public const uint HITI_DS_PAPER_JAM_49 = 0x0549;
        public const uint HITI_DS_PAPER_JAM_4A = 0x054A;
        public const uint HITI_DS_PAPER_JAM_4D = 0x054D;
        public const uint HITI_DS_PAPER_JAM_4E = 0x054E;
        public const uint HITI_DS_PAPER_JAM_4F = 0x054F;
        public const uint HITI_DS_PAPER_JAM_61 = 0x0561;
        public const uint HITI_DS_PAPER_JAM_62 = 0x0562;
        public const uint HITI_DS_PAPER_JAM_64 = 0x0564;

        /// <summary>
        /// This block skips 0x0607, and its 0x06xx range also holds HITI_DS_0600_PAPER_MISMATCH, so
        /// these codes cannot be told apart by their high byte alone.
        /// </summary>
        public const uint HITI_DS_COVER_OPEN3 = 0x0601;
        public const uint HITI_DS_INCORRECT_RIBBON = 0x0602;
        public const uint HITI_DS_NO_RIBBON = 0x0603;
        public const uint HITI_DS_UNMATCH_RIBBON = 0x0604;
        public const uint HITI_DS_UNMATCH_PAPER = 0x0605;
        public const uint HITI_DS_PAPER_EMPTY = 0x0606;
        public const uint HITI_DS_NO_PAPER = 0x0608;
        public const uint HITI_DS_TAKE_OUT_PAPER = 0x0609;
        public const uint HITI_DS_COVER_OPEN_ERROR = 0x060A;

        public const uint HITI_DS_0100_COVER_OPEN = 0x0100;
        public const uint HITI_DS_0101_COVER_OPEN_FAIL = 0x0101;

        public const uint HITI_DS_0200_IC_CHIP_MISSING = 0x0200;
        public const uint HITI_DS_0201_RIBBON_MISSING = 0x0201;
        public const uint HITI_DS_0202_RIBBON_MISMATCH = 0x0202;
        public const uint HITI_DS_0203_SECURITY_CHECK_FAIL = 0x0203;
        public const uint HITI_DS_0204_RIBBON_MISMATCH = 0x0204;
        public const uint HITI_DS_0205_RIBBON_MISMATCH = 0x0205;

        public const uint HITI_DS_0300_RIBBON_OUT = 0x0300;
        public const uint HITI_DS_0301_RIBBON_OUT = 0x0301;
        public const uint HITI_DS_0302_PRINTING_FAIL = 0x0302;

        public const uint HITI_DS_0400_PAPER_OUT = 0x0400;
        public const uint HITI_DS_0401_PAPER_OUT = 0x0401;
        public const uint HITI_DS_0402_PAPER_NOT_READY = 0x0402;

        public const uint HITI_DS_0500_PAPER_JAM = 0x0500;
        public const uint HITI_DS_0501_PAPER_JAM = 0x0501;
        public const uint HITI_DS_0502_PAPER_JAM = 0x0502;
        public const uint HITI_DS_0503_PAPER_JAM = 0x0503;
        public const uint HITI_DS_0504_PAPER_JAM = 0x0504;

        public const uint HITI_DS_0600_PAPER_MISMATCH = 0x0600;
        public const uint HITI_DS_0700_CAM_ERROR_01 = 0x0700;
        public const uint HITI_DS_0800_CAM_ERROR_02 = 0x0800;
        public const uint HITI_DS_0900_NVRAM_ERROR = 0x0900;
        /// <summary>
        /// The digits in each name match the hex value, not the decimal one:
        /// HITI_DS_1000_IC_CHIP_ERROR is 0x1000 (4096), and nothing is defined between 0x0900 and
        /// 0x1000.
        /// </summary>
        public const uint HITI_DS_1000_IC_CHIP_ERROR = 0x1000;
        public const uint HITI_DS_1200_ADC_ERROR = 0x1200;
        public const uint HITI_DS_1300_FW_CHECK_ERROR = 0x1300;
        public const uint HITI_DS_1500_CUTTER_ERROR = 0x1500;

        /// <summary>
        /// Paper types are not listed in value order and skip values. 4X6_PHOTO is 0, which is also
        /// what a uint field such as dwPaperType holds in a zero-initialised struct.
        /// </summary>
        public const uint HITI_PAPER_TYPE_4X6_PHOTO        = 0x00000000;
        public const uint HITI_PAPER_TYPE_6X8_PHOTO        = 0x00000006;
        public const uint HITI_PAPER_TYPE_6X9_PHOTO        = 0x0000000C;
        public const uint HITI_PAPER_TYPE_6X9_SPLIT_2UP    = 0x0000000E;
        public const uint HITI_PAPER_TYPE_5X7_PHOTO        = 0x00000004;
        public const uint HITI_PAPER_TYPE_4X6_SPLIT_2UP    = 0x00000011;
        public const uint HITI_PAPER_TYPE_5X7_SPLIT_2UP    = 0x00000013;
        public const uint HITI_PAPER_TYPE_4X6_SPLIT_3UP    = 0x00000015;

        /// <summary>
        /// Ribbon types start at 1, so a zero value matches none of them.
        /// </summary>
        public const uint HITI_RIBBON_TYPE_4X6             = 0x00000001;
        public const uint HITI_RIBBON_TYPE_5X7             = 0x00000002;
        public const uint HITI_RIBBON_TYPE_6X9             = 0x00000003;
        public const uint HITI_RIBBON_TYPE_6X8             = 0x00000004;

        /// <summary>
        /// Each flag occupies its own bit, so they combine with |: NOT_SHOW_ERROR_MSG_DLG |
        /// WAIT_MSG_DONE gives 0x03, and adding NOT_SHOW_CLEAN_MSG gives 0x103.
        /// </summary>
        public const uint HITI_FLAG_NOT_SHOW_ERROR_MSG_DLG = 0x01;
        public const uint HITI_FLAG_WAIT_MSG_DONE          = 0x02;
        public const uint HITI_FLAG_NOT_SHOW_CLEAN_MSG     = 0x100;

        /// <summary>
        /// Command codes run from 100 to 103 and device-info selectors from 1 to 6, so the two sets
        /// never share a value.
        /// </summary>
        public const uint HITI_COMMAND_RESET_PRINTER       = 100;
        public const uint HITI_COMMAND_LOCK_PRINTER        = 101;
        public const uint HITI_COMMAND_UNLOCK_PRINTER      = 102;
        public const uint HITI_COMMAND_CUT_PAPER           = 103;

        public const uint HITI_DEVINFO_MFG_SERIAL          = 1;
        public const uint HITI_DEVINFO_MODEL_NAME          = 2;
        public const uint HITI_DEVINFO_FIRMWARE_VERSION    = 3;
        public const uint HITI_DEVINFO_RIBBON_INFO         = 4;
        public const uint HITI_DEVINFO_PRINT_COUNT         = 5;
        public const uint HITI_DEVINFO_CUTTER_COUNT        = 6;
        #endregion

        #region Windows SDK API

        /// <summary>
        /// These bindings are private, so only members of this class can call them. A pointer
        /// returned by GlobalLock stays valid only until the matching GlobalUnlock.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr hMem);
        #endregion

        #region USB API

        /// <summary>
        /// Sequential layout makes the marshaller keep the declared field order, so fields must not
        /// be reordered or retyped. The IntPtr members take 4 bytes in a 32-bit process and 8 in a
        /// 64-bit one, so the struct's size and field offsets depend on process bitness.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HITI_JOB_PROPERTY_RT
        {
            public uint dwSize;
            public IntPtr hParentWnd;
            public IntPtr pReserved1;
            public uint dwPaperType;
            public uint dwPrintMode;
            public short shOrientation;
            public short shCopies;
            public uint dwFlags;
            public IntPtr pReserved2;
            public IntPtr pReserved3;
            public uint dwIndex;	    /* Set zero if not split printing */
            public IntPtr pReserved4;
            public uint dwApplyMatte;	/* 1(Enable apply matte) 或 0(Disable apply matte) */
            public IntPtr lReserved1;
            public IntPtr pReserved5;
            public IntPtr pReserved6;
        }

        /// <summary>
        /// Four uint fields in declaration order give a 16-byte marshalled layout.
        /// </summary>
        public struct EKStatusInfo
        {
            uint printerStatus;
            uint detail;
            uint reserved2;
            uint reserved3;
        }

        /// <summary>
        /// With default sequential layout the int is aligned to 4 bytes, so the marshalled size is
        /// 8 bytes: 2 for restNum, 2 of padding and 4 for isWarning.
        /// </summary>
        public struct EKPaperRemainParams
        {
            short restNum;
            int isWarning;
        }

        /// <summary>
        /// No calling convention is given on any EKUSB import, so the platform default (StdCall on
        /// x86) applies to each of them.
        /// </summary>
        [DllImport("EKUSB.dll")]
        public static extern void EKInit();

        /// <summary>
        /// Both ref arguments are passed by address, so the native side can write pSizeNeeded and
        /// pinfoNum back into the caller's variables. The byte array is blittable, so it is pinned
        /// for the call and native writes to it show up in the managed array.
        /// </summary>
        [DllImport("EKUSB.dll")]
        public static extern uint EKSearchPrinters(byte[] pIDInfo, uint infoSize, ref uint pSizeNeeded, ref uint pinfoNum);

        /// <summary>
        /// pStInfo and pIDInfo are pinned the same way, so whatever the native call writes into
        /// pStInfo is read back from that array afterwards.
        /// </summary>
        [DllImport("EKUSB.dll")]
        public static extern uint EKCheckPrinter(byte[] pStInfo, byte[] pIDInfo);

        [DllImport("EKUSB.dll")]
        public static extern uint EKCheckPaperRemain(byte[] pPaperRemain, byte[] pIDInfo);
        #endregion
    }
    #endregion
}
