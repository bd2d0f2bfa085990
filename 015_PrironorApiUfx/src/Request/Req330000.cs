/*
 * Builds the market code table request, function 330000: the caller fills OpBranchNo, OpEntrustWay
 * and OpStation, then InitParams declares op_branch_no, op_entrust_way and op_station on the
 * packer and adds the three values in that same order. RequestID stays on the object and is not
 * written to the packer.
 */
using System;
using Prironor.Api;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using System.Windows;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// title:   市场代码表
    /// </summary>
    public class Req330000:IApiReq
    {
        #region IApiReq 成员

        /// <summary>
        /// 请求ID，异步接口主要依靠函数ID和请求ID来处理响应
        /// </summary>
        public int RequestID { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Constant for every instance; no property affects it.
        /// </summary>
        public int FunctionID
        {
            get { return 330000; }
        }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public Int32 OpBranchNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        #endregion

        #region IApiReq 成员

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All fields are declared before any value is added, and the AddValue calls below
            // follow this declaration order one for one.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
        }

        #endregion
    }
}
