/*
 * Builds one dependency-injection container lazily and hands out services from it by type.
 * Configuration comes from the JSON embedded in the assembly and then from environment variables,
 * and a later source overrides an earlier one for the same key. Every registration is a singleton,
 * so each resolve of a type returns the same instance, and CodesManager's cache lasts for the life
 * of the app.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Portal.Presentation.Users.Business.Clients;
using Portal.Presentation.Users.Business.Dependencies;
using Portal.Presentation.Users.Business.Services;
using ZalbeVex.Shared.Managers;

namespace ZalbeVex.Shared.Helper
{
    /// <summary>
    /// Hands out the app's services. The container is built on first use from the settings shipped
    /// with the app (appsettings.json), which environment variables may override.
    /// </summary>
    public static class ServiceLocator
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default mode is thread-safe, so Build runs once even if the first
        /// resolves race each other; if Build throws, the same exception is thrown again on every
        /// later access.
        /// </summary>
        private static readonly Lazy<IServiceProvider> _provider = new Lazy<IServiceProvider>(Build);

        public static T Resolve<T>()
        {
            // GetRequiredService throws InvalidOperationException for a type that Build did not
            // register, instead of returning null.
            return _provider.Value.GetRequiredService<T>();
        }

        private static IServiceProvider Build()
        {
            // The embedded resource name is the assembly's default namespace followed by the file
            // name, so renaming either one changes the string this call must use.
            var configuration = new ConfigurationBuilder()
                .AddJsonStream(typeof(ServiceLocator).Assembly.GetManifestResourceStream("ZalbeVex.Shared.appsettings.json"))
                .AddEnvironmentVariables()
                .Build();
            var services = new ServiceCollection();
            services.AddSingleton<IConfiguration>(configuration);
            // The managers below receive their services through constructor arguments, so the
            // order of registration does not matter; the provider builds the object graph on the
            // first request.
            services.AddSingleton<IGatewayRestClientDependencies, GatewayRestClientDependencies>();
            services.AddSingleton<IGatewayRestClient, GatewayRestClient>();
            services.AddSingleton<IUsersService, UsersService>();
            services.AddSingleton<IAccountsService, AccountsService>();
            services.AddSingleton<ICodesService, CodesService>();
            services.AddSingleton<IEmployeesService, EmployeesService>();
            services.AddSingleton<IRegisterService, RegisterService>();
            services.AddSingleton<IFoodCouponService, FoodCouponService>();
            services.AddSingleton<IFinanceService, FinanceService>();
            services.AddSingleton<IAccountsManager, AccountsManager>();
            services.AddSingleton<ICodesManager, CodesManager>();
            services.AddSingleton<IEmployeesManager, EmployeesManager>();
            services.AddSingleton<IRegisterManager, RegisterManager>();
            services.AddSingleton<IFoodCouponManager, FoodCouponManager>();
            services.AddSingleton<IChangeLogHelper, ChangeLogHelper>();
            return services.BuildServiceProvider();
        }
    }
}
