/*
 * Declares an internal class whose static constructor, instance constructor and Initialize method
 * all have empty bodies, each marked NoInlining.
 */
using H5Sdk;
using Prironor.Api.H5Link;
using Prironor.DataModel;
using Prironor.Log;
using System.Runtime.CompilerServices;

namespace H5LinkInternal
{
    internal class Bootstrap
    {
        static bool initialized;

        /// <summary>
        /// Calling Initialize runs the explicit static constructor first, and NoInlining keeps it
        /// as a real call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bootstrap()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Bootstrap()
        {
        }
    }
}
