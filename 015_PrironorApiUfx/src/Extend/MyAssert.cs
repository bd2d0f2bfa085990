using System;

namespace Prironor.Api.Ufx.Extend
{
    /// <summary>
    /// Checks the request classes make only when Debug is set.
    /// </summary>
    public static class MyAssert
    {
        public static bool Debug { get; set; }

        /// <summary>
        /// Throws with the message when the condition does not hold.
        /// </summary>
        public static void Assert(bool condition, string message)
        {
            if (!condition)
                throw new InvalidOperationException(message);
        }
    }

    /// <summary>
    /// Messages of the checks above.
    /// </summary>
    public static class ExceptMsg
    {
        public const string XmlPackerError = "the request was given no packer to pack its fields into";
    }
}
