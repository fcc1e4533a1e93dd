/*
 * Saves each download without a dialog into a Downloads folder beside the executable, and logs it
 * once it is complete.
 */
using System.IO;
using System.Windows.Forms;
using CefSharp;

namespace CefGtaLauncher
{
    public class downloadHandlers : IDownloadHandler
    {
        private readonly launcher.Class1 cal = new launcher.Class1();

        public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, IDownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            string klasor = Path.Combine(Application.StartupPath, "Downloads");
            Directory.CreateDirectory(klasor);
            // Only the file-name part of the suggested name is kept, so a name with folder parts
            // still lands directly in Downloads; false suppresses the save dialog.
            callback.Continue(Path.Combine(klasor, Path.GetFileName(downloadItem.SuggestedFileName)), false);
        }

        public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, IDownloadItem downloadItem, IDownloadItemCallback callback)
        {
            if (downloadItem.IsComplete)
            {
                cal.LogWrite(downloadItem.FullPath + " indirildi.");
            }
        }
    }
}
