/*
 * Holds one contract's long, short and net volumes for display, raising a change notification on
 * every set; Tracer creates one per contract and sets NetVolume to LongVolume minus ShortVolume
 * after each update.
 */
using Prironor.DataModel.Hq.Rsponse;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.Model
{
    public class TPosition : ObservableObject
    {
        private RspQryHQSnapshot _contract;
        private int _longVolume;
        private int _shortVolume;
        private int _netVolume;

        public RspQryHQSnapshot Contract
        {
            get { return _contract; }
            set
            {
                _contract = value;
                this.RaisePropertyChanged(() => Contract);
            }
        }

        public int LongVolume
        {
            get { return _longVolume; }
            set
            {
                _longVolume = value;
                this.RaisePropertyChanged(() => LongVolume);
            }
        }

        public int ShortVolume
        {
            get { return _shortVolume; }
            set
            {
                _shortVolume = value;
                this.RaisePropertyChanged(() => ShortVolume);
            }
        }

        /// <summary>
        /// The contract is set at construction; Tracer uses that same snapshot as the dictionary
        /// key for this position.
        /// </summary>
        public TPosition(RspQryHQSnapshot contract)
        {
            Contract = contract;
        }

        public int NetVolume
        {
            get { return _netVolume; }
            set
            {
                _netVolume = value;
                this.RaisePropertyChanged(() => NetVolume);
            }
        }
    }
}
