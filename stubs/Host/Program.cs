// The phone platform's stand-in as a program: starts the real app, runs its start-up and
// lifecycle, and prints each page it shows and each alert it raises. It answers nothing.
using System;
using System.IO;
using Xamarin.Forms;

namespace ZalbeVex.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            PropertiesStore.Path = Environment.GetEnvironmentVariable("HOST_PROPERTIES")
                ?? Path.Combine(Path.GetTempPath(), "zalbevex-properties.json");
            using (var host = new AppHost())
            {
                host.PageShown += page => Console.WriteLine("page: " + Describe(page));
                host.Start();
                foreach (var alert in host.Alerts)
                    Console.WriteLine("alert: " + alert.Title + ": " + alert.Message);
            }
        }

        private static string Describe(Page page)
        {
            return page == null ? "(none)" : page.GetType().FullName + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"");
        }
    }
}
