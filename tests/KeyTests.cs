/*
 * Writes a server.json whose apikey is not the one the launcher accepts, starts the form, and
 * checks that the log records the refusal, an error dialog was recorded, and the file still holds
 * the written key. The finally block rewrites the file so later runs do not start from the refused
 * key.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CefGtaLauncher.Tests
{
    // Run in a process of its own by test.sh: the refused launcher ends the application.
    public class KeyTests
    {
        [Fact]
        public void A_server_json_with_another_key_is_refused()
        {
            string json = Path.Combine(Application.StartupPath, "server.json");
            File.WriteAllText(json, "{\"apikey\": \"ESKI_ANAHTAR\"}");
            try
            {
                // Start is used rather than Form, so there is no wait for the connect page that
                // Form's getter would make.
                Launcher.Start();
                Launcher.Until(() => Launcher.Log.Contains("Launcher sistemi artık desteklenmemektedir."), 30);
                Assert.Contains(Launcher.Dialogs, d => d.Contains("Bir hata ile karşılaşıldı."));
                Assert.Contains("ESKI_ANAHTAR", File.ReadAllText(json));
            }
            finally
            {
                File.WriteAllText(json, "{\"apikey\": \"YOUR_API_KEY\"}");
            }
        }
    }
}
