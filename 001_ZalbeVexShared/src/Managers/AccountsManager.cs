/*
 * Passes the sign-in check straight to the accounts service and returns its true or false answer
 * unchanged; the only state is that service, which the container supplies.
 */
using Portal.Presentation.Users.Business.Services;
using System.Threading.Tasks;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// Forwards the account calls to the accounts service.
    /// </summary>
    public class AccountsManager : IAccountsManager
    {
        private readonly IAccountsService _accountsService;

        public AccountsManager(IAccountsService accountsService)
        {
            _accountsService = accountsService;
        }

        public async Task<bool> CheckUserWithUserIdPassword(string userName, string password)
        {
            return await _accountsService.CheckUserWithUserIdPassword(userName, password);
        }
    }
}
