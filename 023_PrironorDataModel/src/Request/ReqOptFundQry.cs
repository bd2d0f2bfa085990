namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 综合资金查询
    /// </summary>
    public class ReqOptFundQry
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 正在操作的站点所在对应的机构下的机构号
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// 此字段默认为空，空值处理为0，业务来源座席为1，电话委托为2，网上委托为3。
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点（MAC地址 后64位）
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 机构号
        /// 取客户登录的机构号，如果客户是总部结构或不存在于任何机构下的则默认埴。（机构01 ，客户机构号为05 QueryType设置为包括下级机构查询则默认值时查询机构
        /// 号05机构下的所有资金账号和股份。如果是客户号为01机构中客户则所有机构的客户阿可查询，如
        /// 果为05机构则只查当前05机构下的资金账号。期貨公司总部员工则默认为0即能所有机构）
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 客户代码
        /// 排除客户代码为空的情况，没有客户代码（如资金账号内为日常费用性质的账户）的资金账号，将不被查询出来。
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 资金账号
        /// 如果用户账户的资产与负债属性设置为
        /// 传统属性：只查询资金账号；
        /// 统一账户属性：只查询期货资金账号；
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 客户登录密码。
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 密码类型。
        /// 0，期货交易密码；1，银期交易密码；’3’股票交易密码；
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 登录验证类型
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
    }
}
