/*
 * Packs function 338419 with ten fields in a fixed order. First come operator branch, entrust way
 * and station. Then come branch, client id, fund account, the encoded password and its type, the
 * user token and money_type. InitParams declares them all before appending the matching property
 * values one for one.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.Request
{             
  /// <summary>
  /// (338419)集中式交易净资产查询(铠盛衍)
  /// </summary>
  public class Req338419 : IApiReq 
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
    /// Each read re-encodes the current Password through Tool.PwdString2Byte and
    /// Crypto.EncodeExCSharp. Changing Password before InitParams runs therefore changes the bytes
    /// that are packed.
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
    /// (money_type)币种
    /// </summary>
    public string MoneyType{get;set;}


    public int FunctionID
    {
      get{ return 338419; }
    }

    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      // Declared raw because the value appended for it is the byte array from Pwd, not the
      // Password string.
      packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
      packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      // Ten values in declaration order. PasswordType follows Pwd, just as password_type follows
      // password above.
      packer.AddValue(OpBranchNo);
      packer.AddValue(OpEntrustWay);
      packer.AddValue(OpStation);
      packer.AddValue(BranchNo);
      packer.AddValue(ClientId);
      packer.AddValue(FundAccount);
      packer.AddValue(Pwd);
      packer.AddValue(PasswordType);
      packer.AddValue(UserToken);
      packer.AddValue(MoneyType);
    }
  }
}
