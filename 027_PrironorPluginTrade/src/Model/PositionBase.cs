/*
 * Represents one base position for an instrument, either parsed from a comma-separated text line
 * or built from a market snapshot with a base volume of zero. Its properties raise change
 * notifications for binding. The line constructor reads field 0 through an exchange-name
 * extension, field 1 as the instrument and field 3 as the volume, ignoring field 2, and then looks
 * up the latest snapshot for that instrument and exchange. A missing snapshot is only logged,
 * while any exception inside the parse is replaced by a new exception naming the file, line and
 * text, without keeping the original.
 */
using HSUCF.WPF.Core;
using Prironor.Common.Extend;
using Prironor.DataModel;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Business.Core.Services;
using System;
using System.IO;

namespace Prironor.Plugin.Trade.Model
{
    public class PositionBase : ObservableObject
    {
        /// <summary>
        /// Used only in the log and error messages, so the snapshot constructor leaves it at 0.
        /// </summary>
        private int lineNum;
        private string _exchangeID;
        private string _instrumentID;
        private int _baseVolume;
        private string _exchangeName;
        private RspQryHQSnapshot contract;
        private string path;
        private DateTime _updateTime;

        public string InstrumentID
        {
            get { return _instrumentID; }
            set { _instrumentID = value; RaisePropertyChanged(() => InstrumentID); }
        }
        public string ExchangeID
        {
            get { return _exchangeID; }
            set { _exchangeID = value; RaisePropertyChanged(() => ExchangeID); }
        }
        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; RaisePropertyChanged(() => ExchangeName); }
        }
        public SourceFile Source { get; private set; }
        public int BaseVolume
        {
            get { return _baseVolume; }
            set {
                int oldValue = _baseVolume;
                _baseVolume = value;
                // Unlike the other setters, this one notifies only when the value really changes.
                if (oldValue != _baseVolume) {
                    RaisePropertyChanged(() => BaseVolume);
                }
            }
        }
        public RspQryHQSnapshot Contract
        {
            get { return contract; }
            set { contract = value; RaisePropertyChanged(() => Contract); }
        }
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; RaisePropertyChanged(() => UpdateTime); }
        }
        public string Path {
            get { return this.path; }
        }

        public PositionBase(string path, string strLine, int n, SourceFile source) {
            try {
                this.path = path;
                lineNum = n;
                string[] strArray = strLine.Split(',');
                ExchangeID = strArray[0].GetExchangeTypeByExchangeName();
                ExchangeName = ExchangeID.GetExchangeTypeAbbrName();
                InstrumentID = strArray[1];
                // int.Parse throws on a missing or non-numeric fourth field, and the catch below
                // turns that into the file and line error; for example "a,b,c,10" gives instrument
                // "b" and BaseVolume 10.
                BaseVolume = int.Parse(strArray[3]);
                UpdateTime = DateTime.Now;
                Source = source;
                // Assigns the field directly, so no Contract change notification is raised here;
                // the lookup uses the instrument and exchange set just above.
                contract = PublicDataService.GetInstance().GetLastHQ(_instrumentID, _exchangeID);
                if (contract == null)
                    NLogger.LogSysWarn("Line" + lineNum + "：获取合约" + _instrumentID + "失败!", "");
            }
            catch {
                throw new Exception("文件" + path + "第" + lineNum + "行数据：" + strLine + " 无法解析");
            }
        }

        /// <summary>
        /// Not wrapped in try/catch: a null contract throws at the ExchangeType read, and
        /// UpdateTime keeps its default value.
        /// </summary>
        public PositionBase(string path, RspQryHQSnapshot contract, SourceFile source) {
            this.path = path;
            this.contract = contract;
            Source = source;
            ExchangeID = contract.ExchangeType;
            ExchangeName = ExchangeID.GetExchangeTypeAbbrName();
            InstrumentID = contract.Code;
            BaseVolume = 0;
        }

        /// <summary>
        /// Maps five fixed exchange names to codes F1 to F5 and returns any other input unchanged,
        /// including null.
        /// </summary>
        private string ConvertExchange(string exchange) {
            if (exchange == "上期所")
                return "F3";
            else if (exchange == "大商所")
                return "F2";
            else if (exchange == "郑商所")
                return "F1";
            else if (exchange == "中金所")
                return "F4";
            else if (exchange == "能源所")
                return "F5";
            return exchange;
        }
    }
}
