/*
 * Contract for a store of portfolio trading data keyed by strings: products and the accounts they
 * belong to, arbitrage trade-unit templates, combination templates and their stocks,
 * product-to-template links and condition orders. Getters and setters come in pairs keyed by the
 * same id, such as product id, account, user or template code. Several getters return
 * ObservableCollection, so their results can be bound directly to WPF views.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prironor.DataModel.Interface
{
    public interface IProtfTradDataService
    {
        /// <summary>
        /// Removes only the link between one product and one user, while RemoveProduct takes the
        /// product id alone.
        /// </summary>
        void RemoveProdAndAccRelation(string prodid, string user);
        void RemoveProduct(string prodid);

        #region 套利交易单元
        /// <summary>
        /// 获取单个产品关联的套利模板
        /// </summary>
        /// <param name="op"></param>
        /// <param name="asspro"></param>
        /// <param name="balence"></param>
        /// <returns></returns>
        string GetTradeUnit(string op, char asspro, double balence);

        /// <summary>
        /// 获取账户下所有产品套利模板关系
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        List<RspTradeUnit> GetAccountTradeUnit(string account);

        /// <summary>
        /// 获取产品套利模板关系
        /// </summary>
        /// <param name="prodid"></param>
        /// <returns></returns>
        List<RspTradeUnit> GetProductTradeUnit(string prodid);
        /// <summary>
        /// Counterpart of GetProductTradeUnit, though it takes one trade-unit string while the
        /// getter returns a list.
        /// </summary>
        void SetProductTradeUnit(string prodid, string tradeunit);
        #endregion

        #region 产品球
        void SetProductAccount(string prodid, string account);
        List<Product> GetAccountProduct(string account);
        void SetAccountProduct(string account, Product prod);
        #endregion

        #region 账户模板
        ObservableCollection<RspCombiTempQry> GetCombiTemp(string user);
        void SetCombiTemp(RspCombiTempQry value);
        /// <summary>
        /// Deletion is keyed by user plus template code, matching the user key of GetCombiTemp.
        /// </summary>
        void DelCombiTemp(string user, string modelCode);
        #endregion

        #region 产品关联账户模板
        ObservableCollection<RspCombiProcInfo> GetCombiProdInfo(string prodAccount);
        void DelCombiProdInfo(string prodAccount, string combiNo);
        #endregion

        #region 账户模板
        ObservableCollection<RspCombiTempStockQry> GetCombiTempStocks(string modelCode);
        void SetCombiTempStocks(string modelCode, RspCombiTempStockQry rtsq);
        /// <summary>
        /// Deletes one code from a template's stock list, keyed as in SetCombiTempStocks.
        /// </summary>
        void DelCombiTempStocks(string modelCode, string code);
        #endregion

        #region 条件单
        void SetConditionInfo(string account, ConditionInfo coninfo);
        ObservableCollection<ConditionInfo> GetConditionInfoByAcc(string account);

        /// <summary>
        /// 获取某帐户下的产品价格监控信息
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        ObservableCollection<ConditionInfo> GetPriceMonitorInfoByAcc(string account);
        /// <summary>
        /// Looks up one condition by id within an account; both keys are needed.
        /// </summary>
        ConditionInfo GetConditionInfoByID(string account, string conditionID);
        #endregion

        /// <summary>
        /// Takes a product account key, while SetProduct takes the whole Product.
        /// </summary>
        Product GetProduct(string prdaccount);
        void SetProduct(Product prd);

        /// <summary>
        /// Takes one stored link between a combination number and its combination, as the
        /// persistence layer reads them back at start.
        /// </summary>
        void LoadLocalCombReation(string combNo, string combT);
    }
}
