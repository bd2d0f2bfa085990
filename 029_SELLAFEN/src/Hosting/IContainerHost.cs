/*
 * Internal holder that exposes an IContainer and a setter to replace it.
 */
using SELLAFEN;

namespace SELLAFEN.Hosting
{
    internal interface IContainerHost
    {
        IContainer Container { get; }

        void SetContainer(IContainer container);
    }
}
