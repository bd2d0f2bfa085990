namespace SELLAFEN
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Callback that receives a response as a plain object, whose type callers must check.
    /// </summary>
    public delegate void UpdateResponseHandler(object response);
}
