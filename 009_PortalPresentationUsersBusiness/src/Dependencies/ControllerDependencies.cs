/*
 * Holds the app settings and cache managers handed in by the constructor, so controllers can take
 * both as one injected object.
 */
using Portal.Shared.Web.Managers;

namespace Portal.Presentation.Users.Business.Dependencies
{
    public class ControllerDependencies : IControllerDependencies
    {
        public IAppSettingsManager AppsettingsManager { get; }

        public ICacheManager CacheManager { get; }

        public ControllerDependencies(IAppSettingsManager appSettingsManager,
            ICacheManager cacheManager)
        {
            AppsettingsManager = appSettingsManager;

            CacheManager = cacheManager;
        }

    }
}
