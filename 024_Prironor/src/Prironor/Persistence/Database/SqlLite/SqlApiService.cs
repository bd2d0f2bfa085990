/*
 * Sends insert, delete, select and update requests for local SQLite tables to per-table services
 * through one shared, lazily created instance. The integer tableType is matched against TableType
 * values to pick the service. The row arrives as an untyped object that each case casts to the
 * model it expects, and the account is passed on as a key to most services. InitSqlLiteService
 * initialises several table services in a fixed sequence. Each entry point catches and logs every
 * exception, so no failure reaches the caller: Add and UpDate return 0 whatever happens, and
 * Select returns null when a case produces nothing.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Prironor.Persistence.Database.SqlLite
{
    class SqlApiService
    {
        /// <summary>
        /// Holds the one shared instance, which stays null until the first GetInstance call.
        /// </summary>
        private static SqlApiService _SqlApiService;

        /// <summary>
        /// Builds the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static SqlApiService GetInstance()
        {
            if (_SqlApiService == null)
            {
                _SqlApiService = new SqlApiService();
            }
            return _SqlApiService;
        }

        /// <summary>
        /// Product account, product info and condition services receive the trade-data service,
        /// while the client scaler, self-selected, combination code and user combination services
        /// receive the SQL callback. K-line, security code, leg, command and sort services are not
        /// initialised here.
        /// </summary>
        public void InitSqlLiteService(DataModel.Interface.IProtfTradDataService service, DataModel.Interface.ISqlCallback sqlCb)
        {
            //初始化产品账户表  
            ProdAccService.GetInstance().InitProdAcc(service);
            //初始化产品数据表   
            ProductInfoService.GeteInstance().InitProductInfo(service);
            //初始化用户行情刻度表
            ClientScalerService.GetInstance().InitClientScaler(sqlCb);
            //初始化自选合约表   
            SelfHqService.GetSelfHqServiceinstance().InitSelfHq(sqlCb);
            //初始化组合代码表 
            CombCodeService.GetInstance().InitCombCode(sqlCb);
            //初始化用户组合代码表
            UserCombSqlLiteService.GetInstance().InitUserCombSqlLiteService(sqlCb);
            //初始化条件表   
            ConditionInfoService.GetInstance().InitConditionInfo(service);
        }
        /// <summary>
        /// 订单清理
        /// </summary>
        /// <param name="e"></param>
        /// <param name="account"></param>
        /// <param name="tableType">
        ///</param>
        public void Clearing(object e, string account, int tableType)
        {
        }

        /// <summary>
        /// sqllite统一插入接口
        /// </summary>
        /// <param name="e"></param>
        /// <param name="account"></param>
        /// <param name="tableType"></param>
        /// <returns></returns>
        public int Add(object e, string account, int tableType)
        {
            // Every case runs inside this try, so a NullReferenceException from a null or
            // mismatched e is logged too, and the method still returns 0.
            try
            {
                // tableType selects the table, and e must be the model type that case expects. With
                // "as", a mismatched e arrives as null at the service. With a direct cast, it
                // throws InvalidCastException, which the catch below logs.
                switch (tableType)
                {
                    case (int)TableType.CLIENTSCALER:  //行情刻度表
                        ClientScaler cs = e as ClientScaler;
                        ClientScalerService.GetInstance().AddClientScaler(account,cs);
                        break;
                    case (int)TableType.SELFSELECT:   //自选合约表
                        RspQryHQSnapshot hq = e as RspQryHQSnapshot;
                        SelfHqService.GetSelfHqServiceinstance().AddSelfHq(account,hq);    
                        break;
                    case (int)TableType.KLINE:   //行情K线表
                        KLineInfo kl2 = e as KLineInfo;
                        KLinesService.GetKLinesServiceinstance().AddKlineData(account, kl2);  
                        break;
                    case (int)TableType.SECUCODE:   //行情代码表
                        // The security code table takes the whole snapshot list and is not keyed
                        // by account.
                        List<RspQryHQSnapshot> tl = e as List<RspQryHQSnapshot>;
                        SecuCodeService.GetInstance().Add(tl);  
                        break;
                    case (int)TableType.PRODINFO: //产品表
                       Product prod = e as Product ;
                       ProductInfoService.GeteInstance().AddProductInfo(prod);
                       break;
                    case (int)TableType.PRODACC:  //产品账户表
                        // If e is not a Product, prodAcc is null and reading ProductAccount
                        // throws, so the catch logs it and nothing is stored.
                        Product prodAcc = e as Product;
                        // Only ProductAccount of the product is stored here, keyed by account.
                        ProdAccService.GetInstance().AddProdAccInfo(account, prodAcc.ProductAccount);  
                        break;
                    // The combination header is written first, then each left leg and each right
                    // leg, all keyed by account and CombCodeId. There is no null check, so a
                    // non-snapshot e throws before anything is written.
                    case (int)TableType.CC: 
                        RspQryHQSnapshot resp = e as RspQryHQSnapshot;
                        //插入组合代码表
                        CombCodeService.GetInstance().Insert(account,resp);
                        //插入组合左腿明细合约表
                       foreach (ReqEntrustField leg1 in resp.LeftLst)
                       {
                           CCLeftService.GetInstance().Insert(account, resp.CombCodeId, leg1);
                       }
                       //组合右腿明细合约表
                       foreach (ReqEntrustField leg1 in resp.RigthLst)
                       {
                           CCRightService.GetInstance().Insert(account, resp.CombCodeId, leg1);
                       }
                        break;
                    case (int)TableType.CONDITION:
                        InsertCondition(e, account);
                        break;
                    case (int)TableType.USERCOMBINE:
                        UserCombContractModel ucm = e as UserCombContractModel;
                        UserCombSqlLiteService.GetInstance().Insert(ucm); 
                        break;
                    // Trade commands are handled by Add, Select and UpDate, but Delete has no
                    // TRADERCMD case and leaves them untouched.
                    case (int)TableType.TRADERCMD:   //交易指令
                        TradeCmd tco = e as TradeCmd;
                        CmdSQLiteService.GetInstance().Insert(account, tco);
                        break;
                    // Only Add handles CMDLEGENTRUST. These rows are read back through
                    // QRYCMDLEGENTRUST in Select.
                    case (int)TableType.CMDLEGENTRUST:  //指令关联委托表
                        CmdLegEntrustInfo cle = e as CmdLegEntrustInfo;
                        CmdSQLiteService.GetInstance().InsertEntrust(account,cle);
                        break;
                    // COMBSORT goes with List<ProductIDSortItem> and UserCombProductSortService in
                    // all four entry points. Any other type of e throws at this direct cast.
                    case (int)TableType.COMBSORT:
                        List<ProductIDSortItem> listProductID = (List<ProductIDSortItem>)e;
                        UserCombProductSortService.GetInstance().Insert(listProductID);
                        break;
                    // PRODUCTIDSORT goes with List<UserCombSortItem> and UserCombCodeSortService,
                    // the same pairing used in Delete, Select and UpDate.
                    case (int)TableType.PRODUCTIDSORT:
                        List<UserCombSortItem> listCombCode = (List<UserCombSortItem>)e;
                        UserCombCodeSortService.GetInstance().Insert(listCombCode);
                        break;
                    // An unknown tableType changes nothing, and Add still returns 0.
                    default:
                        break;
                }
            }
            catch (Exception e1)
            {
                // The exception is logged under "Add" and not rethrown.
                NLogger.LogSysError(e1, "Add");
        }
            // The value is 0 on success, failure and unknown table alike, so it tells the caller
            // nothing about the outcome.
            return 0;
        }
        
        /// <summary>
        /// sqllite统一删除接口
       /// </summary>
       /// <param name="e"></param>
       /// <param name="account"></param>
       /// <param name="tableType">
       /// </param>
        public void Delete(object e,string account,int tableType)
        {
            // As in Add, any exception inside the switch is logged and the caller sees no failure.
            try
            {
                switch (tableType)
                {
                    // Delete has no case for SECUCODE, TRADERCMD or CMDLEGENTRUST. Those types
                    // fall to default and nothing is removed.
                    case (int)TableType.CLIENTSCALER:   //行情刻度表
                        ClientScaler cs = e as ClientScaler;
                        ClientScalerService.GetInstance().DeleteClientScaler(account, cs);
                        break;
                    case (int)TableType.SELFSELECT:    //自选合约表
                        RspQryHQSnapshot hq = e as RspQryHQSnapshot;
                        SelfHqService.GetSelfHqServiceinstance().DeleteSelfHq(account,hq);  
                        break;
                    case (int)TableType.KLINE: //行情K线表
                        KLineInfo kl2 = e as KLineInfo;
                        KLinesService.GetKLinesServiceinstance().DeleteKLineData(account, kl2);  
                        break;
                    case (int)TableType.PRODINFO://产品表
                      Product prod = e as Product ;
                      // Product rows are removed by ProductAccount alone; account is not passed on.
                      ProductInfoService.GeteInstance().DeleteProductInfo(prod.ProductAccount);
                      break;
                    case (int)TableType.PRODACC://产品账户表
                        Product prodAcc = e as Product;
                        // Unlike the PRODINFO case above, this delete needs both the account and
                        // ProductAccount.
                        ProdAccService.GetInstance().DeleteProductAccInof(account, prodAcc.ProductAccount);  
                        break;
                    case (int)TableType.CC:
                        RspQryHQSnapshot hqc = e as RspQryHQSnapshot;
                        // This is the only null check in Delete. A null or non-snapshot e skips
                        // the combination delete quietly, with no log entry.
                        if (hqc == null)
                        {
                            break;
                        }
                        //删除组合代码表
                        CombCodeService.GetInstance().DeleteCombHq(account, hqc);
                        //删除组合左腿合约
                        foreach (ReqEntrustField leg1 in hqc.LeftLst)
                        {
                            CCLeftService.GetInstance().Delete(account, hqc.CombCodeId, leg1);
                        }
                        //删除组合右腿合约
                        foreach (ReqEntrustField leg1 in hqc.RigthLst)
                        {
                            CCRightService.GetInstance().Delete(account, hqc.CombCodeId, leg1);
                        }
                        break;
                    case (int)TableType.CONDITION:
                        DeleteCondition(e, account);
                        break;
                    case (int)TableType.USERCOMBINE:
                        UserCombContractModel ucm = e as UserCombContractModel;
                        UserCombSqlLiteService.GetInstance().Delete(ucm); 
                        break;
                    case (int)TableType.COMBSORT:
                        List<ProductIDSortItem> listProductID = (List<ProductIDSortItem>)e;
                        UserCombProductSortService.GetInstance().Delete(listProductID);
                        break;
                    case (int)TableType.PRODUCTIDSORT:
                        List<UserCombSortItem> listCombCode = (List<UserCombSortItem>)e;
                        UserCombCodeSortService.GetInstance().Delete(listCombCode);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e1)
            {
                // Logged under "Delete", and the method returns normally.
                NLogger.LogSysError(e1, "Delete");
            }
        }

        /// <summary>
        /// sqllite统一查询接口
        /// </summary>
        /// <param name="account"></param>
        /// <param name="tableType"></param>
        /// <returns></returns>
        public object Select(string account, int tableType, object addition = null)
        {
            try
            {
                switch (tableType)
                {
                    // CLIENTSCALER, SELFSELECT, KLINE, PRODINFO, PRODACC, CC and CONDITION call
                    // their service's select and then break. Whatever the service produces is not
                    // returned, so Select gives null for these seven types.
                    case (int)TableType.CLIENTSCALER:  //行情刻度表
                        ClientScalerService.GetInstance().SelectClientScaler(account);
                        break;
                    case (int)TableType.SELFSELECT:   //自选合约表
                        SelfHqService.GetSelfHqServiceinstance().SelectSelfHq(account);  
                        break;
                    case (int)TableType.KLINE:   //行情K线表
                        KLinesService.GetKLinesServiceinstance().SelectKlineData(account);  
                        break;
                    case (int)TableType.PRODINFO://产品表
                         ProductInfoService.GeteInstance().SelectProductInfo();  
                         break;
                    case (int)TableType.PRODACC://产品账户表
                         ProdAccService.GetInstance().SelectProductAccInof();  
                         break;
                    case (int)TableType.CC:
                        CombCodeService.GetInstance().Select(account);  
                        break;
                    case (int)TableType.CONDITION:
                        ConditionInfoService.GetInstance().Select(account); 
                        break;
                    case (int)TableType.USERCOMBINE:
                        // USERCOMBINE is the one early case that returns the service's own result.
                        return UserCombSqlLiteService.GetInstance().Select(); 
                    case (int)TableType.TRADERCMD://交易指令查询接口
                        {
                            QryCmdAddition qca = addition as QryCmdAddition;
                            // Without a QryCmdAddition, this case returns null, not an empty list,
                            // unlike QRYCMDLEGENTRUST below.
                            if (qca == null)
                            {
                                return null;
                            }
                            List<DataModel.TradeCmd.TradeCmd> list = new List<DataModel.TradeCmd.TradeCmd>();
                            // The service adds rows to list through ref, filtered by CmdId,
                            // PositionStr and ReqNum from the addition.
                            CmdSQLiteService.GetInstance().Select(account, qca.CmdId, qca.PositionStr, qca.ReqNum, ref list);
                            return list ;
                        }
                    case (int)TableType.LASTSEQUENCE:
                        {
                            int day = 0;
                            // With no addition, the local day of the month is used: a call on the
                            // 7th looks up day 7. Otherwise addition must be a boxed int. A boxed
                            // long or string throws here, the catch logs it, and Select returns
                            // null.
                            if (addition == null)
                            {
                                day = DateTime.Now.Day;
                            }
                            else
                            {
                                day = (int)addition;
                            }
                            return CmdSQLiteService.GetInstance().GetLastSequence(account, day);
                        }
                    case (int)TableType.QRYCMDLEGENTRUST://批量查询指令关联委托信息
                        {
                            // The list is made before the check, so a missing or wrong addition
                            // yields an empty list and not null.
                            List<DataModel.TradeCmd.CmdLegEntrustInfo>  lcele = new List<DataModel.TradeCmd.CmdLegEntrustInfo>();
                            QryCmdAddition qca = addition as QryCmdAddition;
                            if (qca == null)
                            {
                                return lcele; 
                            }
                            // This is the same Select name as the trade command case. The
                            // List<CmdLegEntrustInfo> ref argument picks the overload for leg
                            // entrust rows.
                            CmdSQLiteService.GetInstance().Select(account, qca.CmdId, qca.PositionStr, qca.ReqNum, ref lcele);
                            return lcele;
                        }
                    case (int)TableType.COMBSORT:
                        {
                            // The sort tables are read whole; account and addition are ignored.
                            List<ProductIDSortItem> list = new List<ProductIDSortItem>();
                            UserCombProductSortService.GetInstance().Select(ref list);
                            return list;
                        }
                    case (int)TableType.PRODUCTIDSORT:
                        {
                            List<UserCombSortItem> list = new List<UserCombSortItem>();
                            UserCombCodeSortService.GetInstance().Select(ref list);
                            return list;
                        }
                    case (int)TableType.CMDPOSITION:
                        {
                            List<DataModel.TradeCmd.CmdPosition> list = new List<DataModel.TradeCmd.CmdPosition>();
                            // If addition is not a ReqCmdPosition, cmdpositionrequest is null and
                            // reading BeginDate throws, which the catch turns into a null result.
                            // Account is not used for this query.
                            DataModel.TradeCmd.ReqCmdPosition cmdpositionrequest = addition as DataModel.TradeCmd.ReqCmdPosition;
                            CmdSQLiteService.GetInstance().SelectCmdPosition(cmdpositionrequest.BeginDate, cmdpositionrequest.EndDate, ref list);
                            return list;
                        }
                    case (int)TableType.CMDPOSITIONDETAIL:
                        {
                            List<DataModel.TradeCmd.CmdPositionDetail> list = new List<DataModel.TradeCmd.CmdPositionDetail>();
                            // Position details are filtered by strategy, instrument and the date
                            // range, all taken from the ReqCmdPositionDetail addition.
                            DataModel.TradeCmd.ReqCmdPositionDetail cmdpositionrequest = addition as DataModel.TradeCmd.ReqCmdPositionDetail;
                            CmdSQLiteService.GetInstance().SelectCmdPositionDetail(cmdpositionrequest.StrategyID, cmdpositionrequest.InstrumentID, cmdpositionrequest.BeginDate, cmdpositionrequest.EndDate, ref list);
                            return list;
                        }
                    default:
                        break;
                }
            }
            catch (Exception e1)
            {
                // Logged under "Select", after which control falls through to the null return.
                NLogger.LogSysError(e1, "Select");
        }
            // Reached by the non-returning cases, by an unknown tableType, and after any logged
            // exception.
            return null;
        }

        /// <summary>
        /// sqllite统一更新接口
        /// </summary>
        /// <param name="e"></param>
        /// <param name="account"></param>
        /// <param name="tableType"></param>
        /// <returns></returns>
        public int UpDate(object e, string account, int tableType)
        {
            // Same guard as Add and Delete: any exception is logged and the method still returns
            // 0.
            try
            {
                switch (tableType)
                {
                    case (int)TableType.CLIENTSCALER:  //行情刻度表
                        ClientScaler cs = e as ClientScaler;
                        ClientScalerService.GetInstance().UpDateClientScaler(account,cs);
                        break;
                    case (int)TableType.SELFSELECT:   //自选合约表
                        RspQryHQSnapshot hq = e as RspQryHQSnapshot;
                        SelfHqService.GetSelfHqServiceinstance().UpdateSelfHq(account,hq);  
                        break;
                    case (int)TableType.KLINE:  //行情K线表
                        KLineInfo kl2 = e as KLineInfo;
                        KLinesService.GetKLinesServiceinstance().UpdataKLineData(account, kl2); 
                        break;
                    case (int)TableType.PRODINFO://产品表
                       Product prod = e as Product ;
                       // Product info updates go through AddProductInfo, the same call Add uses
                       // for PRODINFO.
                       ProductInfoService.GeteInstance().AddProductInfo(prod);
                        break;
                    case (int)TableType.PRODACC://产品账户表
                         Product prodAcc = e as Product;
                         // Product accounts are likewise updated through AddProdAccInfo, keyed by
                         // account and ProductAccount.
                         ProdAccService.GetInstance().AddProdAccInfo(account, prodAcc.ProductAccount);  
                         break;
                    case (int)TableType.CC:
                         // The combination header is updated first, then every left and right leg,
                         // keyed by account and CombCodeId. A non-snapshot e throws at the header
                         // or leg access and is logged.
                         RspQryHQSnapshot hqc = e as RspQryHQSnapshot;
                          //更新组合代码表
                         CombCodeService.GetInstance().UpdateCombHq(account,hqc);
                         //更新组合左腿合约表
                         foreach (ReqEntrustField leg1 in hqc.LeftLst)
                         {
                             CCLeftService.GetInstance().Update(account, hqc.CombCodeId, leg1);
                         }
                         //更新组合右腿合约表
                         foreach (ReqEntrustField leg1 in hqc.RigthLst)
                         {
                             CCRightService.GetInstance().Update(account, hqc.CombCodeId, leg1);
                         }
                         break;
                    case (int)TableType.CONDITION:
                         UpdateCondition(e, account);
                         break;
                    case (int)TableType.USERCOMBINE:
                         UserCombContractModel ucm = e as UserCombContractModel;
                         UserCombSqlLiteService.GetInstance().Update(ucm); 
                        break;
                    case (int)TableType.TRADERCMD:   //交易指令
                         // e is passed on uncast, so the command service decides which types it
                         // accepts.
                         CmdSQLiteService.GetInstance().Update(account, e);
                        break;
                    case (int)TableType.COMBSORT:
                        List<ProductIDSortItem> listProductID = (List<ProductIDSortItem>)e;
                        UserCombProductSortService.GetInstance().Update(listProductID);
                        break;
                    case (int)TableType.PRODUCTIDSORT:
                        List<UserCombSortItem> listCombCode = (List<UserCombSortItem>)e;
                        UserCombCodeSortService.GetInstance().Update(listCombCode);
                        break;
                    // An unknown tableType does nothing, and 0 is still returned.
                    default:
                        break;
                }
            }
            catch (Exception e1)
            {
                // Logged under "Update", and the exception is not rethrown.
                NLogger.LogSysError(e1, "Update");
            }
            // The return value is always 0 and gives no sign of success or failure.
            return 0;
        }

        // ConditionInfo carries a WPF field (ShiftVisibility). Its casts sit in these methods, so
        // Add, Delete and UpDate compile without WPF and load it only for condition rows.
        private static void InsertCondition(object e, string account)
        {
                        // A non-ConditionInfo e reaches the service as null. This method adds no
                        // check of its own.
                        ConditionInfo ci = e as ConditionInfo;
                        ConditionInfoService.GetInstance().Insert(account,ci); 
        }

        /// <summary>
        /// Reads ConditionID from the cast, so a null or non-ConditionInfo e throws here, and
        /// Delete's catch logs it.
        /// </summary>
        private static void DeleteCondition(object e, string account)
        {
                        ConditionInfo ci = e as ConditionInfo;
                        ConditionInfoService.GetInstance().Delete(account,ci.ConditionID);
        }

        /// <summary>
        /// Hands the whole ConditionInfo to the service, keyed by account, just as InsertCondition
        /// does.
        /// </summary>
        private static void UpdateCondition(object e, string account)
        {
                         ConditionInfo ci = e as ConditionInfo;
                         ConditionInfoService.GetInstance().Update(account,ci);
        }
    }
}
