/*
 * Delegate signature that passes a sender, a string key and CMOptionEventArgs.
 */
namespace SELLAFEN.CalculateModule
{
    public delegate void OnOptionPublishEventHandler(object sender, string key, CMOptionEventArgs arg);
}
