/*
 * Packs function 8106011 with eleven fields. It sends the operator context, an operator number
 * with its encoded password, password type and user token, then exchange_type and futu_code.
 * request_num and position_str come last. InitParams declares all fields before appending one
 * value per field in the same order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.VELMENIA.Request
{             
  /// <summary>
  /// (8106011)
  /// </summary>
  public class Req8106011 : IApiReq 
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
    /// (operator_no)操作员代码
    /// </summary>
    public string OperatorNo{get;set;}

    /// <summary>
    /// (password)密码
    /// </summary>
    public string Password{get;set;}
    /// <summary>
    /// Computed on every read from Password by Tool.PwdString2Byte followed by
    /// Crypto.EncodeExCSharp. This array, not the string, is what the raw password field carries.
    /// </summary>
    public byte[] Pwd{get{return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));}}


    /// <summary>
    /// (password_type)密码类别
    /// </summary>
    public char PasswordType{get;set;}

    /// <summary>
    /// (user_token)用户令牌
    /// </summary>
    public string UserToken{get;set;}

    /// <summary>
    /// (exchange_type)交易所类别
    /// </summary>
    public string ExchangeType{get;set;}

    /// <summary>
    /// (futu_code)合约代码
    /// </summary>
    public string FutuCode{get;set;}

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
      get{ return 8106011; }
    }

    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      // Unlike the client-account queries, this request identifies the caller by operator_no
      // rather than by branch, client id and fund account.
      packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
      packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      // Value order must track the AddField list exactly: op_branch_no, op_entrust_way,
      // op_station, operator_no, password, password_type, user_token, exchange_type, futu_code,
      // request_num, position_str.
      packer.AddValue(OpBranchNo);
      packer.AddValue(OpEntrustWay);
      packer.AddValue(OpStation);
      packer.AddValue(OperatorNo);
      packer.AddValue(Pwd);
      packer.AddValue(PasswordType);
      packer.AddValue(UserToken);
      packer.AddValue(ExchangeType);
      packer.AddValue(FutuCode);
      packer.AddValue(RequestNum);
      packer.AddValue(PositionStr);
    }
  }
}
