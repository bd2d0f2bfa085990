namespace SELLAFEN
{
    /// <summary>
    /// HS报买卖方向配置
    /// </summary>
    public class HSEntrustBsDict
    {

        /// <summary>
        /// Display name; Value holds the code as a string, not a char.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 买卖方向   '0' 买入  '1' 卖出
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// HS开平方向
    /// </summary>
    public class HSOCDirectionDict
    {
        public string Name { get; set; }

        /// <summary>
        /// '0' 开 '1' 平
        /// </summary>
        public string Value { get; set; }
    }


    /// <summary>
    /// HS委托状态
    /// </summary>
    public class HSEntrustStatusDict
    {
        public string Name { get; set; }

        ///<summary>
        ///委托状态:
        ///= 0:委托未报.
        ///= 1:委托已报.
        ///= 2:正撤消.
        ///= 3:全成交.
        ///= 4:部成交, REMQTY > 0.
        ///= 5:部成交且部撤消 REMQTY >0.
        ///= 6:非法, 委托被舍弃, REMQTY > 0.
        ///= 7:全撤消, REMQTY = 0.
        ///</summary>
        public string Value { get; set; }

        /// <summary>
        /// Tells whether an order in this status may still be withdrawn; the codes differ from the
        /// CTP ones.
        /// </summary>
        public bool CanWithDraw { get; set; }   //是否允许撤单
    }
}
