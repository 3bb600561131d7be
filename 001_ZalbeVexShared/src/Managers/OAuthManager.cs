/*
 * Passes LDAP credential checks and user-detail lookups through to an injected IOAuthService,
 * awaiting each call and returning its result unchanged, with no state besides that service.
 */
using Portal.Presentation.Users.Business.Services;
using Portal.Microservices.Accounts.Core.Models;
using System.Threading.Tasks;
namespace ZalbeVex.Shared.Managers
{
    public class OAuthManager : IOAuthManager
    {
        private readonly IOAuthService _oauthService;
        public OAuthManager(IOAuthService oauthService)
        {
            _oauthService = oauthService;
        }
        /// <summary>
        /// The password is forwarded as given and is not stored in this class.
        /// </summary>
        public async Task<bool> LDAPAuthentication(string domain, string userName, string password)
        {
            return await _oauthService.LDAPAuthentication(domain, userName, password);
        }
        public async Task<User> GetUserDetails(string domain, string userName)
        {
            return await _oauthService.GetUserDetails(domain, userName);
        }
    }
}
