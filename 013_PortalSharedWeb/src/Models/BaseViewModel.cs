using System.Collections.Generic;
using Portal.Shared.Core.Models;

namespace Portal.Shared.Web.Models
{
    /// <summary>
    /// BaseViewModel
    /// </summary>
    public abstract class BaseViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseViewModel()
        {
            // Starts with an empty list so views can enumerate Codes without a null check.
            Codes = new List<Code>();
        }

        /// <summary>
        /// Codes (for dropdowns)
        /// </summary>
        public List<Code> Codes { get; set; }
    }
}
