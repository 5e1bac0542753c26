namespace AutoUpdater.Helpers
{
    using System;

    /// <summary>
    /// Event data.
    /// </summary>
    /// <typeparam name="T">Data type.</typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>Main constructor.</summary>
        /// <param name="data">Data.</param>
        public EventArgs(T data)
        {
            Data = data;
        }

        /// <summary>Data.</summary>
        public T Data { get; private set; }
    }
}
