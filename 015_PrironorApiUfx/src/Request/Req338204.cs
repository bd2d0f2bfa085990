/*
 * Holds the inputs of request 338204 and writes them into a T2 packer; this is the largest field
 * set in the group. InitParams declares twenty-five typed fields and appends one value per field
 * in the same order. On top of the account, password, contract and direction fields, it carries:
 * amount and price, a trigger price, time and volume conditions with a minimum volume, a validity
 * date, a weave type, two extra contract codes, and occasion and reference strings. Several
 * property names differ from their field names, so the packing lines, not the property names,
 * define what gets packed.
 */
using System;

namespace Prironor.Api.Ufx.Request
{
	public class Req338204 :T2Conn.IApiReq
	{

		public int RequestID { get; set; }

		/*
		 *操作分支机构
		 */
		public Int32 OpBranchNo { get; set; }

		/// <summary>
		/// Constant code for this request, independent of every property.
		/// </summary>
		public int FunctionID { get { return 338204; } }

		/*
		 *委托方式
		 *0=现场委托
		 *1=电话委托
		 *2=邮寄委托
		 *3=传真委托
		 *4=网上委托
		 *5=非交易委托
		 *8=HTTP
		 *9=其他
		 *金中期版协议:
		 *参考常量表
		 */
		public char OpEntrustWay { get; set; }

		/*
		 *委托站点
		 */
		public string OpStation { get; set; }

		/*
		 *产品账户
		 */
		public string PtinvestAccount { get; set; }

		/*
		 *分支机构
		 */
		public int BranchNo { get; set; }

		/*
		 *交易卡号
		 */
		public string FundAccount { get; set; }

		/*
		 *操作员
		 */
		public string OperatorNo { get; set; }

		/*
		 *密码类别
		 */
		public char PasswordType { get; set; }

		/*
		 *用户令牌
		 */
		public string UserToken { get; set; }

		/*
		 *交易品种
		 */
		public string ExchangeType { get; set; }

		/*
		 *期货代码
		 */
		public string FutuCode { get; set; }

		/*
		 *买卖方向
		 *参考常量表
		 */
		public char EntrustBs { get; set; }

		/*
		 *开平方向
		 *参考常量表
		 */
		public char FuturesDirection { get; set; }

		/*
		 *套保类型
		 *参考常量表
		 */
		public char HedgeType { get; set; }

		/*
		 *委托数量
		 */
		public int EntrustAmount { get; set; }

		/*
		 *委托价格
		 */
		public double EntrustPrice { get; set; }

		/*
		 *委托属性
		 */
		public string PtEntrustProp { get; set; }

		/*
		 *时间条件
		 *参考常量表
		 */
		public char TimeCondition { get; set; }

		/*
		 *成交数量
		 *参考常量表
		 */
		public char VolumeCondition { get; set; }

		/*
		 *最小成交量
		 */
		public int FexMinVolume { get; set; }

		/*
		 *方案号
		 */
		public string SchemeNo { get; set; }

		/*
		 *方案明细号
		 */
		public string SchemedetailNo { get; set; }

		/*
		 *下单柜台编号
		 */
		public int DirectNo { get; set; }

		/*
		 *批量号
		 */
		public int BatchNo { get; set; }

		/*
		 *委托参考
		 */
		public string EntrustReference { get; set; }

		/*
		 *组合号
		 */
		public string CombiNo { get; set; }

		/*
		 *触发价
		 */
		public double SpringPrice { get; set; }

		/*
		 *委托有效期
		 */
		public int ValidDate { get; set; }

		/*
		 *委托保值类型
		 */
		public char WeaveType { get; set; }

		/*
		 *第二合约代码
		 */
		public string SecondCode { get; set; }

		/*
		 *套利合约代码
		 */
		public string ArbitCode { get; set; }

		/*
		 *委托场合
		 */
		public string EntrustOccasion { get; set; }

		/*
		 *交易密码
		 */
		public string Password { get; set; }

		/*
		 *交易密码
		 */
		public byte[] Pwd { get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

		/// <summary>
		/// All twenty-five fields are declared before the first value, and each AddValue below must
		/// stay at the index of its AddField. Inserting a field in only one list would shift every
		/// later value onto the wrong name.
		/// </summary>
		public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			// Filled from ExchangeType; the property name and the field name differ.
			packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futures_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("hedge_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Price is declared before amount here, the reverse of Req338202, and the values below
			// follow the same price-then-amount order.
			packer.AddField("futu_entrust_price", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddField("entrust_amount", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			// spring_price is a second double after the entrust price; SpringPrice is sent as 0.0
			// when the caller leaves it unset.
			packer.AddField("spring_price", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			// time_condition, volume_condition and weave_type are single chars, so an unset one
			// goes out as '\0'. valid_date is an int and goes out as 0 when unset.
			packer.AddField("time_condition", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("valid_date", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("volume_condition", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("weave_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The entrust_prop field is filled from PtEntrustProp, a string.
			packer.AddField("entrust_prop", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("second_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("arbit_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_occasion", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_reference", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// fex_min_volume is declared last and FexMinVolume is the final AddValue, which keeps
			// the pairing intact.
			packer.AddField("fex_min_volume", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(FundAccount);
			// Sends the encoded bytes from Pwd, not the Password text, into the raw password
			// field.
			packer.AddValue(Pwd);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			packer.AddValue(EntrustPrice);
			packer.AddValue(EntrustAmount);
			packer.AddValue(SpringPrice);
			packer.AddValue(TimeCondition);
			packer.AddValue(ValidDate);
			packer.AddValue(VolumeCondition);
			packer.AddValue(WeaveType);
			packer.AddValue(PtEntrustProp);
			packer.AddValue(SecondCode);
			packer.AddValue(ArbitCode);
			packer.AddValue(EntrustOccasion);
			packer.AddValue(EntrustReference);
			packer.AddValue(FexMinVolume);
		}
	}
}
