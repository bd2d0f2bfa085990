namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 应答交易单元
    /// </summary>
    public class RspTradeUnit
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户姓名
        /// </summary>
        public string ClientName { get; set; }

		/// <summary>
		/// 资产属性
		/// </summary>
		public char AssetProp { get; set; }

		/// <summary>
		/// 证件类型
		/// </summary>
		public char IdKind { get; set; }

		/// <summary>
		/// 证件号码
		/// </summary>
		public string IdNo { get; set; }

		/// <summary>
		/// 联系电话号码
		/// </summary>
		public string Telephone { get; set; }

		/// <summary>
		/// 地址
		/// </summary>
		public string Address { get; set; }

		/// <summary>
		/// 密码上次修改日期
		/// </summary>
		public int PasswordUpdate { get; set; }

		/// <summary>
		/// 合格投资者风险等级
		/// </summary>
		public int WfriskLevel { get; set; }

		/// <summary>
		/// 权限管理类别串
		/// </summary>
		public string UnitRight { get; set; }

		/// <summary>
		/// 证券交易权限串
		/// </summary>
		public string PtbusinRight { get; set; }

		/// <summary>
		/// 证券交易单元状态
		/// </summary>
		public char PtunitStatus { get; set; }


		/// <summary>
		/// 理财资产权限
		/// </summary>
		public double WfacctRights { get; set; }


        /// <summary>
        /// 交易费用配置串
        /// </summary>
        public string FareKindStr { get; set; }

		/// <summary>
		/// 理财账户状态
		/// </summary>
		public char WfacctStatus { get; set; }

		/// <summary>
		/// 开户日期
		/// </summary>
		public int OpenDate { get; set; }

		/// <summary>
		/// 备注
		/// </summary>
		public string Remark { get; set; }
    }
}
