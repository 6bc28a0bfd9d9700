using System;
using System.Threading.Tasks;

namespace NationalInstruments.UDC.Licensing
{
    /// <summary>
    /// Console app that runs the License Server.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Main entry point for the progam.
        /// </summary>
        /// <param name="args">The first argument can be the filepath of the metadata directory.</param>
        public static async Task Main(string[] args)
        {
            // Look for metadata directory.
            string metadataDir = string.Empty;
            // With no arguments the empty string is kept and passed to LicenseServer as the
            // metadata directory; only the first argument is read and any others are ignored.
            if (args != null && args.Length != 0)
            {
                // The path is used exactly as typed, with no existence check.
                metadataDir = args[0];
            }

            // Create the License Server.
            var server = new LicenseServer(metadataDir);

            // Start the server.
            if (server.StartServer())
            {
                // Wait forever, or until someone tries to shut down.
                await server.ShutdownRequested;

                // Shut down the server.
                await server.StopServerAsync();
            }
        }
    }
}
