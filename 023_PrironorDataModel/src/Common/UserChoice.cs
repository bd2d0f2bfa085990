/*
 * Three plain property bags carry order parameters such as code, exchange type, direction, amount
 * and price; none has behaviour or validation.
 */
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.DataModel.Common
{
    public class EntrustFromHold
    {
        public string FundAccount { get; set; }
        /// <summary>
        /// Contract holds a whole RspQryHQSnapshot reference rather than copied price fields.
        /// </summary>
        public RspQryHQSnapshot Contract { get; set; }
        public char EntrustBs { get; set; }

        public char OffsetFlag { get; set; }

        public int Amount { get; set; }
        public char Hedge { get; set; }

    }

    public class EntrustHq
    {
        /// <summary>
        /// bol is a bare flag; nothing in this class reads or sets it.
        /// </summary>
        public bool bol { get; set; }
        public EntrustHqType Type { get; set; }
        public string Code { get; set; }
        public string ExchangeType { get; set; }
        public double LastPx { get; set; }

        public char TradeDirection { get; set; }

        public int EntrustAmount { get; set; }

        public double BuyPx { get; set; }
        public double SalePx { get; set; }
        public double EntrustPx { get; set; }
    }

    /// <summary>
    /// Direction, offset, hedge and price type are single char codes, and nothing here limits them
    /// to known values.
    /// </summary>
    public class EntrustCondition
    {
        public string Code { get; set; }

        public string ExchangeType { get; set; }
        public double LastPx { get; set; }

        public char EntrustBs { get; set; }

        public char EntrustKp { get; set; }

        public int EntrustAmount { get; set; }

        public double EntrustPx { get; set; }

        public char HedgeType { get; set; }

        public char PriceType { get; set; }

        public bool IsComboShift { get; set; }

        public string FundAccount { get; set; }
    }


}
