/*
 * Implements a snipe algorithm order: a bindable SnipePercent setting, which Reset in the
 * constructor sets to 50, and an Entrust method that checks a request and submits it as a trade
 * command. SetHQ must be called before Entrust, because Entrust rejects the order when no quote
 * snapshot is held and takes the minimum lot and product code from that quote. Entrust checks the
 * lot multiple and may show a confirmation dialog with option expiry and risk hints. It then fills
 * a TradeCmdParam, packs SnipePercent into a protobuf payload and hands it to the command service.
 * Failures are logged and returned as false rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.CustomControls.Dialog;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Interface;
using Prironor.Log;

namespace Prironor.AlgoOrder.Official.Snipe
{
  public class SnipeOrder:IAlgoOrder, INotifyPropertyChanged
  {
    #region 算法订单

    /// <summary>
    /// 组信息
    /// </summary>
    public string Group
    {
      get { return "合众算法"; }
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
      // Looked up from resources on each read, and also placed in the confirmation title and the
      // business log in Entrust.
      get { return ResourceUtility.LoadString("Snipe_Title"); }
    }

    /// <summary>
    /// 用户界面
    /// </summary>
    public UserControl Config
    {
      // Each read builds a new SnipeConfig whose DataContext is this instance, so edits in any
      // such view write straight into SnipePercent.
      get { return new SnipeConfig(this); }
    }

    /// <summary>
    /// 服务端是否支持
    /// </summary>
    public bool IsSupportServer
    {
      get { return false; }
    }

    /// <summary>
    /// 摘要
    /// </summary>
    public string Brief
    {
      // Just the current percentage as text, so after Reset this is "50".
      get { return SnipePercent.ToString(); }
    }

    /// <summary>
    /// 热线链接
    /// </summary>
    public string Link
    {
      get { return null; }
    }

    public SnipeOrder()
    {
      // Runs through the SnipePercent setter so the default is in place before any view binds; no
      // handler is attached yet, so no event is raised.
      Reset();
    }

    /// <summary>
    /// 同一个CQS_Trader不同账户下的算法单的先后顺序
    /// </summary>
    public int Order
    {
      get { return 2; }//数值越小优先级越大
    }

    /// <summary>
    /// Backing store for SnipePercent; writing it directly skips the change notification, so bound
    /// views refresh only when the property is used.
    /// </summary>
    public double _snipePercent;
    public double SnipePercent
    {
      get
      {
        return _snipePercent;
      }
      set
      {
        // No range check is made: any double is stored and later serialized as-is.
        _snipePercent = value;
        RaisePropertyChanged("SnipePercent");
      }
    }
    /// <summary>
    /// 属性变更事件
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    public void RaisePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// 下单方法
    /// </summary>
    /// <param name="reqEntrust">委托请求</param>
    /// <param name="isServerCmd">是否是服务端订单</param>
    /// <returns></returns>
    public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
    {
      // Only ReqEntrustField requests are handled; any other type, or null, returns false without
      // logging.
      ReqEntrustField entrustParams = reqEntrust as ReqEntrustField;
      if (entrustParams == null)
      {
        return false;
      }

      // The snapshot from SetHQ supplies both the lot size checked below and the ProductID sent to
      // the server.
      if (_hq == null)
      {
        //空
        NLogger.LogBusiError(entrustParams.EntrustCode + "行情数据为空！", "");
        return false;
      }

      //合约每份数量
      int minLimitedAmount = _hq.MinLimitedAmount;
      // A lot size of zero or less is rejected before the modulo below, which would otherwise
      // divide by zero.
      if (minLimitedAmount <= 0) //每份数量无效
      {
        NLogger.LogBusiError("行情基础信息中的最小委托数量无效，\nTD接口的I08≤0！", "");
        return false;
      }
      // With a lot of 100, an amount of 300 passes and 250 fails with remainder 50; an amount of 0
      // also passes.
      if (entrustParams.EntrustAmount % minLimitedAmount != 0)
      {
        NLogger.LogBusiError("委托数量须为最小委托数量" + minLimitedAmount.ToString() + "的整数倍！", "");
        return false;
      }

      // From here on, any exception, including those from quote lookups or the dialog, is logged
      // by its message and returned as false.
      try
      {
        // Stays empty when prompting is off, so the business log then records only the order name.
        string promptMsg = "";
        // The whole confirmation step runs only while this setting is on; the dialog below can
        // switch it off.
        if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
        {
          var codeType = PublicDataService.GetInstance().GetCodeType(entrustParams.EntrustCode, entrustParams.ExchangeType);
          var entrustBs = EntrustConverter.GetBs(entrustParams.EntrustBs);
          var entrustHedge = EntrustConverter.GetHedge(entrustParams.Hedge);
          promptMsg += ResourceUtility.LoadString("Trade_OrderInfo") + ":" + entrustParams.FundAccount + ",";
          promptMsg += ResourceUtility.LoadString("Code") + ":" + entrustParams.EntrustCode + ",";
          promptMsg += ResourceUtility.LoadString("OrderDirection") + ":" + entrustBs + ",";
          promptMsg += ResourceUtility.LoadString("EntrustPrice");//"委托价:"
          promptMsg += ":" + entrustParams.EntrustPrice.ToString() + ",";
          if (codeType != BusiType.Futures)
          {
            string orderTypeStr = ResourceUtility.LoadString("OrderType") + ":";
            string orderNumStr = ResourceUtility.LoadString("OrderNum") + ":";
            // For non-futures codes the open/close flag is shown: 'A' is shown as forced open, and
            // any other value as the converter's text.
            if (entrustParams.EntrustKp == 'A')
            {
              orderTypeStr += ResourceUtility.LoadString("ForceOpen");
              orderNumStr += entrustParams.EntrustAmount.ToString();
            }
            else
            {
              orderTypeStr += (EntrustConverter.GetKp(entrustParams.EntrustKp))?.ToString() + ",";
              orderNumStr += entrustParams.EntrustAmount.ToString() + ",";
            }

            promptMsg += orderTypeStr + ",";
            promptMsg += orderNumStr + ",";
          }
          else
          {
            promptMsg += ResourceUtility.LoadString("OrderNum") + ":" + entrustParams.EntrustAmount.ToString() + ",";
          }
          promptMsg += ResourceUtility.LoadString("ListingDate") + ":" + entrustHedge + ",";//投保
          promptMsg += ResourceUtility.LoadString("SnipeRate") + ":" + this.SnipePercent.ToString();

          //期权行权提示
          string combiMsg = "";

          // Stays 0 unless the futures branch finds an underlying quote with a nonzero last price,
          // so other code types never get a risk hint.
          double curRisk = 0;
          if (codeType == BusiType.Futures)
          {
            // The quote is read as an option: exercise dates, adjustment status, trade status and
            // underlying code all come from it.
            RspQryHQSnapshot option = PublicDataService.GetInstance().GetLastHQ(entrustParams.EntrustCode, entrustParams.ExchangeType);
            // The trade date is parsed as yyyyMMdd and moved 7 days ahead, then turned back into
            // an integer, so yyyyMMdd values compare in calendar order even across month ends.
            DateTime curdate = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
            int dtOneWeek = int.Parse(curdate.AddDays(7).ToString("yyyyMMdd"));
            // An expiry within the week takes precedence; the exercise-date hint appears only when
            // the expiry is further out.
            if (option.ExeEndDate <= dtOneWeek)
            {
              combiMsg += ResourceUtility.LoadString("OptionExpirateTitle") + option.ExeEndDate.ToString() + ",";
            }
            else if (option.ExeDate <= dtOneWeek)
            {
              combiMsg += ResourceUtility.LoadString("OptionExerciseTitle") + option.ExeDate.ToString() + ",";
            }

            // Any status other than 'M' is reported with its raw character.
            if (option.OptionUpdatedStatus != 'M')
            {
              combiMsg += ResourceUtility.LoadString("ExercisePriceAdjust") + option.OptionUpdatedStatus.ToString() + ",";
            }

            if ((option.TradeStatus != null) && option.TradeStatus.Contains("N") && option.TradeStatus.Contains("Y"))
            {
              combiMsg += ResourceUtility.LoadString("Halt") +
                          (option.TradeStatus.Contains("N") ? ResourceUtility.LoadString("TradeNo") : ResourceUtility.LoadString("TradeYes")) + ",";
            }

            //计算风险度
            //查询标的证券
            RspQryHQSnapshot et = PublicDataService.GetInstance().GetLastHQ(option.UnderlyingCode, entrustParams.ExchangeType);
            // Both formulas divide by the strike and are clipped at 0: a put with strike 3.0 and
            // the underlying at 2.4 gives (3.0 - 2.4) / 3.0 = 0.2.
            if (et != null && et.LastPx != 0)
            {
              //行权价
              if (option.GetOptionType() == OptionType.PUT)
              {
                //认沽期权
                curRisk = Math.Max((option.ExePrice - et.LastPx) / option.ExePrice, 0);
              }
              else if(option.GetOptionType() == OptionType.CALL)
              {
                //认购期权
                curRisk = Math.Max((et.LastPx - option.ExePrice) / option.ExePrice, 0);
              }
            }
          }
          // The cast truncates: 0.2 gives 20 and the lower band, 0.305 gives 30 and the higher
          // band, and anything below 0.01 gives 0 and no hint.
          int nRisk = (int)(curRisk * 100);
          if (nRisk >= 30)
          {
            combiMsg += string.Format("RiskHighFormat", ResourceUtility.LoadString("OrderRiskTitle"),
              ResourceUtility.LoadString("RiskEndReason1"), nRisk);
          }
          else if (nRisk > 0)
          {
            combiMsg += string.Format("RiskHighFormat", ResourceUtility.LoadString("OrderRiskTitle"),
              ResourceUtility.LoadString("RiskEndReason2"), nRisk);
          }

          // The dialog takes a title, the order details with a trailing comma, and the collected
          // hints.
          MTOrderConfirmDialog orderDlg = new MTOrderConfirmDialog("Confirm3" + Name + "Confirm5" + ResourceUtility.LoadString("Confirm4")
            ,
            promptMsg + ",",
            combiMsg);

          // A false result cancels the order before anything is logged or sent.
          if (!orderDlg.ShowModal())
          {
            return false;
          }
          // When prompt-again is unchecked, prompting is turned off and the system settings are
          // saved at once, so later orders skip this dialog.
          if (!orderDlg.promptAgain)
          {
            //设置配置
            ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
            //保存
            ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
          }
        }

        //业务日志
        NLogger.LogBusiBasic("ProviderMsg2" + Name + " " + promptMsg.Replace(",", "").Replace("[", ""), "");

        // Filled from the request except ProductID, which comes from the SetHQ quote; strategy and
        // execution ids are left empty.
        var param = new TradeCmdParam();
        param.OperatorID = entrustParams.OperatorNo; //操作员号
        param.AccountID = entrustParams.FundAccount; //账户
        param.Password = entrustParams.Password; //交易密码
        param.StrategyKey = "";
        param.ExecuteID = "";

        //以上通用
        param.EntrustCode = entrustParams.EntrustCode; //代码
        param.ExchangeType = entrustParams.ExchangeType;
        param.ProductID = _hq.HqTypeCode;
        param.EntrustBs = entrustParams.EntrustBs;
        param.EntrustKp = entrustParams.EntrustKp;
        param.HedgeType = entrustParams.Hedge; //投保标记
        param.EntrustAmount = entrustParams.EntrustAmount; //委托量
        param.EntrustPrice = entrustParams.EntrustPrice; //委托价
        param.CombiNo = entrustParams.CombiNo;
        param.ProdAccount = entrustParams.ProdAccount;
        param.TraderId = entrustParams.TraderId;

        param.TriggerID = "TOP"; //触发条件.默认表示最新价触发

        //控制单
        var snipeProto = new SnipeOrderModelProto();
        // Only SnipePercent travels in the payload.
        snipeProto.OrderPercent = this.SnipePercent;
        // The size is computed first so the array matches the encoded message exactly.
        int orderParamsSize = snipeProto.CalculateSize();
        var orderParamsBytes = new byte[orderParamsSize];
        snipeProto.WriteTo(new CodedOutputStream(orderParamsBytes));
        //传输到服务器
        param.ExtraParamLen = orderParamsSize;
        // ExtraParamLen must equal the length of this array.
        param.ExtraParam = orderParamsBytes;

        int ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.GenerateSnipeOrder, ClientService.GetInstance().CurOperatorNo, param, true, 0);
        // Any nonzero code is logged as a failure; zero means the command was created, and Entrust
        // returns true.
        if (ret != 0)
        {
          NLogger.LogBusiError("构造请求失败！错误码：" + ret.ToString(), "");
          return false;
        }
      }
      catch (Exception err)
      {
        NLogger.LogBusiError(err.Message, "");
        return false;
      }
      return true;
    }

    /// <summary>
    /// 重置为默认
    /// </summary>
    public void Reset()
    {
      // Raising the change event lets any bound view show the reset value.
      this.SnipePercent = 50;
    }

    /// <summary>
    /// 设置方向
    /// </summary>
    /// <param name="entrustBs"></param>
    public void SetDirection(char entrustBs)
    {
    }

    /// <summary>
    /// Null until SetHQ is called; each call replaces it.
    /// </summary>
    private RspQryHQSnapshot _hq = null;

    /// <summary>
    /// 设置行情
    /// </summary>
    /// <param name="hq"></param>
    public void SetHQ(RspQryHQSnapshot hq)
    {
      // Passing null here makes later Entrust calls fail at the quote check.
      _hq = hq;
    }
    #endregion
  }
}
