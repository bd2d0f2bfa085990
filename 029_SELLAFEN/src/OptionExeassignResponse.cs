/*
 * Holds one option exercise assignment record: fund and option accounts, exchange type, option and
 * underlying codes, hold direction, option and stock types, exercise price and amount, frozen
 * balance and settlement figures. It extends Response, so it also carries ErrorInfo and HasError.
 * No property here keeps a field of its own. Each getter and setter passes a lambda naming that
 * property to the GetValue and SetValue methods it inherits through Response.
 */
using System;

namespace SELLAFEN
{
    public class OptionExeassignResponse : Response
    {
        public OptionExeassignResponse()
            : base()
        {

        }
        
        /// <summary>
        /// Each accessor's lambda names the property it sits in, so when copying a property to add
        /// a new one, rename both lambdas along with the property.
        /// </summary>
        public string FundAccount
        {
            get { return GetValue(() => FundAccount); }
            set { SetValue(() => FundAccount, value); }
        }

        public string ExchangeType
        {
            get { return GetValue(() => ExchangeType); }
            set { SetValue(() => ExchangeType, value); }
        }

        public string OptionAccount
        {
            get { return GetValue(() => OptionAccount); }
            set { SetValue(() => OptionAccount, value); }
        }

        public OptionHoldDirection OptionHoldType
        {
            get { return GetValue(() => OptionHoldType); }
            set { SetValue(() => OptionHoldType, value); }
        }

        public string OptionCode
        {
            get { return GetValue(() => OptionCode); }
            set { SetValue(() =>OptionCode , value); }
        }

        public string StockCode
        {
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }

        public string OptionName
        {
            get { return GetValue(() => OptionName); }
            set { SetValue(() => OptionName, value); }
        }
        
        public Char OptionType
        {
            get { return GetValue(() => OptionType); }
            set { SetValue(() => OptionType, value); }
        }

        public string StockType
        {
            get { return GetValue(() => StockType); }
            set { SetValue(() => StockType, value); }
        }

        public double ExercisePrice
        {
            get { return GetValue(() => ExercisePrice); }
            set { SetValue(() => ExercisePrice, value); }
        }

        public double ExerciseAmount
        {
            get { return GetValue(() => ExerciseAmount); }
            set { SetValue(() => ExerciseAmount, value); }
        }

        public double ExefrozenBalance
        {
            get { return GetValue(() => ExefrozenBalance); }
            set { SetValue(() =>ExefrozenBalance, value); }
        }

        /// <summary>
        /// SettleAmount is an int while ExerciseAmount is a double, so copying a fractional amount
        /// into it needs an explicit cast, which truncates: 2.7 becomes 2.
        /// </summary>
        public int SettleAmount
        {
            get { return GetValue(() => SettleAmount); }
            set { SetValue(() =>SettleAmount , value); }
        }

        public double SettleBalance
        {
            get { return GetValue(() => SettleBalance); }
            set { SetValue(() => SettleBalance, value); }
        }
    }
}
