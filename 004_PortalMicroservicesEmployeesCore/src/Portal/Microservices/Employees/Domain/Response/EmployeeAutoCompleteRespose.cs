/*
 * Employee autocomplete result holding the id, first and last names, a Text field and an email.
 */
namespace Portal.Microservices.Employees.Domain.Response
{
	public class EmployeeAutoCompleteRespose
	{
		public int Id { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Text { get; set; }
		public string EmailId { get; set; }
	}
}
