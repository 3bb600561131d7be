/*
 * Typed configuration lookups split by class and struct constraint, each using the "AppSettings"
 * section unless told otherwise.
 */
namespace Portal.Shared.Web.Managers
{
    public interface IAppSettingsManager
    {
        T Get<T>(string key, string section = "AppSettings") where T : class;
        T GetPrimitive<T>(string key, string section = "AppSettings") where T : struct;
    }
}
