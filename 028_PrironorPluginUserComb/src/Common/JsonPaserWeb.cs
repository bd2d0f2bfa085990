using Newtonsoft.Json;

namespace Prironor.Plugin.UserComb
{
    /// <summary>JSON text of the combinations the combination list imports and exports.</summary>
    public static class JsonPaserWeb<T>
    {
        public static string Serialize(T value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }

        public static T Deserialize(string text)
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
