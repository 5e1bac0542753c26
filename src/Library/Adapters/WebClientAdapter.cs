namespace AutoUpdater.Library.Adapters
{
    using System;
    using System.Collections.Specialized;
    using System.Net;
    using System.Text;

    using AutoUpdater.Library.Interfaces;
    using AutoUpdater.Properties;

    /// <summary>
    /// Web client adapter.
    /// </summary>
    public sealed class WebClientAdapter : IWebClient
    {
        /// <summary>Client.</summary>
        private readonly WebClient _client;

        /// <summary>Main constructor.</summary>
        public WebClientAdapter()
        {
            // One client is created per adapter and reused for every upload until Dispose.
            _client = new WebClient();
        }

        /// <summary>Uploads the specified string to the current resource.</summary>
        /// <param name="collection">Method apuments.</param>
        /// <returns>The body of the response received from the resource.</returns>
        public string UploadValues(NameValueCollection collection)
        {
            // нужно именно так, т.к. кодировки не совпадают
            byte[] bytes = _client.UploadValues(Resources.ServerUpdaterUrl, collection);
// ReSharper disable once AssignNullToNotNullAttribute
            return Encoding.UTF8.GetString(bytes);
        }

        /// <see cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            // Disposing ends the adapter; UploadValues must not be called afterwards.
            _client.Dispose();
        }
    }
}
