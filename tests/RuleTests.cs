/*
 * Checks single pieces of the launcher: the INI writer, the Steam login file, the folder prompt,
 * handling of bad keys and the draggable region. Tests that need the UI thread go through
 * Launcher, whose first use starts the shared form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CefGtaLauncher.Properties;
using CefSharp;
using Xunit;

namespace CefGtaLauncher.Tests
{
    // The rules and error paths that the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public void IniFile_sets_keys_in_their_section_and_keeps_the_other_lines()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[Oyun]\nA=1\n[game]\nupdatechannel=beta\nLanguage=tr\n");
            // Expected lines: sections match without case ([game] takes Game), and an existing key
            // is replaced under the new key's case. A new key goes at the end of its section, and
            // a missing section is appended at the end of the file.
            new IniFile(path).Write("SavedBuildNumber", "1491", "Game");
            new IniFile(path).Write("Updatechannel", "production", "Game");
            new IniFile(path).Write("Anahtar", "x", "Yeni");
            Assert.Equal(new[] { "[Oyun]", "A=1", "[game]", "Updatechannel=production", "Language=tr", "SavedBuildNumber=1491", "[Yeni]", "Anahtar=x" }, File.ReadAllLines(path));
        }

        [Fact]
        public void The_steam_id_is_the_most_recent_login_and_an_unknown_player_has_no_profile()
        {
            string steam = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(steam, "config"));
            string vdf = Path.Combine(steam, "config", "loginusers.vdf");
            // Both start at 1, which neither expected result has, so the asserts fail if the
            // lambda did not run.
            ulong recent = 1, none = 1;
            Launcher.Do(() =>
            {
                // steamloc is saved and put back so that later tests see the setting unchanged.
                string kept = Settings.Default.steamloc;
                Settings.Default.steamloc = steam;
                // The users' keys differ in case, and the expected 222 shows that the user whose
                // value is 1 is chosen.
                File.WriteAllText(vdf, "\"users\"\n{\n\t\"111\"\n\t{\n\t\t\"mostrecent\"\t\t\"0\"\n\t}\n\t\"222\"\n\t{\n\t\t\"MostRecent\"\t\t\"1\"\n\t}\n}\n");
                recent = new launcher.SteamBridge().GetSteamId();
                // With no user marked 1, GetSteamId gives 0.
                File.WriteAllText(vdf, "\"users\"\n{\n\t\"111\"\n\t{\n\t\t\"MostRecent\"\t\t\"0\"\n\t}\n}\n");
                none = new launcher.SteamBridge().GetSteamId();
                Settings.Default.steamloc = kept;
            });
            Assert.Equal(222UL, recent);
            Assert.Equal(0UL, none);
            Assert.Null(new launcher.steamdatas().steamdata("1"));
        }

        [Fact]
        public void A_folder_check_that_finds_nothing_asks_and_gives_null()
        {
            string found = "";
            try
            {
                // Cancel makes the timer dismiss the folder dialog; Answer is shared, so finally
                // resets it for later tests.
                Launcher.Answer = "Cancel";
                // Run on the UI thread, where the modal dialog's own message loop keeps the
                // answering timer ticking.
                found = Launcher.On(() => new launcher.Class1().gtaFolderCheck());
            }
            finally
            {
                Launcher.Answer = "OK";
            }
            Assert.Null(found);
            Assert.Contains(Launcher.Dialogs, d => d.StartsWith("Browse For Folder"));
        }

        [Fact]
        public void Unknown_keys_are_logged_not_thrown()
        {
            // ipcheck with an unknown key writes a log line instead of throwing, while datas lets
            // the WebException out.
            new launcher.Class1().ipcheck("YANLIS", "", "", "", "", "");
            Assert.Contains("ipcheck.php gönderilemedi", Launcher.Log);
            Assert.Throws<System.Net.WebException>(() => new launcher.getapidata().datas("YANLIS"));
            // changeLang returns this fixed text for a key it does not know.
            Assert.Equal("annon translate", Launcher.Call("changeLang", "yokboyleanahtar"));
        }

        [Fact]
        public void The_draggable_region_is_the_draggable_parts_less_the_others()
        {
            DragDropHandler handler = new DragDropHandler();
            // Draggable area is 0–100 by 0–30 less 80–100, so (10,10) is inside, (90,10) lies in
            // the removed strip and (10,50) is below both.
            handler.OnDraggableRegionsChanged(null, null, null, new List<DraggableRegion>
            {
                new DraggableRegion { X = 0, Y = 0, Width = 100, Height = 30, Draggable = true },
                new DraggableRegion { X = 80, Y = 0, Width = 20, Height = 30, Draggable = false },
            });
            Assert.True(handler.draggableRegion.IsVisible(new Point(10, 10)));
            Assert.False(handler.draggableRegion.IsVisible(new Point(90, 10)));
            Assert.False(handler.draggableRegion.IsVisible(new Point(10, 50)));
        }
    }
}
