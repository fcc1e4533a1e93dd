/*
 * Tells the browser to refuse focus it would take on navigation; focus from other sources, and the
 * focus events, are left alone.
 */
using CefSharp;

namespace CefGtaLauncher
{
    public class FocusHandler : IFocusHandler
    {
        public void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
        }

        public bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source)
        {
            return source == CefFocusSource.FocusSourceNavigation;
        }

        public void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next)
        {
        }
    }
}
