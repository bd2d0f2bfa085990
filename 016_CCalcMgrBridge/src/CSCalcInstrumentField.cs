/*
 * Describes one instrument as read-write properties over private fields. The members are
 * identifier and name strings, int order-volume limits and dates, double VolumeMultiple and
 * PriceTick, an sbyte ProductType and an underlying identifier string. No accessor validates or
 * derives anything. Having no char members, this class uses no marshaling attributes.
 */
namespace CCalcMgrBridge
{
    public class CSCalcInstrumentField
    {
        private string _InstrumentID;
        public string InstrumentID
        {
            get { return _InstrumentID; }
            set { _InstrumentID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return _ExchangeID; }
            set { _ExchangeID = value; }
        }

        private string _InstrumentName;
        public string InstrumentName
        {
            get { return _InstrumentName; }
            set { _InstrumentName = value; }
        }

        private string _ProductID;
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        /// <summary>
        /// The four volume limits are independent ints, so nothing stops a minimum above its
        /// maximum, for example MinLimitOrderVolume 100 with MaxLimitOrderVolume 10.
        /// </summary>
        private int _MaxMarketOrderVolume;
        public int MaxMarketOrderVolume
        {
            get { return _MaxMarketOrderVolume; }
            set { _MaxMarketOrderVolume = value; }
        }

        private int _MinMarketOrderVolume;
        public int MinMarketOrderVolume
        {
            get { return _MinMarketOrderVolume; }
            set { _MinMarketOrderVolume = value; }
        }

        private int _MaxLimitOrderVolume;
        public int MaxLimitOrderVolume
        {
            get { return _MaxLimitOrderVolume; }
            set { _MaxLimitOrderVolume = value; }
        }

        private int _MinLimitOrderVolume;
        public int MinLimitOrderVolume
        {
            get { return _MinLimitOrderVolume; }
            set { _MinLimitOrderVolume = value; }
        }

        /// <summary>
        /// VolumeMultiple and PriceTick are doubles, so a tick such as 0.0001 is held only
        /// approximately in binary; neither is checked for being positive.
        /// </summary>
        private double _VolumeMultiple;
        public double VolumeMultiple
        {
            get { return _VolumeMultiple; }
            set { _VolumeMultiple = value; }
        }

        private double _PriceTick;
        public double PriceTick
        {
            get { return _PriceTick; }
            set { _PriceTick = value; }
        }

        /// <summary>
        /// OpenDate and ExpireDate are plain ints with no ordering check between them.
        /// </summary>
        private int _OpenDate;
        public int OpenDate
        {
            get { return _OpenDate; }
            set { _OpenDate = value; }
        }

        private int _ExpireDate;
        public int ExpireDate
        {
            get { return _ExpireDate; }
            set { _ExpireDate = value; }
        }

        /// <summary>
        /// ProductType is a signed byte, limited to -128 through 127.
        /// </summary>
        private sbyte _ProductType;
        public sbyte ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value; }
        }

        private string _UnderlyingInstrID;
        public string UnderlyingInstrID
        {
            get { return _UnderlyingInstrID; }
            set { _UnderlyingInstrID = value; }
        }

    }
}
