namespace ZalbeVex.Shared.Helper
{
    /// <summary>
    /// The stored sign-in of this device: e-mail, employee and PIN (0 when none is stored).
    /// </summary>
    public interface ICredentialsService
    {
        string UserName { get; }
        int EmployeeId { get; }
        int PinNumber { get; }
        bool DoCredentialsExist();
        void SaveCredentials(string email, string password, int employeeId);
        void DeleteCredentials();
        void SavePin(string pin);
        bool DoPinExist(string pin);
        void DeletePin();
    }
}
