/*
 * Holds one member of a group with its Multiply and Level. The account link is stored twice: User
 * holds the object and is XmlIgnore, and setting User copies its AccountID. As a result, XML holds
 * only AccountID, and reading it back leaves User null until it is assigned. Clone copies User
 * through the setter, so a clone's AccountID is null whenever the source's User is null.
 */
using System;
using HSUCF.WPF.Core;
using System.Xml.Serialization;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 组好中的user类
    /// </summary>
    [Serializable]
    public class GroupUserBase : ViewModelBase, ICloneable
    {
        /// <summary>
        /// A new member starts with Multiply 1 and Level 1, which in 倍率 mode gives it the full
        /// order volume.
        /// </summary>
        public GroupUserBase(UserBase user)
        {
            this.User = user;
            this.Multiply = 1;
            this.Level = 1;
        }

        public GroupUserBase()
        {
            //The empty constructor is require for file to DataModel reading.
        }

        #region 公开类成员
        public string AccountID { get; set; }
        /// <summary>
        /// 组合中的用户
        /// </summary>
        private UserBase _user;

        [XmlIgnore]
        public UserBase User
        {
            get { return _user; }
            set
            {
                _user = value;
                if (value != null)
                {
                    AccountID = value.AccountID;
                }
                else
                {
                    AccountID = null;
                }
            }
        }
        /// <summary>
        /// 组好中倍率或权重
        /// </summary>
        public double Multiply
        {
            get { return GetValue(() => Multiply); }
            set { SetValue(() => Multiply, value); }
        }
        /// <summary>
        /// 级别
        /// </summary>
        public int Level
        {
            get { return GetValue(() => Level); }
            set { SetValue(() => Level, value); }
        }
        #endregion

        #region 重写Clone
        public object Clone()
        {
            GroupUserBase base1 = new GroupUserBase();
            base1.User = this.User;
            base1.Multiply = Multiply;
            base1.Level = Level;
            return base1;
        }
        #endregion
    }
}
