/*
 * A monitor record carried through a data contract: each of the seven properties is a plain
 * auto-property serialized under its own name, and none of their setters raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Common
{
    [DataContract(Namespace = "")]
    public class MonitorInfo : INotifyPropertyChanged
    {
        [DataMember]
        public MonitorType type { get; set; }
        [DataMember]
        public string Values { get; set; }
        [DataMember]
        public string FundAccount { get; set; }
        [DataMember]
        public DateTime UpdateTime { get; set; }
        [DataMember]
        public int UpdateData { get; set; }
        [DataMember]
        public string address { get; set; }
        [DataMember]
        public string Exch { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is subscribed; with
        /// no handler the event is null and nothing happens.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }

}
