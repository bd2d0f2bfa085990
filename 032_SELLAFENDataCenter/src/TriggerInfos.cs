/*
 * Holds the identity of a trigger: account, account type, trigger id and text, model id and
 * strategy id; TriggerLogger copies all of these except TriggerInfo into its records.
 */
namespace SELLAFEN.DataCenter
{
    public class TriggerInfos
    {
        /// <summary>
        /// Copies only AccountID and AccountType; the other properties stay null until assigned.
        /// </summary>
        public TriggerInfos(Account account)
        {
            this.Account = account.AccountID;
            this.AccountType = account.AccountType;
        }

        public TriggerInfos()
        {
        }

        public OptionGroupAccountType AccountType
        {
            get;
            set;
        }

        public string Account
        {
            get;
            set;
        }

        public string TriggerId
        {
            get;
            set;
        }

        public string TriggerInfo
        {
            get;
            set;
        }

        public string ModelId
        {
            get;
            set;
        }

        public string StrategyID
        {
            get;
            set;
        }
    }
}
