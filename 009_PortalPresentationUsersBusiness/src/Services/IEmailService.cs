/*
 * Sends one mail asynchronously; cc is optional and defaults to null.
 */
using System.Threading.Tasks;

namespace Portal.Presentation.Users.Business.Services
{
    public interface IEmailService
    {
        Task sendMailAsync(string ToAddr, string subject, string body, string cc = null);
    }
}
