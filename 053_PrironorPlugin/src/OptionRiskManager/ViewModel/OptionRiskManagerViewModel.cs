using HSUCF.WPF.Core;

using Prironor.DataModel.Common;

using SELLAFEN;
using SELLAFEN.DataCenter;

using Prironor.Business.Core.Services;

namespace Prironor.Plugin.OptionRiskManager.ViewModel
{
    using Prironor.Adapter;

    /// <summary>
    /// 期权风控视图的视图模型
    /// </summary>
    public class OptionRiskManagerViewModel : ViewModelBase
    {
        /// <summary>
        /// 获取或设置数据接口
        /// </summary>
        public IDataApi RiskDataApi
        {
            get => this.dataApi;
            set
            {
                this.dataApi = value;
                this.OnPropertyChanged("RiskDataApi");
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
        /// 获取或设置-风控IComponentHelper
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
        /// 生成OptionRiskManagerViewModel实例
        /// </summary>
        public OptionRiskManagerViewModel()
        {
            // The helper must exist before ReAddAccount runs, because ReAddAccount calls Test on
            // it with no null check.
            this.componentHelper = new IComponentHelper();

            // CurUserBase is used without a null check, so a window opened before sign-in throws
            // here.
            var user = ClientService.GetInstance().CurUserBase;

            this.RiskDataApi = new OptionAdapter(user);

            // The data source is set before any AddAccount call, so accounts are registered
            // against this user's adapter. EntrustData is shared through SELLAFENContext, so the last
            // window built replaces the source for all of them.
            SELLAFENContext.EntrustData.SetDataApi(this.RiskDataApi);

            // The three business types are tested separately. A user of any other type registers
            // no account, and the window gets a data source with an empty account list.
            if (user.BusiType == BusiType.OptionRiskRoom_Firm)
            {
                SELLAFENContext.EntrustData.AddAccount(new Account
                {
                    AccountType = OptionGroupAccountType.Head,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }

            // The segregated firm type maps to the Isolation account type, not Head.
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
            // The user is read again here, not cached, so a user switch after construction is
            // announced with the new account.
            var user = ClientService.GetInstance().CurUserBase;

            // This raises AccountChanged rather than calling AddAccount again, so it only reaches
            // handlers subscribed to the helper by the time the window loads.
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
