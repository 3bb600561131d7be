/*
 * Carries finance declarations grouped into lists that each hold a section name, with a code table
 * beside them; each entry adds a description to the base declaration.
 */
using System.Collections.Generic;
using Portal.Shared.Core.Models;
using Portal.Microservices.Finance.Core.Models;

namespace ZalbeVex.Shared.ViewModels.Finance
{
    public class DeclarationViewModel
    {
        public List<DeclarationList> DeclarationList { get; set; }
        public List<Code> Codes { get; set; }
    }

    public class DeclarationList : List<DeclarationExtension>
    {
        public string Section { get; set; }

        /// <summary>
        /// Copies the given entries in; Section starts null until assigned.
        /// </summary>
        public DeclarationList(List<DeclarationExtension> list)
        {
            this.AddRange(list);
        }
    }

    public class DeclarationExtension : Declaration
    {
        public string Description { get; set; }
    }
}
