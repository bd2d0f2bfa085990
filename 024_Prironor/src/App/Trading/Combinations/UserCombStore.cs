/*
 * Stores combination contracts and their legs in SQLite, using the connection that SqlService
 * hands out for the current managed thread id. Reads rebuild each contract row and then attach the
 * legs queried by that contract's LocalID. Inserts write the contract row, read back its new id
 * with a second statement, then write the legs under that id, deleting the contract again if
 * either later step fails. Deletes remove the contract row and then its legs, and updates rewrite
 * the row and replace the legs inside a transaction. When the thread has no connection, each
 * method gives up at once with null, false, an empty list or no action.
 */
#pragma warning disable CA2100

using System;
using System.Data.SQLite;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;

namespace App.Trading.Combinations
{
    /// <summary>
    /// 组合合约持久化类
    /// </summary>
    internal class UserCombStore
    {
        #region 定义对象

        /// <summary>
        /// Created on the first GetInstance call and then returned to every later caller; nothing
        /// in this class resets it.
        /// </summary>
        private static UserCombStore instance;

        /// <summary>
        /// SQLite执行回调
        /// </summary>
        private ISqlCallback callBack;

        /// <summary>
        /// 单例模式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UserCombStore GetInstance()
        {
            if (instance == null)
            {
                instance = new UserCombStore();
            }
            return instance;
        }

        /// <summary>
        /// 设置SQLite执行回调
        /// </summary>
        /// <param name="callback"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSqlCallback(ISqlCallback callback)
        {
            // Replaces any callback set earlier; the methods shown here run their commands
            // directly and never read this field.
            callBack = callback;
        }

        #endregion

        #region 面向数据模块, 查询

        /// <summary>
        /// 查询所有组合合约
        /// </summary>
        /// <returns>组合合约列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<UserCombContractModel> GetUserCombContracts()
        {
            // The current managed thread id, as text, is the key passed to SqlService to pick this
            // thread's connection.
            string ip = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(ip);

            // A missing connection returns null, not an empty list, so callers can tell "no
            // connection" (null) from "no rows" (empty list).
            if (conn == null)
            {
                return null;
            }

            List<UserCombContractModel> contractList = new List<UserCombContractModel>();
            // Format entry 50278 is filled with argument 50316, the same argument every contract
            // statement in this class uses, while leg statements use 50668 instead.
            SQLiteCommand cmd = new SQLiteCommand(conn)
            {
                CommandText = string.Format(
                    SqlTextTable.StringTable.xy9TRTZTjZ(50278),
                    SqlTextTable.StringTable.xy9TRTZTjZ(50316))
            };

            // ExecuteReader sits outside the try, so an exception from it reaches the caller
            // instead of being logged here.
            SQLiteDataReader dataReader = cmd.ExecuteReader();

            #region 获取组合合约基本数据

            try
            {
                // Each row becomes one model. int.Parse, double.Parse and bool.Parse throw on text
                // they can't read, and that lands in the catch, which drops every row already read
                // and returns null. A blank split-order column is replaced by entry 15348 before
                // bool.Parse.
                while (dataReader.Read())
                {
                    // 组合合约
                    UserCombContractModel contract = new UserCombContractModel
                    {
                        LocalID = int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(48032)].ToString()),
                        ServerID = int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50350)].ToString()),
                        ExchangeType = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(7372)].ToString(),
                        CombName = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50370)].ToString(),
                        ProductID = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(8124)].ToString(),
                        ExpireDate = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50382)].ToString(),
                        SpreadFormula = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50406)].ToString(),
                        MinPriceStep = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50436)].ToString()),
                        MinBatchNum = int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50464)].ToString()),
                        MaxBatchNum = int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50490)].ToString()),
                        CombStrategyNo = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50516)].ToString(),
                        CombProductNo = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50544)].ToString(),
                        IsSplitOrder = bool.Parse(String.IsNullOrWhiteSpace(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50566)].ToString()) ? SqlTextTable.StringTable.xy9TRTZTjZ(15348) : dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50566)].ToString()),
                    };

                    // 组合合约腿列表
                    List<UserCombLegModel> legList = GetUserCombLegListByCombID(contract.LocalID);
                    // Legs come from a separate query run on the same thread's connection while
                    // this reader is still open. A failure there is logged inside
                    // GetUserCombLegListByCombID and yields a short or empty leg list, so the
                    // contract is still added.
                    foreach (UserCombLegModel leg in legList)
                    {
                        contract.AddUserCombLeg(leg);
                    }

                    // The contract is added only after all its legs are attached, so the list
                    // never holds a half-built contract.
                    contractList.Add(contract);
                }

                dataReader.Close();
            }
            catch (Exception ex)
            {
                // Logs format 47808 filled with the contract argument and the exception message.
                // The null return then discards any contracts parsed before the failure.
                NLogger.LogSysError(string.Format(
                                        SqlTextTable.StringTable.xy9TRTZTjZ(47808),
                                        SqlTextTable.StringTable.xy9TRTZTjZ(50316), ex.Message), string.Empty);
                return null;
            }

            #endregion

            // An empty table gives an empty list, not null.
            return contractList;
        }

        /// <summary>
        /// 根据组合合约ID查询组合合约腿列表
        /// </summary>
        /// <param name="combID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<UserCombLegModel> GetUserCombLegListByCombID(long combID)
        {
            // The list is created before the connection check so that even the no-connection path
            // returns an empty list; the foreach in GetUserCombContracts relies on never receiving
            // null.
            var legList = new List<UserCombLegModel>();

            string ip = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(ip);

            if (conn == null)
            {
                return legList;
            }

            // Format entry 50594 takes the leg argument 50668 and the numeric combID, which is
            // written straight into the command text.
            SQLiteCommand cmd = new SQLiteCommand(conn)
            {
                CommandText = string.Format(
                    SqlTextTable.StringTable.xy9TRTZTjZ(50594),
                    SqlTextTable.StringTable.xy9TRTZTjZ(50668), combID)
            };

            SQLiteDataReader dataReader = cmd.ExecuteReader();

            try
            {
                // Direction, HedgeFlag, OCFlag and StopPriceType take the first character of their
                // column, so empty text throws IndexOutOfRangeException into the catch.
                // OrderCommand is cast from the parsed int with no range check, so an undefined
                // number is kept as it is. Blank boolean columns fall back to entry 15348.
                while (dataReader.Read())
                {
                    UserCombLegModel model = new UserCombLegModel
                    {
                        LocalID = int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(48032)].ToString()),
                        SequenceID = int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50710)].ToString()),
                        Contract = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50734)].ToString(),
                        ExchangeType = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(7372)].ToString(),
                        ProductID = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(8124)].ToString(),
                        Direction = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(12714)].ToString()[0],
                        Mode = int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50754)].ToString()),
                        HedgeFlag = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50766)].ToString()[0],
                        OCFlag = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50788)].ToString()[0],
                        BaseSize = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50804)].ToString()),
                        MinSustainSize = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50824)].ToString()),
                        IsUseSustainPriceDepth = bool.Parse(String.IsNullOrWhiteSpace(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50856)].ToString()) ? SqlTextTable.StringTable.xy9TRTZTjZ(15348) : dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50856)].ToString()),
                        ToleranceTick = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50904)].ToString()),
                        IsUsePriceDepth = bool.Parse(String.IsNullOrWhiteSpace(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50934)].ToString()) ? SqlTextTable.StringTable.xy9TRTZTjZ(15348) : dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50934)].ToString()),
                        PriceDepth = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50968)].ToString()),
                        MinMoveTick = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(50992)].ToString()),
                        ActiveRegion = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51018)].ToString()),
                        IsUseStopLossTick = bool.Parse(String.IsNullOrWhiteSpace(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51046)].ToString()) ? SqlTextTable.StringTable.xy9TRTZTjZ(15348) : dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51046)].ToString()),
                        StopLossTick = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51084)].ToString()),
                        IsUseTimeTick = bool.Parse(String.IsNullOrWhiteSpace(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51112)].ToString()) ? SqlTextTable.StringTable.xy9TRTZTjZ(15348) : dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51112)].ToString()),
                        TimeTick = double.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51142)].ToString()),
                        StopPriceType = dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51162)].ToString()[0],
                        IsBaseSizeTrade = bool.Parse(String.IsNullOrWhiteSpace(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51192)].ToString()) ? SqlTextTable.StringTable.xy9TRTZTjZ(15348) : dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51192)].ToString()),
                        OrderCommand = (OrderCommand)int.Parse(dataReader[SqlTextTable.StringTable.xy9TRTZTjZ(51226)].ToString())
                    };
                    // Legs are kept in the order the reader returns them; nothing here sorts by
                    // SequenceID.
                    legList.Add(model);
                }

                dataReader.Close();
            }
            catch (Exception ex)
            {
                // Unlike the contract reader, this catch keeps the rows parsed so far: if the
                // third of five rows fails, two legs are returned.
                NLogger.LogSysError(string.Format(
                                        SqlTextTable.StringTable.xy9TRTZTjZ(47808),
                                        SqlTextTable.StringTable.xy9TRTZTjZ(50668), ex.Message), string.Empty);
            }

            return legList;
        }

        #endregion

        #region 面向数据模块, 操作

        /// <summary>
        /// 插入组合合约
        /// </summary>
        /// <param name="model"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InsertUserCombContract(UserCombContractModel model)
        {
            // A blank CombCode rejects the model before the database is touched. CombCode is only
            // checked here and is not among the values written below.
            if (String.IsNullOrWhiteSpace(model.CombCode))
            {
                return false;
            }

            string ip = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(ip);

            if (conn == null)
            {
                return false;
            }

            #region 插入组合合约数据

            SQLiteCommand cmd = new SQLiteCommand(conn);
            // Insert format 51254 with the contract argument and twelve parameters. LocalID is not
            // bound, because the id is read back afterwards.
            cmd.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(51254),
                SqlTextTable.StringTable.xy9TRTZTjZ(50316));
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51876), model.ServerID);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4344), model.ExchangeType);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51898), model.CombName);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(5166), model.ProductID);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51912), model.ExpireDate);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51938), model.SpreadFormula);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51970), model.MinPriceStep);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52000), model.MinBatchNum);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52028), model.MaxBatchNum);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52056), model.CombStrategyNo);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52086), model.CombProductNo);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52110), model.IsSplitOrder);
            // This ExecuteNonQuery is outside any try, so a failed insert throws to the caller
            // without cleanup.
            cmd.ExecuteNonQuery();

            #endregion

            // The same command is reused with entry 48286, and its scalar result becomes the new
            // LocalID. The unboxing cast works only on a boxed long, so a null or differently
            // typed result throws and goes to the catch.
            cmd.CommandText = SqlTextTable.StringTable.xy9TRTZTjZ(48286);
            try
            {
                model.LocalID = (long)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                // Tries to undo the partial insert by deleting the contract, logs message entry
                // 52140, and reports failure.
                DeleteUserCombContract(model);
                NLogger.LogSysError(ex, SqlTextTable.StringTable.xy9TRTZTjZ(52140));
                return false;
            }
            cmd.Dispose();

            // Legs are written under the id just read. On failure, DeleteUserCombContract removes
            // the contract row and also any legs already inserted for that id, because it deletes
            // legs by the same id.
            if (!InsertUserCombLegs(model.GetUserCombLegList(), model.LocalID))
            {
                DeleteUserCombContract(model);
                return false;
            }

            // True only when the contract row, the id read and every leg insert all succeeded.
            return true;
        }

        /// <summary>
        /// 插入组合合约腿数据
        /// </summary>
        /// <param name="legList"></param>
        /// <param name="combID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InsertUserCombLegs(List<UserCombLegModel> legList, long combID)
        {
            string ip = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(ip);

            // With no connection, no leg is written and false is returned, which makes both
            // callers treat the legs as failed.
            if (conn == null)
            {
                return false;
            }

            // One command object is reused for every leg; its text is set again on each pass.
            SQLiteCommand cmd = new SQLiteCommand(conn);
            foreach (UserCombLegModel leg in legList)
            {
                // Each caller-supplied leg model is changed here: its LocalID is overwritten with
                // the parent contract id, which is the value written to the leg row.
                leg.LocalID = combID;
                cmd.CommandText = string.Format(
                    SqlTextTable.StringTable.xy9TRTZTjZ(52156),
                    SqlTextTable.StringTable.xy9TRTZTjZ(50668));
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(48718), leg.LocalID);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53522), leg.SequenceID);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53548), leg.Contract);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4344), leg.ExchangeType);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(5166), leg.ProductID);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53570), leg.Direction.ToString());
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53594), leg.Mode);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53608), leg.HedgeFlag.ToString());
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53632), leg.OCFlag.ToString());
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53650), leg.BaseSize);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53672), leg.MinSustainSize);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53706), leg.IsUseSustainPriceDepth);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53756), leg.ToleranceTick);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53788), leg.IsUsePriceDepth);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53824), leg.PriceDepth);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53850), leg.MinMoveTick);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53878), leg.ActiveRegion);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53908), leg.IsUseStopLossTick);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53948), leg.StopLossTick);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(53978), leg.IsUseTimeTick);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(54010), leg.TimeTick);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(54032), leg.StopPriceType.ToString());
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(54064), leg.IsBaseSizeTrade);
                cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(54100), (int)leg.OrderCommand);

                // The first failing leg stops the loop and returns false, and legs written before
                // it stay in the store. With three legs, if the second fails, the first remains
                // until the caller's cleanup or rollback removes it.
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError(ex, ex.ToString());
                    return false;
                }
            }
            // An empty leg list skips the loop and returns true, so a contract with no legs
            // inserts successfully.
            cmd.Dispose();

            return true;
        }

        /// <summary>
        /// 删除组合合约
        /// </summary>
        /// <param name="item"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteUserCombContract(UserCombContractModel item)
        {
            string ip = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(ip);

            if (conn == null)
            {
                return;
            }

            // Delete format 50198 is shared with the leg delete. Only the second argument differs
            // (50316 here, 50668 there), and both bind the id under the parameter name 48718.
            SQLiteCommand cmd = new SQLiteCommand(conn)
            {
                CommandText = string.Format(
                    SqlTextTable.StringTable.xy9TRTZTjZ(50198),
                    SqlTextTable.StringTable.xy9TRTZTjZ(50316))
            };
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(48718), item.LocalID);
            // The contract row is removed first, with no transaction. If the leg delete then
            // throws, the contract row is already gone.
            cmd.ExecuteNonQuery();
            cmd.Dispose();

            // Legs are found by the contract's LocalID, the same id they received in
            // InsertUserCombLegs.
            DeleteUserCombLegsByCombID(item.LocalID);
        }

        /// <summary>
        /// 根据组合合约ID删除组合合约腿
        /// </summary>
        /// <param name="combId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteUserCombLegsByCombID(long combId)
        {
            string ip = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(ip);

            if (conn == null)
            {
                return;
            }

            SQLiteCommand cmd = new SQLiteCommand(conn)
            {
                CommandText = string.Format(
                    SqlTextTable.StringTable.xy9TRTZTjZ(50198),
                    SqlTextTable.StringTable.xy9TRTZTjZ(50668))
            };
            // Every leg row carrying this id is removed, so it doesn't matter how many there are,
            // and none is also fine.
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(48718), combId);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// 更新组合合约
        /// </summary>
        /// <param name="item"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateUserCombContract(UserCombContractModel item)
        {
            string ip = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(ip);

            if (conn == null)
            {
                return;
            }

            // Update format 54130 binds the same values as the insert, plus LocalID under 48718,
            // the name the delete statements use for the id.
            SQLiteCommand cmd = new SQLiteCommand(conn)
            {
                CommandText = string.Format(
                    SqlTextTable.StringTable.xy9TRTZTjZ(54130),
                    SqlTextTable.StringTable.xy9TRTZTjZ(50316))
            };
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51876), item.ServerID);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4344), item.ExchangeType);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51898), item.CombName);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(5166), item.ProductID);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51912), item.ExpireDate);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51938), item.SpreadFormula);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(51970), item.MinPriceStep);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52000), item.MinBatchNum);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52028), item.MaxBatchNum);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(48718), item.LocalID);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52056), item.CombStrategyNo);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52086), item.CombProductNo);
            cmd.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(52110), item.IsSplitOrder);
            // The contract row is updated before the transaction below starts, so it keeps its new
            // values even when the leg replacement is rolled back.
            cmd.ExecuteNonQuery();
            cmd.Dispose();

            // The legs are replaced, not changed one by one. All stored legs for this id are
            // deleted, and then the model's current legs are inserted again. Legs removed from the
            // model therefore disappear from the store. If a leg insert fails, the transaction is
            // not committed and disposing it rolls back, so the old legs are kept.
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                DeleteUserCombLegsByCombID(item.LocalID);
                if (InsertUserCombLegs(item.GetUserCombLegList(), item.LocalID))
                {
                    trans.Commit();
                }
            }
        }

        #endregion
    }
}
