/*
 * Packs function 8300590 with three fields, declared first and then filled in order: operator_no
 * as a string, request_num as an int and position_str as a string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.VELMENIA.Request
{             
  /// <summary>
  /// (8300590)当前交易日信息查询
  /// </summary>
  public class Req8300590 : IApiReq 
  {
    public int RequestID {get;set;}


    /// <summary>
    /// (operator_no)操作员代码
    /// </summary>
    public string OperatorNo{get;set;}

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
      get{ return 8300590; }
    }

    public string OpStation
    {
    get;set;
    }

    /// <summary>
    /// No operator branch, entrust way or station fields are declared here. OperatorNo, RequestNum
    /// and PositionStr are the only values sent.
    /// </summary>
    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      packer.AddValue(OperatorNo);
      packer.AddValue(RequestNum);
      packer.AddValue(PositionStr);
    }
  }
}
