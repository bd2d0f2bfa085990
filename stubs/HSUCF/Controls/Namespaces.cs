// Stand-in for the HSUCF host framework: not served by any package registry.
// Namespaces the callers import (using directives) but take no type from; each needs one type to exist.
namespace HSUCF.WPF.Controls.Behaviors { internal static class NamespaceMarker { } }
namespace HSUCF.WPF.Controls.Chart { internal static class NamespaceMarker { } }
namespace HSUCF.WPF.Controls.Charting { internal static class NamespaceMarker { } }
namespace HSUCF.WPF.Controls.Helpers { internal static class NamespaceMarker { } }
namespace HSUCF.WPF.Controls.Legacy { internal static class NamespaceMarker { } }
namespace HSUCF.WPF.Controls.Messages { internal static class NamespaceMarker { } }
namespace HSUCF.WPF.Controls.UserControls { internal static class NamespaceMarker { } }
namespace HSUCF.WPF.Controls.Win32 { internal static class NamespaceMarker { } }
