/*
 * Turns one group order into a confirmation preview. SetOrder splits the GroupEntrust into one
 * SingleOrder row per user of its GroupUser, taking each user's volume from GroupUser.CalcVolume,
 * and adds a single summary row holding the total. Direction and offset are converted through
 * EntrustConverter from the first character of the order's codes. IsPrompt is read from the
 * business configuration once, when the view model is built.
 */
using System.Collections.ObjectModel;

using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// 订单确认
    /// </summary>
    public class MtOrderConfirmVM:ViewModelBase
    {
        public MtOrderConfirmVM()
        {

            //直接检查最新的配置文件
            IsPrompt = !ConfigManager.GetInstance().BizConfig.NewOrderPrompt  ;
        }

        public bool IsPrompt
        {
            get { return GetValue(() => IsPrompt); }
            set { SetValue(() => IsPrompt, value); }
        }
      
        public GroupUser GroupUser
        {
            get { return GetValue(() => GroupUser); }
            set { SetValue(() => GroupUser, value); }
        }

        public string Code
        {
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }

        public string Direction
        {
            get { return GetValue(() => Direction); }
            set { SetValue(()=>Direction,value); }
        }

        public string Offset
        {
            get { return GetValue(() => Offset); }
            set { SetValue(()=>Offset,value); }
        }

        public int Volume
        {
            get { return GetValue(() => Volume); }
            set { SetValue(()=>Volume,value); }
        }

        public double Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(()=>Price,value); }
        }

        public ObservableCollection<SingleOrder> Orders
        {
            get { return GetValue(() => Orders); }
            set { SetValue(()=>Orders,value); }
        }

        public ObservableCollection<SummaryItem> Summary
        {
            get { return GetValue(() => Summary); }
            set { SetValue(()=>Summary,value); }
        }



        /// <summary>
        /// Replaces Orders and Summary with new collections on each call. Direction and Offset must
        /// be non-empty, since only their first character is used and an empty string would throw.
        /// </summary>
        public void SetOrder(GroupEntrust groupOrder)
        {
            GroupUser = groupOrder.GroupUser;
            
            Code = groupOrder.Code;

            Direction = EntrustConverter.GetBs(groupOrder.Direction[0]).ToString();
            Offset = GetOffStr(groupOrder.Offset);
            // Volume is rebuilt as the sum of the per-user volumes. If CalcVolume gives 3 and 2
            // for two users, Volume ends at 5 and the summary row shows 5.
            Volume = 0;
            Price = groupOrder.Price;

            Orders = new ObservableCollection<SingleOrder>();
            Summary = new ObservableCollection<SummaryItem>();

            foreach (var user in GroupUser.Users)
            {
                int entrustVolume = GroupUser.CalcVolume(user, groupOrder.Volume);
                var o = new SingleOrder()
                    {
                        User = user,

                        Code = groupOrder.Code,

                        Direction = EntrustConverter.GetBs(groupOrder.Direction[0]).ToString(),
                        Offset = GetOffStr(groupOrder.Offset),
                        Volume = entrustVolume,
                        Price = groupOrder.Price
                    };
                Volume += entrustVolume;
                Orders.Add(o);
            }

            Summary.Add(new SummaryItem() { Name = ResourceUtility.LoadString("strSummary"), Sum = Volume });
        }

        /// <summary>
        /// Converts only the first character of the offset code.
        /// </summary>
        private string GetOffStr(string off)
        {
            return EntrustConverter.GetKp(off[0]).ToString();
        }

    }

    public class SingleOrder
    {
        /// <summary>
        /// Setters are internal, so rows can be filled only inside this assembly, as SetOrder does.
        /// </summary>
        public GroupUserBase User { get; internal set; }

        public string Code { get; internal set; }

        public string Direction { get; internal set; }

        public string Offset { get; internal set; }

        public double Price { get; internal set; }

        public int Volume { get; internal set; }

    }

    public class SummaryItem
    {

        public string Name { get; set; }

        public int Sum { get; set; }
    }

}
