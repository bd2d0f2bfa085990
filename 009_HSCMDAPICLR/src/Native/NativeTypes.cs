// Native types of the mixed-mode image, declared empty: the wrapper only holds pointers to them.
namespace ClrSupport
{
    public struct NativeCmdApi { }
}

namespace HSCMDAPI_CLR
{
    public struct NativeCmdSpi { }
    public struct NativeSpiBase { }
}
