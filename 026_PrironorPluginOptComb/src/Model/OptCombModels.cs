/*
 * Holds plain data types for the option combination screens. These are an attribute naming a
 * screen's permission; exchange, strategy and option code records; and a bindable combined
 * position built from a combine-detail response. A helper extension also treats near-zero double
 * volumes as zero.
 */
using System;
using System.ComponentModel;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.OptComb
{
    /// <summary>
    /// Names the permission a screen needs ("Option_Combo", "Option_Split"). Nothing reads it yet.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class HasPermissionAttribute : Attribute
    {
        /// <summary>
        /// Set through the attribute's named argument, as in [HasPermission(Permission =
        /// "Option_Split")].
        /// </summary>
        public string Permission { get; set; }
    }
}

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>交易所</summary>
    public class Exchange
    {
        /// <summary>
        /// Exchange records, like the strategy and option code types below, are plain settable
        /// pairs with no logic.
        /// </summary>
        public string ExchangeID { get; set; }
        public string ExchangeName { get; set; }
    }

    /// <summary>组合策略</summary>
    public class CombStrategy
    {
        public string CombStrategyCode { get; set; }
        public string CombStrategyName { get; set; }
    }

    /// <summary>期权合约</summary>
    public class MtOptCode
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string ExchangeID { get; set; }
    }

    /// <summary>
    /// 组合持仓: one combined position from the combine-detail query, with its two legs split out
    /// of InstrumentID ("leg1&amp;leg2") and a tick box for the split screen.
    /// </summary>
    public class OptPositionCombInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the response field by field. InstrumentID1, InstrumentID2 and their names are
        /// left unset here, and Checked starts false.
        /// </summary>
        public OptPositionCombInfo(RspQryPositionCombineDetailField rsp)
        {
            AccountID = rsp.AccountID;
            CombPositionID = rsp.CombPositionID;
            CombStrategyID = rsp.CombStrategyID;
            ExchangeID = rsp.ExchangeID;
            InstrumentID = rsp.InstrumentID;
            Direction = rsp.Direction;
            HedgeType = rsp.HedgeType;
            OpenDate = rsp.OpenDate;
            TotalCombVolume = rsp.TotalCombVolume;
            // The notifying values are written straight to their fields, so construction raises no
            // PropertyChanged.
            _TotalSplitVolume = rsp.TotalSplitVolume;
            _AvailablePositionVolume = rsp.AvailablePositionVolume;
            _PositionMargin = rsp.PositionMargin;
        }

        public string AccountID { get; set; }
        public string CombPositionID { get; set; }
        public string CombStrategyID { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
        public char Direction { get; set; }
        public char HedgeType { get; set; }
        public int OpenDate { get; set; }
        public double TotalCombVolume { get; set; }
        public string InstrumentID1 { get; set; }
        public string InstrumentID1Name { get; set; }
        public string InstrumentID2 { get; set; }
        public string InstrumentID2Name { get; set; }

        private double _TotalSplitVolume;
        /// <summary>
        /// Only split volume, available volume, margin and the tick box raise PropertyChanged. A
        /// view bound to any other property will not see later changes.
        /// </summary>
        public double TotalSplitVolume { get { return _TotalSplitVolume; } set { _TotalSplitVolume = value; OnPropertyChanged("TotalSplitVolume"); } }

        private double _AvailablePositionVolume;
        public double AvailablePositionVolume { get { return _AvailablePositionVolume; } set { _AvailablePositionVolume = value; OnPropertyChanged("AvailablePositionVolume"); } }

        private double _PositionMargin;
        public double PositionMargin { get { return _PositionMargin; } set { _PositionMargin = value; OnPropertyChanged("PositionMargin"); } }

        private bool _Checked;
        public bool Checked { get { return _Checked; } set { _Checked = value; OnPropertyChanged("Checked"); } }

        private void OnPropertyChanged(string name)
        {
            // With no listener attached, nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    internal static class VolumeExtend
    {
        /// <summary>A volume counts as zero below half a unit (volumes are whole lots held as double).</summary>
        public static bool IsZero(this double value)
        {
            // For example, 0.4 and -0.3 count as zero, 0.5 does not, and a volume of 1 stored as
            // 0.9999 is not zero.
            return Math.Abs(value) < 0.5;
        }
    }
}
