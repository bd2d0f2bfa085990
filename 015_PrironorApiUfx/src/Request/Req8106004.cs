/*
 * Describes one request for function 8106004 and writes it into a T2 packer. Callers set the
 * properties; InitParams then declares eighteen named fields with their wire types and appends one
 * value per field in the same order. The operator password is not packed as text: the Pwd getter
 * turns Password into bytes, encodes them, and that result goes out as a raw field. Besides the
 * operator and account identity fields shared with the other request classes, it carries the
 * instrument code, exchange, buy/sell direction, a count and a position detail string.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;



namespace Prironor.Api.Ufx.Request
{
	public class Req8106004 : IApiReq
	{
		/// <summary>
		/// 标的编码
		/// </summary>
		public string FutuCode { get; set; }
		/// <summary>
		/// 套利数
		/// </summary>
		public int RequestNum { get; set; }
		/// <summary>
		/// 持仓明细串
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// Identifies the request to the caller; InitParams does not pack it.
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 操作分支机构
		/// </summary>
		public int OpBranchNo { get; set; }
		/// <summary>
		/// 操作员委托方式
		/// </summary>
		public char OpEntrustWay { get; set; }
		/// <summary>
		/// 操作站点
		/// </summary>
		public string OpStation { get; set; }
		/// <summary>
		/// 操作员号
		/// </summary>
		public string OperatorNo { get; set; }
		/// <summary>
		/// 原始密码
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// Recomputed on every read: Password is converted by Tool.PwdString2Byte and the bytes are
		/// encoded by Crypto.EncodeExCSharp. No encoded copy is stored, so a change to Password
		/// shows up in the next packed value.
		/// </summary>
		public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }
		/// <summary>
		/// 操作员令牌
		/// </summary>
		public string UserToken { get; set; }
		/// <summary>
		/// 分支机构
		/// </summary>
		public int BranchNo { get; set; }
		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }
		/// <summary>
		/// 交易员代码
		/// </summary>
		public string TraderId { get; set; }
		/// <summary>
		/// 产品账户
		/// </summary>
		public string ProdAccount { get; set; }
		/// <summary>
		/// 券商代码
		/// </summary>
		public string BrokerId { get; set; }
		/// <summary>
		/// 接入平台类型
		/// </summary>
		public char AccessPlatType { get; set; }
		/// <summary>
		/// 资金账户
		/// </summary>
		public string FundAccount { get; set; }
		/// <summary>
		/// 交易市场
		/// </summary>
		public string ExchangeType { get; set; }
		/// <summary>
		/// 买卖方向
		/// </summary>
		public char EntrustBs { get; set; }

		#region 接口函数
        public int FunctionID
        {
            get
            {
                // Constant for every instance; it names the message whose fields InitParams
                // writes.
                return 8106004;
            }
        }

        /// <summary>
        /// Makes two passes over the same list: AddField declares each field's name and type, then
        /// AddValue fills one row. The value calls are positional, so the nth AddValue lands in the
        /// nth declared field. Adding, removing or reordering a field in one list without the other
        /// shifts every later value into the wrong column.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            {
                packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // Declared TYPE_RAW because the value packed for it is the encoded byte array from
                // Pwd, not the Password string.
                packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // In this layout branch_no follows user_token, while 8106005 and 8106006 place it
                // right after op_station.
                packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                // Values follow the declared order exactly; for example, the seventh value,
                // BranchNo, fills branch_no, the seventh declared field.
                packer.AddValue(this.OpBranchNo);
                packer.AddValue(this.OpEntrustWay);
                packer.AddValue(this.OpStation);
                packer.AddValue(this.OperatorNo);
                // Reading Pwd here encodes Password at the moment of packing.
                packer.AddValue(this.Pwd);
                packer.AddValue(this.UserToken);
                packer.AddValue(this.BranchNo);
                packer.AddValue(this.TradeUnit);
                packer.AddValue(this.TraderId);
                packer.AddValue(this.ProdAccount);
                packer.AddValue(this.BrokerId);
                packer.AddValue(this.AccessPlatType);
                packer.AddValue(this.FundAccount);
                packer.AddValue(this.ExchangeType);
                packer.AddValue(this.FutuCode);
                // Char and int properties the caller never set still pass their defaults, '\0' and
                // 0, so every declared field receives a value.
                packer.AddValue(this.EntrustBs);
                packer.AddValue(this.RequestNum);
                packer.AddValue(this.PositionStr);
            }
        }
		#endregion
	}
}
