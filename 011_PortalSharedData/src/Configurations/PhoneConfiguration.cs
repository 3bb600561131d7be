namespace Portal.Shared.Data.Configurations
{
    /// <summary>
    /// Int-keyed form of the phone mapping.
    /// </summary>
    public class PhoneConfiguration : PhoneConfiguration<int>
    {

    }
}
