using System;
using System.Threading.Tasks;
using Prironor.Api.CmdApi.Api;
using Prironor.DataModel.Common;

namespace Prironor.Api.CmdApi.Mgr
{
    /// <summary>
    /// Holds the one command-server connection of the signed-in account.
    /// </summary>
    public class ClientCmdApiMgr
    {
        private static ClientCmdApiMgr _Intance = new ClientCmdApiMgr();

        public static ClientCmdApiMgr GetIntance()
        {
            return _Intance;
        }

        private ClientCmdApi _cmdApi;

        /// <summary>
        /// Replaces any earlier connection with a new one to the given server.
        /// </summary>
        public void Init(UserBase user, ServerConfig server, Action<ConnectStatus> onConnected)
        {
            ReleaseApi();
            ClientCmdApi api = new ClientCmdApi(user, server);
            _cmdApi = api;
            api.Init(onConnected);
        }

        public ClientCmdApi GetCmdApi()
        {
            return _cmdApi;
        }

        public void ReleaseApi()
        {
            ClientCmdApi api = _cmdApi;
            _cmdApi = null;
            if (api != null)
            {
                // Released in the background: the T2 connection may block while closing.
                Task.Factory.StartNew(() => api.Release());
            }
        }
    }
}
