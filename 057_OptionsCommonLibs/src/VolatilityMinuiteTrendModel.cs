/*
 * Holds a list of DetailVolatilityModel entries in data, with an integer code.
 */
using System.Collections.Generic;

namespace OptionsCommonLibs
{
    public class VolatilityMinuiteTrendModel
    {
        public List<DetailVolatilityModel> data { get; set; }

        public int code { get; set; }
    }
}
