using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using System.ComponentModel;
using System.Windows.Controls;

namespace Prironor.DataModel.Interface
{
    /// <summary>
    /// 执行算法
    /// </summary>
    public interface IAlgoOrder : INotifyPropertyChanged
    {
        /// <summary>
        /// 算法所属组
        /// </summary>
        string Group { get; }

        /// <summary>
        /// 算法名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 算法显示视图
        /// </summary>
        UserControl Config { get; }
        /// <summary>
        /// Properties describe the algorithm for display and selection; Reset returns its state to
        /// the initial one.
        /// </summary>
        bool IsSupportServer { get; }
        string Brief { get; }
        string Link { get; }
        int Order { get; }

        void Reset();

        /// <summary>
        /// 开始执行算法
        /// </summary>
        /// <param name="req"></param>
        /// <returns>true:算法执行正常，发送下一步执行请求 false:算法未执行，出错或条件不满足</returns>
        bool Entrust<T>(T req, UserBase user = null, bool isServerCmd = false);

        /// <summary>
        /// 设置行情信息
        /// </summary>
        /// <param name="hq"></param>
        void SetHQ(RspQryHQSnapshot hq);

        /// <summary>
        /// Direction arrives as a single char, the same type as the entrust flag.
        /// </summary>
        void SetDirection(char entrustBs);

        /// <summary>
        /// Price type the algorithm follows (the order panel's choice). Algorithms that follow
        /// one implement this; the others have none to set.
        /// </summary>
        void SetPriceType(char followPriceType) { }
    }
}
