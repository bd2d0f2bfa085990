/*
 * Packs the function 331482 app login. InitParams first declares every field it will send, then
 * appends the values in the same order, and property checks decide which fields exist. FundAccount
 * and OperatorNo are each included only when not null or whitespace. FutuSysType chooses between
 * sending futu_sys_type itself or the CTP and KS info strings. The value pass repeats the exact
 * conditions of the field pass, so the two halves must be edited together.
 */
namespace Prironor.Api.Ufx.Request
{
  using Prironor.Api.Ufx.Comm;
  using Prironor.Api.Ufx.T2Conn;
  using Prironor.Api.Ufx.Impl;

  /// <summary>
  /// (331482)客户应用登录
  /// </summary>
  public class Req331482 : IApiReq
  {
    public int RequestID { get; set; }

    /// <summary>
    /// (session_id)会话标识
    /// </summary>
    public string SessionId { get; set; }

    /// <summary>
    /// (operator_no)操作员代码
    /// </summary>
    public string OperatorNo { get; set; }

    /// <summary>
    /// (fund_account)资金账户
    /// </summary>
    public string FundAccount { get; set; }

    /// <summary>(app_id)应用系统标识</summary>
    public string AppId { get; set; }

    /// <summary>(futu_sys_type)集成系统类型</summary>
    public char FutuSysType { get; set; }

    /// <summary>(app_sys_info)应用系统信息串</summary>
    public string AppSysInfo { get; set; }

    /// <summary>(ctp_app_sys_info)应用系统信息串(CTP)</summary>
    public string CtpAppSysInfo { get; set; }

    /// <summary>(ks_app_sys_info)应用系统信息串(铠盛衍)</summary>
    public string KsAppSysInfo { get; set; }

    /// <summary>(app_sys_info_integrity)应用系统信息串完整性</summary>
    public string AppSysInfoIntegrity { get; set; }

    /// <summary>(app_abnormal_type)应用异常标志</summary>
    public char AppAbnormalType { get; set; }

    /// <summary>(app_last_login_time)应用上次登录时间</summary>
    public string AppLoginTime { get; set; }

    /// <summary>(app_public_addr)应用系统公网地址</summary>
    public string AppPublicAddr { get; set; }

    /// <summary>
    /// (op_station)站点地址
    /// </summary>
    public string OpStation { get; set; }

    public int FunctionID
    {
      get
      {
        return 331482;
      }
    }

    /// <summary>
    /// 初始化字段与绑定字段的值
    /// </summary>
    /// <param name="packer">T2打包组件</param>
    /// <param name="t2">T2连接器(在不依赖IT2的重载这个参数是为了支持原来使用Ufx1.0的反射来初始化Xxx_ApiRequest.cs)</param>
    public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    {
      // op_station leads this request, so OpStation is the first value appended below.
      packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("session_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      // 该组字段只可填其中之一
      if (!string.IsNullOrWhiteSpace(this.FundAccount))
      {
        // Each of the pair is tested on its own. If both FundAccount and OperatorNo are non-blank,
        // both fields are declared; if both are blank, neither is.
        packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      }

      if (!string.IsNullOrWhiteSpace(this.OperatorNo))
      {
        packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      }

      packer.AddField("app_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("app_sys_info", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("app_sys_info_integrity", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("app_abnormal_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      packer.AddField("app_public_addr", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      // Only '0', '1' or '2' select the futu_sys_type field. Any other value takes the else
      // branch, including the default '\0' of an unset char. For example, FutuSysType 'A' sends
      // ctp_app_sys_info and ks_app_sys_info and omits futu_sys_type.
      if (this.FutuSysType == '0' || this.FutuSysType == '1' || this.FutuSysType == '2')
      {
        packer.AddField("futu_sys_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
      }
      else
      {
        packer.AddField("ctp_app_sys_info", T2PackerFieldType.TYPE_STRING, 16000000, 4);
        packer.AddField("ks_app_sys_info", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      }

      // Values follow the field order declared above: op_station, session_id, the optional account
      // or operator, the five app fields, then either futu_sys_type or the two info strings.
      packer.AddValue(this.OpStation);
      packer.AddValue(this.SessionId);

      // 该组字段只可填其中之一
      if (!string.IsNullOrWhiteSpace(this.FundAccount))
      {
        // Guarded by the same test as the field declaration, so the number of values stays equal
        // to the number of declared fields.
        packer.AddValue(this.FundAccount);
      }

      if (!string.IsNullOrWhiteSpace(this.OperatorNo))
      {
        packer.AddValue(this.OperatorNo);
      }

      packer.AddValue(this.AppId);
      packer.AddValue(this.AppSysInfo);
      packer.AddValue(this.AppSysInfoIntegrity);
      packer.AddValue(this.AppAbnormalType);
      packer.AddValue(this.AppPublicAddr);

      if (this.FutuSysType == '0' || this.FutuSysType == '1' || this.FutuSysType == '2')
      {
        packer.AddValue(this.FutuSysType);
      }
      else
      {
        packer.AddValue(this.CtpAppSysInfo);
        packer.AddValue(this.KsAppSysInfo);
      }
    }
  }
}
