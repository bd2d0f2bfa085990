/*
 * Keeps option records keyed by Code and sums their TotalAmount into Count, BuyCount (IsCall true)
 * and SellCount (the rest). Update toggles a record and rebuilds the sums from the set. UpdateDec
 * shifts the sums without touching the set, so the next Update discards that shift.
 */
using System.Collections.Generic;

namespace SELLAFEN.OptionAnalysisControl
{
    /// <summary>
    /// 价内程度区域
    /// </summary>
    public class OSDeltaSection
    {
        #region 数据定义

        /// <summary>
        /// 数据
        /// </summary>
        public Dictionary<string, OSOptionSimgleData> datas { get; set; }

        /// <summary>
        /// 总数
        /// </summary>
        public decimal Count { get; set; }

        /// <summary>
        /// 买方数量
        /// </summary>
        public decimal BuyCount { get; set; }

        /// <summary>
        /// 卖方数量
        /// </summary>
        public decimal SellCount { get; set; }

        #endregion
 
        #region 函数

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="code"></param>
        public void Update(OSOptionSimgleData code)
        {
            // 移除
            if (datas.ContainsKey(code.Code))
            {
                // An existing Code is removed rather than replaced, so calling Update twice with
                // the same Code takes the record out again.
                datas.Remove(code.Code);
            }
            // 添加
            else
            {
                datas.Add(code.Code, code);
            }

            // 重置
            decimal t_CountSum = 0;
            decimal t_CountSumC = 0;
            decimal t_CountSumP = 0;

            // 统计数据
            foreach (var data in datas.Values)
            {
                // Example: with a stored call of 100 and a put of 40, adding a call of 60 gives
                // Count 200, BuyCount 160 and SellCount 40. An empty set gives all zeros.
                t_CountSum += data.TotalAmount;

                if (data.IsCall)
                {
                    t_CountSumC += data.TotalAmount;
                }
                else
                {
                    t_CountSumP += data.TotalAmount;
                }
            }

            // 重新计算
            Count = t_CountSum;
            BuyCount = t_CountSumC;
            SellCount = t_CountSumP;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="t_Dec">数据</param>
        /// <param name="isCall">是否认购</param>
        public void UpdateDec(decimal t_Dec, bool isCall)
        {
            // 计算
            Count += t_Dec;

            // Any non-call amount goes to SellCount, and a negative t_Dec lowers the sums.
            if (isCall)
            {
                BuyCount += t_Dec;
            }
            else
            {
                SellCount += t_Dec;
            }
        }

        #endregion
    }
}
