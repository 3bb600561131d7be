namespace Portal.Shared.Domain.Dependencies
{
    /// <summary>
    /// What a REST client needs to reach its server: the server's base address.
    /// </summary>
    public interface IRestClientDependencies
    {
        string BaseUrl { get; }
    }
}
