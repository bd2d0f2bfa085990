/*
 * Persists K-line records, the price, volume and settlement fields of KLineInfo, in the KLINE
 * table, each tagged with an account string. Rows are matched by ACCOUNT, CODE and KLINETYPE for
 * deletion and update. Insert writes every field as given, and select rebuilds KLineInfo objects
 * for one account. Each method uses the SQLite connection that SqlService keeps for the calling
 * thread's managed ID; without one it returns without touching the database, or with an empty
 * list. Callers get the methods through the lazily created shared instance.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using System.Data.SQLite;
using System.Threading;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    public class KLinesService
    {
        /// <summary>
        /// Shared instance, created on the first call to GetKLinesServiceinstance and returned on
        /// every later call.
        /// </summary>
        static private KLinesService _KLinesService;

        static public KLinesService GetKLinesServiceinstance()
        {
            if (_KLinesService == null)
            {
                _KLinesService = new KLinesService();
            }
            return _KLinesService;
        }

        /// <summary>
        /// Inserts one row holding every field of Klineinfo plus account. Nothing checks for an
        /// existing row with the same ACCOUNT, CODE and KLINETYPE, so adding one key twice leaves
        /// two rows. UpdataKLineData and DeleteKLineData then act on both, since their WHERE
        /// matches every such row.
        /// </summary>
        public void AddKlineData(string account, KLineInfo Klineinfo)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }         
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"INSERT INTO KLINE (ACCOUNT, CODE, KLINETYPE, AVGPX, DATE, BUSINESSBALANCE,
                                      BUSINESSAMOUNT, CLOSEPX, HIGHPX, LOWPX, OPENPX, LOWERLIMITPRICE, PRECLOSEPX,
                                      PREOPENINTEREST, PRESETTLEMENT, TIME, TRADINGDATE, WAVGPX, UPPERLIMITPRICE,
                                      EXCHANGETYPE, SETTLEMENT, OPENINTEREST) VALUES (@ACCOUNT, @CODE, @KLINETYPE, 
                                      @AVGPX, @DATE, @BUSINESSBALANCE, @BUSINESSAMOUNT, @CLOSEPX, @HIGHPX, @LOWPX,
                                      @OPENPX, @LOWERLIMITPRICE, @PRECLOSEPX, @PREOPENINTEREST, @PRESETTLEMENT,  
                                      @TIME, @TRADINGDATE, @WAVGPX, @UPPERLIMITPRICE, @EXCHANGETYPE, @SETTLEMENT, @OPENINTEREST)";
            // Values bind to the placeholders by name. PRESETTLEMENT is fed from PrevSettlement,
            // the same pairing SelectKlineData uses when reading it back.
            command.Parameters.AddWithValue("@ACCOUNT", account);
            command.Parameters.AddWithValue("@CODE", Klineinfo.Code);
            command.Parameters.AddWithValue("@KLINETYPE", Klineinfo.KLineType);
            command.Parameters.AddWithValue("@AVGPX", Klineinfo.AvgPx);
            command.Parameters.AddWithValue("@DATE", Klineinfo.Date);
            command.Parameters.AddWithValue("@BUSINESSBALANCE", Klineinfo.BusinessBalance);
            command.Parameters.AddWithValue("@BUSINESSAMOUNT", Klineinfo.BusinessAmount);
            command.Parameters.AddWithValue("@CLOSEPX", Klineinfo.ClosePx);
            command.Parameters.AddWithValue("@HIGHPX", Klineinfo.HighPx);
            command.Parameters.AddWithValue("@LOWPX", Klineinfo.LowPx);
            command.Parameters.AddWithValue("@OPENPX", Klineinfo.OpenPx);
            command.Parameters.AddWithValue("@LOWERLIMITPRICE", Klineinfo.LowerLimitPrice);
            command.Parameters.AddWithValue("@PRECLOSEPX", Klineinfo.PreClosePx);
            command.Parameters.AddWithValue("@PREOPENINTEREST", Klineinfo.PreOpenInterest);
            command.Parameters.AddWithValue("@PRESETTLEMENT", Klineinfo.PrevSettlement);
            command.Parameters.AddWithValue("@TIME", Klineinfo.Time);
            command.Parameters.AddWithValue("@TRADINGDATE", Klineinfo.TradingDate);
            command.Parameters.AddWithValue("@WAVGPX", Klineinfo.WavgPx);
            command.Parameters.AddWithValue("@UPPERLIMITPRICE", Klineinfo.UpperLimitPrice);
            command.Parameters.AddWithValue("@EXCHANGETYPE", Klineinfo.ExchangeType);
            command.Parameters.AddWithValue("@SETTLEMENT", Klineinfo.Settlement);
            command.Parameters.AddWithValue("@OPENINTEREST", Klineinfo.OpenInterest);
            command.ExecuteNonQuery();
            command.Dispose();
        }

        /// <summary>
        /// Only Code and KLineType are read from Klineinfo. Every row of this account matching both
        /// is deleted, and no match deletes nothing.
        /// </summary>
        public void DeleteKLineData(string account, KLineInfo Klineinfo)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }     
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = "DELETE FROM KLINE WHERE ACCOUNT = @ACCOUNT AND CODE = @CODE AND KLINETYPE = @KLINETYPE";
            command.Parameters.AddWithValue("@ACCOUNT", account);
            command.Parameters.AddWithValue("@CODE", Klineinfo.Code);
            command.Parameters.AddWithValue("@KLINETYPE", Klineinfo.KLineType);
            command.ExecuteNonQuery();
            command.Dispose();
        }

        /// <summary>
        /// Overwrites every non-key column of the rows keyed by account, Klineinfo.Code and
        /// Klineinfo.KLineType. If no row has that key, the UPDATE changes nothing and inserts
        /// nothing, so a new key needs AddKlineData first.
        /// </summary>
        public void UpdataKLineData(string account, KLineInfo Klineinfo)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return;
            }         
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = @"UPDATE KLINE SET AVGPX = @AVGPX, DATE = @DATE, BUSINESSBALANCE = @BUSINESSBALANCE,
                                     BUSINESSAMOUNT = @BUSINESSAMOUNT, CLOSEPX = @CLOSEPX, HIGHPX = @HIGHPX, 
                                     LOWPX = @LOWPX, OPENPX = @OPENPX, LOWERLIMITPRICE = @LOWERLIMITPRICE, 
                                      PRECLOSEPX = @PRECLOSEPX, PREOPENINTEREST = @PREOPENINTEREST, 
                                      PRESETTLEMENT = @PRESETTLEMENT, TIME = @TIME, TRADINGDATE = @TRADINGDATE, 
                                      WAVGPX = @WAVGPX, UPPERLIMITPRICE = @UPPERLIMITPRICE, EXCHANGETYPE = @EXCHANGETYPE, 
                                      SETTLEMENT = @SETTLEMENT, OPENINTEREST = @OPENINTEREST WHERE ACCOUNT = @ACCOUNT AND
                                      CODE = @CODE AND KLINETYPE = @KLINETYPE";
            // The three key parameters feed the WHERE clause and the rest feed the SET list.
            // Binding is by name, so these calls need not follow the order of the SQL text.
            command.Parameters.AddWithValue("@ACCOUNT", account);
            command.Parameters.AddWithValue("@CODE", Klineinfo.Code);
            command.Parameters.AddWithValue("@KLINETYPE", Klineinfo.KLineType);
            command.Parameters.AddWithValue("@AVGPX", Klineinfo.AvgPx);
            command.Parameters.AddWithValue("@DATE", Klineinfo.Date);
            command.Parameters.AddWithValue("@BUSINESSBALANCE", Klineinfo.BusinessBalance);
            command.Parameters.AddWithValue("@BUSINESSAMOUNT", Klineinfo.BusinessAmount);
            command.Parameters.AddWithValue("@CLOSEPX", Klineinfo.ClosePx);
            command.Parameters.AddWithValue("@HIGHPX", Klineinfo.HighPx);
            command.Parameters.AddWithValue("@LOWPX", Klineinfo.LowPx);
            command.Parameters.AddWithValue("@OPENPX", Klineinfo.OpenPx);
            command.Parameters.AddWithValue("@LOWERLIMITPRICE", Klineinfo.LowerLimitPrice);
            command.Parameters.AddWithValue("@PRECLOSEPX", Klineinfo.PreClosePx);
            command.Parameters.AddWithValue("@PREOPENINTEREST", Klineinfo.PreOpenInterest);
            command.Parameters.AddWithValue("@PRESETTLEMENT", Klineinfo.PrevSettlement);
            command.Parameters.AddWithValue("@TIME", Klineinfo.Time);
            command.Parameters.AddWithValue("@TRADINGDATE", Klineinfo.TradingDate);
            command.Parameters.AddWithValue("@WAVGPX", Klineinfo.WavgPx);
            command.Parameters.AddWithValue("@UPPERLIMITPRICE", Klineinfo.UpperLimitPrice);
            command.Parameters.AddWithValue("@EXCHANGETYPE", Klineinfo.ExchangeType);
            command.Parameters.AddWithValue("@SETTLEMENT", Klineinfo.Settlement);
            command.Parameters.AddWithValue("@OPENINTEREST", Klineinfo.OpenInterest);
            command.ExecuteNonQuery();
            command.Dispose();
        }

        /// <summary>
        /// Returns one new KLineInfo per KLINE row stored for account, in reader order. An empty
        /// list means either no rows or no connection for this thread.
        /// </summary>
        public List<KLineInfo> SelectKlineData(string account)
        {
            List<KLineInfo> lst = new List<KLineInfo>();
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadId);
            if (null == conn)
            {
                return lst;
            }         
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = "SELECT * FROM KLINE WHERE ACCOUNT = @ACCOUNT";
            command.Parameters.AddWithValue("@ACCOUNT", account);
            SQLiteDataReader dataReader = command.ExecuteReader();
            while (dataReader.Read())
            {
                // Scratch outputs for the TryParse calls below, reused across columns; each
                // assignment uses them only when its own parse succeeded.
                double db = 0;
                uint num = 0;
                KLineInfo info = new KLineInfo();
                // A NULL column comes back as DBNull, not null, so the != null test passes and its
                // text is empty; text fields then become an empty string.
                info.Code = dataReader["CODE"] != null ? dataReader["CODE"].ToString() : "";
                // The type number is unboxed straight to int and cast to KLinesType, rather than
                // parsed from text like the other numeric columns.
                info.KLineType = (KLinesType)(dataReader["KLINETYPE"] != null ? (int)dataReader["KLINETYPE"] : 0);
                // Numeric columns are read through their text, so "12.5" gives 12.5, while empty
                // text from NULL or any non-numeric text gives 0.
                info.AvgPx = dataReader["AVGPX"] != null && double.TryParse(dataReader["AVGPX"].ToString(), out db) ? db : 0;
                // DATE, TIME and TRADINGDATE parse as unsigned 32-bit values, so text such as
                // "-1", or a value above 4294967295, fails and gives 0.
                info.Date = dataReader["DATE"] != null && UInt32.TryParse(dataReader["DATE"].ToString(), out num) ? num : 0;
                info.BusinessBalance = dataReader["BUSINESSBALANCE"] != null && double.TryParse(dataReader["BUSINESSBALANCE"].ToString(), out db) ? db : 0;
                info.BusinessAmount = dataReader["BUSINESSAMOUNT"] != null && double.TryParse(dataReader["BUSINESSAMOUNT"].ToString(), out db) ? db : 0;
                info.ClosePx = dataReader["CLOSEPX"] != null && double.TryParse(dataReader["CLOSEPX"].ToString(), out db) ? db : 0;
                info.HighPx = dataReader["HIGHPX"] != null && double.TryParse(dataReader["HIGHPX"].ToString(), out db) ? db : 0;
                info.LowPx = dataReader["LOWPX"] != null && double.TryParse(dataReader["LOWPX"].ToString(), out db) ? db : 0;
                info.OpenPx = dataReader["OPENPX"] != null && double.TryParse(dataReader["OPENPX"].ToString(), out db) ? db : 0;
                info.LowerLimitPrice = dataReader["LOWERLIMITPRICE"] != null && double.TryParse(dataReader["LOWERLIMITPRICE"].ToString(), out db) ? db : 0;
                info.PreClosePx = dataReader["PRECLOSEPX"] != null && double.TryParse(dataReader["PRECLOSEPX"].ToString(), out db) ? db : 0;
                info.PreOpenInterest = dataReader["PREOPENINTEREST"] != null && double.TryParse(dataReader["PREOPENINTEREST"].ToString(), out db) ? db : 0;
                // The PRESETTLEMENT column fills PrevSettlement, the reverse of the pairing used
                // when writing.
                info.PrevSettlement = dataReader["PRESETTLEMENT"] != null && double.TryParse(dataReader["PRESETTLEMENT"].ToString(), out db) ? db : 0;
                info.Time = dataReader["TIME"] != null && UInt32.TryParse(dataReader["TIME"].ToString(), out num) ? num : 0;
                info.TradingDate = dataReader["TRADINGDATE"] != null && UInt32.TryParse(dataReader["TRADINGDATE"].ToString(), out num) ? num : 0;
                info.WavgPx = dataReader["WAVGPX"] != null && double.TryParse(dataReader["WAVGPX"].ToString(), out db) ? db : 0;
                info.UpperLimitPrice = dataReader["UPPERLIMITPRICE"] != null && double.TryParse(dataReader["UPPERLIMITPRICE"].ToString(), out db) ? db : 0;
                // ExchangeType is kept as the column's text with no parsing.
                info.ExchangeType = dataReader["EXCHANGETYPE"] != null ? dataReader["EXCHANGETYPE"].ToString() : "";
                info.Settlement = dataReader["SETTLEMENT"] != null && double.TryParse(dataReader["SETTLEMENT"].ToString(), out db) ? db : 0;
                info.OpenInterest = dataReader["OPENINTEREST"] != null && double.TryParse(dataReader["OPENINTEREST"].ToString(), out db) ? db : 0;
                lst.Add(info);
            }
            // The reader is closed and the command disposed, but the connection is left as
            // SqlService supplied it for later calls on this thread.
            dataReader.Close();
            command.Dispose();
            return lst;
        }
    }
}
