/*
 * Runs a borderless launcher window that hosts a Chromium page and connects it to local game,
 * Steam, Discord and TeamSpeak processes. Form1_Load finds Steam, refreshes server.json, reads the
 * server key and language table, creates the browser through Tarayici, then waits on the Discord
 * thread, the public IP lookup and the Steam profile before it fetches server data into myJObject.
 * The page drives the launcher by writing keyword messages to its console, which clikler
 * dispatches. Address changes mark pages as ads, and timer1 counts these to reload the launcher
 * URL. Each finished page load refreshes server data, pushes game paths into the page and reloads
 * the icon and background images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using System.Net;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using System.Linq;
using Microsoft.Win32;
using File = System.IO.File;
using System.Security.Cryptography;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Security.Principal;

namespace CefGtaLauncher
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Replaced whenever Tarayici runs, and disposed by gosterGizle(false), button2 and the
        /// tray double-click, so any handler that reads it after a dispose works on a disposed
        /// control.
        /// </summary>
        private ChromiumWebBrowser browser;
        private string version;
        private string sysid;
        private string launchername;
        private string steamhex;
        private string serverip;
        /// <summary>
        /// Process names from the server's hacks value, with ".exe" removed, filled by sysLoad;
        /// stays null until the server data loads.
        /// </summary>
        private string[] hackArray;
        public string IPAddress;
        /// <summary>
        /// True while the browser shows an address that adrescontroller does not recognise; timer1
        /// counts its ticks in reklamsure and reloads the launcher page after 5.
        /// </summary>
        private bool reklamsayfasi;
        private bool cmdkill;
        private Icon sunucuIkonu;

        /// <summary>
        /// myJObject holds the server data from getapi.datas, mySteam the Steam profile from
        /// steamdatas.steamdata, and langToken the chosen language array; sure, prosure and
        /// reklamsure are tick counters for timer1 and timer2.
        /// </summary>
        private JToken myJObject, mySteam, langToken; int sure = 0, prosure = 0, reklamsure = 0;
        private string lang = "";
        public string steamid = "";
        /// <summary>
        /// Set just before fivemyok exits so Form1_FormClosing returns without asking for
        /// confirmation.
        /// </summary>
        private bool fivemPtrue = false;
        private readonly launcher.Class1 cal = new launcher.Class1();
        private readonly launcher.Programs pro = new launcher.Programs();
        private readonly launcher.SteamBridge st = new launcher.SteamBridge();
        private readonly launcher.getapidata getapi = new launcher.getapidata();
        private readonly launcher.steamdatas steamdatas = new launcher.steamdatas();
        private readonly launcher.setApiData dataGonder = new launcher.setApiData();
        #region Drag Form

        /// <summary>
        /// Standard Win32 mouse message codes; only WM_LBUTTONDOWN is checked, in the message loop
        /// set up by ChromeBrowser_IsBrowserInitializedChanged.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_MOUSELEAVE = 0x02A3;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_LBUTTONUP = 0x202;

        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION tells Windows the button went down on a title
        /// bar, so it starts its own window drag on this borderless form.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Starts a title-bar drag of the form; it is called from the Chromium widget's message
        /// interceptor, so when called off the UI thread it re-invokes itself on the form's thread
        /// before using Handle.
        /// </summary>
        public void SendHandleMessage()
        {
            if (InvokeRequired)
            {
                Invoke(new SendHandleMessageDelegate(SendHandleMessage));
                return;
            }

            SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }
        public delegate void SendHandleMessageDelegate();
        #endregion

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once a second (timer2 interval is 1000 ms) and resets prosure on every fifth tick.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            prosure++;
            if (prosure == 5)
            {
                try
                {
                    if (hackArray != null && hackArray.Count() > 0)
                    {

                    }
                }
                catch (Exception ex)
                {
                    cal.LogWrite("Hata kodu :6642157 /" + ex.Message);
                }
                prosure = 0;
            }
        }

        /// <summary>
        /// Looks up a translated string by key in the first element of langToken; a null langToken
        /// or a missing key throws, and the method logs it and returns "annon translate".
        /// </summary>
        private string changeLang(string langs)
        {
            try
            {
                return langToken[0][langs].ToString();
            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu 55648 : " + ex.Message);
            }
            return "annon translate";
        }

        /// <summary>
        /// Passes serverip and IPAddress to cal.ipsil, shows the translated notice, sets fivemPtrue
        /// so the closing prompt is skipped, then exits the application; any failure is only
        /// logged, and the launcher keeps running.
        /// </summary>
        private void fivemyok()
        {
            try
            {
                cal.ipsil(serverip, IPAddress);
                MessageBox.Show(changeLang("fivemCheckMessage"), changeLang("fivemCheckMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                fivemPtrue = true;
                Application.Exit();
            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu :2211475 /" + ex.Message);
            }
        }

        /// <summary>
        /// Calls fivemyok when no FiveM_GTAProcess is running (processes[0] then throws on the
        /// empty array and the catch handles it) or when the first such process has an empty main
        /// window title.
        /// </summary>
        private void fivemPcheck()
        {
            Process[] processes = Process.GetProcessesByName("FiveM_GTAProcess");
            try
            {
                if (processes[0].MainWindowTitle == "")
                {
                    fivemyok();
                }
            }
            catch (Exception ex)
            {
                fivemyok();
            }
        }
        /// <summary>
        /// timer1 ticks once a second; sure reaches 60 about once a minute, and reklamsure counts
        /// ad-page seconds.
        /// </summary>
        private async void timer1_Tick(object sender, EventArgs e)
        {
            sure++;
            if (sure == 60)
            {
                // Example: fivemlokasyon and gtalokasyon blank but steamloc set makes the first
                // part true, so the check runs only if server data has loaded and its fivemchecker
                // value is the string "true".
                if ((!(string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.fivemlokasyon) && string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.gtalokasyon)) || !string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.steamloc)) && myJObject != null && SitedenDataCek("fivemchecker") == "true")
                {
                    fivemPcheck();
                }
                sure = 0;
                // With no Steam profile by the one-minute mark the form closes; otherwise the same
                // identity values sent at startup go to cal.ipcheck again.
                if (mySteam == null)
                {
                    Close();
                }
                else
                {
                    cal.ipcheck(serverip, IPAddress, sysid, mySteam["avatarfull"].ToString(), steamid, mySteam["personaname"].ToString());
                }
            }
            // Overrides the page title that browsertitle set while an unrecognised page is shown.
            if (reklamsayfasi)
            {
                Text = changeLang("adsFroward");
                reklamsure++;
            }
            // Sits outside the reklamsayfasi check, but reklamsure only grows while that flag is
            // true, so this fires after 5 ad seconds and resets both values before reloading.
            if (reklamsure == 5)
            {
                reklamsayfasi = false;
                reklamsure = 0;
                // Launcher URL built as launcherUri + server key + version, sysid and the hex
                // Steam id; the same string is built in several handlers, so a change to the query
                // has to be made in each.
                browser.Load(launcher.Class1.launcherUri + serverip + "&version=" + version + "&sysid=" + sysid + "&steamid=" + steamhex + "");
                while (browser.IsLoading)
                {
                    await Task.Delay(1000);
                }
            }
        }

        private void timerkonums_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// true shows the window and builds a fresh browser, since hiding disposes the old one;
        /// false shows a tray balloon, disposes the browser and hides the form.
        /// </summary>
        public void gosterGizle(bool durum)
        {
            if (durum)
            {
                base.Show();
                ShowInTaskbar = true;
                Tarayici(serverip);
            }
            else
            {
                notifyIcon1.ShowBalloonTip(100, changeLang("hiddennotifytitle"), changeLang("hiddennotify"), toolTip1.ToolTipIcon);

                #region browse dispose
                try
                {
                    browser.Dispose();
                    Hide();
                }
                catch (Exception ex)
                {
                    cal.LogWrite("Hata kodu :41258745 /" + ex.Message);
                }
                #endregion

            }
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Asks for confirmation only when a Steam profile and a Discord id are present; otherwise
        /// closing goes ahead unprompted.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (fivemPtrue)
            {
                return;
            }
            if (mySteam == null || pro.discord_id == "")
            {
                return;
            }
            // Stays None if the message box throws, which falls into the else branch and cancels
            // the close.
            DialogResult cevap = DialogResult.None;
            try
            {
                cevap = MessageBox.Show(changeLang("exitMessage"), changeLang("exitMessageTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu :9969964 /" + ex.Message);
            }
            // On Yes the server registration for this IP is removed and cal.Fivemkapat runs before
            // the form closes; Form1_FormClosed calls Fivemkapat again afterwards.
            if (cevap == DialogResult.Yes)
            {
                cal.ipsil(serverip, IPAddress);
                cal.Fivemkapat();
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            cal.Fivemkapat();
        }

        /// <summary>
        /// Configures Cef with GPU off, logging off, "tr" as the accept language and windowless
        /// rendering, then creates the browser on the launcher URL for key, docks it into webPanel
        /// and attaches every browser event handler and custom handler.
        /// </summary>
        public void Tarayici(string key)
        {
            CefSharp.WinForms.CefSettings ayarlar = new CefSharp.WinForms.CefSettings();
            ayarlar.LogSeverity = LogSeverity.Disable;
            ayarlar.AcceptLanguageList = "tr";
            ayarlar.CefCommandLineArgs.Add("disable-gpu");
            ayarlar.CefCommandLineArgs.Add("disable-gpu-vsync");
            ayarlar.SetOffScreenRenderingBestPerformanceArgs();
            ayarlar.WindowlessRenderingEnabled = true;
            // An exception from Cef.Initialize is only logged, and the method still goes on to
            // create the browser.
            try
            {
                CefSharp.Cef.Initialize(ayarlar);
            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu :9969964 /" + ex.Message);
            }
            // steamhex is null until steamidcek finishes, so the first page load carries an empty
            // steamid parameter; steamidcek later reloads with the real value.
            browser = new ChromiumWebBrowser(launcher.Class1.launcherUri + key + "&version=" + version + "&sysid=" + sysid + "&steamid=" + steamhex + "");
            browser.Dock = DockStyle.Fill;
            webPanel.Controls.Add(browser);
            browser.IsBrowserInitializedChanged += new EventHandler(ChromeBrowser_IsBrowserInitializedChanged);
            browser.LoadingStateChanged += RequestBrowser_LoadingStateChanged;
            browser.TitleChanged += new EventHandler<TitleChangedEventArgs>(browsertitle);
            browser.AddressChanged += new EventHandler<AddressChangedEventArgs>(adrescontroller);
            browser.ConsoleMessage += new EventHandler<ConsoleMessageEventArgs>(clikler);
            browser.FrameLoadEnd += new EventHandler<FrameLoadEndEventArgs>(Chrome_FrameLoadEnd);

            // Focus, download, context menu and drag behaviour come from separate handler classes;
            // DragHandler must be a DragDropHandler because the message loop casts it to read
            // draggableRegion.
            browser.FocusHandler = new FocusHandler();
            browser.DownloadHandler = new downloadHandlers();
            browser.MenuHandler = new MyCustomMenuHandler();
            // Drag-able Title Bar


            browser.DragHandler = new DragDropHandler();
        }

        /// <summary>
        /// Status 404 and 0 are left as they are, while 520 and 522 reload the launcher URL and
        /// wait in one-second steps until loading ends.
        /// </summary>
        private async void Chrome_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            if (e.HttpStatusCode == 404 || e.HttpStatusCode == 0)
            {

            }
            else if (e.HttpStatusCode == 520 || e.HttpStatusCode == 522)
            {
                browser.Load(launcher.Class1.launcherUri + serverip + "&version=" + version + "&sysid=" + sysid + "&steamid=" + steamhex + "");
                while (browser.IsLoading)
                {
                    await Task.Delay(1000);
                }
            }
        }

        /// <summary>
        /// Hooks the Chromium child window's messages once the browser is initialised, because
        /// mouse clicks land on that window and never reach the form.
        /// </summary>
        private void ChromeBrowser_IsBrowserInitializedChanged(object sender, EventArgs args)
        {
            ChromeWidgetMessageInterceptor.SetupLoop(browser, message =>
            {
                if (message.Msg == WM_LBUTTONDOWN)
                {
                    // For WM_LBUTTONDOWN, LParam packs the client x in its low 16 bits and y in
                    // its high 16 bits, which the Point(int) constructor unpacks.
                    Point clientCursorPos = new Point(message.LParam.ToInt32());

                    // Only clicks inside the region that the page marked draggable start a window
                    // drag; ReleaseCapture must run first so Windows can take over the mouse.
                    if (((DragDropHandler)browser.DragHandler).draggableRegion != null &&
                    ((DragDropHandler)browser.DragHandler).draggableRegion.IsVisible(clientCursorPos))
                    {
                        ReleaseCapture();
                        SendHandleMessage();
                    }
                }
            });
        }

        /// <summary>
        /// Treats page console messages as commands; each branch uses Contains, so order matters
        /// and the first keyword found wins, and any exception is logged.
        /// </summary>
        private async void clikler(object sender, ConsoleMessageEventArgs e)
        {
            try
            {
                if (e.Message.Contains("gelenface"))
                {
                    adresAc(e.Message.Replace("gelenface", ""), "http", "https");
                }
                else if (e.Message.Contains("geleninsta"))
                {
                    adresAc(e.Message.Replace("geleninsta", ""), "http", "https");
                }
                else if (e.Message.Contains("gelentwitter"))
                {
                    adresAc(e.Message.Replace("gelentwitter", ""), "http", "https");
                }
                else if (e.Message.Contains("gelendiscord"))
                {
                    adresAc(e.Message.Replace("gelendiscorddiscord://", ""), "http", "https");
                }
                else if (e.Message.Contains("gelenkapatlauncherkapat"))
                {
                    Application.Exit();
                }
                else if (e.Message.Contains("gelenkapatlaunchergizle"))
                {
                    gosterGizle(false);
                }
                else if (e.Message.Contains("gelents"))
                {
                    adresAc(e.Message.Replace("gelents", ""), "ts3server");
                }
                else if (e.Message.Contains("gelenFivem"))
                {
                    redMBaslat(e.Message.Replace("gelenFivemfivem://connect/", ""));
                }
                else if (e.Message.Contains("refresh"))
                {
                    browser.Load(launcher.Class1.launcherUri + serverip + "&version=" + version + "&sysid=" + sysid + "&steamid=" + steamhex + "");
                    while (browser.IsLoading)
                    {
                        await Task.Delay(1000);
                    }
                }
                else if (e.Message.Contains("folderfivem"))
                {
                    // Each folder command stores a detected path only when detection returns
                    // non-null; saving steamloc raises PropertyChanged, so bibakalim pushes the
                    // new paths to the page.
                    string fivemlokasyon = cal.fivemFolderCheck();
                    if (fivemlokasyon != null)
                    {
                        CefGtaLauncher.Properties.Settings.Default.fivemlokasyon = fivemlokasyon;
                        CefGtaLauncher.Properties.Settings.Default.Save();
                    }

                }
                else if (e.Message.Contains("foldergta"))
                {
                    string gtalokasyon = cal.gtaFolderCheck();
                    if (gtalokasyon != null)
                    {
                        CefGtaLauncher.Properties.Settings.Default.gtalokasyon = gtalokasyon;
                        CefGtaLauncher.Properties.Settings.Default.Save();
                    }
                }
                else if (e.Message.Contains("foldersteam"))
                {
                    string steamFolderCheck = cal.steamFolderCheck();
                    if (steamFolderCheck != null)
                    {
                        CefGtaLauncher.Properties.Settings.Default.steamloc = steamFolderCheck;
                        CefGtaLauncher.Properties.Settings.Default.Save();
                        // Steam is started from the newly chosen folder straight after saving.
                        Process.Start(CefGtaLauncher.Properties.Settings.Default.steamloc + "/steam.exe");
                    }

                }
                else if (e.Message.Contains("kayitol"))
                {
                    adresAc(e.Message.Replace("kayitol", ""), "http", "https");
                }

            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu 55448: " + ex.Message);
            }
        }

        private void adresAc(string adres, params string[] semalar)
        {
            Uri uri;
            if (Uri.TryCreate(adres, UriKind.Absolute, out uri) && semalar.Contains(uri.Scheme))
            {
                Process.Start(adres);
            }
        }

        /// <summary>
        /// Before launch, if RedM.app\CitizenFX.ini exists, writes the server's buildnumber and
        /// Updatechannel values with the section name Game; both reads throw if myJObject is null
        /// or lacks them.
        /// </summary>
        private void redMBaslat(string url)
        {
            if (File.Exists(CefGtaLauncher.Properties.Settings.Default.redmlokasyon + @"\RedM.app\CitizenFX.ini"))
            {
                IniFile ini = new IniFile(CefGtaLauncher.Properties.Settings.Default.redmlokasyon + @"\RedM.app\CitizenFX.ini");
                ini.Write("SavedBuildNumber", SitedenDataCek("buildnumber"), "Game");
                ini.Write("Updatechannel", SitedenDataCek("Updatechannel"), "Game");
            }
            // RedM.exe is probed with a forward slash and started with a backslash; Windows
            // accepts both separators.
            if (!File.Exists(CefGtaLauncher.Properties.Settings.Default.redmlokasyon + "/RedM.exe"))
            {
                MessageBox.Show("RedM dosya yolunu hatalı seçtiniz. Lütfen uygulamayı yeniden başlatın ve RedM dosya yolunu doğru seçin!");
            }
            else
            {
                string gidecek_yer = CefGtaLauncher.Properties.Settings.Default.redmlokasyon + @"\RedM.exe";
                string parametreler = "fivem://connect/" + url;
                Process.Start(gidecek_yer, parametreler);
                gosterGizle(false);
            }
        }

        /// <summary>
        /// Runs on every browser address change: protocol and external links are handed to the
        /// shell, and everything else decides whether the page counts as an ad page for timer1.
        /// </summary>
        private async void adrescontroller(object sender, AddressChangedEventArgs e)
        {
            if (e.Address.Contains("fivem://"))
            {

                Process.Start("fivem://connect/" + myJObject?["serverip"]?.ToString());
            }
            if (e.Address.Contains("saltmine"))
            {
                e.Browser.StopLoad();
                Process.Start(e.Address);
            }
            // Social sites are stopped, opened in the default browser, and the launcher page is
            // reloaded in their place.
            if (e.Address.Contains("facebook.com") || e.Address.Contains("instagram.com") || e.Address.Contains("twitter.com"))
            {
                e.Browser.StopLoad();
                Process.Start(e.Address);
                browser.Load(launcher.Class1.launcherUri + serverip + "&version=" + version + "&sysid=" + sysid + "&steamid=" + steamhex + "");
                while (browser.IsLoading)
                {
                    await Task.Delay(1000);
                }
            }
            else if (e.Address.Contains("oyunfragmanlari") || e.Address.Contains("launcher.example"))
            {
                // Addresses on the listed hosts are the launcher's own pages and stop the ad
                // countdown; any other address, including a saltmine address handled above, starts
                // it.
                reklamsayfasi = false;
            }
            else
            {
                reklamsayfasi = true;
            }
        }
        /// <summary>
        /// Mirrors the page title into the window title; timer1 overwrites it while an ad page is
        /// shown.
        /// </summary>
        private void browsertitle(object sender, TitleChangedEventArgs e)
        {
            Text = e.Title;
        }
        /// <summary>
        /// Clears every context menu item; RunContextMenu returning false leaves CefSharp's default
        /// handling, which has nothing to show for an empty model.
        /// </summary>
        public class MyCustomMenuHandler : IContextMenuHandler
        {
            // Overrides
            public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
            {
                model.Clear();
            }
            public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
            {
                return false;
            }
            public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
            {
            }
            public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
            {
                return false;
            }
        }

        private void webPanel_Click(object sender, EventArgs e)
        {

        }

        private void bgimage_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Startup order matters: Steam must run before its profile is read, server.json sets
        /// serverip and the language before any changeLang call, Tarayici creates the browser
        /// before the handlers that use it, and discord_id and IPAddress must be known before
        /// steamidcek saves them.
        /// </summary>
        private async void Form1_Load(object sender, EventArgs e)
        {
            // If Steam isn't running, a missing steam.exe triggers folder detection, Steam is
            // started, and the method then polls every 3 seconds until a process named steam
            // appears.
            Process[] proc = Process.GetProcessesByName("steam");
            if (proc.Length == 0)
            {
                if (!File.Exists(CefGtaLauncher.Properties.Settings.Default.steamloc + "/steam.exe"))
                {
                    CefGtaLauncher.Properties.Settings.Default.steamloc = cal.steamFolderCheck();
                    CefGtaLauncher.Properties.Settings.Default.Save();
                }
                Process.Start(CefGtaLauncher.Properties.Settings.Default.steamloc + "/steam.exe");
                cal.LogWrite(CefGtaLauncher.Properties.Settings.Default.steamloc + "/steam.exe başlatıldı");
                while (proc.Length == 0)
                {
                    await Task.Delay(3000);
                    proc = Process.GetProcessesByName("steam");
                    cal.LogWrite("Steam kapalı açılması bekleniyor...");
                }

            }
            cal.LogWrite("Launcher başlatıldı.");

            notifyIcon1.Visible = true;
            notifyIcon1.Icon = this.Icon;
            string api = "";
            string yol;
            try
            {
                // First read of the local server.json only needs apikey, which selects the remote
                // cache path of the server file.
                using (StreamReader r = new StreamReader(Application.StartupPath + "\\server.json"))
                {
                    string json = r.ReadToEnd();
                    JToken jt = JToken.Parse(json);
                    api = jt["apikey"].ToString();
                    yol = "http://launcher.example/sistemler/launchersystem/launcher/cache/" + jt["apikey"].ToString() + "/server.json";
                }
                // Any apikey other than the compared literal shows an error naming the day's log
                // folder, logs a message and exits.
                if (api != "YOUR_API_KEY")
                {
                    MessageBox.Show("Bir hata ile karşılaşıldı. Hata günlüğüne kayıt edildi." + Application.StartupPath + "/Logs/" + DateTime.Now.ToString("yyyy-MM-dd").Replace(".", ""));
                    cal.LogWrite("Launcher sistemi artık desteklenmemektedir. İletişim için : https://dc.launcher.example/");
                    Application.Exit();
                }
                else
                {
                    DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
                    string getinenyer = di.Parent.FullName;

                    getinenyer = getinenyer.Replace(@"\", "/");
                    WebClient webClient = new WebClient();
                    webClient.Headers.Add("user-agent", "Anything");
                    // Downloads the remote server.json into the parent folder and then into the
                    // startup folder; the client runs one download at a time, so each is awaited
                    // by polling IsBusy every second before the next starts.
                    webClient.DownloadFileAsync(new Uri(yol), getinenyer + @"\server.json");
                    while (webClient.IsBusy) await Task.Delay(1000);
                    webClient.DownloadFileAsync(new Uri(yol), Application.StartupPath + @"\server.json");
                    while (webClient.IsBusy) await Task.Delay(1000);
                    webClient.Dispose();

                }
            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu 5521648 : " + ex.Message);
            }

            try
            {
                // Second read uses the refreshed file: ayarlar[0] holds the server key and
                // language, and elements 1 to 4 hold the tr, en, fr and vn tables; any other
                // language leaves langToken null, so changeLang returns its fallback.
                using (StreamReader r = new StreamReader(Application.StartupPath + "\\server.json"))
                {
                    string json = r.ReadToEnd();
                    JToken jt = JToken.Parse(json);
                    serverip = jt["ayarlar"][0]["apikey"].ToString();
                    lang = jt["ayarlar"][0]["lang"].ToString();
                    if (lang.ToLower() == "tr")
                    {
                        langToken = jt["ayarlar"][1]["langtr"];
                    }
                    else if (lang.ToLower() == "en")
                    {
                        langToken = jt["ayarlar"][2]["langen"];
                    }
                    else if (lang.ToLower() == "fr")
                    {
                        langToken = jt["ayarlar"][3]["langfr"];
                    }
                    else if (lang.ToLower() == "vn")
                    {
                        langToken = jt["ayarlar"][4]["langvn"];
                    }


                }
            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu 556123448 : " + ex.Message);
                // Parsing failures fall back to a fixed server key so that the browser URL can
                // still be built.
                serverip = "YOUR_SERVER_API_KEY";
            }
            try
            {
                // Runs before bibakalim is attached, so the steamloc changes made inside it do not
                // push paths to the page.
                SistemCheckForRedM();

            }
            catch (Exception ex)
            {
                cal.LogWrite("Hata kodu :2552148 /" + ex.Message);
                MessageBox.Show("kontrol sırasında bir hata oluştu. Launcher kendisini tamir etmeyi deneyecek.");
            }
            // Alpha values let the dark overlay tint the buttons partly.
            button1.BackColor = System.Drawing.Color.FromArgb(150, 0, 0, 0);

            button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(160, 0, 0, 0);
            button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 50, 0, 0);

            Properties.Settings.Default.PropertyChanged += bibakalim;
            // sysid and version are set before Tarayici because the launcher URL includes both.
            sysid = cal.getsysid();
            CheckForIllegalCrossThreadCalls = false;
            Assembly assembly = Assembly.GetExecutingAssembly();
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            version = fvi.FileVersion;
            launchername = fvi.FileName.Replace(AppDomain.CurrentDomain.BaseDirectory, "");
            Tarayici(serverip);
            // The Discord call runs on a background thread, but Join blocks the UI thread until it
            // returns, so pro.discord_id is ready for the closing prompt and steamidcek.
            Thread thread = new Thread(() => pro.BasicExample("YOUR_DISCORD_APP_ID", "", ""));
            thread.IsBackground = true;
            thread.Start();
            thread.Join();

            // IP lookup comes first because steamidcek passes IPAddress to cal.ipcheck and
            // steamdatas.savedatas.
            await ipCheck();
            await steamidcek();
            try
            {
                // A failure is only logged and myJObject stays null, which makes sysLoad return
                // straight away and the menu items do nothing.
                myJObject = getapi.datas(serverip);
            }
            catch (Exception ex)
            {

                cal.LogWrite("Veriler alınamadı hata kodu :9969964 /" + ex.Message);
            }
            sysLoad();
            cal.Fivemkapat();
        }

        /// <summary>
        /// For the RedM, RDR2 and Steam paths, a null setting triggers detection, and a set path
        /// whose exe is missing is replaced by detection; all three are saved together at the end.
        /// </summary>
        private void SistemCheckForRedM()
        {
            if (CefGtaLauncher.Properties.Settings.Default.redmlokasyon != null)
            {
                if (!File.Exists(CefGtaLauncher.Properties.Settings.Default.redmlokasyon + "\\RedM.exe"))
                {
                    // redmlokasyon and steamloc are cleared before detection so the stored value
                    // is null even if detection throws; rdr2lokasyon is replaced without clearing.
                    CefGtaLauncher.Properties.Settings.Default.redmlokasyon = null;
                    CefGtaLauncher.Properties.Settings.Default.redmlokasyon = cal.redemFolderCheck();
                }
            }
            else
            {
                CefGtaLauncher.Properties.Settings.Default.redmlokasyon = cal.redemFolderCheck();
            }

            cal.LogWrite("rdr2 lokasyon : " + CefGtaLauncher.Properties.Settings.Default.rdr2lokasyon);
            if (CefGtaLauncher.Properties.Settings.Default.rdr2lokasyon != null)
            {
                if (!File.Exists(CefGtaLauncher.Properties.Settings.Default.rdr2lokasyon + "\\RDR2.exe"))
                {
                    CefGtaLauncher.Properties.Settings.Default.rdr2lokasyon = cal.rdr2FolderCheck();

                }
            }
            else
            {
                CefGtaLauncher.Properties.Settings.Default.rdr2lokasyon = cal.rdr2FolderCheck();
            }

            if (CefGtaLauncher.Properties.Settings.Default.steamloc != null)
            {
                if (!File.Exists(CefGtaLauncher.Properties.Settings.Default.steamloc + "\\steam.exe"))
                {
                    CefGtaLauncher.Properties.Settings.Default.steamloc = null;
                    CefGtaLauncher.Properties.Settings.Default.steamloc = cal.steamFolderCheck();
                }
            }
            else
            {
                CefGtaLauncher.Properties.Settings.Default.steamloc = cal.steamFolderCheck();
            }
            CefGtaLauncher.Properties.Settings.Default.Save();
            cal.LogWrite("Dosya yolları güncellendi");
        }
        /// <summary>
        /// Reads the public IP as plain text from the ipapi setting URL; on any failure it logs,
        /// waits 3 seconds and calls itself again, so it only completes once a lookup succeeds.
        /// </summary>
        private async Task ipCheck()
        {
            try
            {

                using (var client = new WebClient())
                {
                    IPAddress = client.DownloadString(CefGtaLauncher.Properties.Settings.Default.ipapi);
                    cal.LogWrite("Ip bilgisi alındı - " + IPAddress);
                }
            }
            catch (Exception ex)
            {
                cal.LogWrite("Ip bilgisi alınamadı tekrar deneniyor...");
                await Task.Delay(3000);
                await ipCheck();
            }
        }
        /// <summary>
        /// Returns without doing anything unless the RedM, Steam and RDR2 paths are all non-blank,
        /// then runs in the page the script from dataGonder plus three innerText assignments that
        /// show those paths.
        /// </summary>
        private void datalarıgonder()
        {
            if (string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.redmlokasyon) || string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.steamloc) || string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.rdr2lokasyon))
            {
                return;
            }
            var cevap = dataGonder.datalarıgonder(mySteam, steamid);
            // Backslashes become slashes and single quotes are escaped so the path fits inside the
            // single-quoted JavaScript string; example: C:\Games\O'Neil becomes C:/Games/O\'Neil.
            cevap = cevap + "document.getElementById('gtaLock').innerText = 'Oyun Konum : " + CefGtaLauncher.Properties.Settings.Default.redmlokasyon.Replace(@"\", "/").Replace("'", "\\'") + "';";
            cevap = cevap + "document.getElementById('steamLock').innerText = 'Steam Konum : " + CefGtaLauncher.Properties.Settings.Default.steamloc.Replace(@"\", "/").Replace("'", "\\'") + "';";
            cevap = cevap + "document.getElementById('FiveMLock').innerText = 'Oyun Dosya Konum : " + CefGtaLauncher.Properties.Settings.Default.rdr2lokasyon.Replace(@"\", "/").Replace("'", "\\'") + "';";
            browser.GetMainFrame().ExecuteJavaScriptAsync(cevap, "about:blank", 1);
        }

        /// <summary>
        /// Settings change handler attached in Form1_Load; only the steamloc, fivemlokasyon and
        /// gtalokasyon names push paths to the page.
        /// </summary>
        private void bibakalim(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "steamloc" || e.PropertyName == "fivemlokasyon" || e.PropertyName == "gtalokasyon")
            {
                if (SitedenDataCek("customlauncher") != "true")
                {
                    datalarıgonder();
                }
                datalarıgonder();
            }
        }

        /// <summary>
        /// Throws if myJObject is null or has no value for id, since ToString is then called on
        /// null; callers check myJObject first or catch.
        /// </summary>
        private string SitedenDataCek(string id)
        {
            return myJObject[id].ToString();
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {


        }

        private void launcherıKapatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Connects RedM to the server address from the server data; with no data loaded the click
        /// does nothing.
        /// </summary>
        private void sunucuyaGirişYapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (myJObject == null)
            {
                return;
            }
            redMBaslat(SitedenDataCek("serverip"));
        }

        /// <summary>
        /// Same as the entry above but with a fixed host.
        /// </summary>
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (myJObject == null)
            {
                return;
            }
            redMBaslat("test.launcher.example");
        }
        /// <summary>
        /// Applies server data to the window: the title from sunucuadi, the icon and background
        /// image URLs, and the hacks list; it returns at once when no data has loaded, and each
        /// group's failure is logged separately.
        /// </summary>
        private void sysLoad()
        {
            if (myJObject == null)
            {
                return;
            }
            this.Text = SitedenDataCek("sunucuadi");
            try
            {
                string ikon = SitedenDataCek("launchericon");
                string bgimg = SitedenDataCek("backgroundimage");

                // Setting ImageLocation starts an asynchronous load, so the window icon only
                // changes later, in icon_LoadCompleted.
                icondeis(ikon, icon);
                icondeis(bgimg, bgimage);

            }
            catch (Exception ex) { cal.LogWrite("Sistem yüklenemedi. Tekrar deneniyor..."); }

            try
            {
                string lversion = SitedenDataCek("lversion");
                string dllversion = SitedenDataCek("dllversion");
            }
            catch (Exception ex)
            {
                cal.LogWrite("Sürüm kontrol edilemedi. Tekrar deneniyor...");
            }

            try
            {
                // Example: "a.exe,b.exe" becomes "a,b" and then {"a","b"}; an empty hacks value
                // leaves hackArray as it was.
                string hackList = SitedenDataCek("hacks");
                string hackEdit = hackList.Replace(".exe", "");
                if (hackEdit != "")
                {
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(hackEdit))
                        {
                        }
                        hackArray = hackEdit.Split(',');
                    }
                    catch (Exception ex)
                    {
                        cal.LogWrite("Hile kontrol sistemi güncellenemedi.");
                    }
                }
            }
            catch (Exception ex)
            {
                cal.LogWrite("Sunucu hile kontrol verileri yüklenemedi");
            }
        }
        /// <summary>
        /// Disposes the browser without hiding the window, leaving webPanel empty until something
        /// builds a new browser.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            browser.Dispose();
        }
        /// <summary>
        /// Reloads the launcher URL with the current identity values and waits in one-second steps
        /// until loading ends.
        /// </summary>
        private async void button1_Click(object sender, EventArgs e)
        {
            browser.Load(launcher.Class1.launcherUri + serverip + "&version=" + version + "&sysid=" + sysid + "&steamid=" + steamhex + "");
            while (browser.IsLoading)
            {
                await Task.Delay(1000);
            }
        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// While the browser is idle, a double-click restores the window and builds a new browser
        /// through gosterGizle; while it is still loading, the browser is disposed instead.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (browser.IsLoading == false)
            {
                gosterGizle(true);
            }
            else
            {
                browser.Dispose();
            }
        }
        private void button2_MouseHover(object sender, EventArgs e)
        {
            button2.ForeColor = Color.White;
        }

        private void panel1_MouseHover(object sender, EventArgs e)
        {
        }

        private void button2_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void button2_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the script returned by dataGonder for the server data in the page and copies the
        /// window title to the tray tooltip; any exception is ignored.
        /// </summary>
        private void datalariwordpressegonder()
        {
            try
            {
                string durum = dataGonder.datalariwordpressegonder(myJObject);
                browser.GetMainFrame().ExecuteJavaScriptAsync(durum, "about:blank", 1);
                notifyIcon1.Text = Text;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Runs after each page load: it pushes local paths, fetches fresh server data, opens the
        /// server's ts3server link when no ts3client_win64 process exists, and reapplies sysLoad.
        /// </summary>
        private void RequestBrowser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            if (!e.IsLoading)
            {
                try
                {
                    datalarıgonder();

                }
                catch (Exception ex)
                {
                    cal.LogWrite("Hata kodu 765648: " + ex.Message);
                }
                try
                {
                    // myJObject is replaced on every finished load, so timer1 and the menu items
                    // always read the latest fetch.
                    myJObject = getapi.datas(serverip);
                    Process[] ts3 = Process.GetProcessesByName("ts3client_win64");
                    if (ts3.Length == 0)
                    {

                        string ts = "ts3server://" + myJObject["ts"].ToString();
                        Process.Start(ts);
                    }

                    sysLoad();
                }
                catch (Exception ex)
                {
                    cal.LogWrite("Sunucu verileri yenilenemedi : " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Does nothing when steamloc is null; otherwise it waits for a Steam profile, stores
        /// identity settings, reloads the page with the hex id and reports to the server, and then
        /// needs a Discord id or exits.
        /// </summary>
        private async Task steamidcek()
        {
            if (CefGtaLauncher.Properties.Settings.Default.steamloc == null)
            {
                return;
            }

            try
            {
                label1.Text = "Steam Bilgileri Alınıyor...";

                // Polls every 3 seconds with no limit: a Steam id is used only when it is longer
                // than 5 characters, and the loop ends only once steamdatas.steamdata returns a
                // profile.
                while (mySteam == null)
                {
                    using (var steam = new launcher.SteamBridge())
                    {
                        steamid = steam.GetSteamId().ToString().Trim();
                    }
                    if (steamid.Length > 5)
                    {
                        mySteam = steamdatas.steamdata(steamid);
                    }
                    if (mySteam == null)
                    {
                        await Task.Delay(3000);
                    }
                }
                label1.Visible = false;
                // The decimal Steam id is formatted as lowercase hex for the URL; example: 255
                // becomes "ff", and a non-numeric id throws into the catch below.
                long num = long.Parse(steamid);
                string realname = "";
                steamhex = num.ToString("x");
                CefGtaLauncher.Properties.Settings.Default.txtsteamid = steamid;
                CefGtaLauncher.Properties.Settings.Default.steamimage = mySteam["avatarfull"].ToString();
                // A profile without realname gets personaname copied in, so the stored name
                // becomes "personaname / personaname".
                try
                {
                    realname = mySteam["realname"].ToString();
                    cal.LogWrite("Steam gerçek ad bilgisi çekildi.");
                }
                catch (Exception e)
                {
                    mySteam["realname"] = mySteam["personaname"];
                    cal.LogWrite("Steam gerçek ad bilgisi yok.");
                }

                CefGtaLauncher.Properties.Settings.Default.steamname = mySteam["personaname"].ToString() + " / " + mySteam["realname"]?.ToString();
                CefGtaLauncher.Properties.Settings.Default.Save();
                // An empty avatar skips the page reload and the server report; the Discord check
                // below runs either way.
                if (CefGtaLauncher.Properties.Settings.Default.steamimage == "")
                {

                    cal.LogWrite("steam image not found");
                }
                else
                {
                    browser.Load(launcher.Class1.launcherUri + serverip + "&version=" + version + "&sysid=" + sysid + "&steamid=" + steamhex + "");
                    while (browser.IsLoading)
                    {
                        await Task.Delay(1000);
                    }
                    cal.ipcheck(serverip, IPAddress, sysid, mySteam["avatarfull"].ToString(), steamid, mySteam["personaname"].ToString());
                    datalarıgonder();
                }
                // With a Discord id the profile, IP and ids go to steamdatas.savedatas; without
                // one the user is told to start Discord and the application exits.
                if (pro.discord_id != "")
                {
                    steamdatas.savedatas(mySteam, IPAddress, steamid, serverip, pro.discord_id);
                }
                else
                {
                    MessageBox.Show("Discord bilgisi çekilmedi lütfen önce discord'u başlatın!");
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                // Any failure clears the stored Steam id, image and name so that stale identity
                // isn't kept between runs.
                cal.LogWrite("Hata kodu 895648 : " + ex.Message);
                CefGtaLauncher.Properties.Settings.Default.txtsteamid = "";
                CefGtaLauncher.Properties.Settings.Default.steamimage = "";
                CefGtaLauncher.Properties.Settings.Default.steamname = "";
                CefGtaLauncher.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// If any of the four game or Steam paths is blank it shows the search notice and starts
        /// timerkonums; otherwise it only sets cmdkill.
        /// </summary>
        private void Sistemcheck()
        {
            if (string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.redmlokasyon) || string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.fivemlokasyon) || string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.gtalokasyon) || string.IsNullOrWhiteSpace(CefGtaLauncher.Properties.Settings.Default.steamloc))
            {
                notifyIcon1.ShowBalloonTip(100, changeLang("searchFilesTitleNotify"), changeLang("searchFilesNotify"), toolTip1.ToolTipIcon);
                try
                {
                }
                catch (Exception ex) { }

                timerkonums.Start();
            }
            else
            {
                cmdkill = true;
            }
        }

        /// <summary>
        /// Leading and trailing spaces are trimmed because the URL comes straight from the server
        /// data.
        /// </summary>
        private void icondeis(string ikonlink, PictureBox pic)
        {
            pic.ImageLocation = ikonlink.Trim();

        }

        /// <summary>
        /// Turns the downloaded icon image into a window and tray icon, swapping in the new Icon
        /// before disposing the old one so neither control holds a disposed icon; failures, such as
        /// a non-bitmap image, are logged.
        /// </summary>
        private void icon_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                Bitmap bmp = (Bitmap)icon.Image;
                IntPtr Hicon = bmp.GetHicon();
                Icon eski = sunucuIkonu;
                sunucuIkonu = Icon.FromHandle(Hicon);
                this.Icon = sunucuIkonu;
                notifyIcon1.Icon = sunucuIkonu;
                eski?.Dispose();

            }
            catch (Exception ex)
            {
                cal.LogWrite("Sunucu ikonu yüklenemedi!");
            }
        }
    }
}
