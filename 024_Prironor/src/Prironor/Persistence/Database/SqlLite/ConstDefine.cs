using System.IO;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Table codes that SqlApiService switches on. Where a code has a name in
    /// Prironor.DataModel.Interface.ObjType it takes that value, so callers may pass either.
    /// </summary>
    public enum TableType
    {
        CLIENTSCALER = 0,
        CC = 2,
        SELFSELECT = 3,
        KLINE = 7,
        SECUCODE = 10,
        PRODINFO = 12,
        PRODACC = 13,
        USERCOMBINE = 15,
        CONDITION = 16,
        TRADERCMD = 18,
        LASTSEQUENCE = 19,
        CMDLEGENTRUST = 20,
        QRYCMDLEGENTRUST = 21,
        COMBSORT = 22,
        PRODUCTIDSORT = 23,
        CMDPOSITION = 24,
        CMDPOSITIONDETAIL = 25,
    }

    /// <summary>Table codes under the names the business core uses.</summary>
    public enum SQLDataType
    {
        Data_UserCombContract = TableType.USERCOMBINE,
        Data_ProductIDSort = TableType.COMBSORT,
        Data_UserCombSort = TableType.PRODUCTIDSORT,
    }

    /// <summary>Table code for saving a watched quote snapshot.</summary>
    public enum SqlPriorityLevelE
    {
        Snapshot = TableType.SELFSELECT,
    }

    /// <summary>Table codes under the names the trade summary uses.</summary>
    public enum DBTableNameEnmu
    {
        CMD_POSITION = TableType.CMDPOSITION,
        CMD_POS_DETAIL = TableType.CMDPOSITIONDETAIL,
    }

    /// <summary>Where the local database lives.</summary>
    public static class SqlDef
    {
        public static string DbFile = Path.Combine("Config", "PBoxClient.db");

        public static string mConnstr
        {
            get { return "Data Source=" + DbFile + ";Version=3;"; }
        }
    }

    /// <summary>Names of the watch-page tables and their columns.</summary>
    public static class UserCombHQSelectionSqlLiteParaNameCollection
    {
        public const string TABLENAME_USERCOMBPAGE = "UserCombPage";
        public const string TABLENAME_USERCOMBPAGEHQ = "UserCombPageHQ";
        public const string PARANAME_USERCOMBPAGE_COLUPAGEID = "PageID";
        public const string PARANAME_USERCOMBPAGE_COLPAGENAME = "PageName";
        public const string PARANAME_USERCOMBPAGE_COLUACCOUNTID = "AccountID";
        public const string PARANAME_USERCOMBPAGE_SOURCE = "Source";
        public const string PARANAME_USERCOMBPAGE_COLUUSERSTOCKSDBID = "UserStocksDBID";
        public const string PARANAME_USERCOMBPAGE_COLUEXCHANGTTYPE = "ExchangeType";
        public const string PARANAME_USERCOMBPAGE_COLUCODE = "Code";
        public const string PARANAME_USERCOMBPAGE_COLUDISPLAYINDEX = "DisplayIndex";
    }

    /// <summary>Paths of the files the persistence layer reads.</summary>
    internal static class Platform
    {
        /// <summary>The database upgrade script.</summary>
        public static string ALPath()
        {
            return Path.Combine("UpData", "UpdataDataBase.sql");
        }
    }
}
