using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace NationalInstruments.UDC.Licensing
{
    /// <summary>
    /// Serves the metadata directory's files on http://localhost:27000/.
    /// </summary>
    public class LicenseServer(string metadataDir)
    {
        private readonly HttpListener listener = new() { Prefixes = { "http://localhost:27000/" } };
        private readonly TaskCompletionSource shutdown = new();

        /// <summary>
        /// Completes on the first Ctrl+C after the start.
        /// </summary>
        public Task ShutdownRequested => shutdown.Task;

        /// <summary>
        /// Starts serving; false when the listener cannot start.
        /// </summary>
        public bool StartServer()
        {
            try
            {
                listener.Start();
            }
            catch (HttpListenerException e)
            {
                Console.Error.WriteLine(e.Message);
                return false;
            }
            Console.CancelKeyPress += (_, e) => e.Cancel = shutdown.TrySetResult();
            _ = ServeAsync();
            return true;
        }

        /// <summary>
        /// Stops the listener.
        /// </summary>
        public Task StopServerAsync() => Task.Run(listener.Stop);

        private async Task ServeAsync()
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                string path = Path.Combine(metadataDir, Path.GetFileName(context.Request.Url.LocalPath));
                bool found = File.Exists(path);
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.Close(found ? File.ReadAllBytes(path) : [], false);
            }
        }
    }
}
