/*
 * Market-data snapshot for a user-defined combination contract, built on the quote snapshot type.
 * The constructor and UserCombContractUpdated copy the code, name, market, price step, product and
 * batch limits from the combination model. The update also clears the per-leg quote dictionary
 * and, when asked, compiles the spread formula into the calculator held by this object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb.Spread;

namespace Prironor.DataModel.UserComb
{
    [Serializable]
    public class UserCombContractMarketData : RspQryHQSnapshot, IUserCombContractMarketData
    {
        private UserCombContractModel userCombContract;
        private IUserCombSpreadCalc combSpreadCalc;
        private Dictionary<string, RspQryHQSnapshot> legMdDict;
        public Action<RspQryHQSnapshot, bool> UserCombMarketDataUpdated;

        public UserCombContractMarketData() { }

        public UserCombContractMarketData(UserCombContractModel userComb)
        {
            if (userComb != null)
            {
                this.userCombContract = userComb;
                this.Code = userComb.CombCode;
                this.CodeName = userComb.CombName;
                this.ExchangeType = userComb.ExchangeType;
                this.PriceStep = userComb.MinPriceStep;

                this.HqTypeCode = userComb.ProductID;
                this.MinLimitedAmount = (int)userComb.MinBatchNum;
                this.MaxLimitedAmount = (int)userComb.MaxBatchNum;


                // Five empty bid levels and five empty offer levels are added, so the depth lists
                // start with fixed slots. A null model skips all of this and leaves the snapshot
                // blank.
                this.BidGrd.Add(new FiveRangeHQ());
                this.BidGrd.Add(new FiveRangeHQ());
                this.BidGrd.Add(new FiveRangeHQ());
                this.BidGrd.Add(new FiveRangeHQ());
                this.BidGrd.Add(new FiveRangeHQ());

                this.OfferGrp.Add(new FiveRangeHQ());
                this.OfferGrp.Add(new FiveRangeHQ());
                this.OfferGrp.Add(new FiveRangeHQ());
                this.OfferGrp.Add(new FiveRangeHQ());
                this.OfferGrp.Add(new FiveRangeHQ());
            }
        }

        public bool UserCombContractUpdated(UserCombContractModel userComb, bool bCheckFormulaValidity)
        {
            // Runs under a lock on this object. Fields are overwritten before the formula is
            // compiled, so a failed compile throws with the new values already in place. With the
            // check off, the previous calculator is kept. A null model throws on its first
            // dereference.
            lock (this)
            {
                this.legMdDict = new Dictionary<string, RspQryHQSnapshot>();
                this.userCombContract = userComb;
                this.Code = userComb.CombCode;
                this.CodeName = userComb.CombName;
                this.ExchangeType = userComb.ExchangeType;
                this.PriceStep = userComb.MinPriceStep;

                this.HqTypeCode = userComb.ProductID;
                this.MinLimitedAmount = (int)userComb.MinBatchNum;
                this.MaxLimitedAmount = (int)userComb.MaxBatchNum;

                string em = null;
                if ((bCheckFormulaValidity
                                && !new SpreadCalcCompiler().Compile(userComb.SpreadFormula, out combSpreadCalc, out em)))
                {
                    throw new Exception(em);
                }
            }
            return true;
        }

        public UserCombContractModel GetUserCombContract()
        {
            return this.userCombContract;
        }
    }
}
