/*
 * Wraps the native market data API CSolsaRio for the quote layer. The constructor builds a log
 * folder for the account and the day and creates the RenreFenMdSpi_Impl bridge. It wires the
 * bridge's connect and disconnect events to this object, then calls ConnectInit, which picks an
 * adapter name from SysType, registers the bridge and a front or FENS address, and calls Init.
 * Login, subscribe and cancel requests convert the app's models into native fields and return the
 * native result, or -1 once api is null. Native callbacks arrive on the bridge, which converts
 * them and calls the internal ...Func methods that raise this object's public events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using SolsaRio;
using CLRHSInsTraderApi;
using Prironor.Api.HQAPI.Api;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Api.HQAPI.Impl
{
    /// <summary>
    /// 恒生行情API实现加载
    /// </summary>
    public class QuoteApiRenreFenImpl : QuoteApi
    {
        /// <summary>
        /// Null after Release; every request goes through ?. with ?? -1, so each request returns -1
        /// from then on.
        /// </summary>
        private CSolsaRio api;
        /// <summary>
        /// Created once in the constructor and registered with the api that ConnectInit builds; it
        /// keeps a reference back to this object so it can deliver results.
        /// </summary>
        private RenreFenMdSpi_Impl spi;
        string appRoamingPath;
        /// <summary>
        /// 网关信息
        /// </summary>
        private ServerConfig _Config;
        /// <summary>
        /// The last disconnect reason and its text are kept between disconnects; ErrorInfo is
        /// replaced only when the reason is nonzero.
        /// </summary>
        int ErrorNo;
        string ErrorInfo;
        public QuoteApiRenreFenImpl(UserBase user, ServerConfig config) : base(config)
        {
            User = user;

            // AppName is the last folder of the working directory: for a directory ending in
            // \apps\Quote, LastIndexOf finds the last backslash and Substring returns Quote. With
            // no backslash, start is -1 and the whole path is used.
            string BasePath = Environment.CurrentDirectory;
            int start = BasePath.LastIndexOf("\\"); int end = BasePath.Length;
            string AppName = BasePath.Substring(start + 1, end - start - 1);
            // Gives <ApplicationData>\MT\<AppName>\Log\<AccountID>\Md-<yyyyMMdd>\ with a trailing
            // backslash, so each account gets a separate folder for each day an instance is built;
            // ConnectInit creates the folder if it is missing and hands it to CSolsaRio.
            appRoamingPath = string.Format("{0}\\MT\\{1}\\Log\\{2}\\Md-{3}\\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName, user.AccountID, DateTime.Now.ToString("yyyyMMdd"));


            this._Config = config;
            spi = new RenreFenMdSpi_Impl(this);
            // The handlers are attached before ConnectInit so that a connect callback raised once
            // Init starts reaches Connected.
            spi.OnMDFrontConnected -= Connected;
            spi.OnMDFrontConnected += Connected;
            spi.OnMDFrontDisconnected -= Disconnected;
            spi.OnMDFrontDisconnected += Disconnected;
            ConnectInit();
        }

        /// <summary>
        /// Picks the adapter by SysType, creates CSolsaRio with the log folder, registers the
        /// bridge, the address and the config fields, and then returns the value of Init. Several
        /// SysType values share one adapter name; a SysType matched by no branch leaves adaptername
        /// as it was initialized, and it is passed on unchanged.
        /// </summary>
        unsafe int ConnectInit()
        {
            string adaptername = "";
            // Init takes a pointer to extra parameters; this array is empty, and fixed on an empty
            // array yields a null pointer.
            byte[] apiParam = new byte[0];


            if (this._Config.SysType == SystemType.HSFutuMdApi)
            {
                adaptername = "adpt_HSFutuMdApi";                
            }
            else if (this._Config.SysType == SystemType.HSOptMdApi)
            {
                adaptername = "adpt_HSOptMdApi";                
            }
            else if (this._Config.SysType == SystemType.HSMdApiCTP)
            {
                adaptername = "adpt_CTPMdApi";                
            }
            else if (this._Config.SysType == SystemType.HSMdApiCTP2Mini)
            {
                adaptername = "adpt_CTP2miniMdApi";                
            }
            else if (this._Config.SysType == SystemType.HSMdAPi2 || this._Config.SysType == SystemType.HSMd || this._Config.SysType == SystemType.HSMdApiV3)
            {
                adaptername = "adpt_HSMdApi";                
            }
            else if (this._Config.SysType == SystemType.HSUApiHKMd || this._Config.SysType == SystemType.HSUApiUSMd || this._Config.SysType == SystemType.HSUApiLMEMd)
            {
                adaptername = "adpt_HSUApiMdApi";
            }
            else if (this._Config.SysType == SystemType.HSMdApiTRZ || this._Config.SysType == SystemType.HSMdApiRZQQ || this._Config.SysType == SystemType.HSMdApiKSD)
            {
                adaptername = "adpt_HSNSQApi";
            }
            // This is a plain if and not an else-if, so it sets the name whenever SysType is KSGMd
            // and overrides any earlier choice.
            if (this._Config.SysType == SystemType.KSGMd)
            {
                adaptername = "adpt_KSGMdApi";
            }
            if (!Directory.Exists(appRoamingPath)) { Directory.CreateDirectory(appRoamingPath); }
            api = new CSolsaRio(adaptername, this.appRoamingPath);
            if (api != null)
            {
                api.RegisterSpi(this.spi);

                // In FENS mode, the configured IP and the account ID are registered in place of a
                // front address.
                if (_Config.RegisterType == RegisterType.FensServer)
                {
                    api.RegisterFensServer(_Config.IP, User.AccountID);
                }
                else
                {
                    string ip = _Config.IP;
                    if (this._Config.SysType == SystemType.HSMdAPi2 || this._Config.SysType == SystemType.HSMd || this._Config.SysType == SystemType.HSMdApiV3)
                    {
                        if (ip.IndexOf("://") < 0)
                            ip = "tcp://" + _Config.IP;
                    }

                    api.RegisterFront(ip);
                }

                CSHSInsConfigField cfg = new CSHSInsConfigField();
                // The ?? "" means each config string passed to the native side is non-null; the
                // four optional values below are read by name from the server's parameter list.
                cfg.ConfigPath = _Config.ConfigPath ?? "";
                cfg.LicenseFile = _Config.LicenseFile ?? "";
                cfg.LicenseNo = _Config.LicenseNo ?? "";

                cfg.SafeLevel = _Config.GetParams("SafeLevel") ?? "";
                cfg.CommPwd = _Config.GetParams("CommPwd") ?? "";
                cfg.CertFile = _Config.GetParams("CertFile") ?? "";
                cfg.CertPwd = _Config.GetParams("CertPwd") ?? "";

                // The pointer is valid only inside the fixed block, so Init is called and returned
                // from inside it.
                fixed (byte* apiParam_p = apiParam)
                {
                    return api.Init(cfg, apiParam_p);
                }
            }
            return -1;
        }

        /// <summary>
        /// A second call finds api null and only resets the status; the result is always 0.
        /// </summary>
        public override int Release()
        {
            if (this.api != null)
                this.api.ReleaseApi();
            this.api = null;
            connectInfo.Status = ApiStatus.Disconnect;
            return 0;
        }

        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// Runs from the bridge's OnMDFrontConnected; it sets the status before raising OnConnected
        /// with the owning user attached.
        /// </summary>
        void Connected()
        {
            connectInfo.Status = ApiStatus.Connected;
            NLogger.LogSysInfo("MdApi::OnFrontConnected", "MdApi");
            if (this.OnConnected != null)
            {
                this.OnConnected(new ConnectStatus()
                {
                    api = this,
                    User = this.User,
                    ApiStatus = ApiStatus.Connected,
                    SysEffect = ConstDefine.SystemEffect.QuoteDetail
                });
            }
        }

        /// <summary>
        /// Builds the message as reason:text. A nonzero reason looks up its text on api, which
        /// gives null after Release. A zero reason keeps the text from the previous disconnect, so
        /// 0 after an earlier failure gives 0:&lt;old text&gt;.
        /// </summary>
        void Disconnected(int err)
        {

            connectInfo.Status = ApiStatus.Disconnect;
            this.ErrorNo = err;
            if (err != 0)
            {
                this.ErrorInfo = api?.GetApiErrorMsg(err);                             
            }
            string strStatus = string.Format("{0}:{1}", ErrorNo, ErrorInfo);
            NLogger.LogSysInfo("MdApi::OnFrontDisconnected," + strStatus, "MdApi");
            if (this.OnDisconnected != null)
            {                
                this.OnDisconnected(new ConnectStatus()
                {
                    api = this,
                    User = this.User,
                    ApiStatus = ApiStatus.Disconnect,
                    SysEffect = ConstDefine.SystemEffect.QuoteDetail,
                     Message=strStatus
                });
            }
        }

        /// <summary>
        ///会话连接
        /// </summary>
        /// <returns></returns>
        public override int ReqLogin()
        {
            // Credentials from the server config win when both User and Password are set;
            // otherwise the account's broker, ID, decrypted password and entrust way are used.
            // With neither, the request is sent with its fields unset. The request ID is 0, and
            // the answer comes back through OnRspLogin.
            CSHSInsReqOperLoginField req = new CSHSInsReqOperLoginField();
            if (this._Config.User != null && this._Config.Password != null)
            {
                req.OperatorID = this._Config.User;
                req.Password =this._Config.Password;
            }
            else if (this.User != null)
            {
                req.BrokerID = this.User.BrokerID;
                req.OperatorID = this.User.AccountID;                
                req.Password = this.User.Password.Decrypt();
                req.UserApplicationInfo = this.User.OpEntrustWay.ToString();
            }
            return api?.ReqOperLogin(req,0)?? -1;
        }
        public override event Action<RspLogin, bool> OnRspLogin;

        /// <summary>
        /// Called by the bridge; passes isEnd through to listeners unchanged.
        /// </summary>
        internal void OnRspLoginFunc(RspLogin rsp, bool isEnd)
        {
            if (this.OnRspLogin != null) this.OnRspLogin(rsp, isEnd);
        }

        /// <summary>
        /// Returns -2 for a null or empty list, -1 when api is null, and otherwise the native
        /// result; request ID 99 is fixed here and in subscribe.
        /// </summary>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count <= 0) return -2;

            List<CSHSInsReqDepthMarketDataField> req = new List<CSHSInsReqDepthMarketDataField>();
            foreach (var x in pReqDepthMarketDataCancel)
            {
                CSHSInsReqDepthMarketDataField reqX = new CSHSInsReqDepthMarketDataField();
                // Exchange IDs are converted to the server form here and converted back with
                // ExchangeIdToLocal in OnRtnDepthMarketData.
                reqX.ExchangeID = x.ExchangeID.ExchangeIdToServer();
                reqX.InstrumentID = x.InstrumentID;

                req.Add(reqX);
            }

            return api?.ReqDepthMarketDataCancel(req.ToArray(), req.Count,99)??-1;
        }
        
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        internal void OnRspDepthMarketDataCancelFunc(RspInfoField rsp, bool isEnd)
        {
            if (this.OnRspDepthMarketDataCancel != null) this.OnRspDepthMarketDataCancel(rsp, isEnd);
        }

        /// <summary>
        /// Unlike cancel, an empty list is not rejected; it is sent with a count of 0.
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            List<CSHSInsReqDepthMarketDataField> req = new List<CSHSInsReqDepthMarketDataField>();
            foreach (var x in pReqDepthMarketDataSubscribe)
            {
                CSHSInsReqDepthMarketDataField reqX = new CSHSInsReqDepthMarketDataField();
                reqX.ExchangeID = x.ExchangeID.ExchangeIdToServer();
                reqX.InstrumentID = x.InstrumentID;

                req.Add(reqX);
            }

            return api?.ReqDepthMarketDataSubscribe(req.ToArray(), req.Count,99)??-1;
        }
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        internal void OnRspDepthMarketDataSubscribeFunc(RspInfoField rsp, bool isEnd)
        {
            if (this.OnRspDepthMarketDataSubscribe != null) this.OnRspDepthMarketDataSubscribe(rsp, isEnd);
        }

        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
        internal void OnRtnDepthMarketDataFunc(RspQryHQSnapshot rsp)
        {
            if (this.OnRtnDepthMarketData != null) this.OnRtnDepthMarketData(rsp);
        }

    }

    /// <summary>
    /// SPI bridge: turns native callbacks into the app's models and sends them to the owning
    /// QuoteApiRenreFenImpl.
    /// </summary>
    public class RenreFenMdSpi_Impl : CCLRHSInsMdSpi
    {
        /// <summary>
        /// The owner that receives converted results; each forwarding callback checks it for null
        /// first.
        /// </summary>
        QuoteApiRenreFenImpl Api;
        public RenreFenMdSpi_Impl(QuoteApiRenreFenImpl api)
        {
            this.Api = api;
        }
        
        public event Action OnMDFrontConnected;
        public event Action<int> OnMDFrontDisconnected;

        /// <summary>
        /// Only logs and forwards; the owner's Connected handler sets the status.
        /// </summary>
        public void OnFrontConnected()
        {
            NLogger.LogSysInfo("RenreFenMdApi::OnFrontConnected", "MdApi");
            if (this.OnMDFrontConnected != null) this.OnMDFrontConnected();
        }

        public void OnFrontDisconnected(int nReason)
        {
            NLogger.LogSysInfo("RenreFenMdApi::OnFrontDisconnected", "MdApi");
            if (this.OnMDFrontDisconnected != null) this.OnMDFrontDisconnected(nReason);
        }

        /// <summary>
        /// Builds a RspLogin from the error info and, when present, from the login fields, then
        /// forwards it with isEnd true whatever bIsLast is.
        /// </summary>
        public void OnRspOperLogin(CSHSInsRspOperLoginField pRspOperLogin, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            RspLogin rsp = new RspLogin();
            rsp.ErrorNo = pRspInfo.ErrorID;
            rsp.ErrorInfo = pRspInfo.ErrorMsg;
            rsp.RequestID = nRequestID;
            if (pRspOperLogin != null)
            {
                // InitDate is the trading day and LastDate the previous trading day; OperatorID
                // fills both OperatorNo and AccountContent, and UserName fills both name fields.
                rsp.InitDate = pRspOperLogin.TradingDay;
                rsp.LastDate = pRspOperLogin.PreTradingDay;

                rsp.BranchNo = pRspOperLogin.BranchID;//营业部
                rsp.OperatorName = pRspOperLogin.UserName;//操作员姓名
                rsp.OperatorNo = pRspOperLogin.OperatorID;//操作员编号
                rsp.AccountContent = pRspOperLogin.OperatorID;//操作员账户
                rsp.AccountName = pRspOperLogin.UserName;//操作员账户姓名
                rsp.SessionNo = pRspOperLogin.SessionID;//前置系统SessionID

                rsp.TabconfirmFlag = (char)pRspOperLogin.BillConfirmFlag;//结算单确认方式
            }
            if (this.Api != null) Api.OnRspLoginFunc(rsp, true);
        }
        /// <summary>
        /// The logout, account, instrument and depth query callbacks are accepted, but nothing is
        /// forwarded for them.
        /// </summary>
        public void OnRspOperLogout(CSHSInsRspOperLogoutField pRspOperLogout, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }
        public void OnRspQryAccount(CSHSInsRspQryAccountField pRspQryAccount, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }
        public void OnRspQryInstrument(CSHSInsRspQryInstrumentField pRspQryInstrument, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        public void OnRspQryDepthMarketData(CSHSInsDepthMarketDataField pRspQryDepthMarketData, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
        }

        /// <summary>
        /// The report carries only the error number and text, with InstrumentID left at its
        /// default; bIsLast is passed on.
        /// </summary>
        public void OnRspDepthMarketDataCancel(CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            if (this.Api != null) Api.OnRspDepthMarketDataCancelFunc(new RspInfoField()
            {
                ErrorNo = pRspInfo.ErrorID,
                ErrorInfo = pRspInfo.ErrorMsg
            }, bIsLast);
        }
        public void OnRspDepthMarketDataSubscribe(CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            if (this.Api != null) Api.OnRspDepthMarketDataSubscribeFunc(new RspInfoField()
            {
                ErrorNo = pRspInfo.ErrorID,
                ErrorInfo = pRspInfo.ErrorMsg
            }, bIsLast);
        }

        /// <summary>
        /// Converts one native push into a RspQryHQSnapshot; level 1 goes both to the BuyPx/SalePx
        /// fields and to the first entry of each depth list.
        /// </summary>
        public void OnRtnDepthMarketData(CSHSInsDepthMarketDataField pDepthMarketData)
        {
            RspQryHQSnapshot rsp = new RspQryHQSnapshot();
            rsp.BuyAmount = pDepthMarketData.BidVolume1;
            rsp.BuyPx = pDepthMarketData.BidPrice1;
            rsp.SaleAmount = pDepthMarketData.AskVolume1;
            rsp.SalePx = pDepthMarketData.AskPrice1;
            //买五档
            FiveRangeHQ bid1 = new FiveRangeHQ();
            // Levels are appended in order, so BidGrd[0] is level 1 and BidGrd[4] is level 5; each
            // level's volume fills both EntrustCount and TotalEntrustAmount, cast to uint and
            // ulong.
            bid1.EntrustPx = pDepthMarketData.BidPrice1;
            bid1.EntrustCount = (uint)pDepthMarketData.BidVolume1;
            bid1.TotalEntrustAmount = (ulong)pDepthMarketData.BidVolume1;
            rsp.BidGrd.Add(bid1);

            FiveRangeHQ bid2 = new FiveRangeHQ();
            bid2.TotalEntrustAmount = (ulong)pDepthMarketData.BidVolume2;
            bid2.EntrustCount = (uint)pDepthMarketData.BidVolume2;
            bid2.EntrustPx = pDepthMarketData.BidPrice2;
            rsp.BidGrd.Add(bid2);

            FiveRangeHQ bid3 = new FiveRangeHQ();
            bid3.TotalEntrustAmount = (ulong)pDepthMarketData.BidVolume3;
            bid3.EntrustCount = (uint)pDepthMarketData.BidVolume3;
            bid3.EntrustPx = pDepthMarketData.BidPrice3;
            rsp.BidGrd.Add(bid3);

            FiveRangeHQ bid4 = new FiveRangeHQ();
            bid4.TotalEntrustAmount = (ulong)pDepthMarketData.BidVolume4;
            bid4.EntrustCount = (uint)pDepthMarketData.BidVolume4;
            bid4.EntrustPx = pDepthMarketData.BidPrice4;
            rsp.BidGrd.Add(bid4);

            FiveRangeHQ bid5 = new FiveRangeHQ();
            bid5.TotalEntrustAmount = (ulong)pDepthMarketData.BidVolume5;
            bid5.EntrustCount = (uint)pDepthMarketData.BidVolume5;
            bid5.EntrustPx = pDepthMarketData.BidPrice5;
            rsp.BidGrd.Add(bid5);

            //卖五档
            FiveRangeHQ offer1 = new FiveRangeHQ();
            // The ask side follows the same layout in OfferGrp, from level 1 to level 5.
            offer1.TotalEntrustAmount = (ulong)pDepthMarketData.AskVolume1;
            offer1.EntrustCount = (uint)pDepthMarketData.AskVolume1;
            offer1.EntrustPx = pDepthMarketData.AskPrice1;
            rsp.OfferGrp.Add(offer1);

            FiveRangeHQ offer2 = new FiveRangeHQ();
            offer2.TotalEntrustAmount = (ulong)pDepthMarketData.AskVolume2;
            offer2.EntrustCount = (uint)pDepthMarketData.AskVolume2;
            offer2.EntrustPx = pDepthMarketData.AskPrice2;
            rsp.OfferGrp.Add(offer2);

            FiveRangeHQ offer3 = new FiveRangeHQ();
            offer3.TotalEntrustAmount = (ulong)pDepthMarketData.AskVolume3;
            offer3.EntrustCount = (uint)pDepthMarketData.AskVolume3;
            offer3.EntrustPx = pDepthMarketData.AskPrice3;
            rsp.OfferGrp.Add(offer3);

            FiveRangeHQ offer4 = new FiveRangeHQ();
            offer4.TotalEntrustAmount = (ulong)pDepthMarketData.AskVolume4;
            offer4.EntrustCount = (uint)pDepthMarketData.AskVolume4;
            offer4.EntrustPx = pDepthMarketData.AskPrice4;
            rsp.OfferGrp.Add(offer4);

            FiveRangeHQ offer5 = new FiveRangeHQ();
            offer5.TotalEntrustAmount = (ulong)pDepthMarketData.AskVolume5;
            offer5.EntrustCount = (uint)pDepthMarketData.AskVolume5;
            offer5.EntrustPx = pDepthMarketData.AskPrice5;
            rsp.OfferGrp.Add(offer5);
            // UpdateTime is stored twice: cast to uint as DataTimestamp, and unchanged as
            // UpdateTime below.
            rsp.DataTimestamp = (uint)pDepthMarketData.UpdateTime;//数据时间戳
            rsp.Code = pDepthMarketData.InstrumentID;//代码
            rsp.ExchangeType = pDepthMarketData.ExchangeID.ExchangeIdToLocal();
            rsp.LastPx = pDepthMarketData.LastPrice;//最新价
            rsp.PrevSettlement = pDepthMarketData.PreSettlementPrice;//昨结算价
            rsp.PreClosePx = pDepthMarketData.PreClosePrice;//昨收价
            rsp.OpenPx = pDepthMarketData.OpenPrice;//今开盘
            rsp.HighPx = pDepthMarketData.HighestPrice;//最高价
            rsp.LowPx = pDepthMarketData.LowestPrice;//最低价
            rsp.BusinessAmount = pDepthMarketData.TradeVolume;//成交量
            rsp.BusinessBalance = pDepthMarketData.TradeBalance;//成交金额
            rsp.HoldAmount = (long)pDepthMarketData.OpenInterest;//持仓量
            rsp.ClosePx = pDepthMarketData.ClosePrice;//本交易日收盘价
            rsp.Settlement = pDepthMarketData.SettlementPrice;//本交易日结算价
            rsp.UpPx = pDepthMarketData.UpperLimitPrice;//涨停价
            rsp.DownPx = pDepthMarketData.LowerLimitPrice;//跌停价
            rsp.AvgPx = pDepthMarketData.AveragePrice;//平均价
            rsp.PrevAmount = (long)pDepthMarketData.PreOpenInterest;//昨持仓量                 
            // The numeric status becomes a one-character string through Convert.ToChar.
            rsp.TradeStatus = Convert.ToChar(pDepthMarketData.InstrumentTradeStatus).ToString();//交易状态
            rsp.PreDelta = pDepthMarketData.PreDelta;//昨虚实度
            rsp.CurrDelta = pDepthMarketData.CurrDelta;//今虚实度
            rsp.UpdateTime = pDepthMarketData.UpdateTime;//更新时间

            rsp.OpenRestriction = pDepthMarketData.OpenRestriction;//开仓限制
            // This is the difference from the previous close: LastPx 105 and PreClosePx 100 give
            // 5.
            rsp.PxChange = rsp.LastPx - rsp.PreClosePx;
            // The rate uses LastPx, like PxChange, and is rounded to 2 places, e.g. (105-100)/100 =
            // 0.05; a PreClosePx of zero gives a division by zero.
            rsp.PxChangeRate = Math.Round((rsp.LastPx - rsp.PreClosePx) / rsp.PreClosePx, 2);
            rsp.AuctionPrice = pDepthMarketData.AuctionPrice;
            // Forwarded only when the owner is set; the owner then raises OnRtnDepthMarketData.
            if (this.Api != null) Api.OnRtnDepthMarketDataFunc(rsp);
        }
    }
}
