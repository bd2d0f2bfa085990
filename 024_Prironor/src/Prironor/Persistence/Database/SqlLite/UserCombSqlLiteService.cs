/*
 * Stores combination contracts and their legs in two SQLite tables, UserCombination and
 * UserCombinationLegs, linked by LocalID. Every operation asks SqlService for the connection keyed
 * by the current managed thread id, and gives up quietly (null, false, an empty list or no action)
 * when that thread has none. Select reads each header row and calls SelectCombLegs once per row to
 * attach its legs. Insert writes the header, reads the generated rowid back as LocalID, then
 * writes the legs under it, calling Delete to undo if either of those later steps fails. Update
 * rewrites the header in place and replaces all legs inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Prironor.DataModel.Common;
using Prironor.Log;
using System.Threading;
using Prironor.DataModel.Interface;

namespace Prironor.Persistence.Database.SqlLite
{
    class UserCombSqlLiteService
    {
        private static UserCombSqlLiteService instance = null;
        private const string UserCombTableName = "UserCombination";
        private const string UserCombLegsTableName = "UserCombinationLegs";
        private ISqlCallback sqlCallBack = null;

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static UserCombSqlLiteService GetInstance()
        {
            if (null == instance)
            {
                instance = new UserCombSqlLiteService();
            }
            return instance;
        }
        /// <summary>
        /// Stores the callback for this instance; a later call replaces the earlier one.
        /// </summary>
        public void InitUserCombSqlLiteService(ISqlCallback sqlCb)
        {
            sqlCallBack = sqlCb;
        }

        /// <summary>
        /// Returns every combination row with its legs attached. An empty table gives an empty
        /// list, while a missing connection or any row that fails to parse gives null, so callers
        /// must tell these two cases apart.
        /// </summary>
        public List<UserCombContractModel> Select()
        {
            // Connections are kept per thread, so the thread id string is the lookup key; a thread
            // with no registered connection ends here with null.
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return null;
            }

            List<UserCombContractModel> sContractList = new List<UserCombContractModel>();

            SQLiteCommand cmd = new SQLiteCommand(conn);
            // Columns are read by name below, so their order in the table doesn't matter, but each
            // named column must exist or the indexer throws inside the try.
            cmd.CommandText = string.Format("SELECT * FROM {0}", UserCombTableName);

            // ExecuteReader runs outside the try, so a failure here reaches the caller instead of
            // being logged.
            SQLiteDataReader dr = cmd.ExecuteReader();
            try
            {
                while (dr.Read())
                {
                    UserCombContractModel cModel = new UserCombContractModel();
                    // Every value goes through ToString and then Parse, so a NULL column becomes
                    // an empty string and int.Parse or double.Parse throws. That makes the whole
                    // Select return null. The double parsing follows the current culture.
                    cModel.LocalID = int.Parse(dr["LocalID"].ToString());
                    cModel.ServerID = int.Parse(dr["ServerID"].ToString());
                    cModel.ExchangeType = (dr["ExchangeType"].ToString());
                    cModel.CombName = (dr["Name"].ToString());
                    cModel.ProductID = (dr["ProductID"].ToString());
                    cModel.ExpireDate = (dr["ExpireDate"].ToString());
                    cModel.SpreadFormula = dr["SpreadFormula"].ToString();
                    cModel.MinPriceStep = double.Parse(dr["MinPriceStep"].ToString());
                    cModel.MinBatchNum = int.Parse(dr["MinBatchNum"].ToString());
                    cModel.MaxBatchNum = int.Parse(dr["MaxBatchNum"].ToString());
                    cModel.CombStrategyNo = (dr["StrategyName"].ToString());
                    cModel.CombProductNo = (dr["ProductNo"].ToString());
                    // A blank value counts as false; any other text must be "true" or "false" in
                    // any letter case, or bool.Parse throws.
                    cModel.IsSplitOrder = bool.Parse(String.IsNullOrWhiteSpace(dr["IsSplitOrder"].ToString()) ? "false" : dr["IsSplitOrder"].ToString());
                    // The legs query runs on the same thread's connection while this reader is
                    // still open, so each combination costs one extra query. SelectCombLegs never
                    // returns null, so the loop needs no null check.
                    List<UserCombLegModel> userCombLegList = SelectCombLegs(cModel.LocalID);
                    foreach (UserCombLegModel legModel in userCombLegList)
                    {
                        cModel.AddUserCombLeg(legModel);
                    }
                    sContractList.Add(cModel);
                }
                dr.Close();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(string.Format("Select data from table {0} failed, Error {1} ", UserCombTableName, e.Message), "");
                // A failure on any row discards the rows already collected, not just the bad one.
                return null;
            }
            return sContractList;
        }

        /// <summary>
        /// Unlike Select, this returns an empty list and never null, both when the connection is
        /// missing and on a read error. After an error, the legs read before the bad row are kept.
        /// </summary>
        private List<UserCombLegModel> SelectCombLegs(long localID)
        {
            List<UserCombLegModel> resultList = new List<UserCombLegModel>();

            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return resultList;
            }

            // Rows are collected here and this list is what gets returned; resultList only serves
            // the missing-connection case. Both start empty, so either way the caller sees a list.
            List<UserCombLegModel> sContractList = new List<UserCombLegModel>();

            SQLiteCommand cmd = new SQLiteCommand(conn);
            // localID is a long, so formatting it straight into the SQL text can only insert
            // digits and a sign.
            cmd.CommandText = string.Format("SELECT * FROM {0} WHERE LocalID={1}", UserCombLegsTableName, localID);

            SQLiteDataReader dr = cmd.ExecuteReader();
            try
            {
                while (dr.Read())
                {
                    UserCombLegModel legModel = new UserCombLegModel();
                    legModel.LocalID = int.Parse(dr["LocalID"].ToString());
                    legModel.SequenceID = int.Parse(dr["SequenceID"].ToString());
                    legModel.Contract = (dr["Contract"].ToString());
                    legModel.ExchangeType = (dr["ExchangeType"].ToString());
                    legModel.ProductID = (dr["ProductID"].ToString());
                    // Direction, HedgeFlag, OCFlag and StopPriceType are written as one-character
                    // strings by InsertCombLegs and read back as the first character. An empty
                    // value throws IndexOutOfRangeException, which the catch below logs.
                    legModel.Direction = dr["Direction"].ToString()[0];
                    legModel.Mode = int.Parse(dr["Mode"].ToString());
                    legModel.HedgeFlag = dr["HedgeFlag"].ToString()[0];
                    legModel.OCFlag = dr["OCFlag"].ToString()[0];
                    legModel.BaseSize = double.Parse(dr["BaseSize"].ToString());
                    legModel.MinSustainSize = double.Parse(dr["MinSustainSize"].ToString());
                    legModel.ToleranceTick = double.Parse(dr["ToleranceTick"].ToString());
                    // Each Is* flag follows the same rule as IsSplitOrder: a blank value means
                    // false.
                    legModel.IsUsePriceDepth = bool.Parse(String.IsNullOrWhiteSpace(dr["IsUsePriceDepth"].ToString()) ? "false" : dr["IsUsePriceDepth"].ToString());
                    legModel.PriceDepth = double.Parse(dr["PriceDepth"].ToString());
                    legModel.MinMoveTick = double.Parse(dr["MinMoveTick"].ToString());
                    legModel.ActiveRegion = double.Parse(dr["ActiveRegion"].ToString());
                    legModel.IsUseStopLossTick = bool.Parse(String.IsNullOrWhiteSpace(dr["IsUseStopLossTick"].ToString()) ? "false" : dr["IsUseStopLossTick"].ToString());
                    legModel.StopLossTick = double.Parse(dr["StopLossTick"].ToString());
                    legModel.IsUseTimeTick = bool.Parse(String.IsNullOrWhiteSpace(dr["IsUseTimeTick"].ToString()) ? "false" : dr["IsUseTimeTick"].ToString());
                    legModel.TimeTick = double.Parse(dr["TimeTick"].ToString());
                    legModel.StopPriceType = dr["StopPriceType"].ToString()[0];
                    legModel.IsBaseSizeTrade = bool.Parse(String.IsNullOrWhiteSpace(dr["IsBaseSizeTrade"].ToString()) ? "false" : dr["IsBaseSizeTrade"].ToString());

                    sContractList.Add(legModel);
                }
                dr.Close();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(string.Format("Select data from table {0} failed, Error {1} ", UserCombLegsTableName, e.Message), "");
            }
            return sContractList;
        }

        /// <summary>
        /// Returns true only when the header and every leg are written; on success the model's
        /// LocalID holds the new rowid. CombCode must be non-blank, even though the statement below
        /// does not store it.
        /// </summary>
        public bool Insert(UserCombContractModel userCombModel)
        {
            if (String.IsNullOrWhiteSpace(userCombModel.CombCode))
            {
                return false;
            }
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return false;
            }

            SQLiteCommand cmd = new SQLiteCommand(conn);
            // LocalID is absent from the column list; the value the row receives is read back
            // below with last_insert_rowid.
            cmd.CommandText = string.Format("INSERT INTO {0} (ServerID,ExchangeType,Name,ProductID,ExpireDate,SpreadFormula,MinPriceStep,MinBatchNum,MaxBatchNum,StrategyName,ProductNo,IsSplitOrder) VALUES " +
                " (@ServerID,@ExchangeType,@Name,@ProductID,@ExpireDate,@SpreadFormula,@MinPriceStep,@MinBatchNum,@MaxBatchNum,@StrategyName,@ProductNo,@IsSplitOrder)", UserCombTableName);
            cmd.Parameters.AddWithValue("@ServerID", userCombModel.ServerID);
            cmd.Parameters.AddWithValue("@ExchangeType", userCombModel.ExchangeType);
            cmd.Parameters.AddWithValue("@Name", userCombModel.CombName);
            cmd.Parameters.AddWithValue("@ProductID", userCombModel.ProductID);
            cmd.Parameters.AddWithValue("@ExpireDate", userCombModel.ExpireDate);
            cmd.Parameters.AddWithValue("@SpreadFormula", userCombModel.SpreadFormula);
            cmd.Parameters.AddWithValue("@MinPriceStep", userCombModel.MinPriceStep);
            cmd.Parameters.AddWithValue("@MinBatchNum", userCombModel.MinBatchNum);
            cmd.Parameters.AddWithValue("@MaxBatchNum", userCombModel.MaxBatchNum);
            cmd.Parameters.AddWithValue("@StrategyName", userCombModel.CombStrategyNo);
            cmd.Parameters.AddWithValue("@ProductNo", userCombModel.CombProductNo);
            cmd.Parameters.AddWithValue("@IsSplitOrder", userCombModel.IsSplitOrder);

            // A failure of the insert itself is not caught here and reaches the caller.
            cmd.ExecuteNonQuery();

            // The command is reused with new text. last_insert_rowid is tracked per connection, so
            // it gives this row's id as long as no other insert ran on the connection in between.
            // The parameters still attached are not referenced by this text.
            cmd.CommandText = "select last_insert_rowid()";
            try
            {
                // System.Data.SQLite returns this scalar boxed as a long, which is what the cast
                // expects.
                userCombModel.LocalID = (long)cmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                Delete(userCombModel);
                NLogger.LogSysError(e, "Insert");
                return false;
            }
            cmd.Dispose();

            // If any leg fails, Delete removes the header and every leg already stored under this
            // LocalID. For example, with three legs where the third fails, the header and the
            // first two legs are removed and the method returns false.
            if (!InsertCombLegs(userCombModel.GetUserCombLegList(), userCombModel.LocalID))
            {
                Delete(userCombModel);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes each leg under localID and also sets that id on each leg model. Returns false on
        /// a missing connection or at the first failing leg, leaving earlier legs written; Insert
        /// undoes them with Delete and Update undoes them with its rollback. An empty list writes
        /// nothing and returns true.
        /// </summary>
        private bool InsertCombLegs(List<UserCombLegModel> legsList, long localID)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return false;
            }

            SQLiteCommand cmd = new SQLiteCommand(conn);
            foreach (UserCombLegModel userCombLegModel in legsList)
            {
                // Stamping the model keeps the in-memory leg consistent with the row, so it
                // carries its parent's id after saving.
                userCombLegModel.LocalID = localID;
                cmd.CommandText = string.Format(
                    @"INSERT INTO {0} 
                    (LocalID,SequenceID,Contract,ExchangeType,ProductID,Direction,Mode,HedgeFlag, OCFlag,BaseSize,MinSustainSize,ToleranceTick,IsUsePriceDepth,PriceDepth,MinMoveTick,ActiveRegion,IsUseStopLossTick,StopLossTick,IsUseTimeTick,TimeTick,StopPriceType,IsBaseSizeTrade)
                    VALUES  (@LocalID,@SequenceID,@Contract,@ExchangeType,@ProductID,@Direction,@Mode,@HedgeFlag,@OCFlag,@BaseSize,@MinSustainSize,@ToleranceTick,@IsUsePriceDepth,@PriceDepth,@MinMoveTick,@ActiveRegion,@IsUseStopLossTick,@StopLossTick,@IsUseTimeTick,@TimeTick,@StopPriceType,@IsBaseSizeTrade)",
                    UserCombLegsTableName);
                cmd.Parameters.AddWithValue("@LocalID", userCombLegModel.LocalID);
                cmd.Parameters.AddWithValue("@SequenceID", userCombLegModel.SequenceID);
                cmd.Parameters.AddWithValue("@Contract", userCombLegModel.Contract);
                cmd.Parameters.AddWithValue("@ExchangeType", userCombLegModel.ExchangeType);
                cmd.Parameters.AddWithValue("@ProductID", userCombLegModel.ProductID);
                // Chars are passed as strings so they are stored as text, which SelectCombLegs
                // reads back with [0].
                cmd.Parameters.AddWithValue("@Direction", userCombLegModel.Direction.ToString());
                cmd.Parameters.AddWithValue("@Mode", userCombLegModel.Mode);
                cmd.Parameters.AddWithValue("@HedgeFlag", userCombLegModel.HedgeFlag.ToString());
                cmd.Parameters.AddWithValue("@OCFlag", userCombLegModel.OCFlag.ToString());
                cmd.Parameters.AddWithValue("@BaseSize", userCombLegModel.BaseSize);
                cmd.Parameters.AddWithValue("@MinSustainSize", userCombLegModel.MinSustainSize);
                cmd.Parameters.AddWithValue("@ToleranceTick", userCombLegModel.ToleranceTick);
                cmd.Parameters.AddWithValue("@IsUsePriceDepth", userCombLegModel.IsUsePriceDepth);
                cmd.Parameters.AddWithValue("@PriceDepth", userCombLegModel.PriceDepth);
                cmd.Parameters.AddWithValue("@MinMoveTick", userCombLegModel.MinMoveTick);
                cmd.Parameters.AddWithValue("@ActiveRegion", userCombLegModel.ActiveRegion);
                cmd.Parameters.AddWithValue("@IsUseStopLossTick", userCombLegModel.IsUseStopLossTick);
                cmd.Parameters.AddWithValue("@StopLossTick", userCombLegModel.StopLossTick);
                cmd.Parameters.AddWithValue("@IsUseTimeTick", userCombLegModel.IsUseTimeTick);
                cmd.Parameters.AddWithValue("@TimeTick", userCombLegModel.TimeTick); 
                cmd.Parameters.AddWithValue("@StopPriceType", userCombLegModel.StopPriceType.ToString());
                cmd.Parameters.AddWithValue("@IsBaseSizeTrade", userCombLegModel.IsBaseSizeTrade);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    NLogger.LogSysError(e, e.ToString());
                    // Stops at the first failure; legs after it are not attempted.
                    return false;
                }
            }
            cmd.Dispose();
            return true;
        }

        /// <summary>
        /// Removes the header row and then its legs by the model's LocalID. A LocalID with no
        /// matching rows deletes nothing. Database errors from either statement are not caught
        /// here.
        /// </summary>
        public void Delete(UserCombContractModel userCombModel)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = string.Format("DELETE FROM {0} WHERE LocalID=@LocalID", UserCombTableName);
            cmd.Parameters.AddWithValue("@LocalID", userCombModel.LocalID);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            // Legs are removed after the header, in a separate statement and with no transaction
            // around the two.
            DeleteUserCombLegs(userCombModel.LocalID);
        }

        /// <summary>
        /// Removes every leg stored under localID. Delete calls this, and so does Update inside its
        /// transaction.
        /// </summary>
        private void DeleteUserCombLegs(long localID)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = string.Format("DELETE FROM {0} WHERE LocalID=@LocalID", UserCombLegsTableName);
            cmd.Parameters.AddWithValue("@LocalID", localID);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// Returns nothing, so callers cannot see whether the header matched a row. If LocalID
        /// matches none, the UPDATE changes nothing and the leg replacement below still runs.
        /// </summary>
        public void Update(UserCombContractModel userCombModel)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }

            SQLiteCommand cmd = new SQLiteCommand(conn);
            // This header update runs before the transaction starts, so it stays in place even
            // when the leg replacement below is rolled back.
            cmd.CommandText = string.Format("UPDATE {0} SET ServerID=@ServerID,ExchangeType=@ExchangeType,Name=@Name,ProductID=@ProductID,ExpireDate=@ExpireDate,SpreadFormula=@SpreadFormula,MinPriceStep=@MinPriceStep,MinBatchNum=@MinBatchNum,MaxBatchNum=@MaxBatchNum,StrategyName=@StrategyName,ProductNo=@ProductNo,IsSplitOrder=@IsSplitOrder WHERE LocalID=@LocalID ", UserCombTableName);
            cmd.Parameters.AddWithValue("@ServerID", userCombModel.ServerID);
            cmd.Parameters.AddWithValue("@ExchangeType", userCombModel.ExchangeType);
            cmd.Parameters.AddWithValue("@Name", userCombModel.CombName);
            cmd.Parameters.AddWithValue("@ProductID", userCombModel.ProductID);
            cmd.Parameters.AddWithValue("@ExpireDate", userCombModel.ExpireDate);
            cmd.Parameters.AddWithValue("@SpreadFormula", userCombModel.SpreadFormula);
            cmd.Parameters.AddWithValue("@MinPriceStep", userCombModel.MinPriceStep);
            cmd.Parameters.AddWithValue("@MinBatchNum", userCombModel.MinBatchNum);
            cmd.Parameters.AddWithValue("@MaxBatchNum", userCombModel.MaxBatchNum);
            cmd.Parameters.AddWithValue("@LocalID", userCombModel.LocalID);
            cmd.Parameters.AddWithValue("@StrategyName", userCombModel.CombStrategyNo);
            cmd.Parameters.AddWithValue("@ProductNo", userCombModel.CombProductNo);
            cmd.Parameters.AddWithValue("@IsSplitOrder", userCombModel.IsSplitOrder);

            cmd.ExecuteNonQuery();
            cmd.Dispose();
            // Legs are replaced wholesale rather than matched: all rows for this LocalID are
            // deleted, then the model's current list is written. A leg dropped from the model
            // disappears, and SequenceIDs come from the model as they stand. If any leg fails,
            // the old legs are kept.
            // Disposing the transaction rolls it back unless it was committed, so an error in
            // the delete leaves no transaction open on this thread's connection.
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                // The transaction belongs to the connection, so the delete and inserts run inside
                // it when SqlService returns this same connection for the thread.
                DeleteUserCombLegs(userCombModel.LocalID);
                if (!InsertCombLegs(userCombModel.GetUserCombLegList(), userCombModel.LocalID))
                {
                    // Rolling back restores the legs deleted above and drops any legs inserted
                    // before the failure.
                    trans.Rollback();
                    NLogger.LogSysError(string.Format("Update data in table {0} failed, LocalID {1} ", UserCombLegsTableName, userCombModel.LocalID), "");
                }
                else
                {
                    trans.Commit();
                }
            }
        }
    }
}
