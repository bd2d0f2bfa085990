/*
 * Exception carrying a numeric error code and its text, raised in the shown code when a native
 * message call returns a non-zero result. ErrorInfo starts equal to the base exception's message
 * but is settable on its own, so the two can later differ. ToShortString formats the code and text
 * on one line for logging.
 */
using System;

namespace Prironor.Api.Ufx.Comm
{
    public class T2Exception : Exception
    {
        private int errorNo;
        public int ErrorNo
        { 
            get { return errorNo; }
            set { errorNo = value; }
        }
        private string errorInfo;
        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }
       
        public T2Exception(int errNo)
            : this(errNo, "T2 packer call failed with code " + errNo)
        {
        }

        public T2Exception(int errNo, string errInfo)
            : base(errInfo)
        {
            this.errorNo = errNo;
            this.errorInfo = errInfo;
        }

        public T2Exception(int errNo, string errInfo, Exception innerException)
            : base(errInfo, innerException)
        {
            this.errorNo = errNo;
            this.errorInfo = errInfo;
        }

        public string ToShortString()
        {
            return string.Format("ErrNo: {0}, ErrInfo: {1}", ErrorNo, ErrorInfo);
        }
    }
}
