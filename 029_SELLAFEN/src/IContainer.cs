using System;
using System.Windows;

namespace SELLAFEN
{
    /// <summary>
    /// What a region asks of the control that holds it (QCControl): accounts, the file root,
    /// the message box, the log and the window owner.
    /// </summary>
    public interface IContainer
    {
        Account GetAccount(OptionGroupAccountType accountType);

        string GetRootPath();

        string GetRootPath(string accountpath);

        IMessageBoxAdapter MessageBox { get; }

        Log LogRegion { get; }

        Window Owner { get; }

        Type WindowType { get; }
    }

    /// <summary>A settings model (marker of the TCP client settings).</summary>
    internal interface ISettingModel
    {
    }
}
