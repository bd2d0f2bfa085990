/*
 * Pairs an account string with a BusiType value in one settable object.
 */
namespace Prironor.DataModel.Common
{
    //用户选择（切换账户，切换窗体）
    public class UserSwitch
    {
        public string AccountContent { get; set; }
        public BusiType Busi { get; set; }
    }
}
