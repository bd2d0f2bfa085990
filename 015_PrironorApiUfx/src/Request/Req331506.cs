/*
 * Packs the function 331506 app login, sending the CTP and KS info as raw byte blocks. InitParams
 * declares fields and then appends values in the same order. OperatorNo and FundAccount are each
 * included only when not blank. Each raw block is included only when its length property is above
 * zero. The length property, not the array, sets the declared width of the raw field.
 */
namespace Prironor.Api.Ufx.Request
{
  using Prironor.Api.Ufx.Comm;
  using Prironor.Api.Ufx.T2Conn;
  using Prironor.Api.Ufx.Impl;

  /// <summary>
  /// (331506)客户应用登录
  /// </summary>
  public class Req331506 : IApiReq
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

    /// <summary>(app_sys_info)应用系统信息串</summary>
    public string AppSysInfo { get; set; }    

    /// <summary>(app_sys_info_integrity)应用系统信息串完整性</summary>
    public string AppSysInfoIntegrity { get; set; }

    /// <summary>(app_abnormal_type)应用异常标志</summary>
    public char AppAbnormalType { get; set; }

    /// <summary>(app_last_login_time)应用上次登录时间</summary>
    public string AppLoginTime { get; set; }

    /// <summary>(app_public_addr)应用系统公网地址</summary>
    public string AppPublicAddr { get; set; }

    /// <summary>(ctp_app_sys_info_length)应用系统信息串(CTP)长度</summary>
    public int CtpAppSysInfoLength { get; set; }

    /// <summary>(ctp_app_sys_info)应用系统信息串(CTP)</summary>
    public byte[] CtpAppSysInfo { get; set; }

    /// <summary>(ks_app_sys_info_length)应用系统信息串(铠盛衍)长度</summary>
    public int KsAppSysInfoLength { get; set; }

    /// <summary>(ks_app_sys_info)应用系统信息串(铠盛衍)</summary>
    public byte[] KsAppSysInfo { get; set; }

    /// <summary>
    /// (op_station)站点地址
    /// </summary>
    public string OpStation { get; set; }

    public int FunctionID
    {
      get
      {
        return 331506;
      }
    }

    /// <summary>
    /// 初始化字段与绑定字段的值
    /// </summary>
    /// <param name="packer">T2打包组件</param>
    /// <param name="t2">T2连接器(在不依赖IT2的重载这个参数是为了支持原来使用Ufx1.0的反射来初始化Xxx_ApiRequest.cs)</param>
    public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    {
      packer.AddField("session_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

      // 该组字段只可填其中之一
      if (!string.IsNullOrWhiteSpace(this.OperatorNo))
      {
        // Tested separately from FundAccount. Two non-blank values send both fields, and two blank
        // ones send neither.
        packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      }

      if (!string.IsNullOrWhiteSpace(this.FundAccount))
      {
        packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      }

      packer.AddField("app_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("app_sys_info", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("app_sys_info_integrity", T2PackerFieldType.TYPE_STRING, 16000000, 4);
      packer.AddField("app_abnormal_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

      if (this.CtpAppSysInfoLength > 0)
      {
        // The width passed here is CtpAppSysInfoLength, not the fixed 16000000 used for the other
        // fields. For example, a length of 256 declares a raw field of width 256, and
        // CtpAppSysInfo is appended later. A length of 0 or below drops both the field and its
        // value, whatever the array holds.
        packer.AddField("ctp_app_sys_info", T2PackerFieldType.TYPE_RAW, this.CtpAppSysInfoLength, 4);
      }

      if (this.KsAppSysInfoLength > 0)
      {
        packer.AddField("ks_app_sys_info", T2PackerFieldType.TYPE_RAW, this.KsAppSysInfoLength, 4);
      }

      // Value order mirrors the declarations: session_id, operator_no, fund_account, the four app
      // fields, then the CTP block and the KS block.
      packer.AddValue(this.SessionId);

      // 该组字段只可填其中之一
      if (!string.IsNullOrWhiteSpace(this.OperatorNo))
      {
        packer.AddValue(this.OperatorNo);
      }

      if (!string.IsNullOrWhiteSpace(this.FundAccount))
      {
        packer.AddValue(this.FundAccount);
      }

      packer.AddValue(this.AppId);
      packer.AddValue(this.AppSysInfo);
      packer.AddValue(this.AppSysInfoIntegrity);
      packer.AddValue(this.AppAbnormalType);

      // Uses the same length test as the declaration, so a raw field and its bytes are included or
      // left out together.
      if (this.CtpAppSysInfoLength > 0)
      {
        packer.AddValue(this.CtpAppSysInfo);
      }

      if (this.KsAppSysInfoLength > 0)
      {
        packer.AddValue(this.KsAppSysInfo);
      }
    }
  }
}
