// Stand-in for the IUV quote platform: not served by any package registry.
namespace IUV.Component.Quote
{
    /// <summary>Where the quote components read their field configuration from.</summary>
    public static class ComponentFieldsConfigOper
    {
        public static string ConfigPath { get; private set; }

        public static void SetPath(string path)
        {
            ConfigPath = path;
        }
    }
}
