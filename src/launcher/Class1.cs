/*
 * Collects the launcher's helpers: a daily log file, a machine identifier, reads and form posts
 * against one backend address, closing the game client processes, and finding the Steam, FiveM,
 * RedM and game folders. Reads through oku return the body or throw; posts through gonder log the
 * reply or the error and never throw. Each folder check tries a known location first, then asks
 * the user with a folder dialog, and gives null when the executable is still not found.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace launcher
{
    public class Class1
    {
        internal const string adres = "http://launcher.example/sistemler/launchersystem/launcher/";
        /// <summary>
        /// Ends in '?apikey=', so a key appended to it completes the query.
        /// </summary>
        public static string launcherUri = adres + "?apikey=";

        public void LogWrite(string logMessage)
        {
            try
            {
                string klasor = Path.Combine(Application.StartupPath, "Logs");
                Directory.CreateDirectory(klasor);
                // One file per day named by date, one line per message prefixed by the time; every
                // failure is swallowed, so logging never breaks a caller.
                File.AppendAllText(Path.Combine(klasor, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), DateTime.Now.ToString("HH:mm:ss") + " : " + logMessage + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        public string getsysid()
        {
            using (MD5 md5 = MD5.Create())
            {
                // Same value for the same machine and user name; MD5 gives 16 bytes, shown as 32
                // lowercase hex digits once the dashes are removed.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName));
                return BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
        }

        public void ipcheck(string key, string ip, string sysid, string avatar, string steamid, string name)
        {
            gonder("ipcheck.php", new NameValueCollection { { "apikey", key }, { "ip", ip }, { "sysid", sysid }, { "avatar", avatar }, { "steamid", steamid }, { "name", name } });
        }

        public void ipsil(string key, string ip)
        {
            gonder("ipsil.php", new NameValueCollection { { "apikey", key }, { "ip", ip } });
        }

        internal static string oku(string sayfa)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // WebClient throws on network or HTTP errors, and this passes them on to the
                // caller.
                return client.DownloadString(adres + sayfa);
            }
        }

        internal void gonder(string sayfa, NameValueCollection veri)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // The reply is only logged, not returned, so a caller cannot tell whether the
                    // backend accepted the post.
                    LogWrite(sayfa + " : " + Encoding.UTF8.GetString(client.UploadValues(adres + sayfa, veri)));
                }
            }
            catch (Exception ex)
            {
                LogWrite(sayfa + " gönderilemedi : " + ex.Message);
            }
        }

        public void Fivemkapat()
        {
            foreach (string isim in new[] { "FiveM", "FiveM_GTAProcess", "RedM" })
            {
                foreach (Process process in Process.GetProcessesByName(isim))
                {
                    try
                    {
                        // Killed one by one, so a process that cannot be killed is logged and the
                        // rest are still tried.
                        process.Kill();
                    }
                    catch (Exception ex)
                    {
                        LogWrite(isim + " kapatılamadı : " + ex.Message);
                    }
                }
            }
        }

        private static string steamPath()
        {
            // Null when Steam's registry key or value is absent, or when the value is not a
            // string.
            return Registry.GetValue(@"HKEY_CURRENT_USER\Software\Valve\Steam", "SteamPath", null) as string;
        }

        private static string steamOyunu(string oyun)
        {
            string steam = steamPath();
            // E.g. a SteamPath of C:/Steam gives C:/Steam\steamapps\common\Grand Theft Auto V for
            // the GTA check; a null Steam path passes null on to klasorBul.
            return steam == null ? null : Path.Combine(steam, "steamapps", "common", oyun);
        }

        public string steamFolderCheck()
        {
            return klasorBul(steamPath(), "steam.exe");
        }

        public string redemFolderCheck()
        {
            return klasorBul(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RedM"), "RedM.exe");
        }

        public string fivemFolderCheck()
        {
            return klasorBul(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FiveM"), "FiveM.exe");
        }

        public string rdr2FolderCheck()
        {
            return klasorBul(steamOyunu("Red Dead Redemption 2"), "RDR2.exe");
        }

        public string gtaFolderCheck()
        {
            return klasorBul(steamOyunu("Grand Theft Auto V"), "GTA5.exe");
        }

        private string klasorBul(string yer, string exe)
        {
            // A null location skips straight to the dialog.
            if (yer != null && File.Exists(Path.Combine(yer, exe)))
            {
                return yer;
            }
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = exe;
                // A choice counts only if the executable is in the chosen folder; Cancel or
                // another folder falls through to the log line and null.
                if (dialog.ShowDialog() == DialogResult.OK && File.Exists(Path.Combine(dialog.SelectedPath, exe)))
                {
                    return dialog.SelectedPath;
                }
            }
            LogWrite(exe + " bulunamadı.");
            return null;
        }
    }
}
