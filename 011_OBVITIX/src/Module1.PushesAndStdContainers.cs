/*
 * Converts native push records into managed field objects and hands them to the managed trade
 * handler, which is found through a GCHandle stored in the native object; it also supplies
 * low-level helpers for node-based trees and strings that are read and written by raw byte offset.
 * Each SpiOn method reads its record at fixed byte offsets, turns a null record into a null field,
 * and calls the handler either way. The handler is looked up again on every push from the word
 * four bytes into the native object, so SetTradeSpi changes it for later pushes, and FreeTradeSpi
 * belongs after the last push. All tree helpers share one layout: the tree's first word points at
 * a head node and its second word holds the count, while each node keeps links at offsets 0, 4 and
 * 8, a flag byte at 13 and its value from 16. The string helpers keep the length at 16 and the
 * capacity at 20, with the characters inline while capacity is below 16 and behind the first word
 * otherwise.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using OBVITIX;

internal partial class Module1
{
	/// <summary>
	/// Copies a native exercise record into a new CSHSExerciseField. Every offset below is a fixed
	/// byte position in that record, so any change to the native layout has to be repeated here.
	/// </summary>
	internal static unsafe void SpiOnRtnExercise(Y.JT* spi, Y.de* pRtnExercise)
	{
		// Stays null when the record pointer is null, and the handler is still called, receiving
		// null.
		CSHSExerciseField field = null;
		if (pRtnExercise != null)
		{
			byte* raw = (byte*)pRtnExercise;
			field = new CSHSExerciseField();
			// Each string field is read as ANSI text from its offset up to the first zero byte;
			// the account ID starts at offset 0.
			field.AccountID = Marshal.PtrToStringAnsi((IntPtr)raw);
			field.ExerciseOrderSysID = Marshal.PtrToStringAnsi((IntPtr)(raw + 18));
			field.SessionID = *(int*)(raw + 52);
			field.ExerciseRef = Marshal.PtrToStringAnsi((IntPtr)(raw + 56));
			field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)(raw + 88));
			field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)(raw + 92));
			// Single-byte codes pass through sbyte before char. A byte 0x41 gives 'A', but a byte
			// 0x80 becomes -128 and then char U+FF80, not U+0080.
			field.HedgeType = (char)(*(sbyte*)(raw + 124));
			field.ExerciseType = (char)(*(sbyte*)(raw + 125));
			// The volume is read as an eight-byte double.
			field.OrderVolume = *(double*)(raw + 128);
			field.OrderStatus = (char)(*(sbyte*)(raw + 136));
			field.InsertDate = *(int*)(raw + 140);
			field.InsertTime = *(int*)(raw + 144);
			field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)(raw + 148));
			field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)(raw + 404));
			field.OrderSource = (char)(*(sbyte*)(raw + 436));
			field.CloseFlag = (char)(*(sbyte*)(raw + 437));
			field.OffsetFlag = (char)(*(sbyte*)(raw + 438));
		}
		// The handler is resolved at call time from the word at spi+4, so a handler swapped by
		// SetTradeSpi receives this push.
		GetTradeSpi((el*)((byte*)spi + 4)).OnRtnExercise(field);
	}

	/// <summary>
	/// Same pattern as SpiOnRtnExercise for a combination-action record. A null record again
	/// reaches the handler as null.
	/// </summary>
	internal static unsafe void SpiOnRtnCombAction(Y.JT* spi, Y.dg* pRtnCombAction)
	{
		CSHSCombActionField field = null;
		if (pRtnCombAction != null)
		{
			byte* raw = (byte*)pRtnCombAction;
			field = new CSHSCombActionField();
			field.AccountID = Marshal.PtrToStringAnsi((IntPtr)raw);
			field.CombOrderSysID = Marshal.PtrToStringAnsi((IntPtr)(raw + 18));
			field.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)(raw + 50));
			field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)(raw + 82));
			field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)(raw + 86));
			field.Direction = (char)(*(sbyte*)(raw + 126));
			field.CombDirection = (char)(*(sbyte*)(raw + 127));
			field.HedgeType = (char)(*(sbyte*)(raw + 128));
			field.OrderVolume = *(double*)(raw + 132);
			field.OrderStatus = (char)(*(sbyte*)(raw + 140));
			field.TradingDay = *(int*)(raw + 144);
			field.InsertDate = *(int*)(raw + 148);
			field.InsertTime = *(int*)(raw + 152);
			field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)(raw + 156));
			field.OrderSource = (char)(*(sbyte*)(raw + 412));
		}
		GetTradeSpi((el*)((byte*)spi + 4)).OnRtnCombAction(field);
	}

	/// <summary>
	/// Same pattern for a lock record; this layout carries a trading day and insert time but no
	/// insert date.
	/// </summary>
	internal static unsafe void SpiOnRtnLock(Y.JT* spi, Y.df* pRtnLock)
	{
		CSHSLockField field = null;
		if (pRtnLock != null)
		{
			byte* raw = (byte*)pRtnLock;
			field = new CSHSLockField();
			field.AccountID = Marshal.PtrToStringAnsi((IntPtr)raw);
			field.LockOrderSysID = Marshal.PtrToStringAnsi((IntPtr)(raw + 18));
			field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)(raw + 50));
			field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)(raw + 54));
			field.LockType = (char)(*(sbyte*)(raw + 86));
			field.OrderVolume = *(double*)(raw + 88);
			field.OrderStatus = (char)(*(sbyte*)(raw + 96));
			field.TradingDay = *(int*)(raw + 100);
			field.InsertTime = *(int*)(raw + 104);
			field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)(raw + 108));
			field.OrderSource = (char)(*(sbyte*)(raw + 364));
		}
		GetTradeSpi((el*)((byte*)spi + 4)).OnRtnLock(field);
	}

	/// <summary>
	/// Same pattern for an order-action error record. Price and volume are separate doubles at 192
	/// and 200.
	/// </summary>
	internal static unsafe void SpiOnErrRtnOrderAction(Y.JT* spi, Y.ea* pErrRtnOrderAction)
	{
		CSHSOrderActionField field = null;
		if (pErrRtnOrderAction != null)
		{
			byte* raw = (byte*)pErrRtnOrderAction;
			field = new CSHSOrderActionField();
			field.AccountID = Marshal.PtrToStringAnsi((IntPtr)raw);
			field.OrderSysID = Marshal.PtrToStringAnsi((IntPtr)(raw + 18));
			field.BrokerOrderID = Marshal.PtrToStringAnsi((IntPtr)(raw + 50));
			field.SessionID = *(int*)(raw + 84);
			field.OrderRef = Marshal.PtrToStringAnsi((IntPtr)(raw + 88));
			field.OrderActionRef = Marshal.PtrToStringAnsi((IntPtr)(raw + 120));
			field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)(raw + 152));
			field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)(raw + 156));
			field.Direction = (char)(*(sbyte*)(raw + 188));
			field.OffsetFlag = (char)(*(sbyte*)(raw + 189));
			field.HedgeType = (char)(*(sbyte*)(raw + 190));
			field.OrderPrice = *(double*)(raw + 192);
			field.OrderVolume = *(double*)(raw + 200);
			field.OrderActionStatus = (char)(*(sbyte*)(raw + 208));
			field.OrderStatus = (char)(*(sbyte*)(raw + 209));
			field.TradingDay = *(int*)(raw + 212);
			field.ActionDate = *(int*)(raw + 216);
			field.ActionTime = *(int*)(raw + 220);
			field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)(raw + 224));
			field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)(raw + 480));
			field.OrderSource = (char)(*(sbyte*)(raw + 512));
		}
		GetTradeSpi((el*)((byte*)spi + 4)).OnErrRtnOrderAction(field);
	}

	internal static unsafe void SpiOnRtnClientNotice(Y.JT* spi, Y.dz* pRtnClientNotice)
	{
		// Conversion is done by ConvertClientNotice, which also maps a null record to a null field
		// before the handler is called.
		GetTradeSpi((el*)((byte*)spi + 4)).OnRtnClientNotice(ConvertClientNotice(spi, pRtnClientNotice));
	}

	internal static unsafe void DestroyEntry(std.eb* entry)
	{
		// Makes the same aap call as StringDestroy, so the entry is treated as starting with that
		// string layout.
		aap((std.ck*)entry, true, 0u);
	}

	/// <summary>
	/// Message content starts at 18 and the title at 4018; both are read up to their first zero
	/// byte.
	/// </summary>
	internal static unsafe CSHSClientNoticeField ConvertClientNotice(Y.JT* spi, Y.dz* pClientNoticeField)
	{
		if (pClientNoticeField == null)
		{
			return null;
		}
		byte* raw = (byte*)pClientNoticeField;
		CSHSClientNoticeField field = new CSHSClientNoticeField();
		field.AccountID = Marshal.PtrToStringAnsi((IntPtr)raw);
		field.MsgContent = Marshal.PtrToStringAnsi((IntPtr)(raw + 18));
		field.MsgTitle = Marshal.PtrToStringAnsi((IntPtr)(raw + 4018));
		// MsgType keeps the signed byte value and is not converted to char, so a byte 0x80 yields
		// -128.
		field.MsgType = *(sbyte*)(raw + 4274);
		field.MsgDate = *(int*)(raw + 4276);
		field.MsgTime = *(int*)(raw + 4280);
		return field;
	}

	internal static unsafe std.ed* Iterator1Deref(std.ec* iterator)
	{
		// An iterator is a single node pointer stored in its first word, and the element sits 16
		// bytes into the node. A node at 0x1000 gives a value at 0x1010.
		return (std.ed*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ec* Iterator1Init(std.ec* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIterator1NotEqual(std.ch* iterator, std.ch* _Right)
	{
		// Only the node pointer words are compared.
		return *(int*)iterator != *(int*)_Right;
	}

	internal static unsafe std.ec* Tree1End(std.ee* tree, std.ec* result)
	{
		*(int*)result = *(int*)tree;
		return result;
	}

	internal static unsafe std.eg* Iterator2Deref(std.ef* iterator)
	{
		// Same as Iterator1Deref for the second tree layout; the value is again at node+16.
		return (std.eg*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ef* Iterator2Init(std.ef* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIterator2NotEqual(std.cd* iterator, std.cd* _Right)
	{
		return *(int*)iterator != *(int*)_Right;
	}

	internal static unsafe std.ef* Tree2End(std.eh* tree, std.ef* result)
	{
		*(int*)result = *(int*)tree;
		return result;
	}

	internal static unsafe std.cr* ConstructTreeValue(std.cr* tree)
	{
		*(int*)tree = 0;
		*(int*)((byte*)tree + 4) = 0;
		*(int*)tree = (int)ael((std.gn*)tree);
		return tree;
	}

	internal static unsafe std.ej* Iterator3Deref(std.ei* iterator)
	{
		return (std.ej*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ei* Iterator3Init(std.ei* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIterator3NotEqual(std.ce* iterator, std.ce* _Right)
	{
		return *(int*)iterator != *(int*)_Right;
	}

	internal static unsafe std.ei* Tree3End(std.ek* tree, std.ei* result)
	{
		*(int*)result = *(int*)tree;
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe CSHSTradeSpi GetTradeSpi(el* handle)
	{
		// Reads the 32-bit word at handle as a GCHandle and casts its Target. A target of another
		// type throws InvalidCastException, and a null target returns null.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (CSHSTradeSpi)gcHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe CSHSTradeSpi GetTradeSpiTarget(el* handle)
	{
		// Body identical to GetTradeSpi.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (CSHSTradeSpi)gcHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe el* SetTradeSpi(el* handle, CSHSTradeSpi t)
	{
		// Replaces the target of the existing handle; the stored handle word itself is unchanged.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = t;
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeTradeSpi(el* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		// After Free, the slot is zeroed so that no stale handle value stays in it.
		gcHandle.Free();
		*(int*)handle = 0;
	}

	internal static unsafe int StringCompare(std.ck* str, std.ck* _Right)
	{
		sbyte* rightChars;
		// The right string's length is read from offset 16.
		uint rightSize = (uint)(*(int*)((byte*)_Right + 16));
		// Capacity 16 or more means the characters are behind a pointer in the first word;
		// capacity 15 means they are inline at the start of the object.
		if (16u <= (uint)(*(int*)((byte*)_Right + 20)))
		{
			rightChars = (sbyte*)(*(int*)_Right);
		}
		else
		{
			rightChars = (sbyte*)_Right;
		}
		// The left side is passed whole, as offset 0 and its full length; the result of yf is
		// returned unchanged.
		return yf(str, 0u, (uint)(*(int*)((byte*)str + 16)), rightChars, rightSize);
	}

	internal static unsafe void StringDestroy(std.ck* str)
	{
		aap(str, true, 0u);
	}

	internal static unsafe std.ck* StringMoveConstruct(std.ck* str, std.ck* _Right)
	{
		*(int*)((byte*)str + 16) = 0;
		*(int*)((byte*)str + 20) = 0;
		aap(str, false, 0u);
		StringAssignMove(str, _Right);
		return str;
	}

	internal static unsafe std.ck* StringConstruct(std.ck* str, sbyte* _Ptr)
	{
		*(int*)((byte*)str + 16) = 0;
		*(int*)((byte*)str + 20) = 0;
		aap(str, false, 0u);
		uint length;
		// The empty check is needed because the do-while steps before testing. Without it, an
		// empty input would be read one byte past its terminator.
		if (*_Ptr == 0)
		{
			length = 0u;
		}
		else
		{
			sbyte* end = _Ptr;
			do
			{
				end++;
			} while (*end != 0);
			// For "abc", end stops on the terminator three bytes in, so length is 3.
			length = (uint)(end - _Ptr);
		}
		aar(str, _Ptr, length);
		return str;
	}

	[SpecialName]
	internal static unsafe std.ck* StringConstruct(std.ck* str, std.ck* _Right)
	{
		*(int*)((byte*)str + 16) = 0;
		*(int*)((byte*)str + 20) = 0;
		aap(str, false, 0u);
		aar(str, _Right, 0u, uint.MaxValue);
		return str;
	}

	/// <summary>
	/// These Forward overloads return their pointer unchanged.
	/// </summary>
	internal static unsafe std.ej* Forward(std.ej* _Val)
	{
		return _Val;
	}

	internal static unsafe std.eg* Forward(std.eg* _Val)
	{
		return _Val;
	}

	internal static unsafe std.ed* Forward(std.ed* _Val)
	{
		return _Val;
	}

	internal static unsafe std.gl* IteratorNode1(std.gk* iterator)
	{
		// Reads the node pointer held in the iterator's first word.
		return (std.gl*)(*(int*)iterator);
	}

	internal static unsafe std.ec* Iterator1ConstructBase(std.ec* iterator)
	{
		adg((std.gk*)iterator);
		return iterator;
	}

	internal static unsafe std.ed* Iterator1Value(std.ec* iterator)
	{
		return (std.ed*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ec* Iterator1Init(std.ec* iterator, std.gl* _Pnode, std.gm* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIterator1Equal(std.ch* iterator, std.ch* _Right)
	{
		return *(int*)iterator == *(int*)_Right;
	}

	internal static unsafe std.ch* ConstIterator1Init(std.ch* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	internal static unsafe uint* Tree1SizeRef(std.gn* tree)
	{
		// The tree's element count is stored in its second word.
		return (uint*)((byte*)tree + 4);
	}

	internal static unsafe std.gl** Tree1HeadRef(std.gn* tree)
	{
		return (std.gl**)tree;
	}

	internal static unsafe std.gm* Tree1NodeAllocator(std.gn* tree)
	{
		return (std.gm*)tree;
	}

	internal static unsafe std.go* Tree1Comparator(std.gn* tree)
	{
		return (std.go*)tree;
	}

	internal static unsafe void Tree1FreeHead(std.gn* tree)
	{
		aha((std.gl*)(*(int*)tree), 1u);
	}

	internal static unsafe std.ck* Tree1Key(std.ee* tree, std.gl* _Pnode)
	{
		return (std.ck*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.gl** Tree1Root(std.ee* tree)
	{
		// The root is kept in the head node's slot at offset 4, which is the parent link.
		return (std.gl**)(*(int*)tree + 4);
	}

	internal static unsafe std.gl** Tree1Rightmost(std.ee* tree)
	{
		// The rightmost node is kept in the head's slot at offset 8, and the leftmost in its slot
		// at offset 0.
		return (std.gl**)(*(int*)tree + 8);
	}

	internal static unsafe std.gl** Tree1Leftmost(std.ee* tree)
	{
		return (std.gl**)(*(int*)tree);
	}

	/// <summary>
	/// Frees a subtree. Right children are handled by recursion and left children by the loop, so
	/// recursion depth grows only with right links.
	/// </summary>
	internal static unsafe void Tree1Erase(std.ee* tree, std.gl* _Rootnode)
	{
		std.gl* node = _Rootnode;
		// A non-zero byte at offset 13 marks the sentinel, and erasure stops there.
		if (*((sbyte*)_Rootnode + 13) == 0)
		{
			do
			{
				Tree1Erase(tree, (std.gl*)(*(int*)((byte*)node + 8)));
				// The left link is saved before the current node is freed, because reading it
				// after aha would touch released memory.
				node = (std.gl*)(*(int*)node);
				aap((std.ck*)((byte*)_Rootnode + 16), true, 0u);
				aha(_Rootnode, 1u);
				_Rootnode = node;
			} while (*((sbyte*)node + 13) == 0);
		}
	}

	internal static unsafe std.ec* Tree1LowerBound(std.ee* tree, std.ec* result, std.ck* _Keyval)
	{
		*(int*)result = (int)agd(tree, _Keyval);
		return result;
	}

	internal static unsafe std.ee* Tree1Construct(std.ee* tree, std.go* _Parg, std.gp* _Al)
	{
		*(int*)tree = 0;
		*(int*)((byte*)tree + 4) = 0;
		*(int*)tree = (int)ael((std.gn*)tree);
		return tree;
	}

	internal static unsafe std.gr* IteratorNode2(std.gq* iterator)
	{
		return (std.gr*)(*(int*)iterator);
	}

	internal static unsafe std.gt* IteratorNode3(std.gs* iterator)
	{
		return (std.gt*)(*(int*)iterator);
	}

	internal static unsafe std.ef* Iterator2ConstructBase(std.ef* iterator)
	{
		adp((std.gq*)iterator);
		return iterator;
	}

	internal static unsafe std.eg* Iterator2Value(std.ef* iterator)
	{
		return (std.eg*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ef* Iterator2Init(std.ef* iterator, std.gr* _Pnode, std.gu* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIterator2Equal(std.cd* iterator, std.cd* _Right)
	{
		return *(int*)iterator == *(int*)_Right;
	}

	internal static unsafe std.cd* ConstIterator2Init(std.cd* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	internal static unsafe uint* Tree2SizeRef(std.gv* tree)
	{
		return (uint*)((byte*)tree + 4);
	}

	internal static unsafe std.gr** Tree2HeadRef(std.gv* tree)
	{
		return (std.gr**)tree;
	}

	internal static unsafe std.gu* Tree2NodeAllocator(std.gv* tree)
	{
		return (std.gu*)tree;
	}

	internal static unsafe std.go* Tree2Comparator(std.gv* tree)
	{
		return (std.go*)tree;
	}

	internal static unsafe void Tree2FreeHead(std.gv* tree)
	{
		// Frees the head node through ahb with a count of 1, where the first tree uses aha.
		ahb((std.gr*)(*(int*)tree), 1u);
	}

	internal static unsafe std.ck* Tree2Key(std.eh* tree, std.gr* _Pnode)
	{
		return (std.ck*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.gr** Tree2Root(std.eh* tree)
	{
		return (std.gr**)(*(int*)tree + 4);
	}

	internal static unsafe std.gr** Tree2Rightmost(std.eh* tree)
	{
		return (std.gr**)(*(int*)tree + 8);
	}

	internal static unsafe std.gr** Tree2Leftmost(std.eh* tree)
	{
		return (std.gr**)(*(int*)tree);
	}

	/// <summary>
	/// Same post-order erase as Tree1Erase, freeing nodes through ahb.
	/// </summary>
	internal static unsafe void Tree2Erase(std.eh* tree, std.gr* _Rootnode)
	{
		std.gr* node = _Rootnode;
		if (*((sbyte*)_Rootnode + 13) == 0)
		{
			do
			{
				Tree2Erase(tree, (std.gr*)(*(int*)((byte*)node + 8)));
				node = (std.gr*)(*(int*)node);
				aap((std.ck*)((byte*)_Rootnode + 16), true, 0u);
				ahb(_Rootnode, 1u);
				_Rootnode = node;
			} while (*((sbyte*)node + 13) == 0);
		}
	}

	internal static unsafe std.ef* Tree2LowerBound(std.eh* tree, std.ef* result, std.ck* _Keyval)
	{
		*(int*)result = (int)agf(tree, _Keyval);
		return result;
	}

	internal static unsafe std.gp* Forward(std.gp* allocator)
	{
		return allocator;
	}

	internal static unsafe std.ei* Iterator3ConstructBase(std.ei* iterator)
	{
		adq((std.gs*)iterator);
		return iterator;
	}

	internal static unsafe std.ej* Iterator3Value(std.ei* iterator)
	{
		return (std.ej*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ei* Iterator3Init(std.ei* iterator, std.gt* _Pnode, std.gw* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIterator3Equal(std.ce* iterator, std.ce* _Right)
	{
		return *(int*)iterator == *(int*)_Right;
	}

	internal static unsafe std.ce* ConstIterator3Init(std.ce* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	internal static unsafe uint* Tree3SizeRef(std.gx* tree)
	{
		return (uint*)((byte*)tree + 4);
	}

	internal static unsafe std.gt** Tree3HeadRef(std.gx* tree)
	{
		return (std.gt**)tree;
	}

	internal static unsafe std.gw* Tree3NodeAllocator(std.gx* tree)
	{
		return (std.gw*)tree;
	}

	internal static unsafe std.go* Tree3Comparator(std.gx* tree)
	{
		return (std.go*)tree;
	}

	internal static unsafe void Tree3FreeHead(std.gx* tree)
	{
		ahc((std.gt*)(*(int*)tree), 1u);
	}

	internal static unsafe std.ck* Tree3Key(std.ek* tree, std.gt* _Pnode)
	{
		return (std.ck*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.gt** Tree3Root(std.ek* tree)
	{
		return (std.gt**)(*(int*)tree + 4);
	}

	internal static unsafe std.gt** Tree3Rightmost(std.ek* tree)
	{
		return (std.gt**)(*(int*)tree + 8);
	}

	internal static unsafe std.gt** Tree3Leftmost(std.ek* tree)
	{
		return (std.gt**)(*(int*)tree);
	}

	/// <summary>
	/// Same erase again for the third tree layout, freeing nodes through ahc.
	/// </summary>
	internal static unsafe void Tree3Erase(std.ek* tree, std.gt* _Rootnode)
	{
		std.gt* node = _Rootnode;
		if (*((sbyte*)_Rootnode + 13) == 0)
		{
			do
			{
				Tree3Erase(tree, (std.gt*)(*(int*)((byte*)node + 8)));
				node = (std.gt*)(*(int*)node);
				aap((std.ck*)((byte*)_Rootnode + 16), true, 0u);
				ahc(_Rootnode, 1u);
				_Rootnode = node;
			} while (*((sbyte*)node + 13) == 0);
		}
	}

	internal static unsafe std.ei* Tree3LowerBound(std.ek* tree, std.ei* result, std.ck* _Keyval)
	{
		*(int*)result = (int)agh(tree, _Keyval);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool KeyLess(std.go* comparator, std.ck* _Left, std.ck* _Right)
	{
		// The comparison result comes entirely from agi.
		return agi(_Left, _Right);
	}

	internal static unsafe std.hb* PassAllocator(std.hb* source, std.hb* result, Y.fs tag)
	{
		// Returns result as given and writes nothing into it.
		return result;
	}

	internal static unsafe uint* StringSizeRef(std.hd* str)
	{
		// Length sits at offset 16 in this string layout as well.
		return (uint*)((byte*)str + 16);
	}

	internal static unsafe std.hb* StringAllocator(std.hd* str)
	{
		return (std.hb*)str;
	}

	internal static unsafe std.hb* StringAllocatorRef(std.hd* str)
	{
		return (std.hb*)str;
	}

	internal static unsafe std.hd* StringValueConstruct(std.hd* str, Y.i6* _Al)
	{
		*(int*)((byte*)str + 16) = 0;
		*(int*)((byte*)str + 20) = 0;
		return str;
	}

	internal static unsafe std.hd* StringValueConstructAlt(std.hd* str, Y.i6* _Al)
	{
		*(int*)((byte*)str + 16) = 0;
		*(int*)((byte*)str + 20) = 0;
		return str;
	}

	internal static unsafe uint StringLength(std.ck* str)
	{
		return (uint)(*(int*)((byte*)str + 16));
	}

	internal static unsafe std.ck* StringAssign(std.ck* str, sbyte* _Ptr)
	{
		uint length;
		// Measures the length the same way as StringConstruct; the empty check again prevents
		// reading past the terminator.
		if (*_Ptr == 0)
		{
			length = 0u;
		}
		else
		{
			sbyte* end = _Ptr;
			do
			{
				end++;
			} while (*end != 0);
			length = (uint)(end - _Ptr);
		}
		return aar(str, _Ptr, length);
	}

	internal static unsafe void StringAssignMove(std.ck* str, std.ck* _Right)
	{
		// Inline case: size plus one bytes are copied, so a size of 5 moves 6 bytes, the last
		// being the byte after the characters.
		if ((uint)(*(int*)((byte*)_Right + 20)) < 16u)
		{
			uint count = (uint)(*(int*)((byte*)_Right + 16) + 1);
			if (count != 0u)
			{
				memmove(str, _Right, count);
			}
		}
		else
		{
			// Pointer case: str takes over the buffer pointer, and the source's first word is
			// zeroed so it no longer refers to that buffer.
			if (str != null)
			{
				*(int*)str = *(int*)_Right;
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)str + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)str + 20) = *(int*)((byte*)_Right + 20);
		aap(_Right, false, 0u);
	}

	internal static unsafe Y.i6* Forward(Y.i6* allocator)
	{
		return allocator;
	}

	internal static unsafe std.gk* IteratorBase1Init(std.gk* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	internal static unsafe std.hh* Tree1ValueBase(std.hg* tree)
	{
		// These base accessors return the same address, because each base starts at offset 0 of
		// the tree.
		return (std.hh*)tree;
	}

	internal static unsafe std.go* Tree1CompareBase(std.hg* tree)
	{
		return (std.go*)tree;
	}

	internal static unsafe std.gm* Tree1AllocBase(std.hh* tree)
	{
		return (std.gm*)tree;
	}

	internal static unsafe std.ch* ConstIterator1ConstructBase(std.ch* iterator)
	{
		adg((std.gk*)iterator);
		return iterator;
	}

	internal static unsafe std.ed* ConstIterator1Value(std.ch* iterator)
	{
		return (std.ed*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ch* ConstIterator1Init(std.ch* iterator, std.gl* _Pnode, std.gm* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal static unsafe void Node1Deallocate(std.hi* allocator, std.gl* _Ptr, uint _Count)
	{
		// Releases _Count nodes through aha, which is the routine Tree1FreeNode uses with a count
		// of 1.
		aha(_Ptr, _Count);
	}

	internal static unsafe std.gl** Tree1HeadRefAlt(std.gn* tree)
	{
		return (std.gl**)tree;
	}

	internal static unsafe std.hi* Tree1Allocator(std.gn* tree)
	{
		return (std.hi*)tree;
	}

	internal static unsafe void Tree1FreeNode(std.gn* tree, std.gl* _Pnode)
	{
		aha(_Pnode, 1u);
	}

	internal static unsafe std.gn* Tree1ValueConstruct(std.gn* tree, std.go* _Parg, std.gp* _Al)
	{
		*(int*)tree = 0;
		*(int*)((byte*)tree + 4) = 0;
		*(int*)tree = (int)ael(tree);
		return tree;
	}

	internal static unsafe std.ed* Node1Value(std.gl* _Pnode)
	{
		// Node accessors: left link at 0, parent at 4, right at 8, the flag byte at 13 and the
		// value from 16.
		return (std.ed*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.gl** Node1Right(std.gl* _Pnode)
	{
		return (std.gl**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.gl** Node1Parent(std.gl* _Pnode)
	{
		return (std.gl**)((byte*)_Pnode + 4);
	}

	internal static unsafe std.gl** Node1Left(std.gl* _Pnode)
	{
		return (std.gl**)_Pnode;
	}

	internal static unsafe sbyte* Node1IsNil(std.gl* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static unsafe std.ck* Tree1KeyOf(std.ee* tree, std.ed* _Val)
	{
		// The key is the first member of the value, so the value pointer doubles as the key
		// pointer.
		return (std.ck*)_Val;
	}

	internal static unsafe std.gq* IteratorBase2Init(std.gq* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	internal static unsafe std.gs* IteratorBase3Init(std.gs* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	internal static unsafe std.hk* Tree2ValueBase(std.hj* tree)
	{
		return (std.hk*)tree;
	}

	internal static unsafe std.go* Tree2CompareBase(std.hj* tree)
	{
		return (std.go*)tree;
	}

	internal static unsafe std.gu* Tree2AllocBase(std.hk* tree)
	{
		return (std.gu*)tree;
	}

	internal static unsafe std.cd* ConstIterator2ConstructBase(std.cd* iterator)
	{
		adp((std.gq*)iterator);
		return iterator;
	}

	internal static unsafe std.eg* ConstIterator2Value(std.cd* iterator)
	{
		return (std.eg*)(*(int*)iterator + 16);
	}

	internal static unsafe std.cd* ConstIterator2Init(std.cd* iterator, std.gr* _Pnode, std.gu* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal static unsafe void Node2Deallocate(std.hl* allocator, std.gr* _Ptr, uint _Count)
	{
		// Same as Node1Deallocate for the second node layout, through ahb.
		ahb(_Ptr, _Count);
	}

	internal static unsafe std.gr** Tree2HeadRefAlt(std.gv* tree)
	{
		return (std.gr**)tree;
	}

	internal static unsafe std.hl* Tree2Allocator(std.gv* tree)
	{
		return (std.hl*)tree;
	}

	internal static unsafe void Tree2FreeNode(std.gv* tree, std.gr* _Pnode)
	{
		ahb(_Pnode, 1u);
	}

	internal static unsafe std.eg* Node2Value(std.gr* _Pnode)
	{
		return (std.eg*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.gr** Node2Right(std.gr* _Pnode)
	{
		return (std.gr**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.gr** Node2Parent(std.gr* _Pnode)
	{
		return (std.gr**)((byte*)_Pnode + 4);
	}

	internal static unsafe std.gr** Node2Left(std.gr* _Pnode)
	{
		return (std.gr**)_Pnode;
	}

	internal static unsafe sbyte* Node2IsNil(std.gr* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static unsafe std.ck* Tree2KeyOf(std.eh* tree, std.eg* _Val)
	{
		return (std.ck*)_Val;
	}

	internal static unsafe std.hn* Tree3ValueBase(std.hm* tree)
	{
		return (std.hn*)tree;
	}

	internal static unsafe std.go* Tree3CompareBase(std.hm* tree)
	{
		return (std.go*)tree;
	}

	internal static unsafe std.gw* Tree3AllocBase(std.hn* tree)
	{
		return (std.gw*)tree;
	}

	internal static unsafe std.ce* ConstIterator3ConstructBase(std.ce* iterator)
	{
		adq((std.gs*)iterator);
		return iterator;
	}

	internal static unsafe std.ej* ConstIterator3Value(std.ce* iterator)
	{
		return (std.ej*)(*(int*)iterator + 16);
	}

	internal static unsafe std.ce* ConstIterator3Init(std.ce* iterator, std.gt* _Pnode, std.gw* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal static unsafe void Node3Deallocate(std.ho* allocator, std.gt* _Ptr, uint _Count)
	{
		// Same for the third node layout, through ahc.
		ahc(_Ptr, _Count);
	}
}
