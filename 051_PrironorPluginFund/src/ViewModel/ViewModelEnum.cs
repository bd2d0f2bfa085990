using System.Windows;
using System.Windows.Controls;
using Prironor.Common;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Business.Core;
using Prironor.CustomControls;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.Log;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// Values are character codes, so the underlying ints are the ASCII codes '1' to '6' (49 to
    /// 54), not 1 to 6; casting to char yields the digit sent.
    /// </summary>
    public enum TransferType : int
    {
        Futu2Option = '1', //49
        Option2Futu = '2',//50	
        /// <summary>
        /// RollIn 账户转入
        /// </summary>
        RollIn = '3',//51	
         /// <summary>
        /// RollOut 账户转出
        /// </summary>
        RollOut = '4',//52	

         /// <summary>
        /// SpeedTradingIn 极速交易账户转入
        /// </summary>
        SpeedTradingIn = '5',//53	
        /// <summary>
        /// SpeedTradingOut 账户转出
        /// </summary>
        SpeedTradingOut = '6',//54	
    }


    /// <summary>
    /// Same codes as RollIn/RollOut in TransferType but starting at '0', so casting between the two
    /// enums by value mismatches.
    /// </summary>
    public enum MultiTranferType : int
    {
        RollIn = '0',  //48
        RollOut = '1', //49
    }
    public enum FundTranferType : int
    {
        SpeedTradingIn = '0',  //48
        SpeedTradingOut = '1', //49
    }

    /// <summary>
    /// Plain integers, unlike the character-coded transfer enums; UnKnow is -1 so it never collides
    /// with a real step.
    /// </summary>
    public enum OperType : int
    {
        UnKnow = -1,
        /// <summary>
        /// 现数转出
        /// </summary>
        OutBalance = 1,
        /// <summary>
        /// 待现数转出
        /// </summary>
        WaitOutBalance = 2,
        /// <summary>
        /// 查询现数转出
        /// </summary>
        QryOutBalance = 3,
        /// <summary>
        /// 现数转入
        /// </summary>
        InBalance = 4,
        /// <summary>
        /// 待现数转入
        /// </summary>
        WaitInBalance = 5,
        /// <summary>
        /// 查询现数转入
        /// </summary>
        QryInBalance = 6
    }

 
}
