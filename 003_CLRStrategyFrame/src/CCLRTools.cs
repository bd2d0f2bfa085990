/// <summary>
/// Copies a null-terminated ANSI character string from unmanaged memory into a managed string.
/// </summary>
public class CCLRTools
{
    public static unsafe string PtrCharToString(sbyte* src)
    {
        return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((System.IntPtr)src);
    }
}
