// Stand-in for LitJson's JsonMapper (no registry serves LitJson): handed on to System.Text.Json, public fields included.
using System.Text.Json;

namespace LitJson
{
    public class JsonMapper
    {
        private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, options);
        }
    }
}
