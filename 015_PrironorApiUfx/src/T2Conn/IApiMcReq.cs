using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// MC类包头定义
    /// </summary>
    public interface IApiMcReq
    {
        /// <summary>
        /// 请求key生成规则
        /// </summary>
        /// <returns></returns>
        string GetKey();

        /// <summary>
        /// 操作站点号
        /// </summary>
        string OpStation { get; set; }

        /// <summary>
        /// 功能号
        /// </summary>
        int FunctionID { get; }

        /// <summary>
        /// 请求动作类型
        /// get（查询） 4;
        /// add（添加） 5;
        /// del（删除） 6;
        /// </summary>
        int IssueType { get; }

        /// <summary>
        /// 请求关联标示
        /// </summary>
        int RequestID { get; set; }

        /// <summary>
        /// 合并列表
        /// </summary>
        List<string> list
        {
            get; set;
        }

        /// <summary>
        /// 数据合并，供框架调用
        /// </summary>
        /// <param name="req"></param>
        void Merge(IApiMcReq req, ReqMergeType mod);

        /// <summary>
        /// 初始化参数，供框架调用
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        void InitParams(IT2Packer packer, IT2DataHandler t2 = null);
    }
}
