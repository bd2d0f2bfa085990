/*
 * Builds the parameter body for function 112028. InitParams declares four string fields on the
 * supplied packer: exchange_type, stock_code, stock_type and action_in. It then appends the
 * ExchangeType, StockCode, StockType and ActionIn values in that same order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.Request
{             
  /// <summary>
  /// (112028)客户交易冻结状态查询
  /// </summary>
  public class Req112028 : IApiReq 
  {
    public int RequestID {get;set;}

    /// <summary>
    /// (exchange_type)交易所类别
    /// </summary>
    public string ExchangeType{get;set;}

    /// <summary>
    /// (stock_code)证券代码
    /// </summary>
    public string StockCode{get;set;}

    /// <summary>
    /// (stock_type)证券类别
    /// </summary>
    public string StockType{get;set;}

    /// <summary>
    /// (action_in)操作类型
    /// </summary>
    public int ActionIn{get;set;}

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
    /// (query_type)查询方式
    /// </summary>
    public char QueryType{get;set;}

    /// <summary>
    /// (position_str)定位串
    /// </summary>
    public string PositionStr{get;set;}

    /// <summary>
    /// (request_num)请求个数
    /// </summary>
    public int RequestNum{get;set;}


    public int FunctionID
    {
      // Fixed for every instance and equal to the number in the class name.
      get{ return 112028; }
    }

    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      // All field declarations come before any value, and values are appended in declaration
      // order. Adding or moving a field here means placing its AddValue at the same position
      // below.
      packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("stock_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("action_in", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      packer.AddValue(ExchangeType);
      packer.AddValue(StockCode);
      packer.AddValue(StockType);
      packer.AddValue(ActionIn);
    }
  }
}
