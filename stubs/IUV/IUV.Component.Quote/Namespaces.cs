// Stand-in for the IUV quote platform: not served by any package registry.
// Namespaces the callers import but take no member from; each holds one empty marker type.
namespace IUV.Component.Quote.Adapter { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Adapter.Concepts { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Commands { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Common.UtilityClasses { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.DataStruct { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Events { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.HotDataSource { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Model { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Models { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Parameters { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Protocal { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Protocal.Data { internal static class NamespaceMarker { } }
namespace IUV.Component.Quote.Socket { internal static class NamespaceMarker { } }
