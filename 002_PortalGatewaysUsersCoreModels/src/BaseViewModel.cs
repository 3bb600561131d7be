/*
 * Base class for several page models; each one inherits this flag.
 */
namespace Portal.Gateways.Users.Core.Models
{
    public class BaseViewModel
    {
        public bool isTeam { get; set; }
    }
}
