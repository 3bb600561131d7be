namespace Portal.Shared.Core
{
    /// <summary>
    /// Shared constants of the portal; the models import it statically.
    /// </summary>
    public static class Constants
    {
    }
}
