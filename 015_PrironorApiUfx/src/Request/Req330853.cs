/*
 * Packs the request for function 330853. It sends the identity block and encoded password,
 * followed by an exchange filter, an arbit_code filter and a paging pair. RequestNum and
 * PositionStr are the last two values and the only paging inputs. InitParams reads every property
 * at the moment it runs, including Password through Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req330853 : IApiReq
    {
        public int RequestID { get; set; }
		public string UserToken { get; set; }	//通讯令牌
		public int OpBranchNo { get; set; }	//操作分支机构-分支机构代码
		public char OpEntrustWay { get; set; }	//委托方式-委托方式
		public string OpStation { get; set; }	//站点地址-站点地址
		public int BranchNo { get; set; }	//分支机构-分支机构代码
        public string ClientId { get; set; }	//客户代码-客户代码
        public string FundAccount { get; set; }	//交易账号
		public string Password { get; set; }	//交易密码-交易密码
        public string FutuExchType { get; set; }	//交易所
        public string ArbitCode { get; set; }	//套利品种
		public int RequestNum { get; set; }	//请求行数
		public string PositionStr { get; set; }	//定位串

		/// <summary>
		/// Each read runs Password through PwdString2Byte and EncodeExCSharp and returns the
		/// encoded bytes, which are packed as TYPE_RAW.
		/// </summary>
		public byte[] Pwd
		{
			get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
		}
		public Req330853(){
		}
		///<summary>
		///功能号: 330853
		///</summary>
		public int FunctionID { get { return 330853; } }
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The twelve AddField calls define the layout, and the twelve AddValue calls must
			// mirror them, because a value is matched to its field only by where it falls in the
			// sequence.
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
			packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			packer.AddValue(Pwd);
			// FutuExchType fills the futu_exch_type field, the ninth declared; the property name
			// and the field name differ only in style.
			packer.AddValue(FutuExchType);
			packer.AddValue(ArbitCode);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}
	}
}
