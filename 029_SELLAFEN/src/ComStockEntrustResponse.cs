/*
 * Carries the reply to a batch order: a list of per-order StockEntrustResponse items plus
 * batch-level values. These include init date, batch number, success and failure counts, result
 * text, error text and several order identifiers. It extends Response, so any members defined
 * there come along with these. Each property is a plain get/set pair over a private field, and
 * nothing computes one value from another. The counts, the list and the text fields are therefore
 * only as consistent as the code that fills them.
 */
using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// 批量委托响应
    /// </summary>
    public class ComStockEntrustResponse : Response
    {
        /// <summary>
        /// The list is null until assigned, and the getter hands back the stored list itself, so
        /// adding to the returned list changes this response's contents.
        /// </summary>
        private List<StockEntrustResponse> myStockEntrustResponses;
        /// <summary>
        /// 委托响应列表
        /// </summary>
        public List<StockEntrustResponse> stockEntrustResponses
        {
            get { return myStockEntrustResponses; }
            set { myStockEntrustResponses = value; }
        }

        private int initDate; //初始化日期
        /// <summary>
        /// 初始化日期
        /// </summary>
        public int InitDate
        {
            get { return initDate; }
            set { initDate = value; }
        }

        private int batchNo; //批次号
        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo
        {
            get { return batchNo; }
            set { batchNo = value; }
        }

        /// <summary>
        /// SuccessNum and FailNum are stored, not counted from the list, so they keep their old
        /// values after the list changes. For example, 3 and 1 stay even if the list now holds 2
        /// items.
        /// </summary>
        private int successNum; //成功个数
        /// <summary>
        /// 成功个数
        /// </summary>
        public int SuccessNum
        {
            get { return successNum; }
            set { successNum = value; }
        }

        private int failNum; //失败个数
        /// <summary>
        /// 失败个数
        /// </summary>
        public int FailNum
        {
            get { return failNum; }
            set { failNum = value; }
        }

        private string entrustResult; //委托结果
        /// <summary>
        /// 委托结果
        /// </summary>
        public string EntrustResult
        {
            get { return entrustResult; }
            set { entrustResult = value; }
        }

        private string entrustErrInfoStr; //委托失败信息
        /// <summary>
        /// 委托失败信息
        /// </summary>
        public string EntrustErrInfoStr
        {
            get { return entrustErrInfoStr; }
            set { entrustErrInfoStr = value; }
        }

        private string entrustNoStr; //内部委托号
        /// <summary>
        /// 内部委托号
        /// </summary>
        public string EntrustNoStr
        {
            get { return entrustNoStr; }
            set { entrustNoStr = value; }
        }

        private string reportNoStr; //申报序号
        /// <summary>
        /// 申报序号
        /// </summary>
        public string ReportNoStr
        {
            get { return reportNoStr; }
            set { reportNoStr = value; }
        }

        private string seatNoStr; //席位号
        /// <summary>
        /// 席位号
        /// </summary>
        public string SeatNoStr
        {
            get { return seatNoStr; }
            set { seatNoStr = value; }
        }

        private string entrustTimeStr; //委托时间
        /// <summary>
        /// 委托时间
        /// </summary>
        public string EntrustTimeStr
        {
            get { return entrustTimeStr; }
            set { entrustTimeStr = value; }
        }

        /// <summary>
        /// This is held as an int beside the string EntrustNoStr; the two are separate fields, and
        /// setting one does not fill the other.
        /// </summary>
        private int entrustSeriesNo;

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustSeriesNo
        {
            get { return entrustSeriesNo; }
            set { entrustSeriesNo = value; }
        }
    }
}
