/*
 * Holds one contract leg of an option arbitrage group for display and saving. Some values are
 * stored through GetValue/SetValue inherited from Region; others are plain fields. Members marked
 * JsonIgnore hold runtime state that Newtonsoft.Json leaves out of saved JSON. Setting either buy
 * or sell holding rebuilds the combined HoldAmount text, so that text always reflects the latest
 * pair.
 */
using SELLAFEN;
using HSUCF.WPF.Core;
using System.ComponentModel;
using System.Windows;
using SELLAFEN.OptionArbitrage;
using Newtonsoft.Json;


namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// 组合合约
    /// </summary>
    public class OAGroupCode : Region
    {
        private readonly object codeLock;
        public int GroupID { get; set; }
        public string GroupCode { get; set; }
        public string MarketType { get { return GetValue(() => MarketType); } set { SetValue(() => MarketType, value); } }
        private string codeName;
        public string CodeName
        {
            get { return codeName; }
            set
            {
                codeName = value;
            }
        }

        /// <summary>
        /// Newtonsoft.Json neither writes nor reads this link, so a group loaded from JSON comes
        /// back with Option unset.
        /// </summary>
        [JsonIgnore()]
        public OAOptionCode Option { get; set; }
        [JsonIgnore()]
        public int LessAmount { get { return GetValue(() => LessAmount); } set { SetValue(() => LessAmount, value); } }

        /// <summary>
        /// StrikePrice, ContractType and MoneyMultiplier use plain backing fields, so assigning
        /// them does not go through SetValue like the neighbouring properties.
        /// </summary>
        private double groupStrikePrice;
        public double StrikePrice
        {
            get { return groupStrikePrice; }
            set { groupStrikePrice = value; }
        }
        private OptionType optionType;
        public OptionType ContractType
        {
            get { return optionType; }
            set { optionType = value; }
        }

        public OptionGroupCodeType CodeType { get { return GetValue(() => CodeType); } set { SetValue(() => CodeType, value); } }
        public EntrustBS? BSDirection { get { return GetValue(() => BSDirection); } set { SetValue(() => BSDirection, value); } }
        public int? EntrustAmount { get { return GetValue(() => EntrustAmount); } set { SetValue(() => EntrustAmount, value); } }
        public double Delta { get { return GetValue(() => Delta); } set { SetValue(() => Delta, value); } }
        private int multiplier;
        public int MoneyMultiplier
        {
            get { return multiplier; }
            set { multiplier = value; }
        }

        [JsonIgnore()]
        public int BuyHoldAmount
        {
            get { return GetValue(() => BuyHoldAmount); }
            set
            {
                // The value is stored before HoldAmount is rebuilt, because the rebuild reads
                // BuyHoldAmount back through its getter.
                SetValue(() => BuyHoldAmount, value);
                // Builds "buy / sell" from both sides, for example buy 3 and sell 1 give "3 / 1".
                HoldAmount = this.BuyHoldAmount.ToString() + " / " + this.SellHoldAmount.ToString();
            }
        }

        [JsonIgnore()]
        public int SellHoldAmount
        {
            get { return GetValue(() => SellHoldAmount); }
            set
            {
                SetValue(() => SellHoldAmount, value);
                // Mirrors the buy setter, so a change on either side refreshes the combined text.
                HoldAmount = this.BuyHoldAmount.ToString() + " / " + this.SellHoldAmount.ToString();
            }
        }

        [JsonIgnore()]
        public string HoldAmount { get { return GetValue(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }


        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }

        public OAGroupCode()
        {
            codeLock = new object();
        }
    }
}
