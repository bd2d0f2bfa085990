using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Prironor.Common.Config
{
    /// <summary>A grid column as the user left it.</summary>
    public class ColumnInfo
    {
        [XmlAttribute] public string ColumnName { get; set; }
        [XmlAttribute] public double ColumnWidth { get; set; }
        [XmlAttribute] public int DisplayIndex { get; set; }
        [XmlAttribute] public bool IsShow { get; set; } = true;
    }

    /// <summary>Column layout and sort of one grid (by owner class and item source).</summary>
    public class DataGridInfo
    {
        [XmlAttribute] public string OwnerClass { get; set; }
        [XmlAttribute] public string SourceName { get; set; }
        [XmlAttribute] public string SortColumn { get; set; }
        /// <summary>ListSortDirection value, -1 for none.</summary>
        [XmlAttribute] public int SortDirection { get; set; } = -1;
        [XmlElement("Column")]
        public List<ColumnInfo> Columns { get; set; } = new List<ColumnInfo>();
    }

    /// <summary>表格列设置</summary>
    public class SettingDataGridConfig
    {
        [XmlElement("DataGrid")]
        public List<DataGridInfo> DataGridInfos { get; set; } = new List<DataGridInfo>();
    }

    /// <summary>A quick close/open button of the positions grid: offset, amount share and price type.</summary>
    public class HoldOperation
    {
        [XmlAttribute] public string Name { get; set; }
        /// <summary>'1' open, '2' close.</summary>
        [XmlAttribute] public string Offset { get; set; }
        /// <summary>Share of the available amount, 1 = all.</summary>
        [XmlAttribute] public double AmountRatio { get; set; } = 1;
        [XmlAttribute] public string PriceType { get; set; }
    }

    /// <summary>持仓快捷操作</summary>
    public class HoldShortcutsConfig
    {
        [XmlElement("Operation")]
        public List<HoldOperation> Operations { get; set; } = new List<HoldOperation>();

        public List<HoldOperation> GetOperationsByOffset(char offset)
        {
            return Operations.Where(o => !string.IsNullOrEmpty(o.Offset) && o.Offset[0] == offset).ToList();
        }
    }

    /// <summary>Default order amount of a contract, product or exchange (blank = any).</summary>
    public class EntrustAmountConfigInfo
    {
        [XmlAttribute] public string ExchangeType { get; set; }
        [XmlAttribute] public string HQTypeCode { get; set; }
        [XmlAttribute] public string ContractCode { get; set; }
        [XmlAttribute] public int Amount { get; set; }
    }

    /// <summary>默认委托数量</summary>
    public class EntrustAmountConfig
    {
        [XmlElement("Amount")]
        public List<EntrustAmountConfigInfo> EntrustAmountConfigInfos { get; set; } = new List<EntrustAmountConfigInfo>();

        /// <summary>The most specific match wins: contract, then product, then exchange; 1 when none matches.</summary>
        public int GetEntrustAmount(string exchangeType, string hqTypeCode, string contractCode)
        {
            EntrustAmountConfigInfo info =
                EntrustAmountConfigInfos.FirstOrDefault(p => p.ExchangeType == exchangeType && p.ContractCode == contractCode)
                ?? EntrustAmountConfigInfos.FirstOrDefault(p => p.ExchangeType == exchangeType && p.HQTypeCode == hqTypeCode && string.IsNullOrEmpty(p.ContractCode))
                ?? EntrustAmountConfigInfos.FirstOrDefault(p => p.ExchangeType == exchangeType && string.IsNullOrEmpty(p.HQTypeCode) && string.IsNullOrEmpty(p.ContractCode));
            return info == null ? 1 : info.Amount;
        }
    }

    /// <summary>The account a leg of a combination was last sent from.</summary>
    public class CombCodeAccountConfigInfo
    {
        [XmlAttribute] public string ComCode { get; set; }
        [XmlAttribute] public string Code { get; set; }
        [XmlAttribute] public string FundAccount { get; set; }
        [XmlAttribute] public string Oporate { get; set; }
    }
}

namespace Prironor.Common.Config
{
    /// <summary>风控预警设置, handed to the fund monitors (no setting is read from it yet).</summary>
    public class RiskWarnningConfig
    {
    }
}
