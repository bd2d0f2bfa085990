/*
 * Builds the fund flow query, function 339303, which adds date range, exchange, stock account,
 * stock code, paging and sort fields to the account and credential block. InitParams declares
 * eighteen fields and adds eighteen values in the same order, taking the password from Pwd.
 * InitParams sets the packed order, not the property declarations: position_str, request_num,
 * sort_direction and query_type are the last four fields sent.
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
    /// title:   资金流水查询
    /// </summary>
    public class Req339303 : IApiReq
    {
        #region IApiReq 成员

        /// <summary>
        /// 请求ID，异步接口主要依靠函数ID和请求ID来处理响应
        /// </summary>
        public int RequestID { get; set; }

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

        /// <summary>
        /// 交易分支机构
        /// </summary>
        public Int32 BranchNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 起始日期
        /// </summary>
        public int StartDate { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 终止日期
        /// </summary>
        public int EndDate { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 查询类型
        /// </summary>
        public char QueryType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 证券账户
        /// </summary>
        public string StockAccount { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 排序方向
        /// </summary>
        public string SortDirection { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 请求查询次数
        /// </summary>
        public int RequestNum { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Password
        /// </summary>
        public byte[] Pwd {
            // Derived on every read from Password via PwdString2Byte and Crypto.EncodeExCSharp; to
            // change it, set Password.
            get
            {
                return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
            }
        }

        #endregion
        #region IApiReq 成员
        /// <summary>
        /// Fixed at 339303 for every instance.
        /// </summary>
        public int FunctionID{
            get{ return 339303;}
        }
        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Reads every packed property at call time, so fill them all first. StartDate and EndDate
        /// go out as whatever ints they hold, 0 if never set, and nothing compares them.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The first nine fields form the same operator and account block as in Req338422.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            // TYPE_RAW because the value added for it is the byte array from Pwd.
            packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
            packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
            // start_date and end_date are TYPE_INT and carry the int StartDate and EndDate as
            // given.
            packer.AddField("start_date",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("end_date",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("stock_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("stock_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            // From here the packed order departs from the property order: position_str,
            // request_num, sort_direction, query_type.
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("sort_direction",T2PackerFieldType.TYPE_CHAR,16000000,4);
            // query_type comes last; Req339304 packs the same list without it.
            packer.AddField("query_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            // Values pair by position with the eighteen fields above. Adding, removing or moving a
            // field needs the same change in this list.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // The encoded bytes from Pwd are packed, not the Password string.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // StartDate and EndDate are passed unchanged; this class applies no date format or
            // range check.
            packer.AddValue(StartDate);
            packer.AddValue(EndDate);
            // ExchangeType, StockAccount and StockCode are strings passed as given; an unset one
            // reaches AddValue as null.
            packer.AddValue(ExchangeType);
            packer.AddValue(StockAccount);
            packer.AddValue(StockCode);
            // PositionStr is added before RequestNum here, matching position_str before
            // request_num above.
            packer.AddValue(PositionStr);
            packer.AddValue(RequestNum);
            packer.AddValue(SortDirection);
            // QueryType, a char, is the final value and pairs with the final field query_type.
            packer.AddValue(QueryType);
        }

        #endregion

    }
}
