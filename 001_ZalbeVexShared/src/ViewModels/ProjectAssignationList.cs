/*
 * Groups project assignations under one project name held on the list; the constructor copies the
 * given items in.
 */
using Portal.Microservices.Employees.Core.Models;
using System.Collections.Generic;

namespace ZalbeVex.Shared.ViewModels
{
    public class ProjectAssignationList : List<ProjectAssignation>
    {
        public string Project { get; set; }
        public ProjectAssignationList(List<ProjectAssignation> list)
        {
            this.AddRange(list);
        }
    }
}
