/*
 * The tests share one running form and check outcomes from outside: saved settings, the page text,
 * the launcher log, files under Launcher.RedM and Launcher.Home, and the backend's recorded state.
 * Because state carries over between tests, most begin with Launcher.Shown(), and the ones that
 * change the ipapi setting, loginusers.vdf or Launcher.Answer put them back before asserting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CefGtaLauncher.Properties;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CefGtaLauncher.Tests
{
    // One test a job of the launcher, through the Form1 that Launcher starts as Program does.
    public class JobTests
    {
        /// <summary>
        /// Checks the result of start-up: Steam running, the Steam, RedM and RDR2 folders saved,
        /// the player's name, IP and Discord ID read, the texts and hackArray loaded, server.json
        /// written, and both the ipcheck post and the player entry present on the backend.
        /// </summary>
        [Fact]
        public void Start_finds_the_games_reads_the_player_and_whitelists_him()
        {
            Form1 form = Launcher.Form;
            Assert.NotEmpty(Process.GetProcessesByName("steam"));
            Assert.Equal(Path.Combine(Launcher.Home, "Steam"), Settings.Default.steamloc);
            Assert.Equal(Launcher.RedM, Settings.Default.redmlokasyon);
            Assert.Equal(Path.Combine(Launcher.Home, "Steam", "steamapps", "common", "Red Dead Redemption 2"), Settings.Default.rdr2lokasyon);
            Assert.Equal("Oyuncu'Bir / Oyuncu'Bir", Settings.Default.steamname);
            Assert.Equal("127.0.0.1", form.IPAddress);
            Assert.Equal("112233445566778899", Launcher.Get<launcher.Programs>("pro").discord_id);
            Assert.Equal("Çıkış", Launcher.Call("changeLang", "exitMessageTitle"));
            Assert.Equal(new[] { "cheatengine", "injector" }, Launcher.Get<string[]>("hackArray"));
            Assert.Contains("ayarlar", File.ReadAllText(Path.Combine(Application.StartupPath, "server.json")));
            string backend = File.ReadAllText(Path.Combine(Launcher.Home, "backend.log"));
            // Only the start is matched: apikey then ip, the order in which ipcheck builds its
            // collection.
            Assert.Contains("ipcheck.php {\"apikey\": \"YOUR_API_KEY\", \"ip\": \"127.0.0.1\"", backend);
            Assert.Equal("112233445566778899", (string)Launcher.Backend()["players"]["76561198000000001"]["discordid"]);
            Assert.Contains("Launcher başlatıldı.", Launcher.Log);

            // The IP service down: tried again every 3 s, not to a stack overflow.
            string ipapi = Settings.Default.ipapi;
            // Set through the indexer because ipapi is application-scoped and has no setter; port
            // 1 on the local host makes the lookup fail.
            Settings.Default["ipapi"] = "http://127.0.0.1:1/ip";
            form.IPAddress = null;
            Launcher.Call("ipCheck");
            Settings.Default["ipapi"] = ipapi;
            Launcher.Until(() => form.IPAddress == "127.0.0.1");

            // Steam not logged in: the window answers while the launcher waits for the player.
            string vdf = Path.Combine(Settings.Default.steamloc, "config", "loginusers.vdf");
            string users = File.ReadAllText(vdf);
            // Every quoted "1" becomes "0", so no account is MostRecent and GetSteamId returns 0.
            File.WriteAllText(vdf, users.Replace("\"1\"", "\"0\""));
            Launcher.Set("mySteam", null);
            form.BeginInvoke((Action)(() => Launcher.Call("steamidcek")));
            // The empty call queued after steamidcek can run within 5 s only if steamidcek gives
            // the UI thread back while it waits for a Steam ID.
            bool answers = form.BeginInvoke((Action)(() => { })).AsyncWaitHandle.WaitOne(5000);
            File.WriteAllText(vdf, users);
            Assert.True(answers);
            Launcher.Until(() => Launcher.Get<JToken>("mySteam") != null);
        }

        /// <summary>
        /// A console message of 'kayitol' plus the RedM path goes to clikler; the click then sends
        /// 'gelenFivem' plus a connect address, which must start the executable once with that
        /// address, write the build number and channel into CitizenFX.ini, and hide the form.
        /// </summary>
        [Fact]
        public void Page_commands_connect_to_RedM_choose_the_Steam_folder_and_hide()
        {
            Launcher.Shown();
            File.Delete(Path.Combine(Launcher.RedM, "RedM.log"));
            Launcher.Call("clikler", null, new CefSharp.ConsoleMessageEventArgs { Message = "kayitol" + Path.Combine(Launcher.RedM, "RedM.exe") });
            Launcher.Click("gelenFivemfivem://connect/oyun.launcher.example:30120");
            Launcher.Until(() => File.Exists(Path.Combine(Launcher.RedM, "RedM.log")));
            Assert.Contains("fivem://connect/oyun.launcher.example:30120", Assert.Single(File.ReadAllLines(Path.Combine(Launcher.RedM, "RedM.log"))));
            string ini = File.ReadAllText(Path.Combine(Launcher.RedM, "RedM.app", "CitizenFX.ini"));
            Assert.Contains("SavedBuildNumber=1491", ini);
            Assert.Contains("Updatechannel=production", ini);
            Assert.False(Launcher.On(() => Launcher.Form.Visible));

            Launcher.Shown();
            Launcher.Click("foldersteam");
            // Page includes the scripts run on it, so this looks for the script that shows the
            // Steam folder.
            Assert.Contains("steamLock').innerText = 'Steam Konum : " + Path.Combine(Launcher.Home, "Steam"), Launcher.Page);
            Launcher.Click("gelenkapatlaunchergizle");
            Assert.False(Launcher.On(() => Launcher.Form.Visible));
            Launcher.Shown();
        }

        /// <summary>
        /// The Sponsor link shows the ad page first; the launcher page, recognised by 'Sunucuya
        /// bağlan', must then come back on its own.
        /// </summary>
        [Fact]
        public void An_ad_page_returns_to_the_launcher_after_five_seconds()
        {
            Launcher.Shown();
            Launcher.Click("Sponsor");
            Assert.Contains("Sponsorumuzun sayfası.", Launcher.Page);
            Launcher.Until(() => Launcher.Page.Contains("Sunucuya bağlan"), 10);
        }

        [Fact]
        public void A_loaded_page_gets_the_player_and_the_folders_and_the_server_data_is_reloaded()
        {
            Launcher.Shown();
            // Cleared so that only the reload after 'refresh' can set the server name checked
            // below.
            Launcher.Set("myJObject", null);
            Launcher.Click("refresh");
            string page = Launcher.Page;
            // The backslash is doubled for C#: the page gets 'Oyuncu\'Bir', the quote escaped by
            // setApiData.
            Assert.Contains("steamName').innerText = 'Oyuncu\\'Bir'", page);
            Assert.Contains("gtaLock').innerText = 'Oyun Konum : " + Launcher.RedM + "'", page);
            Assert.Equal("Vahşi Batı RP", (string)Launcher.Get<JToken>("myJObject")["sunucuadi"]);
            // A name of Ters, backslash, Eğik, newline, Çizgi must come out as 'Ters\\Eğik\nÇizgi'
            // in the script, escaped for a single-quoted JavaScript string.
            string script = new launcher.setApiData().datalarıgonder(new JObject { ["personaname"] = "Ters\\Eğik\nÇizgi", ["avatarfull"] = "" }, "1");
            Assert.Contains("steamName').innerText = 'Ters\\\\Eğik\\nÇizgi';", script);
        }

        [Fact]
        public void The_tray_shows_the_launcher_again_and_its_menu_connects()
        {
            Launcher.Shown();
            // After gosterGizle(false), a left double click on the tray icon must make the form
            // visible again.
            Launcher.Call("gosterGizle", false);
            Launcher.Call("notifyIcon1_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.True(Launcher.On(() => Launcher.Form.Visible));
            Launcher.Shown();
            File.Delete(Path.Combine(Launcher.RedM, "RedM.log"));
            Launcher.Do(() => Launcher.Get<ToolStripMenuItem>("sunucuyaGirişYapToolStripMenuItem").PerformClick());
            Launcher.Do(() => Launcher.Get<ToolStripMenuItem>("testToolStripMenuItem").PerformClick());
            // Both menu items start the client, one line each; the log is searched with Contains,
            // so the two lines may come in either order.
            Launcher.Until(() => File.Exists(Path.Combine(Launcher.RedM, "RedM.log")) && File.ReadAllLines(Path.Combine(Launcher.RedM, "RedM.log")).Length == 2);
            string log = File.ReadAllText(Path.Combine(Launcher.RedM, "RedM.log"));
            Assert.Contains("fivem://connect/oyun.launcher.example:30120", log);
            Assert.Contains("fivem://connect/test.launcher.example", log);
            Launcher.Shown();
        }

        [Fact]
        public void Closing_asks_and_yes_takes_the_ip_off_the_whitelist()
        {
            Launcher.Shown();
            FormClosingEventArgs no = new FormClosingEventArgs(CloseReason.UserClosing, false);
            FormClosingEventArgs yes = new FormClosingEventArgs(CloseReason.UserClosing, false);
            try
            {
                Launcher.Answer = "No";
                Launcher.Call("Form1_FormClosing", null, no);
                Launcher.Answer = "Yes";
                Launcher.Call("Form1_FormClosing", null, yes);
            }
            finally
            {
                // Back to OK even on failure, so dialogs in later tests are not answered No or
                // Yes.
                Launcher.Answer = "OK";
            }
            Assert.True(no.Cancel);
            Assert.False(yes.Cancel);
            Assert.Contains(Launcher.Dialogs, d => d.StartsWith("Çıkış: Launcher kapatılsın mı?"));
            Assert.Null(Launcher.Backend()["whitelist"]["127.0.0.1"]);
        }

        [Fact]
        public void Every_minute_the_whitelist_is_refreshed()
        {
            Launcher.Shown();
            new launcher.Class1().ipsil("YOUR_API_KEY", "127.0.0.1");
            Assert.Null(Launcher.Backend()["whitelist"]["127.0.0.1"]);
            // Also when the server's data could not be had.
            Launcher.Set("myJObject", null);
            Launcher.Call("sysLoad");
            Launcher.Do(() => Launcher.Get<ToolStripMenuItem>("sunucuyaGirişYapToolStripMenuItem").PerformClick());
            // Setting sure to 59 lets a single tick stand for the minute in the test's name.
            Launcher.Set("sure", 59);
            Launcher.Call("timer1_Tick", null, EventArgs.Empty);
            Assert.Equal("76561198000000001", (string)Launcher.Backend()["whitelist"]["127.0.0.1"]["steamid"]);
            Launcher.Click("refresh");
        }

        [Fact]
        public void The_reload_button_reloads_downloads_are_saved_and_the_server_icon_is_shown()
        {
            Launcher.Shown();
            // ChromiumWebBrowser here adds each run script as a label and clears its labels on
            // every page load, so the marker disappears only after a reload.
            Launcher.Do(() => Launcher.Browser.ExecuteJavaScriptAsync("isaret"));
            Launcher.Do(() => Launcher.Get<Button>("button1").PerformClick());
            Assert.DoesNotContain("isaret", Launcher.Page);
            Launcher.Click("Kurallar (indir)");
            // Saved into Downloads under the name from the link's Content-Disposition, then logged
            // by downloadHandlers as the full path followed by ' indirildi.'.
            Assert.Equal("Sunucu kuralları: saygılı olun.\n", File.ReadAllText(Path.Combine(Application.StartupPath, "Downloads", "dosya.txt")));
            Assert.Contains("dosya.txt indirildi.", Launcher.Log);
            Assert.NotNull(Launcher.Get<PictureBox>("icon").Image);
            Assert.DoesNotContain("Sunucu ikonu yüklenemedi!", Launcher.Log);
        }
    }
}
