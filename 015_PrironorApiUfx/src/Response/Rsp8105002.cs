/*
 * Holds one reply record plus an optional nested risk record. Parser first copies twenty-five flat
 * fields from the given unpacker, with empty-string, space or zero defaults. When fund_risk_flag
 * reads '1', it also takes the raw riskentrust_clob bytes and opens them as a second unpacker
 * through t2. It then copies twenty-six fields into a new RiskEntrust and hands that unpacker back
 * to t2. RiskEntrust is a plain holder with no logic, reached through the mRiskEntrust field.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8105002 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int DirectNo { get; set; }
        public int EntrustNo { get; set; }
        public string PtEntrustReference { get; set; }
        public int PtSessionNo { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public char EntrustBs { get; set; }
        public char FuturesDirection { get; set; }
        public char HedgeType { get; set; }
        public int EntrustAmount { get; set; }
        public double FutuEntrustPrice { get; set; }
        public string PtEntrustProp { get; set; }
        public char EntrustStatus { get; set; }
        public int EntrustTime { get; set; }
        public char EntrustType { get; set; }
        public string TradeUnit { get; set; }
        public char WeaveType { get; set; }
        public string ArbitCode { get; set; }
        public string SecondCode { get; set; }
        public char TimeCondition { get; set; }
        public char VolumeCondition { get; set; }
        public int FexMinVolume { get; set; }
        public string PtcombiNo { get; set; }
        public int InitDate { get; set; }
        /// <summary>
        /// FundRiskFlag decides whether Parser goes on to decode the nested risk blob; any value
        /// other than '1', including the space default, skips it.
        /// </summary>
        public char FundRiskFlag { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.DirectNo = unPacker.GetInt("direct_no", 0);
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            this.FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            this.PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            this.TradeUnit = unPacker.GetStr("trade_unit", "");
            this.WeaveType = unPacker.GetChar("weave_type", ' ');
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.SecondCode = unPacker.GetStr("second_code", "");
            this.TimeCondition = unPacker.GetChar("time_condition", ' ');
            this.VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            this.FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.FundRiskFlag = unPacker.GetChar("fund_risk_flag", ' ');
            // Only the character '1' starts nested parsing; otherwise mRiskEntrust is left as it
            // was.
            if (this.FundRiskFlag == '1')
            {
                // An empty array is the fallback when the raw field is absent; like a null or any
                // blob under 20 bytes, it ends parsing early.
                byte[] riskBytes = unPacker.GetRaw("riskentrust_clob", new byte[0]);
                // The early return skips creating RiskEntrust, so mRiskEntrust keeps its previous
                // value, which is null on a fresh object. For example, a 12-byte blob leaves it
                // unset, while a 20-byte blob goes on to decoding.
                if (riskBytes == null || riskBytes.Length < 20)
                {
                    return;
                }
                // Precondition: t2 must be non-null on this path, because calling GetT2UnPacker on
                // the default null argument would throw. The nested unpacker comes from t2 and is
                // handed back to it after use.
                IT2UnPacker riskUnPacker = t2.GetT2UnPacker(riskBytes);
                // A fresh RiskEntrust is created on each pass that gets this far, replacing any
                // object from an earlier parse rather than merging into it.
                this.mRiskEntrust = new RiskEntrust();
                // Every nested field is read from riskUnPacker, not unPacker, so names such as
                // entrust_no or init_date here can hold values that differ from the outer fields
                // of the same name.
                this.mRiskEntrust.PtriskindexKind = riskUnPacker.GetChar("ptriskindex_kind", ' ');
                this.mRiskEntrust.PtriskindexId = riskUnPacker.GetStr("ptriskindex_id", "");
                this.mRiskEntrust.PtRisktriggerValue = riskUnPacker.GetDouble("pt_risktrigger_value", 0);
                this.mRiskEntrust.ThresholdId = riskUnPacker.GetInt("threshold_id", 0);
                this.mRiskEntrust.EntrustNo = riskUnPacker.GetInt("entrust_no", 0);
                this.mRiskEntrust.InitDate = riskUnPacker.GetInt("init_date", 0);
                this.mRiskEntrust.AccountLevel = riskUnPacker.GetChar("account_level", ' ');
                this.mRiskEntrust.EntrustType = riskUnPacker.GetChar("entrust_type", ' ');
                this.mRiskEntrust.ExchangeType = riskUnPacker.GetStr("exchange_type", "");
                this.mRiskEntrust.FutuCode = riskUnPacker.GetStr("futu_code", "");
                this.mRiskEntrust.HedgeType = riskUnPacker.GetChar("hedge_type", ' ');
                this.mRiskEntrust.AccountGroupCode = riskUnPacker.GetStr("account_group_code", "");
                this.mRiskEntrust.OperatorNo = riskUnPacker.GetStr("operator_no", "");
                this.mRiskEntrust.OrganFundaccount = riskUnPacker.GetStr("organ_fundaccount", "");
                this.mRiskEntrust.TradeAccount = riskUnPacker.GetStr("trade_account", "");
                this.mRiskEntrust.BrokerId = riskUnPacker.GetStr("broker_id", "");
                this.mRiskEntrust.AccessPlatType = riskUnPacker.GetChar("access_plat_type", ' ');
                this.mRiskEntrust.EntrustMargin = riskUnPacker.GetDouble("entrust_margin", 0);
                this.mRiskEntrust.WeaveType = riskUnPacker.GetChar("weave_type", ' ');
                this.mRiskEntrust.EntrustBs = riskUnPacker.GetChar("entrust_bs", ' ');
                this.mRiskEntrust.FutucodeType = riskUnPacker.GetStr("futucode_type", "");
                this.mRiskEntrust.FuturesDirection = riskUnPacker.GetChar("futures_direction", ' ');
                this.mRiskEntrust.FutuEntrustPrice = riskUnPacker.GetDouble("futu_entrust_price", 0);
                this.mRiskEntrust.PtEntrustProp = riskUnPacker.GetStr("pt_entrust_prop", "");
                this.mRiskEntrust.TraderId = riskUnPacker.GetStr("trader_id", "");
                this.mRiskEntrust.ProdAccount = riskUnPacker.GetStr("prod_account", "");
                // The release comes only after the last read; moving it earlier would read from an
                // unpacker already handed back to t2.
                t2.ReleaseT2UnPacker(riskUnPacker);
            }
        }

        /// <summary>
        /// Stays null unless Parser saw a '1' flag and a blob of at least 20 bytes, so callers must
        /// check for null before use.
        /// </summary>
        public RiskEntrust mRiskEntrust;
    }

    /// <summary>
    /// Plain holder for the decoded riskentrust_clob record; Rsp8105002.Parser creates and fills
    /// it, and it has no behaviour of its own.
    /// </summary>
    public class RiskEntrust
    {
        public char PtriskindexKind { get; set; }
        public string PtriskindexId { get; set; }
        public double PtRisktriggerValue { get; set; }
        public int ThresholdId { get; set; }
        public int EntrustNo { get; set; }
        public int InitDate { get; set; }
        public char AccountLevel { get; set; }
        public char EntrustType { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public char HedgeType { get; set; }
        public string AccountGroupCode { get; set; }
        public string OperatorNo { get; set; }
        public string OrganFundaccount { get; set; }
        public string TradeAccount { get; set; }
        public string BrokerId { get; set; }
        public char AccessPlatType { get; set; }
        public double EntrustMargin { get; set; }
        public char WeaveType { get; set; }
        public char EntrustBs { get; set; }
        public string FutucodeType { get; set; }
        public char FuturesDirection { get; set; }
        public double FutuEntrustPrice { get; set; }
        public string PtEntrustProp { get; set; }
        public string TraderId { get; set; }
        public string ProdAccount { get; set; }
    }
}
