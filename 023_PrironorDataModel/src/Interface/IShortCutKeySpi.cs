using Prironor.DataModel.Common;
using System.Windows.Input;

namespace Prironor.DataModel.Interface
{
    /// <summary>
    /// Receiver side, passed to IShortCutKeyApi when a key is registered.
    /// </summary>
    public interface IShortCutKeySpi
    {
        bool OnShortCutKey(ModifierKeys modifier, Key key, object param);
    }
}
