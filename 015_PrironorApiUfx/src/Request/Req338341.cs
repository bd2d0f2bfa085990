/*
 * Packs function 338341 as a query with thirteen fields. They cover the operator context (branch,
 * entrust way, station) and the client identity (branch, client id, fund account, encoded
 * password, user token). They also carry the product filter and, last, the request_num and
 * position_str pair. InitParams declares every field first and then appends the values in matching
 * order; no field is conditional.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.Request
{             
  /// <summary>
  /// (338341)集中式交易可开仓查询(铠盛衍)
  /// </summary>
  public class Req338341 : IApiReq 
  {
    public int RequestID {get;set;}


    /// <summary>
    /// (op_branch_no)操作分支机构
    /// </summary>
    public int OpBranchNo{get;set;}

    /// <summary>
    /// (op_entrust_way)委托方式
    /// </summary>
    public char OpEntrustWay{get;set;}

    /// <summary>
    /// (op_station)站点地址
    /// </summary>
    public string OpStation{get;set;}

    /// <summary>
    /// (branch_no)分支机构代码
    /// </summary>
    public int BranchNo{get;set;}

    /// <summary>
    /// (client_id)客户代码
    /// </summary>
    public string ClientId{get;set;}

    /// <summary>
    /// (fund_account)资金账户
    /// </summary>
    public string FundAccount{get;set;}

    /// <summary>
    /// (password)密码
    /// </summary>
    public string Password{get;set;}
    /// <summary>
    /// Derived on each read from Password via Tool.PwdString2Byte and Crypto.EncodeExCSharp.
    /// Callers set Password, and InitParams packs these bytes into the raw password field.
    /// </summary>
    public byte[] Pwd{get{return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));}}


    /// <summary>
    /// (user_token)用户令牌
    /// </summary>
    public string UserToken{get;set;}

    /// <summary>
    /// (futu_exch_type)铠盛衍交易所代码
    /// </summary>
    public string FutuExchType{get;set;}

    /// <summary>
    /// (futu_product_type)铠盛衍品种类型
    /// </summary>
    public char FutuProductType{get;set;}

    /// <summary>
    /// (futucode_type)铠盛衍加工代码
    /// </summary>
    public string FutucodeType{get;set;}

    /// <summary>
    /// (request_num)请求个数
    /// </summary>
    public int RequestNum{get;set;}

    /// <summary>
    /// (position_str)定位串
    /// </summary>
    public string PositionStr{get;set;}


    public int FunctionID
    {
      get{ return 338341; }
    }

    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      // Fields use four types: int for the two branch numbers and request_num, char for
      // op_entrust_way and futu_product_type, raw for password, and string for the rest. Each
      // AddValue below passes a property of the matching C# type.
      packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
      packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("futucode_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      // Appending starts only after all thirteen declarations, one value per field in the same
      // sequence. Inserting a field means inserting its value at the same position.
      packer.AddValue(OpBranchNo);
      packer.AddValue(OpEntrustWay);
      packer.AddValue(OpStation);
      packer.AddValue(BranchNo);
      packer.AddValue(ClientId);
      packer.AddValue(FundAccount);
      packer.AddValue(Pwd);
      packer.AddValue(UserToken);
      packer.AddValue(FutuExchType);
      packer.AddValue(FutuProductType);
      packer.AddValue(FutucodeType);
      packer.AddValue(RequestNum);
      packer.AddValue(PositionStr);
    }
  }
}
