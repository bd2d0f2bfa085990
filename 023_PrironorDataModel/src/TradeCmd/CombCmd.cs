/*
 * Models a combination command as a list of CombLeg legs, with change-notifying properties like
 * the single-leg model and a binary save format. WriteToFile writes a fixed subset of fields in
 * one order, then the leg count, then each leg through CombLeg.WriteToFile. ReadFromFile must read
 * them back in exactly that order, and it reads Remark only when the caller passes the current
 * version string. Both methods stop at the first exception or failing leg, put a message in errMsg
 * and return false instead of throwing. IsSelected, IsDeleted and several other properties stay in
 * memory and are never written to the stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.ComponentModel;

using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.TradeCmd
{
    public class CombCmd:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public string cmdName;
        public string CmdName
        {
            get { return cmdName; }
            set
            {
                if (value != cmdName)
                {
                    cmdName = value;
                    this.OnPropertyChanged("CmdName");
                }
            }
        }

        //是否是主服务器
        private bool isServer;
        public bool IsServer
        {
            get { return isServer; }
            set
            {
                if (value != isServer)
                {
                    isServer = value;
                    this.OnPropertyChanged("IsServer");
                }
            }
        }

        public string entrustHandle;
        public string EntrustHandle
        {
            get { return entrustHandle; }
            set
            {
                if (value != entrustHandle)
                {
                    entrustHandle = value;
                    this.OnPropertyChanged("EntrustHandle");
                }
            }
        }

        //实际执行的ID，一般来说是EntrustHandle的截取
        private string executeID;
        public string ExecuteID
        {
            get { return executeID; }
            set
            {
                if (value != executeID)
                {
                    executeID = value;
                    this.OnPropertyChanged("ExecuteID");
                }
            }
        }

        //交易市场
        public string exchangeType;
        public string ExchangeType
        {
            get { return exchangeType; }
            set
            {
                if (value != exchangeType)
                {
                    exchangeType = value;
                    this.OnPropertyChanged("ExchangeType");
                }
            }
        }

        public string code;
        public string Code
        {
            get { return code; }
            set
            {
                if (value != code)
                {
                    code = value;
                    this.OnPropertyChanged("Code");
                }
            }
        }

        public char entrustBs;
        public char EntrustBs
        {
            get { return entrustBs; }
            set
            {
                if (value != entrustBs)
                {
                    entrustBs = value;
                    this.OnPropertyChanged("EntrustBs");
                }
            }
        }

        /// <summary>
        /// FuturesDirection is separate from EntrustBs, and neither it nor HedgeType is written by
        /// WriteToFile.
        /// </summary>
        public char futuresDirection;
        public char FuturesDirection
        {
            get { return futuresDirection; }
            set
            {
                if (value != futuresDirection)
                {
                    futuresDirection = value;
                    this.OnPropertyChanged("FuturesDirection");
                }
            }
        }

        private char hedgeType;
        public char HedgeType
        {
            get { return hedgeType; }
            set
            {
                if (value != hedgeType)
                {
                    hedgeType = value;
                    this.OnPropertyChanged("HedgeType");
                }
            }
        }

        public double entrustPrice;
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set
            {
                if (value != entrustPrice)
                {
                    entrustPrice = value;
                    this.OnPropertyChanged("EntrustPrice");
                }
            }
        }

        /// <summary>
        /// NewEntrustPrice and NewEntrustAmount are in-memory only: WriteToFile does not save them,
        /// and setting them leaves EntrustPrice, EntrustAmount and UnfilledAmount unchanged.
        /// </summary>
        public double newEntrustPrice;
        public double NewEntrustPrice
        {
            get { return newEntrustPrice; }
            set
            {
                if (value != newEntrustPrice)
                {
                    newEntrustPrice = value;
                    this.OnPropertyChanged("NewEntrustPrice");
                }
            }
        }

        public double entrustAmount;
        public double EntrustAmount
        {
            get { return entrustAmount; }
            set
            {
                if (value != entrustAmount)
                {
                    entrustAmount = value;
                    // The same truncating difference is used as in the single-leg model: an
                    // entrust of 10 with 4 traded gives 6, and a trade above the entrust gives a
                    // negative value.
                    this.UnfilledAmount = (int)(entrustAmount - tradeAmount);
                    this.OnPropertyChanged("EntrustAmount");
                }
            }
        }

        public double newEntrustAmount;
        public double NewEntrustAmount
        {
            get { return newEntrustAmount; }
            set
            {
                if (value != newEntrustAmount)
                {
                    newEntrustAmount = value;
                    this.OnPropertyChanged("NewEntrustAmount");
                }
            }
        }

        private string _offsetInfo;
        /// <summary>
        /// 获取选择计算方式对于的Key字段
        /// </summary>
        public string OffsetInfo
        {
            get { return _offsetInfo; }
            set
            {
                if (_offsetInfo != value)
                {
                    _offsetInfo = value;
                    this.OnPropertyChanged("OffsetInfo");
                }
            }
        }

        private string _accountInfo;
        /// <summary>
        /// 指令服务器中配置的模拟-真实关系标识
        /// </summary>
        public string AccountInfo
        {
            get { return _accountInfo; }
            set
            {
                if (_accountInfo != value)
                {
                    _accountInfo = value;
                    this.OnPropertyChanged("AccountInfo");
                }
            }
        }

        public CmdRunStatus runStatus;
        public CmdRunStatus RunStatus
        {
            get { return runStatus; }
            set
            {
                if (value != runStatus)
                {
                    runStatus = value;
                    this.OnPropertyChanged("RunStatus");
                }
            }
        }

        public StrategyStatus strategyStatus;
        public StrategyStatus StrategyStatus
        {
            get { return strategyStatus; }
            set
            {
                if (value != strategyStatus)
                {
                    strategyStatus = value;
                    this.OnPropertyChanged("StrategyStatus");
                }
            }
        }

        public int entrustDate;
        public int EntrustDate
        {
            get { return entrustDate; }
            set
            {
                if (value != entrustDate)
                {
                    entrustDate = value;
                    this.OnPropertyChanged("EntrustDate");
                }
            }
        }

        public int entrustTime;
        public int EntrustTime
        {
            get { return entrustTime; }
            set
            {
                if (value != entrustTime)
                {
                    entrustTime = value;
                    this.OnPropertyChanged("EntrustTime");
                }
            }
        }

        public string errorMssage;
        public string ErrorMessage
        {
            get { return errorMssage; }
            set
            {
                if (value != errorMssage)
                {
                    errorMssage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }
        }

        public int tradeAmount;
        public int TradeAmount
        {
            get { return tradeAmount; }
            set
            {
                if (value != tradeAmount)
                {
                    tradeAmount = value;
                    this.UnfilledAmount = (int)(entrustAmount - tradeAmount);
                    this.OnPropertyChanged("TradeAmount");
                }
            }
        }

        public double tradePrice;
        public double TradePrice
        {
            get { return tradePrice; }
            set
            {
                if (value != tradePrice)
                {
                    tradePrice = value;
                    this.OnPropertyChanged("TradePrice");
                }
            }
        }

        public int cancelAmount;
        public int CancelAmount
        {
            get { return cancelAmount; }
            set
            {
                if (value != cancelAmount)
                {
                    cancelAmount = value;
                    this.OnPropertyChanged("CancelAmount");
                }
            }
        }

        public int unfilledAmount;
        public int UnfilledAmount
        {
            get { return unfilledAmount; }
            set
            {
                if (value != unfilledAmount)
                {
                    unfilledAmount = value;
                    this.OnPropertyChanged("UnfilledAmount");
                }
            }
        }

        private string combiNo;
        /// <summary>
        /// 指令服务器交易组合编号
        /// </summary>
        public string CombiNo
        {
            get { return combiNo; }
            set
            {
                if (value != combiNo)
                {
                    combiNo = value;
                    this.OnPropertyChanged("CombiNo");
                }
            }
        }

        private string prodAccount;
        /// <summary>
        /// 指令的产品账户
        /// </summary>
        public string ProdAccount
        {
            get { return prodAccount; }
            set
            {
                if (value != prodAccount)
                {
                    prodAccount = value;
                    this.OnPropertyChanged("ProdAccount");
                }
            }
        }

        private string remark;
        public string Remark
        {
            get { return remark; }
            set
            {
                if (value != remark)
                {
                    remark = value;
                    this.OnPropertyChanged("Remark");
                }
            }
        }

        private int updateTime;
        public int UpdateTime
        {
            get { return updateTime; }
            set
            {
                if (value != updateTime)
                {
                    updateTime = value;
                    OnPropertyChanged("UpdateTime");
                }
            }
        }

        private string traderId;
        public string TraderId
        {
            get { return traderId; }
            set
            {
                if (value != traderId)
                {
                    traderId = value;
                    OnPropertyChanged("TraderId");
                }
            }
        }

        /// <summary>
        /// IsChecked starts as true from the constructor and is not persisted, and neither is
        /// RiskStatus.
        /// </summary>
        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value != isChecked)
                {
                    isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        private int riskStatus;
        public int RiskStatus
        {
            get { return riskStatus; }
            set
            {
                if (value != riskStatus)
                {
                    riskStatus = value;
                    this.OnPropertyChanged("RiskStatus");
                }
            }
        }

        /// <summary>
        /// LegInfo is an auto-property, so replacing the list or editing it raises no
        /// PropertyChanged. The constructor creates an empty list, which ReadFromFile then appends
        /// to. If LegInfo is set to null, both file methods hit a NullReferenceException, catch it
        /// and return false.
        /// </summary>
        public List<CombLeg> LegInfo { get; set; }

        /// <summary>
        /// Both statics are mutable. cmdFileVersion is the string ReadFromFile compares against its
        /// version argument, so changing it at run time changes which streams have Remark read.
        /// cmdFileVersionFlag holds the prefix of cmdFileVersion.
        /// </summary>
        public static string cmdFileVersionFlag = "mtcmd";
        public static string cmdFileVersion = "mtcmd-v1.1";

        public List<RspQryBusiness> GetBusinesses(List<RspQryBusiness> businesses)
        {
            // Returns a new list of the businesses whose CmdId equals EntrustHandle by string
            // value. A null list makes Where throw ArgumentNullException. When EntrustHandle is
            // null, only entries whose CmdId is also null match.
            return businesses.Where(x => x.CmdId == this.EntrustHandle).ToList();
        }

        public string GetStatusName()
        {
            // Narrows RunStatus to its char code and looks that code up in the shared
            // DataDictionary instance under the command status dictionary number. The returned
            // text comes entirely from that dictionary.
            return DataDictionary.GetInstance().GetDisp<char>(DataDictionary.MtDictNoCmdStatus, (char)this.RunStatus);
        }

        public CombCmd()
        {
            // LegInfo must exist before ReadFromFile adds legs. IsServer, IsSelected and IsDeleted
            // are set to their default false, so they raise nothing. IsChecked does change to
            // true, but no handler can be attached yet during construction.
            this.LegInfo = new List<CombLeg>();
            this.IsServer = false;
            this.IsChecked = true;
            this.IsSelected = false;
            this.IsDeleted = false;
        }

        public bool WriteToFile(BinaryWriter bw, ref string errMsg)
        {
            try
            {
                // The layout is: the bool as one byte, strings length-prefixed by BinaryWriter,
                // RunStatus as a char, chars encoded with the writer's encoding, doubles as 8
                // bytes and ints as 4 bytes. ReadFromFile mirrors this order field by field.
                bw.Write(this.IsServer);
                WriteToFileString(bw, this.ExecuteID);
                WriteToFileString(bw, this.EntrustHandle);
                WriteToFileString(bw, this.ProdAccount);
                WriteToFileString(bw, this.CombiNo);
                WriteToFileString(bw, this.TraderId);
                // ExchangeType and code also go through WriteToFileString. The code field backs
                // the Code property, so the same value is written.
                WriteToFileString(bw, ExchangeType);
                WriteToFileString(bw, code);
                bw.Write((char)this.RunStatus);
                bw.Write(this.EntrustBs);
                bw.Write(this.EntrustPrice);
                // EntrustAmount is a double but TradeAmount is an int, so the reader must pair
                // ReadDouble and ReadInt32 in this same order.
                bw.Write(this.EntrustAmount);
                bw.Write(this.TradePrice);
                bw.Write(this.TradeAmount);
                WriteToFileString(bw, this.ErrorMessage);
                bw.Write(this.EntrustDate);
                bw.Write(this.EntrustTime);
                // Remark is always written. A stream produced here therefore reads back correctly
                // only when ReadFromFile is given cmdFileVersion; with any other version string,
                // the Remark bytes are taken as the leg count.
                WriteToFileString(bw, this.Remark);
                // The count is written before the legs so the reader knows how many to expect.
                // With zero legs, only the count is written.
                bw.Write(this.LegInfo.Count);
                foreach (CombLeg leg in this.LegInfo)
                {
                    // A failing leg makes this method return false at once, with errMsg set by the
                    // leg. Bytes already written stay in the stream.
                    if (!leg.WriteToFile(bw, ref errMsg))
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the writer is reported through errMsg. Data already written
                // is not rolled back.
                errMsg = ex.Message;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reads into this instance through the property setters, so each changed value raises
        /// PropertyChanged and the amount setters refresh UnfilledAmount. The version string comes
        /// from the caller, and the stream must already be positioned at the first command field.
        /// </summary>
        public bool ReadFromFile(BinaryReader br, string version, ref string errMsg)
        {
            try
            {
                // A string saved from null comes back as an empty string, because the writer
                // substitutes empty for null.
                this.IsServer = br.ReadBoolean();
                this.ExecuteID = br.ReadString();
                this.EntrustHandle = br.ReadString();
                this.ProdAccount = br.ReadString();
                this.CombiNo = br.ReadString();
                this.TraderId = br.ReadString();

                this.ExchangeType = br.ReadString();
                this.Code = br.ReadString();
                this.RunStatus = (CmdRunStatus)(br.ReadChar());
                this.EntrustBs = br.ReadChar();
                this.EntrustPrice = br.ReadDouble();
                // Worked example on a fresh instance: reading an EntrustAmount of 10 while
                // tradeAmount is still 0 sets UnfilledAmount to 10, then reading a TradeAmount of
                // 4 sets it to 6. If the saved TradeAmount is 0, its setter does nothing, and the
                // stored 10 is already right.
                this.EntrustAmount = br.ReadDouble();
                this.TradePrice = br.ReadDouble();
                this.TradeAmount = br.ReadInt32();
                this.ErrorMessage = br.ReadString();
                this.EntrustDate = br.ReadInt32();
                this.EntrustTime = br.ReadInt32();

                // This is an exact ordinal string comparison. Any other version, including null,
                // skips Remark and leaves its current value in place.
                if (version == CombCmd.cmdFileVersion)
                { 
                    this.Remark = br.ReadString();
                }

                // A zero or negative count runs the loop zero times.
                int nLegCount = br.ReadInt32();
                for (int i = 0; i<nLegCount; i++)
                {
                    // Each leg is read into a new CombLeg and appended only after it succeeds.
                    // Existing legs are kept, so reading into an instance that already has legs
                    // adds to them.
                    CombLeg leg = new CombLeg();
                    if(!leg.ReadFromFile( br, ref errMsg))
                        return false;
                    LegInfo.Add(leg);
                }
 
            }
            catch (Exception ex)
            {
                // After a failure, the fields read so far stay set on this object, and errMsg
                // carries the exception message.
                errMsg = ex.Message;
                return false;
            }

            return true;
        }

        private void WriteToFileString(BinaryWriter bw, string strContent)
        {
            // BinaryWriter.Write(string) throws ArgumentNullException on null, so null is written
            // as an empty string instead.
            bw.Write(strContent == null ? string.Empty : strContent);
        }

        #region 指令附加信息非磁盘项
        /// <summary>
        /// IsDeleted and IsSelected are reset to false by the constructor and are not written by
        /// WriteToFile.
        /// </summary>
        private bool _isDeleted;			// 是否删除
        /// <summary>
        /// 是否删除
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    OnPropertyChanged("IsDeleted");
                }
            }
        }

        private bool _isSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }
        #endregion
    }
}
