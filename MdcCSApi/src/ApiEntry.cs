/*
 * Wraps a native market-data library that ships as separate 32-bit and 64-bit DLLs. Each native
 * export is imported twice, and a public static wrapper with the same base name calls the _64 or
 * _32 import depending on IsWin64, so callers never pick a DLL themselves. Calls that take
 * structures, such as the listener and the history request argument, first copy them into
 * unmanaged memory with Marshal.AllocHGlobal and StructureToPtr. Manager.Initial checks the DLL
 * with IsVersionEqual and IsCompatibility before it calls mdca_initial. Small helpers convert
 * native data: FixNull trims zero-terminated byte buffers, and YYYYMMDDtoDate turns packed
 * integers into DateTime values.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using System.Diagnostics;


namespace MdcCSApi
{
    class ApiEntry
    {
        #region External

        /// <summary>
        /// RtlMoveMemory copies count bytes from src to dest. Commodity.Setup uses it to keep a
        /// private byte copy of a native commodity structure.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        internal static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);

        /// <summary>
        /// Mask that keeps bits 16 to 31 of the native version value. IsCompatibility requires
        /// those bits to equal Mdca_CurrVer exactly.
        /// </summary>
        public static long Mdca_Compatibility = 0xffff0000;
        /// <summary>
        /// Required value of the masked version bits, and also the lowest version value
        /// IsCompatibility accepts.
        /// </summary>
        public static long Mdca_CurrVer = 0x00010000;

        /// <summary>
        /// Every native entry point is imported once from each DLL under a _32 or _64 name.
        /// P/Invoke resolves a DLL only on the first call to one of its imports, so the DLL that
        /// does not match the process bitness is never loaded.
        /// </summary>
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_version", CharSet = CharSet.Ansi)]
        private static extern Int64 mdca_version_32();


        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_version", CharSet = CharSet.Ansi)]
        private static extern Int64 mdca_version_64();


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_initial", CharSet = CharSet.Ansi)]
        private static extern bool mdca_initial_32();

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_initial", CharSet = CharSet.Ansi)]
        private static extern bool mdca_initial_64();


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_terminal", CharSet = CharSet.Ansi)]
        private static extern bool mdca_terminal_32();

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_terminal", CharSet = CharSet.Ansi)]
        private static extern bool mdca_terminal_64();


        /// <summary>
        /// Receives a pointer to an unmanaged copy of mdca_listener. The returned int is the handle
        /// that every later connection call takes, and Manager.CreateConnection treats 0 as
        /// failure.
        /// </summary>
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_connection_create", CharSet = CharSet.Ansi)]
        private static extern int mdca_connection_create_32(IntPtr listener, bool auto_reconnect, bool keep_subscribe);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_connection_create", CharSet = CharSet.Ansi)]
        private static extern int mdca_connection_create_64(IntPtr listener, bool auto_reconnect, bool keep_subscribe);


        /// <summary>
        /// The four arguments are marshaled as ANSI strings because of CharSet.Ansi. The native
        /// Result comes back to the caller unchanged.
        /// </summary>
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_connection_start", CharSet = CharSet.Ansi)]
        private static extern Result mdca_connection_start_32(int handle, string domain, string id, string password);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_connection_start", CharSet = CharSet.Ansi)]
        private static extern Result mdca_connection_start_64(int handle, string domain, string id, string password);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_connection_close", CharSet = CharSet.Ansi)]
        private static extern Result mdca_connection_close_32(int handle);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_connection_close", CharSet = CharSet.Ansi)]
        private static extern Result mdca_connection_close_64(int handle);


        /// <summary>
        /// Returns a raw pointer rather than a string. The wrapper copies the ANSI text out and
        /// does not free the pointer.
        /// </summary>
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_get_last_errmsg")]
        private static extern IntPtr mdca_get_last_errmsg_32(int handle);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_get_last_errmsg")]
        private static extern IntPtr mdca_get_last_errmsg_64(int handle);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_quotation_subscribe", CharSet = CharSet.Ansi)]
        private static extern Result mdca_quotation_subscribe_32(int handle, string exchange, string commodity_list, QuotationType type_flag);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_quotation_subscribe", CharSet = CharSet.Ansi)]
        private static extern Result mdca_quotation_subscribe_64(int handle, string exchange, string commodity_list, QuotationType type_flag);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_quotation_unsubscribe", CharSet = CharSet.Ansi)]
        private static extern Result mdca_quotation_unsubscribe_32(int handle, string exchange, string commodity_list, QuotationType type_flag);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_quotation_unsubscribe", CharSet = CharSet.Ansi)]
        private static extern Result mdca_quotation_unsubscribe_64(int handle, string exchange, string commodity_list, QuotationType type_flag);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_history_request", CharSet = CharSet.Ansi)]
        private static extern Result mdca_history_request_32(int handle, IntPtr request_argument);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_history_request", CharSet = CharSet.Ansi)]
        private static extern Result mdca_history_request_64(int handle, IntPtr request_argument);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_history_unsubscribe", CharSet = CharSet.Ansi)]
        private static extern Result mdca_history_unsubscribe_32(int handle, uint RequestId);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_history_unsubscribe", CharSet = CharSet.Ansi)]
        private static extern Result mdca_history_unsubscribe_64(int handle, uint RequestId);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_quotation_request", CharSet = CharSet.Ansi)]
        private static extern Result mdca_quotation_request_32(int handle, uint RequestId, string exchange, string commodity_list);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_quotation_request", CharSet = CharSet.Ansi)]
        private static extern Result mdca_quotation_request_64(int handle, uint RequestId, string exchange, string commodity_list);

          
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_commodity_request", CharSet = CharSet.Ansi)]
        private static extern Result mdca_commodity_request_32(int handle, uint RequestId, string exchange, string commodity_root, string commodity);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_commodity_request", CharSet = CharSet.Ansi)]
        private static extern Result mdca_commodity_request_64(int handle, uint RequestId, string exchange, string commodity_root, string commodity);


        /// <summary>
        /// io_buffer is memory supplied by the caller that the native call writes the text into.
        /// out_size is passed by reference, so the value travels in both directions.
        /// </summary>
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_price_string", CharSet = CharSet.Ansi)]
        private static extern Result mdca_price_string_32(IntPtr commodity_root, IntPtr commodity, double price, IntPtr io_buffer, ref int out_size);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_price_string", CharSet = CharSet.Ansi)]
        private static extern Result mdca_price_string_64(IntPtr commodity_root, IntPtr commodity, double price, IntPtr io_buffer, ref int out_size);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_string_price", CharSet = CharSet.Ansi)]
        private static extern Result mdca_string_price_32(IntPtr commodity_root, IntPtr commodity, string in_price, ref double out_price);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_string_price", CharSet = CharSet.Ansi)]
        private static extern Result mdca_string_price_64(IntPtr commodity_root, IntPtr commodity, string in_price, ref double out_price);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_pricescale_offset", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_offset_32(IntPtr commodity_root, IntPtr commodity, ref double io_price, int tick_offset);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_pricescale_offset", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_offset_64(IntPtr commodity_root, IntPtr commodity, ref double io_price, int tick_offset);


        /// <summary>
        /// out_count and out_point are ref parameters that the native call fills. The caller reads
        /// the returned array through out_point.
        /// </summary>
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_pricescale_values", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_values_32(double lower_limit_price, double upper_limit_price, IntPtr commodity_root, IntPtr commodity, ref int out_count, ref IntPtr out_point);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_pricescale_values", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_values_64(double lower_limit_price, double upper_limit_price, IntPtr commodity_root, IntPtr commodity, ref int out_count, ref IntPtr out_point);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_pricescale_strings", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_strings_32(double lower_limit_price, double upper_limit_price, IntPtr commodity_root, IntPtr commodity, ref int out_count, ref IntPtr out_strings);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_pricescale_strings", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_strings_64(double lower_limit_price, double upper_limit_price, IntPtr commodity_root, IntPtr commodity, ref int out_count, ref IntPtr out_strings);


        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_pricescale_detail", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_detail_32(IntPtr commodity_root, IntPtr commodity, double price, ref double out_integer, ref int out_numerator, ref int out_denominator, ref int out_decimal_place);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_pricescale_detail", CharSet = CharSet.Ansi)]
        private static extern Result mdca_pricescale_detail_64(IntPtr commodity_root, IntPtr commodity, double price, ref double out_integer, ref int out_numerator, ref int out_denominator, ref int out_decimal_place);


        /// <summary>
        /// Releases memory handed out by the native library, such as the arrays returned through
        /// mdca_pricescale_values and mdca_pricescale_strings.
        /// </summary>
        [DllImport("libMDCApi32.dll", EntryPoint = "mdca_free", CharSet = CharSet.Ansi)]
        private static extern void mdca_free_32(IntPtr point);

        [DllImport("libMDCApi64.dll", EntryPoint = "mdca_free", CharSet = CharSet.Ansi)]
        private static extern void mdca_free_64(IntPtr point);

        #endregion
        /// <summary>
        /// Callback 函式：報價服務上下線
        /// <para>引動時機：
        /// 每當 MDC Server 上下線，即引動此 Callback 函式。
        /// 當 handle 為 0、切態 NoConn、錯誤描述 STR_CONN_HANDLE_KILLED，則代表 handle 已經結束使用且不會再被引動
        /// 當 handle 為 非0、切態 NoConn、錯誤描述 非STR_CONN_HANDLE_KILLED，代表 MDCM 初始化失敗，原則上不會發生
        /// 當 handle 為 -1、切態 Connecting、錯誤描述 STR_CONN_INITIALIZING 時，而錯誤碼則是表示正在請求的資源號碼
        /// </para>
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_connection_state(Int32 handle, ConnectionState state, string description);

        /// <summary>
        /// 報價服務/快照的報價變動
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_quotation_change(Int32 handle, IntPtr cpQuotation, QuotationState state);

        /// <summary>
        /// 請求資料回應
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_history_response(Int32 handle, IntPtr argument, IntPtr response);

        /// <summary>
        /// 請求資料回應
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_quotation_response(Int32 handle, UInt32 rid, IntPtr response);

        /// <summary>
        /// 請求資料回應
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_commodity_response(Int32 handle, UInt32 rid, IntPtr response);

        /// <summary>
        /// Callback 函式集，需要的部分填入相對事件即可
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        public struct mdca_listener
        {
            /// <summary>
            /// The field order, together with the Sequential, Pack = 4 layout, fixes the native
            /// listener layout. StructureToPtr turns each delegate into a function pointer, and a
            /// field left null is passed as a null pointer.
            /// </summary>
            public mdcal_connection_state connection_state;
            public mdcal_quotation_change quotation_change;
            public mdcal_history_response history_response;
            public mdcal_quotation_response quotation_response;
            public mdcal_commodity_response commodity_response;
        }
        /// <summary>
        /// 檢查是否為 64 位元的執行環境
        /// </summary>
        /// <returns></returns>
        public static bool IsWin64()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one. This test reflects the
            // process, not the operating system, and decides which DLL every wrapper below calls.
            if (IntPtr.Size == 8) { return true; }
            else { return false; }
        }
        /// <summary>
        /// 檢查是否為相容
        /// </summary>
        /// <returns></returns>
        public static bool IsCompatibility()
        {
            // Example: a version of 0x00010003 masks to 0x00010000, matches and is accepted. A
            // version of 0x00020000 masks to itself and is rejected.
            var ver = ApiEntry.mdca_version();
            if ((ver& Mdca_Compatibility)!= Mdca_CurrVer) { return false;}
            // The mask only covers the low 32 bits, so a negative Int64 whose bits 16 to 31 are
            // 0x0001 passes the mask test. This comparison rejects it.
            if (ver < Mdca_CurrVer) { return false; }
            return true;            
        }

        /// <summary>
        /// 檢查 MDCApi 版本與 MdcCSApi 版本是否相同
        /// 若不相同，依據 throw_exception 來判斷是否要呼叫處理 Exception 或 回應 false
        /// </summary>
        /// <param name="throw_exception"></param>
        public static bool IsVersionEqual(bool throw_exception = false)
        {
            string mdcaApi_file = "libMDCApi##.dll";
            string mdcaApi_ver = null,
                assembly_ver = null;
            // Any exception inside the try is swallowed, for example FileNotFoundException from
            // GetVersionInfo when the DLL is missing. Control then falls through to the mismatch
            // path with whichever version strings were already read.
            try
            {
                if (ApiEntry.IsWin64()) { mdcaApi_file = "libMDCApi64.dll"; }
                else { mdcaApi_file = "libMDCApi32.dll"; }
                var assembly_path = Assembly.GetExecutingAssembly().Location;
                var assembly_dir = Path.GetDirectoryName(assembly_path);
                // The path joins this assembly's directory and the file name with a backslash, so
                // the file checked is the one that sits next to the assembly.
                var mdcaApi_path = assembly_dir + @"\" + mdcaApi_file;
                mdcaApi_ver = FileVersionInfo.GetVersionInfo(mdcaApi_path).FileVersion;
                assembly_ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                if (mdcaApi_ver == assembly_ver) { return true; }
            }
            catch { }
            // Reached on a mismatch or after any exception. With throw_exception false, the caller
            // only gets false and never learns which case occurred.
            if (throw_exception)
            {
                // Either version may still be null here if the exception came before it was read.
                // string.Format prints a null argument as empty text.
                var msg = string.Format("此版本 MdcCSApi ({0}) 與 {1} ({2}) 版本需一致",
                    assembly_ver,
                    mdcaApi_file,
                    mdcaApi_ver);
                throw new System.NotSupportedException(msg);
            }
            return false;
        }

        /// <summary>
        /// 若 arr 中遇到 0 則回應 0 之前的值，否則回應原陣列
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static byte[] FixNull(byte[] arr)
        {
            // Scans for the first zero byte. Example: {0x41, 0x42, 0, 0x43} gives {0x41, 0x42},
            // and a leading zero gives an empty array. With no zero at all, the same array
            // instance is returned, not a copy. A null arr throws NullReferenceException.
            for (int ix = 0; ix < arr.Length; ++ix)
            {
                if (arr[ix] == 0)
                {
                    byte[] new_arr = new byte[ix];
                    if (ix > 0) { Array.Copy(arr, new_arr, ix); }
                    return new_arr;
                }
            }
            return arr;
        }
        
        /// <summary>
        /// 將 yyyymmdd 轉換成 DateTime 格式，若為 0 回應 DateTime.MinValue
        /// </summary>
        /// <param name="yyyymmdd"></param>
        /// <returns></returns>
        public static DateTime YYYYMMDDtoDate(int yyyymmdd)
        {
            // Zero marks "no date". Any other value is split arithmetically and passed to the
            // DateTime constructor with no prior checks.
            if (yyyymmdd == 0) { return DateTime.MinValue; }
            // Example: 1234567 splits into year 123, month 45 and day 67. The DateTime constructor
            // then throws ArgumentOutOfRangeException.
            int y = yyyymmdd / 10000;
            int m = (yyyymmdd / 100) % 100;
            int d = yyyymmdd % 100;
            return new DateTime(y, m, d);           
        }

        /// <summary>
        /// Same conversion, but zero yields null instead of DateTime.MinValue, so callers can tell
        /// a missing date apart. Other invalid values throw exactly as in YYYYMMDDtoDate.
        /// </summary>
        public static DateTime? YYYYMMDDtoDateNull(int yyyymmdd)
        {
            if (yyyymmdd == 0) { return null; }
            return YYYYMMDDtoDate(yyyymmdd);
        }

        /// <summary>
        /// 函式：程式資訊的主要版本碼
        /// 說明：
        /// 取得程式的版號部分資訊，程式與元件相關，
        /// 其呈現方式為 0x{elt}{core}{ver},{note}，
        /// elt {elt} MDCAPI function library 版本
        /// core{core} MDCAPI kernel function library 版本
        /// ver{ver}     呈現效益函式庫版本
        /// note{note}   此版號的註解
        /// </summary>
        /// <returns>系統的版號</returns>
        public static Int64 mdca_version()
        {
            // Like every wrapper below, this calls the import from the DLL that matches the
            // process bitness.
            if (IsWin64()) { return mdca_version_64(); }
            else { return mdca_version_32(); }
        }
        
        //---------------------------------------------------------------------------
        /// <summary>
        /// 函式：程式函式庫初始化
        /// 說明：
        /// 此函式為第一個被呼叫的函式，若此函式為 false
        /// 則代已無法再呼叫 MDCAPI 中的其他函式。
        /// </summary>
        /// <returns>函式庫初始化結果</returns>
        public static bool mdca_initial()
        {
            // Returns the native result unchanged. Manager.Initial stores it in IsInitial, and
            // only a true result marks the library as initialised.
            if (IsWin64()) { return mdca_initial_64(); }
            else { return mdca_initial_32(); }
        }

        /// <summary>
        /// 函式：程式函式庫釋放
        /// 說明：
        /// MDCAPI 函式庫中斷連線，並停止提供服務。
        /// </summary>
        /// <returns>函式庫釋放結果</returns>
        public static bool mdca_terminal()
        {
            // Called from Manager's finalizer. It can also be called directly, and its native bool
            // result is passed through.
            if (IsWin64()) { return mdca_terminal_64(); }
            else { return mdca_terminal_32(); }
        }

        //---------------------------------------------------------------------------
        /// <summary>
        /// 函式：執行連線服務
        /// 說明：
        /// 此函式提供建立連線的服務物件，建立符合
        /// 條件的連線通道及服務通道，但此函式有可能
        /// 會建立失敗（回應 handle 為 0），當此函式
        /// 回應成功時，才可以繼續使用其他服務，一旦
        /// 實體連線中斷時，此函式建立的服務通道及連
        /// 線通道會受主程式 mdca_connection_start 函
        /// 式的控制重新連線。
        /// </summary>
        /// <param name="listener">連線服務回應</param>
        /// <returns>執行連線服務</returns>
        public static int mdca_connection_create(mdca_listener listener, bool auto_reconnect, bool keep_subscribe)
        {
            // The listener is copied into a newly allocated unmanaged block; fDeleteOld is false
            // because the block holds no earlier structure. The block's pointer is what the native
            // library receives, and this method does not free the block.
            var lptr = Marshal.AllocHGlobal(Marshal.SizeOf(listener));
            Marshal.StructureToPtr(listener, lptr, false);
            if (IsWin64()) { return mdca_connection_create_64(lptr, auto_reconnect, keep_subscribe); }
            else { return mdca_connection_create_32(lptr, auto_reconnect, keep_subscribe); }
        }

        /// <summary>
        /// 函式：啟動連線服務
        /// 說明：
        /// 啟動連線服務，當此函式的 in_initial
        /// 為真時，若服務斷線則會自行重新啟動，
        /// 而此值為假時，此函式回應成功或失敗時
        /// 都會停止運作。
        /// </summary>
        public static Result mdca_connection_start(Int32 handle, string domain, string id, string password)
        {
            // Takes the handle returned by mdca_connection_create. The domain, id and password
            // strings go to the native call as ANSI text.
            if (IsWin64()) { return mdca_connection_start_64(handle, domain, id, password); }
            else { return mdca_connection_start_32(handle, domain, id, password); }
        }

        /// <summary>
        /// 函式：關閉連線服務
        /// 說明：
        /// 關閉連線服務，在此函式成功執行結束後會 Callback handle
        /// 服務上的 MDCAL_CONNECTION_STATE 函式，此函式有機會會非
        /// 立即收到成功，因此程式的設計在呼叫此函式後直接將 Handle
        /// 設定為 0, 因為此函式本身不會被 Callbak，故自行處理即可
        /// </summary>
        public static Result mdca_connection_close(int handle)
        {
            // Only calls into the native library. Removing the session from Manager.Connections is
            // done separately, by Manager.FreeConnection.
            if (IsWin64()) { return mdca_connection_close_64(handle); }
            else { return mdca_connection_close_32(handle); }
        }

        /// <summary>
        /// 函式：取得最近一次之錯誤訊息
        /// </summary>
        public static string mdca_get_last_errmsg(int handle)
        {
            IntPtr ptr = IntPtr.Zero;
            if (IsWin64()) { ptr = mdca_get_last_errmsg_64(handle); }
            else { ptr = mdca_get_last_errmsg_32(handle); }
            // A null pointer becomes an empty string rather than null, so callers can always treat
            // the result as text.
            if (ptr == IntPtr.Zero) { return ""; }
            // PtrToStringAnsi copies the bytes up to the first zero into a managed string. The
            // native pointer itself stays untouched.
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr);
        }

        /// <summary>
        /// 函式：執行報價訂閱
        /// 說明：
        /// 若 handle 所定義的的連線服務尚未登入成功，
        /// 則此函式必定失敗，訂閱成功不是代表報價會回應；
        /// 訂閱成功也可以在任何時間做報價服務的請求，但
        /// 接收服務為被訂閱的狀態，因此當其狀態有被變更
        /// 時，訂閱者都會收到通知，但其報價是否有變化則
        /// 要稍後自行使用 mdca_quotation_request 函式請
        /// 求報價內容物來判斷，一個函式可同時訂閱多種報
        /// 價類型，若訂閱所有報價 type_flag 請給 QuotationType_All，
        /// exchange 與 commodity 部分亦為同理。
        /// </summary>
        public static Result mdca_quotation_subscribe(Int32 handle, string exchange, string commodity_list, QuotationType type_flag)
        {
            // exchange and commodity_list are passed through as ANSI strings, with no checks in
            // managed code. The native Result decides success.
            if (IsWin64()) { return mdca_quotation_subscribe_64(handle, exchange, commodity_list, type_flag); }
            else { return mdca_quotation_subscribe_32(handle, exchange, commodity_list, type_flag); }
        }

        /// <summary>
        /// 函式：取消報價訂閱
        /// 說明：此函式用法同 mdca_quotation_subscribe 函式。
        /// </summary>
        public static Result mdca_quotation_unsubscribe(Int32 handle, string exchange, string commodity_list, QuotationType type_flag)
        {
            if (IsWin64()) { return mdca_quotation_unsubscribe_64(handle, exchange, commodity_list, type_flag); }
            else { return mdca_quotation_unsubscribe_32(handle, exchange, commodity_list, type_flag); }
        }



        /// <summary>
        /// 函式：請求歷史資料
        /// 說明：
        /// 此函式為非同步的資料請求動作，每當成功請求歷史資料
        /// 後，資料回應動作會透過 handle 服務的 mdcal_history_response
        /// 函式呼叫指定的 cpRequestArgument->Argument 物件，
        /// 每次請求必須有請求識別碼 RequestId 以供之後區別資料。
        /// </summary>
        public static Result mdca_history_request(Int32 handle, Mdcs_RequestArgument argument)
        {
            // The argument is copied into unmanaged memory only for the duration of the call. The
            // block is freed right after the native function returns, so the pointer is not valid
            // after this method ends.
            var arg = Marshal.AllocHGlobal(Marshal.SizeOf(argument));
            Marshal.StructureToPtr(argument, arg, false);
            Result result;
            if (IsWin64()) { result = mdca_history_request_64(handle, arg); }
            else { result = mdca_history_request_32(handle, arg); }
            Marshal.FreeHGlobal(arg);
            return result;
        }

        /// <summary>
        /// 函式：歷史資料訂閱取消
        /// 說明：
        /// 取消訂閱資料命令已請求的歷史資料。
        /// </summary>
        public static Result mdca_history_unsubscribe(Int32 handle, uint RequestId)
        {
            if (IsWin64()) { return mdca_history_unsubscribe_64(handle, RequestId); }
            else { return mdca_history_unsubscribe_32(handle, RequestId); }
        }

        /// <summary>
        /// 函式：請求報價資料
        /// 說明：
        /// 此函式為非同步的資料請求動作。
        /// 請求成功後回應透過 handle 服務的 mdcal_response 函式
        /// 呼叫指定的 cpRequestArgument->Argument 物件。
        /// </summary>
        public static Result mdca_quotation_request(Int32 handle, uint RequestId, string exchange, string commodity_list)
        {
            // RequestId is chosen by the caller and passed through unchanged. Nothing here checks
            // it for duplicates.
            if (IsWin64()) { return mdca_quotation_request_64(handle, RequestId, exchange, commodity_list); }
            else { return mdca_quotation_request_32(handle, RequestId, exchange, commodity_list); }
        }


        /// <summary>
        /// 函式：請求商品資料
        /// 說明：
        /// 此函式為非同步的資料請求動作。
        /// 請求成功後回應透過 handle 服務的 mdcal_response 函式
        /// 呼叫指定的 cpRequestArgument->Argument 物件。
        /// </summary>
        public static Result mdca_commodity_request(Int32 handle, uint RequestId,  string exchange, string commodity_root, string commodity)
        {
            // exchange, commodity_root and commodity are passed as three separate ANSI strings in
            // this order, alongside the caller's RequestId.
            if (IsWin64()) { return mdca_commodity_request_64(handle, RequestId, exchange, commodity_root, commodity); }
            else { return mdca_commodity_request_32(handle, RequestId, exchange, commodity_root, commodity); }
        }

        /// <summary>
        /// 函式：呈現字串轉報價
        /// 說明：
        /// 此為將字串報價轉為標準格式。
        /// </summary>
        public static Result mdca_string_price(IntPtr commodity_root, IntPtr commodity, string in_price, ref double out_price)
        {
            // Unlike the request functions, the commodity arguments are raw pointers, so the
            // caller must pass pointers to native memory rather than managed strings. out_price is
            // a ref parameter written by the native call.
            if (IsWin64()) { return mdca_string_price_64(commodity_root, commodity, in_price, ref out_price); }
            else { return mdca_string_price_32(commodity_root, commodity, in_price, ref out_price); }
        }

        /// <summary>
        /// 函式：報價轉呈現字串
        /// 說明：
        /// 此為將報價轉為呈現標準格式。
        /// 給定原始報價，依其升降單位、小數位數為
        /// 依據而給予對應的呈現字串值，若指定的商
        /// 品有誤時則回應 所指定的字串值。
        /// </summary>
        public static Result mdca_price_string(IntPtr commodity_root, IntPtr commodity, double price, IntPtr io_buffer, ref int out_size)
        {
            // The caller allocates io_buffer and states its size through out_size. Both pointers
            // and the price go to the native call unchanged.
            if (IsWin64()) { return mdca_price_string_64(commodity_root, commodity, price, io_buffer, ref out_size); }
            else { return mdca_price_string_32(commodity_root, commodity, price, io_buffer, ref out_size); }
        }

        /// <summary>
        /// 函式：取得給定報價對應的 OFFSET TICK 值
        /// 說明：
        /// 取得報價 offset tick 時的合法值，此函式回應為成功時，
        /// 同時會更新 io_price 值，因此若需項查詢 offset tick
        /// 值時，可以此函是取得更新後的真正值。
        /// </summary>
        public static Result mdca_pricescale_offset(IntPtr commodity_root, IntPtr commodity, ref double io_price, int tick_offset)
        {
            if (IsWin64()) { return mdca_pricescale_offset_64(commodity_root, commodity, ref io_price, tick_offset); }
            else { return mdca_pricescale_offset_32(commodity_root, commodity, ref io_price, tick_offset); }
        }

        /// <summary>
        /// 函式：取得商品範圍的升降單位清單
        /// 說明：
        /// 若提供 commodity 或 commodity_root 中任一者不合法時，
        /// 則回應函式執行不成功，或是提供的  lower_limit_price
        /// 與 upper_limit_price 不為同一個升降單位時，亦回應不
        /// 成功。此函式會更新參考 out_count 與 out_point 的實際
        /// 值，而 out_point 的值需透過 mdca_free 函式釋放。
        /// </summary>
        public static Result mdca_pricescale_values(double lower_limit_price, double upper_limit_price, IntPtr commodity_root, IntPtr commodity, ref int out_count, ref IntPtr out_point)
        {
            // On return, out_count and out_point hold what the native call wrote. Per the summary,
            // out_point must later be passed to mdca_free.
            if (IsWin64()) { return mdca_pricescale_values_64(lower_limit_price, upper_limit_price, commodity_root, commodity, ref out_count, ref out_point); }
            else { return mdca_pricescale_values_32(lower_limit_price, upper_limit_price, commodity_root, commodity, ref out_count, ref out_point); }
        }

        /// <summary>
        /// 函式：取得與報價範圍對應的字串清單
        /// 說明：
        /// 若提供 commodity 或 commodity_root 中任一者不合法時，
        /// 則回應函式執行不成功，或是提供的  lower_limit_price
        /// 與 upper_limit_price 不為同一個升降單位時，亦回應不
        /// 成功。此函式會更新參考 out_count 與 out_strings 的實際
        /// 值，而 out_strings 的值需透過 mdca_free 函式釋放。
        /// </summary>
        public static Result mdca_pricescale_strings(double lower_limit_price, double upper_limit_price, IntPtr commodity_root, IntPtr commodity, ref int out_count, ref IntPtr out_strings)
        {
            if (IsWin64()) { return mdca_pricescale_strings_64(lower_limit_price, upper_limit_price, commodity_root, commodity, ref out_count, ref out_strings); }
            else { return mdca_pricescale_strings_32(lower_limit_price, upper_limit_price, commodity_root, commodity, ref out_count, ref out_strings); }
        }
        
        /// <summary>
        /// 函式：取得報價的升降單位
        /// 說明：
        /// 若提供 commodity 或 commodity_root 中任一者不合法時，
        /// 則回應函式執行不成功，此時除了可以確認此價格不合法
        /// 只可使用 mdca_type(price) 的方式來判斷之外，並無其他
        /// 方式可確認目前的商品狀態是否正確。
        /// </summary>
        public static Result mdca_pricescale_detail(IntPtr commodity_root, IntPtr commodity, double price, ref double out_integer, ref int out_numerator, ref int out_denominator, ref int out_decimal_place)
        {
            // All four outputs are ref parameters filled by the native call. The returned Result
            // tells whether their values can be used.
            if (IsWin64()) { return mdca_pricescale_detail_64(commodity_root, commodity, price, ref out_integer, ref out_numerator, ref out_denominator, ref out_decimal_place); }
            else { return mdca_pricescale_detail_32(commodity_root, commodity, price, ref out_integer, ref out_numerator, ref out_denominator, ref out_decimal_place); }
        }

        /// <summary>
        /// 函式：釋放指定的指標物件
        /// </summary>
        public static void mdca_free(IntPtr point)
        {
            if (IsWin64()) { mdca_free_64(point); }
            else { mdca_free_32(point); }
        }
        
    }
}
