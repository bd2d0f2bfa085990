/*
 * Passes a byte array to the SDK's EncodeExCSharp helper and returns null for null input.
 */
namespace Prironor.Api.Ufx.Impl
{
    public class Crypto
    {
        public static byte[] EncodeExCSharp(byte[] text)
        {
            if (text == null)
            {
                return null;
            }
            return hundsun.t2sdk.CClbT2sdk.EncodeExCSharp(text);
        }
    }
}
