using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /** 8104067：客户的组合持仓查询
     * 期指业务字典：40） 8104067_客户的组合持仓查询
操作员代码 operator_no
交易单元 trade_unit
资金账户 

交易所代码 exchange_type
证券代码 stock_code_reset
证券名称 stock_name
委托方向 entrust_bs
目标数量 target_amount
合同数量 entrust_amount
闲置数量 short_amount
冻结数量 frozen_amount
成交数量 business_amount
成交金额 business_balance
成本价 cost_price
     */
    public class UfxClob
    {
        public string OperatorNo { get; set; }  //操作员代码
        public string TradeUnit { get; set; } // 交易单元    
        public string PtinvestAccount { get; set; } // 国际/境内账号
        /// <summary>
        /// ProdAccount and CombiNo are int here, while other replies carry combi_no as a string.
        /// </summary>
        public int ProdAccount { get; set; } // 理财产品代码
        public int BatchNo { get; set; } // 批次号
        public int CombiNo { get; set; } // 组合编号
        public string ExchangeType { get; set; } // 交易所类型
        public string StockCodeReset { get; set; } // 股票代码
        public string StockName { get; set; } // 股票名称
        /// <summary>
        /// EntrustBs is a single char, so a multi-character code cannot be stored.
        /// </summary>
        public char EntrustBs { get; set; } // 委托买卖(v)  entrust_bs
        public int TargetAmount { get; set; } // 目标数量(i)  target_amount
        public int EntrustAmount { get; set; } // 合同数量(i)  entrust_amount
        public int ShortAmount { get; set; } // 闲置数量(i)  short_amount
        public int FrozenAmount { get; set; } // 冻结数量(i)  frozen_amount
        public int BusinessAmount { get; set; } // 成交数量(i)  business_amount
        public double BusinessBalance { get; set; } // 成交金额 business_balance
        public double CostPrice { get; set; } // 成本价 cost_price
    }
}
