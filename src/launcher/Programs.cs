/*
 * Starts Discord rich presence with the given texts and blocks up to 5 s until Discord reports
 * ready, which stores the user's ID in discord_id; after a timeout, discord_id keeps its earlier
 * value, empty at first.
 */
using System.Threading;
using DiscordRPC;

namespace launcher
{
    public class Programs
    {
        public string discord_id = "";
        private DiscordRpcClient client;

        public void BasicExample(string clientId, string details, string state)
        {
            ManualResetEvent hazir = new ManualResetEvent(false);
            client = new DiscordRpcClient(clientId);
            client.OnReady += (sender, e) =>
            {
                discord_id = e.User.ID.ToString();
                hazir.Set();
            };
            client.Initialize();
            client.SetPresence(new RichPresence { Details = details, State = state });
            hazir.WaitOne(5000);
        }
    }
}
