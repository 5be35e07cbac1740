/*
 * Holds process-wide state in Manager.Global. Initial checks the DLL version and compatibility,
 * throwing on failure, and then initialises the library. Connections maps native handles to
 * sessions under a lock, and the finalizer terminates the library.
 */
using System;
using System.Collections.Generic;

namespace MdcCSApi
{
    class Manager
    {
        public static Manager Global = new Manager();

        public bool IsInitial = false;
        public Dictionary<Int32, MdcSession> Connections = new Dictionary<Int32, MdcSession>();

        public Manager() { }
        ~Manager() { ApiEntry.mdca_terminal(); }

        public void Initial()
        {
            if (IsInitial) { return; }
            ApiEntry.IsVersionEqual(true);
            if (!ApiEntry.IsCompatibility()) throw new System.NotSupportedException("此版本 MdcCSApi 與 libMDCApi##.dll 不相容");
            // Only a true result sets IsInitial, so after a failure a later call to Initial tries
            // again.
            IsInitial = ApiEntry.mdca_initial();            
        }

        public bool CreateConnection(MdcSession conn, bool auto_reconnect, bool keep_subscribe)
        {
            var handle = ApiEntry.mdca_connection_create(conn.listener, auto_reconnect, keep_subscribe);
            if (handle == 0) { return false; }
            conn.Handle = handle;
            // Dictionary.Add throws if that handle is already registered.
            lock (Connections) { Connections.Add(handle, conn); }
            return true;
        }

        public void FreeConnection(MdcSession conn)
        {
            if (conn.Handle > 0)
            {
                lock (Connections) { Connections.Remove(conn.Handle); conn.Handle = 0; }

            }
        }
    }
}
