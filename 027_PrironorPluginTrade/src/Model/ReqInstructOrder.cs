using Prironor.DataModel.Hq.Rsponse; 
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Request for one instruction order. It carries only values and applies no checks, so any
    /// validation has to happen before it is sent.
    /// </summary>
    public class ReqInstructOrder
    {
        /// <summary>
        /// 序号
        /// </summary>
        public string InstructionNo
        {
            get;
            set;
        }

        /// <summary>
        /// 资产账号
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount
        {
            get;
            set;
        }
 
        /// <summary>
        /// 策略编号
        /// </summary>
        public string StrategyNo
        {
            get;
            set;
        } 

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType {
            get;
            set;
        }
        
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Bs
        {
            get;
            set;
        }

        /// <summary>
        /// 开平方向
        /// </summary>
        public char Direct
        {
            get;
            set;
        }

        /// <summary>
        /// 动态套保标记
        /// </summary>
        public char Hedge
        {
            get;
            set;
        }

        /// <summary>
        /// 委托价格类型
        /// </summary>
        public char PriceType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double Price
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>

        public int Amount
        {
            get;
            set;
        }

        /// <summary>
        /// 互换标记
        /// </summary>
        public bool Swap
        {
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get;
            set; 
        } 
    }
}
