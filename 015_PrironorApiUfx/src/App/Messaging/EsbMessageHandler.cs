/*
 * Defines the callback signature for handlers that receive an IT2ESBMessage along with its sender.
 */
using Prironor.Api.Ufx.Comm;
namespace App.Messaging
{
    /// <summary>
    /// Being internal, this type is usable only within its own assembly.
    /// </summary>
    internal delegate void EsbMessageHandler(object sender, IT2ESBMessage esbmsg);
}
