/*
 * Decodes a pushed option exercise-application report from a U+0001-separated "QH" string into a
 * new UfxPushExecRtn held in OptExecOrder. Only messages with at least 32 fields are decoded;
 * shorter ones leave OptExecOrder unchanged. Fields are copied by position, unparsable numbers
 * become 0 and multi-character flags become '\0'.
 */
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 行情推送返回
    /// </summary>
    public class Push33110 : IApiRsp
    {
        /// <summary>
        /// 期权执行申请可用信息回报
        /// </summary>
        public UfxPushExecRtn OptExecOrder;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        /// <summary>
        /// 解析函数
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The escape '\x001' denotes U+0001, the same separator the other push parsers use.
            var rsp = unPacker.GetStr("QH", "").Split('\x001');
            // Index 31 is the highest field read, so 32 fields are required.
            if (rsp != null && rsp.Length >= 32)
            {
                /*
                    * [0]执行编号/合同编号
                    * [1]请求编号
                    * [2]资金账号
                    * [3]交易所
                    * [4]交易所类型
                    * [5]合约代码
                    * [6]交易单元
                    * [7]交易代码
                    * [8]投机套保标志
                    * [9]executetype 执行申请类型
                    * [10]上报席位
                    * [11]上报账户
                    * [12]上报委托
                    * [13]第二合约代码
                    * [14]已执行数量
                    * [15]申请数量
                    * [16]已取消数量
                    * [17]成交序号
                    * [18]成交价格
                    * [19]委托状态
                    * [20]错误编码
                    * [21]批量编号
                    * [22]初始日期
                    * [23]执行时间
                    * [24]报盘时间
                    * [25]错误前原因
                    * [26]委托属性
                    * [27]委托参考
                    * [28]报盘确认编码（兼容8.02）
                    * [29]场内委托中心的系统编码
                    * [30]执行占用费用
                    * [31]执行占用保证金
                    * */

                OptExecOrder = new UfxPushExecRtn();
                int int_value;
                int.TryParse(rsp[0], out int_value);
                OptExecOrder.ExerciseNo = int_value;
                OptExecOrder.FundAccount = rsp[2];
                // TradeUnit has no field of its own and is set to the same string as FundAccount.
                OptExecOrder.TradeUnit = OptExecOrder.FundAccount;
                OptExecOrder.FutuExchType = rsp[4];
                OptExecOrder.FutuCode = rsp[5];
                char _char;
                char.TryParse(rsp[8], out _char);
                OptExecOrder.HedgeType = _char;
                char tmp;
                char.TryParse(rsp[9], out tmp);
                OptExecOrder.ApplyFlag = tmp;
                double tmphand;
                double.TryParse(rsp[15], out tmphand);
                // The applied quantity is parsed as double and truncated, so "10.0" gives 10 and
                // "3.9" gives 3.
                OptExecOrder.ApplyAmount = (int)tmphand;
                char char_value;
                char.TryParse(rsp[19], out char_value);
                OptExecOrder.EntrustStatus = char_value;
                int int_value2;
                int.TryParse(rsp[22], out int_value2);
                OptExecOrder.InitDate = int_value2;
                int int_value3;
                int.TryParse(rsp[23], out int_value3);
                OptExecOrder.ExerciseTime = int_value3;
                // Indices 1, 3, 6, 7, 10-14, 16-18, 20, 21, 24 and 28 are not read.
                OptExecOrder.ErrorMessage = rsp[25];
                OptExecOrder.EntrustOccasion = rsp[26];
                OptExecOrder.ExerciseReference = rsp[27];
                int int_value4;
                int.TryParse(rsp[29], out int_value4);
                OptExecOrder.SessionNo = int_value4;
                double tmphand2;
                double.TryParse(rsp[30], out tmphand2);
                // The comment layout lists [30] as fee and [31] as margin; [30] is stored as
                // fare and [31] as margin.
                OptExecOrder.ExecPreFrozenFare = tmphand2;
                double tmphand3;
                double.TryParse(rsp[31], out tmphand3);
                OptExecOrder.ExecPreFrozenMargin = tmphand3;

            }
        }
    }
}
