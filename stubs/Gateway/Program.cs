// The stand-in of the users gateway server (the real one is not in this code base): starts it
// on the address given by --urls, GATEWAY_URL or http://localhost:5080.
using System;

namespace Gateway
{
    /// <summary>
    /// Starts the gateway stand-in and prints the address it listens on.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = UrlArgument(args) ?? Environment.GetEnvironmentVariable("GATEWAY_URL") ?? "http://localhost:5080";
            var app = Server.Build(url);
            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("Users gateway stand-in listening on " + string.Join(", ", app.Urls)));
            app.Run();
        }

        /// <summary>
        /// The value of "--urls X" or "--urls=X", or null.
        /// </summary>
        private static string UrlArgument(string[] args)
        {
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--urls" && i + 1 < args.Length)
                    return args[i + 1];
                if (args[i].StartsWith("--urls="))
                    return args[i].Substring("--urls=".Length);
            }
            return null;
        }
    }
}
