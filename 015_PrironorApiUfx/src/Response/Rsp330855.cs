/*
 * Reads a short reply with the shared error fields, a company_id text and a cfmmc key number and
 * key text. Parser copies them as they arrive.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp330855 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        public int RequestID { get; set; }
                public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.CompanyId = unPacker.GetStr("company_id", "");
            // cfmmc_key_no is read as an int with fallback 0, and cfmmc_key as text with an empty
            // fallback.
            this.CfmmcKeyNo = unPacker.GetInt("cfmmc_key_no", 0);
            this.CfmmcKey = unPacker.GetStr("cfmmc_key", "");
        }
        public string CompanyId { get; set; }
        public int CfmmcKeyNo { get; set; }
        public string CfmmcKey { get; set; }

    }
}
