/*
 * Implements ISqlCallback by forwarding step price, load and market requests to the
 * PublicDataService singleton. It exposes itself as a lazily created singleton.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Business.Core.Services
{
    public class SqlCallbackService : ISqlCallback
    {
        private static SqlCallbackService _instace;
        public static SqlCallbackService GetInstance()
        {
            // The instance is created on the first call, and later calls return that same object.
            if (_instace == null)
            {
                _instace = new SqlCallbackService();
            }
            return _instace;
        }

        public void AddSelfHQ(string code, string exchange, bool bLocal = false)
        {
        }

        public double GetStepPrice(string code, string exchangetype)
        {
            return PublicDataService.GetInstance().GetStepPrice(code, exchangetype);
        }

        public void Load(int requestid, int comboid, int changeflag)
        {
            PublicDataService.GetInstance().Scaler.Load(requestid, comboid, changeflag);
        }

        public void SetMarket(string Mic, RspQryHQSnapshot e, int index = -1)
        {
            // The default index of -1 is passed on unchanged, so PublicDataService decides what -1
            // means.
            PublicDataService.GetInstance().SetMarket(Mic, e, index);
        }

        public bool SetCusCodeInfo(CustomArbitrage cus, bool Replace = false, bool IsFromDB = false)
        { 
            return false;
        
        }

    }
}
