/*
 * Runs the base parse first, then overwrites PtErrorMsg from uft_error_info, so the later read
 * always wins.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    public class Rsp8106001Ext : Rsp8106001
    {
        public override void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
              base.Parser(unPacker, t2);
              PtErrorMsg = unPacker.GetStr("uft_error_info", "");
          }
    }

}
