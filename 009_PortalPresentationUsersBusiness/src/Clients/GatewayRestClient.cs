/*
 * A RestSharp client built on the base URL from the injected dependencies. GetPath resolves a
 * gateway name through their GatewayPath lookup.
 */
using Portal.Presentation.Users.Business.Dependencies;
using RestSharp;

namespace Portal.Presentation.Users.Business.Clients
{
    public class GatewayRestClient : RestClient, IGatewayRestClient
    {
        private readonly IGatewayRestClientDependencies _dependencies;

        /// <summary>
        /// BaseUrl is read once, at construction.
        /// </summary>
        public GatewayRestClient(IGatewayRestClientDependencies dependencies) : base(dependencies.BaseUrl)
        {
            _dependencies = dependencies;
        }

        public string GetPath(string gateway)
        {
            return _dependencies.GatewayPath(gateway);
        }
    }
}
