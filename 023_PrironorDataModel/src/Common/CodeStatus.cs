namespace Prironor.DataModel.Common
{
    /// <summary>
    /// None is 0, the state before loading begins.
    /// </summary>
    public enum CodeStatus
    {
        None = 0,
        Loading = 1,
        Finish = 2,
        // Names other callers use; a name that means an existing value shares it.
        AlreadyCompletedAll = Finish,
        // The code table is initialized (ClientService.IsCodeInfoInit): the state the code query ends in.
        Init = Finish,
        QryFinish = Finish,
        Reqing = Loading,
    }
}
