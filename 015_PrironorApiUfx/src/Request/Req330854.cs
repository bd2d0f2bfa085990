/*
 * Packs the request for function 330854, with the identity block, the encoded password, and an
 * exchange plus arbit_code pair, ten fields in all. Its layout matches the 330853 request without
 * the trailing request_num and position_str fields, so no paging values are sent.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req330854 : IApiReq
    {
        public int RequestID { get; set; }
		public string UserToken { get; set; }	//通讯令牌
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
        public string ClientId { get; set; }	//客户代码-客户代码
        public string FundAccount { get; set; }	//交易账号
        public string FutuExchType { get; set; }	//交易所
        public string ArbitCode { get; set; }	//套利品种
		public string Password { get; set; }	//操作员密码

		/// <summary>
		/// Not stored: Password is converted and encoded on each access, and InitParams reads it
		/// once while packing.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}
		public Req330854(){
		}
		///<summary>
		///功能号: 330854
		///</summary>
		public int FunctionID { get { return 330854; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Declarations fix names and types. The values below are matched to them purely by
			// order, so both lists must change together.
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("futu_exch_type",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("arbit_code",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Pwd is read here, so Password must be set before InitParams runs. The password value
			// sits between fund_account and futu_exch_type in both lists.
			packer.AddValue(Pwd);
			packer.AddValue(FutuExchType);
			packer.AddValue(ArbitCode);
		}
	}
}
