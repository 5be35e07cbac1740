namespace MdcCSApi
{
    /// <summary>
    /// One connection to the MDC server. The native callbacks reach the two protected virtuals;
    /// the listener keeps its delegates referenced for as long as the session lives.
    /// </summary>
    public class MdcSession
    {
        internal ApiEntry.mdca_listener listener;
        bool auto_reconnect_;
        bool keep_subscribe_;

        /// <summary>
        /// Native handle of the connection, set by Manager; 0 when not registered.
        /// </summary>
        public int Handle { get; internal set; }

        public MdcSession(bool auto_reconnect, bool keep_subscribe)
        {
            auto_reconnect_ = auto_reconnect;
            keep_subscribe_ = keep_subscribe;
            listener.connection_state = (handle, state, description) => OnConnectionState(state, description);
            listener.quotation_change = (handle, cpQuotation, state) => OnQuotationChange(new Mdcs_Quotation(cpQuotation), state);
        }

        public void Start(string domain, string id, string password)
        {
            Manager.Global.Initial();
            Manager.Global.CreateConnection(this, auto_reconnect_, keep_subscribe_);
            ApiEntry.mdca_connection_start(Handle, domain, id, password);
        }

        public void QuotationSubscribe(string exchange, string[] commodities, QuotationType type)
        {
            ApiEntry.mdca_quotation_subscribe(Handle, exchange, string.Join(",", commodities), type);
        }

        public void Close()
        {
            ApiEntry.mdca_connection_close(Handle);
            Manager.Global.FreeConnection(this);
        }

        protected virtual void OnConnectionState(ConnectionState state, string description) { }

        protected virtual void OnQuotationChange(Mdcs_Quotation Quotation, QuotationState State) { }
    }
}
