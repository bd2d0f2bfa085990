using System.Windows.Input;

namespace Prironor.DataModel.Interface
{
    /// <summary>
    /// Registration is keyed by receiver, modifier and key; unregistering takes no param.
    /// </summary>
    public interface IShortCutKeyApi
    {
        int RegistHotKey(IShortCutKeySpi register, ModifierKeys modifier, Key key, object param);
        int UnRegistHotKey(IShortCutKeySpi register, ModifierKeys modifier, Key key);
    }
}
