/*
 * Identifies function 8106014 through FunctionID. InitParams adds no fields or values to the
 * packer, so the request body is empty.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.VELMENIA.Request
{             
  /// <summary>
  /// (8106014)
  /// </summary>
  public class Req8106014 : IApiReq 
  {
    public int RequestID {get;set;}


    /// <summary>
    /// (op_station)站点地址
    /// </summary>
    public string OpStation{get;set;}


    public int FunctionID
    {
      get{ return 8106014; }
    }

    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
    }
  }
}
