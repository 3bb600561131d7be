/*
 * Sign-in form model in which e-mail and password are required and the remember flag is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Portal.Gateways.Users.Core.Models.AccountViewModels
{
    public class LoginViewModel
    {
        [Required]
        [DataType(DataType.EmailAddress, ErrorMessage = "E-mail is not valid")]
        public string Email { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// A bool, so it reads false when the form does not send it.
        /// </summary>
        [Display(Name = "Remember me?")]
        public bool RememberMe { get; set; }
    }
}
