/*
 * Describes one leg of a combination command and stores it in the binary command format that
 * CombCmd writes after its leg count. Only SequenceID, Contract, ExchangeType, FundAccount,
 * HedgeFlag and OCFlag are written and read, in that order. Every other setting, such as
 * Direction, Mode or the tick offsets, is not persisted and stays at its default after
 * ReadFromFile. The properties are auto-implemented, so although the class exposes
 * PropertyChanged, none of its members raise it.
 */
using System;

using System.ComponentModel;
using System.IO;

using Prironor.DataModel.Common;

namespace Prironor.DataModel.TradeCmd
{
    public class CombLeg : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 子指令序列
        /// </summary>
        public int SequenceID { get; set; }
        /// <summary>
        /// 合约
        /// </summary>
        public string Contract { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 品种
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Direction { get; set; }
        /// <summary>
        /// 腿模式
        /// </summary>
        public int Mode { get; set; }
        /// <summary>
        /// 投机/套保
        /// </summary>
        public char HedgeFlag { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char OCFlag { get; set; }

        /// <summary>
        /// 交易指令
        /// </summary>
        public int OrderCommand { get; set; }
        /// <summary>
        /// 基础下单单位
        /// </summary>
        public double BaseSize { get; set; }
        /// <summary>
        /// 最小下单数量
        /// </summary>
        public double MinSustainSize { get; set; }
        /// <summary>
        /// 价格调整幅度
        /// </summary>
        public double ToleranceTick { get; set; }
        /// <summary>
        /// 目标价格偏移选项
        /// </summary>
        public bool IsUsePriceDepth { get; set; }
        /// <summary>
        /// 目标价格偏移
        /// </summary>
        public double PriceDepth { get; set; }
        public double ActiveRegion { get; set; }
        /// <summary>
        /// 止损偏移选项
        /// </summary>
        public bool IsUseStopLossTick { get; set; }
        /// <summary>
        /// 止损偏移
        /// </summary>
        public double StopLossTick { get; set; }
        /// <summary>
        /// 时间偏移选项
        /// </summary>
        public bool IsUseTimeTick { get; set; }
        /// <summary>
        /// 时间偏移
        /// </summary>
        public double TimeTick { get; set; }

        /// <summary>
        /// Writes a 4-byte int, then three length-prefixed strings (null written as empty), then
        /// two chars. Any exception is reported through errMsg with a false result, and the caller
        /// then stops writing.
        /// </summary>
        public bool WriteToFile(BinaryWriter bw, ref string errMsg)
        {
            try
            {
                bw.Write(this.SequenceID);
                WriteToFileString(bw, Contract);
                WriteToFileString(bw, ExchangeType);
                WriteToFileString(bw, FundAccount);
                bw.Write(this.HedgeFlag);
                bw.Write(this.OCFlag);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the fields in exactly the order WriteToFile writes them. A stream that ends early
        /// makes a read throw EndOfStreamException, which is caught and reported as false with the
        /// message in errMsg.
        /// </summary>
        public bool ReadFromFile(BinaryReader br, ref string errMsg)
        {
            try
            {
                this.SequenceID = br.ReadInt32();
                Contract = br.ReadString();
                ExchangeType = br.ReadString();
                FundAccount = br.ReadString();
                this.HedgeFlag = br.ReadChar();
                this.OCFlag = br.ReadChar();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Substitutes an empty string for null, because BinaryWriter.Write(string) rejects null.
        /// </summary>
        private void WriteToFileString(BinaryWriter bw, string strContent)
        {
            bw.Write(strContent == null ? string.Empty : strContent);
        }
    }
}
