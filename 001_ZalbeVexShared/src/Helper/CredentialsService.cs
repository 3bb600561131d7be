/*
 * Keeps the signed-in user's user name, password, employee id and PIN in
 * Application.Current.Properties, reading each through the Properties shortcut and calling
 * SavePropertiesAsync after every change. Credentials and PIN are written and removed separately,
 * so DeleteCredentials leaves a stored PIN in place.
 */
using Xamarin.Forms;

namespace ZalbeVex.Shared.Helper
{
    /// <summary>
    /// The signed-in user's credentials and PIN, kept in the application's persisted properties.
    /// </summary>
    public class CredentialsService : ICredentialsService
    {
        private const string UserNameKey = "UserName";
        private const string PasswordKey = "Password";
        private const string EmployeeIdKey = "EmployeeId";
        private const string PinKey = "Pin";

        private static System.Collections.Generic.IDictionary<string, object> Properties => Application.Current.Properties;

        public string UserName => Properties.TryGetValue(UserNameKey, out var value) ? value as string : null;

        /// <summary>
        /// Convert.ToInt32 turns whatever was stored into an int; with no stored id the result is
        /// 0.
        /// </summary>
        public int EmployeeId => Properties.TryGetValue(EmployeeIdKey, out var value) ? System.Convert.ToInt32(value) : 0;

        // Any stored PIN counts as set: one whose number is 0 (0000) is read as -1.
        public int PinNumber => !Properties.TryGetValue(PinKey, out var value) ? 0 : int.TryParse(value as string, out var pin) && pin != 0 ? pin : -1;

        public bool DoCredentialsExist()
        {
            // Only the user name and password are checked, so a missing employee id still counts
            // as existing credentials, and EmployeeId then reads 0.
            return Properties.ContainsKey(UserNameKey) && Properties.ContainsKey(PasswordKey);
        }

        public void SaveCredentials(string email, string password, int employeeId)
        {
            // The email is stored under the UserName key, which UserName reads back.
            Properties[UserNameKey] = email;
            Properties[PasswordKey] = password;
            Properties[EmployeeIdKey] = employeeId;
            Application.Current.SavePropertiesAsync();
        }

        public void DeleteCredentials()
        {
            Properties.Remove(UserNameKey);
            Properties.Remove(PasswordKey);
            Properties.Remove(EmployeeIdKey);
            Application.Current.SavePropertiesAsync();
        }

        public void SavePin(string pin)
        {
            Properties[PinKey] = pin;
            Application.Current.SavePropertiesAsync();
        }

        public bool DoPinExist(string pin)
        {
            // Compares the stored PIN text with pin as strings, so "0123" does not match "123".
            return Properties.TryGetValue(PinKey, out var value) && value as string == pin;
        }

        public void DeletePin()
        {
            Properties.Remove(PinKey);
            Application.Current.SavePropertiesAsync();
        }
    }
}
