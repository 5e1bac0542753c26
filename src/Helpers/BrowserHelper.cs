namespace AutoUpdater.Helpers
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Threading;

    /// <summary>
    /// Helper for browser.
    /// </summary>
    public static class BrowserHelper
    {
        /// <summary>
        /// Start URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        public static void Start(string url)
        {
            // A new STA thread is used because the WebBrowser fallback needs a single-threaded
            // apartment.
            var thread = new Thread(Show);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(url);
        }

        /// <summary>
        /// Show URL.
        /// </summary>
        /// <param name="urlObject">The URL.</param>
        private static void Show(object urlObject)
        {
            var url = (string)urlObject;
            // Anything but an absolute http or https URL, null included, is silently ignored.
            if (!IsWebUrl(url))
            {
                return;
            }

            var success = true;

            try
            {
                // Opens the URL with the default shell handler. Mono finds the desktop's opener for a
                // URL but does not run it, so on Unix xdg-open is run directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    Process.Start("xdg-open", "\"" + url + "\"");
                }
                else
                {
                    Process.Start(url);
                }
            }
            catch (Exception)
            {
                success = false;
            }

            if (success)
            {
                return;
            }

            // If the shell cannot open the URL, WebBrowser navigation with true opens a new
            // window.
            var webBrowser = new WebBrowser();
            webBrowser.Navigate(url, true);
        }

        /// <summary>
        /// Checks that the URL is an absolute http or https address.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>True if the URL is an http(s) address.</returns>
        private static bool IsWebUrl(string url)
        {
            Uri uri;
            // Only http and https pass, so file paths and other schemes are never run by
            // Process.Start.
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
