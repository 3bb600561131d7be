using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared.Views;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Portal.Tests
{
    public class AppStartTests
    {
        /// <summary>
        /// The network as a test sets it, whatever this machine's state.
        /// </summary>
        public class Network : ConnectivityImplementation
        {
            private readonly bool _connected;

            public Network(bool connected)
            {
                _connected = connected;
            }

            public override bool IsConnected => _connected;
        }

        private static void Start(AppHost host, bool connected)
        {
            IConnectivity machine = CrossConnectivity.Current;
            CrossConnectivity.Current = new Network(connected);
            try
            {
                host.Start();
            }
            finally
            {
                CrossConnectivity.Current = machine;
            }
        }

        [Fact]
        public void WithoutStoredCredentialsTheAppStartsAtTheLoginPage()
        {
            PropertiesStore.Clear();
            using (var host = new AppHost())
            {
                Start(host, true);

                Assert.IsType<LoginPage>(host.ShownPage);
            }
        }

        [Fact]
        public void OfflineTheAppStartsAtTheNoInternetPage()
        {
            using (var host = new AppHost())
            {
                Start(host, false);

                Assert.IsType<NoInternetPage>(host.ShownPage);
            }
        }
    }
}
