/*
 * Defines the commodity enums and the managed classes that a commodity query result is turned
 * into. CommodityResponse reads the native response header, then walks its three native arrays
 * (exchanges, commodity roots, commodities). It steps a 64-bit address by Marshal.SizeOf of each
 * element structure and builds an Exchange, CommodityRoot or Commodity from each element. Each
 * element class copies fields out of its native structure and decodes name bytes as UTF-8 after
 * cutting them at the first zero. Commodity also keeps its own unmanaged copy of the native bytes
 * in ptr_, which its finalizer releases.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace MdcCSApi
{
    /// <summary>
    /// 商品類型
    /// </summary>
    public enum CommodityCategory
    {
        /// <summary>
        /// Values group by their high hex digit: 0x1_ is index, 0x2_ stock, 0x3_ futures and 0x4_
        /// options. Unknow is 0.
        /// </summary>
        Unknow = 0,
        // 指數
        Index = 0x10,
        // 股票
        Stock = 0x20,
        // 認購權證
        StockWarrant = 0x21,
        // 期貨
        CommodityFuture = 0x30,
        // 指數期貨
        IndexFuture = 0x31,
        // 股票期貨
        StockFuture = 0x32,
        // 利率期貨
        InterestRateFuture = 0x33,
        // 票債期貨
        BondFuture = 0x34,
        // 匯率期貨
        CurrFuture = 0x35,
        // 選擇權
        IndexOption = 0x40,
        // 股票選擇權
        StockOption = 0x41,
        // 期貨選擇權
        FutureOption = 0x42,
        // 匯率選擇權
        CurrOption = 0x44,
    }

    /// <summary>
    /// The bits form three groups, each with its own mask. The option side is in the low four bits,
    /// the future kind in the next four, and the contract kind in the four after that. Example:
    /// Option_Call | Contract_Nearest is 0x101, and value &amp; Option_MASK then gives 0x1 for the
    /// option part.
    /// </summary>
    [Flags]
    /// <summary>
    ///  商品類型說明符
    /// </summary>
    public enum CommodityCategoryCondition : int
    {
        None = 0,
        Option_Call = 1 << 0,
        Option_Put   = 1 << 1,
        Option_MASK = 0x0F,
        Future_Spread = 1 << 4,
        Future_MASK = 0xF0,
        Contract_Nearest = 1 << 8,
        Contract_Odd = 1 << 9,
        Contract_Season = 1 << 10,
        Contract_MASK = 0xF00,
    }
     
    /// <summary>
    /// 除權息指示
    /// </summary>
    public enum Condition
    {
        None = 0,
        Dividend = 1,
        Continuous = 2,
    }

    /// <summary>
    /// 商品訊息
    /// </summary>
    [Serializable]
    public class Commodity
    {
        /// <summary>
        /// 交易所簡稱
        /// </summary>
        public string ExchangeAbbr;
        /// <summary>
        /// 商品代號
        /// </summary>
        public string Code;
        /// <summary>
        /// 商品名稱
        /// </summary>
        public string Name;
        /// <summary>
        /// 商品類別
        /// </summary>
        public string CommRootAbbr;
        /// <summary>
        /// 交割年月
        /// </summary>
        public int DeliveryYM;
        /// <summary>
        /// 原始契約日
        /// </summary>
        public DateTime OrgContractDate;
        /// <summary>
        /// 創建日期
        /// </summary>
        public DateTime CreateDate;
        /// <summary>
        /// 結算日期
        /// </summary>
        public DateTime SettlementDate;
        /// <summary>
        /// 通知日期 1
        /// </summary>
        public DateTime NoticeDate1;
        /// <summary>
        /// 通知日期 2
        /// </summary>
        public DateTime NoticeDate2;
        /// <summary>
        /// 到期日期
        /// </summary>
        public DateTime ExpireDate;
        /// <summary>
        /// 最後交易日
        /// </summary>
        public DateTime LastTradingday;
        /// <summary>
        /// 商品類型
        /// </summary>
        public CommodityCategory Category;
        /// <summary>
        /// 每口單位
        /// </summary>
        public int BoardLot;
        /// <summary>
        /// 緩衝區; a serialized copy does not share it, so only this object frees it
        /// </summary>
        [NonSerialized]
        internal IntPtr ptr_;
        /// <summary>
        /// 履約價
        /// </summary>
        public double StrikePrice  { get; internal set; }
        /// <summary>
        /// 商品類型說明符
        /// </summary>
        public CommodityCategoryCondition CategoryCondition  { get; internal set; }
        /// <summary>
        /// 建構子
        /// </summary>
        public Commodity() { }
        /// <summary>
        /// 解構子――將緩衝區還給系統
        /// </summary>
        ~Commodity()
        {
            // ptr_ is IntPtr.Zero when the public constructor was used without Setup, and
            // FreeHGlobal does nothing for a zero pointer.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr_);
        }

        /// <summary>
        /// CommodityResponse calls this for each element of the native commodity array.
        /// </summary>
        internal Commodity(IntPtr pCommodity)
        {
            Setup(pCommodity);
        }

        internal void Setup(IntPtr pCommodity)
        {                      
            // The native structure's bytes are copied into a newly allocated block of the same
            // size before any field is read. The managed fields below are still read from the
            // caller's pointer, not from this copy.
            ptr_ = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Mdcs_Commodity)));
            ApiEntry.CopyMemory(ptr_, pCommodity, (uint)Marshal.SizeOf(typeof(Mdcs_Commodity)));
            var m_Commodity = (Mdcs_Commodity)Marshal.PtrToStructure(pCommodity, typeof(Mdcs_Commodity));
            this.ExchangeAbbr = m_Commodity.ExchangeAbbr;
            this.Code = m_Commodity.Code;
            // Name is a byte field in the native structure. It becomes a UTF-8 string cut at the
            // first zero byte.
            this.Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(m_Commodity.Name));
            this.CommRootAbbr = m_Commodity.CommRootAbbr;
            this.DeliveryYM = m_Commodity.DeliveryYM;
            // Each packed date of zero becomes DateTime.MinValue rather than null, so an unset
            // date can be detected only by comparing it with MinValue.
            this.OrgContractDate = ApiEntry.YYYYMMDDtoDate(m_Commodity.OrgContractDate);
            this.CreateDate = ApiEntry.YYYYMMDDtoDate(m_Commodity.CreateDate);
            this.SettlementDate = ApiEntry.YYYYMMDDtoDate(m_Commodity.SettlementDate);
            this.NoticeDate1 = ApiEntry.YYYYMMDDtoDate(m_Commodity.NoticeDate1);
            this.NoticeDate2 = ApiEntry.YYYYMMDDtoDate(m_Commodity.NoticeDate2);
            this.ExpireDate = ApiEntry.YYYYMMDDtoDate(m_Commodity.ExpireDate);
            this.LastTradingday = ApiEntry.YYYYMMDDtoDate(m_Commodity.LastTradingday);
            this.Category = m_Commodity.Category;
            this.BoardLot = m_Commodity.BoardLot;
            this.StrikePrice = m_Commodity.StrikePrice;
            this.CategoryCondition = m_Commodity.CategoryCondition;
        }

        public override string ToString()
        {
            // Joins exchange, code and name with commas; values A, B and N give "A,B,N". A null
            // field prints as empty text.
            return string.Format("{0},{1},{2}", ExchangeAbbr, Code, Name); 
        }
    }

    /// <summary>
    /// 交易所訊息
    /// </summary>
    public class Exchange
    {
        public string Abbr;
        public string Name;
        public ExchOrderType OrderType;

        /// <summary>
        /// Reads one Mdcs_Exchange element. The pointer is used only during construction.
        /// </summary>
        internal Exchange(IntPtr pExchange)
        {
            var m_Exchange = (Mdcs_Exchange)Marshal.PtrToStructure(pExchange, typeof(Mdcs_Exchange));
            this.Abbr = m_Exchange.Abbr;
            this.Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(m_Exchange.Name));
            this.OrderType = m_Exchange.OrderType;
        }
    }

    /// <summary>
    /// 商品類別訊息
    /// </summary>
    public class CommodityRoot
    {
        public string ExchangeAbbr;
        public string Abbr;
        public string Name;
        public string TargetExchCode;
        public string TargetCommCode;
        public double ContractMultiplier;
        public string Currency;
        public double Fee;
        public double TransactionTax;
        public int BoardLot;
        public CommodityCategory Category;
        public short Utc;

        /// <summary>
        /// Follows the same pattern for one commodity root element. Only Name needs decoding; the
        /// other fields are copied as marshaled.
        /// </summary>
        internal CommodityRoot(IntPtr pCommodityRoot)
        {
            var m_CommodityRoot = (Mdcs_CommodityRoot)Marshal.PtrToStructure(pCommodityRoot, typeof(Mdcs_CommodityRoot));
            this.ExchangeAbbr = m_CommodityRoot.ExchangeAbbr;
            this.Abbr = m_CommodityRoot.Abbr;
            this.Name = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(m_CommodityRoot.Name));
            this.TargetExchCode = m_CommodityRoot.TargetExchCode;
            this.TargetCommCode = m_CommodityRoot.TargetCommCode;
            this.ContractMultiplier = m_CommodityRoot.ContractMultiplier;
            this.Currency = m_CommodityRoot.Currency;
            this.Fee = m_CommodityRoot.Fee;
            this.TransactionTax = m_CommodityRoot.TransactionTax;
            this.BoardLot = m_CommodityRoot.BoardLot;
            this.Category = m_CommodityRoot.Category;
            this.Utc = m_CommodityRoot.Utc;
        }
    }

    /// <summary>
    /// 商品查詢資訊回應
    /// </summary>
    public class CommodityResponse
    {
        internal CommodityResponse(IntPtr CommodityResponse)
        {
            // The header holds the error code, an optional message pointer, and a count plus a
            // base pointer for each of the three arrays.
            var m_CommodityResponse = (Mdcs_CommodityResponse)Marshal.PtrToStructure(CommodityResponse, typeof(Mdcs_CommodityResponse));
            this.ErrorCode = m_CommodityResponse.ErrorCode;
            // ErrorMessage stays null when the native side passes a null pointer.
            if (m_CommodityResponse.ErrorMessage != IntPtr.Zero)
            {
                this.ErrorMessage = Marshal.PtrToStringAnsi(m_CommodityResponse.ErrorMessage);
            }

            // Example: with ExchangeCount 3 and an element size s, elements are read at base, base
            // + s and base + 2s. A count of 0 gives an empty array, and the base pointer is never
            // read.
            var exchanges = new Exchange[m_CommodityResponse.ExchangeCount];
            // ToInt64 lets the same address arithmetic work in both 32-bit and 64-bit processes.
            var ifx = m_CommodityResponse.Exchange.ToInt64();
            var isize= Marshal.SizeOf(typeof(Mdcs_Exchange));
            for (int ix = 0; ix < m_CommodityResponse.ExchangeCount; ++ix)
            {
                exchanges[ix] = new Exchange(new IntPtr(ifx));
                ifx += isize;
            }
            this.Exchanges = exchanges;

            // The roots and the commodities are walked the same way, each with its own element
            // size. Each native array must therefore hold contiguous structures of exactly that
            // marshaled size.
            var commodityRoots = new CommodityRoot[m_CommodityResponse.CommodityRootCount];
            ifx = m_CommodityResponse.CommodityRoot.ToInt64();
            isize = Marshal.SizeOf(typeof(Mdcs_CommodityRoot));
            for (int ix = 0; ix < m_CommodityResponse.CommodityRootCount; ++ix)
            {
                commodityRoots[ix] = new CommodityRoot(new IntPtr(ifx));
                ifx += isize;
            }
            this.CommodityRoots = commodityRoots;

            var commoditys = new Commodity[m_CommodityResponse.CommodityCount];
            ifx = m_CommodityResponse.Commodity.ToInt64();
            isize = Marshal.SizeOf(typeof(Mdcs_Commodity));
            for (int ix = 0; ix < m_CommodityResponse.CommodityCount; ++ix)
            {
                // Each Commodity allocates its own unmanaged copy, so a response with many
                // commodities holds that many blocks until their finalizers run.
                commoditys[ix] = new Commodity(new IntPtr(ifx));
                ifx += isize;
            }
            this.Commoditys = commoditys;
        }

        /// <summary>
        ///  errcode
        /// </summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// errmsg
        /// </summary>
        public string ErrorMessage { get; private set; }
        /// <summary>
        /// 交易所資訊陣列
        /// </summary>
        public Exchange[] Exchanges { get; private set; }
        /// <summary>
        ///  商品類別
        /// </summary>
        public CommodityRoot[] CommodityRoots { get; private set; }
        /// <summary>
        /// 商品資訊陣列
        /// </summary>
        public Commodity[] Commoditys { get; private set; }

    }
}
