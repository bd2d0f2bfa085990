/*
 * Routes persistence requests, through one shared instance, to the service, store or DAO
 * singletons. Each of AddEntity, DeleteEntity, SelectEntity and UpdateEntity takes an untyped
 * payload and an integer table type. It casts the payload to the model that type expects and
 * forwards it, often with the string argument as an extra key or query. InitializeServices hands
 * the data service and SQL callback to six of those singletons. Exceptions inside the four entry
 * points are caught and logged. Add and Update then still return 0, and Select returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Common;
using Prironor.Log;
using System.Data;
using System.Data.SQLite;
using Prironor.DataModel.Interface;
using Prironor.Persistence.Database.SqlLite;
using App.Trading.Combinations;
using UserCombSortStore;
using ProductSortStore;
using TradeCmdStorage;
using UserOperations;



namespace Prironor.Persistence.Dispatch
{
    class PersistenceDispatcher
    {
        /// <summary>
        /// Shared instance, built on the first GetInstance call and never reset or replaced
        /// afterwards.
        /// </summary>
        static PersistenceDispatcher s_instance;
        public static PersistenceDispatcher GetInstance()
        {
            // The first call creates the dispatcher and every later call returns that same object,
            // so all callers share one instance.
            if (s_instance == null)
            {
                s_instance = new PersistenceDispatcher();
            }
            return s_instance;
        }

        /// <summary>
        /// The data service goes to the product-account, product-info and condition services. The
        /// SQL callback goes to the scaler, SelfHq and user-comb stores.
        /// </summary>
        public void InitializeServices(IProtfTradDataService rdbdata, ISqlCallback mode)
        {
            ProdAccService.GetInstance().InitProdAcc(rdbdata);
            ProductInfoService.GeteInstance().InitProductInfo(rdbdata);
            ClientScalerService.GetInstance().InitClientScaler(mode);
            SelfHqService.GetSelfHqServiceinstance().InitSelfHq(mode);
            UserCombStore.GetInstance().SetSqlCallback(mode);
            ConditionInfoService.GetInstance().InitConditionInfo(rdbdata);
        }


        /// <summary>
        /// Accepts the same three parameters as DeleteEntity and ignores all of them.
        /// </summary>
        public void NoOp(object o, string str, int EtableType)
        {
        }

        /// <summary>
        /// 数据库插入数据
        /// </summary>
        /// <param name="o"></param>
        /// <param name="str"></param>
        /// <param name="EtableType"></param>
        /// <returns></returns>
        public int AddEntity(object o, string str, int EtableType)
        {
            // Any exception from a branch, including a NullReferenceException after a failed cast,
            // lands in the catch below. The method still returns 0 either way, so its result never
            // tells the caller whether the write happened.
            try
            {
                // Case 0 is a bare literal for ClientScaler rather than a DBTables member. A table
                // type not listed here falls to default and nothing is written.
                switch (EtableType)
                {
                    case 0:
                        {
                            // When o is not a ClientScaler, `as` gives null and that null is
                            // passed on to the service as it is.
                            ClientScaler etf = o as ClientScaler;
                            ClientScalerService.GetInstance().AddClientScaler(str, etf);
                        }
                        break;
                    case (int)DBTables.E_SelfHq:
                        {
                            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot etf = o as Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot;
                            SelfHqService.GetSelfHqServiceinstance().AddSelfHq(str, etf);
                        }
                        break;

                    case (int)DBTables.E_SecuCodes:
                        {
                            // This table takes a whole list of snapshots in one call, and str is
                            // not used.
                            List<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot> etf = o as List<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot>;
                            SecuCodeService.GetInstance().Add(etf);
                        }
                        break;
                    case (int)DBTables.E_Product:
                        {
                            // The whole Product goes to the product-info service; str is not
                            // passed for this table.
                            Product product = o as Product;
                            ProductInfoService.GeteInstance().AddProductInfo(product);
                        }
                        break;
                    case (int)DBTables.E_ProductAcc:
                        {
                            Product product = o as Product;
                            // Only the product's ProductAccount is stored, together with str. A
                            // payload that is not a Product leaves product null, so this line
                            // throws and the catch logs it.
                            ProdAccService.GetInstance().AddProdAccInfo(str, product.ProductAccount);
                        }
                        break;
                    case (int)DBTables.E_ConditionInfo:
                        {
                            ConditionInfo conditionInfo = o as ConditionInfo;
                            ConditionInfoService.GetInstance().Insert(str, conditionInfo);
                        }
                        break;
                    case (int)DBTables.E_UserCombContract:
                        {
                            UserCombContractModel userComb = o as UserCombContractModel;
                            UserCombStore.GetInstance().InsertUserCombContract(userComb);
                        }
                        break;
                    case (int)DBTables.E_Command:
                        {
                            TradeCmd cmd  = o as TradeCmd;
                            // The command is passed with str to the DAO.
                            TradeCmdDao.GetInstance().AddUserCmdInfo(str, cmd);
                        }
                        break;
                    case (int)DBTables.E_CmdLeg:
                        {
                            CmdLegEntrustInfo cleginfo = o as CmdLegEntrustInfo;
                            // Leg entrust records go to the same DAO as commands, but through a
                            // separate insert.
                            TradeCmdDao.GetInstance().InsertEntrustInfo(str, cleginfo);
                        }
                        break;
                    case (int)DBTables.E_ProductSortHead:
                        {
                            List<ProductIDSortItem> items = o as List<ProductIDSortItem>;
                            // Sort orders are written as a whole list rather than item by item.
                            ProductSortRepository.GetInstance().SaveProductSortOrder(items);
                        }
                        break;
                    case (int)DBTables.E_CombSortMain:
                        {
                            List<UserCombSortItem> items = o as List<UserCombSortItem>;
                            UserCombSortRepository.GetInstance().InsertUserCombSortOrder(items);
                        }
                        break;
                    case (int)DBTables.E_MonitorMessage:
                        {
                            // This is a direct cast, unlike the `as` casts above. A payload of
                            // another type throws InvalidCastException here, and the catch below
                            // logs it.
                            MonitorInfoService.GetInstance().Insert(str, (MonitorInfo)o);
                        }
                        break;
                    default:
                        break;
                }
                return 0;
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, LanguageDll.Query("数据持久化连接", 1));
            }
            return 0;
        }


        /// <summary>
        /// 数据库删除数据
        /// </summary>
        /// <param name="o"></param>
        /// <param name="str"></param>
        /// <param name="EtableType"></param>
        public void DeleteEntity(object o, string str, int EtableType)
        {
            // Returns nothing, and failures are only logged, so the caller cannot learn whether
            // anything was removed.
            try
            {
                switch (EtableType)
                {
                    case 0:
                        {
                            ClientScaler etf = o as ClientScaler;
                            ClientScalerService.GetInstance().DeleteClientScaler(str, etf);
                        }
                        break;
                    case (int)DBTables.E_SelfHq:
                        {
                            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot etf = o as Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot;
                            SelfHqService.GetSelfHqServiceinstance().DeleteSelfHq(str, etf);
                        }
                        break;
                    case (int)DBTables.E_Product:
                        {
                            Product product = o as Product;
                            // Product rows are deleted by ProductAccount alone; str is not passed
                            // for this table.
                            ProductInfoService.GeteInstance().DeleteProductInfo(product.ProductAccount);
                        }
                        break;
                    case (int)DBTables.E_ProductAcc:
                        {
                            Product product = o as Product;
                            ProdAccService.GetInstance().DeleteProductAccInof(str, product.ProductAccount);
                        }
                        break;
                    case (int)DBTables.E_ConditionInfo:
                        {
                            ConditionInfo conditionInfo = o as ConditionInfo;
                            // Only the ConditionID goes to the service with str. A payload that is
                            // not a ConditionInfo throws when the ID is read, and the catch logs
                            // it.
                            ConditionInfoService.GetInstance().Delete(str, conditionInfo.ConditionID);
                        }
                        break;
                    case (int)DBTables.E_UserCombContract:
                        {
                            UserCombContractModel userComb = o as UserCombContractModel;
                            UserCombStore.GetInstance().DeleteUserCombContract(userComb);
                        }
                        break;
                    case (int)DBTables.E_ProductSortHead:
                        {
                            List<ProductIDSortItem> items = o as List<ProductIDSortItem>;
                            ProductSortRepository.GetInstance().InsertProductSortOrder(items);
                        }
                        break;
                    case (int)DBTables.E_CombSortMain:
                        {
                            List<UserCombSortItem> items = o as List<UserCombSortItem>;
                            UserCombSortRepository.GetInstance().InsertUserCombSortLocalIds(items);
                        }
                        break;
                    case (int)DBTables.E_UserOperate:
                        {
                            UserInfoStore.GetDefault().UpdateDate(o as UserOperateInfo);
                        }
                        break;
                    case (int)DBTables.E_MonitorMessage:
                        {
                            MonitorInfoService.GetInstance().Delete("", "");
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, LanguageDll.Query("数据持久化连接", 10));
            }
        }

        /// <summary>
        /// 数据库查询数据
        /// </summary>
        /// <param name="queryType"></param>
        /// <param name="EtableType"></param>
        /// <returns></returns>
        public object SelectEntity(string queryType, int EtableType, object addition = null)
        {
            // The result comes back as object, and callers must cast it to the type the chosen
            // case builds. Null comes back for unknown types and after any caught exception. It
            // also comes back for case 0 through E_ConditionInfo, which call their service and
            // then break instead of returning.
            try
            {
                switch (EtableType)
                {
                    case 0:
                        {
                            ClientScalerService.GetInstance().SelectClientScaler(queryType);
                        }
                        break;
                    case (int)DBTables.E_SelfHq:
                        {
                            SelfHqService.GetSelfHqServiceinstance().SelectSelfHq(queryType);
                        }
                        break;
                    case (int)DBTables.E_Product:
                        {
                           ProductInfoService.GeteInstance().SelectProductInfo();
                        }
                        break;
                    case (int)DBTables.E_ProductAcc:
                        {
                           ProdAccService.GetInstance().SelectProductAccInof();
                        }
                        break;
                    case (int)DBTables.E_ConditionInfo:
                        {
                           ConditionInfoService.GetInstance().Select(queryType);
                        }
                        break;
                    case (int)DBTables.E_UserCombContract:
                        {
                           // The store's collection is returned as the service gives it, without
                           // copying into a new list.
                           return UserCombStore.GetInstance().GetUserCombContracts();
                        }
                    case (int)DBTables.E_Command:
                        {
                            // queryType is passed as the DAO's first argument. The addition
                            // supplies the command ID, the PositionStr composition and the request
                            // count.
                            string positionStr = queryType;
                            QryCmdAddition addi = addition as QryCmdAddition;
                            // Without a QryCmdAddition this case returns null. E_CmdLegQuery below
                            // returns an empty list in the same situation instead.
                            if (addi == null)
                            {
                                return null;
                            }
                            List<TradeCmd> list = new List<TradeCmd>();


                            // The list is passed by ref, so the DAO may fill it or swap in another
                            // list. Whatever the variable holds afterwards is returned.
                            TradeCmdDao.GetInstance().QueryTradeCmds(positionStr, addi.CmdId, 
                                addi.PositionStr, addi.ReqNum, ref list);
                            
                            return list;
                        }
                    case (int)DBTables.E_CmdToday:
                        {
                            // Day of the month, from 1 to 31. With no addition, a call on the 17th
                            // queries with 17; an addition of boxed 5 queries with 5.
                            int today = DateTime.Now.Day;
                            if (addition == null)
                            {
                                today = DateTime.Now.Day;
                            }
                            else
                            {
                                // Unboxing needs a boxed int. A long, string or other value throws
                                // InvalidCastException here, and the method then returns null
                                // through the catch.
                                today = (int)addition;
                            }

                            return TradeCmdDao.GetInstance().QueryIntValue(queryType, today);
                        }
                    case (int)DBTables.E_CmdLegQuery:
                        {
                            List<CmdLegEntrustInfo> list = new List<CmdLegEntrustInfo>();
                            QryCmdAddition addi = addition as QryCmdAddition;
                            if (addi == null)
                            {
                                // A missing or wrong addition gives an empty list, not null, so
                                // callers can iterate the result without a null check.
                                return list;
                            }
                            TradeCmdDao.GetInstance().QueryLegEntrustInfos(queryType, addi.CmdId,
                                addi.PositionStr, addi.ReqNum, ref list);
                            return list;
                        }
                    case (int)DBTables.E_ProductSortHead:
                        {
                            List<ProductIDSortItem> data = new List<ProductIDSortItem>();
                            ProductSortRepository.GetInstance().LoadProductSortOrder(ref data);
                            return data;
                        }
                    case (int)DBTables.E_CombSortMain:
                        {
                            List<UserCombSortItem> data = new List<UserCombSortItem>();
                            UserCombSortRepository.GetInstance().LoadUserCombSortOrder(ref data);
                            return data;
                        }
                    case (int)DBTables.E_CmdPosition:
                        {
                            List <CmdPosition> positions = new List<CmdPosition>();
                            // If addition is not a ReqCmdPosition, req is null. Reading BeginDate
                            // then throws, and the catch turns that into a null result.
                            ReqCmdPosition req = addition as ReqCmdPosition;
                            TradeCmdDao.GetInstance().QueryCmdPositions(req.BeginDate, req.EndDate, ref positions);
                            return positions;
                        }
                    case (int)DBTables.E_CmdPositionDetail:
                        {
                            List<CmdPositionDetail> details = new List<CmdPositionDetail>();
                            // The same applies here: the addition must be a ReqCmdPositionDetail,
                            // or the method ends in the catch and returns null.
                            ReqCmdPositionDetail req = addition as ReqCmdPositionDetail;
                            TradeCmdDao.GetInstance().QueryCmdPositionDetails(
                                req.StrategyID, req.InstrumentID, req.BeginDate, req.EndDate, ref details);

                            return details;
                        }
                    case (int)DBTables.E_UserOperate:
                        {
                            UserOperateInfo items = new UserOperateInfo();
                            // Load receives a fresh instance by ref and may replace it; the
                            // variable's final value is returned.
                            UserInfoStore.GetDefault().Load(ref items);
                            return items;
                        }
                    case (int)DBTables.E_MonitorMessage:
                        {
                            return MonitorInfoService.GetInstance().Select(queryType);
                        }
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, LanguageDll.Query("数据持久化连接", 9));
            }
            // Reached after a caught exception, through default, or from the cases that break
            // without returning.
            return null;
        }

        /// <summary>
        /// 更新数据库表数据
        /// </summary>
        /// <param name="o"></param>
        /// <param name="str"></param>
        /// <param name="EtableType"></param>
        public int UpdateEntity(object o, string str, int EtableType)
        {
            // Like AddEntity, this returns 0 on every path; failures show only in the log.
            try
            {
                switch (EtableType)
                {
                    case 0:
                        {
                            ClientScaler etf = o as ClientScaler;
                            ClientScalerService.GetInstance().UpDateClientScaler(str, etf);
                        }
                        break;
                    case (int)DBTables.E_SelfHq:
                        {
                            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot etf = o as Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot;
                            SelfHqService.GetSelfHqServiceinstance().UpdateSelfHq(str, etf);
                        }
                        break;
                    case (int)DBTables.E_Product:
                        {
                            Product product = o as Product;
                            // Product and ProductAcc updates make the same Add calls that
                            // AddEntity makes, with the same arguments.
                            ProductInfoService.GeteInstance().AddProductInfo(product);
                        }
                        break;
                    case (int)DBTables.E_ProductAcc:
                        {
                            Product product = o as Product;
                            ProdAccService.GetInstance().AddProdAccInfo(str, product.ProductAccount);
                        }
                        break;
                    case (int)DBTables.E_ConditionInfo:
                        {
                            ConditionInfo conditionInfo = o as ConditionInfo;
                            ConditionInfoService.GetInstance().Update(str, conditionInfo);
                        }
                        break;
                    case (int)DBTables.E_UserCombContract:
                        {
                            UserCombContractModel userComb = o as UserCombContractModel;
                            UserCombStore.GetInstance().UpdateUserCombContract(userComb);
                        }
                        break;
                    case (int)DBTables.E_Command:
                        {
                            // The command payload is passed uncast with str, so ApplyUpdate alone
                            // decides which payload types it handles.
                            TradeCmdDao.GetInstance().ApplyUpdate(str, o);
                        }
                        break;
                    case (int)DBTables.E_ProductSortHead:
                        {
                            List<ProductIDSortItem> items = o as List<ProductIDSortItem>;
                            ProductSortRepository.GetInstance().ReplaceProductSortOrder(items);
                        }
                        break;
                    case (int)DBTables.E_CombSortMain:
                        {
                            List<UserCombSortItem> items = o as List<UserCombSortItem>;
                            UserCombSortRepository.GetInstance().ReplaceUserCombSortOrder(items);
                        }
                        break;
                    case (int)DBTables.E_UserOperate:
                        {
                            UserOperateInfo items = o as UserOperateInfo;
                            // For E_UserOperate an update is carried out with the store's Insert
                            // call.
                            UserInfoStore.GetDefault().Insert(items);
                        }
                        break;
                    case (int)DBTables.E_MonitorMessage:
                        {
                            // o must be a boxed int. Any other payload throws InvalidCastException
                            // here, which the catch logs.
                            MonitorInfoService.GetInstance().Update("", (int)o);
                        }
                        break;
                    default:
                        break;
                }
                return 0;
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, LanguageDll.Query("数据持久化连接", 14));
            }
            return 0;
        }

    }
}
