/*
 * Declares an internal class whose Initialize method, instance constructor and static constructor
 * all have empty bodies; NoInlining keeps each one an actual call that the JIT does not fold into
 * callers.
 */
using System.Collections.Concurrent;
namespace Protection
{
    internal class RuntimeHelper
    {
        private static bool initialized;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RuntimeHelper()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static RuntimeHelper()
        {
        }
    }
}
