namespace Portal.Shared.Core.Enums
{
    /// <summary>
    /// Identifies the Table names where the Portal Support Codes are defined
    /// </summary>
    public enum CodeType
    {
        /// <summary>
        /// These values are fixed numbers, so they must not be renumbered.
        /// </summary>
        List = 1,
        EntityType = 2,
        AttributeType = 3
    }
}
