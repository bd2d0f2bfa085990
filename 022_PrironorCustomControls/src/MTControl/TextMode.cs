/*
 * Three named text modes with explicit values 0 to 2.
 */
namespace Prironor.CustomControls.MTControl
{
    public enum TextMode
    {
        Reserve = 0,
        Clear = 1,
        Origin = 2,
    }
}
