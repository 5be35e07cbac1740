/*
 * Runs an Excel RTD server that streams deal quotes from a market-data session into worksheet
 * cells. ServerStart checks an expiry date from config.dat, opens a MySession with the file's
 * first two lines and blocks until the connection callback signals success or failure. ConnectData
 * registers each cell's topic and groups topics by commodity, so a commodity is subscribed only on
 * its first cell. The quotation callback walks those groups and pushes the requested field into
 * each topic. ordered_products is shared between Excel's calls and the session callbacks, and
 * every access to it takes a lock on the list.
 */
using ExcelDna.Integration.Rtd;
using System.IO;
using System;
using System.Collections.Generic;
using System.Threading;

namespace BelteRia
{
    public delegate void delegate_OnConnectionState(MdcCSApi.ConnectionState state, string description);
    public delegate void delegate_OnQuotationChange(MdcCSApi.Mdcs_Quotation Quotation, MdcCSApi.QuotationState State);
    /// <summary>
    /// Excel reaches this class through the ProgID BelteRia.rtd_server that Beldezo.RTD passes.
    /// </summary>
    public class rtd_server : ExcelRtdServer
    {
        MySession sess;
        List<ExcelRtdServer.Topic> topics = new List<ExcelRtdServer.Topic>();
        /// <summary>
        /// Holds one product per commodity name, in subscription order, and is searched linearly by
        /// ConnectData and the quote callback.
        /// </summary>
        List<product> ordered_products = new List<product>();
        /// <summary>
        /// Holds the last terminal state reported by the session; ServerStart reads it once
        /// start_done is signalled.
        /// </summary>
        MdcCSApi.ConnectionState _state;
        /// <summary>
        /// Holds the topic of an UpdateTime cell, which shows when the latest quote arrived; a
        /// later UpdateTime cell replaces it.
        /// </summary>
        ExcelRtdServer.Topic topic_update_time;
        /// <summary>
        /// Static: ServerStart blocks on it until a connection callback reports Complete or a failure.
        /// </summary>
        static AutoResetEvent start_done = new AutoResetEvent(false);

        /// <summary>
        /// Set when the authorisation date is more than three days old, after which every
        /// ConnectData returns a message instead of data.
        /// </summary>
        bool isExpired = false;

        public rtd_server()
        {

        }
        protected override bool ServerStart()
        {
            this.WriteLog("====== ++ ServerStart() ======");

            try
            {
                var dat = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.dat"));
                
                // With fewer than three lines the date check is skipped and the server counts as
                // unexpired.
                if (dat.Length >= 3)
                {
                    // The hex value goes through a fixed multiply and modulo, and the first eight
                    // decimal digits of the result are read as year, month and day. A result
                    // shorter than eight digits, or an impossible date, throws and fails the start
                    // through the catch.
                    var hex_date = Convert.ToUInt64(dat[2], 16);
                    var decoded_date = (hex_date * 3513180409) % 4000000000;

                    int authYear = int.Parse(decoded_date.ToString().Substring(0, 4));
                    int authMonth = int.Parse(decoded_date.ToString().Substring(4, 2));
                    int authDay = int.Parse(decoded_date.ToString().Substring(6, 2));

                    var authDate = new DateTime(authYear, authMonth, authDay);

                    // Days counts whole days, so expiry needs four full days. An authDate of the
                    // 1st, checked at noon on the 5th, gives 4 and expires; checked at noon on the
                    // 4th, it gives 3 and does not.
                    var delta = DateTime.Now - authDate ;
                    if (delta.Days > 3)
                    {
                        isExpired = true;
                    }

                }


                // An expired server still reports a successful start, so Excel loads it and
                // ConnectData can show the expiry message in each cell.
                if (!isExpired)
                {
                    this.sess = new MySession(this);
                    // A close of an earlier server in this process leaves the static event set.
                    start_done.Reset();
                    // The MDC_DOMAIN environment variable overrides the built-in host and port.
                    this.sess.Start(Environment.GetEnvironmentVariable("MDC_DOMAIN") ?? "203.0.113.10:443", dat[0], dat[1]);


                    // Waits with no timeout; start does not return until the session reports Complete
                    // or a failure.
                    start_done.WaitOne();

                    // Any non-Complete state closes the session and returns false, so Excel does
                    // not use this server.
                    if (this._state != MdcCSApi.ConnectionState.Complete)
                    {
                        this.WriteLog(string.Format("session start fail w/{0}", this._state));
                        this.sess.Close();
                        this.WriteLog("-- ServerStart() fail");
                        return false;
                    }
                }

                this.WriteLog("-- ServerStart() success");
                return true;
            }
            catch(Exception e)
            {
                // Any exception raised during start ends here, not only a failed config read.
                this.WriteLog(string.Format("read coofig.dat fail w/{0}", e.ToString()));
                this.WriteLog("-- ServerStart() fail");
                return false;
            }
        }

        protected override object ConnectData(ExcelRtdServer.Topic topic, IList<string> topicInfo, ref bool newValues)
        {
            // topicInfo holds the three Beldezo.RTD arguments: exchange, commodity and field.
            this.WriteLog(string.Format("++ ConnectData(), topicId:{0}, commodity:{1}", topic.TopicId, topicInfo[1]));
            this.topics.Add(topic);

            if (isExpired)
            {
                return "使用期限已逾期";
            }


            string excg = topicInfo[0];
            string comm = topicInfo[1];
            string type = topicInfo[2];
            // Two exchange values skip subscription entirely. UpdateTime marks this topic as the
            // quote-time display, and Version returns a fixed string.
            if ( excg == "UpdateTime" )
            {
                this.topic_update_time = topic;
                return "Registered OnQuotationChange";
            }
            else if( excg == "Version")
            {
                return "BeldezoRTD v1.2 release@2017_01_18";
            }

            // 是否可以在 list 裡面找到這個商品
            bool has_product = false;
            // Products are matched by commodity name alone; the feed thread reads the same lists.
            lock (this.ordered_products)
            foreach (product prod in this.ordered_products)
            {
                // An already-ordered commodity just gains this topic and its field name; the
                // returned message stays in the cell until the next quote for that commodity
                // arrives.
                if(prod.comm == comm)
                {
                    has_product = true;
                    prod.add_sub(topic, type);
                    return string.Format("商品已訂閱, 新增訂閱類 {0}", type);
                }
            }
            // A new commodity is subscribed for deal quotes on its exchange before its product is
            // added, and the returned message shows until the first quote.
            if(!has_product)
            {
                // 訂閱商品
                this.sess.QuotationSubscribe(excg, new string[] { comm }, MdcCSApi.QuotationType.Deal);
                // 加到 list
                lock (this.ordered_products) { this.ordered_products.Add(new product(excg, comm, topic, type)); }
                return string.Format("新增訂閱商品 {0}, 類別 {1}", comm, type);
            }

            this.WriteLog("-- ConnectData()");
            return "nO";
        }

        /// <summary>
        /// The topic leaves the topic list and its product's dictionary; the commodity stays
        /// subscribed, so a later cell of it joins the existing product.
        /// </summary>
        protected override void DisconnectData(ExcelRtdServer.Topic topic)
        {
            this.topics.Remove(topic);
            lock (this.ordered_products)
            foreach (product prod in this.ordered_products)
            {
                // Remove does nothing on products that lack the topic, so trying every product is
                // enough to detach it.
                prod.dict_topic_type.Remove(topic);
            }
        }
        protected override void ServerTerminate()
        {
            this.WriteLog("++ ServerTerminate()");
            this.WriteLog("++ Close Session");
            // sess is null when the server started expired or failed before the session was
            // created.
            if (this.sess != null)
            {
                this.sess.Close();
            }
            this.WriteLog("-- Close Session");
            this.WriteLog("-- ServerTerminate()");
        }
        public void delegate_OnConnectionState(MdcCSApi.ConnectionState state, string description)
        {
            // Logoning is an intermediate state, so ServerStart keeps waiting.
            if (state == MdcCSApi.ConnectionState.Logoning)
                return;

            // Complete, and every state ordered at or after LogonFail, record the state and
            // release ServerStart. Any other state is ignored, so the wait continues.
            if (state == MdcCSApi.ConnectionState.Complete)
            {
                this._state = state;
                start_done.Set();
                return;
            }

            else if (state >= MdcCSApi.ConnectionState.LogonFail)
            {
                //set status
                this._state = state;
                // release lock
                start_done.Set();
            }
        }
        public void delegate_OnQuotationChange(MdcCSApi.Mdcs_Quotation Quotation, MdcCSApi.QuotationState State)
        {
            // The UpdateTime cell gets the local arrival time of any commodity's quote, to
            // milliseconds, for example "update@ 09:15:02.347".
            if (this.topic_update_time != null)
            {
                this.topic_update_time.UpdateValue("update@ " + DateTime.Now.ToString("HH:mm:ss.fff"));
            }
            // Iterating under the lock stops ConnectData or DisconnectData from changing the list
            // or a product's dictionary mid-loop, which would make the enumeration throw.
            lock (this.ordered_products)
            foreach (product prod in this.ordered_products)
            {
                if (prod.comm == Quotation.Commodity)
                {
                    // Each topic receives the Deal field named by its type string, converted with
                    // ToString. Names match case-sensitively, so "lastprice" falls through to NA
                    // Type.
                    foreach (KeyValuePair<ExcelRtdServer.Topic, string> topic_type in prod.dict_topic_type)
                    {
                        if (topic_type.Value == "Date")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.Date.ToString());
                        }
                        else if (topic_type.Value == "Time")
                        {
							topic_type.Key.UpdateValue(string.Format("{0}", Quotation.Deal.Time));
						}
                        else if (topic_type.Value == "LastPrice")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.LastPrice.ToString());
                        }
                        else if (topic_type.Value == "OpenPrice")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.OpenPrice.ToString());
                        }
                        else if (topic_type.Value == "Amount")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.Amount.ToString());
                        }
                        else if (topic_type.Value == "TotalAmount")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.TotalAmount.ToString());
                        }
                        else if (topic_type.Value == "HighestPrice")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.HighestPrice.ToString());
                        }
                        else if (topic_type.Value == "LowestPrice")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.LowestPrice.ToString());
                        }
                        else if (topic_type.Value == "Volume")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.Volume.ToString());
                        }
                        else if (topic_type.Value == "TotalVolume")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.TotalVolume.ToString());
                        }
                        else if (topic_type.Value == "OpenInterest")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.OpenInterest.ToString());
                        }
                        else if (topic_type.Value == "OutStandingVolume")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.OutStandingVolume.ToString());
                        }
                        else if (topic_type.Value == "PriceInDepth")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.PriceInDepth.ToString());
                        }
                        else if (topic_type.Value == "BidPrice")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.BidPrice.ToString());
                        }
                        else if (topic_type.Value == "AskPrice")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.AskPrice.ToString());
                        }
                        else if (topic_type.Value == "BidVolume")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.BidVolume.ToString());
                        }
                        else if (topic_type.Value == "AskVolume")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.AskVolume.ToString());
                        }
                        else if (topic_type.Value == "TradeCondition")
                        {
                            topic_type.Key.UpdateValue(Quotation.Deal.TradeCondition.ToString());
                        }
                        else
                        {
                            topic_type.Key.UpdateValue("NA Type");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Appends a timestamped line to dna_user_log.log in the add-in's base directory, with the
        /// hour written without a leading zero. Errors from the append are swallowed, so logging
        /// cannot fail a server call.
        /// </summary>
        void WriteLog(string str)
        {
             string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dna_user_log.log");
            try
            {
                File.AppendAllText(path, string.Format("{0} - {1}" + "\r\n" , DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"), str));
            }
            catch
            {

            }
        }
    }
}
