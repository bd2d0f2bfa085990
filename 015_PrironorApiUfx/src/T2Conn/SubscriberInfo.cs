/*
 * Pairs a response type with a callback that takes an IApiRsp. GetNewObj creates a new instance of
 * the stored type through its parameterless constructor; if creation or the cast to IApiRsp fails,
 * it logs the error and returns null.
 */
namespace Prironor.Api.Ufx.T2Conn
{
    using System;
 

    public class SubscriberInfo
    {
        private Type PushDataType;
        public Action<IApiRsp> OnPushAction;
        public SubscriberInfo(Type type, Action<IApiRsp> ac)
        {
            OnPushAction = ac;
            PushDataType = type;
        }
        public IApiRsp GetNewObj()
        {
            IApiRsp iData = null;
            try
            {
                iData = (IApiRsp)Activator.CreateInstance(PushDataType);
            }
            catch (Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex, "GetNewObj");
                iData = null;
            }
            return iData;
        }
    }
}
