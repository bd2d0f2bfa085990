/*
 * Stores and reads three linked kinds of SQLite rows through Dapper: strategies, the records under
 * a strategy, and the hedge records under a strategy. Rows are linked by strategy_id, and fills
 * from orders are matched back to rows by entrust_token. Every method opens its own connection
 * from the "DefaultDB" connection string via LoadConnectionString and disposes it when done.
 * Deletes are soft: rows get is_deleted=-1, and the strategy and per-strategy list queries return
 * only rows with is_deleted = 0. No method uses a transaction, so in a multi-step method each
 * statement that has already run stays written if a later one throws.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace GALRONOR.DBAccess
{
    /// <summary>
    /// Holds no state; all members are static, and a maintainer can call them in any order except
    /// where a method needs ids produced by an earlier save.
    /// </summary>
    public class ClientStrategyCRUD
    {
        /// <summary>
        /// 加载客户策略列表
        /// </summary>
        /// <param name="client_id"></param>
        /// <returns></returns>
        public static List<Strategy> LoadStrategyList(string client_id)
        {
            // The connection is created closed; Dapper opens it for the query and closes it
            // afterwards, and the using block disposes it.
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                // Expiry is compared as text against today's local date in "yyyy-MM-dd" form. This
                // only orders correctly if the column is stored in the same zero-padded format.
                // Because the test is >=, a strategy that expires today is still listed.
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));

                // Descending sort puts the strategy with the largest sort value first.
                var output = cnn.Query<Strategy>("select * from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by sort Desc", p);
                return output.ToList();
            }

        }

        /// <summary>
        /// 根据策略ID读取策略
        /// </summary>
        /// <param name="strategy_id">策略ID</param>
        /// <returns></returns>
        public static Strategy SelectStrategyByStrategyId(long strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);

                var output = cnn.Query<Strategy>("select * from strategy where strategy_id = @strategy_id and is_deleted = 0", p);
                // First() throws InvalidOperationException when no row matches, including when the
                // strategy exists but is soft-deleted. Callers must be ready for that rather than
                // a null.
                return output.First();
            }

        }

        /// <summary>
        /// 根据策略ID读取策略记录
        /// </summary>
        /// <param name="strategy_id">策略ID</param>
        /// <returns></returns>
        public static List<StrategyRecord> SelectStrategyRecordsByStrategyId(long strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);

                // Records come back in ascending sort order, the reverse of the descending order
                // used for strategy lists.
                var output = cnn.Query<StrategyRecord>("select * from strategy_record where strategy_id = @strategy_id and is_deleted=0 order by sort", p);
                return output.ToList();
            }

        }

        /// <summary>
        /// 根据策略ID读取对冲策略记录
        /// </summary>
        /// <param name="strategy_id">策略ID</param>
        /// <returns></returns>
        public static List<StrategyRecordHedge> SelectStrategyRecordsHedgeByStrategyId(long strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);

                var output = cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where strategy_id = @strategy_id and is_deleted=0 order by sort", p);
                return output.ToList();
            }

        }

        /// <summary>
        /// 根据委托令牌查询对冲策略记录
        /// </summary>
        /// <param name="entrust_token">委托令牌</param>
        /// <returns></returns>
        public static StrategyRecordHedge SelectStrategyRecordHedgesByEntrustToken(string entrust_token)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("entrust_token", entrust_token);

                // This lookup does not filter on is_deleted, so it can return a soft-deleted hedge
                // row. There is no ORDER BY, so if several rows share the token, which one is
                // returned is not fixed. It returns null when nothing matches.
                var output = cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where entrust_token = @entrust_token", p);
                return output.FirstOrDefault();
            }
        }

        /// <summary>
        /// 根据记录ID查询对冲策略记录
        /// </summary>
        /// <param name="record_id">记录ID</param>
        /// <returns></returns>
        public static StrategyRecordHedge SelectStrategyRecordHedgeByRecordId(int record_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("record_id", record_id);

                // Like the token lookup, this ignores is_deleted and returns null when the id is
                // absent.
                var output = cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where record_id = @record_id", p);
                return output.FirstOrDefault();
            }
        }

        /// <summary>
        /// 根据委托令牌查询策略记录
        /// </summary>
        /// <param name="entrust_token">委托令牌</param>
        /// <returns></returns>
        public static StrategyRecord SelectStrategyRecordsByEntrustToken(string entrust_token)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("entrust_token", entrust_token);

                var output = cnn.Query<StrategyRecord>("select * from strategy_record where entrust_token = @entrust_token", p);
                // Returns null when no record carries the token; soft-deleted rows can match.
                return output.FirstOrDefault();
            }

        }

        /// <summary>
        /// 根据记录ID查询策略记录
        /// </summary>
        /// <param name="record_id">记录ID</param>
        /// <returns></returns>
        public static StrategyRecord SelectStrategyRecordByRecordId(int record_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("record_id", record_id);

                // Deleted records are also returned here, so callers that care must check
                // is_deleted themselves.
                var output = cnn.Query<StrategyRecord>("select * from strategy_record where record_id = @record_id", p);
                return output.FirstOrDefault();
            }

        }

        /// <summary>
        /// 保存策略
        /// </summary>
        public static int saveStrategy(Strategy strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // The INSERT and last_insert_rowid() run as one command on the same connection, so
                // the scalar is the rowid of the row just inserted. The object from ExecuteScalar
                // goes through ToString and int.Parse, which throws OverflowException if the rowid
                // exceeds int.MaxValue.
                int strategy_id = int.Parse(cnn.ExecuteScalar("insert into strategy (client_id,strategy_name,strategy_remark,entrust_price_type,entrust_oc,order_quantity, strategic_expire_date, sort) values (@client_id,@strategy_name,@strategy_remark,@entrust_price_type,@entrust_oc,@order_quantity, @strategic_expire_date, @sort);select last_insert_rowid();", strategy).ToString());
                // The remaining columns are written by a second statement keyed on the new id. An
                // anonymous object is used so @strategy_id binds to the generated id, not to
                // strategy.strategy_id. If this statement fails, the row stays with only the first
                // group of columns filled.
                cnn.Execute("update strategy set stock_client_id=@stock_client_id,create_time=@create_time,update_time=@update_time,d_dividend=@d_dividend,d_expirationTime=@d_expirationTime,d_riskFreeRate=@d_riskFreeRate,volatility_type=@volatility_type,self_volatility=@self_volatility where strategy_id=@strategy_id",
                    new { strategy_id, strategy.stock_client_id, strategy.create_time, strategy.update_time, strategy.d_dividend, strategy.d_expirationTime, strategy.d_riskFreeRate, strategy.volatility_type, strategy.self_volatility });
                return strategy_id;
            }
        }

        /// <summary>
        /// 保存策略记录
        /// </summary>
        public static int saveStrategyRecord(StrategyRecord strategyRecord)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // The record is tied to whatever strategy_id the passed object carries. For new
                // strategies, that must be the id returned by saveStrategy.
                var res = cnn.ExecuteScalar("insert into strategy_record (strategy_id,strategy_name,entrust_price_type,entrust_bs,category_code,category_name,option_code,option_name,option_month,order_quantity,theory_hold_amount,choose_hold_amount,opt_cost_price, sort, entrust_token) values (@strategy_id,@strategy_name,@entrust_price_type,@entrust_bs,@category_code,@category_name,@option_code,@option_name,@option_month,@order_quantity,@theory_hold_amount,@choose_hold_amount,@opt_cost_price, @sort, @entrust_token);select last_insert_rowid();", strategyRecord);
                // is_priority is written in a follow-up update keyed on the new rowid rather than
                // in the INSERT. The scalar is parsed again for the return value.
                cnn.Execute("update strategy_record set is_priority=@is_priority where record_id=@record_id", new { record_id = int.Parse(res.ToString()), strategyRecord.is_priority });
                return int.Parse(res.ToString());
            }
        }

        /// <summary>
        /// Inserts a hedge record with the same column list as saveStrategyRecord and returns the
        /// new rowid parsed to int. Unlike records, it sets no is_priority afterwards.
        /// </summary>
        public static int saveStrategyRecordHedge(StrategyRecordHedge strategyRecordHedge)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var res = cnn.ExecuteScalar("insert into strategy_record_hedge (strategy_id,strategy_name,entrust_price_type,entrust_bs,category_code,category_name,option_code,option_name,option_month,order_quantity,theory_hold_amount,choose_hold_amount,opt_cost_price, sort, entrust_token) values (@strategy_id,@strategy_name,@entrust_price_type,@entrust_bs,@category_code,@category_name,@option_code,@option_name,@option_month,@order_quantity,@theory_hold_amount,@choose_hold_amount,@opt_cost_price, @sort, @entrust_token);select last_insert_rowid();", strategyRecordHedge);
                return int.Parse(res.ToString());
            }
        }

        /// <summary>
        /// 更新对冲策略记录。对冲策略是一对一关系，没有增加与修改
        /// </summary>
        public static void updateStrategyRecordHedgesByStrategyId(int strategy_id, List<StrategyRecordHedge> delStrategyRecordHedges)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // An empty list issues no statement, since an empty IN list would not be valid
                // SQL.
                if (delStrategyRecordHedges.Count > 0)
                {
                    var p = new DynamicParameters();
                    p.Add("strategy_id", strategy_id);
                    // Dapper expands the array bound to "in @record_ids" into one parameter per
                    // id. The strategy_id condition means ids that belong to another strategy are
                    // left untouched.
                    p.Add("record_ids", delStrategyRecordHedges.Select(item => { return item.record_id; }).ToArray());
                    cnn.ExecuteScalar("update strategy_record_hedge set is_deleted=-1 where strategy_id=@strategy_id and record_id in @record_ids", p);
                }
            }
        }

        /// <summary>
        /// 删除策略。物理逻辑删除。把相关策略记录，对冲策略记录全部物理逻辑删除
        /// </summary>
        /// <param name="strategy_id">策略ID</param>
        public static void deleteStrategy(int strategy_id)
        {
            // Marks the strategy, then its records, then its hedge rows as deleted. The two
            // helpers each open their own connection, so this connection is used only for the
            // first update. If a helper throws, the strategy is already marked deleted.
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);

                //物理逻辑删除策略
                cnn.Query<Strategy>("update strategy set is_deleted = -1 where strategy_id = @strategy_id", p);

                //物理逻辑删除策略记录
                deleteStrategyRecord(strategy_id);

                //物理逻辑删除对冲记录
                deleteStrategyRecordHedges(strategy_id);

            }
        }

        /// <summary>
        /// 删除策略记录
        /// </summary>
        /// <param name="strategy_id"></param>
        private static void deleteStrategyRecord(int strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);

                // Marks every record of the strategy deleted, including ones already marked, with
                // no other filter.
                cnn.Query<Strategy>("update strategy_record set is_deleted = -1 where strategy_id = @strategy_id", p);

            }
        }

        /// <summary>
        /// 删除对冲策略记录
        /// </summary>
        /// <param name="strategy_id"></param>
        private static void deleteStrategyRecordHedges(int strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);

                // Same as the record helper but for strategy_record_hedge rows of the strategy.
                cnn.Query<Strategy>("update strategy_record_hedge set is_deleted = -1 where strategy_id = @strategy_id", p);

            }
        }

        /// <summary>
        /// 更新策略
        /// </summary>
        public static void updateStrategyByStrategyId(Strategy strategy, List<StrategyRecord> delStrategyRecords, List<StrategyRecord> addStrategyRecords, List<StrategyRecord> updateStrategyRecords)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // Only name, order_quantity and expiry date change; the Greek parameters, sort and
                // client ids keep their stored values. The row is chosen by strategy.strategy_id.
                cnn.ExecuteScalar("update strategy set strategy_name=@strategy_name,order_quantity=@order_quantity,strategic_expire_date=@strategic_expire_date  where strategy_id=@strategy_id", strategy);

                // Records are updated on a separate connection after the strategy row has already
                // been written.
                updateStrategyRecordsByStrategyId(strategy.strategy_id, delStrategyRecords, addStrategyRecords, updateStrategyRecords);

            }
        }

        /// <summary>
        /// 更新策略记录
        /// </summary>
        /// <param name="strategy_id">策略ID</param>
        /// <param name="delStrategyRecords">待删除的策略记录</param>
        public static void updateStrategyRecordsByStrategyId(int strategy_id, List<StrategyRecord> delStrategyRecords, List<StrategyRecord> addStrategyRecords, List<StrategyRecord> updateStrategyRecords)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // Steps run in a fixed order: soft-delete, then insert, then update. A record
                // listed in both the delete and update lists ends up deleted but with its values
                // updated.
                if (delStrategyRecords.Count > 0)
                {
                    var p = new DynamicParameters();
                    p.Add("strategy_id", strategy_id);
                    p.Add("record_ids", delStrategyRecords.Select(item => { return item.record_id; }).ToArray());
                    cnn.ExecuteScalar("update strategy_record set is_deleted=-1 where strategy_id=@strategy_id and record_id in @record_ids", p);

                }


                //增加
                if (addStrategyRecords.Count > 0)
                {
                    foreach (var item in addStrategyRecords)
                    {
                        // saveStrategyRecord binds the item's own strategy_id, not the strategy_id
                        // argument, so added items must already carry the correct id. Each insert
                        // opens its own connection.
                        saveStrategyRecord(item);

                    };

                }


                // Each update matches on both strategy_id and record_id, so a record from another
                // strategy is not changed. Only holding amounts, cost price, entrust token and
                // sort are written.
                if (updateStrategyRecords.Count > 0)
                {
                    foreach (var item in updateStrategyRecords)
                    {

                        var p = new DynamicParameters();
                        p.Add("strategy_id", strategy_id);
                        p.Add("record_id", item.record_id);
                        p.Add("choose_hold_amount", item.choose_hold_amount);
                        p.Add("theory_hold_amount", item.theory_hold_amount);
                        p.Add("opt_cost_price", item.opt_cost_price);

                        p.Add("sort", item.sort);
                        p.Add("entrust_token", item.entrust_token);
                        // No is_deleted filter, so a record soft-deleted in the step above can
                        // still be updated here.
                        cnn.ExecuteScalar("update strategy_record set choose_hold_amount=@choose_hold_amount, theory_hold_amount=@theory_hold_amount,entrust_token=@entrust_token, opt_cost_price=@opt_cost_price, sort=@sort where strategy_id=@strategy_id and record_id=@record_id", p);

                    }

                }

            }
        }

        /// <summary>
        /// 通过委托令牌删除实控量已达理论持仓量的对冲策略记录
        /// </summary>
        /// <param name="strategy"></param>
        public static void UpdateAndDeleteChooseHoldAmountHedgeByEntrustToken(StrategyRecordHedge strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // Soft-deletes a hedge row for the token only once its actual amount equals its
                // theoretical amount. A row still short of that is kept.
                cnn.ExecuteScalar("update strategy_record_hedge set is_deleted=-1 where entrust_token=@entrust_token and choose_hold_amount=theory_hold_amount", strategy);

            }
        }

        /// <summary>
        /// Adds a fill to the hedge rows with this token: choose_hold_amount grows by the passed
        /// amount and opt_cost_price becomes the quantity-weighted average of old cost and
        /// OptBusinessPrice.
        /// </summary>
        public static void UpdateChooseHoldAmountHedgeByEntrustToken(StrategyRecordHedge strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // SQL evaluates every SET expression against the row's old values, so
                // choose_hold_amount inside the cost formula is the pre-fill amount. Example: old
                // amount 10 at cost 2.0 plus a fill of 5 at 3.0 gives amount 15 and cost
                // (2.0*10+3.0*5)/15 ≈ 2.333. If old plus added amount is 0, SQLite yields NULL for
                // the division and opt_cost_price becomes NULL.
                cnn.ExecuteScalar("update strategy_record_hedge set choose_hold_amount=choose_hold_amount + @choose_hold_amount,opt_cost_price = (opt_cost_price*choose_hold_amount + @OptBusinessPrice*@choose_hold_amount)/(choose_hold_amount+@choose_hold_amount)  where entrust_token=@entrust_token", strategy);

            }
        }

        /// <summary>
        /// 更新实控量
        /// </summary>
        /// <param name="strategy"></param>
        public static void UpdateChooseHoldAmountByEntrustToken(StrategyRecord strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // Same accumulation and weighted-average cost as the hedge version, applied to
                // every strategy_record row with the token, deleted or not.
                cnn.ExecuteScalar("update strategy_record set choose_hold_amount=choose_hold_amount + @choose_hold_amount,opt_cost_price = (opt_cost_price*choose_hold_amount + @OptBusinessPrice*@choose_hold_amount)/(choose_hold_amount+@choose_hold_amount)  where entrust_token=@entrust_token", strategy);

            }
        }

        /// <summary>
        /// Overwrites the amounts, token and cost with absolute values, unlike the additive
        /// token-based update. Only record_id selects the row; strategy_id and is_deleted are not
        /// checked.
        /// </summary>
        public static void updateStrategyRecordByRecordId(StrategyRecord strategyRecord)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                cnn.ExecuteScalar("update strategy_record set theory_hold_amount=@theory_hold_amount,choose_hold_amount=@choose_hold_amount, entrust_token=@entrust_token , opt_cost_price=@opt_cost_price where record_id=@record_id", strategyRecord);
            }
        }

        /// <summary>
        /// Absolute overwrite of a hedge row by record_id, the counterpart of
        /// updateStrategyRecordByRecordId.
        /// </summary>
        public static void updateStrategyRecordHedgeByRecordId(StrategyRecordHedge strategyRecordHedge)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                cnn.ExecuteScalar("update strategy_record_hedge set theory_hold_amount=@theory_hold_amount,choose_hold_amount=@choose_hold_amount, entrust_token=@entrust_token , opt_cost_price=@opt_cost_price where record_id=@record_id", strategyRecordHedge);
            }
        }

        /// <summary>
        /// 按创建时间升序加载客户策略列表
        /// </summary>
        /// <param name="client_id"></param>
        /// <returns></returns>
        public static List<Strategy> LoadStrategyListByCreateTimeAsc(string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));

                // Uses the same filters as LoadStrategyList but orders oldest first, with
                // strategy_id breaking ties between equal create_time values.
                var output = cnn.Query<Strategy>("select * from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by create_time, strategy_id", p);
                return output.ToList();
            }
        }

        /// <summary>
        /// 分页加载客户策略列表
        /// </summary>
        /// <param name="client_id"></param>
        /// <param name="start">起始行（从0开始）</param>
        /// <param name="count">每页条数</param>
        /// <returns></returns>
        public static List<Strategy> LoadStrategyListByPage(string client_id, int start, int count)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));
                // start is a zero-based row offset, not a page number. Example: page 3 with 20 per
                // page passes start 40 and count 20 and returns rows 41 to 60.
                p.Add("start", start);
                p.Add("count", count);

                // Paging follows the same descending sort as LoadStrategyList. In SQLite a
                // negative LIMIT means no limit, so a negative count returns every row after the
                // offset.
                var output = cnn.Query<Strategy>("select * from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by sort Desc limit @count offset @start", p);
                return output.ToList();
            }
        }

        /// <summary>
        /// 客户策略总数
        /// </summary>
        /// <param name="client_id"></param>
        /// <returns></returns>
        public static int LoadStrategyListCount(string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));

                // Uses exactly the filters of the paged query, so it gives the total that
                // LoadStrategyListByPage pages through.
                return cnn.ExecuteScalar<int>("select count(*) from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date", p);
            }
        }

        /// <summary>
        /// 按股票资金账号加载策略列表
        /// </summary>
        /// <param name="stock_client_id"></param>
        /// <returns></returns>
        public static List<Strategy> LoadStrategyListByStockId(string stock_client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("stock_client_id", stock_client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));

                // Filters by stock_client_id instead of client_id, so strategies of different
                // clients sharing that account all come back.
                var output = cnn.Query<Strategy>("select * from strategy where stock_client_id = @stock_client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by sort Desc", p);
                return output.ToList();
            }
        }

        /// <summary>
        /// 根据策略ID和合约代码读取策略记录
        /// </summary>
        public static List<StrategyRecord> SelectStrategyRecordsByStrategyIdAndOptionCode(long strategy_id, string option_code)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                p.Add("option_code", option_code);

                // Narrows a strategy's live records to one option code, in ascending sort order;
                // empty list when none match.
                var output = cnn.Query<StrategyRecord>("select * from strategy_record where strategy_id = @strategy_id and option_code = @option_code and is_deleted=0 order by sort", p);
                return output.ToList();
            }
        }

        /// <summary>
        /// 根据策略ID和合约代码读取对冲策略记录
        /// </summary>
        public static List<StrategyRecordHedge> SelectStrategyRecordHedgesByStrategyIdAndOptionCode(long strategy_id, string option_code)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                p.Add("option_code", option_code);

                // Hedge counterpart of the option-code lookup, with the same filters and ordering.
                var output = cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where strategy_id = @strategy_id and option_code = @option_code and is_deleted=0 order by sort", p);
                return output.ToList();
            }
        }

        /// <summary>
        /// 更新策略的希腊字母计算参数
        /// </summary>
        public static void updateStrategyGreekByStrategyId(Strategy strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // Writes the Greek parameters and update_time, the same fields saveStrategy sets
                // in its second step, except stock_client_id and create_time.
                cnn.Execute("update strategy set d_dividend=@d_dividend,d_expirationTime=@d_expirationTime,d_riskFreeRate=@d_riskFreeRate,volatility_type=@volatility_type,self_volatility=@self_volatility,update_time=@update_time where strategy_id=@strategy_id", strategy);
            }
        }

        /// <summary>
        /// 按记录ID写回实控量
        /// </summary>
        public static void updateStrategyRecordsChooseAmount(List<StrategyRecord> records)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString("DefaultDB")))
            {
                // One UPDATE per record on a shared connection. An empty list writes nothing, and
                // a failure partway leaves earlier records already changed. Rows are matched by
                // record_id alone, deleted or not.
                foreach (var item in records)
                {
                    var p = new DynamicParameters();
                    p.Add("record_id", item.record_id);
                    p.Add("choose_hold_amount", item.choose_hold_amount);
                    cnn.Execute("update strategy_record set choose_hold_amount=@choose_hold_amount where record_id=@record_id", p);
                }
            }
        }

        internal static string LoadConnectionString(string id = "DefaultDB")
        {
            // A name missing from the config makes the indexer return null, so reading
            // ConnectionString throws NullReferenceException.
            return ConfigurationManager.ConnectionStrings[id].ConnectionString;
        }
    }
}
