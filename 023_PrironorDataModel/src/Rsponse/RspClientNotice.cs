using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspClientNotice
    /// </summary>
    public class RspClientNotice
    {

        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// These are public fields, not properties, so binding or serializers that read only
        /// properties will not see them. Date and Time are ints.
        /// </summary>
        public string FundAccount;    //资金账号
        public char Type;  //公告类型
        public string Title;   //公告标题
        public string Content;     //公告内容
        public int Date;    //公告日期
        public int Time;    //公告时间

    }
}
