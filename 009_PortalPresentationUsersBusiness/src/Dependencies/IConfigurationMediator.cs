/*
 * Gives a code list and a page size per view, alongside a settable Controller string.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Portal.Presentation.Users.Business.Dependencies
{
    public interface IConfigurationMediator
    {
        string Controller { get; set; }

        /// <summary>
        /// When view is omitted, it becomes the calling member's name.
        /// </summary>
        List<string> GetCodesList([CallerMemberName] string view = "");

        int GetPageSize([CallerMemberName] string view = "");
    }
}
