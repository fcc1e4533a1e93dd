/*
 * Reads the Steam ID of the account marked MostRecent from loginusers.vdf in the saved Steam
 * folder; 0 means none was found.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace launcher
{
    public class SteamBridge : IDisposable
    {
        public ulong GetSteamId()
        {
            string vdf = Path.Combine(CefGtaLauncher.Properties.Settings.Default.steamloc ?? "", "config", "loginusers.vdf");
            if (!File.Exists(vdf))
            {
                return 0;
            }
            // Group 1 is the quoted numeric ID, group 2 its brace block, which must contain no
            // nested braces.
            foreach (Match user in Regex.Matches(File.ReadAllText(vdf), "\"(\\d+)\"\\s*\\{([^}]*)\\}"))
            {
                if (Regex.IsMatch(user.Groups[2].Value, "\"MostRecent\"\\s*\"1\"", RegexOptions.IgnoreCase))
                {
                    return ulong.Parse(user.Groups[1].Value);
                }
            }
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
