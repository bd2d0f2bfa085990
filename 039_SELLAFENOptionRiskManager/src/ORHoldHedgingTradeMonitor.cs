/*
 * Tracks hedging entries per option class for the risk manager, with one entry selected for the
 * detail view. SetContainer reads saved hedging parameters from a JSON file in the futures
 * account's root folder, builds one entry for each option class that has underlying codes, and
 * subscribes to the option manager's class-change event. A class change then selects the matching
 * entry, creating it first if needed. QueryExerciseAssign totals exercise and assignment settle
 * amounts per stock code for the option account and copies them into the selected entry's
 * underlying codes. Save writes every entry's HoldHedgingParam back to the same file. SetContainer
 * must run first, since the other methods cast Container.
 */
using DevExpress.Xpf.Core;
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 持仓保值监控子模块
    /// </summary>
    public class ORHoldHedgingTradeMonitor : Region
    {
        /// <summary>
        /// Plain backing field with no change notification; it is filled from the JSON read in
        /// SetContainer.
        /// </summary>
        private List<ORHoldHedgingParam> _HoldHedgingParams;

        /// <summary>
        /// 子模块构造函数
        /// </summary>
        public ORHoldHedgingTradeMonitor()
        {
            // Created here so InitHedgingOptionClassInfos and OptionClassChanged can add entries
            // without a null check.
            this.HedgingOptionClassInfos = new ObservableCollection<ORHoldHedgingOptionClass>();
        }
        /// <summary>
        /// 品种持仓保值合约对象
        /// </summary>
        public ObservableCollection<ORHoldHedgingOptionClass> HedgingOptionClassInfos
        {
            get { return this.GetValue(() => this.HedgingOptionClassInfos); }
            set { this.SetValue(() => this.HedgingOptionClassInfos, value); }

        }

        /// <summary>
        /// 用于页面绑定详情
        /// </summary>
        [JsonIgnore]
        public ORHoldHedgingOptionClass SelectHedgingOptionClassInfo
        {
            get { return this.GetValue(() => this.SelectHedgingOptionClassInfo); }
            set { this.SetValue(() => this.SelectHedgingOptionClassInfo, value); }
        }

        /// <summary>
        /// 保存的
        /// </summary>
        public List<ORHoldHedgingParam> HoldHedgingParams
        {
            get { return _HoldHedgingParams; }
            set { _HoldHedgingParams = value; }
        }

        /// <summary>
        /// 查询行权分配情况
        /// </summary>
        public void QueryExerciseAssign()
        {
            // With no container there is no account to query, so the method does nothing; it also
            // does nothing when there is no option account.
            if (Container ==null) { return; }
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.Option) != null)
            {
                List<OptionExeassignResponse> ExerciseAssignInfos = new List<OptionExeassignResponse>();
                // Maps stock code to the summed settle amount; for example, two records for one
                // code with 100 and 50 give 150.
                Dictionary<string, int> ExerciseAssignDics = new Dictionary<string, int>();

                // Queried by the option account's ID; a null result leaves the dictionary empty,
                // so no TransitAmount is changed below.
                ExerciseAssignInfos = SELLAFENContext.EntrustData.QueryOptionExeassigns(((QCControl)Container).GetAccount(OptionGroupAccountType.Option).AccountID);
                if (ExerciseAssignInfos!=null)
                {
                    foreach (OptionExeassignResponse oORExerciseAssign in ExerciseAssignInfos)
                    {
                        if (ExerciseAssignDics.ContainsKey(oORExerciseAssign.StockCode))
                        {
                            // A repeated stock code adds to its running total instead of replacing
                            // it.
                            ExerciseAssignDics[oORExerciseAssign.StockCode]=ExerciseAssignDics[oORExerciseAssign.StockCode]+ oORExerciseAssign.SettleAmount;
                        }
                        else
                        {
                            ExerciseAssignDics.Add(oORExerciseAssign.StockCode, oORExerciseAssign.SettleAmount);
                        }
                    }
                }

                // Expects SelectHedgingOptionClassInfo to have been set by
                // InitHedgingOptionClassInfos or OptionClassChanged.
                if (this.SelectHedgingOptionClassInfo.UnderlyingCodeInfos!=null)
                {
                    foreach (ORHedgingUnderlyingCode oORHedgingUnderlyingcode in this.SelectHedgingOptionClassInfo.UnderlyingCodeInfos)
                    {
                        // Only underlying codes with one of these two market types receive a
                        // transit amount; all others are left as they are.
                        if(oORHedgingUnderlyingcode.UnderlyingCode.MarketType == "13000" || oORHedgingUnderlyingcode.UnderlyingCode.MarketType == "11000")
                        {
                            // Codes with no exercise record keep their earlier TransitAmount and
                            // are not reset to zero.
                            if (ExerciseAssignDics.ContainsKey(oORHedgingUnderlyingcode.SubjectCode))
                            {
                                // The value is assigned rather than added, so calling the query
                                // again does not double the amount.
                                oORHedgingUnderlyingcode.TransitAmount = ExerciseAssignDics[oORHedgingUnderlyingcode.SubjectCode];
                            }
                        }                      
                    }
                }


                
            }
        }

        /// <summary>
        /// 切换合约处理过程
        /// 展示新合约的保值对冲信息
        /// 并更新本次选择合约 保存
        /// 
        /// </summary>
        /// <param name="oROptionClass"></param>
        private void OptionClassChanged(OROptionClass oROptionClass)
        {
            // Looks up the entry by class name and takes the first match.
            ORHoldHedgingOptionClass ht = HedgingOptionClassInfos.FirstOrDefault(p => p.OptionClass == oROptionClass.ClassName);

            // Classes skipped by InitHedgingOptionClassInfos because they had no underlying codes
            // are created here on demand, with an empty HedgingCodeInfos.
            if (ht ==null)
            {
                ht = new ORHoldHedgingOptionClass();

                ht.OptionClass = oROptionClass.ClassName;
                ht.OptionClassInfo = oROptionClass;
                ht.HedgingCodeInfos = ht.OptionClassInfo.UnderlyingCodes != null ? new ObservableCollection<ORSubjectCode>(ht.OptionClassInfo.UnderlyingCodes) : new ObservableCollection<ORSubjectCode>();

                // The new entry shares this region's container so it can reach the same accounts.
                ht.SetContainer(this.Container);

                this.HedgingOptionClassInfos.Add(ht);
            }

            // The found or new entry is selected in either case.
            this.SelectHedgingOptionClassInfo = ht;

            
        }
        /// <summary>
        ///初始化 /读取保存的值
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            // Runs first so that this.Container is set before the casts below use it.
            base.SetContainer(container);

            // The file path is keyed by the futures account ID, as in Save, so loading and saving
            // use the same file.
            string accountid = GetFutAccountID();

            string hedgingHedgingParamPath = Path.Combine(((QCControl)this.Container).GetRootPath(accountid), "OROptionsHedgingHedgingParam.json");

            this.HoldHedgingParams = JsonHelper.Read<List<ORHoldHedgingParam>>(hedgingHedgingParamPath);

            // Entries are built before the class-change handler is attached; the handler is
            // removed and then added so that repeated SetContainer calls leave a single
            // subscription.
            this.InitHedgingOptionClassInfos();


            ((this.Container as OptionRiskManager).OptionManager).OnOptionClassChange -= OptionClassChanged;
            ((this.Container as OptionRiskManager).OptionManager).OnOptionClassChange += OptionClassChanged;
        }
        /// <summary>
        /// Adds one entry per option class in the manager's dictionary order, skipping classes
        /// whose UnderlyingCodes is null; the first entry added is selected only if nothing is
        /// selected yet.
        /// </summary>
        public void InitHedgingOptionClassInfos( )
        {

            foreach (KeyValuePair<string,OROptionClass> oROptionClass in ((OptionRiskManager)this.Container).OptionManager.OptionClassAllInfo)
            {
                if (oROptionClass.Value.UnderlyingCodes!=null)
                {
                    ORHoldHedgingOptionClass ht = new ORHoldHedgingOptionClass();

                    ht.OptionClass = oROptionClass.Key;
                    ht.OptionClassInfo = oROptionClass.Value;
                    ht.HedgingCodeInfos = new ObservableCollection<ORSubjectCode>(ht.OptionClassInfo.UnderlyingCodes);

                    ht.SetContainer(this.Container);

                    this.HedgingOptionClassInfos.Add(ht);

                    if (SelectHedgingOptionClassInfo == null) {

                        this.SelectHedgingOptionClassInfo = ht;
                    }
                    

                }

 

            }
        }
        
        /// <summary>
        /// 获取所属账户
        /// </summary>
        /// <returns></returns>
        private string GetFutAccountID()
        {
            // Falls back to an empty ID when the container has no futures account.
            string accountid = "";

            if (((QCControl)this.Container).GetAccount(OptionGroupAccountType.Futures) != null)
            {
                accountid = ((QCControl)this.Container).GetAccount(OptionGroupAccountType.Futures).AccountID;
            }

            return accountid;
        }

        /// <summary>
        /// 保持现有合约保值信息
        /// </summary>
        public void Save()
        {
            // The whole save is inside the try, and any exception from building the list or
            // writing the file is caught and discarded.
            try
            {
                List<ORHoldHedgingParam> holdHedgingParams = new List<ORHoldHedgingParam>();

                foreach (ORHoldHedgingOptionClass ht in this.HedgingOptionClassInfos)
                {
                    // Adds one parameter per entry in collection order, including entries created
                    // on demand by OptionClassChanged.
                    holdHedgingParams.Add(ht.HoldHedgingParam);

                }

                string accountid = GetFutAccountID();
                // Uses the same file name and account folder that SetContainer reads from.
                string hedgingHedgingParamPath = System.IO.Path.Combine(((QCControl)this.Container).GetRootPath(accountid), "OROptionsHedgingHedgingParam.json");

                JsonHelper.Save(holdHedgingParams, hedgingHedgingParamPath);

            }
            catch
            {

            }
        }




    }
}
