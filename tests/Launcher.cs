/*
 * Keeps one shared Form1 for the tests. Form's getter starts it lazily and waits for its page.
 * From then on, each helper reaches it through Invoke on its UI thread. Private fields and methods
 * are read, written and called by reflection, so tests name members as strings. Until polls a
 * condition and fails the test through an assertion when the condition stays false past its
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CefGtaLauncher.Tests
{
    // Runs Form1 as Program does, on a UI thread of its own, against the stand-ins that test.sh starts.
    // Every dialog it opens is recorded and answered with the button named by Answer (else closed).
    static class Launcher
    {
        public static readonly string Home = Environment.GetEnvironmentVariable("HOME");
        public static readonly string RedM = Path.Combine(Home, ".local", "share", "RedM");
        /// <summary>
        /// Grows for the whole process. Each entry is the dialog title, a colon and the text from
        /// the dialog's msgbox_text field.
        /// </summary>
        public static readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// Compared with button text exactly. When no button matches, the dialog is closed instead.
        /// </summary>
        public static string Answer = "OK";
        /// <summary>
        /// Serializes first access, so only one form is started even when several tests ask for
        /// Form at once.
        /// </summary>
        private static readonly object starting = new object();
        private static Form1 form;

        public static Form1 Form
        {
            get
            {
                lock (starting)
                {
                    if (form == null)
                    {
                        form = Start();
                        // Mono's NotifyIcon finalizer would reach for the tray after X is gone.
                        AppDomain.CurrentDomain.ProcessExit += (s, e) => form.Invoke((Action)(() => ((NotifyIcon)Field("notifyIcon1").GetValue(form)).Visible = false));
                        // Waits up to 60 seconds for the parsed JSON field, the browser and the
                        // connect text, with the lock still held, so other callers block until
                        // then.
                        Until(() => Get<JToken>("myJObject") != null && Browser != null && Page.Contains("Sunucuya bağlan"), 60);
                    }
                }
                return form;
            }
        }

        /// <summary>
        /// Builds the form on a new STA background thread that runs its message loop, and returns
        /// once the handle exists, so Invoke works right away.
        /// </summary>
        public static Form1 Start()
        {
            Form1 started = null;
            ManualResetEvent created = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                started = new Form1();
                // Created on the UI thread, so Tick runs there every 100 ms, where open forms can
                // be enumerated and clicked.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
                timer.Tick += (s, e) => AnswerDialogs();
                started.HandleCreated += (s, e) => created.Set();
                Application.Run(started);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            created.WaitOne();
            return started;
        }

        private static void AnswerDialogs()
        {
            // ToList takes a snapshot first, because clicking or closing a dialog changes
            // OpenForms during the loop.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToList())
            {
                lock (Dialogs)
                {
                    // For a form without msgbox_text, the null-conditional leaves the entry ending
                    // right after the colon.
                    Dialogs.Add(dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog));
                }
                Button button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == Answer);
                if (button != null)
                {
                    button.PerformClick();
                }
                else
                {
                    dialog.Close();
                }
            }
        }

        /// <summary>
        /// On and Do go through Form, so the first use of any helper starts the launcher and waits
        /// for its page.
        /// </summary>
        public static T On<T>(Func<T> f) => (T)Form.Invoke(f);
        public static void Do(Action a) => Form.Invoke(a);
        /// <summary>
        /// Finds public or private instance methods by name; GetMethod throws when the name is
        /// overloaded, and a void method yields null.
        /// </summary>
        public static object Call(string method, params object[] args) => On(() => typeof(Form1).GetMethod(method, Flags).Invoke(form, args));
        public static T Get<T>(string name) => On(() => (T)Field(name).GetValue(form));
        public static void Set(string name, object value) => Do(() => Field(name).SetValue(form, value));
        /// <summary>
        /// Joins the Text of the browser's direct child controls with newlines; tests search this
        /// for page text.
        /// </summary>
        public static string Page => On(() => string.Join("\n", Browser.Controls.Cast<Control>().Select(c => c.Text)));
        /// <summary>
        /// First throws when no button has exactly that text.
        /// </summary>
        public static void Click(string text) => Do(() => Browser.Controls.OfType<Button>().First(b => b.Text == text).PerformClick());

        // On the UI thread only.
        public static ChromiumWebBrowser Browser => (ChromiumWebBrowser)Field("browser").GetValue(form);
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static FieldInfo Field(string name) => typeof(Form1).GetField(name, Flags);
        /// <summary>
        /// The file name follows today's date, so a run that crosses midnight reads a different
        /// file.
        /// </summary>
        public static string LogFile => Path.Combine(Application.StartupPath, "Logs", DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
        /// <summary>
        /// Empty while the file does not exist, so Contains checks simply stay false until it is
        /// written.
        /// </summary>
        public static string Log => File.Exists(LogFile) ? File.ReadAllText(LogFile) : "";

        public static JObject Backend()
        {
            using (WebClient client = new WebClient())
            {
                // JObject.Parse throws when the reply is not a JSON object.
                return JObject.Parse(client.DownloadString("http://launcher.example/sistemler/launchersystem/launcher/durum"));
            }
        }

        // The launcher window back on screen with its page, as the tray double-click leaves it.
        public static void Shown()
        {
            if (!On(() => Form.Visible))
            {
                // Only called when the form is hidden; the page wait below runs either way.
                Call("gosterGizle", true);
            }
            Until(() => Page.Contains("Sunucuya bağlan"));
        }

        /// <summary>
        /// Condition is checked once more after the loop, so one that turns true at the deadline
        /// still passes. With the default 15 seconds that is about 150 polls 100 ms apart.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }
    }
}
