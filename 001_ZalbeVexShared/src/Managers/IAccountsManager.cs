using System.Threading.Tasks;

namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// The account calls the sign-in page makes.
    /// </summary>
    public interface IAccountsManager
    {
        Task<bool> CheckUserWithUserIdPassword(string userName, string password);
    }
}
