/*
 * Builds the packet for function 338514, a strategy position query by user, strategy, order ID,
 * request count and position string. Five fields are declared, then five values are added in the
 * same order. StrategyType goes out as StrategyID, and unlike 338511 to 338513 no TradeAddress is
 * sent.
 */
namespace Prironor.Api.Ufx.Request.Cmd
{/// <summary>
    /// 接口功能号：338514
    /// 功能简述：策略持仓查询
    /// </summary>
    public class Req338514 : T2Conn.IApiReq
    {
        /// <summary>
        /// dst_no
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// op_station
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary> 
        /// StrategyID 
        /// 策略类型 
        /// </summary> 
        public string StrategyType;
        /// <summary> 
        /// user_id 
        /// 用户账户 
        /// </summary> 
        public string UserID { get; set; }
        /// <summary> 
        /// cmd_id 
        /// 策略指令ID 
        /// </summary> 
        public string CmdID;
        /// <summary> 
        /// ReqNum 
        /// 请求次数 
        /// </summary> 
        public int ReqNum;
        /// <summary> 
        /// PositionStr 
        /// 持仓串 
        /// </summary> 
        public string PositionStr;

        /// <summary>
        /// Values pair with fields by position, so both lists must change together.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            packer.AddField(nameof(UserID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("StrategyID", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(CmdID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // ReqNum is the only int field here.
            packer.AddField(nameof(ReqNum), Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(nameof(PositionStr), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(UserID);
            packer.AddValue(StrategyType);
            packer.AddValue(CmdID);
            packer.AddValue(ReqNum);
            packer.AddValue(PositionStr);
        }

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get { return 338514; } }


    }
}
