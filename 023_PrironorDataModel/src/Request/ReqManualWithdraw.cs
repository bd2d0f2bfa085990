using Prironor.DataModel.BusinessFrame;
using System.Collections.Generic;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 投顾增强版撤单请求
    /// </summary>
    public class ReqManualWithdraw : IRequest
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 证券代码
        /// 如果上交所的此值不为空，查询单个合约的委托，
        /// 输入证券代码
        /// </summary>
        public string CmdID { get; set; }

        /// <summary>
        /// 是否重复委托查上交所的撤单
        /// </summary>
        public bool isRepeatEntrust { get; set; }

        /// <summary>
        /// 委托合同号
        /// </summary>
        public List<ReqWithdrawField> EntrustNoList { get; set; }

        /// <summary>
        /// The list is created here, so callers can add entrust numbers without a null check.
        /// Repeat-entrust mode is off unless set.
        /// </summary>
        public ReqManualWithdraw()
        {
            EntrustNoList = new List<ReqWithdrawField>();
            isRepeatEntrust = false;
        }
    }
}
