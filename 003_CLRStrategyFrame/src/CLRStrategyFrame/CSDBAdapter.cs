/*
 * Declares, without implementing, the database calls for trade commands and their orders: fetching
 * the last sequence for a date and the last serial ID, setting up a date, resetting after restart,
 * inserting, updating and querying records.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CLRStrategyFrame
{
    public interface CSDBAdapter
    {

        int GetLastCmdSequence(int initDate);

        int GetLastCmdSerialID();

        int InitDate(int initDate);

        int RestartDataReset();

        int TradeCmdInsert(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        int TradeCmdUpdate(CSSTCmdDBField cmdDB, CSSTCmdField pCmd);

        int QryTradeCmd(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdField> tradeCmdList);

        int TradeCmdOrderInsert(CSSTCmdDBField cmdDB, CSSTCmdOrderField csEntrust);

        int QryTradeCmdOrder(CSSTCmdDBField cmdDB, int reqNum, List<CSSTCmdOrderField> legEntrustList);


    }
}
