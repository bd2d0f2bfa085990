/*
 * Parses function 33113 pushes: splits the QH string on 0x01 and maps the first six pieces to the
 * date, time, account, message type, title and content.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Push33113 : IApiRsp
    {
        private static char split = (char)0x01;

        public int InitDate { set; get; }
        public int UpdateTime { set; get; }
        public string FundAccount { set; get; }
        public string MessageTitle { set; get; }
        public string Content { set; get; }

        public int RequestID { set; get; }
        public string ErrorInfo { set; get; }
        public int ErrorNo { set; get; }
        public int MessageType { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string[] strvalue = unPacker.GetStr("QH", "").Split(split);
            //补齐 防止数组越界
            string[] vs = new string[64];
            // Copies at most 64 pieces into a fixed 64-slot array, so a short message leaves the
            // trailing slots null instead of throwing. With three pieces, vs[3] to vs[5] are null,
            // so MessageType becomes 0 and MessageTitle and Content become null.
            Array.Copy(strvalue, vs, strvalue.Length < vs.Length ? strvalue.Length : vs.Length);
            int.TryParse(vs[0], out int i);
            InitDate = i;
            int.TryParse(vs[1], out  i);
            UpdateTime = i;
            FundAccount = vs[2];

            int.TryParse(vs[3], out  i);
            MessageType = i;
            MessageTitle = vs[4];
            Content = vs[5];

        }
    }
}
