/*
 * Two dock positions for a tool, Top = 1 and Bottom = 3.
 */
namespace Prironor.Plugin.Trade.Common
{
    public enum ToolDock
    { 
        Top = 0x1,
        Bottom = 0x3,
    }
}
