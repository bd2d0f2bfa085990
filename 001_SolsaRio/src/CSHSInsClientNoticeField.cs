/*
 * Holds one client notice as six independent properties: an account identifier, body and title
 * text, a one-byte type code, and two int stamps for date and time. Each getter returns its
 * private field and each setter overwrites it with no validation. There is no required call order,
 * and nothing ties the fields together.
 */
namespace CLRHSInsTraderApi
{
    /// 客户通知
    public class CSHSInsClientNoticeField
    {
        
        /// 账户编号
        private string accountID;
        
        /// 账户编号
        public string AccountID
        {

            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
        
        /// 消息内容
        private string msgBody;
        
        /// 消息内容
        public string MsgBody
        {

            get
            {
                return this.msgBody;
            }
            set
            {
                this.msgBody = value;
            }
        }
        
        /// 消息标题
        private string msgTitle;
        
        /// 消息标题
        public string MsgTitle
        {

            get
            {
                return this.msgTitle;
            }
            set
            {
                this.msgTitle = value;
            }
        }
        
        /// 消息类型
        private sbyte msgType;
        
        /// 消息类型
        public sbyte MsgType
        {

            get
            {
                return this.msgType;
            }
            // Stores the type code as given, in the sbyte range -128 to 127; an unchecked cast
            // such as (sbyte)200 arrives here as -56.
            set
            {
                this.msgType = value;
            }
        }
        
        /// 提交日期
        private int msgDate;
        
        /// 提交日期
        public int MsgDate
        {

            // Date and time are separate ints that read 0 until set, so a notice never given a
            // date reports 0 rather than null.
            get
            {
                return this.msgDate;
            }
            set
            {
                this.msgDate = value;
            }
        }
        
        /// 提交时间
        private int msgTime;
        
        /// 提交时间
        public int MsgTime
        {

            get
            {
                return this.msgTime;
            }
            set
            {
                this.msgTime = value;
            }
        }
    }
}
