namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 指令状态
    /// </summary>
    public enum InstructStatus
    {
        /// <summary>
        /// Values are the ASCII codes of '1' to '6', so a status can be cast to char and compared
        /// with the char InstructStatus in requests and responses.
        /// </summary>
        PendingApproval=0x31,  //N 待审核
        Canceled=0x32,   //已撤单 F
        Approvaled=0x33,  //是=Y 已审核
        Rejected=0x34,   //否=S 废弃  审核不通过
        Executing=0x35,  //Y/N 委托中  关注委托状态费弃和待报
        Finished=0x36,   //委托完成 已成
    }
}
