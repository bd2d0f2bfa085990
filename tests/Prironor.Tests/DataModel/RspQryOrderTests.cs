/*
 * Checks how an order takes its fills. Each fill raises the order's filled amount to the fill's
 * running total BusinessAmountTot, and replaying an older fill returns false and changes nothing.
 * The status moves from '2' to '7' on the partial fill and to '8' once the total reaches the
 * entrusted 5.
 */
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Tests.DataModel
{
    public class RspQryOrderTests
    {
        [Fact]
        public void FillsRaiseTheOrderToTheirRunningTotalOnceAndMarkItFilled()
        {
            var order = new RspQryOrder { FundAccount = "A01", EntrustNo = 7, EntrustAmount = 5, EntrustStatus = '2' };
            var first = new RspQryBusiness { FundAccount = "A01", EntrustNo = 7, BusinessAmount = 2, BusinessAmountTot = 2, BusinessPrice = 100 };
            var second = new RspQryBusiness { FundAccount = "A01", EntrustNo = 7, BusinessAmount = 3, BusinessAmountTot = 5, BusinessPrice = 105 };

            Assert.Equal(order.GetOrderKey(), first.GetOrderKey());
            Assert.True(order.UpdateValue(first));
            Assert.Equal('7', order.EntrustStatus);
            Assert.True(order.UpdateValue(second));
            Assert.False(order.UpdateValue(first));

            Assert.Equal(5, order.BusinessAmount);
            // The average price is (2 × 100 + 3 × 105) / 5 = 515 / 5 = 103, checked to 9 decimal
            // places.
            Assert.Equal(103, order.BusinessPrice, 9);
            Assert.Equal('8', order.EntrustStatus);
            Assert.True(order.IsFinalState);
            // Once the order is at '8', the status '7' no longer counts as newer.
            Assert.False(RspQryOrder.IsNewStatus(order.EntrustStatus, '7'));
        }
    }
}
