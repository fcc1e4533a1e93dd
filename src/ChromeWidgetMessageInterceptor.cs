/*
 * Subclasses the browser's inner Chromium render window so that a callback sees each of its
 * messages. A background thread polls every 100 ms until that window exists or the browser is
 * disposed, then attaches; WndProc passes every message to the callback first, then on to normal
 * processing.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;

namespace CefGtaLauncher
{
    public class ChromeWidgetMessageInterceptor : NativeWindow
    {
        private readonly Action<Message> forwardAction;

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowTitle);

        private ChromeWidgetMessageInterceptor(IntPtr chromeWidgetHostHandle, Action<Message> forwardAction)
        {
            AssignHandle(chromeWidgetHostHandle);
            this.forwardAction = forwardAction;
        }

        public static void SetupLoop(ChromiumWebBrowser browser, Action<Message> forwardAction)
        {
            // Read on the calling thread; the loop thread uses only this copied handle value.
            IntPtr browserHandle = browser.Handle;
            Thread thread = new Thread(() =>
            {
                try
                {
                    IntPtr widget = IntPtr.Zero;
                    while (widget == IntPtr.Zero && !browser.IsDisposed)
                    {
                        Thread.Sleep(100);
                        // Looked up by window class in two levels: the host window under the
                        // browser control, then the render widget inside it.
                        IntPtr chrome = FindWindowEx(browserHandle, IntPtr.Zero, "Chrome_WidgetWin_0", null);
                        widget = FindWindowEx(chrome, IntPtr.Zero, "Chrome_RenderWidgetHostHWND", null);
                    }
                    if (widget != IntPtr.Zero)
                    {
                        new ChromeWidgetMessageInterceptor(widget, forwardAction);
                    }
                }
                catch (Exception)
                {
                    // user32 yok (Mono): pencere sürükleme yalnızca Windows'ta.
                }
            });
            // Background, so a loop that is still waiting does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
        }

        protected override void WndProc(ref Message m)
        {
            forwardAction(m);
            base.WndProc(ref m);
        }
    }
}
