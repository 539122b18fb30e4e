using Newtonsoft.Json;

namespace EslServiceC
{
    /// <summary>
    /// JSON序列化
    /// </summary>
    public class JsonService
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
