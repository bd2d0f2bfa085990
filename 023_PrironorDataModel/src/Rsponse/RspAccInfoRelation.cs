namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Account relation reply linking operator, trader, product, combination, broker and fund
    /// account.
    /// </summary>
    public class RspAccInfoRelation
    {
        /// <summary>
        /// Most strings start empty rather than null. ErrorInfo, OperatorNo, Password and
        /// PositionStr are not set here and stay null.
        /// </summary>
        public RspAccInfoRelation()
        {
            TraderId = string.Empty;
            TraderName = string.Empty;
            ProdAccount = string.Empty;
            ProductName = string.Empty;
            AccountName = string.Empty;
            PtcombiNo = string.Empty;
            CombiName = string.Empty;
            BrokerId = string.Empty;
            FundAccount = string.Empty;
            ClientName = string.Empty;
            CompanyName = string.Empty;
            ServiceConfigIP = string.Empty;
            // -1 lies outside the 1 to 4 range listed on SubsysId, so an object whose subsystem
            // was never set can be told apart from a real one.
            SubsysId = -1;
        }

        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        ///错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        ///操作用户代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        ///登录密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        ///交易员代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        ///交易员姓名
        /// </summary>
        public string TraderName { get; set; }

        /// <summary>
        ///营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        ///产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        ///产品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        ///账户名称
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        ///资产属性
        /// </summary>
        public char AssetProp { get; set; }

        /// <summary>
        ///交易单元状态
        /// </summary>
        public char PtunitStatus { get; set; }

        /// <summary>
        ///组合编号
        /// </summary>
        public string PtcombiNo { get; set; }

        /// <summary>
        ///组合名字
        /// </summary>
        public string CombiName { get; set; }

        /// <summary>
        ///经纪商ID
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        ///交易员资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        ///客户名称
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        ///机构名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        ///持仓股东代码
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        ///服务配置机构IP
        /// </summary>
        public string ServiceConfigIP { get; set; }

        /// <summary>
        ///子系统ID(1-套利系统，2-算法交易，3-风控系统, 4-绩效系统)
        /// </summary>
        public int SubsysId { get; set; }

    }

    public static class RspAccInfoRelationEx
    {
        /// <summary>
        /// The key is the fund account alone, so two relations with the same FundAccount but
        /// different traders or combinations get the same key. A null FundAccount formats as an
        /// empty string, and a null rsp throws NullReferenceException.
        /// </summary>
        public static string GetUserKey(this RspAccInfoRelation rsp)
        {
            return string.Format("{0}", rsp.FundAccount);
        }
    }
}
