/*
 * Id and display text pair, such as one entry in a suggestion list.
 */
namespace Portal.Gateways.Users.Core.Models
{
    public class AutoCompleteModel
    {
        public int Id { get; set; }

        public string Text  { get; set; }
    }
}
