namespace SELLAFEN
{
    /// <summary>
    /// CTP报买卖方向配置
    /// </summary>
    public class CTPEntrustBsDict
    {
        /// <summary>
        /// Display name shown next to the code in Value.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///买卖方向   0-买 1- 卖
        /// </summary>
        public string Value { get; set; }
    }


    /// <summary>
    /// CTP开平方向
    /// </summary>
    public class CTPOCDirectionDict
    {
        public string Name { get; set; }

        /// <summary>
        /// '1' 开   '2'  平仓   '3'平今 '4'平昨
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// CTP投保标记
    /// </summary>
    public class CTPHoldDirectionDict
    {
        public string Name { get; set; }

        ///<summary>
        ///投机套保标志 '1' 投机    '2' 套保  '8'自动平仓   '6'做市商
        ///</summary>
        public string Value { get; set; }
    }


    /// <summary>
    /// CTP委托状态
    /// </summary>
    public class CTPEntrustStatusDict
    {
        public string Name { get; set; }

        ///<summary>
        /// 0-全部成交 
        /// 1-部分成交 
        /// 2-部分撤单 
        /// 3-未成交 
        /// 4-已撤单
        /// 5-已成交
        ///</summary>
        public string Value { get; set; }

        /// <summary>
        /// Tells whether an order in this status may still be withdrawn.
        /// </summary>
        public bool CanWithDraw { get; set; }   //是否允许撤单
    }
}
