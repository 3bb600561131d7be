/*
 * Groups an employee's visas under one passport, keeping that passport's number, id, issue date
 * and expiry date on the list itself.
 */
using System;
using Portal.Microservices.Employees.Core.Models;
using System.Collections.Generic;

namespace ZalbeVex.Shared.ViewModels
{
    public class PassportList : List<EmployeesVisa>
    {
        public string PassportNumber { get; set; }
        public int PassportId { get; set; }
        public DateTime PassportIssueDate { get; set; }
        public DateTime PassportExpiryDate { get; set; }
        public PassportList(List<EmployeesVisa> list)
        {
            this.AddRange(list);
        }
    }
}
