/*
 * Checks that MtOrderConfirmVM.SetOrder splits a weighted group order into one order per account
 * and that its totals count only what is placed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.Tests.CustomControls
{
    public class GroupOrderConfirmTests
    {
        [Fact]
        public void GroupOrderIsSplitPerAccountByWeight()
        {
            var a = new GroupUserBase { AccountID = "A", Multiply = 1 };
            var b = new GroupUserBase { AccountID = "B", Multiply = 2 };
            // Mode 权重 selects the weighted split, with Multiply serving as each account's weight,
            // so B gets twice A's share.
            var group = new GroupUser { Mode = GroupModeType.权重, Users = new ObservableCollection<GroupUserBase> { a, b } };
            var order = new GroupEntrust { GroupUser = group, Code = "IF2406", Direction = "1", Offset = "1", Volume = 10, Price = 3500.2 };

            var vm = new MtOrderConfirmVM();
            vm.SetOrder(order);

            // 10 lots by weights 1:2 floor to 3 and 6; the total shown is what is placed (9), not 10.
            Assert.Equal(new[] { 3, 6 }, vm.Orders.Select(o => o.Volume));
            // Orders follow the group's account order, so the second order belongs to B.
            Assert.Same(b, vm.Orders[1].User);
            Assert.All(vm.Orders, o => Assert.Equal("IF2406", o.Code));
            Assert.Equal(9, vm.Volume);
            Assert.Equal(9, Assert.Single(vm.Summary).Sum);
        }
    }
}
