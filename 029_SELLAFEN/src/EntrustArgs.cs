using IUV.Common.Models.Position;
using System;
using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// 报送委托参数
    /// </summary>
    public class EntrustArgs
    {
        /// <summary>
        /// Uf/Eq
        /// </summary>
        public Type Type;

        /// <summary>
        /// 买卖方向
        /// </summary>
        public string Direction;

        /// <summary>
        /// 委托列表
        /// </summary>
        public List<object> Entrusts;
    }
}
