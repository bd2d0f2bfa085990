/*
 * Exports working orders to an .xls sheet laid out as condition orders, one row per order. The
 * constructor fixes the column list: each entry pairs a field key with a localized caption, and
 * some captions list the numeric codes accepted for that column. ExportToCondition asks for a file
 * name and refuses a file another process holds open, checked through FileIsUsed. It then writes a
 * key row and a caption row from that list, followed by one row per eligible order with its
 * remaining quantity and default condition settings. At the end it reports success or logs the
 * exception.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Forms;

namespace Prironor.Plugin.Trade.Common
{
    public class OrderExportToConditionHelper
    {
        /// <summary>
        /// Shared instance; captions are resolved once, when it is constructed, not on each export.
        /// </summary>
        public static OrderExportToConditionHelper Instance = new OrderExportToConditionHelper();

        /// 全局锁，写队列时
        private static Object lockObj = new Object();

        /// <summary>
        /// excel表头
        /// </summary>
        private List<KeyValuePair<string, string>> excelColumnHeader;

        /// <summary>
        /// Builds 19 columns in the order that rows are written. Key goes to the first sheet row
        /// and Value, the localized caption, to the second. The captions for EntrustPrice,
        /// CoditionType and StopLossType append their numbered choices, such as "0." before the
        /// first option.
        /// </summary>
        public OrderExportToConditionHelper()
        {
            this.excelColumnHeader = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("FundAccount", ResourceHelper.LoadString("strFundAccount")),//资金账号
                new KeyValuePair<string, string>("ContractCode", ResourceHelper.LoadString("strContract")),//合约
                new KeyValuePair<string, string>("Bs", ResourceHelper.LoadString("strBuyingAndSelling")),//买卖
                new KeyValuePair<string, string>("Direction", ResourceHelper.LoadString("strOpenClose")),//开平
                new KeyValuePair<string, string>("Weavetype", ResourceHelper.LoadString("strWeaveType")),//投机套保
                new KeyValuePair<string, string>("Hedge", ResourceHelper.LoadString("strTradeHedge")),//套保
                new KeyValuePair<string, string>("EntrustPrice", ResourceHelper.LoadString("strEntrustPrice") +"(0."+ ResourceHelper.LoadString("strLatestPrice")+" 1."+ ResourceHelper.LoadString("strArbQueuePrice") + " 2." + ResourceHelper.LoadString("strArbOpponetPrice") + ")"),//委托价格
                new KeyValuePair<string, string>("OverTick", ResourceHelper.LoadString("strOverTick")),//+跳
                new KeyValuePair<string, string>("EntrustAmount", ResourceHelper.LoadString("strEntrustAmount")),//委托手数
                new KeyValuePair<string, string>("CoditionType", ResourceHelper.LoadString("strType")+"(0."+ResourceHelper.LoadString("strTradePriceConditionOrder")+
                    " 1."+ ResourceHelper.LoadString("strTradeTimeConditionOrder") +  " 2."+ ResourceHelper.LoadString("strTradeOpenTriggerOrder") +
                    " 3."+ ResourceHelper.LoadString("strTradeManualTriggerOrder")+")"), //条件单类型
                new KeyValuePair<string, string>("LastExpress", ResourceHelper.LoadString("strLastExpress")),//最新触发价比较符号
                new KeyValuePair<string, string>("LastExpressEx", ResourceHelper.LoadString("strLastPricetype")),//最新触发价比较价格
                new KeyValuePair<string, string>("TriggerTime", ResourceHelper.LoadString("strTriggerTime")),//设定触发时间
                new KeyValuePair<string, string>("AddPriceExpress", ResourceHelper.LoadString("strAddPriceExpress")),//买卖升贴水条件比较符号
                new KeyValuePair<string, string>("AddPriceEx", ResourceHelper.LoadString("strAddPriceEx")),//买卖升贴水
                new KeyValuePair<string, string>("TimeType", ResourceHelper.LoadString("strTimeType")),//有效时限
                new KeyValuePair<string, string>("StopLossType", ResourceHelper.LoadString("strStopLossType")+"(0."+ ResourceHelper.LoadString("strTradeNone")
                                                    +" 1."+ ResourceHelper.LoadString("strTradeStopLossProfitSpread")
                                                    +" 2."+ ResourceHelper.LoadString("strLimitStopProfit")
                                                    +" 3."+ ResourceHelper.LoadString("strLimitStopLoss")
                                                    +" 4."+ ResourceHelper.LoadString("strTradeStopLossProfitPrice")
                                                    +" 5."+ ResourceHelper.LoadString("strSpecifiedPriceProfit")
                                                    +" 6."+ ResourceHelper.LoadString("strSpecifiedPriceStop")+")"), //止盈止损
                new KeyValuePair<string, string>("LProfitPrice", ResourceHelper.LoadString("strLProfitPrice")+ResourceHelper.LoadString("strStopLossInfo")),//止盈价格
                new KeyValuePair<string, string>("LLossPrice", ResourceHelper.LoadString("strLLossPrice")+ResourceHelper.LoadString("strStopLossInfo"))//止损价格
            };
        }

        /// <summary>
        /// 导出条件单
        /// </summary>
        public void ExportToCondition(List<RspQryOrder> tlist)
        {
            // Null or empty input shows a notice and returns before any dialog opens.
            if (tlist == null || tlist.Count == 0)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strNoOrderToExport"), ResourceUtility.LoadString("strInformation"));
                return;
            }
            // WinForms SaveFileDialog; the default file name is used unless the user changes it,
            // and cancelling the dialog ends the export without a message.
            SaveFileDialog sfd = new SaveFileDialog
            {
                Title = ResourceHelper.LoadString("strExportToConditionOrder"),
                DefaultExt = "xls",
                Filter = "Excel Files (*.xls)|*.xls",
                RestoreDirectory = true,
                FileName = "挂单转开盘条件单",
            };
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                { 
                    // An existing file that cannot be opened exclusively is refused before
                    // ExcelOperator touches it; a new file name passes because FileIsUsed returns
                    // false for a missing file.
                    if (FileIsUsed(sfd.FileName)) 
                    { 
                        HsMessageBox.Show(sfd.FileName + "文件被占用,请关闭后再进行导入！"); 
                        return; 
                    }
                    ExcelOperator excel = new ExcelOperator(sfd.FileName);
                    string errMsg = string.Empty;
                    // The failure text from Open is shown to the user and nothing is written.
                    if (!excel.Open(ExcelOperatorAccess.ReadWrite, ref errMsg))
                    {
                        HsMessageBox.Show(errMsg);
                        return;
                    }
                    // Row 0 holds the field keys and row 1 the captions, both taken from
                    // excelColumnHeader in the same order; order rows start at 2.
                    int row = 0;
                    List<string> tnam = excelColumnHeader.Select(x => x.Key).ToList();
                    excel.WriteRow(row++, 0, tnam);
                    List<string> head = excelColumnHeader.Select(x => x.Value).ToList();
                    excel.WriteRow(row++, 0, head);
                    foreach (RspQryOrder item in tlist)
                    {
                        // Orders in a final state and user combination orders are skipped with an
                        // info log. Because row is advanced only when a row is written, skipped
                        // orders leave no blank lines.
                        if (item.IsFinalState)
                        {
                            NLogger.LogSysInfo("条件单导出跳过,委托状态无需导出为条件单,委托号:" + item.EntrustNo + ",合约:" + item.EntrustCode + ",合约状态:" + EntrustConverter.GetStatus(item.EntrustStatus), "");
                            continue;
                        }

                        if (item.ExchangeType == "UserComb")
                        {
                            NLogger.LogSysInfo("条件单导出跳过,交易类型校验自由组合无需导出为条件单,委托号:" + item.EntrustNo + ",合约:" + item.EntrustCode + ",合约状态:" + EntrustConverter.GetStatus(item.EntrustStatus), "");
                            continue;
                        }

                        // Only the part still working is exported: 10 entrusted, 3 filled and 2
                        // withdrawn gives 5. A result of zero or less skips the order with a
                        // warning.
                        int needOrderNum = item.EntrustAmount - item.BusinessAmount - item.WithdrawAmount;
                        if(needOrderNum <= 0)
                        {
                            NLogger.LogBusiWarn("条件单导出跳过,需要挂单手数不合法,委托号:" + item.EntrustNo + ",合约:" + item.EntrustCode + ",所需挂单手数:" + needOrderNum, "");
                            continue;
                        }
                        //【条件单类型】/【0 价格】【1 时间】【2 触发】【3 手动】
                        CoditionType coditionType = CoditionType.Open;
                        //【最新成交价最小变动价】/【(25120-10)】
                        string coditionTriggerMemo = "";
                        //【最新成交价比较符号】/【T,G,L,F】
                        double coditionTriggerValue = 0;
                        //买卖升贴水
                        int orderCoditionSlippage = 0;
                        //买卖升贴水条件比较符号
                        string orderSlippageExpress = "";
                        //买卖升贴水
                        double orderSildeTick = 0;
                        //时间条件/【0 HH:mm:ss】
                        DateTime entrustConditionTime = DateTime.Now;
                        //委托有效时间【0 当日有效(GFD)】【1 至指定时间前有效(GTT)】【2 长期有效(GTC)】
                        TimeType entrustConditionValidTime = TimeType.Today;
                        //条件单止盈止损【0 无止盈时】【1 指定跳数止盈止损】【2 指定价差止盈】【3 指定价差止损】【4 具体价格止盈】【5 指定价格止损】【6 指定价格止盈】【7 指定价格止损】
                        StopLossType stopLossType = StopLossType.None;

                        //设定的止赢价格
                        double profitPracticalPrice = 0;

                        //设定的止损价格
                        double lossPracticalPrice = 0;

                        // Values are written by position and must line up with excelColumnHeader:
                        // 19 entries, indexes 0 to 18. Each condition field takes the defaults set
                        // above: condition type Open, validity Today, no stop-loss, zero ticks,
                        // zero trigger and stop prices, and empty comparison symbols. The trigger
                        // time is the moment the row is built, formatted HH:mm:ss. Enum columns go
                        // through ConditionModel.GetDescriByEnumValue, and order codes go through
                        // EntrustConverter.
                        List<string> row1 = new List<string>
                        {
                            item.FundAccount,//0资金账号
                            item.EntrustCode,//1合约
                            EntrustConverter.GetBs(item.EntrustBs).ToString(),//2买卖
                            EntrustConverter.GetKp(item.EntrustKp).ToString(),//3开平
                            EntrustConverter.GetWeaveType(item.WeaveType).ToString(),//4投机套保
                            EntrustConverter.GetHedge(item.Hedge).ToString(),//5套保
                            item.EntrustPrice.ToString(),//6委托价格
                            orderCoditionSlippage.ToString(),//7+跳
                            needOrderNum.ToString(),//8委托手数
                            ConditionModel.GetDescriByEnumValue(coditionType), //9条件单类型
                            orderSlippageExpress.ToString(),//10最新触发价比较符号
                            orderSildeTick.ToString(),//11最新触发价比较价格
                            entrustConditionTime.ToString("HH:mm:ss"),//12设定触发时间
                            coditionTriggerMemo.ToString(),//13买卖升贴水条件比较符号
                            coditionTriggerValue.ToString(),//14买卖升贴水
                            ConditionModel.GetDescriByEnumValue(entrustConditionValidTime),//15有效时限
                            ConditionModel.GetDescriByEnumValue(stopLossType),//16止盈止损
                            profitPracticalPrice.ToString(),//17止盈价格
                            lossPracticalPrice.ToString()//18止损价格
                        };
                        excel.WriteRow(row++, 0, row1);
                    }
                    // The file is closed and success is shown only after every row has been
                    // written. An exception is logged with its stack trace, and the user sees no
                    // message.
                    excel.Close();
                    HsMessageBox.Show(ResourceHelper.LoadString("strExportDataSucceed"));
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError("导出条件单委托出错 错误信息:" + ex.Message + "\r\n" + ex.StackTrace, "ExportToCondition");
                }
            }
        }

        /// <summary>
        /// Reports whether an existing file is held elsewhere by trying to open it for read and
        /// write with FileShare.None; if that open throws, the file counts as in use. A missing
        /// path returns false, and the test stream is closed in finally, so the check leaves no
        /// lock behind.
        /// </summary>
        public bool FileIsUsed(string fileFullName)
        {
            bool result = false;

            if (!System.IO.File.Exists(fileFullName))
            {
                result = false;
            }
            else
            {
                System.IO.FileStream fileStream = null;

                try
                {
                    fileStream = System.IO.File.Open(fileFullName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

                    result = false;
                }
                catch (System.IO.IOException)
                {
                    result = true;
                }
                catch (Exception)
                {
                    result = true;
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }

            return result;
        }

    }
}
