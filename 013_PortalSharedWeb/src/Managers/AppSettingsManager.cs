/*
 * Reads typed values from a named configuration section through IConfiguration, using the
 * "AppSettings" section unless told otherwise.
 */
using Microsoft.Extensions.Configuration;

namespace Portal.Shared.Web.Managers
{
    public class AppSettingsManager : IAppSettingsManager
    {
        private IConfiguration _iConfiguration;
        private IConfigurationSection _appSettings;

        public AppSettingsManager(IConfiguration iConfiguration)
        {
            _iConfiguration = iConfiguration;
            _appSettings = _iConfiguration.GetSection("AppSettings");
        }

        public T Get<T>(string key, string section = "AppSettings") where T : class
        {
            // Each call reassigns the shared _appSettings field to the requested section, so the
            // section chosen in the constructor only holds until the first call.
            _appSettings = _iConfiguration.GetSection(section);
            return _appSettings.GetValue<T>(key);
        }

        /// <summary>
        /// For value types a missing key yields default(T), such as 0 for int, rather than null.
        /// </summary>
        public T GetPrimitive<T>(string key, string section = "AppSettings") where T : struct
        {
            _appSettings = _iConfiguration.GetSection(section);
            return _appSettings.GetValue<T>(key);
        }
    }
}
