/*
 * Contract pairing an app settings manager and a cache manager for controllers to take together.
 */
using Portal.Shared.Web.Managers;

namespace Portal.Presentation.Users.Business.Dependencies
{
    public interface IControllerDependencies
    {
        IAppSettingsManager AppsettingsManager { get; }

        ICacheManager CacheManager { get; }
    }

}
