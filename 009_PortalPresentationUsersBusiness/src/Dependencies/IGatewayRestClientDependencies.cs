/*
 * Adds a gateway-name-to-path lookup to the base rest client dependencies, which are the source of
 * BaseUrl.
 */
using Microsoft.Extensions.Configuration;
using Portal.Shared.Domain.Dependencies;

namespace Portal.Presentation.Users.Business.Dependencies
{
    public interface IGatewayRestClientDependencies : IRestClientDependencies
    {
        string GatewayPath(string gateway);
    }
}
