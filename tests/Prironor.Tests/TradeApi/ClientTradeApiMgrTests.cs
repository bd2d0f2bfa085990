using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Tests.BusinessCore;
using Prironor.Tests.OptionLogin;
using Xunit;

namespace Prironor.Tests.TradeApi
{
    /// <summary>
    /// ClientTradeApiMgr picks each login's connection by its server's system type and version: the
    /// logins of the shipped entries (Config/ServerConfig.xml: "secu" SystemType 3, "futu" SystemType 2
    /// version 1.0, "opt" SystemType 8), made as ClientServiceTests, FuturesLoginTests and
    /// OptionLoginTests make them, which order through these connections.
    /// </summary>
    [Collection("SqlQueueService")]
    public class ClientTradeApiMgrTests
    {
        [Fact]
        public void Each_shipped_servers_login_gets_the_connection_of_its_system_type_and_version()
        {
            ClientServiceTests.LoginSecu();
            new FuturesLoginTests();
            new OptionLoginTests();
            string Connection(string account) => ClientTradeApiMgr.GetIntance().TradeApi(ClientService.GetInstance().GetUserBaseByStrAcount(account)).GetType().Name;
            Assert.Equal("ClientTradeApiUfxSecuImpl", Connection("70001"));
            // A futures version other than 2 and 3.1 takes the VELMENIA3 connection.
            Assert.Equal("ClientTradeApiUfxVELMENIA3Impl", Connection("8001"));
            Assert.Equal("ClientTradeApiRenreFenImpl", Connection("90001"));

            // A futures server configured with version 3 gets the VELMENIA3 connection.
            var mgr = new ClientTradeApiMgr();
            var user = new UserBase { AccountID = "8001", ServerKey = "futu" };
            mgr.Init(user, new ServerConfig { SysType = SystemType.Futu, Version = "3" });
            Assert.Equal("ClientTradeApiUfxVELMENIA3Impl", mgr.TradeApi(user).GetType().Name);
        }
    }
}
