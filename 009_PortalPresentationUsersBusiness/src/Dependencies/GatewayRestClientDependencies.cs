/*
 * Reads gateway addresses from the "Gateways" configuration section, giving the base URL and a
 * path per gateway name.
 */
using Microsoft.Extensions.Configuration;
using Portal.Shared.Domain.Dependencies;
using System;

namespace Portal.Presentation.Users.Business.Dependencies
{
    public class GatewayRestClientDependencies : IGatewayRestClientDependencies
    {
        private IConfiguration _iConfiguration;

        private IConfigurationSection _msSettings;

        public GatewayRestClientDependencies(
                IConfiguration iConfiguration
            )
        {
            _iConfiguration = iConfiguration;

            // The section is captured once; each property read queries it again.
            _msSettings = _iConfiguration.GetSection("Gateways");
        }

        public string BaseUrl => _msSettings.GetValue<string>("VirtualPathRoot");

        public string GatewayPath (string gateway)
        {
            // "Employees" is looked up as key "employees"; a missing key yields null.
            return _msSettings.GetValue<string>(gateway.ToLower());
        }
    }
}
