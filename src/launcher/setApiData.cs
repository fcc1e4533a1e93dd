using Newtonsoft.Json.Linq;

namespace launcher
{
    public class setApiData
    {
        public string datalarıgonder(JToken steam, string steamid)
        {
            return "document.getElementById('steamName').innerText = '" + steam["personaname"].ToString().Replace("'", "\\'") + "';"
                + "document.getElementById('steamAvatar').src = '" + steam["avatarfull"].ToString().Replace("'", "\\'") + "';"
                + "document.getElementById('steamId').innerText = '" + steamid.Replace("'", "\\'") + "';";
        }

        public string datalariwordpressegonder(JToken data)
        {
            return "document.getElementById('serverName').innerText = '" + data["sunucuadi"].ToString().Replace("'", "\\'") + "';";
        }
    }
}
