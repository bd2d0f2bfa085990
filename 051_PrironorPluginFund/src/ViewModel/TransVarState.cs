using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// State of one transfer between two fund accounts through a bank: money goes out of the first
    /// account to the bank, then from the bank into the second. FundManageViewModel's timer reads
    /// the step (OperType) and the saved banks, users and passwords to send each request.
    /// </summary>
    internal class TransVarState
    {
        private bool _exec;
        private OperType _operType = OperType.UnKnow;
        private string _outBankNo;
        private string _fundPassword;
        private string _bankPassword;
        private RspClientBankacctQry _outBank;
        private RspClientBankacctQry _inBank;
        private UserBase _outOperUser;
        private UserBase _inOperUser;

        public int EntrustNo { get; set; }

        public double OccurBalance { get; set; }

        /// <summary>Direction of the last request sent ('1' bank to account, '2' account to bank).</summary>
        public char Direction { get; set; }

        public bool IsExec() => _exec;

        public void SetExec(bool exec) => _exec = exec;

        public OperType GetOperType() => _operType;

        public void SetOperType(OperType operType) => _operType = operType;

        public void SetOutBankNo(string bankNo) => _outBankNo = bankNo;

        public string GetOutBankNo() => _outBankNo;

        public void SetOutFundPwd(string password) => _fundPassword = password;

        public string GetFundPassWord() => _fundPassword;

        /// <summary>The same fund password serves the second account: only one is asked for.</summary>
        public string GetInFundPassWrod() => _fundPassword;

        public void SetOutBankPwd(string password) => _bankPassword = password;

        public string GetBankPassWord() => _bankPassword;

        public void SetOutBank(RspClientBankacctQry bank) => _outBank = bank;

        public RspClientBankacctQry GetOutBank() => _outBank;

        public void SetInBank(RspClientBankacctQry bank) => _inBank = bank;

        public RspClientBankacctQry GetInBank() => _inBank;

        public void SetOutOperUser(UserBase user) => _outOperUser = user;

        public UserBase GetOutOperUser() => _outOperUser;

        public void SetInOperUser(UserBase user) => _inOperUser = user;

        public UserBase GetInOperUser() => _inOperUser;
    }
}
