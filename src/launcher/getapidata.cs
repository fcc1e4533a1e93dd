/*
 * Fetches the backend's server data for a key as JSON; errors reach the caller.
 */
using Newtonsoft.Json.Linq;

namespace launcher
{
    public class getapidata
    {
        public JObject datas(string key)
        {
            return JObject.Parse(Class1.oku("api.php?apikey=" + key));
        }
    }
}
