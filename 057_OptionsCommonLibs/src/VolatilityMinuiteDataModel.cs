/*
 * Holds one DetailVolatilityModel in data, alongside an integer code.
 */
namespace OptionsCommonLibs
{
    public class VolatilityMinuiteDataModel
    {
        public DetailVolatilityModel data { get; set; }

        public int code { get; set; }
    }
}
