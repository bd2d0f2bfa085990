/*
 * Sets up the combination-trade window's data. The constructor wraps the current user in an
 * OptionAdapter, makes it the source of the shared EntrustData store and registers that user's
 * account there. ReAddAccount later hands the same user to the helper, which raises AccountChanged
 * for its subscribers. Both places map business type to account category the same way, so a change
 * to one should be matched in the other.
 */
using HSUCF.WPF.Core;

using Prironor.Adapter;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;

using SELLAFEN;
using SELLAFEN.DataCenter;

namespace Prironor.Plugin.OptionCombTrade.ViewModel
{

    /// <summary>
    /// OptionCombTradeViewModel
    /// </summary>
    public class OptionCombTradeViewModel : ViewModelBase
    {
        /// <summary>
        /// 获取或设置数据接口
        /// </summary>
        public IDataApi CombDataApi
        {
            get => this.dataApi;
            set
            {
                this.dataApi = value;
                // Raised after the field is stored, so bindings that re-read the property see the
                // new adapter.
                this.OnPropertyChanged("CombDataApi");
            }
        }

        /// <summary>
        /// 获取或设置路径标识符
        /// </summary>
        public string PathKey
        {
            get => this.pathKey;
            set
            {
                this.pathKey = value;
                this.OnPropertyChanged("PathKey");
            }
        }
        /// <summary>
        /// 获取或设置IComponentHelper
        /// </summary>
        public IComponentHelper ComponentHelper
        {
            get => this.componentHelper;
            set
            {
                this.componentHelper = value;
                this.OnPropertyChanged("ComponentHelper");
            }
        }

        /// <summary>
        /// 生成OptionCombTradeViewModel实例
        /// </summary>
        public OptionCombTradeViewModel()
        {
            // Assigned to the field, not the property, so no ComponentHelper change notice is
            // raised here.
            this.componentHelper = new IComponentHelper();

            // The user is read once here, and ReAddAccount reads it again, so the two can differ
            // if the current user changes in between.
            var user = ClientService.GetInstance().CurUserBase;

            this.CombDataApi = new OptionAdapter(user);
                        
            // SetDataApi must come before AddAccount so the account lands in this adapter's list.
            // The SELLAFENContext store is shared, so this replaces any source set by another window.
            SELLAFENContext.EntrustData.SetDataApi(this.CombDataApi);

            // Firm maps to Head, firm-security to Isolation and client to General; a user of any
            // other business type gets no account added.
            if(user.BusiType == BusiType.OptionRiskRoom_Firm)
            {
                SELLAFENContext.EntrustData.AddAccount(new Account
                {
                    AccountType = OptionGroupAccountType.Head,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }

            if (user.BusiType == BusiType.OptionRiskRoom_Firm_Security)
            {
                SELLAFENContext.EntrustData.AddAccount(new Account
                {
                    AccountType = OptionGroupAccountType.Isolation,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }

            if (user.BusiType == BusiType.OptionRiskRoom_Client)
            {
                SELLAFENContext.EntrustData.AddAccount(new Account
                {
                    AccountType = OptionGroupAccountType.General,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }
        }

        /// <summary>
        /// 添加对应账户进DataApi的对应账户列表中
        /// </summary>
        public void ReAddAccount()
        {
            // Does not touch EntrustData itself; the account only reaches whatever handles the
            // helper's AccountChanged event.
            var user = ClientService.GetInstance().CurUserBase;

            this.ComponentHelper.Test(user);
        }
        
        /// <summary>
        /// The data API
        /// </summary>
        private SELLAFEN.IDataApi dataApi;
        /// <summary>
        /// The path key
        /// </summary>
        private string pathKey;
        /// <summary>
        /// The component helper
        /// </summary>
        private IComponentHelper componentHelper;
    }
}
