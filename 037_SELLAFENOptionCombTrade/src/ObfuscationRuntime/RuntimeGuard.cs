/*
 * Declares an internal sealed class whose constructors and Initialize method have empty bodies,
 * each marked NoInlining so the JIT keeps every one as a separate call.
 */
namespace ObfuscationRuntime
{
    using System.Runtime.CompilerServices;

    internal sealed class RuntimeGuard
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeGuard()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RuntimeGuard()
        {
        }

        private static bool initialized;
    }
}
