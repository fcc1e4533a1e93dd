// Stand-in for CefSharp (the Chromium Embedded Framework for .NET): only the types and members
// that CefGtaLauncher uses, with the same namespaces and signatures. No Chromium runs here.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public enum LogSeverity { Default, Verbose, Info, Warning, Error, Fatal, Disable = 99 }
    public enum CefFocusSource { FocusSourceNavigation, FocusSourceSystem }
    public enum CefMenuCommand { NotFound = -1 }
    [Flags] public enum CefEventFlags { None = 0 }
    [Flags] public enum DragOperationsMask : uint { None = 0, Every = uint.MaxValue }

    public abstract class CefSettingsBase
    {
        public LogSeverity LogSeverity { get; set; }
        public string AcceptLanguageList { get; set; }
        public List<string> CefCommandLineArgs { get; } = new List<string>();
        public bool WindowlessRenderingEnabled { get; set; }

        public void SetOffScreenRenderingBestPerformanceArgs()
        {
            CefCommandLineArgs.Add("disable-gpu-compositing");
        }
    }

    public static class Cef
    {
        /// <summary>
        /// This stub always returns true and starts nothing; CefSharp's Cef.Initialize starts
        /// Chromium and returns false when that fails.
        /// </summary>
        public static bool Initialize(CefSettingsBase settings)
        {
            return true;
        }
    }

    public interface IWebBrowser { }
    public interface IBrowser { void StopLoad(); }
    public interface IFrame { void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1); }
    public interface IContextMenuParams { }
    public interface IMenuModel { bool Clear(); }
    public interface IRunContextMenuCallback { }
    public interface IDragData { }
    public interface IBeforeDownloadCallback { void Continue(string downloadPath, bool showDialog); }
    public interface IDownloadItemCallback { }

    public interface IDownloadItem
    {
        string SuggestedFileName { get; }
        string FullPath { get; }
        bool IsComplete { get; }
    }

    public struct DraggableRegion
    {
        public int X, Y, Width, Height;
        public bool Draggable;
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public interface IFocusHandler
    {
        void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source);
        void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next);
    }

    public interface IDownloadHandler
    {
        void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, IDownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, IDownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface IDragHandler
    {
        bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask);
        void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions);
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public bool IsLoading { get; set; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public IBrowser Browser { get; set; }
        public string Address { get; set; }
    }

    public class TitleChangedEventArgs : EventArgs
    {
        public string Title { get; set; }
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public int HttpStatusCode { get; set; }
    }
}
