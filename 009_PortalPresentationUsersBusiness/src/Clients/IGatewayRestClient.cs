/*
 * RestSharp client contract plus GetPath, which maps a gateway name to its path.
 */
using RestSharp;

namespace Portal.Presentation.Users.Business.Clients
{
    public interface IGatewayRestClient : IRestClient
    {
        string GetPath(string gateway);
    }
}
