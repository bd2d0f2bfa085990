/*
 * Checks that a hold-detail key keeps the serial number and the business id apart. Serial 1 with
 * id "23" and serial 12 with id "3" would both read "123" if simply joined, yet their keys must
 * differ.
 */
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Tests.DataModel
{
    public class RspFutuQryHoldDetailTests
    {
        [Fact]
        public void TwoHoldsWhoseSerialAndBusinessIdRunTogetherKeepApartKeys()
        {
            var first = new RspFutuQryHoldDetail { ExchangeType = "F1", OpenDate = 20240105, SerialNo = 1, BusinessId = "23", EntrustBs = '1' };
            var second = new RspFutuQryHoldDetail { ExchangeType = "F1", OpenDate = 20240105, SerialNo = 12, BusinessId = "3", EntrustBs = '1' };

            Assert.NotEqual(first.GetHoldDetailKey(), second.GetHoldDetailKey());
        }
    }
}
