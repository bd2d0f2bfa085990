/*
 * Abstract base for regions. It holds a container, set through SetContainer, and a selected key
 * object. Both are left out of JSON serialization and marked CloneIgnore. OnClosed is an empty
 * virtual hook that subclasses can override to run code when the region closes.
 */
using HSUCF.WPF.Core;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace SELLAFEN
{
    /// <summary>
    /// 所有Region的基类
    /// </summary>
    public abstract class Region : ViewModelBase, IRegion
    {
        /// <summary>
        /// 区域管理容器
        /// </summary>
        [JsonIgnore]
        [CloneIgnore]
        public IContainer Container
        {
            get { return GetValue(() => Container); }
            // The setter is protected, so outside code can assign the container only through
            // SetContainer. Subclasses can override SetContainer to add work around the
            // assignment.
            protected set { SetValue(() => Container, value); }
        }

        /// <summary>
        /// 对应的视图key
        /// </summary>
        [JsonIgnore]
        [CloneIgnore]
        public object SelectedKey
        {
            get { return GetValue(() => SelectedKey); }
            set { SetValue(() => SelectedKey, value); }
        }

        /// <summary>
        /// 设置管理实例
        /// </summary>
        /// <param name="container"></param>
        public virtual void SetContainer(IContainer container)
        {
            // This assigns whatever is passed in, including null, with no check.
            Container = container;
        }

        /// <summary>
        /// 当区域关闭时被调用
        /// </summary>
        public virtual void OnClosed()
        {
        }
    }
}
