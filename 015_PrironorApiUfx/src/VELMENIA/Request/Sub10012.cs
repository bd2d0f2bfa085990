/*
 * Subscribes to topic "ims.futu.codetypestatuspush" with issue type 10012 and function 620001. It
 * offers two forms over the same three properties. InitParams packs issue_type first and the
 * exchange, product type and code type after it. InitFilter sets those three as filters.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
  /// <summary>
  /// 合约代码类型状态推送
  /// </summary>
  public class Sub10012 : ISubscriber
  {
    public int IssueType 
    {
      get { return 10012; } 
    }

    public string ExchangeType { get; set; }

    public char FutuProductType { get; set; }

    public string FutucodeType { get; set; }
    public int FunctionID 
    {
      get { return 620001; }
    }
    public string TopicName()
    {
      return "ims.futu.codetypestatuspush";
    }    
    public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    {
      packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
      packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("futucode_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      packer.AddValue(IssueType);
      packer.AddValue(ExchangeType);
      packer.AddValue(FutuProductType);
      packer.AddValue(FutucodeType);
    }    
    public void InitFilter(IMC2SubscribeParameter param)
    {
      param.SetFilter("exchange_type", ExchangeType);
      // The filter takes a string, so the char is converted with ToString. An unset
      // FutuProductType is '\0' and becomes a one-character string holding that char, not an empty
      // string.
      param.SetFilter("futu_product_type", FutuProductType.ToString());
      param.SetFilter("futucode_type", FutucodeType);
    }
  }
}
