/*
 * Returns a section's value as a string, or a page setting as an int.
 */
namespace Portal.Presentation.Users.Business.Managers
{
    public interface IConfigurationManager
    {
        string SectionValue(string section);

        int PageSectionValue(string section);
    }
}
