/*
 * Implemented by plugins that take a UserBase through UserChange.
 */
using Prironor.DataModel.Common;
using System.Windows;

namespace Prironor.DataModel.Interface
{
    /// <summary>
    /// 权限插件
    /// </summary>
    public interface IUCPlugin
    {
        void UserChange(UserBase userBase);
    }
}
