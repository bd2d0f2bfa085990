// The native entry points the managed classes call, now served from managed code: the engine comes from its stand-in.
using System.Runtime.InteropServices;
using NativeEngines.TradeCmd;

namespace CMDBridge
{
    internal static unsafe class NativeMethods
    {
        /// <summary>The engine object; the pointer is a GCHandle to the stand-in.</summary>
        internal static StTradeCmdFrm* GetTradeCmdFrm() => (StTradeCmdFrm*)GCHandle.ToIntPtr(GCHandle.Alloc(new TradeCmdEngine()));

        /// <summary>Leading decimal integer of a C string (spaces and a sign allowed); 0 when there is none.</summary>
        internal static int atoi(sbyte* s)
        {
            if (s == null) return 0;
            while (*s == ' ' || *s == '\t') s++;
            int sign = 1;
            if (*s == '-' || *s == '+') { if (*s == '-') sign = -1; s++; }
            int value = 0;
            while (*s >= '0' && *s <= '9') { value = value * 10 + (*s - '0'); s++; }
            return sign * value;
        }
    }

    public partial class CCLRTools
    {
        /// <summary>Copies the string into a C buffer, ending it with a NUL byte.</summary>
        public unsafe static void StringCopyToCpp(sbyte* dest, string src)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(src ?? "");
            for (int i = 0; i < bytes.Length; i++) dest[i] = (sbyte)bytes[i];
            dest[bytes.Length] = 0;
        }
    }
}

internal partial class Module1
{
    /// <summary>Assigns count characters of right, from pos on, to the string a (32-bit std::string layout).</summary>
    internal unsafe static StdString* stringAssign(StdString* a, StdString* right, uint pos, uint count)
    {
        uint size = stringSize(right);
        uint n = System.Math.Min(count, size - pos);
        sbyte* src = (*stringCapacityPtr((StringPair*)right) >= 16U ? (sbyte*)*(int*)right : (sbyte*)right) + pos;
        sbyte* dst = (sbyte*)a;
        if (n >= 16U)
        {
            dst = allocateBytes(n + 1U, null, true);
            *(int*)a = (int)dst;
            *stringCapacityPtr((StringPair*)a) = n;
        }
        for (uint i = 0; i < n; i++) dst[i] = src[i];
        dst[n] = 0;
        *stringSizePtr((StringPair*)a) = n;
        return a;
    }
}
