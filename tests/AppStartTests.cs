/*
 * Launches the app through AppTest and checks its first page: LoginPage when nothing is stored,
 * NoInternetPage when Network reports offline.
 */
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared.Views;

namespace Portal.Tests
{
    public class AppStartTests : AppTest
    {
        [Fact]
        public void WithoutStoredCredentialsTheAppStartsAtTheLoginPage()
        {
            PropertiesStore.Clear();
            using (var host = Launch())
                Assert.IsType<LoginPage>(host.ShownPage);
        }

        [Fact]
        public void OfflineTheAppStartsAtTheNoInternetPage()
        {
            // Properties are not cleared here, so NoInternetPage is expected whatever earlier
            // tests left stored.
            using (var host = Launch(connected: false))
                Assert.IsType<NoInternetPage>(host.ShownPage);
        }
    }
}
