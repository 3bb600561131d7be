namespace ZalbeVex.Shared.Managers
{
    /// <summary>
    /// The evaluation manager's calls; no page makes one yet.
    /// </summary>
    public interface IEvaluationManager
    {
    }
}
