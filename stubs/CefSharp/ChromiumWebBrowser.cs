// Stand-in for CefSharp.WinForms (ChromiumWebBrowser, CefSettings). It has no JavaScript engine and
// no layout: it fetches the page, shows its title and text, a button for each console.log('...') in
// the page (a click raises ConsoleMessage), a button for each link (a click loads it), and the
// scripts run on the page. Its events come in the order a browser raises them.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class CefSettings : CefSettingsBase { }

    public class ChromiumWebBrowser : FlowLayoutPanel, IWebBrowser, IBrowser, IFrame
    {
        private int loads;

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
            BackColor = Color.White;
            ForeColor = Color.Black;
            Padding = new Padding(0, 60, 0, 0);
        }

        public string Address { get; private set; }
        public bool IsBrowserInitialized { get; private set; }
        public bool IsLoading { get; private set; }
        public IFocusHandler FocusHandler { get; set; }
        public IDownloadHandler DownloadHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IDragHandler DragHandler { get; set; }

        public event EventHandler IsBrowserInitializedChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<AddressChangedEventArgs> AddressChanged;
        public event EventHandler<TitleChangedEventArgs> TitleChanged;
        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke((Action)(() =>
            {
                IsBrowserInitialized = true;
                IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
                Load(Address);
            }));
        }

        public IFrame GetMainFrame()
        {
            // Returns the control itself; in CefSharp the main frame is a separate IFrame object.
            return this;
        }

        /// <summary>
        /// Only bumps the load counter, so a Load in progress skips the rest of its work at its
        /// next check; CefSharp stops the actual loading.
        /// </summary>
        public void StopLoad()
        {
            loads++;
            IsLoading = false;
        }

        public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1)
        {
            // Adds the code as a text label and runs nothing; CefSharp executes the script in the
            // frame.
            Controls.Add(new Label { AutoSize = true, Text = code });
        }

        /// <summary>
        /// Loads synchronously on the calling thread and raises all its events before returning;
        /// CefSharp's Load returns at once and raises its events later on its own threads.
        /// </summary>
        public void Load(string url)
        {
            Address = url;
            if (!IsBrowserInitialized)
            {
                return;
            }
            int load = ++loads;
            IsLoading = true;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs { IsLoading = true });
            AddressChanged?.Invoke(this, new AddressChangedEventArgs { Browser = this, Address = url });
            if (load != loads)
            {
                return;
            }
            int status = 0;
            string html;
            try
            {
                // Chromium has its own network stack: the page does not wait for the launcher's connections.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.ConnectionGroupName = "chromium";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (MemoryStream body = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(body);
                    status = (int)response.StatusCode;
                    string disposition = response.Headers["Content-Disposition"] ?? "";
                    if (disposition.Contains("attachment") && DownloadHandler != null)
                    {
                        Download(Regex.Match(disposition, "filename=\"?([^\";]+)").Groups[1].Value, body.ToArray());
                        IsLoading = false;
                        return;
                    }
                    html = Encoding.UTF8.GetString(body.ToArray());
                }
            }
            catch (Exception ex)
            {
                HttpWebResponse response = (ex as WebException)?.Response as HttpWebResponse;
                status = response == null ? 0 : (int)response.StatusCode;
                html = "<title>" + url + "</title>" + ex.Message;
            }
            Show(url, html);
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs { HttpStatusCode = status });
            if (load != loads)
            {
                return;
            }
            TitleChanged?.Invoke(this, new TitleChangedEventArgs { Title = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value });
            IsLoading = false;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs { IsLoading = false });
        }

        private void Show(string url, string html)
        {
            Controls.Clear();
            string text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>|<[^>]+>", " ", RegexOptions.Singleline);
            Controls.Add(new Label { AutoSize = true, Text = Regex.Replace(WebUtility.HtmlDecode(text), "\\s+", " ").Trim() });
            foreach (Match m in Regex.Matches(html, "console\\.log\\('((?:[^'\\\\]|\\\\.)*)'\\)"))
            {
                string message = Regex.Unescape(m.Groups[1].Value);
                AddButton(message, () => ConsoleMessage?.Invoke(this, new ConsoleMessageEventArgs { Message = message }));
            }
            foreach (Match m in Regex.Matches(html, "<a\\s[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.Singleline))
            {
                string link = new Uri(new Uri(url), WebUtility.HtmlDecode(m.Groups[1].Value)).ToString();
                AddButton(m.Groups[2].Value, () => Load(link));
            }
            if (FocusHandler == null || !FocusHandler.OnSetFocus(this, this, CefFocusSource.FocusSourceNavigation))
            {
                Focus();
            }
        }

        private void AddButton(string text, Action click)
        {
            Button button = new Button { AutoSize = true, Text = text };
            button.Click += (s, e) => click();
            Controls.Add(button);
        }

        private void Download(string name, byte[] data)
        {
            DownloadItem item = new DownloadItem { SuggestedFileName = name };
            DownloadHandler.OnBeforeDownload(this, this, item, item);
            if (item.FullPath != null)
            {
                File.WriteAllBytes(item.FullPath, data);
                item.IsComplete = true;
                // Raised once, at completion, with a null callback; CefSharp raises it repeatedly
                // as the download progresses, with a callback.
                DownloadHandler.OnDownloadUpdated(this, this, item, null);
            }
        }

        private class DownloadItem : IDownloadItem, IBeforeDownloadCallback
        {
            public string SuggestedFileName { get; set; }
            public string FullPath { get; set; }
            public bool IsComplete { get; set; }

            public void Continue(string downloadPath, bool showDialog)
            {
                FullPath = downloadPath;
            }
        }
    }
}
