using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Business part of the 8926386 client notice push, with no Parser. The header's middleware
    /// fields are not kept.
    /// </summary>
    public class UfxPushClientNotice
    {
        /*8926386：客户信息维护消息
        ============ 中间件请求  =========
        {
           period_num:'推送中间件周期' -- 150
           oper_type:'操作方向'        -- 'A' （我自己定义的，非字段映射）
           oper_flag:'推送类型'        -- 0 （推送类型的枚举值）
           uuid:'中间件的uuid'        -- '834891616808735230'        
        }

        =============  应答 ==========
        {
            period_num: 150,
            oper_type: 'R',
            oper_flag: 0,
            uuid: '834891616808735230',
            server_flag: 0,
            subscibe_result: '订阅最低频推送信息成功',
            mess_aseq: '0',
            dest_name: '',
            oper_time: '20150406124215',
            is_dice: 'N',
            request_id: 0,
            error_info: '',
            error_no: 0
        }

        ============ 推送消息 6921812：行情折溢价主推============
        {
            message_number: '6921812:客户信息维护消息推送服务',
            issue_type: 0,
            topic_name: '8926386',
            serial_no: 2,
            init_date: 20160812,
            update_time: 15123456,  #时间格式： HHMMSS 需与UFX保持一致
            fund_account: '100000001',
            subtopic_num: 1,
            subtopic_name: 'TRADE_A_NOTE',
            subtopic_dest: '6921812:客户信息维护消息推送服务',
            max_issue_no: 2,
            max_issue_fluctuate: 0,
            max_issue_way: 1,
            max_issue_cycle: 0,
            valid_time: 1,
            max_issue_count: 0,
            redindex: 0,
             
            ========== 业务数据 ========
            message_title: '这是消息标题',    # 消息标题
            message_type: '消息类型 0-普通消息 1-重大消息 2-信息提示 3-机构公告'
            content:'消息内容（可能为HTML）
        }

        */

        public int InitDate { get; set; }//初始日期(i)  init_date
        /// <summary>
        /// UpdateTime is HHMMSS as an int, so 09:05:07 becomes 90507.
        /// </summary>
        public int UpdateTime { get; set; }//更新时间(i)  update_time
        public string FundAccount { get; set; }//资金账户(v) fund_account
        public string MessageTitle { get; set; }//消息标题(v) message_title
        /// <summary>
        /// Content may be HTML and is stored as received.
        /// </summary>
        public string Content { get; set; }//消息内容(v) content
        public int RequestID { get; set; }  //系统响应ID(i)  request_id 应答返回来的
        /// <summary>
        /// MessageType: 0 means normal, 1 means major, 2 means hint, 3 means institution notice.
        /// </summary>
        public int MessageType { get; set; }//消息类型(i)  message_type  0-普通消息 1-重大消息 2-信息提示 3-机构公告
    }
}
