/*
 * Two-value choice of left or right placement for an icon.
 */
namespace Prironor.CustomControls.MTControl
{
    public enum IconPlacement
    {
        Left = 0,
        Right = 1,
    }
}
