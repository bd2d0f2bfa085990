using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using System.Collections.Generic;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// View model for editing user groups; it holds clones of the service's groups and users for
    /// binding and sends the named groups back to ClientService when SaveGroup runs.
    /// </summary>
    class GroupSettingVM : ViewModelBase
    {
        /// <summary>
        /// Users and groups both come from the ClientService singleton; setting SelectedGroup at
        /// the end also sets ModeVisiable through its setter, so with no groups it stays Hidden.
        /// </summary>
        public GroupSettingVM()
        {
            BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
            List<GroupUser> groups = ClientService.GetInstance().GetAllGroupUsers();//查询出来用户组
            //拷贝一份，用于绑定   这里不能修改原来的 因为不一定会保存
            BindGroupUsers = new ObservableCollection<GroupUser>();
            foreach (GroupUser g in groups)
            {
                // Clones are added in the service's order, so the first group returned by the
                // service becomes the default selection.
                BindGroupUsers.Add(g.Clone() as GroupUser);
            }
            //默认选择第一个
            SelectedGroup = BindGroupUsers.FirstOrDefault();

        }

        //用于绑定的用户组对象
        public ObservableCollection<GroupUser> BindGroupUsers { get; set; }
        public ObservableCollection<UserBase> BindUserBases { get; set; }

        private GroupUser _selectedGroup = null;
        /// <summary>
        /// The setter keeps ModeVisiable in step with the selection, null hides and any group
        /// shows, and both notifications fire on every set even when the value is unchanged.
        /// </summary>
        public GroupUser SelectedGroup
        {
            get
            {
                return _selectedGroup;
            }
            set
            {
                _selectedGroup = value;
                if (value == null)
                {
                    ModeVisiable = Visibility.Hidden;
                }
                else
                {
                    ModeVisiable = Visibility.Visible;
                }             
                OnPropertyChanged("SelectedGroup");
            }
        }

        /// <summary>
        /// Starts Hidden, matching the null initial value of _selectedGroup.
        /// </summary>
        private Visibility _modeVisiable = Visibility.Hidden;
        public Visibility ModeVisiable
        {
            get
            {
                return _modeVisiable;
            }
            set
            {
                _modeVisiable = value;
                OnPropertyChanged("ModeVisiable");
            }
        }

        /// <summary>
        /// 用于新建分组的名称 绑定textbox 的text
        /// </summary>
        public string NewGroupName
        {
            get
            {
                return GetValue(() => NewGroupName);
            }
            set
            {
                SetValue(() => NewGroupName, value);
            }
        }

        /// <summary>
        /// Each read of this property builds a new RelayCommand around AddGroup.
        /// </summary>
        public ICommand AddGroupCommand
        {

            get
            {
                return new RelayCommand(AddGroup);
            }
        }

        /// <summary>
        /// 检查是否能新建分组
        /// 1、重复的名称 不能继续创建
        /// 2、名称为空 不能继续创建
        /// </summary>
        /// <returns></returns>
        private bool CanAddGroup()
        {
            // Example: with groups "A" and "B", the name "A" gives false and "C" gives true; null
            // or empty also gives false.
            return (!BindGroupUsers.Select(u => u.Name).Contains(NewGroupName)) && NewGroupName != "" && NewGroupName != null;
        }

        /// <summary>
        /// 左侧list 新建分组
        /// </summary>
        public void AddGroup()
        {
            // The new group gets an empty name and is built from BindUserBases; inserting at index
            // 0 puts it at the top of the list, and selecting it shows the mode area.
            GroupUser newGroup = new GroupUser("", this.BindUserBases);
            BindGroupUsers.Insert(0,newGroup);
            SelectedGroup = newGroup;
            // Clearing NewGroupName resets the bound text box after each add.
            NewGroupName = "";
        }



        public ICommand RemoveGroupCommand
        {
            get { return new RelayCommand(RemoveGroup); }
        }

        /// <summary>
        /// 能否删除分组  当SelectedGroup为空得时候 删除按钮灰色
        /// 名字为空不能删除
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveGroup()
        {
            return SelectedGroup != null && SelectedGroup.Name != "";
        }

        /// <summary>
        /// 左侧list 删除分组
        /// </summary>
        public void RemoveGroup()
        {
            // A group with an empty name is left in place; otherwise the selection is removed only
            // from the bound list, and the service sees the change when SaveGroup sends the
            // remaining groups.
            if (SelectedGroup == null || SelectedGroup.Name == "")
            {
                return;
            }
            BindGroupUsers.Remove(SelectedGroup);
        }

        public ICommand AddUserCommand
        {
            get
            {
                return new RelayCommand(AddUser);
            }
        }

        private bool CanAddUser()
        {
            if (SelectedGroup != null)
            {
                // True when at least one user that is not yet a member is checked.
                if (SelectedGroup.RestUserBase.Where(u => u.IsCheck).Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 右侧上部list 添加成员
        /// </summary>
        public void AddUser()
        {
            // Checked users are collected first and removed after the loop, because removing from
            // RestUserBase while the Where query is still enumerating it would break the
            // enumeration.
            List<UserBase> shouldRemoved = new List<UserBase>();
            //将选择的user 添加到组中
            if (SelectedGroup == null)
            {
                return;
            }
            foreach (UserBase u in SelectedGroup.RestUserBase.Where(u => u.IsCheck))
            {
                // The check mark is cleared, so the user shows unchecked if RemoveUser later puts
                // it back in RestUserBase.
                u.IsCheck = false;
                if (u != null)
                {
                    // Each user is wrapped in a new GroupUserBase; RemoveUser unwraps it again
                    // through its User property.
                    SelectedGroup.Users.Add(new GroupUserBase(u));
                }
                shouldRemoved.Add(u);
            }
            //再从未加入部分 移除加入的 选中的
            for (int i = 0; i < shouldRemoved.Count; i++)
            {
                SelectedGroup.RestUserBase.Remove(shouldRemoved[i]);
            }
        }

        /// <summary>
        /// Overload for a selection list passed from the view: UserBase items are wrapped and added
        /// to Users, then every listed item is removed from RestUserBase; unlike the parameterless
        /// version, IsCheck is neither read nor cleared.
        /// </summary>
        public void AddUser(object obj)
        {
            IList<object> checks = obj as IList<object>;
            List<UserBase> shouldRemoved = new List<UserBase>();
            foreach (object i in checks)
            {
                UserBase checkUser = i as UserBase;
                if (checkUser != null)
                {
                    SelectedGroup.Users.Add(new GroupUserBase(checkUser));
                }
                shouldRemoved.Add(checkUser);
            }

            //再从未加入部分 移除加入的 选中的
            for (int i = 0; i < shouldRemoved.Count; i++)
            {
                SelectedGroup.RestUserBase.Remove(shouldRemoved[i]);
            }
        }

        public ICommand ChangeModeCmd
        {
            get {
                return new RelayCommand(ChangeMode);
            }
        }

        /// <summary>
        /// Toggles the selected group between Single and Mulit; any mode other than Single becomes
        /// Single, and nothing happens when no group is selected.
        /// </summary>
        private void ChangeMode()
        {
            if (SelectedGroup != null)
            {
                if (SelectedGroup.Mode == GroupModeType.Single)
                {
                    SelectedGroup.Mode = GroupModeType.Mulit;
                }
                else
                {
                    SelectedGroup.Mode = GroupModeType.Single;
                }
            }
        }

        /// <summary>
        /// Mirror of AddUser(object): each GroupUserBase item returns its User to RestUserBase,
        /// then every listed item is removed from Users.
        /// </summary>
        public void RemoveUser(object obj)
        {
            IList<object> checks = obj as IList<object>;
            List<GroupUserBase> shouldRemoved = new List<GroupUserBase>();
            foreach (object i in checks)
            {
                GroupUserBase checkUser = i as GroupUserBase;
                if (checkUser != null)
                {
                    SelectedGroup.RestUserBase.Add(checkUser.User);
                }
                shouldRemoved.Add(checkUser);
            }

            for (int i = 0; i < shouldRemoved.Count; i++)
            {
                SelectedGroup.Users.Remove(shouldRemoved[i]);
            }
        }

        public ICommand RemoveUserCommand
        {
            get
            {
                return new RelayCommand(RemoveUser);
            }
        }

        private bool CanRemoveUser()
        {
            if (SelectedGroup != null)
            {
                // The check mark lives on the wrapped UserBase, not on the GroupUserBase, so the
                // test reads u.User.IsCheck.
                if (SelectedGroup.Users.Where(u => u.User.IsCheck).Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 右侧下部list 移除成员
        /// </summary>
        public void RemoveUser()
        {
            List<GroupUserBase> shouldRemoved = new List<GroupUserBase>();
            if (SelectedGroup == null)
            {
                return;
            }
            // Same deferred removal as AddUser: members are collected here and removed from Users
            // only after the enumeration ends.
            foreach (GroupUserBase u in SelectedGroup.Users.Where(u => u.User.IsCheck))
            {
                u.User.IsCheck = false;
                if (u != null)
                {
                    SelectedGroup.RestUserBase.Add(u.User);
                }
                shouldRemoved.Add(u);
            }
            for (int i = 0; i < shouldRemoved.Count; i++)
            {
                SelectedGroup.Users.Remove(shouldRemoved[i]);
            }
        }

        //保存
        public ICommand SaveCommand
        {
            get
            {
                // The command takes the window as its parameter, so saving can close the dialog in
                // the same step.
                return new RelayCommand<HsWindow>(SaveGroup);
            }
        }

        private void SaveGroup(HsWindow hsWd)
        {
            // Groups with null, empty or whitespace names are left out; for example, groups named
            // "", "A" and "  " send only "A", so a group added by AddGroup and never named is not
            // saved.
            ClientService.GetInstance().SaveGroup(BindGroupUsers.Where(u=>!string.IsNullOrWhiteSpace(u.Name)).ToList());
          
            // A null parameter still saves; only the closing is skipped.
            if (hsWd != null)
            {
                hsWd.Close();
            }
        }

    }
}
