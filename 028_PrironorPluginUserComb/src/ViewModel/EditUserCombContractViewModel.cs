using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb.Spread;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Prironor.Plugin.UserComb.ViewModel
{
    /// <summary>
    /// Creates or edits one user combination for EditUserCombContractView (advanced layout) and
    /// SimpleUserCombContractView (simple layout). The screen edits a copy; AddUserComb stores it
    /// through PublicDataService (new: AddUserCombContract, existing: UpdateUserCombContract).
    /// </summary>
    public class EditUserCombContractViewModel : ViewModelBase
    {
        /// <summary>The stored combination being edited; null for a new one.</summary>
        private UserCombContractModel original;

        public EditUserCombContractViewModel(UserCombContractModel userCombContract)
        {
            Load(userCombContract);
        }

        /// <summary>The combination as edited on the screen.</summary>
        public UserCombContractModel UserCombContract
        {
            get { return GetValue<UserCombContractModel>("UserCombContract"); }
            private set { SetValue("UserCombContract", value); }
        }

        /// <summary>The combination as the one row of the advanced editor's contract grid.</summary>
        public UserCombContractModel[] UserCombContracts
        {
            get { return new[] { UserCombContract }; }
        }

        /// <summary>The legs in their order (p1, p2, ... of the spread formula).</summary>
        public ObservableCollection<UserCombLegModel> Legs
        {
            get { return GetValue<ObservableCollection<UserCombLegModel>>("Legs"); }
            private set { SetValue("Legs", value); }
        }

        public bool IsNew { get { return original == null; } }

        public bool IsSimple
        {
            get { return GetValue<bool>("IsSimple"); }
            private set { SetValue("IsSimple", value); }
        }

        /// <summary>The quote page a new combination is added to; none when null.</summary>
        public UserCombPageModel SelectedUserPage
        {
            get { return GetValue<UserCombPageModel>("SelectedUserPage"); }
            set { SetValue("SelectedUserPage", value); }
        }

        /// <summary>Simple layout: the leg that trades first (aggressive); the others wait (passive).</summary>
        public int AggressiveLegIndex
        {
            get { return GetValue<int>("AggressiveLegIndex"); }
            set { SetValue("AggressiveLegIndex", value); }
        }

        /// <summary>Simple layout: the ticks the aggressive leg may pay beyond the price.</summary>
        public double AggressiveTick
        {
            get { return GetValue<double>("AggressiveTick"); }
            set { SetValue("AggressiveTick", value); }
        }

        public ICommand AddLegCommand
        {
            get { return new RelayCommand<object>(obj => { var code = obj as RspQryHQSnapshot; if (code != null) AddLeg(code.Code, code.ExchangeType, code.HqTypeCode); }); }
        }

        public ICommand RemoveLegCommand
        {
            get { return new RelayCommand<object>(obj => RemoveLeg(obj as UserCombLegModel)); }
        }

        private void Load(UserCombContractModel userCombContract)
        {
            original = userCombContract;
            UserCombContract = userCombContract == null ? new UserCombContractModel() : Copy(userCombContract);
            OnPropertyChanged("UserCombContracts");
        }

        private static UserCombContractModel Copy(UserCombContractModel source)
        {
            var copy = new UserCombContractModel
            {
                LocalID = source.LocalID,
                ServerID = source.ServerID,
                CombStrategyNo = source.CombStrategyNo,
                CombProductNo = source.CombProductNo,
                ExchangeType = source.ExchangeType,
                CombName = source.CombName,
                CombCode = source.CombCode,
                ProductID = source.ProductID,
                ExpireDate = source.ExpireDate,
                SpreadFormula = source.SpreadFormula,
                MinPriceStep = source.MinPriceStep,
                MinBatchNum = source.MinBatchNum,
                MaxBatchNum = source.MaxBatchNum,
                AggressiveBatchNum = source.AggressiveBatchNum,
                ImproveAggressiveLeg = source.ImproveAggressiveLeg,
                ImproveActionOrder = source.ImproveActionOrder,
                IsSplitOrder = source.IsSplitOrder,
            };
            foreach (var leg in source.GetUserCombLegList())
            {
                copy.AddUserCombLeg(leg.Clone());
            }
            return copy;
        }

        /// <summary>
        /// Fills the leg list in formula order. The simple layout always shows two leg rows, so
        /// a combination with fewer legs gets empty ones to fill in.
        /// </summary>
        public void InitLegs(bool isSimple)
        {
            IsSimple = isSimple;
            Legs = new ObservableCollection<UserCombLegModel>(UserCombContract.GetUserCombLegList().OrderBy(l => l.SequenceID));
            if (isSimple)
            {
                while (Legs.Count < 2)
                {
                    Legs.Add(new UserCombLegModel());
                }
                var aggressive = Legs.FirstOrDefault(l => l.Mode == ConstDefine.ModeAggressive);
                AggressiveLegIndex = aggressive == null ? 0 : Legs.IndexOf(aggressive);
                AggressiveTick = Legs[AggressiveLegIndex].ToleranceTick;
            }
        }

        /// <summary>Shows another combination (or a new one) in a window that is reused.</summary>
        public void ReSetEditUserCombContractViewModel(UserCombContractModel userCombContract, bool isSimple)
        {
            Load(userCombContract);
            SelectedUserPage = null;
            InitLegs(isSimple);
        }

        public UserCombLegModel AddLeg(string code, string exchangeType, string productId)
        {
            var leg = new UserCombLegModel { Contract = code, ExchangeType = exchangeType, ProductID = productId };
            Legs.Add(leg);
            return leg;
        }

        public void RemoveLeg(UserCombLegModel leg)
        {
            if (leg != null)
            {
                Legs.Remove(leg);
            }
        }

        /// <summary>
        /// Simple layout: the chosen leg becomes the aggressive one (mode 1) with the chosen
        /// ticks, every other leg passive (mode 2).
        /// </summary>
        public void SetAggressive()
        {
            for (int i = 0; i < Legs.Count; i++)
            {
                Legs[i].Mode = i == AggressiveLegIndex ? 1 : 2;
            }
            if (AggressiveLegIndex >= 0 && AggressiveLegIndex < Legs.Count)
            {
                Legs[AggressiveLegIndex].ToleranceTick = AggressiveTick;
            }
        }

        /// <summary>
        /// Checks and stores the combination. False (with a message) leaves the window open:
        /// fewer than two legs, a leg without a contract, the same contract and direction twice,
        /// no product and expiry date, a code another contract has, a formula that does not compile, or a refused
        /// store.
        /// </summary>
        public bool AddUserComb()
        {
            var comb = UserCombContract;
            if (Legs.Count < 2 || Legs.Any(l => string.IsNullOrWhiteSpace(l.Contract)))
            {
                return Warn("组合合约至少需要两条腿，且每条腿都要填写合约");
            }
            if (Legs.GroupBy(l => l.Contract + "-" + l.Direction).Any(g => g.Count() > 1))
            {
                return Warn("同一合约同一方向只能有一条腿");
            }
            // The code is product + expiry date, as the store builds it again on loading.
            comb.CombCode = null;
            if (string.IsNullOrWhiteSpace(comb.CombCode))
            {
                return Warn("请填写品种和到期日");
            }
            string oldCode = original == null ? null : original.CombCode;
            if (comb.CombCode != oldCode && PublicDataService.GetInstance().GetLastHQ(comb.CombCode, "") != null)
            {
                return Warn(string.Format("组合合约{0}已存在", comb.CombCode));
            }
            IUserCombSpreadCalc calc;
            string error;
            if (!new SpreadCalcCompiler().Compile(comb.SpreadFormula, out calc, out error))
            {
                return Warn(error);
            }

            lock (comb.legsDict)
            {
                comb.legsDict.Clear();
            }
            for (int i = 0; i < Legs.Count; i++)
            {
                Legs[i].SequenceID = i;
                comb.AddUserCombLeg(Legs[i]);
            }

            if (original == null)
            {
                if (!PublicDataService.GetInstance().AddUserCombContract(comb, true))
                {
                    return Warn(string.Format("组合合约{0}添加失败，请检查该组合是否存在！", comb.CombCode));
                }
                var page = SelectedUserPage;
                if (page != null)
                {
                    ClientService.GetInstance().AddSelfHQ(new SelfHqInfo { Code = comb.CombCode, ExchangeType = comb.ExchangeType, DisplayIndex = page.UserCustomHqInfos.Count }, page.PageID);
                }
            }
            else
            {
                if (!PublicDataService.GetInstance().UpdateUserCombContract(oldCode, comb))
                {
                    return Warn(string.Format("组合合约{0}修改失败", oldCode));
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool Warn(string message)
        {
            HsMessageBox.Show(message);
            return false;
        }
    }
}
