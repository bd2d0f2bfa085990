/*
 * Builds the request for function 330851 by describing thirteen named, typed fields on an
 * IT2Packer and then supplying a value for each. A caller fills the public properties and then
 * calls InitParams. The packer receives the operator and branch fields first, then the account and
 * encoded password, then the holding, contract and paging values. The password is sent only in
 * encoded raw form, which the Pwd property produces on demand from Password. Nothing is cached, so
 * properties can still change right up to the InitParams call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req330851 : IApiReq
    {
        public int RequestID { get; set; }
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
		public string OperatorNo { get; set; }	//操作员代码
		public string Password { get; set; }	//操作员密码
		public string UserToken { get; set; }	//通讯令牌
        public string PtinvestAccount { get; set; }	//股东帐户
        public string FundAccount { get; set; }	//交易账号
        public string FutuCode { get; set; }	//标的合约
        public string ExchangeType { get; set; }	//交易所
		public int RequestNum { get; set; }	//请求行数
		public string PositionStr { get; set; }	//定位串
		public int HoldDate { get; set; }	//持仓日期
		public char FutuProductType { get; set; }	//期权品种类别

		/// <summary>
		/// Recomputed on every read: Password is turned into bytes by Tool.PwdString2Byte and then
		/// passed through Crypto.EncodeExCSharp, and the result is what gets packed as the raw
		/// password field.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}
		public Req330851(){
		}
		///<summary>
		///功能号: 330851
		///</summary>
		public int FunctionID { get { return 330851; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The field declarations come first and fix the layout. The AddValue calls below carry
			// no field name, so each value lands in a field only by its position and must stay in
			// exactly this order.
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("hold_date",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("futu_exch_type",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("futu_product_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			packer.AddValue(HoldDate);
			// ExchangeType is sent under the field name futu_exch_type, the ninth field declared
			// above.
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(FutuProductType);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
	}
}
