/*
 * Describes a subscription on topic "ims.futu.market" with issue type 10008 and function 620001.
 * InitFilter copies FutuCode, OperatorNo and Password into the futu_code, operator_no and password
 * filters.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
  /// <summary>
  /// 行情推送
  /// </summary>
  public class Sub10008 : ISubscriber
  {
    public int IssueType 
    {
      get { return 10008; } 
    }

    public string FutuCode { get; set; }

    public string OperatorNo { get; set; }

    public string Password { get; set; }
    public int FunctionID 
    {
      get { return 620001; }
    }
    public string TopicName()
    {
      return "ims.futu.market";
    }    
    /// <summary>
    /// Each property is passed as set, with no check for null or blank values.
    /// </summary>
    public void InitFilter(IMC2SubscribeParameter param)
    {
      param.SetFilter("futu_code", FutuCode);
      param.SetFilter("operator_no", OperatorNo);
      param.SetFilter("password", Password);
    }
  }
}
