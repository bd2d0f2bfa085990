/*
 * Reads and writes trade commands, their per-leg entrust records and aggregated position rows in
 * SQLite, over a connection that SqlService keeps for each calling thread. Every SQL statement,
 * column name, parameter name and log message comes from the shared string table, and several
 * statements take a common entry as a string.Format argument. Each database method returns 0 on
 * success and -1 when the thread has no connection or when any exception is caught and logged.
 * Query methods append mapped rows to a list the caller passes by ref. ApplyUpdate is the single
 * entry point for writes that dispatches by update type to the private update, stop and delete
 * methods.
 */
using Prironor.Common.Public;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace TradeCmdStorage
{
	/// <summary>
	/// Keeps no state of its own beyond the shared instance; every call reaches its connection
	/// through the current thread. Calls from two threads therefore use two different connections.
	/// </summary>
	internal class TradeCmdDao
	{
		/// <summary>
		/// Created eagerly when the type is first used, so GetInstance never returns null.
		/// </summary>
		private static TradeCmdDao instance = new TradeCmdDao();

		/// <summary>
		/// Returns the shared instance; nothing in this class relies on there being only one,
		/// because no instance fields exist.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TradeCmdDao GetInstance()
		{
			return TradeCmdDao.instance;
		}

		/// <summary>
		/// Reads one stored number and compares it with initDate. Only when initDate is strictly
		/// greater does it run four follow-up statements. It returns 0 whether or not those
		/// statements ran, so callers cannot tell the two outcomes apart.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int UpdateInitDate(int initDate)
		{
			// The connection is keyed by the managed thread id as text. A thread that SqlService
			// has no connection for gets -1 straight away, and nothing is logged.
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(524), SqlTextTable.StringTable.xy9TRTZTjZ(618));
				SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader();
				// Stays 0 when the query returns no row, so any positive initDate then counts as
				// newer and triggers the follow-up statements.
				int num = 0;
				if (sqliteDataReader.Read())
				{
					// The value is parsed as a double and cast to int, which truncates toward
					// zero; a stored 3.9 becomes 3.
					num = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(638));
				}
				// The reader is closed before the same command object is given new text and
				// executed again.
				sqliteDataReader.Close();
				sqliteCommand.Prepare();
				// Example: with a stored value of 5, an initDate of 7 runs all four statements,
				// while an initDate of 5 or 4 skips them and still returns 0.
				if (initDate > num)
				{
					// This first statement takes two format arguments; the three statements below
					// all use one shared template.
					sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(666), SqlTextTable.StringTable.xy9TRTZTjZ(1954), SqlTextTable.StringTable.xy9TRTZTjZ(618));
					sqliteCommand.ExecuteNonQuery();
					// The three targets of the shared template are the same string-table entries
					// used as format arguments elsewhere: the one for the trade-command methods,
					// the one for the entrust methods, and a third.
					sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(1980), SqlTextTable.StringTable.xy9TRTZTjZ(618));
					sqliteCommand.ExecuteNonQuery();
					// Uses the same entry that InsertEntrustInfo and QueryLegEntrustInfos format
					// into their statements.
					sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(1980), SqlTextTable.StringTable.xy9TRTZTjZ(2014));
					sqliteCommand.ExecuteNonQuery();
					sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(1980), SqlTextTable.StringTable.xy9TRTZTjZ(2048));
					sqliteCommand.ExecuteNonQuery();
				}
				sqliteCommand.Dispose();
				result = 0;
			}
			catch (Exception e)
			{
				// Uses the same log text as QueryTradeCmds, so the log alone does not show which
				// of the two failed.
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(2086));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Runs a parameterised query for userId and initDate and returns one number from the
		/// result. It returns 0 when no row matches, and -1 when there is no connection or the
		/// query throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int QueryIntValue(string userId, int initDate)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			int num = 0;
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(2136), SqlTextTable.StringTable.xy9TRTZTjZ(618));
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(2352), userId);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(2366), initDate);
				SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader();
				// Every row is read but each one overwrites num, so with several rows the last
				// row's value is returned.
				while (sqliteDataReader.Read())
				{
					num = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(2388));
				}
				sqliteDataReader.Close();
				// A stored value of -1 gives the same result as a failure, and a value with a
				// fraction is truncated by the int cast.
				result = num;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(2408));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Inserts one entrust record for userId, with all values bound as parameters. It first
		/// takes a sequence number and uses it to compose an extra value that goes in as the last
		/// parameter. It returns -1 without touching the database when the sequence source gives a
		/// negative number.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int InsertEntrustInfo(string userId, CmdLegEntrustInfo entrustInfo)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				// A negative value from the generator is treated as failure; it is logged as a
				// business error, not a system error, and no command is created.
				int num = SequenceGenerator.NextValue(SequenceGenerator.DefaultCount);
				if (num < 0)
				{
					NLogger.LogBusiError(SqlTextTable.StringTable.xy9TRTZTjZ(5190), "");
					result = -1;
				}
				else
				{
					// Combines the current trade date from PBoxContext with the sequence number
					// through a string-table template, so two inserts with the same trade date
					// differ by their sequence number.
					string text = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(5224), PBoxContext.TradeDate, num);
					SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
					sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(5248), SqlTextTable.StringTable.xy9TRTZTjZ(2014));
					// The CmdId parameter name is the same one that DeleteTradeCmd,
					// UpdateRunStatus and UpdatePrice use.
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4314), entrustInfo.CmdId);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6500), entrustInfo.ChildCmdId);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6526), entrustInfo.EntrustNo);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6550), entrustInfo.EntrustReference);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6588), entrustInfo.SessionNo);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6612), entrustInfo.ExchangeType);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6634), userId);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6660), entrustInfo.FundAccount);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4374), entrustInfo.EntrustCode);
					// The char fields EntrustBs, EntrustKp, Hedge and EntrustStatus are stored as
					// one-character strings. QueryLegEntrustInfos reads them back through
					// ReadChar.
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6688), entrustInfo.EntrustBs.ToString());
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6712), entrustInfo.EntrustKp.ToString());
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6750), entrustInfo.Hedge.ToString());
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6774), entrustInfo.EntrustPrice);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6804), entrustInfo.EntrustAmount);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6836), entrustInfo.BusinessAmount);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6870), entrustInfo.WithdrawAmount);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6904), entrustInfo.EntrustStatus.ToString());
					// Uses the same parameter name that QueryIntValue binds initDate to.
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(2366), entrustInfo.InitDate);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6936), entrustInfo.EntrustTime);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6964), entrustInfo.ConfirmId);
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(6988), "");
					// The value composed from trade date and sequence number goes in here.
					sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4924), text);
					sqliteCommand.ExecuteNonQuery();
					// Disposal is only reached on success; when ExecuteNonQuery throws, control
					// goes straight to the catch.
					sqliteCommand.Dispose();
					result = 0;
				}
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(7018));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Builds a query over trade commands, adding up to three optional text filters and a
		/// required initDate condition. Each row is mapped into a TradeCmd and appended to
		/// tradeCmds. The list is not cleared first, so rows add to whatever it already holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int QueryTradeCmds(string primaryFilter, string secondaryFilter, string tertiaryFilter, int initDate, ref List<TradeCmd> tradeCmds)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				string text = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(7082), SqlTextTable.StringTable.xy9TRTZTjZ(618));
				// The filter clause starts from a string-table entry rather than from an empty
				// string, unlike QueryLegEntrustInfos. Whether a joiner comes before the second
				// and third filters therefore also depends on that entry.
				string text2 = SqlTextTable.StringTable.xy9TRTZTjZ(7122);
				if (!string.IsNullOrWhiteSpace(primaryFilter))
				{
					// Filter values are spliced into the SQL text rather than bound as parameters.
					// Each one passes through EscapeSqlText and is wrapped between a prefix entry
					// and the shared suffix entry.
					text2 = text2 + SqlTextTable.StringTable.xy9TRTZTjZ(7152) + TradeCmdDao.EscapeSqlText(primaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(7182);
				}
				if (!string.IsNullOrWhiteSpace(secondaryFilter))
				{
					// The joiner entry is added only when the clause already holds non-blank text,
					// so it separates filters and never comes first.
					if (!string.IsNullOrWhiteSpace(text2))
					{
						text2 += SqlTextTable.StringTable.xy9TRTZTjZ(7188);
					}
					text2 = text2 + SqlTextTable.StringTable.xy9TRTZTjZ(7202) + TradeCmdDao.EscapeSqlText(secondaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(7182);
				}
				if (!string.IsNullOrWhiteSpace(tertiaryFilter))
				{
					if (!string.IsNullOrWhiteSpace(text2))
					{
						text2 += SqlTextTable.StringTable.xy9TRTZTjZ(7188);
					}
					text2 = text2 + SqlTextTable.StringTable.xy9TRTZTjZ(7224) + TradeCmdDao.EscapeSqlText(tertiaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(7182);
				}
				// The clause and its leading keyword entry are appended only when the clause text
				// is not empty.
				if (text2 != string.Empty)
				{
					text = text + SqlTextTable.StringTable.xy9TRTZTjZ(7260) + text2;
				}
				// The initDate condition is always appended, with the date written as plain
				// integer text.
				text = text + SqlTextTable.StringTable.xy9TRTZTjZ(7278) + initDate.ToString();
				sqliteCommand.CommandText = text;
				SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader();
				while (sqliteDataReader.Read())
				{
					// Each field goes through a reader helper. Null strings become empty,
					// unparsable numbers become 0, blob columns stay null when empty, and the int
					// fields are truncated from doubles.
					TradeCmd item = new TradeCmd
					{
						CmdId = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7346)),
						ExecuteID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7360)),
						ExchangeType = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7372)),
						EntrustCode = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7400)),
						EntrustBs = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7412)),
						EntrustKp = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7420)),
						HedgeType = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7428)),
						EntrustPrice = this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7442)),
						EntrustAmount = this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7456)),
						TraderId = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7472)),
						ProdAccount = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7492)),
						CombiNo = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7518)),
						ExtraParamLen = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7536)),
						ExtraParam = this.ReadBytes(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7566)),
						TriggerID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7590)),
						TriggerExtraParamLen = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7612)),
						TriggerExtraParam = this.ReadBytes(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7656)),
						RunStatus = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7694)),
						StrategyStatus = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7716)),
						Message = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7748)),
						InitDate = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7766)),
						OrderDate = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7786)),
						OrderTime = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7808)),
						TradeAmount = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7830)),
						TradePrice = this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7856)),
						CancelAmount = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7880)),
						UpdateTime = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7908)),
						Remark = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7932)),
						StrategyKey = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7948)),
						StrategyInfo = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7974)),
						MessageExtraParamLen = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8002)),
						MessageExtraParam = this.ReadBytes(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8046)),
						AccountID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8084)),
						Deleted = this.ReadBool(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8106)),
						ProductID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8124))
					};
					// Rows added before a later failure remain in the caller's list even though -1
					// is returned.
					tradeCmds.Add(item);
				}
				sqliteDataReader.Close();
				result = 0;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(2086));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Works like QueryTradeCmds, with the same filter layout, joiner, suffix and initDate
		/// condition, but reads entrust rows into CmdLegEntrustInfo. It uses a different format
		/// argument and a different prefix for the first filter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int QueryLegEntrustInfos(string primaryFilter, string secondaryFilter, string tertiaryFilter, int initDate, ref List<CmdLegEntrustInfo> entrustInfos)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				string text = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(7082), SqlTextTable.StringTable.xy9TRTZTjZ(2014));
				// Starts empty. Example: with only secondaryFilter set, no joiner comes before it;
				// with primary and tertiary set, exactly one joiner goes between them; with all
				// three blank, no clause is appended at all.
				string text2 = string.Empty;
				if (!string.IsNullOrWhiteSpace(primaryFilter))
				{
					// The first filter uses its own prefix entry; the second and third use the
					// same prefixes as in QueryTradeCmds.
					text2 = text2 + SqlTextTable.StringTable.xy9TRTZTjZ(8146) + TradeCmdDao.EscapeSqlText(primaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(7182);
				}
				if (!string.IsNullOrWhiteSpace(secondaryFilter))
				{
					if (!string.IsNullOrWhiteSpace(text2))
					{
						text2 += SqlTextTable.StringTable.xy9TRTZTjZ(7188);
					}
					text2 = text2 + SqlTextTable.StringTable.xy9TRTZTjZ(7202) + TradeCmdDao.EscapeSqlText(secondaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(7182);
				}
				if (!string.IsNullOrWhiteSpace(tertiaryFilter))
				{
					if (!string.IsNullOrWhiteSpace(text2))
					{
						text2 += SqlTextTable.StringTable.xy9TRTZTjZ(7188);
					}
					text2 = text2 + SqlTextTable.StringTable.xy9TRTZTjZ(7224) + TradeCmdDao.EscapeSqlText(tertiaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(7182);
				}
				if (text2 != string.Empty)
				{
					text = text + SqlTextTable.StringTable.xy9TRTZTjZ(7260) + text2;
				}
				text = text + SqlTextTable.StringTable.xy9TRTZTjZ(7278) + initDate.ToString();
				sqliteCommand.CommandText = text;
				SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader();
				while (sqliteDataReader.Read())
				{
					// EntrustNo, SessionNo and the amount fields are truncated from doubles.
					// ErrorMessage and PositionStr are read back here, although InsertEntrustInfo
					// does not set them from entrustInfo.
					CmdLegEntrustInfo item = new CmdLegEntrustInfo
					{
						CmdId = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7346)),
						ChildCmdId = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8178)),
						EntrustNo = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8202)),
						EntrustReference = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8224)),
						SessionNo = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8260)),
						ExchangeType = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8282)),
						FundAccount = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8302)),
						EntrustCode = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7400)),
						EntrustBs = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8328)),
						EntrustKp = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8350)),
						Hedge = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8386)),
						EntrustPrice = this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8408)),
						EntrustAmount = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8436)),
						BusinessAmount = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8466)),
						WithdrawAmount = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8498)),
						EntrustStatus = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8530)),
						InitDate = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7766)),
						EntrustTime = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8560)),
						ConfirmId = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8586)),
						ErrorMessage = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8608)),
						PositionStr = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(8636))
					};
					entrustInfos.Add(item);
				}
				sqliteDataReader.Close();
				result = 0;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(8662));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Unwraps a CmdUpdateParam and calls the private method for its UpdateType. It returns -1
		/// only when param is not a CmdUpdateParam. Otherwise it returns 0 whatever the called
		/// method returns, and also for update types the switch does not list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ApplyUpdate(string userId, object param)
		{
			CmdUpdateParam cmdUpdateParam = param as CmdUpdateParam;
			if (cmdUpdateParam == null)
			{
				return -1;
			}
			switch (cmdUpdateParam.UpdateType)
			{
			case UpdateType.UpdateTradeCmdRunStatus:
			{
				// A Param that is not a TradeCmd arrives as null. UpdateRunStatus then throws
				// inside its own try, logs the error and returns -1, and that -1 is discarded
				// here.
				TradeCmd tradeCmd = cmdUpdateParam.Param as TradeCmd;
				this.UpdateRunStatus(userId, tradeCmd);
				break;
			}
			case UpdateType.UpdateTradeCmdPrice:
			{
				TradeCmd tradeCmd2 = cmdUpdateParam.Param as TradeCmd;
				this.UpdatePrice(userId, tradeCmd2);
				break;
			}
			case UpdateType.InitDate:
			{
				// Param must be a boxed int; anything else throws here, outside any try, and the
				// exception reaches the caller of ApplyUpdate.
				int num = (int)cmdUpdateParam.Param;
				this.UpdateInitDate(num);
				break;
			}
			// Param is not read for this case; only userId is used.
			case UpdateType.SetAllStop:
				this.StopAllTradeCmds(userId);
				break;
			case UpdateType.Delete:
			{
				// Param is expected to be the command id string; any other type becomes null
				// before DeleteTradeCmd runs.
				string text = cmdUpdateParam.Param as string;
				this.DeleteTradeCmd(userId, text);
				break;
			}
			}
			// The result codes of the called methods are not returned.
			return 0;
		}

		/// <summary>
		/// Runs one parameterised statement for a command id and user id, binding a fixed value of
		/// 1 alongside them. It returns 0 even when no row matches, because the affected row count
		/// is not checked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int DeleteTradeCmd(string userId, string cmdId)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(8734), SqlTextTable.StringTable.xy9TRTZTjZ(618));
				// The constant 1 is bound as an int, not as text.
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(5146), 1);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4314), cmdId);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(2352), userId);
				sqliteCommand.ExecuteNonQuery();
				result = 0;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(8870));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Builds a position query from a fixed sequence of string-table fragments. The beginDate
		/// and endDate range is inserted twice, once in each of two fragment groups. Each result
		/// row becomes a CmdPosition that is appended to positions, which is not cleared first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int QueryCmdPositions(int beginDate, int endDate, ref List<CmdPosition> positions)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				// Fragment order matters: the SQL text is the exact concatenation of these
				// entries, and several entries reappear in the second group below.
				string text = SqlTextTable.StringTable.xy9TRTZTjZ(8932);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(8950);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(9060);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(9246);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(9384);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(9516);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(9884);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(10282);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(10298);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(10356);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(10464);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(10758);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(10870);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11172);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11196);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11276);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11462);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11718);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11906);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12162);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12220);
				// The dates go in as plain integer text between the three range entries;
				// QueryCmdPositionDetails uses the same three entries.
				text = string.Concat(new object[]
				{
					text,
					SqlTextTable.StringTable.xy9TRTZTjZ(12288),
					beginDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12348),
					endDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12390)
				});
				// The second group repeats the middle fragments of the first group and differs in
				// a few entries, followed by a second copy of the date range.
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12396);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12476);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11196);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11276);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11462);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11718);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(11906);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12516);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12220);
				text = string.Concat(new object[]
				{
					text,
					SqlTextTable.StringTable.xy9TRTZTjZ(12288),
					beginDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12348),
					endDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12390)
				});
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12396);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12568);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12588);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12648);
				sqliteCommand.CommandText = text;
				SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader();
				while (sqliteDataReader.Read())
				{
					// ExchangeID is set to an empty string, and PositionProfit and Profit are set
					// to 0.0 without reading any column. Only CloseProfit comes from the result.
					CmdPosition item = new CmdPosition
					{
						StrategyID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12662)),
						ExchangeID = "",
						InstrumentID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12686)),
						Direction = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12714)),
						PositionVolume = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12736)),
						CloseVolume = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12766)),
						PositionPrice = this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12792)),
						PositionProfit = 0.0,
						CloseProfit = this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12822)),
						Profit = 0.0
					};
					positions.Add(item);
				}
				sqliteDataReader.Close();
				result = 0;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(12848));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Builds a two-part detail query in which each part applies the same optional filters and
		/// the same date range. It maps each row into a CmdPositionDetail and appends it to details
		/// without clearing the list first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int QueryCmdPositionDetails(string primaryFilter, string secondaryFilter, int beginDate, int endDate, ref List<CmdPositionDetail> details)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				string text = SqlTextTable.StringTable.xy9TRTZTjZ(8932);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(12920);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(10282);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13276);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13454);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13504);
				// Unlike the trade-command queries, each filter is appended right after the fixed
				// text with no joiner. Each non-blank filter is escaped and wrapped in its own
				// prefix entry and a shared suffix entry.
				if (!string.IsNullOrWhiteSpace(primaryFilter))
				{
					text = text + SqlTextTable.StringTable.xy9TRTZTjZ(13564) + TradeCmdDao.EscapeSqlText(primaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(13608);
				}
				if (!string.IsNullOrWhiteSpace(secondaryFilter))
				{
					text = text + SqlTextTable.StringTable.xy9TRTZTjZ(13616) + TradeCmdDao.EscapeSqlText(secondaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(13608);
				}
				// The same date-range entries as in QueryCmdPositions, with beginDate and endDate
				// written as integer text.
				text = string.Concat(new object[]
				{
					text,
					SqlTextTable.StringTable.xy9TRTZTjZ(12288),
					beginDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12348),
					endDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12390)
				});
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13660);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13692);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13872);
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13504);
				// Both filters are applied again in the second part, so a filter limits both parts
				// of the query and not just one.
				if (!string.IsNullOrWhiteSpace(primaryFilter))
				{
					text = text + SqlTextTable.StringTable.xy9TRTZTjZ(13564) + TradeCmdDao.EscapeSqlText(primaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(13608);
				}
				if (!string.IsNullOrWhiteSpace(secondaryFilter))
				{
					text = text + SqlTextTable.StringTable.xy9TRTZTjZ(13616) + TradeCmdDao.EscapeSqlText(secondaryFilter) + SqlTextTable.StringTable.xy9TRTZTjZ(13608);
				}
				text = string.Concat(new object[]
				{
					text,
					SqlTextTable.StringTable.xy9TRTZTjZ(12288),
					beginDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12348),
					endDate,
					SqlTextTable.StringTable.xy9TRTZTjZ(12390)
				});
				// A closing entry ends the text after the second date range.
				text += SqlTextTable.StringTable.xy9TRTZTjZ(13916);
				sqliteCommand.CommandText = text;
				SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader();
				while (sqliteDataReader.Read())
				{
					// It reads the same column names that QueryTradeCmds reads as TradeAmount,
					// TradePrice, InitDate and UpdateTime, here mapped to the CmdBusin fields;
					// ExchangeID is left empty.
					CmdPositionDetail item = new CmdPositionDetail
					{
						StrategyID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12662)),
						ExchangeID = "",
						InstrumentID = this.ReadString(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12686)),
						Direction = this.ReadChar(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(12714)),
						CmdBusinVolume = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7830)),
						CmdBusinPrice = this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7856)),
						CmdBusinDate = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7766)),
						CmdBusinTime = (int)this.ReadDouble(sqliteDataReader, SqlTextTable.StringTable.xy9TRTZTjZ(7908))
					};
					details.Add(item);
				}
				sqliteDataReader.Close();
				result = 0;
			}
			catch (Exception e)
			{
				// Uses the same log text as QueryCmdPositions.
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(12848));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Runs one parameterised statement for userId that binds the text "2" to two parameters
		/// and a string-table value to a third. It is reached through ApplyUpdate for SetAllStop.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int StopAllTradeCmds(string userId)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(13926), SqlTextTable.StringTable.xy9TRTZTjZ(618));
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(2352), userId);
				// '2'.ToString() binds the one-character string "2", which matches how RunStatus
				// and StrategyStatus chars are stored elsewhere as text.
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(14148), '2'.ToString());
				// This parameter name is the one UpdateRunStatus binds tradeCmd.Message to.
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(14178), SqlTextTable.StringTable.xy9TRTZTjZ(14198));
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(14214), '2'.ToString());
				sqliteCommand.ExecuteNonQuery();
				result = 0;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(14246));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Writes trade progress, status and message fields of one TradeCmd, identified by its
		/// CmdId and userId. A null tradeCmd throws inside the try, is logged, and gives -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int UpdateRunStatus(string userId, TradeCmd tradeCmd)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(14304), SqlTextTable.StringTable.xy9TRTZTjZ(618));
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4822), tradeCmd.TradeAmount);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4850), tradeCmd.TradePrice);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4876), tradeCmd.CancelAmount);
				// RunStatus and StrategyStatus are written as one-character strings, which
				// ReadChar turns back into chars in QueryTradeCmds.
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4694), tradeCmd.RunStatus.ToString());
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4718), tradeCmd.StrategyStatus.ToString());
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(14178), tradeCmd.Message);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(14970), tradeCmd.UpdateTime);
				// CmdId and userId use the same parameter names as in DeleteTradeCmd and
				// UpdatePrice.
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4314), tradeCmd.CmdId);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(2352), userId);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(5006), tradeCmd.StrategyInfo);
				// The byte payload and its length are bound as two separate values, and nothing
				// here checks that they agree.
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(5036), tradeCmd.MessageExtraParamLen);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(5082), tradeCmd.MessageExtraParam);
				sqliteCommand.ExecuteNonQuery();
				result = 0;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(14996));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Writes EntrustPrice, EntrustAmount and Remark for one TradeCmd, identified by its CmdId
		/// and userId. Like the other writers, it returns 0 without checking how many rows changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int UpdatePrice(string userId, TradeCmd tradeCmd)
		{
			string key = Thread.CurrentThread.ManagedThreadId.ToString();
			SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(key);
			if (connByThreadId == null)
			{
				return -1;
			}
			int result;
			try
			{
				SQLiteCommand sqliteCommand = new SQLiteCommand(connByThreadId);
				sqliteCommand.CommandText = string.Format(SqlTextTable.StringTable.xy9TRTZTjZ(15080), SqlTextTable.StringTable.xy9TRTZTjZ(618));
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4422), tradeCmd.EntrustPrice);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4438), tradeCmd.EntrustAmount);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4906), tradeCmd.Remark);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(4314), tradeCmd.CmdId);
				sqliteCommand.Parameters.AddWithValue(SqlTextTable.StringTable.xy9TRTZTjZ(2352), userId);
				sqliteCommand.ExecuteNonQuery();
				result = 0;
			}
			catch (Exception e)
			{
				NLogger.LogSysError(e, SqlTextTable.StringTable.xy9TRTZTjZ(15272));
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Doubles each single quote so a filter can sit inside a quoted SQL literal; for example,
		/// it's becomes it''s. Callers pass only non-blank values, so value is never null here.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Returns 0.0 when the column value is null or cannot be parsed. A database NULL comes
		/// back as DBNull, whose text is empty, so it also yields 0.0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ReadDouble(SQLiteDataReader reader, string column)
		{
			double result = 0.0;
			object obj = reader[column];
			if (obj != null)
			{
				// The return value of TryParse is ignored; on failure it sets result to 0, which
				// replaces the initial value.
				double.TryParse(obj.ToString(), out result);
			}
			return result;
		}

		/// <summary>
		/// Parses the column text with bool.Parse, which accepts True or False in any case. A blank
		/// column is replaced by a string-table value before parsing, and any other text throws to
		/// the calling query's catch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ReadBool(SQLiteDataReader reader, string column)
		{
			return bool.Parse(string.IsNullOrWhiteSpace(reader[column].ToString()) ? SqlTextTable.StringTable.xy9TRTZTjZ(15348) : reader[column].ToString());
		}

		/// <summary>
		/// A database NULL becomes DBNull, whose ToString is empty, so callers get an empty string
		/// for it, the same as for a real null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ReadString(SQLiteDataReader reader, string column)
		{
			object obj = reader[column];
			if (obj != null)
			{
				return obj.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// The '0' default survives only when the indexer returns null. For DBNull, empty text or
		/// text longer than one character, TryParse fails and sets result to '\0'. For example, "B"
		/// gives 'B' but "BS" gives '\0'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private char ReadChar(SQLiteDataReader reader, string column)
		{
			char result = '0';
			object obj = reader[column];
			if (obj != null)
			{
				char.TryParse(obj.ToString(), out result);
			}
			return result;
		}

		/// <summary>
		/// Returns null for a database NULL; any other non-NULL value is cast straight to byte[],
		/// so a non-blob value in the column throws to the calling query's catch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] ReadBytes(SQLiteDataReader reader, string column)
		{
			if (reader[column].GetType() != DBNull.Value.GetType())
			{
				return (byte[])reader[column];
			}
			return null;
		}
	}
}
