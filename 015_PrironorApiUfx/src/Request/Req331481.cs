/*
 * Packs function 331481 by declaring four string fields: fund account, app id, session id and
 * encrypted session id. It then appends the property values in that same order, so the declaration
 * list and the value list must change together.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.Request
{             
  /// <summary>
  /// (331481)客户会话信息校验
  /// </summary>
  public class Req331481 : IApiReq 
  {
    public int RequestID {get;set;}


    /// <summary>
    /// (fund_account)资金账户
    /// </summary>
    public string FundAccount{get;set;}

    /// <summary>
    /// (app_id)应用系统标识
    /// </summary>
    public string AppId{get;set;}

    /// <summary>
    /// (session_id)会话标识
    /// </summary>
    public string SessionId{get;set;}

    /// <summary>
    /// (encrypted_session_id)客户端加密的会话标识
    /// </summary>
    public string EncryptedSessionId{get;set;}


    public int FunctionID
    {
      get{ return 331481; }
    }

    public string OpStation
    {
    get;set;
    }

    /// <summary>
    /// No property is checked before packing, unlike the conditional fields in the login requests.
    /// Each of the four values is handed to the packer exactly as set.
    /// </summary>
    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("app_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("session_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("encrypted_session_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      packer.AddValue(FundAccount);
      packer.AddValue(AppId);
      packer.AddValue(SessionId);
      packer.AddValue(EncryptedSessionId);
    }
  }
}
