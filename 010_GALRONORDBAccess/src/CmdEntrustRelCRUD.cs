/*
 * Stores and looks up the links between commands and orders in the SQLite table cmd_entrust_rel
 * through Dapper. Each method opens its own connection from the "DefaultDB" connection string and
 * disposes it on return, so no transaction spans two calls. Rows are found by request_id or by
 * cmd_id, always together with client_id. A row can be found by cmd_id only after that column
 * holds the value, either from the insert or from the update by request id.
 */
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace GALRONOR.DBAccess
{
    public static class CmdEntrustRelCRUD
    {
        /// <summary>
        /// 保存指令委托关系
        /// </summary>
        public static void saveCmdEntrustRel(CmdEntrustRel cmdEntrustRel)
        {
            using (IDbConnection cnn = new SQLiteConnection(ClientStrategyCRUD.LoadConnectionString("DefaultDB")))
            {
                // Dapper binds each @name to the same-named property of the record, so all twelve
                // columns are filled from the object.
                cnn.Execute("insert into cmd_entrust_rel (request_id,client_id,entrust_reference,entrust_code,entrust_kp,entrust_bs,entrust_amount,src_page_id,request_status,create_time,update_time,cmd_id) values (@request_id,@client_id,@entrust_reference,@entrust_code,@entrust_kp,@entrust_bs,@entrust_amount,@src_page_id,@request_status,@create_time,@update_time,@cmd_id)", cmdEntrustRel);
            }
        }

        /// <summary>
        /// 根据页面ID查询指定状态的指令委托关系
        /// </summary>
        /// <param name="src_page_id">页面ID，error表示该客户的全部</param>
        public static List<CmdEntrustRel> SelectUnDealCmdEntrustRelListByPageId(string src_page_id, int request_status, string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(ClientStrategyCRUD.LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("src_page_id", src_page_id);
                p.Add("request_status", request_status);
                p.Add("client_id", client_id);

                // Passing "error" as the page id turns off the page filter: ("error", 0, "c1")
                // returns every row of client c1 with status 0.
                var output = cnn.Query<CmdEntrustRel>("select * from cmd_entrust_rel where client_id = @client_id and request_status = @request_status and (@src_page_id = 'error' or src_page_id = @src_page_id)", p);
                return output.ToList();
            }
        }

        /// <summary>
        /// 根据请求号更新指令委托关系
        /// </summary>
        public static void updateCmdEntrustRel(CmdEntrustRel cmdEntrustRel)
        {
            using (IDbConnection cnn = new SQLiteConnection(ClientStrategyCRUD.LoadConnectionString("DefaultDB")))
            {
                // Changes only status, cmd_id and update_time; if no row matches, nothing is
                // written and no error is raised.
                cnn.Execute("update cmd_entrust_rel set request_status=@request_status,cmd_id=@cmd_id,update_time=@update_time where request_id=@request_id and client_id=@client_id", cmdEntrustRel);
            }
        }

        /// <summary>
        /// 根据请求号查询指令委托关系
        /// </summary>
        public static CmdEntrustRel SelectCmdEntrustRelByRequestId(int request_id, string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(ClientStrategyCRUD.LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("request_id", request_id);
                p.Add("client_id", client_id);

                // Returns null when nothing matches and the first row when several do.
                return cnn.Query<CmdEntrustRel>("select * from cmd_entrust_rel where request_id = @request_id and client_id = @client_id", p).FirstOrDefault();
            }
        }

        /// <summary>
        /// 根据指令号查询指令委托关系
        /// </summary>
        public static CmdEntrustRel SelectCmdEntrustRelByCmdId(string cmd_id, string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(ClientStrategyCRUD.LoadConnectionString("DefaultDB")))
            {
                var p = new DynamicParameters();
                p.Add("cmd_id", cmd_id);
                p.Add("client_id", client_id);

                return cnn.Query<CmdEntrustRel>("select * from cmd_entrust_rel where cmd_id = @cmd_id and client_id = @client_id", p).FirstOrDefault();
            }
        }

        /// <summary>
        /// 根据指令号更新指令委托关系
        /// </summary>
        public static void updateCmdEntrustRelByCmdId(CmdEntrustRel cmdEntrustRel)
        {
            using (IDbConnection cnn = new SQLiteConnection(ClientStrategyCRUD.LoadConnectionString("DefaultDB")))
            {
                // Leaves cmd_id as it is; only status and update_time change for the matching
                // client's row.
                cnn.Execute("update cmd_entrust_rel set request_status=@request_status,update_time=@update_time where cmd_id=@cmd_id and client_id=@client_id", cmdEntrustRel);
            }
        }
    }
}
