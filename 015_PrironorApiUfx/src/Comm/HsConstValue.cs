namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// Constants of the T2 message layer.
    /// </summary>
    public static class HsConstValue
    {
        /// <summary>
        /// Which part of a business message holds the body: T2ESBMessage reads and writes the key
        /// info for T2BIZ_KEYINFO and the content for any other tag (its default tag, 8, is the
        /// content).
        /// </summary>
        public enum T2BizMessageMemberTag
        {
            T2BIZ_KEYINFO = 7,
        }
    }
}
