/*
 * Adapts the market-data session to an rtd_server. The base session is built with two true flags,
 * and each connection-state or quotation event is forwarded unchanged to the owning server's
 * matching handler.
 */
namespace BelteRia
{
    class MySession : MdcCSApi.MdcSession
    {
        rtd_server _caller;
        public MySession(rtd_server caller)
            : base(true, true)
        {
            this._caller = caller;
        }
        protected override void OnConnectionState(MdcCSApi.ConnectionState state, string description)
        {
            _caller.delegate_OnConnectionState(state, description);
        }

        protected override void OnQuotationChange(MdcCSApi.Mdcs_Quotation Quotation, MdcCSApi.QuotationState State)
        {
            _caller.delegate_OnQuotationChange(Quotation, State);
        }

    }
}
