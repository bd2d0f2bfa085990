/*
 * Connection setting that is both a client setting and a dialog result, and reports through
 * IsModify whether it was changed.
 */
namespace SELLAFEN
{
    internal interface ITCPConnection : ITCPClient, ISettingModel, IDialogResult
    {
        bool IsModify { get; }
    }
}
