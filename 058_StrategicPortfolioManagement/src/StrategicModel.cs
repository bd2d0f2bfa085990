/*
 * Describes one strategy row: its number and names, margin occupied, the open interest positions
 * that make it up, and an effective flag. It also holds pricing parameters, account identifiers,
 * properties with a _back suffix and an expiry date. StrategicNo, StrategicName and
 * StrategicNameExtra are plain auto-properties. Every other property stores its value through
 * GetValue and SetValue of ViewModelBase. System is imported for DateTime, and
 * System.Collections.ObjectModel for ObservableCollection.
 */
using System;
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;

namespace StrategicPortfolioManagement
{
    public class StrategicModel : ViewModelBase
    {
        /// <summary>
        /// Nothing in this class reads IsBlankRow or sets it from other values, so the code that
        /// fills the row decides its meaning.
        /// </summary>
        public bool IsBlankRow
        {
            get { return GetValue<bool>(() => IsBlankRow); }
            set { SetValue<bool>(() => IsBlankRow, value); }
        }

        /// <summary>
        /// These three are plain auto-properties, so assignments to them bypass SetValue. Whatever
        /// SetValue does on a change does not happen for them.
        /// </summary>
        public int StrategicNo { get; set; }

        public string StrategicName { get; set; }

        public string StrategicNameExtra { get; set; }

        /// <summary>
        /// 保证金占用
        /// </summary>
        public double DepositOccupy
        {
            get { return GetValue<double>(() => DepositOccupy); }
            set { SetValue<double>(() => DepositOccupy, value); }
        }
        
        /// <summary>
        /// 持仓
        /// </summary>
        public ObservableCollection<OpenInterestModel> OpenInterests
        {
            // Assigning a new collection goes through SetValue. Adding or removing positions in
            // the existing collection instead raises that collection's own CollectionChanged event
            // and does not touch this property.
            get { return GetValue<ObservableCollection<OpenInterestModel>>(() => OpenInterests); }
            set { SetValue<ObservableCollection<OpenInterestModel>>(() => OpenInterests, value); }
        }

        public bool IsEffective
        {
            get { return GetValue<bool>(() => IsEffective); }
            set { SetValue<bool>(() => IsEffective, value); }
        }


        /// <summary>
        /// These pricing inputs are stored as given: doubles for d_dividend, d_riskFreeRate and
        /// self_volatility, and ints for d_expirationTime and volatility_type. No range check is
        /// applied.
        /// </summary>
        public double d_dividend
        {
            get { return GetValue<double>(() => d_dividend); }
            set { SetValue<double>(() => d_dividend, value); }
        }

        public double d_riskFreeRate
        {
            get { return GetValue<double>(() => d_riskFreeRate); }
            set { SetValue<double>(() => d_riskFreeRate, value); }
        }

        public int d_expirationTime
        {
            get { return GetValue<int>(() => d_expirationTime); }
            set { SetValue<int>(() => d_expirationTime, value); }
        }

        public int volatility_type
        {
            get { return GetValue<int>(() => volatility_type); }
            set { SetValue<int>(() => volatility_type, value); }
        }

        public double self_volatility
        {
            get { return GetValue<double>(() => self_volatility); }
            set { SetValue<double>(() => self_volatility, value); }
        }

        /// <summary>
        /// client_id and stock_client_id are independent strings. An empty value is stored as is,
        /// and neither is checked against the other.
        /// </summary>
        public string client_id
        {
            get { return GetValue<string>(() => client_id); }
            set { SetValue<string>(() => client_id, value); }
        }

        public string stock_client_id
        {
            get { return GetValue<string>(() => stock_client_id); }
            set { SetValue<string>(() => stock_client_id, value); }
        }

        /// <summary>
        /// The _back properties are all strings, even where the content may be numeric, such as
        /// BusinessAmount_back. Nothing in this class fills them from the other properties.
        /// </summary>
        public string statuNo_back
        {
            get { return GetValue<string>(() => statuNo_back); }
            set { SetValue<string>(() => statuNo_back, value); }
        }

        public string entrustReference_back
        {
            get { return GetValue<string>(() => entrustReference_back); }
            set { SetValue<string>(() => entrustReference_back, value); }
        }

        public string BusinessAmount_back
        {
            get { return GetValue<string>(() => BusinessAmount_back); }
            set { SetValue<string>(() => BusinessAmount_back, value); }
        }

        public string option_code_back
        {
            get { return GetValue<string>(() => option_code_back); }
            set { SetValue<string>(() => option_code_back, value); }
        }

        public string buy_sale_back
        {
            get { return GetValue<string>(() => buy_sale_back); }
            set { SetValue<string>(() => buy_sale_back, value); }
        }



        public DateTime strategic_expire_date
        {
            // strategic_expire_date is a DateTime, a value type, so it always holds some date.
            // StrategicSummaryModel carries its expiry as a string instead.
            get { return GetValue<DateTime>(() => strategic_expire_date); }
            set { SetValue<DateTime>(() => strategic_expire_date, value); }
        }

    }
}
