/*
 * Holds a team's employees in an observable collection, along with the reporting manager's name, a
 * code table and an IsTeam flag.
 */
using System.Collections.ObjectModel;
using Portal.Microservices.Employees.Core.Models;
using Portal.Shared.Core.Models;
using System.Collections.Generic;
namespace ZalbeVex.Shared.ViewModels
{
    public class MyTeamViewModel : BaseViewModel
    {
        public ObservableCollection<BaseEmployee> MyTeam { get; set; }
        public string ReportingManager { get; set; }
        public List<Code> Codes { get; set; }
        public  bool IsTeam { get; set; }
    }
}
