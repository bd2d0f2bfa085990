/*
 * Backs a password-change form. The constructor fills the selectable accounts and picks a default
 * one, and the two flags say which password is meant. ModPwdCommand combines the command parameter
 * with the selected account into a change request and passes it to the shared ClientService
 * instance. This class reads no reply to that request.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Log;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Prironor.Plugin.Fund.ViewModel
{
    public class ModPasswordVM:ValidationData
    {


        #region

        /// <summary>
        /// Accounts offered for selection. The list is filled once, in the constructor.
        /// </summary>
        private List<UserBase> _userBaseList;
        private UserBase _defaultUserBase;
        private string _masInfo;
        private bool _isTradePasswd;
        /// <summary>
        /// IsTradePasswd and IsFundPasswd are stored separately, and only IsTradePasswd is read
        /// when the request is built.
        /// </summary>
        private bool _isFundPasswd;

        public List<UserBase> UserBaseList
        {
            get { return _userBaseList; }
            set
            {
                _userBaseList = value;
                NotifyPropertyChange(() => UserBaseList);
            }
        }

        public UserBase DefaultUserBase
        {
            get { return _defaultUserBase; }
            set
            {
                _defaultUserBase = value;
                NotifyPropertyChange(() => DefaultUserBase);
            }
        }

        public string MasInfo
        {
            get { return _masInfo; }
            set
            {
                _masInfo = value;
                // Validation runs before the change notification, so the error state is already
                // recorded when bound views read MasInfo again.
                ValidateMasInfo();
                NotifyPropertyChange(() => MasInfo);
            }
        }

        public bool IsTradePasswd
        {
            get { return _isTradePasswd; }
            set
            {
                _isTradePasswd = value;
                NotifyPropertyChange(() => IsTradePasswd);
            }
        }
        public bool IsFundPasswd
        {
            get { return _isFundPasswd; }
            set
            {
                _isFundPasswd = value;
                NotifyPropertyChange(() => IsFundPasswd);
            }
        }

        //验证密码
        public void ValidateMasInfo()
        {

            // An empty value first clears any error on MasInfo. SetError is then still called with
            // the same value, whatever it is.
            if (string.IsNullOrEmpty(MasInfo))
            {
                ClearError(()=>MasInfo);
            }
            SetError(()=>MasInfo, MasInfo);//验证

        }
        #endregion

        public ModPasswordVM()
        {
            // Accounts of the fund-company business type are preferred. When that query returns
            // none, every known user is offered instead.
            var userBases = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.fundcompany);

            if (userBases.Count==0)
            {
                UserBaseList = new List<UserBase>(ClientService.GetInstance().GetAllUsers());
            }
            else
            {
                UserBaseList =new List<UserBase>(userBases);
            }

            // This stays null when the list is empty. ModPwdCommand needs a selection because it
            // reads AccountID and BrokerID from it.
            DefaultUserBase = UserBaseList.FirstOrDefault();

            // The trade password is the one selected by default.
            IsTradePasswd = true;
            IsFundPasswd = false;

        }     

        //密码修改
        public ICommand ModPwdCommand
        {
            get
            {
                // A new command object is returned on each get. The parameter must be a string
                // array with the current password at index 0 and the new password at index 1.
                return new RelayCommand<object>(parameter =>
                {
                    ReqClientPwdMod model = new ReqClientPwdMod();
                    string[] pars = parameter as string[];

                    model.FundAccount = DefaultUserBase.AccountID;
                    model.Password = pars[0];
                    model.NewPassword = pars[1];
                    // When IsTradePasswd is set, type '2' is sent. Any other state, including
                    // IsFundPasswd alone, sends '1'.
                    if (IsTradePasswd)
                    {
                        model.PasswordType = '2';
                    }
                    else
                    {
                        model.PasswordType = '1';
                    }
                    model.BrokerID = DefaultUserBase.BrokerID;

                    ClientService.GetInstance().ReqClientPwdMod(model,DefaultUserBase);
                });
            }
        }       
    }
}
