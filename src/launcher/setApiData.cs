/*
 * Builds JavaScript that fills page elements with Steam and server data; each value goes through
 * JsonConvert.ToString with a single quote, so quotes, backslashes and line breaks become escapes
 * inside a single-quoted JavaScript string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace launcher
{
    public class setApiData
    {
        public string datalarıgonder(JToken steam, string steamid)
        {
            return "document.getElementById('steamName').innerText = " + JsonConvert.ToString(steam["personaname"].ToString(), '\'') + ";"
                + "document.getElementById('steamAvatar').src = " + JsonConvert.ToString(steam["avatarfull"].ToString(), '\'') + ";"
                + "document.getElementById('steamId').innerText = " + JsonConvert.ToString(steamid, '\'') + ";";
        }

        public string datalariwordpressegonder(JToken data)
        {
            return "document.getElementById('serverName').innerText = " + JsonConvert.ToString(data["sunucuadi"].ToString(), '\'') + ";";
        }
    }
}
