/*
 * Reads a player's Steam profile from the backend as JSON and posts it back with the IP, key and
 * Discord ID; savedatas throws before posting if personaname or avatarfull is missing.
 */
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace launcher
{
    public class steamdatas
    {
        private readonly Class1 cal = new Class1();

        public JObject steamdata(string steamid)
        {
            return JsonConvert.DeserializeObject<JObject>(Class1.oku("steam.php?steamid=" + steamid));
        }

        public void savedatas(JToken steam, string ip, string steamid, string key, string discordid)
        {
            cal.gonder("savedatas.php", new NameValueCollection { { "apikey", key }, { "steamid", steamid }, { "discordid", discordid }, { "ip", ip }, { "name", steam["personaname"].ToString() }, { "avatar", steam["avatarfull"].ToString() } });
        }
    }
}
