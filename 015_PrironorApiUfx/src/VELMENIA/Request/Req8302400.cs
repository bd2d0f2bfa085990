/*
 * Packs function 8302400 with six fields: a dimension (level, type, id) and a risk index (app id,
 * index id, query flag). The constructor gives four of them defaults, so an instance sent
 * unchanged still carries values for those. InitParams declares the six fields before appending
 * the values in the same order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
 
namespace Prironor.Api.Ufx.VELMENIA.Request
{             
  /// <summary>
  /// (8302400)[交易]风控指标查询
  /// </summary>
  public class Req8302400 : IApiReq 
  {
    /// <summary>
    /// DimId and RiskAppId get no default and stay null until a caller sets them. The four
    /// defaulted values can still be overwritten after construction, because InitParams reads the
    /// properties only when it runs.
    /// </summary>
    public Req8302400()
    {
      this.DimLevel = 1;
      this.DimType = '3';
      this.RiskIndexId = "1101";
      this.RiskQryFlag = '0';
    }
    
    public int RequestID {get;set;}


    /// <summary>
    /// (dim_level)维度层数
    /// </summary>
    public int DimLevel{get;set;}

    /// <summary>
    /// (dim_type)维度类型
    /// </summary>
    public char DimType{get;set;}

    /// <summary>
    /// (dim_id)维度代码
    /// </summary>
    public string DimId{get;set;}

    /// <summary>
    /// (risk_app_id)风控子系统代码
    /// </summary>
    public string RiskAppId{get;set;}

    /// <summary>
    /// (risk_index_id)风控指标代码
    /// </summary>
    public string RiskIndexId{get;set;}

    /// <summary>
    /// (risk_qry_flag)风控查询方式
    /// </summary>
    public char RiskQryFlag{get;set;}


    public int FunctionID
    {
      get{ return 8302400; }
    }

    public string OpStation
    {
    get;set;
    }

    public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {
      packer.AddField("dim_level", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("dim_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("dim_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("risk_app_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("risk_index_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("risk_qry_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

      // One value per declared field in the same order, with the int, char and string types
      // matching the declarations.
      packer.AddValue(DimLevel);
      packer.AddValue(DimType);
      packer.AddValue(DimId);
      packer.AddValue(RiskAppId);
      packer.AddValue(RiskIndexId);
      packer.AddValue(RiskQryFlag);
    }
  }
}
