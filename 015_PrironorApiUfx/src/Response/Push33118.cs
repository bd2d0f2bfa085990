/*
 * Parses function 33118 pushes by position from the 0x01-separated QH string. It fills the product
 * type, code type, trade flag, exchange type and exchange status; FutuCode and ReportFlag are not
 * set here.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
    public class Push33118 : IApiRsp
    {
        public string FutuExchType { set; get; }
        public char ExchStatus { set; get; }
        public char EnTradeFlag { set; get; }
        public char FutuProductType { set; get; }
        public string FutuCode { set; get; }
        public string FutuCodeType { set; get; }
        public char ReportFlag { set; get; }

        public string ErrorInfo { set; get; }
        public int ErrorNo { set; get; }
        public int RequestID { set; get; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string[] strvalue = unPacker.GetStr("QH", "").Split((char)0x01);

            // Five pieces are needed because index 4 is read; with fewer, nothing is assigned and
            // a business error is logged.
            if (strvalue != null && strvalue.Length >= 5)
            {
                char c;
                // char.TryParse succeeds only for a piece of exactly one character; an empty or
                // longer piece gives '\0'.
                char.TryParse(strvalue[0], out c);
                FutuProductType = c;
                FutuCodeType = strvalue[1];
                char.TryParse(strvalue[2], out c);
                EnTradeFlag = c;
                FutuExchType = strvalue[3];
                char.TryParse(strvalue[4], out c);
                ExchStatus = c;
            }
            else
            {
                NLogger.LogBusiError("UFX Interface Exchange State Push Format Error");
            }
        }
    }
}
