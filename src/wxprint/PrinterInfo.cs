/*
 * Identifies which of two photo printer models is attached, then reads its remaining media and its
 * printed count through each vendor's SDK. setSDKName stores the chosen type. checkPrinter returns
 * that choice, or, when the choice is "auto", probes KD305 first and then HT520 and records the
 * match in printerType. getPrintRemain and getPrintCount dispatch on printerType, so they return 0
 * until it names a model. KD305 reads reuse the buffer that the KD305 probe fills.
 */
using System;

namespace wxprint
{
    static class PrinterInfo
    {
        /// <summary>
        /// Starts empty, which is not "auto", so checkPrinter returns "" without probing until
        /// setSDKName supplies a value.
        /// </summary>
        public static string setPrinterType = "";
        public static string checkPrinter(string printerName)
        {
            // An explicit choice is returned as is and printerType is not touched here, since
            // setSDKName has already set it.
            if (!"auto".Equals(setPrinterType)) return setPrinterType;
            string result = "";
            if(isKD305(printerName))
            {
                result = "KD305";
            }
            else if(isHT520(printerName) )
            {
                result = "HT520";
            }
            // Stays "" when neither probe succeeds, which makes both dispatch methods return 0.
            printerType = result;
            return result;
        }
        private static bool isHT520(string printerName)
        {
            UInt32 dataLen = 64;
            Byte[] infoData = new Byte[64];
            // Starts non-zero so that an exception from the SDK call counts as not found; only a
            // return code of 0 means the device answered.
            UInt32 dwRet = 1;
            try
            {
                dwRet = HiTi.HiTiRollTypeSDK.HITI_GetDeviceInfoW(printerName, HiTi.HiTiRollTypeSDK.HITI_DEVINFO_PRINT_COUNT, infoData, ref dataLen);
            }
            catch (Exception) { }
            if (dwRet != 0)
                return false;
            else
                return true;
        }



        public static string printerType = "";
        /// <summary>
        /// Filled by the search in isKD305 and passed to EKCheckPaperRemain, so the KD305 probe has
        /// to run before remaining paper is read.
        /// </summary>
        public static byte[] lpKD305InfoData = new byte[64];
        //get printer remain
        public static int getPrintRemain(string printerName)
        {
            int result = 0;
            if (printerType.Equals("HT520"))
                result = getPrintRemainHT520(printerName);
            if (printerType.Equals("KD305"))
                result = getPrintRemainKD305(printerName);
            return result;
        }
        //get printed count
        public static int getPrintCount(string printerName)
        {
            int result = 0;
            if (printerType.Equals("HT520"))
                result = getPrintCountHT520(printerName);
            if (printerType.Equals("KD305"))
                result = getPrintCountKD305(printerName);
            return result;
        }
        /// <summary>
        /// HT520
        /// </summary>
        /// <param name="printerName"></param>
        /// <returns></returns>
        public static int getPrintRemainHT520(string printerName)
        {
            Byte[] DataArray = new Byte[64];
            uint size = 64;
            HiTi.HiTiRollTypeSDK.HITI_GetDeviceInfoW(printerName, HiTi.HiTiRollTypeSDK.HITI_DEVINFO_RIBBON_INFO, DataArray, ref size);

            // Bytes 4 to 7 form a little-endian 32-bit value, so bytes 2C 01 00 00 give 44 + 256 =
            // 300. The SDK return code is not checked, so a failed call reads the zeroed array as
            // 0.
            return DataArray[4] + (DataArray[5] * 256) + (DataArray[6] * 65536) + (DataArray[7] * 16777216);
        }
        public static int getPrintCountHT520(string printerName)
        {
            Byte[] DataArray = new Byte[64];
            uint size = 64;
            HiTi.HiTiRollTypeSDK.HITI_GetDeviceInfoW(printerName, HiTi.HiTiRollTypeSDK.HITI_DEVINFO_PRINT_COUNT, DataArray, ref size);
            // Uses the same little-endian decoding, here from bytes 0 to 3 of the print-count
            // block.
            return DataArray[0] + (DataArray[1] * 256) + (DataArray[2] * 65536) + (DataArray[3] * 16777216);
        }

        //========================================KD305========================================
        private static bool isKD305(string printerName)
        {
            uint printerCount = 0;
            uint sizeNeeded = 0;
            uint infoSize = 64;
            try
            {
                KD305.KD305SDK.EKInit();
                KD305.KD305SDK.EKSearchPrinters(lpKD305InfoData, infoSize, ref sizeNeeded, ref printerCount);
            }
            catch (Exception) { }
            // Exactly one printer must be found; none, several, or an exception all give false.
            // printerName is not used in this check.
            if (printerCount != 1)
                return false;
            else
                return true;
        }
        /// <summary>
        /// KD305
        /// </summary>
        /// <param name="printerName"></param>
        /// <returns></returns>
        public static int getPrintRemainKD305(string printerName)
        {
            Byte[] DataArray = new Byte[64];
            KD305.KD305SDK.EKCheckPaperRemain(DataArray, lpKD305InfoData);
            // Reads a two-byte little-endian count, so bytes 32 00 give 50.
            return DataArray[0] + (DataArray[1] * 256);
        }
        public static int getPrintCountKD305(string printerName)
        {
            // No SDK call is made; this fixed value is returned for every printer.
            return -33;
        }

        internal static string check305Printer(string printerName)
        {
            KD305.KD305SDK.EKInit();
            uint count = 0;
            uint sizeNeeded = 11;
            uint dwInputBufSize = 11;
            // Starts at 1, so a search that throws shows as dwRet:1 in the returned text.
            uint dwRet = 1;
            try
            {
                KD305.KD305SDK.EKInit();
                dwRet = KD305.KD305SDK.EKSearchPrinters(null, dwInputBufSize, ref sizeNeeded, ref count);
            }
            catch (Exception) { }
            // Diagnostic text only; sizeNeeded and count start at 11 and 0, so these show through
            // unchanged if the search throws.
            return "ok!:" + sizeNeeded + "  "+count+" dwRet:"+dwRet;
        }
        internal static void setSDKName(string name)
        {
            // Setting both fields makes an explicit model take effect for dispatch at once. "auto"
            // leaves printerType as "auto", which matches neither model until checkPrinter runs.
            setPrinterType = name;
            printerType = name;
        }
    }
}
