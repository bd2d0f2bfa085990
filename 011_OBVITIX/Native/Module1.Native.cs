using System.Runtime.InteropServices;
using OBVITIX;

// Helpers of the decompiled glue that were native code of the mixed-mode image: the trader SPI's
// gcroot getter (one slot under several decompiled names), record hooks, and the std::string and
// std::map internals of the C++ library. The managed proxies do not use the std containers.
internal unsafe partial class Module1
{
	internal static CSHSTradeSpi GetTradeSpi(void* handle) => GetTradeSpi((el*)handle);

	// Hooks that see a native order or trade record before it is converted; nothing is kept here.
	internal static void wt(TORRENOR.CTORRENOR* api, TORRENOR.CSHSOrderField* order) { }
	internal static void wt(CHSUFXTraderApi* api, CHSOrder_C* order) { }
	internal static void wu(TORRENOR.CTORRENOR* api, TORRENOR.CSHSTradeField* trade) { }

	// The client-notice record's native layout is not known here, so only its presence is kept.
	internal static CSHSClientNoticeField ConvertClientNotice(CHSUFXTraderApi* api, CHSRspQryClientNotice_C* notice)
		=> notice == null ? null : new CSHSClientNoticeField();

	// std::string: size at +16, capacity at +20; characters inline below capacity 16, else on the heap.
	static sbyte* Chars(std.ck* s) => 16u <= *(uint*)((byte*)s + 20) ? (sbyte*)*(int*)s : (sbyte*)s;

	internal static void aap(std.ck* str, bool built, uint newSize)
	{
		if (built && 16u <= *(uint*)((byte*)str + 20))
		{
			Marshal.FreeHGlobal(new System.IntPtr(*(int*)str));
		}
		*(uint*)((byte*)str + 20) = 15u;
		*(uint*)((byte*)str + 16) = newSize;
		*(sbyte*)str = 0;
	}

	internal static std.ck* aar(std.ck* str, sbyte* chars, uint count)
	{
		uint n = count < 15u ? count : 15u;
		for (uint i = 0; i < n; i++) ((sbyte*)str)[i] = chars[i];
		((sbyte*)str)[n] = 0;
		*(uint*)((byte*)str + 16) = n;
		return str;
	}

	internal static std.ck* aar(std.ck* str, std.ck* right, uint offset, uint count)
	{
		uint size = *(uint*)((byte*)right + 16);
		uint n = count < size - offset ? count : size - offset;
		return aar(str, Chars(right) + offset, n);
	}

	internal static int yf(std.ck* str, uint offset, uint count, sbyte* right, uint rightSize)
	{
		sbyte* left = Chars(str) + offset;
		uint n = count < rightSize ? count : rightSize;
		for (uint i = 0; i < n; i++)
		{
			if (left[i] != right[i]) return left[i] < right[i] ? -1 : 1;
		}
		return count < rightSize ? -1 : (count > rightSize ? 1 : 0);
	}

	internal static bool agi(std.ck* left, std.ck* right) => StringCompare(left, right) < 0;

	// std::map iterators and nodes.
	internal static void adg(std.gk* iterator) => *(int*)iterator = 0;
	internal static void adp(std.gq* iterator) => *(int*)iterator = 0;
	internal static void adq(std.gs* iterator) => *(int*)iterator = 0;
	internal static void aha(std.gl* node, uint count) => Marshal.FreeHGlobal((System.IntPtr)node);
	internal static void ahb(std.gr* node, uint count) => Marshal.FreeHGlobal((System.IntPtr)node);
	internal static void ahc(std.gt* node, uint count) => Marshal.FreeHGlobal((System.IntPtr)node);
	internal static std.gl* ael(std.gn* tree) => null;
	internal static std.gl* agd(std.ee* tree, std.ck* key) => null;
	internal static std.gr* agf(std.eh* tree, std.ck* key) => null;
	internal static std.gt* agh(std.ek* tree, std.ck* key) => null;
}
