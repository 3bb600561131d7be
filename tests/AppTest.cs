using System;
using System.Linq;
using Gateway;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Plugin.Connectivity;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared;
using ZalbeVex.Shared.Views;
using ZalbeVex.Shared.Views.Account;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Portal.Tests
{
    /// <summary>
    /// Starts the app as the phone would, against the gateway stand-in on a free loopback port
    /// (one for the whole run, pointed at through the app's own setting).
    /// </summary>
    public abstract class AppTest
    {
        private static WebApplication _gateway;

        protected static Store Store => _gateway.Services.GetRequiredService<Store>();

        public class Network : ConnectivityImplementation
        {
            private bool _connected;

            public Network(bool connected)
            {
                _connected = connected;
            }

            public override bool IsConnected => _connected;

            public void Change(bool connected)
            {
                _connected = connected;
                OnConnectivityChanged(connected);
            }
        }

        /// <summary>
        /// A fresh start of the app's process: App's statics as new, the stored properties kept.
        /// </summary>
        protected static AppHost Launch(bool connected = true)
        {
            if (_gateway == null)
            {
                _gateway = Server.Build("http://127.0.0.1:0");
                _gateway.StartAsync().GetAwaiter().GetResult();
                Environment.SetEnvironmentVariable("Gateways__VirtualPathRoot", _gateway.Urls.First() + "/");
            }
            App.IsUserLoggedIn = false;
            App.UserId = 0;
            CrossConnectivity.Current = new Network(connected);
            var host = new AppHost();
            host.Start();
            return host;
        }

        /// <summary>
        /// Adds a row to one of the gateway store's tables.
        /// </summary>
        protected static T Add<T>(System.Collections.Generic.List<T> rows, T row)
        {
            lock (Store.Lock)
                rows.Add(row);
            return row;
        }

        /// <summary>
        /// Signs in with e-mail and password and sets the PIN, from a device with nothing stored.
        /// </summary>
        protected static AppHost SignedIn(string email = "manager@example.com", string password = "Manager#1", string pin = "1234")
        {
            PropertiesStore.Clear();
            var host = Launch();
            Do(host, "enter Email " + email, "enter Password " + password, "click LOGIN");
            Shows<SetPinNumberPage>(host);
            Do(host, "enter Pin " + pin, "enter ConfirmPin " + pin, "click Set Pin");
            Shows<HomePage>(host);
            return host;
        }

        protected static void Do(AppHost host, params string[] commands)
        {
            var driver = new Driver(host) { QuietMs = 100 };
            foreach (var command in commands)
                driver.Run(command);
        }

        protected static void Shows<TPage>(AppHost host)
        {
            Assert.True(host.RunUntil(() => host.ShownPage is TPage), "shown: " + host.ShownPage?.GetType().Name);
        }

        protected static string Alert(AppHost host)
        {
            Assert.True(host.RunUntil(() => host.Alerts.Count > 0), "no alert");
            return host.Alerts[0].Title;
        }
    }
}
