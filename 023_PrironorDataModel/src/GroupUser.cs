/*
 * Models a named group of accounts and how an order volume is split among them. Users holds the
 * members as GroupUserBase entries, whose Multiply is read as a multiplier or a weight depending
 * on Mode; CalcVolume and GetTotalWeight use it to size each member's part. AllUserBase and
 * RestUserBase are XmlIgnore, so of this class's own properties only Name, Mode and Users are
 * written by XmlSerializer. The parameterless constructor that XmlSerializer needs leaves all
 * three collections empty.
 */
using System;
using System.Linq;
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Windows;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 组好用户类
    /// </summary>
    [Serializable]
    public class GroupUser : ViewModelBase, ICloneable
    {
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="newGroupName"></param>
        public GroupUser(string newGroupName, ObservableCollection<UserBase> bindUserBases)
        {
            //初始化基本信息
            this.Name = newGroupName;
            // The group keeps a reference to the caller's collection, not a copy, so later changes
            // to bindUserBases show through AllUserBase.
            this.AllUserBase = bindUserBases;
            this.Mode = GroupModeType.倍率;
            RestUserBase = new ObservableCollection<UserBase>();
            if (Users != null)
            {
                //加载所有剩余的OMData.Users数据
                RestUserBase = new ObservableCollection<UserBase>(bindUserBases.Where(u => !Users.Select(user => user.User).ToList().Contains(u)));
            }
            else
            {
                // bindUserBases must not be null. Each of its users is added to the new
                // RestUserBase collection, so removing from RestUserBase leaves AllUserBase
                // unchanged.
                foreach (var item in bindUserBases)
                {
                    RestUserBase.Add(item);
                }
            }

            // The group starts with no members.
            this.Users = new ObservableCollection<GroupUserBase>();
        }

        public GroupUser()
        {
            //初始化基本信息
            this.Name = "";
            this.Mode = GroupModeType.倍率;
            this.AllUserBase = new ObservableCollection<UserBase>();
            this.Users = new ObservableCollection<GroupUserBase>();

            RestUserBase = new ObservableCollection<UserBase>();
        }

        #region 公开类成员
        /// <summary>
        /// 组好用户名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 组好下单方式
        /// </summary>
        public GroupModeType Mode
        {
            get { return GetValue(() => Mode); }
            set { SetValue(() => Mode, value); }
        }

        /// <summary>
        /// 此组好中的User
        /// </summary>
        public ObservableCollection<GroupUserBase> Users { get; set; }

        /// <summary>
        /// 目前连接账户中的user集合
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<UserBase> AllUserBase
        {
            get;
            set;
        }
        /// <summary>
        /// 目前连接账户中的Users中还未加入该组好的User(剩余未加入的user)
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<UserBase> RestUserBase
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// 计算组好下委托时各个账户的各批的下单数量
        /// </summary>
        /// <param name="userBase"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        public int CalcVolume(GroupUserBase userBase, int volume)
        {
            // An entry that Users.Contains does not find gets 0.
            if (!Users.Contains(userBase))
            {
                return 0;
            }
            // In 倍率 mode a member gets volume times its Multiply, rounded down, so volume 10 with
            // Multiply 1.5 gives 15. Otherwise the share is volume times the weight over the total
            // weight, also rounded down, so weights 1 and 3 on volume 10 give 2 and 7, which sum
            // to 9.
            if (Mode == GroupModeType.倍率)
                return (int)Math.Floor(volume * userBase.Multiply);
            else
                return (int)Math.Floor(volume * userBase.Multiply / GetTotalWeight());

        }

        /// <summary>
        /// 获取组好中总的权重
        /// </summary>
        /// <returns></returns>
        public double GetTotalWeight()
        {
            // Outside 权重 mode the total is 1, so dividing by it leaves the volume unchanged.
            if (Mode == GroupModeType.权重)
            {
                double dblWeight = 0;
                foreach (var userBase in Users)
                {
                    dblWeight += userBase.Multiply;
                }
                return dblWeight;
            }
            return 1;
        }
        #region 重写Clone
        /// <summary>
        /// Users entries are cloned one by one, so changing a clone's multipliers leaves the
        /// original alone. AllUserBase and RestUserBase, however, are the same collection objects
        /// in both.
        /// </summary>
        public object Clone()
        {
            GroupUser group = new GroupUser();
            group.Name = this.Name;
            group.Mode = Mode;
            group.AllUserBase = AllUserBase;
            group.RestUserBase = RestUserBase;
            group.Users = new ObservableCollection<GroupUserBase>();
            foreach (GroupUserBase item in Users)
            {
                group.Users.Add(item.Clone() as GroupUserBase);
            }
            return group;
        }
        #endregion
    }
}
