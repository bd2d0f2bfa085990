/*
 * Node of a menu tree: each entry carries headers in two languages, an icon resource key,
 * DllSource and ClassName strings, window-mode flags, a menu type and a click command, with child
 * entries in Children.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Prironor.DataModel.Combine
{
    public class MenuInfo
    {
        /// <summary>
        /// Children starts as an empty list, so a leaf needs no null check unless the setter
        /// replaces it.
        /// </summary>
        public MenuInfo()
        {
            this.Children = new List<MenuInfo>();
        }

        /// <summary>
        /// 点击命令
        /// </summary>
        public ICommand ItemCommand { get; set; }

        public List<MenuInfo> Children { get; set; }

        /// <summary>
        /// id
        /// </summary>
        public int ID { get; set; }
        public string Name { get; set; }
        public string Header { get; set; }
        public string EnglishHeader { get; set; }
        /// <summary>
        /// 菜单图标ResourceKey
        /// </summary>
        public string IconResourceKey { get; set; }
        public string DllSource { get; set; }
        public string ClassName { get; set; }
        /// <summary>
        /// 是否窗口形式(菜单打开方式)Y：外部窗口，  N;内部窗口
        /// </summary>
        public int IsFloat { get; set; }
        /// <summary>
        /// 是否是独立窗口
        /// </summary>
        public bool IsWindow { get; set; }

        public string Icon { get; set; }
        /// <summary>
        /// 业务类型
        /// </summary>
        public string SysTypes { get; set; }
        /// <summary>
        /// 菜单类型2=标准菜单，1=自定义菜单，3=已删除菜单，等等
        /// </summary>
        public int MenuType { get; set; }
        public bool IsSELLAFEN { get; set; }

        /// <summary>
        /// 该模块是否支持通过多Tab方式打开多个实例（为true时支持多Tab）
        /// </summary>
        public bool SupportMulti { get; set; }
    }
}
