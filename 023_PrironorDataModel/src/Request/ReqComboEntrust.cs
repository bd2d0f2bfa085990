/*
 * Submits a combination order in one request. BatchNo and ComboNo identify the batch and the
 * combination, and the legs travel in two lists: SecuEntrustClobs for securities orders and
 * FutuEntrustClobs for futures and options orders. Each leg carries its own branch, trade unit,
 * market, code, direction, amount, price and EntrustReference, so legs in one request can sit in
 * different markets and trade units.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Prironor.DataModel.Request 
{
    //组合委托
    public class ReqComboEntrust
    {
        public int RequestID { get; set; }
        public string BatchNo { get; set; } //批次号
        public string ComboNo { get; set; } //组合编号

        /// <summary>
        /// Both lists are created in the constructor, so a request may hold only securities legs,
        /// only futures legs, or both. An unused list stays empty rather than null.
        /// </summary>
        public List<SecuEntrustClob> SecuEntrustClobs { get; set; }
        public List<FutuEntrustClob> FutuEntrustClobs { get; set; }
        public ReqComboEntrust()
        {
            SecuEntrustClobs = new List<SecuEntrustClob>();
            FutuEntrustClobs = new List<FutuEntrustClob>();
        }
    }

    /// <summary>
    /// One securities leg. EntrustType and CashgroupProp are single char codes, while EntrustProp
    /// is a string code.
    /// </summary>
    public class SecuEntrustClob
    {
        public int BranchNo { get; set; } //交易分支
        public string TradeUnit { get; set; } //交易单元
        public string ExchangeType { get; set; } //交易品种
        public string Code { get; set; } //证券代码
        public char EntrustBs { get; set; } //交易方向
        public int EntrustAmount { get; set; } //委托数量
        public double EntrustPrice { get; set; } //委托价格
        public char EntrustType { get; set; } //委托类型
        public string EntrustProp { get; set; } //委托属性
        public char CashgroupProp { get; set; } //资金属性
        public string EntrustReference { get; set; } //委托引用
    }

    /// <summary>
    /// One futures or options leg. Beyond the securities fields it adds futures direction, hedge
    /// type, time and volume conditions, and a double FexMinVolume. ArbitCode with SecondCode
    /// describe a combination leg, and SpringPrice and an int ValidDate complete it.
    /// </summary>
    public class FutuEntrustClob
    {
        public int BranchNo { get; set; } //交易分支
        public string TradeUnit { get; set; } //交易单元
        public string ExchangeType { get; set; } //交易品种
        public string Code { get; set; } //合约代码
        public char EntrustBs { get; set; } //交易方向
        public int EntrustAmount { get; set; } //委托数量
        public char FuturesDirection { get; set; } //期货交易方向
        public char HedgeType { get; set; } //投机套保
        public double EntrustPrice { get; set; } //委托价格
        public string EntrustProp { get; set; } //委托属性
        public char TimeCondition { get; set; } //委托条件
        public char VolumeCondition { get; set; } //成交条件
        public double FexMinVolume { get; set; } //期权下单最小数量
        public string ArbitCode { get; set; } //组合合约
        public string SecondCode { get; set; } //证券合约二
        public char WeaveType { get; set; }//Weave类型
        public double SpringPrice { get; set; } //执行价格
        public int ValidDate { get; set; } //有效日期
        public string EntrustReference { get; set; } //委托引用
    }
 
}
