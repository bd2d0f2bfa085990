/*
 * Internal class with an empty Initialize method and empty static and instance constructors, each
 * marked NoInlining so the JIT keeps them as separate calls.
 */
using System.Runtime.CompilerServices;

namespace SELLAFEN.Startup
{
    internal class ModuleInitializer
    {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleInitializer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleInitializer()
        {
        }
    }
}
