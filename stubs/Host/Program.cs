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
                Report(host);
                // Each line of the standard input is what the person at the screen does next.
                var driver = new Driver(host);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    Console.WriteLine("> " + line);
                    try
                    {
                        if (!driver.Run(line))
                            break;
                    }
                    // What the app's own code threw is its error; the rest, what the driver cannot do.
                    catch (Exception e) when (e.ToString().Contains("at " + typeof(ZalbeVex.Shared.App).Namespace + "."))
                    {
                        Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                    }
                    catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException)
                    {
                        Console.WriteLine("cannot: " + e.Message);
                    }
                    Report(host);
                }
            }
        }

        private static void Report(AppHost host)
        {
            foreach (var alert in host.Alerts)
                Console.WriteLine("alert: " + alert.Title + ": " + alert.Message + " [" + alert.Accept + (alert.Cancel == null ? "" : "/" + alert.Cancel) + "]");
            foreach (var sheet in host.ActionSheets)
                Console.WriteLine("choose: " + sheet.Title + ": " + string.Join(", ", sheet.Buttons));
        }

        private static string Describe(Page page)
        {
            return page == null ? "(none)" : page.GetType().FullName + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"");
        }
    }
}
