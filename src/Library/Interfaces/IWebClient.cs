namespace AutoUpdater.Library.Interfaces
{
    using System;
    using System.Collections.Specialized;

    /// <summary>
    /// Web client.
    /// </summary>
    public interface IWebClient : IDisposable
    {
        /// <summary>Uploads the specified values to the update server.</summary>
        /// <param name="collection">Method arguments.</param>
        /// <returns>The body of the response received from the server.</returns>
        string UploadValues(NameValueCollection collection);
    }
}
