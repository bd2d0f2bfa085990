/*
 * Builds the protobuf file descriptor for the grid order message and its TriggerType enum once per
 * process, and exposes it through a read-only property. The static constructor joins fifteen
 * looked-up string pieces and Base64-decodes them into serialized descriptor bytes. It then hands
 * those bytes to FileDescriptor.FromGeneratedCode together with the CLR types they bind to.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.StrategyOrder.Official.Grid {

  /// <summary>Holder for reflection information generated from GridOrderModel.proto</summary>
  public static class GridOrderModelReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only in the static constructor, which the runtime runs before the first read of
    /// Descriptor, so the getter returns the built descriptor unless construction threw.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return descriptor; }
    }
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static GridOrderModelReflection() {
      // The pieces must be joined in this exact order, or the Base64 text will not decode to valid
      // descriptor bytes. The empty dependency array declares no imported proto files. The
      // property-name array maps each message field, in order, to a property on
      // GridOrderModelProto. The three nulls declare no oneofs, extensions or nested types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(StringLookup.Lookup.Get(34)+StringLookup.Lookup.Get(158)+StringLookup.Lookup.Get(282)+StringLookup.Lookup.Get(406)+StringLookup.Lookup.Get(530)+StringLookup.Lookup.Get(654)+StringLookup.Lookup.Get(778)+StringLookup.Lookup.Get(902)+StringLookup.Lookup.Get(1026)+StringLookup.Lookup.Get(1150)+StringLookup.Lookup.Get(1274)+StringLookup.Lookup.Get(1398)+StringLookup.Lookup.Get(1522)+StringLookup.Lookup.Get(1646)+StringLookup.Lookup.Get(1770)), new pbr::FileDescriptor[] { }, new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Prironor.StrategyOrder.Official.Grid.TriggerType), }, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.StrategyOrder.Official.Grid.GridOrderModelProto), global::Prironor.StrategyOrder.Official.Grid.GridOrderModelProto.Parser, new[]{ StringLookup.Lookup.Get(1806), StringLookup.Lookup.Get(1830), StringLookup.Lookup.Get(1854), StringLookup.Lookup.Get(1878), StringLookup.Lookup.Get(1898), StringLookup.Lookup.Get(1924), StringLookup.Lookup.Get(1952), StringLookup.Lookup.Get(1972), StringLookup.Lookup.Get(1994), StringLookup.Lookup.Get(2010), StringLookup.Lookup.Get(2024), StringLookup.Lookup.Get(2054), StringLookup.Lookup.Get(2076), StringLookup.Lookup.Get(2098), StringLookup.Lookup.Get(2118), StringLookup.Lookup.Get(2140), StringLookup.Lookup.Get(2158), StringLookup.Lookup.Get(2180), StringLookup.Lookup.Get(2200), StringLookup.Lookup.Get(2222), StringLookup.Lookup.Get(2244), StringLookup.Lookup.Get(2262), StringLookup.Lookup.Get(2284), StringLookup.Lookup.Get(2302), StringLookup.Lookup.Get(2338), StringLookup.Lookup.Get(2362) }, null, null, null)
      }));
    }
    #endregion
  }
}

#endregion Designer generated code
