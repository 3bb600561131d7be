/*
 * Holds Guid id lists for filtering employees by gender, nationality, qualification and state.
 */
using System;
using System.Collections.Generic;

namespace Portal.Microservices.Employees.Core.Filter
{
	public class EmployeesFilter
	{
		/// <summary>
		/// Every list starts empty rather than null, so callers can add ids or loop without null
		/// checks.
		/// </summary>
		public EmployeesFilter()
		{
			Gender = new List<Guid>();
			Nationality = new List<Guid>();
			Qualification = new List<Guid>();
			State = new List<Guid>();
		}
		public List<Guid> Gender { get; set; }
		public List<Guid> Nationality { get; set; }
		public List<Guid> Qualification { get; set; }
		public List<Guid> State { get; set; }
	}
}
