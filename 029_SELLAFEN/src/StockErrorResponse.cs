/*
 * Holds an error reply for a stock request: request id, request type, error number and message,
 * each in a plain private field.
 */
using System;

namespace SELLAFEN
{
    public class StockErrorResponse:Response
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        private int _requestId;

        /// <summary>
        /// 错误代号
        /// </summary>
        private int _errorNo;

        /// <summary>
        /// 错误信息
        /// </summary>
        private String _errorInfo;
        /// <summary>
        /// 请求类型
        /// </summary>
        private StockRequestType _requestType;
        /// <summary>
        /// 构造器
        /// </summary> 
        public StockErrorResponse()
        {
        }

        public int RequestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }

        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }

        /// <summary>
        /// This ErrorInfo hides the one inherited from Response rather than overriding it. They
        /// hold separate values, so code holding the object as a Response reads the base property
        /// and won't see what was set here.
        /// </summary>
        public String ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }

        public StockRequestType RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }
    }
}
