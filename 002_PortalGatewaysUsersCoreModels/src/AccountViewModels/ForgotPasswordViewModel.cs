/*
 * Form model whose single e-mail field must be present and well-formed.
 */
using System.ComponentModel.DataAnnotations;

namespace Portal.Gateways.Users.Core.Models.AccountViewModels
{
    public class ForgotPasswordViewModel
    {
        [Required]
        [EmailAddress]
        public string Email { get; set; }
    }
}
