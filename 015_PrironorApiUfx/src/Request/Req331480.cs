/*
 * Packs function 331480 with three fields: the fund account as a string, the password as raw bytes
 * produced by Pwd, and the password type as a single char.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.Request
{             
  /// <summary>
  /// (331480)客户密码校验
  /// </summary>
  public class Req331480 : IApiReq 
  {
    public int RequestID {get;set;}


    /// <summary>
    /// (fund_account)资金账户
    /// </summary>
    public string FundAccount{get;set;}

    /// <summary>
    /// (password)密码
    /// </summary>
    public string Password{get;set;}
    /// <summary>
    /// Recomputed on every read: Password goes through Tool.PwdString2Byte and then
    /// Crypto.EncodeExCSharp. InitParams packs these bytes, not the Password string.
    /// </summary>
    public byte[] Pwd{get{return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));}}


    /// <summary>
    /// (password_type)密码类别
    /// </summary>
    public char PasswordType{get;set;}


    public int FunctionID
    {
      get{ return 331480; }
    }

    public string OpStation
    {
    get;set;
    }

    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
      packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

      packer.AddValue(FundAccount);
      packer.AddValue(Pwd);
      packer.AddValue(PasswordType);
    }
  }
}
