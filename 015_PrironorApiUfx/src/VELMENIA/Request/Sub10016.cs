/*
 * Subscribes to topic "ims.futu.outside_warninfopush" with issue type 10016. It passes every entry
 * of FundAccounts as a single trader_account filter.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
  /// <summary>
  /// 预警推送
  /// </summary>
  public class Sub10016 : ISubscriber
  {
    public int IssueType 
    {
      get { return 10016; } 
    }

    public List<string> FundAccounts = new List<string>();
    public string TopicName()
    {
      return "ims.futu.outside_warninfopush";
    }    
    public void InitFilter(IMC2SubscribeParameter param)
    {
      string fa=string.Empty;
      char splitChar = '\u0002';
      foreach (string account in FundAccounts)
      {
          fa += account;
          fa+=splitChar;
      }
      // TrimEnd drops the separator added after the last account, so ["A","B"] gives "A", U+0002,
      // "B". It also strips separators left by trailing empty entries, and an empty list yields an
      // empty string.
      fa=fa.TrimEnd(splitChar);
      param.SetFilter("trader_account", fa);
    }
  }
}
