namespace Prironor.Api.H5Impl
{
    /// <summary>
    /// Parameter names of the H5 quote server's config entry: the app key and app secret the
    /// H5 link is opened with.
    /// </summary>
    public static class ConstDef
    {
        public const string H5BaseUrlKey = "H5BaseUrl";

        public const string BaseApiPortKey = "BaseApiPort";
    }

    /// <summary>
    /// The app key and app secret used when the server entry names none.
    /// </summary>
    public static class CommonConstDef
    {
        public static string s_OtherAdvisoryIP = "127.0.0.1";

        public static string s_HQPORT = "7710";
    }
}
