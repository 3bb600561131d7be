namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// The oauth manager's calls; no page makes one yet.
    /// </summary>
    public interface IOAuthManager
    {
    }
}
