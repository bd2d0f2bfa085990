namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// One strike row of an expiry's T-quote: the call and the put sharing strike and multiplier.
    /// </summary>
    public class CMOptionTCodeInfo
    {
        public int CalendarDaysRemaining { get; set; }

        public double CalendarMaturityTime { get; set; }

        public int Multiplier { get; set; }

        public double StrikePrice { get; set; }

        public string UnderlyingCode { get; set; }

        public CMUnderlyingCode Underlying { get; set; }

        /// <summary>Call leg.</summary>
        public CMOptionCode COptionCode { get; set; }

        /// <summary>Put leg.</summary>
        public CMOptionCode POptionCode { get; set; }
    }
}
